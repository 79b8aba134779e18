// A stand-in for the engine that loads procedure assemblies: it runs one procedure over a DataSet XML file.
using System;
using System.Data;
using Sage.Business.CRE;

namespace CreHost
{
    public static class Program
    {
        /// <summary>
        /// Usage: CreHost data.xml procedure. Prints the records-affected count, then the returned
        /// table's column names and one tab-separated line a row.
        /// </summary>
        public static int Main(string[] args)
        {
            DataSet data = new DataSet();
            data.ReadXml(args[0]);
            DataSetBridge bridge = new DataSetBridge(data);
            DataSet result;
            Int32 recordsaffected;
            switch (args[1])
            {
                case "spSysFields":
                    result = FormattingServiceSysSP.spSysFields(bridge, out recordsaffected);
                    break;
                case "spSysCustomLists":
                    result = FormattingServiceSysSP.spSysCustomLists(bridge, out recordsaffected);
                    break;
                case "spSysSections":
                    result = FormattingServiceSysSP.spSysSections(bridge, out recordsaffected);
                    break;
                default:
                    Console.WriteLine("No procedure named {0}; the procedures are spSysFields, spSysCustomLists and spSysSections.", args[1]);
                    return 1;
            }
            Console.WriteLine("Records affected: {0}", recordsaffected);
            foreach (DataTable table in result.Tables)
            {
                string[] names = new string[table.Columns.Count];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = table.Columns[i].ColumnName;
                }
                Console.WriteLine(string.Join("\t", names));
                foreach (DataRow row in table.Rows)
                {
                    Console.WriteLine(string.Join("\t", row.ItemArray));
                }
            }
            return 0;
        }
    }
}
