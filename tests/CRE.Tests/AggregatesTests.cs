/*
 * Checks that each aggregate in Aggregates turns a one-column data set into a single table with
 * exactly one row, whose value sits under a column named for the aggregate, such as AVG_RESULTS.
 * The Table helper builds the input, and Result asserts the one-table, one-row shape before it
 * reads the named column. The cases cover int and decimal columns, DBNull cells, a missing column,
 * string and char columns, and a table with no rows. Expected values are written as doubles for
 * AVG and SUM and as ints for COUNT, MIN and MAX.
 */
using System;
using System.Data;
using System.Linq;
using Sage.LiveCode.CodeSpace;
using Xunit;

namespace CRE.Tests
{
    public class AggregatesTests
    {
        /// <summary>
        /// Builds a data set with one unnamed table that has a single column of the given type and
        /// one row per value; passing no values gives the empty table used by the last MIN and MAX
        /// cases.
        /// </summary>
        private static DataSet Table(string column, Type type, params object[] values)
        {
            DataTable table = new DataTable();
            table.Columns.Add(column, type);
            foreach (object value in values)
            {
                table.Rows.Add(value);
            }
            DataSet data = new DataSet();
            data.Tables.Add(table);
            return data;
        }

        /// <summary>
        /// Fails unless the data set now holds exactly one table with exactly one row, then returns
        /// that row's value from the named result column.
        /// </summary>
        private static object Result(DataSet data, string column)
        {
            DataTable table = Assert.Single(data.Tables.Cast<DataTable>());
            return Assert.Single(table.Rows.Cast<DataRow>())[column];
        }

        [Fact]
        public void AggregatesReplaceTheDataSetWithOneResultRow()
        {
            // Worked numbers: 2, 4 and 9 sum to 15 and average 15 / 3 = 5; COUNT takes no column
            // and counts the three rows.
            DataSet data = Table("N", typeof(int), 2, 4, 9);
            Aggregates.AVG(data, "N");
            Assert.Equal(5.0, Result(data, "AVG_RESULTS"));

            // The input is rebuilt before every call because each aggregate leaves only its one
            // result row in the data set.
            data = Table("N", typeof(int), 2, 4, 9);
            Aggregates.SUM(data, "N");
            Assert.Equal(15.0, Result(data, "SUM_RESULTS"));

            data = Table("N", typeof(int), 2, 4, 9);
            Aggregates.COUNT(data);
            Assert.Equal(3, Result(data, "COUNT_RESULTS"));

            data = Table("N", typeof(int), 3, 7, 5);
            Aggregates.MIN(data, "N");
            Assert.Equal(3, Result(data, "MIN_RESULTS"));

            data = Table("N", typeof(int), 3, 7, 5);
            Aggregates.MAX(data, "N");
            Assert.Equal(7, Result(data, "MAX_RESULTS"));
        }

        [Fact]
        public void DecimalColumnsAreSummedAndAveraged()
        {
            // The decimals 1.5 and 2.5 are expected back as the doubles 4.0 and 2.0, so decimal
            // columns must be treated as numeric.
            DataSet data = Table("M", typeof(decimal), 1.5m, 2.5m);
            Aggregates.SUM(data, "M");
            Assert.Equal(4.0, Result(data, "SUM_RESULTS"));

            data = Table("M", typeof(decimal), 1.5m, 2.5m);
            Aggregates.AVG(data, "M");
            Assert.Equal(2.0, Result(data, "AVG_RESULTS"));
        }

        [Fact]
        public void NullValuesAreSkipped()
        {
            // The DBNull row is left out of both the total and the count: the test expects (2 + 4)
            // / 2 = 3, not 6 / 3 = 2.
            DataSet data = Table("N", typeof(int), 2, DBNull.Value, 4);
            Aggregates.AVG(data, "N");
            Assert.Equal(3.0, Result(data, "AVG_RESULTS"));

            data = Table("N", typeof(int), 2, DBNull.Value, 4);
            Aggregates.SUM(data, "N");
            Assert.Equal(6.0, Result(data, "SUM_RESULTS"));

            data = Table("N", typeof(int), 7, DBNull.Value, 3);
            Aggregates.MIN(data, "N");
            Assert.Equal(3, Result(data, "MIN_RESULTS"));

            data = Table("N", typeof(int), 7, DBNull.Value, 3);
            Aggregates.MAX(data, "N");
            Assert.Equal(7, Result(data, "MAX_RESULTS"));
        }

        [Fact]
        public void MissingNonNumericOrEmptyColumnsGiveZero()
        {
            // A missing column, string and char columns that hold digits, and a table with no rows
            // are all expected to give zero rather than throw.
            DataSet data = Table("N", typeof(int), 2, 4, 9);
            Aggregates.AVG(data, "MISSING");
            Assert.Equal(0.0, Result(data, "AVG_RESULTS"));

            data = Table("S", typeof(string), "2", "4");
            Aggregates.SUM(data, "S");
            Assert.Equal(0.0, Result(data, "SUM_RESULTS"));

            data = Table("C", typeof(char), '2', '4');
            Aggregates.SUM(data, "C");
            Assert.Equal(0.0, Result(data, "SUM_RESULTS"));

            data = Table("N", typeof(long));
            Aggregates.MIN(data, "N");
            Assert.Equal(0, Result(data, "MIN_RESULTS"));

            data = Table("N", typeof(long));
            Aggregates.MAX(data, "N");
            Assert.Equal(0, Result(data, "MAX_RESULTS"));
        }
    }
}
