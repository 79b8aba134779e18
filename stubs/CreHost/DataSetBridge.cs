// A stand-in for the engine's data bridge: it scans the tables of an in-memory DataSet.
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using Sage.Data.CRE;

namespace CreHost
{
    /// <summary>
    /// Answers a procedure's scans from the tables of one data set.
    /// </summary>
    public class DataSetBridge : IDataBridge
    {
        private readonly DataSet dataSet;

        public DataSetBridge(DataSet dataSet)
        {
            this.dataSet = dataSet;
        }

        public DataTable ExecuteScan(string tableName, string filter, Hashtable joinTables, Hashtable aliasedJoinColumns,
            StringCollection selectColumns, Hashtable aliasedSelectColumns, LockAction lockAction, string sort)
        {
            // The procedures here scan one table with no joins and no lock, so those arguments are ignored.
            DataTable table = dataSet.Tables[tableName];
            if (table == null)
            {
                return null;
            }
            string[] columns = new string[selectColumns.Count];
            selectColumns.CopyTo(columns, 0);
            DataTable result = new DataView(table, filter, sort, DataViewRowState.CurrentRows).ToTable(tableName, false, columns);
            foreach (DataColumn column in result.Columns)
            {
                if (aliasedSelectColumns.Contains(column.ColumnName))
                {
                    column.ColumnName = (string)aliasedSelectColumns[column.ColumnName];
                }
            }
            return result;
        }
    }
}
