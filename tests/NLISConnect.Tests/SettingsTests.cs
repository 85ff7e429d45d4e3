/*
 * Checks NLISConnectLib's settings-facing calls against the database folder and settings file that
 * the shared DatabaseFixture prepares. Each call reports success as a bool and hands back its text
 * through an out string. Tests in the "Databases" collection share one fixture and run one after
 * another.
 */
using Xunit;

namespace NLISConnect.Tests
{
    [Collection("Databases")]
    public class SettingsTests
    {
        readonly DatabaseFixture _db;
        readonly NLISConnectLib _lib = new NLISConnectLib();

        public SettingsTests(DatabaseFixture db)
        {
            _db = db;
        }

        [Fact]
        public void GetDBLocationNamesTheDatabaseFile()
        {
            string location;
            // The expected path is a plain concatenation, so the library must return the fixture
            // folder followed directly by the file name.
            Assert.True(_lib.GetDBLocation("ExceptionTables", out location, 200));
            Assert.Equal(_db.Folder + "nlis-Exceptions.mdb", location);
        }

        [Theory]
        [InlineData("procname", true, "Examp")]
        [InlineData("ProcStateCode", true, "3")]
        [InlineData("defaultpic", true, "ZZZZZ")]
        [InlineData("nosuchsetting", false, "")]
        public void GetSettingAnswersFromTheSettingsFile(string name, bool known, string value)
        {
            string answer;
            Assert.Equal(known, _lib.GetSetting(name, out answer, 5));
            Assert.Equal(value, answer);
        }

        [Fact]
        public void GetDllVersionGivesTheAssemblyVersion()
        {
            string version;
            Assert.True(_lib.GetDllVersion(out version, 20));
            // The expected value comes from the test's own reference to the library assembly, so
            // the check holds under any version number.
            Assert.Equal(typeof(NLISConnectLib).Assembly.GetName().Version.ToString(), version);
        }

        [Fact]
        public void TestFillsTheArray()
        {
            string[] data = { "a", "b", "c" };
            // The array goes by ref and all three input values must be overwritten; the third
            // comes back as the assembly version string.
            Assert.True(_lib.Test(ref data));
            Assert.Equal(new[] { "first string", "second string", typeof(NLISConnectLib).Assembly.GetName().Version.ToString() }, data);
        }
    }
}
