/*
 * Turns a profile name into a ValidationProfile, read with XmlSerializer from under the
 * FileLocation that UserSettings holds, and falls back to the defaults when there is nothing to
 * read.
 */
using System.IO;
using System.Xml.Serialization;

namespace NLISConnect
{
    public class ValidationControl
    {
        /// <summary>
        /// The profile Profiles/NAME.xml under FileLocation; the defaults when there is none
        /// </summary>
        public ValidationProfile Load(string Name)
        {
            string file = UserSettings.Instance.FactorySettings.FileLocation + "Profiles/" + Name + ".xml";
            // A name of spaces counts as blank. For the name "Beef" the file checked is
            // FileLocation followed by "Profiles/Beef.xml".
            if (Name.Trim().Length == 0 || !File.Exists(file))
                return new ValidationProfile();

            using (StreamReader reader = new StreamReader(file))
                return (ValidationProfile)new XmlSerializer(typeof(ValidationProfile)).Deserialize(reader);
        }
    }
}
