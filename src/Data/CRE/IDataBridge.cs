using System.Data;
using System.Collections;
using System.Collections.Specialized;

namespace Sage.Data.CRE
{
    /// <summary>
    /// The connection the engine hands to a stored procedure; the procedure reads its table through it.
    /// </summary>
    public interface IDataBridge
    {
        /// <summary>
        /// Scans one table and returns the select columns in their order, each renamed by its alias,
        /// or null when there is no such table.
        /// </summary>
        DataTable ExecuteScan(string tableName, string filter, Hashtable joinTables, Hashtable aliasedJoinColumns,
            StringCollection selectColumns, Hashtable aliasedSelectColumns, LockAction lockAction, string sort);
    }
}
