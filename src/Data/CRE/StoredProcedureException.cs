using System;

namespace Sage.Data.CRE
{
    /// <summary>
    /// Thrown by a stored procedure that cannot run, such as one given no connection.
    /// </summary>
    public class StoredProcedureException : Exception
    {
        public StoredProcedureException(string message) : base(message)
        {
        }
    }
}
