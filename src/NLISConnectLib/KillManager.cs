/*
 * Reads and writes kill records in nlis-main.mdb: GetBody finds the Uploads rows of one beast,
 * AddBody inserts one, and UpdateBodyMeasurements replaces the measurements of one side. Every
 * statement is built as SQL text with each value passed through the storage's StringWrap, and runs
 * through the shared Values and Run helpers. A failing statement leaves the storage's message in
 * LastError, which a later success does not clear.
 */
using Net.Common;

namespace NLISConnect
{
	/// <summary>
	/// The kill list (Uploads) and the body measurements in nlis-main.mdb
	/// </summary>
	internal class KillManager
	{
		private StorageManager _storage;
		private string _lastError="";

		public KillManager()
		{
			UserSettings settings = UserSettings.Instance;
			this._storage = new StorageManager(settings.CurrentSettings.DatabaseLocation + "nlis-main.mdb",
				settings.CurrentSettings.ConnectionString,
				settings.FactorySettings.FileLocation);
		}


		public void Close()
		{
			try
			{
				this._storage.CloseConnection();
			}
			catch{}
		}


		/// <summary>
		/// The Uploads rows of a beast: by RFID, else by NLIS Id, else by chain, body number and kill date
		/// </summary>
		public OleObject GetBody(string RFID,string NLISID,string ChainNo,string Body,string Date)
		{
			string SQLString = "select * from Uploads where ";
			// A non-blank RFID wins even when an NLIS Id is also given; RFID and NLIS Id are
			// trimmed, but chain, body and date are used as given.
			if (RFID.Trim().Length != 0)
				SQLString += "RFIdentity = " + this._storage.StringWrap(RFID.Trim());
			else if (NLISID.Trim().Length != 0)
				SQLString += "NLISIdentity = " + this._storage.StringWrap(NLISID.Trim());
			else
				SQLString += "ChainNo = " + this._storage.StringWrap(ChainNo) + " and Body = " + this._storage.StringWrap(Body) + " and KillDate = " + this._storage.StringWrap(Date);

			OleObject oleData = this._storage.RunQuery(SQLString);
			// A null result means the query failed; no matching beast gives an empty row set.
			if (oleData == null)
				this._lastError = this._storage.LastError;
			return oleData;
		}


		public bool AddBody(string RFID,string NLISID,string PIC,string Body,string Date,string Time,string ChainNo,string Market,
			string LeftWeight,string RightWeight,string LiveWeight,string LiveWeightQualifier,string LotNo,string Sex,string Dentition,
			string KillType,string MuscleScore,string MuscleScoreQualifier,string FatDepth,string FatScore,string FatScoreQualifier,
			string FatSiteQualifier,string NVD,string MgmntTag,string Species,string Operator,string ButtShape,string CarcBruiseLeft,string CarcBruiseRight)
		{
			// The column list and the Values arguments must stay in the same order, one for one:
			// 29 columns and 29 values.
			return this.Run("insert into Uploads (RFIdentity,NLISIdentity,PIC,Body,KillDate,KillTime,ChainNo,Market,LeftWeight,RightWeight,"
				+ "LiveWeight,LiveWeightQualifier,LotNo,Sex,Dentition,KillType,MuscleScore,MuscleScoreQualifier,FatDepth,FatScore,"
				+ "FatScoreQualifier,FatSiteQualifier,NVD,MgmntTag,Species,Operator,ButtShape,CarcBruiseLeft,CarcBruiseRight) values ("
				+ this.Values(RFID,NLISID,PIC,Body,Date,Time,ChainNo,Market,LeftWeight,RightWeight,LiveWeight,LiveWeightQualifier,LotNo,Sex,
				Dentition,KillType,MuscleScore,MuscleScoreQualifier,FatDepth,FatScore,FatScoreQualifier,FatSiteQualifier,NVD,MgmntTag,
				Species,Operator,ButtShape,CarcBruiseLeft,CarcBruiseRight) + ")");
		}


		/// <summary>
		/// Stores the measurements of one side of a body, in place of those stored before for that side
		/// </summary>
		public bool UpdateBodyMeasurements(string ChainNo,string Body,string Date,string Side,string Category,string Bruising,
			string Condemn,string CondemnArea,string Damage,string Grade,string SpecRef)
		{
			// The && runs the insert only if the delete succeeds; the two are separate statements,
			// so a failed insert leaves that side with no measurements.
			return this.Run("delete from BodyMeasurements where ChainNo = " + this._storage.StringWrap(ChainNo) + " and Body = " + this._storage.StringWrap(Body)
				+ " and KillDate = " + this._storage.StringWrap(Date) + " and Side = " + this._storage.StringWrap(Side))
				&& this.Run("insert into BodyMeasurements (ChainNo,Body,KillDate,Side,Category,Bruising,Condemn,CondemnArea,Damage,Grade,SpecRef) values ("
				+ this.Values(ChainNo,Body,Date,Side,Category,Bruising,Condemn,CondemnArea,Damage,Grade,SpecRef) + ")");
		}


		private string Values(params string[] Values)
		{
			// Wraps each value in place and joins them with commas, giving the inside of a values
			// (...) list.
			for (int ct=0;ct<Values.Length;ct++)
				Values[ct] = this._storage.StringWrap(Values[ct]);
			return string.Join(",",Values);
		}


		private bool Run(string SQLString)
		{
			// On failure the storage's message is copied so callers read it from this class.
			if (this._storage.RunNonQuery(SQLString))
				return true;
			this._lastError = this._storage.LastError;
			return false;
		}


		public string LastError{get{return this._lastError;}}
	}
}
