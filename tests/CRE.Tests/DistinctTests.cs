/*
 * Checks Distinct.ApplyDistinct: a one-table data set should come back as one table with the same
 * columns, duplicate rows removed, the first copy kept and input order preserved, while a data set
 * of two tables should come back as the very same instance.
 */
using System.Data;
using System.Linq;
using Sage.LiveCode.CodeSpace;
using Xunit;

namespace CRE.Tests
{
    public class DistinctTests
    {
        [Fact]
        public void DuplicateRowsAreRemovedKeepingTheFirst()
        {
            DataTable table = new DataTable("T");
            table.Columns.Add("Value", typeof(object));
            table.Columns.Add("Name", typeof(string));
            // The int 1 and the string "1" in an object column, with the same Name, must collapse
            // to one row that keeps the int, so they count as duplicates and the earlier row wins.
            table.Rows.Add(1, "a");
            table.Rows.Add("1", "a");
            // These rows differ by Name, so all of them stay; their names run in descending order
            // to show the output keeps insertion order rather than sorting.
            foreach (string name in new[] { "j", "i", "h", "g", "f", "e", "d", "c", "b" })
            {
                table.Rows.Add(2, name);
            }
            DataSet data = new DataSet();
            data.Tables.Add(table);

            DataTable result = Assert.Single(Distinct.ApplyDistinct(data).Tables.Cast<DataTable>());

            Assert.Equal(new[] { "Value", "Name" }, result.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "a", "j", "i", "h", "g", "f", "e", "d", "c", "b" }, result.Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
            DataRow one = result.Rows.Cast<DataRow>().Single(r => (string)r["Name"] == "a");
            Assert.IsType<int>(one["Value"]);
        }

        [Fact]
        public void DataSetOfTwoTablesIsReturnedUnchanged()
        {
            DataSet data = new DataSet();
            data.Tables.Add(new DataTable("A"));
            data.Tables.Add(new DataTable("B"));

            Assert.Same(data, Distinct.ApplyDistinct(data));
        }
    }
}
