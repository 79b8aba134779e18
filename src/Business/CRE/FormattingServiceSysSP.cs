/*
 * Serves three fixed read-only queries over field-definition tables. Each static method checks the
 * IDataBridge and lists the columns to read with an alias for each. It hands both lists to
 * ExecuteScan on one table, with empty join tables and LockAction.NONE, then wraps the returned
 * DataTable in a new DataSet and reports its row count through the out parameter. The attributes
 * on each method restate the same table, columns, aliases and SQL text, so a caller can see the
 * procedure's shape without running it. The methods share no state, so they can be called in any
 * order.
 */
using System;
using System.Data;
using System.Collections;
using Sage.Data.CRE;
using System.Collections.Specialized;

namespace Sage.Business.CRE
{
    /// <summary>
    /// Every member is static and the class holds no fields, so each call builds its own column
    /// lists and DataSet.
    /// </summary>
    public class FormattingServiceSysSP
    {
        [StoredProcedureColumns(new string[] { "FIELD_CODE", "DESCRIPTION", "FIELD_TYPE", "LENGTH", "MAX_LENGTH" })]
        [StoredProcedureTableName("FLD_TS_FIELDS")]
        [StoredProcedureCall("call tspath://shared/Sage.Business.CRE.FormattingServiceSysSP.dll;Sage.Business.CRE.FormattingServiceSysSP;spSysFields ")]
        [StoredProcedureAliasInformation(new string[] { "FieldCode", "Description", "FieldType", "Length", "MaxLength" }, new string[] { "FIELD_CODE", "DESCRIPTION", "FIELD_TYPE", "LENGTH", "MAX_LENGTH" }, new string[] { "FLD_TS_FIELDS" }, new string[] { "FLD_TS_FIELDS" })]
        [StoredProcedureOriginalQuery("CREATE PROCEDURE spSysFields() AS SELECT FIELD_CODE  AS FieldCode, DESCRIPTION AS Description, FIELD_TYPE  AS FieldType, LENGTH      AS Length, MAX_LENGTH  AS MaxLength FROM FLD_TS_FIELDS")]
        public static DataSet spSysFields(IDataBridge dbconnection, out Int32 recordsaffected )
		{
			// A null bridge fails at once with StoredProcedureException, before any list is built
			// or any scan is tried.
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			DataSet dsReturnValue = new DataSet();
			// These names match the StoredProcedureColumns attribute above, so keep the two in
			// step when a column is added or removed.
			StringCollection colselect = new StringCollection();
			Hashtable htaliasedcolselect = new Hashtable();
			Hashtable htablejoins = new Hashtable();
			Hashtable htaliasedcoljoins = new Hashtable();

			colselect.Add(@"FIELD_CODE");

			colselect.Add(@"DESCRIPTION");

			colselect.Add(@"FIELD_TYPE");

			colselect.Add(@"LENGTH");

			colselect.Add(@"MAX_LENGTH");

            // Maps each physical column to the alias the caller sees, as in the original query;
            // Hashtable.Add throws ArgumentException if the same column is added twice, so each
            // column appears once here.
            htaliasedcolselect.Add(@"DESCRIPTION", @"Description");

            htaliasedcolselect.Add(@"LENGTH", @"Length");

            htaliasedcolselect.Add(@"MAX_LENGTH", @"MaxLength");

            htaliasedcolselect.Add(@"FIELD_TYPE", @"FieldType");

            htaliasedcolselect.Add(@"FIELD_CODE", @"FieldCode");

            // Set before the scan so that the out value is 0 whenever ExecuteScan returns null.
            recordsaffected = 0;

			DataTable dtSPTable = dbconnection.ExecuteScan(@"FLD_TS_FIELDS", @"", htablejoins , htaliasedcoljoins, colselect, htaliasedcolselect, LockAction.NONE, @"");

			// A null table leaves the DataSet with no tables at all, so callers must check
			// Tables.Count before reading Tables[0].
			if(dtSPTable != null) 
			{
				dsReturnValue.Tables.Add(dtSPTable);
				// An empty sort string clears any sort on the default view, so the view keeps the
				// row order the scan returned.
				dsReturnValue.Tables[0].DefaultView.Sort = @"";
				// The count comes from the rows actually returned, e.g. a scan returning 12 rows
				// sets recordsaffected to 12.
				recordsaffected = dsReturnValue.Tables[0].Rows.Count;
			}

			return dsReturnValue;
		}

        /// <summary>
        /// Same steps as spSysFields, over FLD_TS_CUSTOM_LISTS; LIST_INDEX and LIST_ITEM reach the
        /// caller as Id and Description.
        /// </summary>
        [StoredProcedureAliasInformation(new string[] { "FieldCode", "Id", "Description", "Default" }, new string[] { "FIELD_CODE", "LIST_INDEX", "LIST_ITEM", "LIST_DEFAULT" }, new string[] { "FLD_TS_CUSTOM_LISTS" }, new string[] { "FLD_TS_CUSTOM_LISTS" })]
        [StoredProcedureTableName("FLD_TS_CUSTOM_LISTS")]
        [StoredProcedureCall("call tspath://shared/Sage.Business.CRE.FormattingServiceSysSP.dll;Sage.Business.CRE.FormattingServiceSysSP;spSysCustomLists ")]
        [StoredProcedureColumns(new string[] { "FIELD_CODE", "LIST_INDEX", "LIST_ITEM", "LIST_DEFAULT" })]
        [StoredProcedureOriginalQuery("CREATE PROCEDURE spSysCustomLists() AS SELECT FIELD_CODE   AS FieldCode, LIST_INDEX   AS Id, LIST_ITEM    AS Description, LIST_DEFAULT AS Default FROM FLD_TS_CUSTOM_LISTS")]
		public static DataSet spSysCustomLists(IDataBridge dbconnection, out Int32 recordsaffected )
		{
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			DataSet dsReturnValue = new DataSet();
			StringCollection colselect = new StringCollection();
			Hashtable htaliasedcolselect = new Hashtable();
			Hashtable htablejoins = new Hashtable();
			Hashtable htaliasedcoljoins = new Hashtable();

			colselect.Add(@"FIELD_CODE");

			colselect.Add(@"LIST_INDEX");

			colselect.Add(@"LIST_ITEM");

			colselect.Add(@"LIST_DEFAULT");

            htaliasedcolselect.Add(@"LIST_INDEX", @"Id");

            htaliasedcolselect.Add(@"LIST_ITEM", @"Description");

            htaliasedcolselect.Add(@"LIST_DEFAULT", @"Default");

            htaliasedcolselect.Add(@"FIELD_CODE", @"FieldCode");

            recordsaffected = 0;

			DataTable dtSPTable = dbconnection.ExecuteScan(@"FLD_TS_CUSTOM_LISTS", @"", htablejoins , htaliasedcoljoins, colselect, htaliasedcolselect, LockAction.NONE, @"");

			if(dtSPTable != null) 
			{
				dsReturnValue.Tables.Add(dtSPTable);
				dsReturnValue.Tables[0].DefaultView.Sort = @"";
				recordsaffected = dsReturnValue.Tables[0].Rows.Count;
			}

			return dsReturnValue;
		}

        /// <summary>
        /// Same steps again over FLD_TS_SECTIONS, whose columns FLDCODE and CNDESC are renamed
        /// FieldCode and Description.
        /// </summary>
        [StoredProcedureTableName("FLD_TS_SECTIONS")]
        [StoredProcedureColumns(new string[] { "FLDCODE", "SECTION", "CNDESC" })]
        [StoredProcedureCall("call tspath://shared/Sage.Business.CRE.FormattingServiceSysSP.dll;Sage.Business.CRE.FormattingServiceSysSP;spSysSections ")]
        [StoredProcedureAliasInformation(new string[] { "FieldCode", "Section", "Description" }, new string[] { "FLDCODE", "SECTION", "CNDESC" }, new string[] { "FLD_TS_SECTIONS" }, new string[] { "FLD_TS_SECTIONS" })]
        [StoredProcedureOriginalQuery("CREATE PROCEDURE spSysSections() AS SELECT  FLDCODE AS FieldCode, SECTION AS Section, CNDESC  AS Description FROM FLD_TS_SECTIONS")]
		public static DataSet spSysSections(IDataBridge dbconnection, out Int32 recordsaffected )
		{
			if(dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			DataSet dsReturnValue = new DataSet();
			StringCollection colselect = new StringCollection();
			Hashtable htaliasedcolselect = new Hashtable();
			Hashtable htablejoins = new Hashtable();
			Hashtable htaliasedcoljoins = new Hashtable();

			colselect.Add(@"FLDCODE");

			colselect.Add(@"SECTION");

			colselect.Add(@"CNDESC");

            htaliasedcolselect.Add(@"FLDCODE", @"FieldCode");

            htaliasedcolselect.Add(@"CNDESC", @"Description");

            htaliasedcolselect.Add(@"SECTION", @"Section");

            recordsaffected = 0;

			DataTable dtSPTable = dbconnection.ExecuteScan(@"FLD_TS_SECTIONS", @"", htablejoins , htaliasedcoljoins, colselect, htaliasedcolselect, LockAction.NONE, @"");

			if(dtSPTable != null) 
			{
				dsReturnValue.Tables.Add(dtSPTable);
				dsReturnValue.Tables[0].DefaultView.Sort = @"";
				recordsaffected = dsReturnValue.Tables[0].Rows.Count;
			}

			return dsReturnValue;
		}

    }
}
