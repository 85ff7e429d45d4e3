/*
 * Builds the SOAP envelopes for the four NLIS holdings requests; each public method gives the
 * request name and its child element names, and Envelope writes one child per name. Values are
 * matched to names by position, so Values[0] is the username and Values[1] the password, and
 * Values needs at least as many entries as there are names, extra ones being ignored.
 */
using System.Security;
using System.Text;

namespace NLISConnect
{
	/// <summary>
	/// Builds the SOAP requests to NLIS: one element named for the request, its children the values given
	/// </summary>
	public class SoapManager
	{
		public string GetSoapAttachmentCurrentHoldings(string[] Values)
		{
			return this.Envelope("CurrentHoldings",new string[]{"username","password","pic"},Values);
		}

		public string GetSoapAttachmentRefreshCurrentHoldings(string[] Values)
		{
			return this.Envelope("RefreshCurrentHoldings",new string[]{"username","password","pic","from-date"},Values);
		}

		public string GetSoapAttachmentDeceasedHoldings(string[] Values)
		{
			return this.Envelope("DeceasedHoldings",new string[]{"username","password","pic","from-date"},Values);
		}

		public string GetSoapAttachmentIndividualCurrentHoldings(string[] Values)
		{
			return this.Envelope("IndividualCurrentHoldings",new string[]{"username","password","rfid","nlisid"},Values);
		}

		private string Envelope(string Request,string[] Names,string[] Values)
		{
			StringBuilder Soap = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>"
				+ "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><" + Request + ">");
			for (int ct=0;ct<Names.Length;ct++)
				Soap.Append("<" + Names[ct] + ">" + SecurityElement.Escape(Values[ct] ?? "") + "</" + Names[ct] + ">");
			Soap.Append("</" + Request + "></soap:Body></soap:Envelope>");
			return Soap.ToString();
		}
	}
}
