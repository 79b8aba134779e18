/*
 * Runs the three FormattingServiceSysSP procedures against a DataSetBridge, taking each one's
 * table name, selected columns and aliases from its own attributes, so the tests follow whatever
 * those attributes declare. The procedures are called by reflection with an argument array, so the
 * out records-affected value can be read back from the array's second slot.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using CreHost;
using Sage.Business.CRE;
using Sage.Data.CRE;
using Xunit;

namespace CRE.Tests
{
    public class FormattingServiceSysSPTests
    {
        private static MethodInfo Procedure(string name)
        {
            return typeof(FormattingServiceSysSP).GetMethod(name);
        }

        [Theory]
        [InlineData("spSysFields")]
        [InlineData("spSysCustomLists")]
        [InlineData("spSysSections")]
        public void ProcedureReturnsItsColumnsUnderTheirAliases(string name)
        {
            MethodInfo procedure = Procedure(name);
            string[] columns = procedure.GetCustomAttribute<StoredProcedureColumnsAttribute>().Columns;
            DataTable table = new DataTable(procedure.GetCustomAttribute<StoredProcedureTableNameAttribute>().TableName);
            // An extra column that the procedure does not select is added first, so a procedure
            // that returns every column, or reads columns by position, fails the test.
            table.Columns.Add("NOT_SELECTED");
            foreach (string column in columns)
            {
                table.Columns.Add(column);
            }
            // Every cell holds its column name plus the row number, e.g. NOT_SELECTED0, so each
            // returned value shows which source column and row it came from.
            for (int row = 0; row < 2; row++)
            {
                DataRow dataRow = table.Rows.Add();
                foreach (DataColumn column in table.Columns)
                {
                    dataRow[column] = column.ColumnName + row;
                }
            }
            DataSet data = new DataSet();
            data.Tables.Add(table);

            // The second slot starts as null; Invoke writes the out parameter back into it.
            object[] arguments = { new DataSetBridge(data), null };
            DataSet result = (DataSet)procedure.Invoke(null, arguments);

            Assert.Equal(2, arguments[1]);
            DataTable returned = Assert.Single(result.Tables.Cast<DataTable>());
            string[] aliases = procedure.GetCustomAttribute<StoredProcedureAliasInformationAttribute>().Aliases;
            // Column names must equal the aliases in attribute order, while row values follow the
            // Columns attribute's order, which ties each alias to the raw column at the same
            // position.
            Assert.Equal(aliases, returned.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            for (int row = 0; row < 2; row++)
            {
                Assert.Equal(columns.Select(c => c + row), returned.Rows[row].ItemArray);
            }
        }

        [Theory]
        [InlineData("spSysFields")]
        [InlineData("spSysCustomLists")]
        [InlineData("spSysSections")]
        public void ProcedureWithoutItsTableReturnsNoTableAndZero(string name)
        {
            // An empty data set has no table of the procedure's name, so the bridge returns null;
            // the procedure must then return a data set with no tables and report zero.
            object[] arguments = { new DataSetBridge(new DataSet()), null };
            DataSet result = (DataSet)Procedure(name).Invoke(null, arguments);

            Assert.Equal(0, arguments[1]);
            Assert.Empty(result.Tables);
        }

        [Fact]
        public void NullBridgeThrows()
        {
            Assert.Throws<StoredProcedureException>(() => FormattingServiceSysSP.spSysFields(null, out _));
        }
    }
}
