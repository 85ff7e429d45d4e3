/*
 * Declares the property contract that AddBodyData implements: twenty-five string properties, each
 * with both get and set, so an implementer must allow every field to be read and written.
 */
namespace NLISConnect.Common
{
  using System;
  using System.Runtime.InteropServices;

  // Configure the interface with the GuidAttribute 
  [Guid("8647AD15-6CCA-40EB-894C-2EECFF09CC37")]
  public interface IAddBodyInterface
  {
    /// <summary>
    /// Member order and names fix the COM-visible layout of the interface, so reordering or
    /// renaming members changes what existing clients bind to.
    /// </summary>
    string RFID
    {
      get;
      set;
    }

    string NLISID
    {
      get;
      set;
    }

    string PIC
    {
      get;
      set;
    }

    string Body
    {
      get;
      set;
    }

    string Date
    {
      get;
      set;
    }

    string Time
    {
      get;
      set;
    }

    string ChainNo
    {
      get;
      set;
    }

    string Market
    {
      get;
      set;
    }

    string LeftWeight
    {
      get;
      set;
    }

    string RightWeight
    {
      get;
      set;
    }

    string LiveWeight
    {
      get;
      set;
    }

    string LiveWeightQualifier
    {
      get;
      set;
    } 

    string LotNo
    {
      get;
      set;
    }

    string Sex
    {
      get;
      set;
    }

    string Dentition
    {
      get;
      set;
    }

    string KillType
    {
      get;
      set;
    }

    string MuscleScore
    {
      get;
      set;
    }

    /// <summary>
    /// MuscleSCoreQualifier keeps its unusual capital C; AddBodyData and IDotNetInterface use the
    /// same spelling.
    /// </summary>
    string MuscleSCoreQualifier
    {
      get;
      set;
    }

    string FatDepth
    {
      get;
      set;
    }

    string FatScore
    {
      get;
      set;
    }

    string FatScoreQualifier
    {
      get;
      set;
    }

    string FatSiteQualifier
    {
      get;
      set;
    }

    string NVD
    {
      get;
      set;
    }

    string MgmntTag
    {
      get;
      set;
    }

    string Species
    {
      get;
      set;
    }
  }
}
