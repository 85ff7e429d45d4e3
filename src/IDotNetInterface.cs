/*
 * Declares the COM-facing operations that NLISConnectLib implements. Each returns a bool and hands
 * results back through out or ref strings. Most take a trailing Length, which the implementation
 * uses to cut the text it returns. A caller runs an operation and then reads its message with
 * GetLastError.
 */
namespace NLISConnect
{
  using System;
  using System.Runtime.InteropServices;

  // Configure the interface with the GuidAttribute 
  [Guid("DBE0E8C4-1C61-41f3-B6A4-4E2F353D3D05")]
  public interface IDotNetInterface
  {
    /// <summary>
    /// Data is passed by ref so the callee may replace a null array with a new one.
    /// </summary>
    bool Test(ref string[] Data);
    bool GetException(string RFID, string NLISID, string PIC, out string ECode, out string Program, out string ShortDesc, out string Instructions, out string Critical, int Length);
    bool GetExceptionDetails(string ECode, string Program, string State, string ProcType, out string Critical, out string Reportable, out string Residual, out string Sample, out string LightString, int Length);
    bool UpdateBodyMeasurements(string ChainNo, string Body, string Date, string Side, string Category, string Bruising, string Condemn, string CondemnArea, string Damage, string Grade, string SpecRef, int length);
    bool GetLastError(out string Version, int Length);
    bool GetDllVersion(out string Version, int Length);
    bool ValidatePIC(string PIC, out string Message, int Length);
    bool ValidateNLISID(string NLISID, out string Message, int Length);
    bool GetSetting(string Name, out string Value, int Length);
    bool GetDBLocation(string TableType, out string Location, int Length);
    /// <summary>
    /// RFID, NLISID and PIC are ref because the lookup may rewrite them, for example by filling in
    /// an empty PIC.
    /// </summary>
    bool GetHoldingsInfo(ref string RFID, ref string NLISID, ref string PIC, out string NVD, out string TransferDate, out string TransferBy, out string FreeText, out string LTStatus, int Length);
    bool GetCMValue(string PIC, ref string RFID, ref string NLISID, out string PIC2, out string Warning, int Length);
    /// <summary>
    /// AddBody carries the same fields as AddBodyLDL minus Operator, ButtShape, CarcBruiseLeft and
    /// CarcBruiseRight; the implementation forwards it with those set to empty strings.
    /// </summary>
    bool AddBody(
      string RFID,
      string NLISID,
      string PIC,
      string Body,
      string Date,
      string Time,
      string ChainNo,
      string Market,
      string LeftWeight,
      string RightWeight,
      string LiveWeight,
      string LiveWeightQualifier,
      string LotNo,
      string Sex,
      string Dentition,
      string KillType,
      string MuscleScore,
      string MuscleSCoreQualifier,
      string FatDepth,
      string FatScore,
      string FatScoreQualifier,
      string FatSiteQualifier,
      string NVD,
      string MgmntTag,
      string Species,
      int Length
      );
    /// <summary>
    /// Argument order is positional for COM callers: Species sits after ButtShape here, unlike in
    /// AddBody, so callers must not reuse the AddBody ordering.
    /// </summary>
    bool AddBodyLDL(
      string RFID,
      string NLISID,
      string PIC,
      string Body,
      string Date,
      string Time,
      string ChainNo,
      string Market,
      string LeftWeight,
      string RightWeight,
      string LiveWeight,
      string LiveWeightQualifier,
      string LotNo,
      string Sex,
      string Dentition,
      string KillType,
      string MuscleScore,
      string MuscleSCoreQualifier,
      string FatDepth,
      string FatScore,
      string FatScoreQualifier,
      string FatSiteQualifier,
      string NVD,
      string MgmntTag,
      string Operator,
      string ButtShape,
      string Species,
      string CarcBruiseLeft,
      string CarcBruiseRight,
      int Length);
    bool UpdateBaseExceptionDate(string ExpDate);
  }

}
