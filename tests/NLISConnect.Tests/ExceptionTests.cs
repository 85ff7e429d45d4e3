/*
 * Checks the exception lookups of NLISConnectLib against nlis-Exceptions. The constructor, run by
 * xUnit before every test, clears and reseeds two codes of program EU: the non-critical W1 and the
 * critical C1. It also adds three Exceptions rows, keyed by RFID only, NLIS ID only and PIC only.
 * The tests trace which row a lookup lands on and how the stored flags come back as Y/N strings.
 */
using Xunit;

namespace NLISConnect.Tests
{
    [Collection("Databases")]
    public class ExceptionTests
    {
        readonly NLISConnectLib _lib = new NLISConnectLib();

        public ExceptionTests(DatabaseFixture db)
        {
            // In ExceptionCodes the three numeric columns become the critical, reportable and
            // residual flags. They are equal within each code, so their order among themselves
            // isn't checked. The '0'/'1' column becomes the sampled flag and the last column the
            // lights string.
            db.Run("nlis-Exceptions", "delete from ExceptionCodes; delete from Exceptions;"
                + "insert into ExceptionCodes values ('EU','W1','Warning one','Check it',0,0,0,'I','0','GGG'),"
                + "('EU','C1','Critical one','Hold it',1,1,1,'M','1','RRR');"
                + "insert into Exceptions (RFIdentity,NLISIdentity,PIC,ProgramCode,ExceptionStatus) values"
                + "('982000000000201','','','EU','W1'),('','3AMKO637CML16427','','EU','C1'),('','','3EXCPIC1','EU','W1')");
        }

        /// <summary>
        /// First case: the RFID matches W1 and the NLIS ID matches C1, and C1, the critical one, is
        /// answered. Second case: the RFID is unknown but the PIC gives W1. Third case: nothing
        /// matches, yet the call still returns true with every output empty.
        /// </summary>
        [Theory]
        [InlineData("982000000000201", "3AMKO637CML16427", "", "C1", "Critical one", "Y")]
        [InlineData("982000000000202", "", "3EXCPIC1", "W1", "Warning one", "N")]
        [InlineData("982000000000203", "", "3NOEXC01", "", "", "")]
        public void GetExceptionAnswersTheCriticalOneFirst(string rfid, string nlisid, string pic, string code, string shortDesc, string critical)
        {
            string eCode, program, desc, instructions, isCritical;
            Assert.True(_lib.GetException(rfid, nlisid, pic, out eCode, out program, out desc, out instructions, out isCritical, 100));
            // The program comes back as EU only when a code was found.
            Assert.Equal(new[] { code, code.Length == 0 ? "" : "EU", shortDesc, critical }, new[] { eCode, program, desc, isCritical });
        }

        [Theory]
        [InlineData("C1", "Y", "Y", "RRR")]
        [InlineData("W1", "N", "N", "GGG")]
        public void GetExceptionDetailsTakesTheInterfaceOrder(string code, string flag, string sample, string lightString)
        {
            string critical, reportable, residual, sampled, lights;
            // Called through IDotNetInterface, so the outs are compared in that interface's
            // parameter order. A stored 1 or '1' comes back as Y, a 0 or '0' as N, and the lights
            // column as stored.
            Assert.True(((IDotNetInterface)_lib).GetExceptionDetails(code, "EU", "VIC", "A", out critical, out reportable, out residual, out sampled, out lights, 100));
            Assert.Equal(new[] { flag, flag, flag, sample, lightString }, new[] { critical, reportable, residual, sampled, lights });
        }

        [Fact]
        public void GetExceptionDetailsOfAnUnknownCode()
        {
            string critical, reportable, residual, sampled, lights;
            Assert.False(_lib.GetExceptionDetails("ZZ", "EU", "VIC", "A", out critical, out reportable, out residual, out sampled, out lights, 100));
            // The message joins program and code with a dash.
            Assert.Equal("Unknown exception code EU-ZZ", DatabaseFixture.LastError(_lib));
        }
    }
}
