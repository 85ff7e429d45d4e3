/*
 * Writes error lines to the installation's log and posts SOAP requests to the NLIS web service,
 * flattening each XML answer into name and text pairs. CheckUserDetails and RetrieveNLISSoap both
 * read the shared UserSettings.Instance, and failures are logged and returned as false instead of
 * being thrown.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Xml;
using Net.Common;

namespace NLISConnect
{
    /// <summary>
    /// The log, and the exchange with the NLIS web service
    /// </summary>
    public class NLISCommon
    {
        public const string LogName = "logs/NLISConnect.log";

        public static void LogError(FactorySettings Settings, string Function, string Error)
        {
            // The log name is appended straight to FileLocation, so FileLocation must end with a
            // slash or be empty.
            new LogManager(Settings.FileLocation + LogName).WriteLog(Function + ": " + Error);
        }

        public bool CheckUserDetails()
        {
            UserSettings settings = UserSettings.Instance;
            // A name or password of only spaces counts as missing.
            if (settings.CurrentSettings.UserName.Trim().Length != 0 && settings.CurrentSettings.PassWord.Trim().Length != 0)
                return true;
            LogError(settings.FactorySettings, "Check User Details", "No NLIS user name or password in the settings");
            return false;
        }

        /// <summary>
        /// Posts a SOAP request; Returned holds the answer's leaf elements in document order: name, text, name, text...
        /// </summary>
        public bool RetrieveNLISSoap(string Request, string URL, out string[] Returned, string Title)
        {
            // Returned is set before the try so the out value is an empty array, not unset, when
            // the call fails.
            Returned = new string[0];
            try
            {
                XmlDocument answer = new XmlDocument();
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                    // UploadString posts Request and returns the reply body; a reply that is not
                    // well-formed XML makes LoadXml throw and lands in the catch.
                    answer.LoadXml(client.UploadString(URL, Request));
                }
                List<string> pairs = new List<string>();
                // The XPath picks every element with no child elements, in document order, so
                // <a><b>1</b><c>2</c></a> gives "b","1","c","2"; an empty element gives its name
                // and an empty string.
                foreach (XmlElement element in answer.SelectNodes("//*[not(*)]"))
                {
                    pairs.Add(element.LocalName);
                    pairs.Add(element.InnerText);
                }
                Returned = pairs.ToArray();
                return true;
            }
            catch (Exception e)
            {
                // Failures go to the HTTPManager log under Title, not to NLISConnect.log.
                new HTTPManager(UserSettings.Instance.FactorySettings.FileLocation).WriteLog(Title + " - Fail(" + e.Message + ")");
                return false;
            }
        }
    }
}
