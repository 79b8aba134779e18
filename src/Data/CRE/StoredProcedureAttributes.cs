using System;

namespace Sage.Data.CRE
{
    /// <summary>
    /// The raw columns a stored procedure selects.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class StoredProcedureColumnsAttribute : Attribute
    {
        public StoredProcedureColumnsAttribute(string[] columns)
        {
            Columns = columns;
        }

        public string[] Columns { get; }
    }

    /// <summary>
    /// The table a stored procedure scans.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class StoredProcedureTableNameAttribute : Attribute
    {
        public StoredProcedureTableNameAttribute(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; }
    }

    /// <summary>
    /// How the engine calls a stored procedure: the assembly, the type and the method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class StoredProcedureCallAttribute : Attribute
    {
        public StoredProcedureCallAttribute(string call)
        {
            Call = call;
        }

        public string Call { get; }
    }

    /// <summary>
    /// The aliases of a stored procedure's columns, in the order of the columns, and of its tables.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class StoredProcedureAliasInformationAttribute : Attribute
    {
        public StoredProcedureAliasInformationAttribute(string[] aliases, string[] columns, string[] tableAliases, string[] tables)
        {
            Aliases = aliases;
            Columns = columns;
            TableAliases = tableAliases;
            Tables = tables;
        }

        public string[] Aliases { get; }

        public string[] Columns { get; }

        public string[] TableAliases { get; }

        public string[] Tables { get; }
    }

    /// <summary>
    /// The SQL that a stored procedure was made from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class StoredProcedureOriginalQueryAttribute : Attribute
    {
        public StoredProcedureOriginalQueryAttribute(string query)
        {
            Query = query;
        }

        public string Query { get; }
    }
}
