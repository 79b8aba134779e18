/*
 * Computes one aggregate over the first table of a DataSet and writes the result back into that
 * same DataSet. Each public method reads the rows, skips null values and hands a single value to
 * UpdateDataSetWithValue, which drops every table and adds a one-row, one-column table named after
 * the aggregate, such as SUM_RESULTS. A missing table, a missing column or, for AVG and SUM, a
 * column that is not numeric gives 0 instead of an error. Because the input tables are removed, a
 * second aggregate on the same DataSet sees only the first one's result table.
 */
using System;
using System.Data;
using System.Collections;

namespace Sage.LiveCode.CodeSpace
{
    internal class Aggregates
    {
        public static void AVG(DataSet dataSet, string fieldName)
        {
            // Every early exit still replaces the tables, so the caller always finds an
            // AVG_RESULTS table to read.
            if (dataSet.Tables.Count == 0) { UpdateDataSetWithValue(dataSet, "AVG_RESULTS", typeof(double), 0); return; }
            DataTable dataTable = dataSet.Tables[0];
            // The string indexer gives null for an unknown column name, which the next check turns
            // into a 0 result.
            DataColumn column = dataTable.Columns[fieldName];
            if (column == null) { UpdateDataSetWithValue(dataSet, "AVG_RESULTS", typeof(double), 0); return; }
            if (!IsNumberType(column.DataType)) { UpdateDataSetWithValue(dataSet, "AVG_RESULTS", typeof(double), 0); return; }
            double total = 0;
            int count = 0;
            if (dataTable.Rows.Count != 0)
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    // DBNull cannot be converted to double, so a null value is skipped.
                    if (row.IsNull(fieldName)) { continue; }
                    // Each type accepted by IsNumberType converts to double here; a Decimal is
                    // rounded to the nearest double.
                    double val = (double)Convert.ChangeType(row[fieldName], typeof(double));
                    total += val;
                    count++;
                }
                // Mean over the non-null values, e.g. 2, 4 and 9 give 15 / 3 = 5; only nulls give 0.
                if (count != 0) { total = total / count; }
            }
            UpdateDataSetWithValue(dataSet, "AVG_RESULTS", typeof(double), total);
        }

        public static void SUM(DataSet dataSet, string fieldName)
        {
            if (dataSet.Tables.Count == 0) { UpdateDataSetWithValue(dataSet, "SUM_RESULTS", typeof(double), 0); return; }
            DataTable dataTable = dataSet.Tables[0];
            DataColumn column = dataTable.Columns[fieldName];
            if (column == null) { UpdateDataSetWithValue(dataSet, "SUM_RESULTS", typeof(double), 0); return; }
            if (!IsNumberType(column.DataType)) { UpdateDataSetWithValue(dataSet, "SUM_RESULTS", typeof(double), 0); return; }
            double total = 0;
			
			foreach(DataRow row in dataTable.Rows)
            {
                if (row.IsNull(fieldName)) { continue; }
                double val = (double)Convert.ChangeType(row[fieldName], typeof(double));
                total += val;
            }
            UpdateDataSetWithValue(dataSet, "SUM_RESULTS", typeof(double), total);
        }

        /// <summary>
        /// Counts every row of the first table, rows with null values included, since no column is
        /// inspected.
        /// </summary>
        public static void COUNT(DataSet dataSet)
        {
            if (dataSet.Tables.Count == 0) { UpdateDataSetWithValue(dataSet, "COUNT_RESULTS", typeof(int), 0); return; }
            DataTable dataTable = dataSet.Tables[0];
            Int32 count = dataTable.Rows.Count;
            UpdateDataSetWithValue(dataSet, "COUNT_RESULTS", typeof(int), count);
        }

        public static void MIN(DataSet dataSet, string selectField)
        {
            // Fallback results here are Int32 0, while a found minimum keeps the column's own
            // type, so the result column's type depends on which path ran.
            if (dataSet.Tables.Count == 0) { UpdateDataSetWithValue(dataSet, "MIN_RESULTS", typeof(int), 0); return; }
            DataTable dataTable = dataSet.Tables[0];
            DataColumn column = dataTable.Columns[selectField];
            if (column == null) { UpdateDataSetWithValue(dataSet, "MIN_RESULTS", typeof(int), 0); return; }
            ArrayList vals = new ArrayList();
			
			foreach(DataRow row in dataTable.Rows)
            {
                if (row.IsNull(selectField)) { continue; }
                vals.Add(row[selectField]);
            }
            // Null values are skipped above; ArrayList.Sort uses each value's IComparable, so mixed
            // types can still throw.
            vals.Sort();
            if (vals.Count != 0)
            {
                // After the ascending sort the smallest value comes first, e.g. 7, 3, 5 sorts to
                // 3, 5, 7 and gives 3.
                UpdateDataSetWithValue(dataSet, "MIN_RESULTS", column.DataType, vals[0]);
            }
            else
            {
                UpdateDataSetWithValue(dataSet, "MIN_RESULTS", typeof(Int32), 0);
            }
        }

        public static void MAX(DataSet dataSet, string selectField)
        {
            if (dataSet.Tables.Count == 0) { UpdateDataSetWithValue(dataSet, "MAX_RESULTS", typeof(int), 0); return; }
            DataTable dataTable = dataSet.Tables[0];
            DataColumn column = dataTable.Columns[selectField];
            if (column == null) { UpdateDataSetWithValue(dataSet, "MAX_RESULTS", typeof(int), 0); return; }
            ArrayList vals = new ArrayList();
			
			foreach(DataRow row in dataTable.Rows)
            {
                if (row.IsNull(selectField)) { continue; }
                vals.Add(row[selectField]);
            }
            vals.Sort();
            if (vals.Count != 0)
            {
                // The largest value is last after the ascending sort, e.g. 7, 3, 5 gives 7.
                UpdateDataSetWithValue(dataSet, "MAX_RESULTS", column.DataType, vals[vals.Count - 1]);
            }
            else
            {
                UpdateDataSetWithValue(dataSet, "MAX_RESULTS", typeof(Int32), 0);
            }
        }

        private static void UpdateDataSetWithValue(DataSet dataSet, string columnName, Type type, object aggregateValue)
        {
            // Clearing before adding makes the result table both Tables[0] and the only table in
            // the DataSet.
            dataSet.Tables.Clear();
            DataTable aggregateTable = new DataTable();
            aggregateTable.Columns.Add(columnName, type);
            // Rows.Add converts the value to the column type, e.g. the int 0 is stored in a double
            // column as 0.0.
            aggregateTable.Rows.Add(new object[] { aggregateValue });
            dataSet.Tables.Add(aggregateTable);
        }
        private static bool IsNumberType(Type t)
        {
            bool isNumber = false;
            // SByte, Char and DateTime are not listed, so AVG and SUM give 0 for those columns.
            if (t == typeof(double) || t == typeof(UInt32) || t == typeof(Int32) || t == typeof(UInt16) || t == typeof(UInt64) ||
                    t == typeof(Int16) || t == typeof(Int64) || t == typeof(Single) || t == typeof(Byte) || t == typeof(Decimal)) { isNumber = true; }
            return isNumber;
        }
    }
}
