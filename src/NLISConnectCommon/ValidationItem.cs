/*
 * Holds three severity settings, for blank, length and contents checks, plus an upload flag, and
 * converts each severity string into a ValidationType value returned as int. The settings are free
 * strings; only the exact spellings Error, Warning and Ignore map to their matching
 * ValidationType, and anything else, including other casing or an empty string, maps to vrError.
 */
using System.Xml;
using System.Windows.Forms;
using System.Xml.Schema;
using Net.Common;
using NLISConnect.Common;

namespace NLISConnect
{
    public class ValidationItem
    {
        string validateLength		="";
        string validateContents		="";
        string validateBlank		="";
        bool uploadIfError      =true;

        /// <summary>
        /// Arguments come in blank, length, contents order, unlike the field order above, so
        /// callers must follow this signature rather than the field layout.
        /// </summary>
        public ValidationItem(string BlankVal,string LengthVal, string ContentsVal,bool UploadError)
        {
            this.validateLength		= LengthVal;
            this.validateContents	= ContentsVal;
            this.validateBlank		= BlankVal;
            this.uploadIfError=UploadError;

        }

        /// <summary>
        /// Defaults treat length and contents problems as errors, ignore blank values, and leave
        /// upload on error allowed.
        /// </summary>
        public ValidationItem()
        {
            this.validateLength		= "Error";
            this.validateContents	= "Error";
            this.validateBlank		= "Ignore";
            this.uploadIfError      = true;
        }

        public bool UploadIfError
        {
            get
            {
                return this.uploadIfError;
            }
            set
            {
                this.uploadIfError=value;

            }
        }
        public string ValidateContents
        {
            get
            {
                return this.validateContents;
            }
            set
            {
                this.validateContents=value;

            }
        }
        public string ValidateLength
        {
            get
            {
                return this.validateLength;
            }
            set
            {
                this.validateLength=value;

            }
        }
        public string ValidateBlank
        {
            get
            {
                return this.validateBlank;
            }
            set
            {
                this.validateBlank=value;

            }
        }
        /// <summary>
        /// Unrecognised text falls through to vrError, e.g. "warning" in lower case yields vrError
        /// rather than vrWarning; the two properties below map their strings the same way.
        /// </summary>
        public int ValidateContentsEnum
        {
            get
            {

                switch (validateContents)
                {

                    case "Error":
                        return (int)ValidationType.vrError;
                    case "Warning":
                        return (int)ValidationType.vrWarning;
                    case "Ignore":
                        return (int)ValidationType.vrIgnore;
                }
                return (int)ValidationType.vrError;

            }
        }
        public int ValidateLengthEnum
        {
            get
            {

                switch (this.validateLength)
                {

                    case "Error":
                        return (int)ValidationType.vrError;
                    case "Warning":
                        return (int)ValidationType.vrWarning;
                    case "Ignore":
                        return (int)ValidationType.vrIgnore;
                }
                return (int)ValidationType.vrError;

            }
        }
        public int ValidateBlankEnum
        {
            get
            {

                switch (this.validateBlank)
                {

                    case "Error":
                        return (int)ValidationType.vrError;
                    case "Warning":
                        return (int)ValidationType.vrWarning;
                    case "Ignore":
                        return (int)ValidationType.vrIgnore;
                }
                return (int)ValidationType.vrError;

            }
        }
    }
}
