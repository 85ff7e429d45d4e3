using Net.Common;

namespace NLISConnect
{
	/// <summary>
	/// Log of the exchanges with NLIS
	/// </summary>
	public class HTTPManager
	{
		public const string LogName = "logs/HTTPManager.log";		// Appended to FileLocation
		private LogManager _log;

		public HTTPManager(string FileLocation)
		{
			this._log = new LogManager(FileLocation + HTTPManager.LogName);
		}

		public void WriteLog(string Text)
		{
			this._log.WriteLog(Text);
		}
	}
}
