using System;
using System.IO;
using System.Xml.Serialization;

namespace NLISConnect
{
    /// <summary>
    /// Settings of the installation
    /// </summary>
    public class FactorySettings
    {
        public string FileLocation = "";        // Folder of logs/ and Profiles/, ends with a slash; empty = current folder
        public string UploadURL = "";           // Address of the NLIS web service
    }

    /// <summary>
    /// Settings of the plant
    /// </summary>
    public class CurrentSettings
    {
        public string DatabaseLocation = "";    // Folder of the .mdb files, ends with a slash
        public string ConnectionString = "";    // Options added to the database's Data Source
        public string ProcType = "";
        public string ProcState = "";
        public string EstabNo = "";
        public string Chain = "";
        public string ProcName = "";
        public string ValidationProfile = "";   // Profile name; empty = the defaults of ValidationProfile
        public bool HoldingsManagerLogging = false;
        public string UserName = "";
        public string PassWord = "";
        public string HoldingsPIC = "";
        public int MaxHoldingsRetrieveDays = 0;
        public int DaySpanFullDeceasedHoldings = 0;
        public int DaySpanDeceasedHoldings = 0;
        public bool UseDBLookup = false;
        public bool ShowWarningsInHoldings = false;
        public DateTime LastHoldingsDate = DateTime.MinValue;
    }

    /// <summary>
    /// NLISConnect.xml beside NLISConnect.dll, read once
    /// </summary>
    public class UserSettings
    {
        static readonly string FileName = Path.Combine(Path.GetDirectoryName(typeof(UserSettings).Assembly.Location), "NLISConnect.xml");
        static UserSettings _instance = null;

        public FactorySettings FactorySettings = new FactorySettings();
        public CurrentSettings CurrentSettings = new CurrentSettings();

        [XmlIgnore]
        public string LastError = "";

        public static UserSettings Instance
        {
            get
            {
                if (_instance == null)
                {
                    try
                    {
                        using (StreamReader reader = new StreamReader(FileName))
                            _instance = (UserSettings)new XmlSerializer(typeof(UserSettings)).Deserialize(reader);
                    }
                    catch (Exception e)
                    {
                        _instance = new UserSettings();
                        _instance.LastError = FileName + ": " + e.Message;
                    }
                }
                return _instance;
            }
        }

        public void Save()
        {
            using (StreamWriter writer = new StreamWriter(FileName))
                new XmlSerializer(typeof(UserSettings)).Serialize(writer, this);
        }
    }
}
