// Stands in for Net.Common.OleObject of the maker's Net.Common library, which can't be had.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Net.Common
{
    /// <summary>The result of StorageManager.RunQuery: its DataSet, and the rows marked with AddRow</summary>
    public class OleObject
    {
        private DataSet _dataSet = new DataSet();
        private List<DataRow> _rows = new List<DataRow>();
        internal DbDataAdapter Adapter;

        internal OleObject(DbDataAdapter adapter)
        {
            Adapter = adapter;
        }

        public DataSet DataSet { get { return _dataSet; } }

        public List<DataRow> Rows { get { return _rows; } }

        public void AddRow(DataRow row)
        {
            _rows.Add(row);
        }
    }
}
