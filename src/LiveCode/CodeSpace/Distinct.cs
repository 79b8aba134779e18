/*
 * Removes duplicate rows from a DataSet's only table, keeping the first of each group of equal
 * rows in their original order. A DataSet with no table or with several tables is returned as it
 * is, and any exception also returns the input unchanged.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;

namespace Sage.LiveCode.CodeSpace
{
    internal class Distinct
    {
        public static DataSet ApplyDistinct(DataSet dataSet)
        {
            DataSet newDataSet = dataSet;
            if (dataSet.Tables.Count != 1) { return dataSet; }
            try
            {
                DataTable dt = dataSet.Tables[0];
                OrderedDictionary distinctList = new OrderedDictionary();

				foreach(DataRow dr in dt.Rows)
                {
                    object[] vals = dr.ItemArray;
                    string key = "";
                    foreach(object o in vals)
                    {
                        key += string.Format("{0}\u0001", o.ToString());
                    }
                    if (!distinctList.Contains(key))
                    {
                        distinctList.Add(key, dr);
                    }
                }

                // Clone copies the schema but none of the rows.
                DataTable newTable = dt.Clone();
				
				// The dictionary keeps insertion order, so the kept rows stay in their original
				// order.
				foreach(DataRow addRow in distinctList.Values)
                {
                    newTable.Rows.Add(addRow.ItemArray);
                }
                DataSet tempData = new DataSet();
                tempData.Tables.Add(newTable);
                newDataSet = tempData;
            }
            catch
            {

            }
            return newDataSet;
        }
    }
}
