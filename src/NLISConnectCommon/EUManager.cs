/*
 * Loads a comma-separated tag list into the CMTags table and answers per-tag lookups against it.
 * ProcessEUFile drives the import: the user picks a file, GetTagCount decides whether to offer
 * emptying the table, then each line either updates the CMStatus of an existing row or inserts a
 * new one, with progress shown through StatusPanel. GetEUValue looks a tag up by RF or NLIS
 * identity and returns the last character of its status, or NotFoundStatus when no row matches.
 * All SQL goes through the one StorageManager built in the constructor, and failures in the bool
 * methods are kept in _lastError for LastError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Net.Common;

namespace NLISConnect
{
    class EUManager
    {
        /// <summary>
        /// Value GetEUValue puts in CM when no CMTags row matches; it comes back with a true
        /// result, so callers must test CM for it rather than relying on the return value.
        /// </summary>
        public const string NotFoundStatus = "?";
        public const string EligibleForEUMarketStatus = "Y";

        StorageManager _storage;
        UserSettings _settings;
        /// <summary>
        /// Set by GetTagCount and GetEUValue on failure and never cleared on success, so it can
        /// still hold an older message.
        /// </summary>
        string _lastError = "";
        SoapManager _soap = new SoapManager();

        /// <summary>
        /// Opens storage on nlis-main.mdb under the configured database folder; the path is plain
        /// concatenation, so DatabaseLocation must already end with a separator.
        /// </summary>
        public EUManager()
        {
            _settings = UserSettings.Instance;
            _storage = new StorageManager(_settings.CurrentSettings.DatabaseLocation+"nlis-main.mdb", _settings.CurrentSettings.ConnectionString, _settings.FactorySettings.FileLocation);

        }
        /// <summary>
        /// Any exception from closing is swallowed, so a failed close never reaches the caller.
        /// </summary>
        public void Close()
        {
            try
            {
                _storage.CloseConnection();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal, e.g. O'Neil becomes
        /// O''Neil; null becomes an empty string.
        /// </summary>
        static string SqlEscape(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public void ProcessEUFile()
        {
            const string FunctionName = "Process EU List";
            bool Result = false;

            System.Windows.Forms.OpenFileDialog openFileDialog=new System.Windows.Forms.OpenFileDialog();
            
            // Starts the dialog in the files folder under the factory file location, turning
            // forward slashes into Windows backslashes.
            openFileDialog.InitialDirectory = (_settings.FactorySettings.FileLocation + "files/").Replace("/", "\\");
            openFileDialog.Filter = "CSV files (*.csv)|*.csv|All Files (*.*)|*.*";
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                   return;
            int Cnt;
            if (!GetTagCount(out Cnt))
            {
                NLISCommon.LogError(_settings.FactorySettings, "GetTagCount", _lastError);
                return;
            }
            // With tags present, Yes empties CMTags before loading, No keeps them so the file is
            // merged in, and Cancel aborts before anything is read.
            if (Cnt != 0)
            {
                System.Windows.Forms.DialogResult result = Util.MessageBox("EU Tags already Exist\n\nDo you wish to replace the existing EU Tags?", "EU Tags Exists", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                if (result == System.Windows.Forms.DialogResult.Cancel)
                    return;
                else if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    if (_storage.RunQuery("Delete from CMTags") == null)
                    {
                        _storage.ReportError(FunctionName);
                        return;
                    }


                }
            }

            StatusPanel.Label = "Processing EU List...";

            // This first pass only counts lines so the progress bar has a total; the file is then
            // reopened and read from the start.
            StreamReader sr = new StreamReader(openFileDialog.FileName, System.Text.Encoding.ASCII);
            int totalCount = 0;
            String line;
            while ((line = sr.ReadLine()) != null)
            {
                totalCount += 1;
            }
            sr.Close();

            sr = new StreamReader(openFileDialog.FileName, System.Text.Encoding.ASCII);
            int newCount = 0;
            int updateCount = 0;
            while (true)
            {
                // Runs whenever newCount is a multiple of 100, including zero; newCount only rises
                // on inserts, so a run of updates refreshes the panel on every line while it stays
                // at such a value.
                if ((newCount % 100) == 0)
                {
                    StatusPanel.SetProgress(totalCount, newCount);
                    System.Windows.Forms.Application.DoEvents();
                }

                if ((line = sr.ReadLine()) == null)
                {
                    sr.Close();
                    break;
                }

                // Each line must be PIC,RFIdentity,NLISIdentity,CMStatus; no quoting is handled,
                // so a comma inside a value changes the field count.
                string[] fields = line.Split(',');
                if (fields.Length != 4)
                {
                    System.Windows.Forms.DialogResult result = Util.MessageBox("Record " + newCount + " has an invalid Format\n\nDo you wish to continue?", "File Error", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Error);
                    if (result == System.Windows.Forms.DialogResult.Cancel)
                        return;
                    if (result==System.Windows.Forms.DialogResult.No)
                        break;
                    // After Yes, short lines are skipped, while lines with extra fields carry on
                    // using their first four fields.
                    if (fields.Length < 4)
                        continue;
                }

                string PIC = fields[0];
                string RFIdentity = fields[1];
                string NLISIdentity = fields[2];
                string CMStatus = fields[3];

                // Lines with neither identity after trimming are skipped and counted as neither
                // new nor updated.
                if (RFIdentity.Trim().Length == 0 && NLISIdentity.Trim().Length==0)
                    continue;

                string sql = "select * from CMTags ";
                // RFIdentity is the key whenever its untrimmed length is non-zero, so NLISIdentity
                // is used only when the RF field is empty; GetEUValue follows the same rule.
                if (RFIdentity.Length != 0)
                    sql += " where RFIdentity = '" + SqlEscape(RFIdentity.Trim()) + "'";
                else
                    sql += " where NLISIdentity = '" + SqlEscape(NLISIdentity.Trim()) + "'";

                OleObject oleTag = _storage.RunQuery(sql);
                if (oleTag == null)
                {
                    _storage.ReportError("Processing EU File");
                    NLISCommon.LogError(_settings.FactorySettings, "Processing EU File", _storage.LastError);
                    return;
                }

                // A match changes only CMStatus on the first returned row, leaving PIC and
                // identities as stored, and Update writes that DataSet back.
                if (oleTag.DataSet.Tables[0].Rows.Count != 0)
                {
                    updateCount += 1;

                    System.Data.DataRow row = oleTag.DataSet.Tables[0].Rows[0];
                    row["CMStatus"] = CMStatus;
                    if (!_storage.Update(oleTag))
                    {
                        _storage.ReportError("Process EU File");
                        NLISCommon.LogError(_settings.FactorySettings, "Processing EU File", _storage.LastError);
                        return;
                    }

                }
                else
                {
                    newCount += 1;
                    
                    // Inserted values keep their original spacing, while the lookup above compares
                    // trimmed values.
                    sql = "insert into CMTags (PIC,RFIdentity,NLISIdentity,CMStatus)values ('" + SqlEscape(PIC) + "','" + SqlEscape(RFIdentity) + "','" + SqlEscape(NLISIdentity) + "','" + SqlEscape(CMStatus) + "')";

                    Result = _storage.RunNonQuery(sql);
                    if (!Result)
                    {
                        _storage.ReportError("Process EU File");
                        NLISCommon.LogError(_settings.FactorySettings, "Insert Tag into EU Database ", _storage.LastError);
                        return;
                    }
                }
            }
            // Reached only when the file is fully read or the user chose No on a bad line; every
            // error path returns earlier and skips both the progress finish and the summary.
            _storage.CloseConnection();
            StatusPanel.Finish();

            string mess = newCount + " new Tags loaded successfully \n" + updateCount + " Tags loaded prior were Updated";
            // The summary dialog is found by name at run time; if Type.GetType cannot resolve it
            // the import ends with no message, and the type must derive from Common.BaseForm and
            // take the message string as its one constructor argument.
            Type thisType = Type.GetType("NLISConnect.EUStatsDlg");
            if (thisType != null)
            {
                Common.BaseForm dlg = (Common.BaseForm)Activator.CreateInstance(thisType, new object[] { mess });
                dlg.ShowDialog();
            }
        }
   

        /// <summary>
        /// COUNT(PIC) counts only rows with a non-null PIC. On a failed query the error is
        /// reported, copied to _lastError, and false is returned with Count left at 0.
        /// </summary>
        public bool GetTagCount(out int Count)
        {
            Count=0;
            string sql = "SELECT count (PIC)  from CMTags";
            OleObject oleObject=_storage.RunQuery(sql);


            if (oleObject != null && oleObject.DataSet != null)
                Count = int.Parse(oleObject.DataSet.Tables[0].Rows[0][0].ToString());
            else{
                _storage.ReportError("Get EU Tag Count");
                _lastError = _storage.LastError;
                return false;
                
            }
            return true;

        }

        /// <summary>
        /// Returns false only for no usable id or a failed query. On a match, RFID and NLISID are
        /// overwritten with the stored values and PIC is filled; CM is the last character of
        /// CMStatus, e.g. a stored "EU-Y" gives "Y", and an empty status leaves CM as "".
        /// </summary>
        public bool GetEUValue(ref string RFID, ref string NLISID,out string PIC, out string CM)
        {
            CM = "";
            PIC = "";
            if ( RFID.Trim().Length==0 && NLISID.Trim().Length==0)
            {
                _lastError="No valid id supplied.";
                return false;
            }
            string sql= "select PIC,NLISIdentity,RFIdentity,CMStatus from CMTags ";
            if (RFID.Length != 0)
                sql += " where RFIdentity = '" + SqlEscape(RFID.Trim()) + "'";
            else
                sql += " where NLISIdentity = '" + SqlEscape(NLISID.Trim()) + "'";

            OleObject oleObject = _storage.RunQuery(sql);
            if (oleObject == null)
            {
                _storage.ReportError("Get EU Value");
                _lastError = _storage.LastError;
                return false;
            }
            // No match still counts as success, with CM set to NotFoundStatus, PIC empty and the
            // ids left as passed in.
            if (oleObject.DataSet.Tables[0].Rows.Count == 0 )
            {
                CM = NotFoundStatus;
                return true;
            }

            System.Data.DataRow row = oleObject.DataSet.Tables[0].Rows[0];
            string cmstatus= row["CMStatus"].ToString();
            if (cmstatus.Length != 0)
                CM = cmstatus.Substring(cmstatus.Length - 1, 1);

            PIC = row["PIC"].ToString();
            NLISID = row["NLISIdentity"].ToString();
            RFID = row["RFIdentity"].ToString();
            return true;
        }

        public string LastError
        {
            get
            {
                return (_lastError);
            }
        }
    }
}
