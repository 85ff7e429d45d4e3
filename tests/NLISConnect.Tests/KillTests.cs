/*
 * Tests how NLISConnectLib records kills in nlis-main. AddBody and AddBodyLDL write rows to
 * Uploads, and UpdateBodyMeasurements keeps one BodyMeasurements row per side of a body. Nothing
 * is cleared between tests, so each test uses its own RFID and body number and reads back only its
 * own rows through the fixture's Query. The library's LastError text is checked after successful
 * calls too, where it holds a status message.
 */
using System.Data;
using Xunit;

namespace NLISConnect.Tests
{
    [Collection("Databases")]
    public class KillTests
    {
        readonly DatabaseFixture _db;
        readonly NLISConnectLib _lib = new NLISConnectLib();

        public KillTests(DatabaseFixture db)
        {
            _db = db;
        }

        bool AddBody(string rfid, string body, string date)
        {
            // Every argument except RFID, body and date is fixed, so the tests check a handful of
            // these values in the stored row.
            return _lib.AddBody(rfid, "3ABCD123XBA12345", "3ABCD123", body, date, "0930", "1", "EU", "150.5", "151.0", "500", "L", "LOT1",
                "F", "2", "N", "3", "Q", "10", "4", "Q", "S", "NVD1", "MT", "C", 100);
        }

        [Fact]
        public void AddBodyPutsTheBodyInTheKillList()
        {
            Assert.True(AddBody("982000000000101", "101", "20261211"));
            Assert.Equal("Body added", DatabaseFixture.LastError(_lib));

            DataRow row = _db.Query("nlis-main", "select * from Uploads where RFIdentity = '982000000000101'").Rows[0];
            Assert.Equal("101", row["Body"]);
            Assert.Equal("20261211", row["KillDate"]);
            Assert.Equal("0930", row["KillTime"]);
            // Weights come back as the text passed in, not as a number.
            Assert.Equal("150.5", row["LeftWeight"]);
            Assert.Equal("NVD1", row["NVD"]);
            Assert.Equal("C", row["Species"]);
        }

        [Fact]
        public void AddBodyLDLStoresOperatorAndButtShape()
        {
            // Besides the plain argument list, the LDL variant takes an operator, a butt shape and
            // left and right bruise scores. The NLIS ID is left empty here.
            Assert.True(_lib.AddBodyLDL("982000000000102", "", "3ABCD123", "102", "20261211", "0931", "1", "EU", "150", "151", "500", "L", "LOT1",
                "F", "2", "N", "3", "Q", "10", "4", "Q", "S", "NVD1", "MT", "OP7", "B", "C", "1", "2", 100));

            DataRow row = _db.Query("nlis-main", "select * from Uploads where RFIdentity = '982000000000102'").Rows[0];
            Assert.Equal("OP7", row["Operator"]);
            Assert.Equal("B", row["ButtShape"]);
            Assert.Equal("C", row["Species"]);
            Assert.Equal("1", row["CarcBruiseLeft"]);
            Assert.Equal("2", row["CarcBruiseRight"]);
        }

        [Theory]
        [InlineData("", "20261211", "No Body Number supplied.")]
        [InlineData("103", "20071231", "Invalid _killManager Date supplied (YYYYMMDD).")]
        public void AddBodyRefusesAMissingBodyOrAnOldDate(string body, string date, string message)
        {
            // An empty body number and a kill date too old to accept are both refused before any
            // row is written.
            Assert.False(AddBody("982000000000103", body, date));
            Assert.Equal(message, DatabaseFixture.LastError(_lib));
            Assert.Equal(0, _db.Query("nlis-main", "select * from Uploads where RFIdentity = '982000000000103'").Rows.Count);
        }

        [Fact]
        public void UpdateBodyMeasurementsReplacesThoseOfTheSameSide()
        {
            // The body must be in Uploads first; without it the update reports that the body is
            // not in the kill list.
            Assert.True(AddBody("982000000000104", "104", "20261211"));
            Assert.True(_lib.UpdateBodyMeasurements("1", "104", "20261211", "L", "Cat1", "B1", "N", "", "D1", "A", "S1", 100));
            Assert.Equal("Body information added", DatabaseFixture.LastError(_lib));
            // A second left-side update replaces the first: bruising B1 becomes B2 and grade A
            // becomes B. The right side then adds its own row, giving two rows in all.
            Assert.True(_lib.UpdateBodyMeasurements("1", "104", "20261211", "L", "Cat1", "B2", "N", "", "D1", "B", "S1", 100));
            Assert.True(_lib.UpdateBodyMeasurements("1", "104", "20261211", "R", "Cat1", "B3", "Y", "Leg", "D2", "C", "S1", 100));

            // Ordering by Side puts L before R.
            DataTable rows = _db.Query("nlis-main", "select * from BodyMeasurements where Body = '104' order by Side");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal(new object[] { "L", "B2", "B" }, new[] { rows.Rows[0]["Side"], rows.Rows[0]["Bruising"], rows.Rows[0]["Grade"] });
            Assert.Equal(new object[] { "R", "Y", "Leg" }, new[] { rows.Rows[1]["Side"], rows.Rows[1]["Condemn"], rows.Rows[1]["CondemnArea"] });
        }

        [Fact]
        public void UpdateBodyMeasurementsOfABodyNotInTheList()
        {
            // A body missing from the kill list still returns true. Only the message and the empty
            // table show nothing was stored.
            Assert.True(_lib.UpdateBodyMeasurements("1", "105", "20261211", "L", "Cat1", "B1", "N", "", "D1", "A", "S1", 100));
            Assert.Equal("Cannot find Body in Kill List", DatabaseFixture.LastError(_lib));
            Assert.Equal(0, _db.Query("nlis-main", "select * from BodyMeasurements where Body = '105'").Rows.Count);
        }
    }
}
