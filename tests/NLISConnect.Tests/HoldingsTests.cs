/*
 * Tests the holdings and CM-tag lookups of NLISConnectLib against nlis-main, and once against
 * NLISServer answering over HTTP. The constructor, run before each test, leaves CMTags holding one
 * tag. Holdings wraps GetHoldingsInfo so each case compares one array: the NLIS ID and PIC filled
 * in through ref, the NVD, transfer date and status, then the library's last message. Tests that
 * change the shared UserSettings singleton set the changed values back in finally blocks, because
 * every class in the collection reads it.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace NLISConnect.Tests
{
    [Collection("Databases")]
    public class HoldingsTests
    {
        readonly DatabaseFixture _db;
        readonly NLISConnectLib _lib = new NLISConnectLib();

        public HoldingsTests(DatabaseFixture db)
        {
            _db = db;
            db.Run("nlis-main", "delete from CMTags; insert into CMTags (PIC,RFIdentity,NLISIdentity,CMStatus) values ('3CMPIC01','982000000000301','3ABCD123XBA00301','EU-Y')");
        }

        /// <summary>
        /// nlisid and pic start empty and are passed by ref. transferBy and freeText are read but
        /// not compared.
        /// </summary>
        string[] Holdings(string rfid, out bool found)
        {
            string nlisid = "", pic = "", nvd, transferDate, transferBy, freeText, ltStatus;
            found = _lib.GetHoldingsInfo(ref rfid, ref nlisid, ref pic, out nvd, out transferDate, out transferBy, out freeText, out ltStatus, 100);
            return new[] { nlisid, pic, nvd, transferDate, ltStatus, DatabaseFixture.LastError(_lib) };
        }

        [Fact]
        public void GetHoldingsInfoAnswersFromCurrentHoldings()
        {
            // "insert or replace" keeps a repeated write from clashing on any unique key, since
            // the fixture's database outlives single tests.
            _db.Run("nlis-main", "insert or replace into CurrentHoldings (RFIdentity,NLISIdentity,PIC,NLIS_LT_Status,TransferDate,TransferredBy,NVDSerial,FreeText)"
                + " values ('982000000000401','3ABCD123XBA00401','3HOLDPIC','Y','20261201','Agent','NVD9','')");
            bool found;
            Assert.Equal(new[] { "3ABCD123XBA00401", "3HOLDPIC", "NVD9", "20261201", "Y", "" }, Holdings("982000000000401", out found));
            Assert.True(found);
            // For an RFID that isn't held, the PIC comes back as the default ZZZZZZZZ, with a
            // message instead of an exception.
            Assert.Equal(new[] { "", "ZZZZZZZZ", "", "", "", "RFID is not in current holdings" }, Holdings("982000000000402", out found));
        }

        [Fact]
        public void GetHoldingsInfoAsksNLISForABeastNotHeld()
        {
            _db.Run("nlis-main", "insert or replace into CurrentHoldings (RFIdentity,NLISIdentity,PIC) values ('982000000000601','3ABCD123XBA00601','3HELDPIC')");
            // The header row names the elements NLISServer writes for each device. The test
            // expects nlisid, pic-of-consignment, nvd-serial-no, transfer-date and
            // lifetime-traceable to arrive as the NLIS ID, PIC, NVD, date and status.
            File.WriteAllText(_db.Folder + "holdings.csv", "rfid,nlisid,pic-of-consignment,lifetime-traceable,transfer-date,transferred-by,"
                + "nvd-serial-no,tag-eu-status,extended-status,free-text,period-on-consigning-pic\n"
                + "982000000000501,3ABCD123XBA00501,3NLISPIC,N,20261205,Saleyard,NVD77,Y,,,30\n");
            // Binding port 0 lets the system pick a free port. The probe is stopped so
            // HttpListener can take that port, which leaves a short gap in which another process
            // could claim it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener server = NLISServer.Server.Start(port, _db.Folder + "holdings.csv");

            CurrentSettings settings = UserSettings.Instance.CurrentSettings;
            // Points the library at the local server and turns on UseDBLookup, with which this
            // test expects beasts missing from CurrentHoldings to be looked up there.
            UserSettings.Instance.FactorySettings.UploadURL = "http://127.0.0.1:" + port + "/";
            settings.UseDBLookup = true;
            try
            {
                bool found;
                Assert.Equal(new[] { "3ABCD123XBA00501", "3NLISPIC", "NVD77", "20261205", "N", "" }, Holdings("982000000000501", out found));
                // 502 is not in the CSV, so NLISServer answers with its not-authorised message.
                // The library reports this as not in current holdings.
                Assert.Equal("RFID is not in current holdings", Holdings("982000000000502", out found)[5]);
                // 601 is only in CurrentHoldings, and its stored PIC still comes back with the
                // lookup on.
                Assert.Equal("3HELDPIC", Holdings("982000000000601", out found)[1]);
            }
            finally
            {
                // Turned off again so later tests of the collection see only CurrentHoldings.
                settings.UseDBLookup = false;
                server.Stop();
            }
        }

        [Fact]
        public void GetTagCountFailsWithoutTheDatabase()
        {
            CurrentSettings settings = UserSettings.Instance.CurrentSettings;
            string folder = settings.DatabaseLocation;
            // In a subfolder that doesn't exist the database can't be opened, and GetTagCount must
            // report false rather than throw.
            settings.DatabaseLocation = folder + "missing/";
            int count;
            try
            {
                Assert.False(new EUManager().GetTagCount(out count));
            }
            finally
            {
                settings.DatabaseLocation = folder;
            }
        }

        /// <summary>
        /// Matching PIC gives the tag's PIC and status Y. Another PIC still returns true, with the
        /// tag's PIC and a mismatch warning. An unknown RFID returns true with an empty PIC and
        /// "?". No id at all returns false.
        /// </summary>
        [Theory]
        [InlineData("3CMPIC01", "982000000000301", true, "3CMPIC01", "Y", "")]
        [InlineData("3OTHER01", "982000000000301", true, "3CMPIC01", "PICs do not match", "")]
        [InlineData("3CMPIC01", "982000000000302", true, "", "?", "")]
        [InlineData("3CMPIC01", "", false, "", "", "No valid id supplied.")]
        public void GetCMValueAnswersFromCMTags(string pic, string rfid, bool result, string tagPIC, string status, string lastError)
        {
            string nlisid = "", pic2, warning;
            // nlisid is empty in every case, so the RFID alone finds the tag.
            Assert.Equal(result, _lib.GetCMValue(pic, ref rfid, ref nlisid, out pic2, out warning, 100));
            Assert.Equal(new[] { tagPIC, status, lastError }, new[] { pic2, warning, DatabaseFixture.LastError(_lib) });
        }
    }
}
