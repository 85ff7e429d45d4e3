/*
 * ValidatePIC and ValidateNLISID both run one routine, giving Validate a display name and the
 * required length (8 or 16). Its 0/1/2 result is cast onto their RetVal enums, which only works
 * because both enums list valid, warning, invalid in that order. The blank, length and contents
 * rules of the ValidationItem run in turn. Each rule's setting decides whether its failure is an
 * error, a warning or ignored.
 */
using System.Text.RegularExpressions;

namespace NLISConnect
{
    /// <summary>
    /// Checks PICs and NLIS Ids against the blank, length and contents rules of a ValidationItem
    /// </summary>
    public class Validator
    {
        public enum ValidatePICRetVal { PICValid, PICWarning, PICInvalid }
        public enum ValidateNLISIDRetVal { NLISValid, NLISWarning, NLISInvalid }

        public const int PICLength = 8;
        public const int NLISIDLength = 16;

        public ValidatePICRetVal ValidatePIC(string PIC, out string Message, ValidationItem Item)
        {
            return (ValidatePICRetVal)Validate("PIC", PIC, PICLength, out Message, Item);
        }

        public ValidateNLISIDRetVal ValidateNLISID(string NLISID, out string Message, ValidationItem Item)
        {
            return (ValidateNLISIDRetVal)Validate("NLIS ID", NLISID, NLISIDLength, out Message, Item);
        }

        /// <summary>
        /// A blank PIC, or one of the default PICs that NLISConnectLib hands out
        /// </summary>
        public static bool IsDefaultPIC(string PIC)
        {
            // Trimming and upper-casing first means " zzzzz999" also counts as a default PIC.
            PIC = PIC.Trim().ToUpper();
            return PIC.Length == 0 || PIC == "ZZZZZZZZ" || PIC == "ZZZZZ999";
        }

        // 0 valid, 1 warning, 2 invalid: the order of both RetVal enums
        private int Validate(string Name, string Value, int Length, out string Message, ValidationItem Item)
        {
            Message = "";
            // A blank value stops here. If the blank rule is ignored, the value is valid without
            // any length or contents check.
            if (Value.Trim().Length == 0)
                return Rule(Item.ValidateBlankEnum, Name + " is blank", ref Message, 0);

            int result = 0;
            // Length is measured before trimming, so a trailing space fails this rule.
            if (Value.Length != Length)
                result = Rule(Item.ValidateLengthEnum, Name + " must have " + Length + " characters", ref Message, result);
            // Contents are checked only if length didn't already give an error. Rule returns 1, 2
            // or the old result, so the result never drops. Example: "3AB-123" with length set as
            // a warning and contents as an error gives 1, then 2, and Message ends as the contents
            // text.
            if (result != 2 && !Regex.IsMatch(Value, "^[A-Za-z0-9]*$"))
                result = Rule(Item.ValidateContentsEnum, Name + " may hold letters and digits only", ref Message, result);
            return result;
        }

        private static int Rule(int Type, string Fault, ref string Message, int Result)
        {
            if (Type == (int)ValidationType.vrIgnore)
                return Result;
            Message = Fault;
            // Any setting other than vrIgnore and vrError counts as a warning.
            return Type == (int)ValidationType.vrError ? 2 : 1;
        }
    }
}
