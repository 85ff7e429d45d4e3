/*
 * Finds the exceptions held against an animal's RFID, NLIS Id or PIC in nlis-Exceptions.mdb and
 * fills each with its code details from ExceptionCodes. GetException queries Exceptions, then
 * calls GetExceptionDetails for every row to pick the one to report. A failing query or an unknown
 * code leaves its message in LastError and returns false. The database path comes from the shared
 * settings when the object is built, and Close releases the connection.
 */
using System.Data;
using Net.Common;

namespace NLISConnect
{
	/// <summary>
	/// Exceptions held against devices and PICs, and the details of their codes, in nlis-Exceptions.mdb
	/// </summary>
	internal class ExceptionManager
	{
		private StorageManager _storage;
		private string _lastError="";

		public ExceptionManager()
		{
			UserSettings settings = UserSettings.Instance;
			// DatabaseLocation must end with a slash, since the file name is appended directly.
			this._storage = new StorageManager(settings.CurrentSettings.DatabaseLocation + "nlis-Exceptions.mdb",
				settings.CurrentSettings.ConnectionString,
				settings.FactorySettings.FileLocation);
		}


		public void Close()
		{
			try
			{
				// Errors on closing are ignored, so Close can be called even when the connection
				// is already gone.
				this._storage.CloseConnection();
			}
			catch{}
		}


		/// <summary>
		/// The ExceptionCodes rows of the program and code of Details
		/// </summary>
		public OleObject GetExceptionDetails(ExceptionDetails Details)
		{
			OleObject oleData = this._storage.RunQuery("select * from ExceptionCodes where ProgramCode = " + this._storage.StringWrap(Details.program)
				+ " and ExceptionCode = " + this._storage.StringWrap(Details.eCode));
			// A null result means the query failed; an empty row set is not null and is handled by
			// the caller.
			if (oleData == null)
				this._lastError = this._storage.LastError;
			return oleData;
		}


		/// <summary>
		/// Fills in the details of the program and code of Details
		/// </summary>
		public bool GetExceptionDetails(ref ExceptionDetails Details)
		{
			OleObject oleData = this.GetExceptionDetails(Details);
			if (oleData == null)
				return false;
			// No row for the program and code counts as failure, with the pair named in LastError.
			if (oleData.DataSet.Tables[0].Rows.Count == 0)
			{
				this._lastError = "Unknown exception code " + Details.program + "-" + Details.eCode;
				return false;
			}

			DataRow Row = oleData.DataSet.Tables[0].Rows[0];
			Details.shortDesc = Row["ShortDesc"].ToString();
			Details.instructions = Row["Instructions"].ToString();
			// Each flag is true only when the column text is exactly "1"; any other value, such as
			// "0" or an empty field, reads as false.
			Details.critical = Row["Critical"].ToString() == "1";
			Details.reportable = Row["Reportable"].ToString() == "1";
			Details.residual = Row["Residual"].ToString() == "1";
			Details.sampleSize = Row["SampleSize"].ToString();
			Details.sampleType = Row["SampleType"].ToString();
			Details.lightString = Row["LightString"].ToString();
			return true;
		}


		/// <summary>
		/// The exception held against the RFID, NLIS Id or PIC: the first critical one, else the first; none gives empty answers
		/// </summary>
		public bool GetException(ref string RFID,ref string NLISID,ref string PIC,out string eCode,out string Program,out string ShortDesc,out string Instructions,out string Critical)
		{
			eCode = Program = ShortDesc = Instructions = Critical = "";
			ExceptionLookup Lookup = new ExceptionLookup(RFID,NLISID,PIC);

			// Each non-blank value adds " or column = value", and Substring(4) later cuts the
			// first " or "; with only a PIC, " or PIC = x" becomes "PIC = x".
			string Where = "";
			if (Lookup.rfid.Trim().Length != 0)
				Where += " or RFIdentity = " + this._storage.StringWrap(Lookup.rfid.Trim());
			if (Lookup.nlisid.Trim().Length != 0)
				Where += " or NLISIdentity = " + this._storage.StringWrap(Lookup.nlisid.Trim());
			if (Lookup.pic.Trim().Length != 0)
				Where += " or PIC = " + this._storage.StringWrap(Lookup.pic.Trim());
			if (Where.Length == 0)
				return true;		// Nothing to look up

			// Ordering by ID makes "first" mean the row with the lowest ID.
			OleObject oleData = this._storage.RunQuery("select * from Exceptions where " + Where.Substring(4) + " order by ID");
			if (oleData == null)
			{
				this._lastError = this._storage.LastError;
				return false;
			}
			foreach (DataRow Row in oleData.DataSet.Tables[0].Rows)
				Lookup.exceptions.Add(new ExceptionDetails(Row));

			ExceptionDetails Answer = null;
			for (int ct=0;ct<Lookup.exceptions.Count;ct++)
			{
				ExceptionDetails Details = Lookup.exceptions[ct];
				// One code missing from ExceptionCodes fails the whole lookup, and the out values
				// stay empty.
				if (!this.GetExceptionDetails(ref Details))
					return false;
				// The first row is kept and replaced only by the first critical one; for rows A
				// (not critical), B (critical), C (critical), B is given.
				if (Answer == null || (Details.critical && !Answer.critical))
					Answer = Details;
			}
			if (Answer == null)
				return true;

			eCode = Answer.eCode;
			Program = Answer.program;
			ShortDesc = Answer.shortDesc;
			Instructions = Answer.instructions;
			// Critical is given as "Y" or "N".
			Critical = Answer.critical ? "Y" : "N";
			return true;
		}


		public string LastError{get{return this._lastError;}}
	}
}
