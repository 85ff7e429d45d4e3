/*
 * Checks PIC and NLIS ID validation under the default profile and under a custom profile. Under
 * the default profile, a length or character fault returns false along with a message. The custom
 * profile is serialized as XML into a Profiles folder under the fixture folder. It is selected by
 * name through the UserSettings singleton and cleared in a finally block, so the shared setting
 * does not leak into other tests in the collection.
 */
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace NLISConnect.Tests
{
    [Collection("Databases")]
    public class ValidationTests
    {
        readonly DatabaseFixture _db;

        public ValidationTests(DatabaseFixture db)
        {
            _db = db;
        }

        [Theory]
        [InlineData("3ABCD123", true, "")]
        [InlineData("", true, "")]
        [InlineData("3AB", false, "PIC must have 8 characters")]
        [InlineData("3ABC-123", false, "PIC may hold letters and digits only")]
        public void ValidatePICUnderTheDefaultProfile(string pic, bool valid, string message)
        {
            string answer;
            Assert.Equal(valid, new NLISConnectLib().ValidatePIC(pic, out answer, 100));
            Assert.Equal(message, answer);
        }

        [Theory]
        [InlineData("3ABCD123XBA12345", true, "")]
        [InlineData("3ABCD123XBA1234", false, "NLIS ID must have 16 characters")]
        [InlineData("3ABCD123XBA1234!", false, "NLIS ID may hold letters and digits only")]
        public void ValidateNLISIDUnderTheDefaultProfile(string nlisid, bool valid, string message)
        {
            string answer;
            Assert.Equal(valid, new NLISConnectLib().ValidateNLISID(nlisid, out answer, 100));
            Assert.Equal(message, answer);
        }

        [Fact]
        public void AProfileMakesALengthFaultAWarning()
        {
            ValidationProfile profile = new ValidationProfile();
            profile.PIC.ValidateLength = "Warning";
            profile.NLISID.ValidateLength = "Warning";
            // CreateDirectory does nothing if the folder already exists, so reruns against the
            // same fixture work.
            Directory.CreateDirectory(_db.Folder + "Profiles");
            // Disposing the writer flushes and closes the XML file before the library can read it.
            using (StreamWriter writer = new StreamWriter(_db.Folder + "Profiles/lenient.xml"))
                new XmlSerializer(typeof(ValidationProfile)).Serialize(writer, profile);

            // The profile is selected by the file name without its extension.
            UserSettings.Instance.CurrentSettings.ValidationProfile = "lenient";
            try
            {
                // The library is created only after the profile is set, so it sees "lenient"
                // whenever it reads the setting.
                NLISConnectLib lib = new NLISConnectLib();
                string message;
                // With ValidateLength set to "Warning", a short PIC is accepted, but the message
                // is still reported.
                Assert.True(lib.ValidatePIC("3AB", out message, 100));
                Assert.Equal("PIC must have 8 characters", message);
                // Only the length rule was relaxed, so a character fault still returns false.
                Assert.False(lib.ValidatePIC("3A-", out message, 100));
                Assert.Equal("PIC may hold letters and digits only", message);
                Assert.True(lib.ValidateNLISID("3ABCD", out message, 100));
                Assert.Equal("NLIS ID must have 16 characters", message);
            }
            finally
            {
                UserSettings.Instance.CurrentSettings.ValidationProfile = "";
            }
        }
    }
}
