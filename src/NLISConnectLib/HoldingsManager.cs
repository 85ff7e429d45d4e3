using System;
using System.Data;
using System.Windows.Forms;
using Net.Common;

namespace NLISConnect
{
	/// <summary>
	/// Retrieves current holdings, individual etc
	/// </summary>
	internal class HoldingsManager
	{
		/// <summary>
		/// This is a relative path. The log file is FileLocation plus this value.
		/// </summary>
		public const string LogName = "logs/HoldingsManager.log";		// Appended to FileLocation in UserSettings.AccountDetails
		private StorageManager _storage;
		private UserSettings _settings;
		private SoapManager _soap = new SoapManager();		// Handles requests to and responses from NLIS
		private LogManager _log; 
		private bool _doLogging = false;
		private string _lastError="";

		public HoldingsManager()
		{
			this._settings = UserSettings.Instance;
			this._storage = new StorageManager(_settings.CurrentSettings.DatabaseLocation + "nlis-main.mdb",	// Activity/Transaction storage
				this._settings.CurrentSettings.ConnectionString,
				_settings.FactorySettings.FileLocation);
			this._doLogging = _settings.CurrentSettings.HoldingsManagerLogging;
			// _log is created only when logging is enabled. Otherwise it stays null and the
			// storage gets no log.
			if (_doLogging)
			{
				this._log = new LogManager(_settings.FactorySettings.FileLocation + HoldingsManager.LogName);
				_storage.SetLog(_log,true);
			}
		}


		public void Close()
		{
			// Any failure while closing is swallowed, so Close never throws.
			try
			{
				this._storage.CloseConnection();
			}
			catch{}
		}


		public bool GetHoldingsCount(out int Count)
		{
			string SQLString =	"SELECT count(RFIdentity) from CurrentHoldings";
			
			OleObject oleData = null;
			Count = 0;

			oleData = this._storage.RunQuery(SQLString);
			if (oleData == null)
				return StoreError("Get Holdings Count");
			
			// A count query returns exactly one row with one column, which is parsed as the total.
			Count = Int32.Parse(oleData.DataSet.Tables[0].Rows[0][0].ToString());
			return true;	// Ok
		}


		public bool GetHoldingsExceptionCount(out int Count)
		{
			// In SQL, a NULL ExtendedStatus fails the <> '' test, so only rows with a non-empty
			// status are counted.
			string SQLString =	"SELECT count(RFIdentity) from CurrentHoldings where ExtendedStatus <> ''";
			
			OleObject oleData = null;
			Count = 0;

			oleData = this._storage.RunQuery(SQLString);
			if (oleData == null)
				return StoreError("Get Holdings Exception Count");
			
			Count = Int32.Parse(oleData.DataSet.Tables[0].Rows[0][0].ToString());
			return true;	// Ok
		}


		/// <summary>
		/// Retrieves the current holdings from NLIS and stores them in the local holdings table
		/// </summary>
		/// <returns></returns>
		public bool RetrieveCurrentHoldings()
		{
			NLISCommon nlisCommon = new NLISCommon();
			if (!nlisCommon.CheckUserDetails()) return false;	
			string[] s = new string[3];
			s[0] = this._settings.CurrentSettings.UserName;
			s[1] = this._settings.CurrentSettings.PassWord;
			s[2] = this._settings.CurrentSettings.HoldingsPIC;
			string Request = this._soap.GetSoapAttachmentCurrentHoldings(s);		// Create Request string
			return this.RetrieveHoldings(Request,"Retrieve Current Holdings",false,true,false);
		}


		/// <summary>
		/// Retrieves the current holdings from NLIS and stores them in the local holdings table
		/// FromDate - if not specified, then assumed that holdings being retrieved are more than x days old from local fresh copy, so we just get them all
		///			If another date then only get the differences
		/// </summary>
		/// <returns></returns>
		public bool RetrieveCurrentHoldings(DateTime Date)
		{
			NLISCommon nlisCommon = new NLISCommon();
			if (!nlisCommon.CheckUserDetails()) return false;	
			if (Date < DateTime.MinValue)
				return this.RetrieveCurrentHoldings();

			// A start date older than MaxHoldingsRetrieveDays falls back to the full retrieve,
			// which clears the table first. A refresh never clears and only adds new RFIDs.
			if (Date < DateTime.Now.AddDays(-this._settings.CurrentSettings.MaxHoldingsRetrieveDays))
				return this.RetrieveCurrentHoldings();

			string[] s = new string[4];
			s[0] = this._settings.CurrentSettings.UserName;
			s[1] = this._settings.CurrentSettings.PassWord;
			s[2] = this._settings.CurrentSettings.HoldingsPIC;
			// The date is sent as eight digits in year, month, day order.
			s[3] = Date.ToString("yyyyMMdd");
			string Request = this._soap.GetSoapAttachmentRefreshCurrentHoldings(s);		// Create Request string
			return this.RetrieveHoldings(Request,"Refresh Holdings",false,false,false);
		}


		/// <summary>
		/// Retrieves the deceased holdings from NLIS and stores them in the local holdings table
		/// FromDate - if not specified, then assumed that holdings being retrieved are more than x days old from local fresh copy, so we just get them all
		///			If another date then only get the differences
		/// </summary>
		/// <returns></returns>
		public bool RetrieveDeceasedHoldings(DateTime Date)
		{
			NLISCommon nlisCommon = new NLISCommon();
			if (!nlisCommon.CheckUserDetails()) return false;	
			// A stale date is replaced by now minus DaySpanFullDeceasedHoldings. A recent one is
			// moved back by DaySpanDeceasedHoldings so the windows overlap. For example, a date 10
			// days ago with a span of 2 asks from 12 days ago.
			if (Date < DateTime.MinValue || Date < DateTime.Now.AddDays(-this._settings.CurrentSettings.MaxHoldingsRetrieveDays))
				Date = DateTime.Now.AddDays(-this._settings.CurrentSettings.DaySpanFullDeceasedHoldings);	// Retrieve *all*
			else
				Date = Date.AddDays(-this._settings.CurrentSettings.DaySpanDeceasedHoldings);				// Retrieve since *last retrieved date*

			string[] s = new string[4];
			s[0] = this._settings.CurrentSettings.UserName;
			s[1] = this._settings.CurrentSettings.PassWord;
			// No PIC is sent for the deceased request.
			s[2] = "";
			s[3] = Date.ToString("yyyyMMdd");
			string Request = this._soap.GetSoapAttachmentDeceasedHoldings(s);		// Create Request string
			return this.RetrieveHoldings(Request,"Refresh Deceased Holdings",false,false,true);
		}


		/// <summary>
		/// Retrieves holdings information for a specific beast from the local holdings table, as a comma separated string
		/// (PIC,NLISID,RFID,TransferDate,TransferredBy).  RFID or NLISID required
		/// </summary>
		public string GetHoldingsInfo(string RFID,string NLISID)
		{
			// RFID and NLISID must not be null, because Trim is called on both. If both are blank,
			// "" is returned without a query.
			if (RFID.Trim().Length == 0 && NLISID.Trim().Length == 0) 
				return "";		// Nothing to look up

			string SQLString =	"select PIC,NLISIdentity,RFIdentity,TransferDate,TransferredBy from CurrentHoldings ";
			// RFID takes precedence over NLISID. Single quotes are doubled so the value stays one
			// SQL string literal.
			if (RFID.Trim().Length != 0)
				SQLString += (" where RFIdentity = '" + RFID.Trim().Replace("'","''") + "'");
			else
				SQLString += (" where NLISIdentity = '" + NLISID.Trim().Replace("'","''") + "'");

			OleObject oleData = this._storage.RunQuery(SQLString);
			if (oleData == null)
			{
				this._storage.ReportError("Validation");
				this._lastError = this._storage.LastError;
				return "";
			}

			if (oleData.DataSet.Tables[0].Rows.Count == 0)
				return "";

			string Info = "";
			for (int col=0;col<oleData.DataSet.Tables[0].Columns.Count;col++)
			{
				Info += ",";
				Info += oleData.DataSet.Tables[0].Rows[0][col].ToString();
			}
			// Only the first row is used. The loop builds ",A,B,C", and this line drops the
			// leading comma to give "A,B,C".
			Info = Info.Substring(1);
			return Info;
		}


		/// <summary>
		/// We would expect a SINGLE entry in the Holdings table for the RFID numner - may have to check multiple entries in the future, but *should* have a single
		/// responsible PIC at all times.  However there *could* be multiple *in transit* reusing the same RFID!!!???
		/// </summary>
		/// <param name="RFID">Ptr to string - Retrieve info on this beast based on RFID</param>
		/// <param name="NLISID">Ptr to string - retrieve info based on NLISID if RFID is blank</param>
		/// <param name="PIC">Ptr to string - Retrieve info on this beast based on PIC (doesn't seem to work with NLIS at the moment)</param>
		/// <param name="NVD">Latest VD associated with this tag/transfer</param>
		/// <param name="TransferDate">Date of last transfer</param>
		/// <param name="TransferBy">The person initiating the last transfer</param>
		/// <param name="FreeText">Free text</param>
		/// <param name="LTStatus">Lifetime status</param>
		/// <param name="Found">Was the IDs found for lookup</param>
		/// <returns></returns>
		public bool GetHoldingsDetails(ref string RFID,ref string NLISID,ref string PIC,out string NVD,out string TransferDate,out string TransferBy,out string FreeText,out string LTStatus, out bool Found)
		{
			Found = false;
			TransferDate="";
			TransferBy="";
			FreeText="";
			LTStatus="";
			NVD="";

			// The return value signals errors only. "Not found" is reported as true with Found
			// false and a message in LastError.
			if (RFID.Trim().Length == 0 && NLISID.Trim().Length == 0) 
			{
				this._lastError = "No valid RFID or NLIS Id";
				Found = false;
				return true;		// No changes if no RFID or NLISID
			}

			// Get the individual info from NLIS
			bool DoNLIS = true;
			// When UseDBLookup is off, NLIS is not asked and only the local table is read.
			if (this._settings.CurrentSettings.UseDBLookup)
				DoNLIS = this.RetrieveIndividualHoldings(RFID.Trim(),NLISID.Trim());
			if (!DoNLIS)
				return false;	// Error, most likely

			// Now see if it actually exists in the current holdings database
			OleObject oleData;
			Found = this.LookupHoldings(RFID.Trim(),NLISID.Trim(),out oleData);
			if (!Found)
				return false;

			if (oleData.DataSet.Tables[0].Rows.Count == 0)
			{
				if (RFID.Trim().Length != 0)
					this._lastError = "RFID is not in current holdings";
				else
					this._lastError = "NLIS Id is not in current holdings";
				Found = false;
				return true;
			}

			DataRow Row = oleData.DataSet.Tables[0].Rows[0];
			TransferDate = Row["TransferDate"].ToString();
			TransferBy = Row["TransferredBy"].ToString();
			LTStatus = Row["NLIS_LT_Status"].ToString();
			FreeText = Row["FreeText"].ToString();
			// The ref IDs are overwritten with the stored values, so a caller who passed only an
			// RFID also gets the NLISID and PIC back.
			NLISID = Row["NLISIdentity"].ToString();
			RFID = Row["RFIdentity"].ToString();
			NVD = Row["NVDSerial"].ToString();
			PIC = Row["PIC"].ToString();
			Found = true;

			return true;
		}


		private bool LookupHoldings(string RFID,string NLISID,out OleObject OLE)
		{
			string SQLString =	"select PIC,NLISIdentity,RFIdentity,NVDSerial,TransferDate,TransferredBy,NLIS_LT_Status,TransferDate,TransferredBy,NVDSerial,FreeText from CurrentHoldings ";
			if (RFID.Trim().Length != 0)
				SQLString += (" where RFIdentity = '" + RFID.Trim().Replace("'","''") + "'");
			else
				SQLString += (" where NLISIdentity = '" + NLISID.Trim().Replace("'","''") + "'");

			OLE = this._storage.RunQuery(SQLString);
			// Success is judged by the storage's LastError being empty.
			if (this._storage.LastError != "")
			{
				this._lastError = this._storage.LastError;
				return false;
			}
			return true;
		}


		/// <summary>
		/// Retrieves the holdings for a single beast from NLIS, unless it is already in the local holdings table
		/// </summary>
		/// <returns></returns>
		public bool RetrieveIndividualHoldings(string RFID,string NLISID)
		{
			NLISCommon nlisCommon = new NLISCommon();
			if (!nlisCommon.CheckUserDetails()) return false;	
			string[]s = new string[4];
			s[0] = this._settings.CurrentSettings.UserName;
			s[1] = this._settings.CurrentSettings.PassWord;

			s[2] = RFID;		// Both available as parameters for request
			s[3] = NLISID;

			OleObject oleData;
			if (!this.LookupHoldings(RFID.Trim(),NLISID.Trim(),out oleData))
				return false;

			// If the beast is already in the local table, no NLIS request is made.
			if (oleData.DataSet.Tables[0].Rows.Count != 0)
				return true;	// Don't bother doanything

			string Request = this._soap.GetSoapAttachmentIndividualCurrentHoldings(s);		// Create Request string
			return this.RetrieveHoldings(Request,"Individual Holdings",true,false,false);
		}

		/// <summary>
		/// Returned is a flat list of pairs: even indexes hold the key and odd indexes hold the
		/// value. ClearFirst empties the table before inserting. Deceased keeps only records whose
		/// body carries the default PIC.
		/// </summary>
		public bool RetrieveHoldings(string Request,string DialogTitle,bool Individual,bool ClearFirst,bool Deceased)
		{
			// Get a handle on the kill Unit
			KillManager killManager = new KillManager();
			
			string RFID="";			// Primary key
			string PIC="";
			string LifeTime="";
			string TransferDate="";
			string TransferredBy="";
			string Status="";
			string ExtendedStatus="";
			string FreeText="";
			string NLISID="";
			string NVDSerial="";
			string PeriodOnConsigningPIC ="";
			string[]Returned;

			// ==== Now do the NLIS bits
			NLISCommon nlisCommon = new NLISCommon();
			bool DoNLIS = nlisCommon.RetrieveNLISSoap(Request,this._settings.FactorySettings.UploadURL,out Returned,DialogTitle);
			if (!DoNLIS) return false;

			if (Global.ShowDialog) StatusPanel.Label = "Refreshing Current Holdings...";
			int RecCount=0;
			int Total=0;
			string MessageText="";
			
			int ct;
			// Each "nlisid" key counts as one record for the progress total. If several
			// messagetext entries arrive, the last one wins.
			for (ct=0;ct<Returned.Length;ct+=2)
			{
				if (String.Compare(Returned[ct],"nlisid",true) == 0)
					Total++;
				if (String.Compare(Returned[ct],"messagetext",true) == 0)
					MessageText = Returned[ct+1];
			}


			// A message is treated as a failure only when no records came back.
			if (Total == 0 && MessageText.Length != 0)
			{
				// There's a MESSAGE from NLIS instead of some data!
				HTTPManager httpManager = new HTTPManager(this._settings.FactorySettings.FileLocation);
				// The first 22 characters are compared, ignoring case. For individual lookups this
				// returns true with nothing stored and LastHoldingsDate unchanged.
				if (Individual && (String.Compare("You are not authorised",0,MessageText,0,22,true)==0))
					return true;						// Some beast numnbers sometimes "You are not authorised" so we just put it into the holdings as if it didn't exist (???)
				
				_lastError = MessageText;
				if (Global.ShowDialog)
				{
					Util.MessageBox("Refreshing Current Holdings failed with the following error returned from NLIS\n\n" + _lastError,
						"Refreshing Current Holdings",MessageBoxButtons.OK,MessageBoxIcon.Stop);			// Show the errror finally
					StatusPanel.Finish();
				}
				httpManager.WriteLog("Refreshing Current Holdings - Fail(" + this._lastError  + ") + ");
				return false;
			}


			// The delete runs only after the request succeeded and no error message came back, so
			// a failed fetch leaves the old holdings in place.
			if (ClearFirst)
			{
				OleObject oleResults = this._storage.RunQuery("Delete from CurrentHoldings");
				if (oleResults == null)
					return StoreError(DialogTitle);
			}


			for (ct=0;ct<Returned.Length;ct+=2)
			{
				switch (Returned[ct].ToLower())
				{
					// An "rfid" key starts a new record and blanks the other fields. Fields
					// belonging to a record must therefore follow its rfid key.
					case "rfid":									// RFID Number (sometimes the same as NLISID?)
					{
						RFID = Returned[ct+1];						// Hold on to for later if needed
						// These all get set to blank so that they are empty if not found (as per data structure requirements)
						PIC = "";	
						LifeTime = "";
						TransferDate = "";
						TransferredBy = "";
						NVDSerial = "";
						PeriodOnConsigningPIC = "";
						Status = "";
						ExtendedStatus = "";
						FreeText = "";
						NLISID = "";
						RecCount++;
						break;
					}
					case "nlisid":		
					{
						NLISID = Returned[ct+1];
						break;
					}
					// Each occurrence overwrites PIC. The value stored is the last one seen before
					// period-on-consigning-pic triggers the write.
					case "pic-of-consignment":		// Individual can have multiple consignment PICs, we just put the first in the holdings table for usability
						PIC = Returned[ct+1];
						break;
					case "lifetime-traceable":
						LifeTime = Returned[ct+1];
						break;
					case "transfer-date":
						TransferDate = Returned[ct+1];
						break;
					case "transferred-by":
						TransferredBy = Returned[ct+1];
						break;
					case "nvd-serial-no":
						NVDSerial = Returned[ct+1];
						break;
					case "tag-eu-status":
						Status = Returned[ct+1];
						break;
					case "extended-status":
						ExtendedStatus = Returned[ct+1];
						break;
					case "free-text":
						FreeText = Returned[ct+1];
						break;
					// This key triggers the write, so fields arriving after it are not stored. If
					// it repeats for one RFID, the row already exists and the repeat is skipped.
					case "period-on-consigning-pic":			// This seems to include the PIC being searched on, or ON a transfer (appears duplicated for some unknown reason)
					{
						PeriodOnConsigningPIC = Returned[ct+1];
						// Deceased holdings are only kept where the aggregated body (looked up on RFID, then NLIS Id) carries the default PIC
						if (Deceased)
						{
							// The body is looked up by RFID, then by NLISID if nothing was found.
							// A record with no body, or whose body PIC is not the default, is
							// skipped.
							OleObject oleBody = killManager.GetBody(RFID,"","","","");
							if (oleBody == null)
							{
								this._lastError = killManager.LastError;
								return false;
							}
							if (oleBody.DataSet.Tables[0].Rows.Count == 0)
							{
								// Try again on NLIS Id
								oleBody = killManager.GetBody("",NLISID,"","","");
								if (oleBody == null)
								{
									this._lastError = killManager.LastError;
									return false;
								}
							}
							// The continue statements skip the progress update and DoEvents for
							// this pair.
							if (oleBody.DataSet.Tables[0].Rows.Count == 0)
								continue;
							string DePIC = oleBody.DataSet.Tables[0].Rows[0]["PIC"].ToString();
							if (!Validator.IsDefaultPIC(DePIC))
								continue;
						}
					
						// Now write it to the table
						string ExistingRFID = "select * from CurrentHoldings where RFIdentity = '" + RFID.Replace("'","''") + "'";
						OleObject oleTest = _storage.RunQuery(ExistingRFID);
						if (oleTest == null)
							return StoreError(DialogTitle);

						// Existing RFIDs are never updated here, only new ones inserted.
						if (oleTest.DataSet.Tables[0].Rows.Count == 0)
						{
							// Look up exceptions/warnings against this RFID/NLISId, exclusing "Look Up Required" messages
							string ExceptionCodes = ExtendedStatus;
							// ExtendedStatus is rebuilt from only the "program-code" entries that
							// ExceptionManager finds, written as "[program,code] ". Entries that
							// do not split into exactly two parts are dropped.
							if (!this._settings.CurrentSettings.ShowWarningsInHoldings)
							{
								ExceptionCodes = "";		// If we don't even show *errors* why do we want minor warnings??
								string[] Exceptions;
								this.GetExceptionsAsArray(ExtendedStatus,out Exceptions);
								ExceptionManager exceptMan = new ExceptionManager();
								for (int a=0;a<Exceptions.Length;a++)
								{
									string[] ESplit = Exceptions[a].Split('-');
									if (ESplit.Length == 2)
									{
										ExceptionDetails Detail = new ExceptionDetails(ESplit[1],ESplit[0]);
										// Retrieve the details
										OleObject Ole = exceptMan.GetExceptionDetails(Detail);
										if (Ole!= null && Ole.DataSet.Tables[0].Rows.Count != 0)
										{
											ExceptionCodes += "[" + ESplit[0] + "," + ESplit[1] + "] ";
										}
									}
								}

							}

							// Do it
							bool OK =_storage.RunNonQuery("insert into CurrentHoldings (NLISIdentity,RFIdentity,PIC,NLIS_LT_Status,TransferDate,TransferredBy,NVDSerial,FreeText,PeriodOnConsigningPIC,ExtendedStatus) values (" 
								+ this._storage.StringWrap(NLISID) + "," 
								+ this._storage.StringWrap(RFID) + "," 
								+ this._storage.StringWrap(PIC) + "," 
								+ this._storage.StringWrap(LifeTime) + "," 
								+ this._storage.StringWrap(TransferDate) + "," 
								+ this._storage.StringWrap(TransferredBy) + "," 
								+ this._storage.StringWrap(NVDSerial) + "," 
								+ this._storage.StringWrap(FreeText) + "," 
								+ this._storage.StringWrap(PeriodOnConsigningPIC) + "," 
								+ this._storage.StringWrap(ExceptionCodes) 
								+ ")");
							if (!OK) return this.StoreError(DialogTitle);
						}
						else
							continue;		// Already in the holdings
											
						break;
					}
				}
				if (Global.ShowDialog)
				{
					StatusPanel.SetProgress(Total,RecCount);			// Update the progress bar
				}
				// This keeps the window responsive during long loops.
				Application.DoEvents();		
			}
			if (Global.ShowDialog)
				StatusPanel.Finish();

			// Update the last process date
			this._settings.CurrentSettings.LastHoldingsDate = DateTime.Now;
			this._settings.Save();
			return true;
		}


		public bool GetExceptionsAsArray(string Exceptions,out string[] Array)
		{
			// For example, "[P1-E1] [P2-E2]" gives {"P1-E1","P2-E2"}. Commas inside an entry
			// become "~" so they do not split it. Empty input yields {""}. The method always
			// returns true.
			Exceptions = Exceptions.Replace(" ","");
			Exceptions = Exceptions.Replace(",","~");
			Exceptions = Exceptions.Replace("][",",");
			Exceptions = Exceptions.Replace("]","");
			Exceptions = Exceptions.Replace("[","");
			Array = Exceptions.Split(',');
			return true;
		}


		/// <summary>
		/// Searches the Holdings table for animals that are dead, but not connected to an upload record.  The upload may not exist any more due to HTK database
		/// compaction, but if the animal is dead and has no transactions, it is pointless retaining it in holdings.
		/// </summary>
		/// <returns></returns>
		public bool Purge()
		{
			// A holding is deleted only when its body's UploadFlag is "X", ignoring case. A
			// holding with no body is kept.
			string SQLString =	"select * from CurrentHoldings";

			KillManager killManager = new KillManager();
	
			OleObject oleHoldings = this._storage.RunQuery(SQLString);
			if (oleHoldings == null)
			{
				this._lastError = this._storage.LastError;
				return false;
			}
			if (oleHoldings.DataSet.Tables[0].Rows.Count == 0)
				return true;			// Nothing to CurrentHoldings at all

			
			for (int r=0;r<oleHoldings.DataSet.Tables[0].Rows.Count;r++)
			{
				string RFID = oleHoldings.DataSet.Tables[0].Rows[r]["RFIdentity"].ToString();

				// Now go and get the information from the Uploads table.  Only condemned animals are deleted from the Holdings table (to reduce space)
				OleObject oleBody = killManager.GetBody(RFID,"","","","");
				if (oleBody == null)
				{
					this._lastError = killManager.LastError;
					return false;
				}
				if (oleBody.DataSet.Tables[0].Rows.Count == 0)
				{
					// Not in the uploads, so it is retained
				}
				else
				{
					// Retain for second tier examination
					if (String.Compare(oleBody.DataSet.Tables[0].Rows[0]["UploadFlag"].ToString(),"X",true) != 0)
						continue;									// Not condemnned, don't delete

					// Mark it for death
					oleHoldings.AddRow(oleHoldings.DataSet.Tables[0].Rows[r]);
				}

			}

			if (oleHoldings.Rows.Count == 0)
				return true;

			// Now delete all of these
			foreach(DataRow Row in oleHoldings.Rows)
			{
				// Deletion takes both steps: each collected row goes through Delete, then Update
				// is called once on the whole set.
				if (!this._storage.Delete(Row))
					return this.StoreError("Purge Holdings");
			}

			if (!this._storage.Update(oleHoldings))
				return this.StoreError("Purge Holdings");

			return true;
		}
		

		/// <summary>
		/// As the Holdings table gets deletes entries it gets fragmented etc, so the fastest database to use is a large compacted one, speeds are up by 6 or 7 times
		/// </summary>
		/// <returns></returns>
		public bool CompactAccessDB()
		{
			if (!this._storage.CompactAccessDB())
				return this.StoreError("Compact/Reapir Database");
			return true;
		}
		

		/// <summary>
		/// This always returns false, so callers can return it directly after a storage failure.
		/// </summary>
		private bool StoreError(string DialogTitle)
		{
			if (Global.ShowDialog)
				StatusPanel.Finish();
			this._storage.ReportError(DialogTitle);
			this._lastError = this._storage.LastError;
			return false;
		}
		

		public string LastError{get{return this._lastError;}}
	}
}
