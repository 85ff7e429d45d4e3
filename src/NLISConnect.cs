/*
 * Implements IDotNetInterface as a facade over the kill list, holdings, EU, exception and
 * validation services. The kill, holdings and exception methods reset _lastError, create a manager
 * and delegate the work. On failure they log through NLISCommon.LogError and copy the manager's
 * error text into _lastError, and they close the manager before returning. Returned strings are
 * cut to the caller's Length by Truncate. A caller reads an operation's message afterwards with
 * GetLastError. The Validator and validation profile, unlike the managers, are kept for the life
 * of the object.
 */
using NLISConnect.Common;
using NLISConnect.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;

namespace NLISConnect
{

  [Guid("C6659361-1625-4746-931C-36014B146679")]
  public class NLISConnectLib : IDotNetInterface
  {
    /// <summary>
    /// Message read back by GetLastError; success paths also set text such as "Body added", so a
    /// non-empty value does not by itself mean failure.
    /// </summary>
    private string _lastError = string.Empty;
    /// <summary>
    /// Supplies the database location, processor details, the validation profile name and the
    /// FactorySettings passed to every log call.
    /// </summary>
    private UserSettings _settings = UserSettings.Instance;
    /// <summary>
    /// Created on demand inside a call and set back to null on each return path, so these stay null
    /// between calls.
    /// </summary>
    private EUManager _euManager = null;
    private HoldingsManager _holdingsManager = null;
    private KillManager _killManager = null;
    /// <summary>
    /// Built on first use and never released; the profile is loaded once, so a later change to the
    /// ValidationProfile setting does not reach this object.
    /// </summary>
    private Validator _validator = null;
    private ValidationProfile _valProfile = null;

    #region Interface Methods

    /// <summary>
    /// constructor
    /// </summary>
    public NLISConnectLib()
    {
      // A settings load error is only logged; construction still succeeds.
      if (_settings.LastError != "")
        NLISCommon.LogError(_settings.FactorySettings, "Settings Load", _settings.LastError);

      // Sets the shared Net.Common.Global.ShowDialog flag to false as soon as the object is
      // created, before any interface method runs.
      Net.Common.Global.ShowDialog = false;
    }

    /// <summary>
    /// Returns the location of the specified table (archive, maintables, exceptiontables, interfacetables, easysynctables)
    /// </summary>
    public bool GetDBLocation(string TableType, out string Location, int Length)
    {
      // DatabaseLocation is joined to the file name with no separator added, so it must end with
      // one: D:\db\ gives D:\db\nlis-main.mdb.
      string _tmp = _settings.CurrentSettings.DatabaseLocation;

      // Matching ignores case. Archive, easysync and main tables share one file, and an unknown
      // type leaves just the directory yet still returns true.
      switch (TableType.ToLower())
      {
        case "archivetables":
          _tmp += "nlis-main.mdb";
          break;
        case "easysynctables":
          _tmp += "nlis-main.mdb";
          break;
        case "exceptiontables":
          _tmp += "nlis-Exceptions.mdb";
          break;
        case "interfacetables":
          _tmp += "nlis-Interface.mdb";
          break;
        case "maintables":
          _tmp += "nlis-main.mdb";
          break;
      }

      Truncate(ref _tmp, Length);
      Location = _tmp;
      return true;
    }

    public bool UpdateBodyMeasurements(string ChainNo, string Body, string Date, string Side, string Category, string Bruising, string Condemn, string CondemnArea, string Damage, string Grade, string SpecRef, int length)
    {
      _lastError = string.Empty;

      if (_killManager == null)
        _killManager = new KillManager();

      if (Body.Trim().Length == 0)
        _lastError = "No Body Number supplied.";

      // Date must be YYYYMMDD digits from 2008 on: "20071231" fails because 20071231 < 20080000,
      // while "20080101" passes. Non-numeric text makes int.Parse throw rather than return false.
      // If both checks fail, this message replaces the body message.
      if (Date.Trim().Length == 0 || int.Parse(Date) < 20080000)
        _lastError = "Invalid _killManager Date supplied (YYYYMMDD).";

      if (_lastError.Length != 0)
      {
        _killManager.Close();
        _killManager = null;
        return false;
      }

      // The body must already exist in the kill list; it is looked up by chain, body number and
      // date, with the first two keys left empty.
      Net.Common.OleObject _oleObject = _killManager.GetBody(string.Empty, string.Empty, ChainNo, Body, Date);
      // A null result means the lookup itself failed; the error is logged but _lastError stays
      // empty.
      if (_oleObject == null)
      {
        NLISCommon.LogError(_settings.FactorySettings, "GetBody", _killManager.LastError);
        _killManager.Close();
        _killManager = null;
        return false;
      }

      // A missing body is reported through _lastError while the method still returns true, so
      // callers need GetLastError to tell it from success.
      if (_oleObject.DataSet.Tables[0].Rows.Count == 0)
      {
        _lastError = "Cannot find Body in Kill List";
        _killManager.Close();
        _killManager = null;
        return true;
      }

      _lastError = string.Empty;

      bool _retVal = _killManager.UpdateBodyMeasurements(ChainNo, Body, Date, Side, Category, Bruising, Condemn, CondemnArea, Damage, Grade, SpecRef);
      if (!_retVal)
      {
        NLISCommon.LogError(_settings.FactorySettings, "UpdateBodyMeasurements ", _killManager.LastError);
        _lastError = _killManager.LastError;
      }
      else
        _lastError = "Body information added";

      _killManager.Close();
      _killManager = null;

      return _retVal;
    }

    /// <summary>
    /// called by the Printer software to look up the RFID/NLIS combination
    /// </summary>
    public bool GetHoldingsInfo(ref string RFID, ref string NLISID, ref string PIC, out string NVD, out string TransferDate, out string TransferBy, out string FreeText, out string LTStatus, int Length)
    {
      _lastError = string.Empty;

      if (_holdingsManager == null)
        _holdingsManager = new HoldingsManager();

      NVD = string.Empty;
      TransferDate = string.Empty;
      TransferBy = string.Empty;
      FreeText = string.Empty;
      LTStatus = string.Empty;

      bool _found = false;

      // The lookup can rewrite RFID, NLISID and PIC, and it reports separately whether the call
      // worked and whether a match was found.
      bool _retVal = _holdingsManager.GetHoldingsDetails(ref RFID, ref NLISID, ref PIC, out NVD, out TransferDate, out TransferBy, out FreeText, out LTStatus, out _found);

      if (!_retVal)
      {
        NLISCommon.LogError(_settings.FactorySettings, "GetHoldingsDetails", _holdingsManager.LastError);
      }

      if (!_retVal || !_found)
        _lastError = _holdingsManager.LastError;

      // An empty PIC becomes "ZZZZZZZZ", and a lookup that worked but found nothing then counts as
      // found. The return is the found flag, so retVal true, found false and PIC empty gives true,
      // while a failed lookup gives false.
      if (PIC.Length == 0)
      {
        if (_retVal && !_found) _found = true;
        PIC = "ZZZZZZZZ";
      }

      // Only the out fields are truncated; RFID, NLISID and PIC go back at full length.
      Truncate(ref NVD, Length);
      Truncate(ref TransferDate, Length);
      Truncate(ref TransferBy, Length);
      Truncate(ref FreeText, Length);
      Truncate(ref LTStatus, Length);

      _holdingsManager.Close();
      _holdingsManager = null;

      return _found;
    }

    /// <summary>
    /// returns the current version number of the library
    /// </summary>
    public bool GetDllVersion(out string Version, int Length)
    {
      Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
      Truncate(ref Version, Length);
      return true;
    }

    /// <summary>
    /// Get CM value using the EU MS
    /// </summary>
    public bool GetCMValue(string PIC, ref string RFID, ref string NLISID, out string PIC2, out string Status, int Length)
    {
      // _lastError is not cleared here, so after a successful call it still holds the previous
      // operation's message.
      PIC2 = string.Empty;
      Status = string.Empty;

      if (_euManager == null)
        _euManager = new EUManager();

      // The lookup uses only RFID and NLISID; PIC is used afterwards to compare against the PIC
      // the lookup returns.
      bool _retVal = _euManager.GetEUValue(ref RFID, ref NLISID, out PIC2, out Status);
      if (!_retVal)
      {
        NLISCommon.LogError(_settings.FactorySettings, "GetEUValue", _euManager.LastError);
        _lastError = _euManager.LastError;
        _euManager.Close();
        _euManager = null;
        return false;
      }

      // No PIC on record returns true, with the manager's Status unchanged and no comparison made.
      if (PIC2.Trim().Length == 0)
      {
        _euManager.Close();
        _euManager = null;
        return true;
      }

      // The comparison ignores case; a mismatch replaces Status, but the method still returns
      // true.
      if (string.Compare(PIC, PIC2, true) != 0)
      {
        Status = "PICs do not match";
      }

      _euManager.Close();
      _euManager = null;
      return _retVal;
    }

    public bool GetSetting(string Name, out string Value, int Length)
    {
      bool _retVal = false;
      string _setting = string.Empty;

      // Names match case-insensitively; an unknown name gives an empty Value and false.
      // "defaultpic" is a fixed value, not a stored setting.
      switch (Name.ToLower())
      {
        case "proctype":
          _setting = _settings.CurrentSettings.ProcType;
          _retVal = true;
          break;
        case "procstate":
          _setting = _settings.CurrentSettings.ProcState;
          _retVal = true;
          break;
        case "procstatecode":
          _setting = Net.Common.Util.StateToCode(_settings.CurrentSettings.ProcState);
          _retVal = true;
          break;
        case "proccode":
          _setting = _settings.CurrentSettings.EstabNo;
          _retVal = true;
          break;
        case "procchain":
          _setting = _settings.CurrentSettings.Chain;
          _retVal = true;
          break;
        case "defaultpic":
          _setting = "ZZZZZ999";
          _retVal = true;
          break;
        case "procname":
          _setting = _settings.CurrentSettings.ProcName;
          _retVal = true;
          break;
      }

      Truncate(ref _setting, Length);
      Value = _setting;
      return _retVal;
    }

    public bool ValidatePIC(string PIC, out string Message, int Length)
    {
      if (_validator == null)
        _validator = new Validator();

      if (_valProfile == null)
      {
        ValidationControl _vc = new ValidationControl();
        _valProfile = _vc.Load(_settings.CurrentSettings.ValidationProfile);
      }

      // Only PICInvalid counts as failure; any other result returns true, possibly with text in
      // Message.
      bool _retVal = _validator.ValidatePIC(PIC, out Message, _valProfile.PIC) != Validator.ValidatePICRetVal.PICInvalid;

      Truncate(ref Message, Length);
      return _retVal;
    }

    public bool ValidateNLISID(string NLISID, out string Message, int Length)
    {
      if (_validator == null)
        _validator = new Validator();

      if (_valProfile == null)
      {
        ValidationControl _vc = new ValidationControl();
        _valProfile = _vc.Load(_settings.CurrentSettings.ValidationProfile);
      }

      bool _retVal = _validator.ValidateNLISID(NLISID, out Message, _valProfile.NLISID) != Validator.ValidateNLISIDRetVal.NLISInvalid;

      Truncate(ref Message, Length);
      return _retVal;
    }

    public bool GetLastError(out string LastError, int Length)
    {
      // Reading does not clear the message; it lasts until the next operation that sets or resets
      // it.
      LastError = _lastError;
      Truncate(ref LastError, Length);
      return true;
    }

    /// <summary>
    /// Test method to check out array handling
    /// </summary>
    public bool Test(ref string[] Data)
    {
      // A null array is replaced by three elements. A one-element array comes back untouched, and
      // a two-element one gets only the two fixed strings.
      if (Data == null)
        Data = new string[3];

      if (Data.Length >= 2)
      {
        Data[0] = "first string";
        Data[1] = "second string";
      }

      if (Data.Length >= 3)
      {
        Data[2] = typeof(NLISConnectLib).Assembly.GetName().Version.ToString();
      }

      return true;
    }


    public bool AddBody(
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
      )
    {
      // Forwards to AddBodyLDL with an empty Operator, ButtShape, CarcBruiseLeft and
      // CarcBruiseRight, so both entry points share one validation and save path.
      return AddBodyLDL(
        RFID,
        NLISID,
        PIC,
        Body,
        Date,
        Time,
        ChainNo,
        Market,
        LeftWeight,
        RightWeight,
        LiveWeight,
        LiveWeightQualifier,
        LotNo,
        Sex,
        Dentition,
        KillType,
        MuscleScore,
        MuscleSCoreQualifier,
        FatDepth,
        FatScore,
        FatScoreQualifier,
        FatSiteQualifier,
        NVD,
        MgmntTag,
        string.Empty,
        string.Empty,
        Species,
        string.Empty,
        string.Empty,
        Length
        );

    }

    public bool AddBodyLDL(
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
      int Length)
    {
      _lastError = string.Empty;

      if (_killManager == null)
        _killManager = new KillManager();

      if (Body.Trim().Length == 0)
        _lastError = "No Body Number supplied.";

      // Same date rule as UpdateBodyMeasurements: YYYYMMDD digits not below 20080000, with
      // int.Parse throwing on non-numeric text.
      if (Date.Trim().Length == 0 || int.Parse(Date) < 20080000)
        _lastError = "Invalid _killManager Date supplied (YYYYMMDD).";

      if (_lastError.Length != 0)
      {
        _killManager.Close();
        _killManager = null;
        return false;
      }

      // KillManager.AddBody takes Species before Operator and ButtShape, unlike this method's own
      // order, so keep this mapping aligned when either signature changes.
      bool _retVal = _killManager.AddBody(
        RFID,
        NLISID,
        PIC,
        Body,
        Date,
        Time,
        ChainNo,
        Market,
        LeftWeight,
        RightWeight,
        LiveWeight,
        LiveWeightQualifier,
        LotNo,
        Sex,
        Dentition,
        KillType,
        MuscleScore,
        MuscleSCoreQualifier,
        FatDepth,
        FatScore,
        FatScoreQualifier,
        FatSiteQualifier,
        NVD,
        MgmntTag,
        Species,
        Operator,
        ButtShape,
        CarcBruiseLeft,
        CarcBruiseRight);

      if (!_retVal)
      {
        NLISCommon.LogError(_settings.FactorySettings, "AddBody", _killManager.LastError);
        _lastError = _killManager.LastError;
      }
      else
        _lastError = "Body added";

      _killManager.Close();
      _killManager = null;

      return _retVal;
    }

    public bool UpdateBaseExceptionDate(string ExpDate)
    {
      return true;
    }

    public bool GetException(string RFID, string NLISID, string PIC, out string eCode, out string Program, out string ShortDesc, out string Instructions, out string Critical, int Length)
    {
      _lastError = string.Empty;

      ExceptionManager _exceptions = new ExceptionManager();
      // Any rewrite of RFID, NLISID or PIC by the lookup stays local, because this method takes
      // them by value.
      bool _retVal = _exceptions.GetException(ref RFID, ref NLISID, ref PIC, out eCode, out Program, out ShortDesc, out Instructions, out Critical);
      if (!_retVal)
      {
        NLISCommon.LogError(_settings.FactorySettings, "GetException", _exceptions.LastError);
        _lastError = _exceptions.LastError;
      }

      Truncate(ref eCode, Length);
      Truncate(ref Program, Length);
      Truncate(ref Instructions, Length);
      Truncate(ref ShortDesc, Length);

      _exceptions.Close();

      return _retVal;
    }

    public bool GetExceptionDetails(string ECode, string Program, string State, string ProcType, out string Critical, out string Reportable, out string Residual, out string Sample, out string LightString, int Length)
    {
      _lastError = string.Empty;

      Critical = string.Empty;
      Reportable = string.Empty;
      Residual = string.Empty;
      Sample = string.Empty;
      LightString = string.Empty;

      ExceptionManager _exceptions = new ExceptionManager();
      // The details object is keyed by ECode and Program and filled in place by the manager.
      ExceptionDetails _details = new ExceptionDetails(ECode, Program);

      bool _retVal = _exceptions.GetExceptionDetails(ref _details);
      if (!_retVal)
      {
        NLISCommon.LogError(_settings.FactorySettings, "GetExceptionDetails", _exceptions.LastError);
        _lastError = _exceptions.LastError;
      }

      // Flags become "Y" or "N" strings built from _details even when the lookup failed. Sample is
      // "Y" for any sampleType other than "0", including empty or null.
      Critical = (_details.critical ? 'Y' : 'N').ToString();
      Reportable = (_details.reportable ? 'Y' : 'N').ToString();
      Residual = (_details.residual ? 'Y' : 'N').ToString();
      Sample = (_details.sampleType != "0" ? 'Y' : 'N').ToString();
      LightString = _details.lightString;
      Truncate(ref LightString, Length);

      _exceptions.Close();
      return _retVal;
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Cuts Value to at most Length characters: "nlis-main.mdb" with Length 4 gives "nlis". Shorter
    /// values are unchanged and Length 0 gives an empty string. A null Value throws, and so does a
    /// negative Length from Substring.
    /// </summary>
    private void Truncate(ref string Value, int Length)
    {
      if (Value.Length > Length)
        Value = Value.Substring(0, Length);
    }

    #endregion

  }

}
