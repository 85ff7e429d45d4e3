/*
 * Holds the values of one body entry as twenty-five string properties. Each property is a plain
 * get/set over a private field that starts as null, so a property never assigned reads back as
 * null rather than an empty string. No value is parsed, checked or converted here: weights, dates
 * and scores are kept exactly as given. The property names match the AddBody parameters of
 * IDotNetInterface, less Length, and the class exposes them through IAddBodyInterface.
 */
namespace NLISConnect.Common
{
  using System;

  /// <summary>
  /// The fixed GUID gives the class a stable identity for COM clients; changing it means clients
  /// registered against the old value no longer find this class.
  /// </summary>
  [System.Runtime.InteropServices.Guid("3E5C3B7A-7372-4FF6-94E2-96343F9A089F")]
  public class AddBodyData : IAddBodyInterface
  {
    /// <summary>
    /// A public parameterless constructor is needed for COM activation; it sets nothing, so every
    /// property begins null.
    /// </summary>
    public AddBodyData()
    {
    }

    public string RFID
    {
      get { return m_rfid; }
      set { m_rfid = value; }
    }
    private string m_rfid = null;

    public string NLISID
    {
      get { return m_nlisid; }
      set { m_nlisid = value; }
    }
    private string m_nlisid = null;

    public string PIC
    {
      get { return m_pic; }
      set { m_pic = value; }
    }
    private string m_pic = null;

    public string Body
    {
      get { return m_body; }
      set { m_body = value; }
    }
    private string m_body = null;

    /// <summary>
    /// Date is held as raw text; AddBodyLDL in this document expects YYYYMMDD digits, but nothing
    /// here enforces that.
    /// </summary>
    public string Date
    {
      get { return m_date; }
      set { m_date = value; }
    }
    private string m_date = null;

    public string Time
    {
      get { return m_time; }
      set { m_time = value; }
    }
    private string m_time = null;

    public string ChainNo
    {
      get { return m_chainno; }
      set { m_chainno = value; }
    }
    private string m_chainno = null;

    public string Market
    {
      get { return m_market; }
      set { m_market = value; }
    }
    private string m_market = null;

    /// <summary>
    /// Weights are strings, so a value such as "123.4" is stored as typed and no numeric check
    /// happens in this class.
    /// </summary>
    public string LeftWeight
    {
      get { return m_leftweight; }
      set { m_leftweight = value; }
    }
    private string m_leftweight = null;

    public string RightWeight
    {
      get { return m_rightweight; }
      set { m_rightweight = value; }
    }
    private string m_rightweight = null;

    public string LiveWeight
    {
      get { return m_liveweight; }
      set { m_liveweight = value; }
    }
    private string m_liveweight = null;

    public string LiveWeightQualifier
    {
      get { return m_liveweightq; }
      set { m_liveweightq = value; }
    }
    private string m_liveweightq = null;

    public string LotNo
    {
      get { return m_lotnumber; }
      set { m_lotnumber = value; }
    }
    private string m_lotnumber = null;

    public string Sex
    {
      get { return m_sex; }
      set { m_sex = value; }
    }
    private string m_sex = null;

    public string Dentition
    {
      get { return m_dentition; }
      set { m_dentition = value; }
    }
    private string m_dentition = null;

    public string KillType
    {
      get { return m_killtype; }
      set { m_killtype = value; }
    }
    private string m_killtype = null;

    public string MuscleScore
    {
      get { return m_musclescore; }
      set { m_musclescore = value; }
    }
    private string m_musclescore = null;

    /// <summary>
    /// The capital C in MuscleSCoreQualifier must stay as it is, because the name has to match the
    /// interface member exactly.
    /// </summary>
    public string MuscleSCoreQualifier
    {
      get { return m_musclescorequalifier; }
      set { m_musclescorequalifier = value; }
    }
    private string m_musclescorequalifier = null;

    public string FatDepth
    {
      get { return m_fatdepth; }
      set { m_fatdepth = value; }
    }
    private string m_fatdepth = null;

    public string FatScore
    {
      get { return m_fatscore; }
      set { m_fatscore = value; }
    }
    private string m_fatscore = null;

    public string FatScoreQualifier
    {
      get { return m_fatscorequalifier; }
      set { m_fatscorequalifier = value; }
    }
    private string m_fatscorequalifier = null;

    public string FatSiteQualifier
    {
      get { return m_fatsitequalifier; }
      set { m_fatsitequalifier = value; }
    }
    private string m_fatsitequalifier = null;

    public string NVD
    {
      get { return m_nvd; }
      set { m_nvd = value; }
    }
    private string m_nvd = null;

    public string MgmntTag
    {
      get { return m_mgmnttag; }
      set { m_mgmnttag = value; }
    }
    private string m_mgmnttag = null;

    public string Species
    {
      get { return m_species; }
      set { m_species = value; }
    }
    private string m_species = null;

  }
}
