/*
 * Builds SQL text for browsing database objects. It covers listing tables, views, triggers,
 * indexes, functions and procedures, fetching their column or parameter details, reading routine
 * source, and getting or setting the current schema, mostly from the QSYS2 catalog views. Public
 * methods take either a Filter or an owner and unique name. They turn that input into a where
 * clause that begins with the lowercase word "where" and hand it to getSQL or getSQLDetails, which
 * join it to a fixed select for the object type. Those selects wrap the catalog in a subquery
 * whose aliases (TABSCHEMA, PROCNAME, FUNCSCHEMA and so on) are exactly the column names the
 * where-clause builders emit, so both sides must keep using the same names. The methods shown only
 * return text; none of them runs a statement, and the class adds no fields.
 */
#define TRACE
#region Using Directives

using System;
using System.Diagnostics;
using IBM.Data.Tools.db2vcxml;

using DEBUG = System.Diagnostics.Debug;

#endregion

namespace IBM.Data.Tools.db2vdbax
{
    /// <summary>
    /// Overrides the DbConn query builders with text for this catalog; several of the overrides
    /// return null for an object type or an input they have no query for, so callers must handle a
    /// null query.
    /// </summary>
    public class DbConnAS400 : DbConn
    {
        #region Public Constructor
        /// <summary>
        /// The connection model goes straight to the base constructor; nothing else is set up here.
        /// </summary>
        public DbConnAS400(ModelConn conn)
            : base(conn)
        {
        }
        #endregion

        #region query details defines
        /// <summary>
        /// Turns a Filter into a where clause starting with "where", or null. Element conditions
        /// are joined with the text of filterObj.Mode. The values inside one like-style element are
        /// joined with that element's own Mode. IN values are joined with commas. When
        /// ExcludeSystemSchemas is set, the system-schema tests are added at the end.
        /// </summary>
        private string getFilterString(ObjectType objectType, Filter filterObj)
        {
            // A null filter gives a null clause, which getSQL and getSQLDetails both treat as an
            // empty filter, so the query then returns every object of the type.
            if (filterObj == null)
                return null;
            string column = null;
            string schemaColumn = null;
            string languageColumn = null;
            // Maps the object type to the names the select subqueries expose: the object-name
            // column, its schema column and, only for SP and UDF, a language column. SCHEMA sets
            // only the schema column. TRIGGER and INDEX name the table columns, so their filters
            // select by the table they belong to.
            switch (objectType)
            {
                case ObjectType.TABLE:
                case ObjectType.VIEW:
                    column = "TABNAME";
                    schemaColumn = "TABSCHEMA";
                    break;
                case ObjectType.SP:
                    column = "PROCNAME";
                    schemaColumn = "PROCSCHEMA";
                    languageColumn = "LANGUAGE";
                    break;
                case ObjectType.UDF:
                    column = "FUNCNAME";
                    schemaColumn = "FUNCSCHEMA";
                    languageColumn = "LANGUAGE";
                    break;
                case ObjectType.TRIGGER:
                    column = "TABNAME";
                    schemaColumn = "TABSCHEMA";
                    break;
                case ObjectType.INDEX:
                    column = "TBNAME";
                    schemaColumn = "TBCREATOR";
                    break;
                case ObjectType.SCHEMA:
                    schemaColumn = "SCHEMA_NAME";
                    break;
            }

            // Stays null until the first element is seen; a filter with no elements and no
            // system-schema exclusion therefore returns null.
            string whereClause = null;

            bool hasFilter = false;
            foreach (FilterElement fe in filterObj.FilterElements)
            {
                // The first element writes "where" with no joiner in front of it; each later
                // element is preceded by the filter-wide Mode text surrounded by spaces.
                if (!hasFilter)
                {
                    hasFilter = true;
                    whereClause = "where";
                }
                else
                    whereClause = whereClause + " " + filterObj.Mode.ToString() + " ";

                string feColumn = null;
                // LANGUAGE resolves to a column only for SP and UDF, because languageColumn is set
                // only for those two object types.
                switch (fe.FilterType)
                {
                    case FilterType.NAME:
                        feColumn = column;
                        break;
                    case FilterType.SCHEMA:
                        feColumn = schemaColumn;
                        break;
                    case FilterType.LANGUAGE:
                        feColumn = languageColumn;
                        break;
                }
                bool firstValue = false;
                string name = null;
                // Criteria is compared as exact, case-sensitive text: "IN" and "NOT IN" in upper
                // case, and the like forms "contains", "endswith" and "startswith" in lower case.
                switch (fe.Criteria)
                {
                    case "IN":
                    case "NOT IN":
                        // IN and NOT IN build a single list on the column. For example, the values
                        // my and "My" on a table filter give "where TABNAME IN ('MY','My')", with
                        // the criteria text copied straight from the element.
                        whereClause = whereClause + " " + feColumn + " ";
                        whereClause += fe.Criteria;
                        whereClause += " (";
                        firstValue = false;
                        foreach (string filterValue in fe.Values)
                        {
                            if (!firstValue)
                                firstValue = true;
                            else
                                whereClause += ",";

                            name = filterValue;
                            // A value wrapped in double quotes is taken as an exact-case name: the
                            // two quotes are removed and the case is kept. Any other value is
                            // upper-cased, which matches how ordinary unquoted identifiers are
                            // folded by the database.
                            if (name.Length != 0 && name[0].Equals('"') && name[name.Length - 1].Equals('"'))
                            {
                                name = name.Substring(1);
                                if (name == null || name.Length == 0)
                                    continue;
                                name = name.Substring(0, name.Length - 1);
                            }
                            else
                                name = name.ToUpperInvariant();
                            // Single quotes inside the value are doubled so that it stays one SQL
                            // string literal; for example, O'NEIL becomes 'O''NEIL'.
                            whereClause = whereClause + "'" + name.Replace("'", "''") + "'";
                        }
                        whereClause += ")";
                        break;
                    // Each value becomes its own like test on the column, joined by the element's
                    // Mode, and the group sits in parentheses. For example, values emp and dept
                    // give "( TABNAME like '%EMP%' <mode> TABNAME like '%DEPT%')".
                    case "contains":
                        firstValue = false;
                        whereClause += " (";
                        foreach (string filterValue in fe.Values)
                        {
                            if (!firstValue)
                                firstValue = true;
                            else
                                whereClause = whereClause + " " + fe.Mode.ToString() + " ";
                            whereClause = whereClause + " " + feColumn + " ";
                            whereClause += "like ";
                            name = filterValue;
                            if (name.Length != 0 && name[0].Equals('"') && name[name.Length - 1].Equals('"'))
                            {
                                name = name.Substring(1);
                                if (name == null || name.Length == 0)
                                    continue;
                                name = name.Substring(0, name.Length - 1);
                            }
                            else
                                name = name.ToUpperInvariant();
                            // contains puts % on both sides, so the value may appear anywhere in
                            // the name.
                            whereClause = whereClause + "'%" + name.Replace("'", "''") + "%'";
                        }
                        whereClause += ")";
                        break;
                    case "endswith":
                        whereClause += " (";
                        firstValue = false;
                        foreach (string filterValue in fe.Values)
                        {
                            if (!firstValue)
                                firstValue = true;
                            else
                                whereClause = whereClause + " " + fe.Mode.ToString() + " ";
                            whereClause = whereClause + " " + feColumn + " ";
                            whereClause += "like ";
                            name = filterValue;
                            if (name.Length != 0 && name[0].Equals('"') && name[name.Length - 1].Equals('"'))
                            {
                                name = name.Substring(1);
                                if (name == null || name.Length == 0)
                                    continue;
                                name = name.Substring(0, name.Length - 1);
                            }
                            else
                                name = name.ToUpperInvariant();
                            // endswith puts % only in front, so the name must end with the value.
                            whereClause = whereClause + "'%" + name.Replace("'", "''") + "'";
                        }
                        whereClause += ")";
                        break;
                    case "startswith":
                        whereClause += " (";
                        firstValue = false;
                        foreach (string filterValue in fe.Values)
                        {
                            if (!firstValue)
                                firstValue = true;
                            else
                                whereClause = whereClause + " " + fe.Mode.ToString() + " ";
                            whereClause = whereClause + " " + feColumn + " ";
                            whereClause += "like ";
                            name = filterValue;
                            if (name.Length != 0 && name[0].Equals('"') && name[name.Length - 1].Equals('"'))
                            {
                                name = name.Substring(1);
                                if (name == null || name.Length == 0)
                                    continue;
                                name = name.Substring(0, name.Length - 1);
                            }
                            else
                                name = name.ToUpperInvariant();
                            // startswith puts % only after the value. For example, a single
                            // element with the value EMP on a table filter yields "where ( TABNAME
                            // like 'EMP%')".
                            whereClause = whereClause + "'" + name.Replace("'", "''") + "%'";
                        }
                        whereClause += ")";
                        break;
                }
            }
            // System schemas are removed with three conditions on the schema column: not like
            // 'SYS%', NOT IN 'SQLJ' and NOT IN 'XUDF'. They are joined with AND, after the
            // filter's own conditions grouped in parentheses. With no filter elements, the clause
            // starts fresh with "where".
            if (filterObj.ExcludeSystemSchemas)
            {
                // Substring(5) drops the leading "where" so the element conditions can be wrapped.
                // For example, "where TABSCHEMA IN ('A')" becomes "where ( TABSCHEMA IN ('A')) AND
                // ( TABSCHEMA not like 'SYS%') AND ...". The joiner here is a literal AND, not the
                // filter's Mode.
                if (filterObj.FilterElements.Count == 0)
                    whereClause = "where";
                else
                    whereClause = "where (" + whereClause.Substring(5) + ") AND ";
                whereClause += " (";
                whereClause = whereClause + " " + schemaColumn + " ";
                whereClause += "not like ";
                whereClause += "'SYS%'";
                whereClause += ")";
                whereClause = whereClause + " AND ";
                whereClause += " (";
                whereClause = whereClause + " " + schemaColumn + " ";
                whereClause += "NOT IN ";
                whereClause += "'SQLJ'";
                whereClause += ")";
                whereClause = whereClause + " AND ";
                whereClause += " (";
                whereClause = whereClause + " " + schemaColumn + " ";
                whereClause += "NOT IN ";
                whereClause += "'XUDF'";
                whereClause += ")";
            }
            return whereClause;
        }
        
        // function takes an ObjectType and Filter and comes up with a where clause for the query
    	private string getFilterStringNoLanguage(ObjectType objectType, Filter filterObj)
        {
            if (filterObj == null)
                return null;
            string column = null;
            string schemaColumn = null;
            string languageColumn = null;
            switch (objectType)
            {
                case ObjectType.TABLE:
                case ObjectType.VIEW:
                    column = "TABNAME";
                    schemaColumn = "TABSCHEMA";
                    break;
                case ObjectType.SP:
                    column = "PROCNAME";
                    schemaColumn = "PROCSCHEMA";
                    languageColumn = "LANGUAGE";
                    break;
                case ObjectType.UDF:
                    column = "FUNCNAME";
                    schemaColumn = "FUNCSCHEMA";
                    languageColumn = "LANGUAGE";
                    break;
                case ObjectType.TRIGGER:
                    column = "TABNAME";
                    schemaColumn = "TABSCHEMA";
                    break;
                case ObjectType.INDEX:
                    column = "TBNAME";
                    schemaColumn = "TBCREATOR";
                    break;
                case ObjectType.SCHEMA:
                    schemaColumn = "SCHEMA_NAME";
                    break;
            }

            string whereClause = null;

            bool hasFilter = false;
            foreach (FilterElement fe in filterObj.FilterElements)
            {
            	// The skip happens before the "where" and joiner step. A language element
            	// therefore adds no text at all, and the first non-language element still opens
            	// the clause with "where".
            	if (fe.FilterType != FilterType.LANGUAGE)
            	{
            		if (!hasFilter)
                	{
                    	hasFilter = true;
                    	whereClause = "where";
                	}
                	else
                    	whereClause = whereClause + " " + filterObj.Mode.ToString() + " ";
                	
                	string feColumn = null;
                	switch (fe.FilterType)
                	{
                    	case FilterType.NAME:
                        	feColumn = column;
                        	break;
                    	case FilterType.SCHEMA:
                        	feColumn = schemaColumn;
                        	break;
                    	case FilterType.LANGUAGE:
                        	feColumn = languageColumn;
                        	break;
                	}
                	bool firstValue = false;
                	string name = null;
                	switch (fe.Criteria)
                	{
                    	case "IN":
                    	case "NOT IN":
                        	whereClause = whereClause + " " + feColumn + " ";
                        	whereClause += fe.Criteria;
                        	whereClause += " (";
                        	firstValue = false;
                        	foreach (string filterValue in fe.Values)
                        	{
                            	if (!firstValue)
                                	firstValue = true;
                            	else
                                	whereClause += ",";

                            	name = filterValue;
                            	if (name.Length != 0 && name[0].Equals('"') && name[name.Length - 1].Equals('"'))
                            	{
                                	name = name.Substring(1);
                                	if (name == null || name.Length == 0)
                                    	continue;
                                	name = name.Substring(0, name.Length - 1);
                            	}
                            	else
                                	name = name.ToUpperInvariant();
                            	whereClause = whereClause + "'" + name.Replace("'", "''") + "'";
                        	}
                        	whereClause += ")";
                        	break;
                    	case "contains":
                        	firstValue = false;
                        	whereClause += " (";
                        	foreach (string filterValue in fe.Values)
                        	{
                            	if (!firstValue)
                                	firstValue = true;
                            	else
                                	whereClause = whereClause + " " + fe.Mode.ToString() + " ";
                            	whereClause = whereClause + " " + feColumn + " ";
                            	whereClause += "like ";
                            	name = filterValue;
                            	if (name.Length != 0 && name[0].Equals('"') && name[name.Length - 1].Equals('"'))
                            	{
                                	name = name.Substring(1);
                                	if (name == null || name.Length == 0)
                                    	continue;
                                	name = name.Substring(0, name.Length - 1);
                            	}
                            	else
                                	name = name.ToUpperInvariant();
                            	whereClause = whereClause + "'%" + name.Replace("'", "''") + "%'";
                        	}
                        	whereClause += ")";
                        	break;
                    	case "endswith":
                        	whereClause += " (";
                        	firstValue = false;
                        	foreach (string filterValue in fe.Values)
                        	{
                            	if (!firstValue)
                                	firstValue = true;
                            	else
                                	whereClause = whereClause + " " + fe.Mode.ToString() + " ";
                            	whereClause = whereClause + " " + feColumn + " ";
                            	whereClause += "like ";
                            	name = filterValue;
                            	if (name.Length != 0 && name[0].Equals('"') && name[name.Length - 1].Equals('"'))
                            	{
                                	name = name.Substring(1);
                                	if (name == null || name.Length == 0)
                                    	continue;
                                	name = name.Substring(0, name.Length - 1);
                            	}
                            	else
                                	name = name.ToUpperInvariant();
                            	whereClause = whereClause + "'%" + name.Replace("'", "''") + "'";
                        	}
                        	whereClause += ")";
                        	break;
                    	case "startswith":
                        	whereClause += " (";
                        	firstValue = false;
                        	foreach (string filterValue in fe.Values)
                        	{
                            	if (!firstValue)
                                	firstValue = true;
                            	else
                                	whereClause = whereClause + " " + fe.Mode.ToString() + " ";
                            	whereClause = whereClause + " " + feColumn + " ";
                            	whereClause += "like ";
                            	name = filterValue;
                            	if (name.Length != 0 && name[0].Equals('"') && name[name.Length - 1].Equals('"'))
                            	{
                                	name = name.Substring(1);
                                	if (name == null || name.Length == 0)
                                    	continue;
                                	name = name.Substring(0, name.Length - 1);
                            	}
                            	else
                                	name = name.ToUpperInvariant();
                            	whereClause = whereClause + "'" + name.Replace("'", "''") + "%'";
                        	}
                        	whereClause += ")";
                        	break;
                	}
 				}
			}
            if (filterObj.ExcludeSystemSchemas)
            {
                // Tests hasFilter rather than the element count. A filter that holds only LANGUAGE
                // elements has elements but has produced no text, so the clause must start fresh
                // with "where" instead of wrapping text that was never written.
                if (!hasFilter)
                    whereClause = "where";
                else
                    whereClause = "where (" + whereClause.Substring(5) + ") AND ";
                // The three exclusions are the same as in getFilterString, so list queries and
                // detail queries drop the same system schemas.
                whereClause += " (";
                whereClause = whereClause + " " + schemaColumn + " ";
                whereClause += "not like ";
                whereClause += "'SYS%'";
                whereClause += ")";
                whereClause = whereClause + " AND ";
                whereClause += " (";
                whereClause = whereClause + " " + schemaColumn + " ";
                whereClause += "NOT IN ";
                whereClause += "'SQLJ'";
                whereClause += ")";
                whereClause = whereClause + " AND ";
                whereClause += " (";
                whereClause = whereClause + " " + schemaColumn + " ";
                whereClause += "NOT IN ";
                whereClause += "'XUDF'";
                whereClause += ")";
            }
            return whereClause;
        }
        
        /// <summary>
        /// returns the query used to retrieve the list of objects from the database. 
        /// Uses the object type to construct the correct query.The object type is identified 
        /// from the root folder which gets expanded.
        /// </summary>
        /// <param name="objectType">The object type from the root folder.</param>
        /// <param name="owner">The object owner/creator</param>
        /// <param name="uniqueName">The object name</param>
        /// <returns>The query to be used to retrieve the objects</returns>
        public override string getObjectsSQL(ObjectType objectType, string owner, string uniqueName)
        {
            // Both names are adjusted in place through ref by DbUtil before getFilterString copies
            // them unchanged into quoted literals, so this step has to come first.
            DbUtil.getSingleQuotedNameForObject(ref owner);
            DbUtil.getSingleQuotedNameForObject(ref uniqueName);
            
            // This overload's clause always begins with "where" and is an exact match on schema
            // and name; getSQL then merges it with the type test for tables and views.
            string whereClause = getFilterString(objectType, owner, uniqueName);
            if (whereClause == null)
                return null;

            return getSQL(objectType, whereClause);

        }

        /// <summary>
        /// An empty filter gives a null clause here, and getSQL then lists every object of the
        /// type, limited only by its fixed type tests.
        /// </summary>
        public override string getObjectsSQL(ObjectType objectType, Filter filterObj)
        {

            string whereClause = getFilterString(objectType, filterObj);
            return getSQL(objectType, whereClause);

        }

        /// <summary>
        /// Joins the where clause to a fixed select for each object type. aFilter must be empty or
        /// start with the five characters "where", because TABLE and VIEW cut those off with
        /// Substring(5) to merge the filter with their own type test. SCHEMA and any type not
        /// listed return null.
        /// </summary>
        private string getSQL(ObjectType objectType, string aFilter)
        {
            string whereClause = null;
            string query = null;

            if (aFilter == null)
                aFilter = "";

            switch (objectType)
            {
                case ObjectType.TABLE:
                    // With a filter such as "where TABSCHEMA IN ('A')", the clause becomes "where
                    // ( TABSCHEMA IN ('A')) AND TABLE_TYPE IN ('TABLE','SYSTEM TABLE') ". With no
                    // filter, only the type test remains.
                    if (aFilter == null || aFilter.Length == 0)
                        whereClause = " WHERE TABLE_TYPE IN ('TABLE','SYSTEM TABLE') ";
                    else
                        whereClause = "where (" + aFilter.Substring(5) + ") AND TABLE_TYPE IN ('TABLE','SYSTEM TABLE') ";
                    // Tables are read from SYSIBM.SQLTABLES rather than a subquery, and a NICKNAME
                    // type is reported as SYNONYM in the TYPE column.
                    query =
                    "SELECT TABLE_CAT, TABLE_SCHEM as TABSCHEMA, TABLE_NAME as TABNAME, CASE TABLE_TYPE WHEN 'NICKNAME' THEN 'SYNONYM' ELSE TABLE_TYPE END as TYPE, REMARKS " +
                    " FROM SYSIBM.SQLTABLES ";
                    // The filter builders name the columns TABSCHEMA and TABNAME, but here the
                    // where clause runs against SQLTABLES' own columns, because those names exist
                    // only as select-list aliases. They are rewritten to TABLE_SCHEM and
                    // TABLE_NAME. ORDER BY is appended after the rewrite, so it keeps using the
                    // aliases.
                    whereClause = whereClause.Replace("TABSCHEMA", "TABLE_SCHEM");
                    whereClause = whereClause.Replace("TABNAME", "TABLE_NAME");
                    query += whereClause;
                    query += " ORDER BY TABNAME, TABSCHEMA";
                    break;
                case ObjectType.VIEW:

                    if (aFilter == null || aFilter.Length == 0)
                    {
                        // Views are kept by their stored type code 'V', which the subquery exposes
                        // as TYPE.
                        whereClause = " WHERE TYPE IN ('V') ";
                    }
                    else
                    {
                        whereClause = "where (" + aFilter.Substring(5) + ") AND TYPE IN ('V') ";
                    }

                    // The inner select renames the QSYS2.SYSTABLES columns to TABSCHEMA, TABNAME,
                    // TYPE and REMARKS, so both the shared filter text and the TYPE test refer to
                    // columns of TEMP.
                    query =
                    "SELECT distinct TABSCHEMA, TABNAME, " +
    				"TYPE, REMARKS " +
    				"FROM (SELECT TABLE_OWNER AS TABSCHEMA, " +
    				"TABLE_NAME AS TABNAME, TABLE_TYPE AS TYPE, LONG_COMMENT AS REMARKS " +
    				"FROM QSYS2.SYSTABLES) AS TEMP ";
	
    				query += whereClause;
                    query += " ORDER BY TABNAME, TABSCHEMA";
                    break;
                case ObjectType.TRIGGER:
                    // TEMP maps TABSCHEMA and TABNAME to the event object's schema and table, so a
                    // trigger filter finds triggers by the table they fire on. There is no type
                    // test to merge, so the filter is appended as is, and the rows are not
                    // ordered.
                    query =
                        "SELECT TRIGSCHEMA, TRIGNAME, TABSCHEMA, TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS " +
                        "FROM (SELECT TRIGGER_SCHEMA AS TRIGSCHEMA, TRIGGER_NAME AS TRIGNAME, EVENT_OBJECT_SCHEMA AS TABSCHEMA, " +
                        "EVENT_OBJECT_TABLE AS TABNAME, ACTION_TIMING AS TRIGTIME, EVENT_MANIPULATION AS TRIGEVENT, " +
                        "ACTION_ORIENTATION AS GRANULARITY, ACTION_STATEMENT AS TEXT, LONG_COMMENT AS REMARKS FROM QSYS2.SYSTRIGGERS) AS TEMP ";
                    query += aFilter;
                    break;
                case ObjectType.INDEX:
                    // Indexes are read from sysindexes directly, with no subquery. TBNAME and
                    // TBCREATOR from the filter builders are real columns there, so indexes are
                    // selected by the table they belong to.
                    query = "select NAME, CREATOR, TBNAME, TBCREATOR, TBDBNAME, UNIQUERULE, COLCOUNT," +
                        "DBNAME, SYS_IXNAME, SYS_IDNAME, SYS_TNAME from sysindexes ";
                    query += aFilter;
                    break;
                case ObjectType.UDF:
                    // PARM_COUNT is computed as IN_PARMS + NUMBER_OF_RESULTS. The CASE shortens
                    // SQL_DATA_ACCESS to one letter (N, C, R or M) in an unnamed column and has no
                    // ELSE, so any other value comes back null.
                    query =
                         "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, " +
                        "CASE CONTAINS_SQL WHEN 'NONE' THEN 'N' WHEN 'CONTAINS' THEN 'C' WHEN 'READS' THEN 'R' WHEN 'MODIFIES' THEN 'M' END, " +
                        "LANGUAGE, IMPLEMENTATION, DETERMINISTIC, PARM_STYLE, NULLCALL, FINAL_CALL, SCRATCHPAD, DBINFO, EXTERNAL_ACTION, RESULT_COLS, PARALLELIZABLE, REMARKS " +
                        "FROM (SELECT ROUTINE_SCHEMA AS FUNCSCHEMA, ROUTINE_NAME AS FUNCNAME, " +
                        "SPECIFIC_NAME AS SPECIFICNAME, ROUTINE_DEFINER AS DEFINER, FUNCTION_ORIGIN AS ORIGIN, " +
                        "FUNCTION_TYPE AS TYPE, IN_PARMS + NUMBER_OF_RESULTS AS PARM_COUNT, SQL_DATA_ACCESS AS CONTAINS_SQL, " +
                        "EXTERNAL_LANGUAGE AS LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, IS_DETERMINISTIC AS DETERMINISTIC, " +
                        "PARAMETER_STYLE AS PARM_STYLE, IS_NULL_CALL AS NULLCALL, FINAL_CALL, SCRATCH_PAD AS SCRATCHPAD, DBINFO, EXTERNAL_ACTION, " +
                        "NUMBER_OF_RESULTS AS RESULT_COLS, PARALLELIZABLE, LONG_COMMENT AS REMARKS FROM QSYS2.SYSFUNCS) AS TEMP ";
                    query += aFilter;
                    query += " ORDER BY FUNCNAME, FUNCSCHEMA";
                    break;
                case ObjectType.SP:
                    // For procedures, PARM_COUNT adds the IN, OUT and INOUT parameter counts, the
                    // same one-letter CASE is applied to SQL data access, and the rows are ordered
                    // by name and then schema.
                    query =
                    "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, DETERMINISTIC, LANGUAGE, IMPLEMENTATION, " +
                    "PARM_STYLE, CASE CONTAINS_SQL WHEN 'NONE' THEN 'N' WHEN 'CONTAINS' THEN 'C' WHEN 'READS' THEN 'R' WHEN 'MODIFIES' THEN 'M' END, RESULT_SETS, REMARKS " +
                    "FROM (SELECT ROUTINE_SCHEMA AS PROCSCHEMA, ROUTINE_NAME AS PROCNAME, " +
                    "SPECIFIC_NAME AS SPECIFICNAME, ROUTINE_DEFINER AS DEFINER, IN_PARMS + OUT_PARMS + INOUT_PARMS AS PARM_COUNT, IS_DETERMINISTIC AS DETERMINISTIC, " +
                    "EXTERNAL_LANGUAGE AS LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, " +
                    "RESULT_SETS, LONG_COMMENT AS REMARKS FROM QSYS2.SYSPROCS) AS TEMP ";
                    query += aFilter;
                    query += " ORDER BY PROCNAME, PROCSCHEMA";
                    break;
                // There is no schema list query here, so query stays null for SCHEMA.
                case ObjectType.SCHEMA:
                    break;
            }
            return query;
        }

        /// <summary>
        /// Generates the owner column that is specified in the filter.
        /// </summary>
        /// <returns></returns>
        private string getFilterString(ObjectType objectType, string owner, string uniqueName)
        {
            string whereClause = "where";
            string column = null;
            string schemaColumn = null;

            switch (objectType)
            {
                case ObjectType.TABLE:
                case ObjectType.VIEW:
                    schemaColumn = "TABSCHEMA";
                    column = "TABNAME";
                    break;
                case ObjectType.SP:
                    column = "PROCNAME";
                    schemaColumn = "PROCSCHEMA";

                    break;
                case ObjectType.UDF:
                    // Functions are matched on SPECIFICNAME, not FUNCNAME, so for a UDF the
                    // uniqueName must be the function's specific name.
                    column = "SPECIFICNAME";
                    schemaColumn = "FUNCSCHEMA";

                    break;
                // For TRIGGER and INDEX, uniqueName is compared with the table column, so it names
                // the table the triggers or indexes belong to.
                case ObjectType.TRIGGER:
                    column = "TABNAME";

                    schemaColumn = "TABSCHEMA";

                    break;
                case ObjectType.INDEX:
                    column = "TBNAME";

                    schemaColumn = "TBCREATOR";

                    break;
                case ObjectType.SCHEMA:
                    schemaColumn = "SCHEMA_NAME";
                    break;
            }

            // The clause always begins with "where", which getSQL relies on when it strips those
            // five characters for tables and views.
            whereClause += " " + schemaColumn + "='" + owner + "'";
            whereClause += " AND " + column + "='" + uniqueName + "'";

            return whereClause;

        }
        #endregion

        #region query details methods

        /// <summary>
        /// returns the query used to retrieve the 
        ///  details of an object from the database.
        /// Uses the object's owner, object's uniquename and object type to construct the correct query.
        /// </summary>
        /// <param name="objectType">The object type</param>
        /// <param name="filterObj">The filter Object</param>
        /// <returns>The SQL to be executed.</returns>
        public override string getObjectDetailsSQL(ObjectType objectType, Filter filterObj)
        {
            // The filter parameter is being used for the Stored Procedure and 
            // the UDF object, we need to check for the Language element also,
            // which can mean a default of SQL. see build29024
            string filterString = null;
            // The SP and UDF detail subqueries in getSQLDetails expose no LANGUAGE column, so
            // their filters drop language elements; every other type keeps the full filter.
            if (objectType == ObjectType.SP || objectType == ObjectType.UDF)
            {
                filterString = getFilterStringNoLanguage(objectType, filterObj);
            }
            else
            {
                filterString = getFilterString(objectType, filterObj);
            }
            return getSQLDetails(objectType, filterString);

        }

        /// <summary>
        /// returns the query used to retrieve the 
        ///  details of an object from the database.
        /// Uses the object's owner, object's uniquename and object type to construct the correct query.
        /// </summary>
        /// <param name="objectType">The object type</param>
        /// <param name="owner">The object owner</param>
        /// <param name="uniqueName">The object's uniquename</param>
        /// <returns>The SQL to be executed.</returns>
        public override string getObjectDetailsSQL(ObjectType objectType, string owner, string uniqueName)
        {
            // The names are adjusted in place before they are embedded, just as in getObjectsSQL.
            DbUtil.getSingleQuotedNameForObject(ref owner);
            DbUtil.getSingleQuotedNameForObject(ref uniqueName);

            string whereClause = getFilterString(objectType, owner, uniqueName);
            if (whereClause == null)
                return null;
            return getSQLDetails(objectType, whereClause);

        }

        /// <summary>
        /// Appends the filter unchanged to a per-type query that lists the columns of a table or
        /// view, or the parameters of a procedure or function. Unlike getSQL, no type test is
        /// merged here. TRIGGER, INDEX and SCHEMA get a null query.
        /// </summary>
        private string getSQLDetails(ObjectType objectType, string aFilter)
        {
            string query = null;

            if (aFilter == null)
                aFilter = "";
            switch (objectType)
            {
                case ObjectType.TABLE:
                    // The inner join to SYSTABLES with T.TYPE = 'T' keeps only columns that belong
                    // to tables. The left outer join to SYSTYPES adds SOURCETYPE for user-defined
                    // types and still keeps columns of built-in types, which get a null source
                    // type.
                    query =
                        "SELECT distinct TABSCHEMA, " +
                        "TABNAME, COLNAME, TYPENAME, " +
                        "LENGTH, UDSCHEMA, UDTYPE, SOURCETYPE, " +
                        " SCALE, NULLS, REMARKS, " +
                        "ORDINAL_POSITION FROM " +
                        " (SELECT C.TABLE_OWNER AS TABSCHEMA, C.TABLE_NAME AS TABNAME, C.COLUMN_NAME AS COLNAME, " +
                        " C.DATA_TYPE AS TYPENAME, C.LENGTH AS LENGTH, " +
                        " C.USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, C.USER_DEFINED_TYPE_NAME AS UDTYPE, " +
                        "TYPES.SOURCE_TYPE AS SOURCETYPE, C.NUMERIC_SCALE AS SCALE, " +
                        "C.IS_NULLABLE AS NULLS, C.LONG_COMMENT AS REMARKS, ORDINAL_POSITION " +
                        " FROM QSYS2.SYSCOLUMNS C JOIN QSYS2.SYSTABLES T ON " +
                        " (C.TABLE_OWNER = T.TABLE_OWNER AND "+ 
                        "  C.TABLE_NAME = T.TABLE_NAME AND "+
                        "  T.TYPE = 'T') "+
                        "LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON ("+
                        " C.USER_DEFINED_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND "+
                        "C.USER_DEFINED_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)) AS TEMP ";
                    // Ordering by ORDINAL_POSITION returns each table's columns in definition
                    // order, grouped by schema and then table.
                    query += aFilter;
                    query += " ORDER BY TABSCHEMA, TABNAME, ORDINAL_POSITION ";
                    break;
                case ObjectType.VIEW:
                    // Built like the TABLE query but joined on T.TYPE = 'V', and the select list
                    // is in a different column order, so code reading these rows must not assume
                    // the table layout.
                    query =
                    "SELECT distinct TABSCHEMA, " +
                        "TABNAME, COLNAME, TYPENAME, LENGTH, SCALE, NULLS, REMARKS, ORDINAL_POSITION, " +
                        " UDSCHEMA, UDTYPE, SOURCETYPE " +
                        "FROM " +
                        " (SELECT C.TABLE_OWNER AS TABSCHEMA, C.TABLE_NAME AS TABNAME, C.COLUMN_NAME AS COLNAME, " +
                        " C.DATA_TYPE AS TYPENAME, C.LENGTH AS LENGTH, C.NUMERIC_SCALE AS SCALE,  " +
                        " C.IS_NULLABLE AS NULLS, C.LONG_COMMENT AS REMARKS, " +
                        " ORDINAL_POSITION, C.USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, " +
                        " C.USER_DEFINED_TYPE_NAME AS UDTYPE, SOURCE_TYPE AS SOURCETYPE " +
                        "FROM QSYS2.SYSCOLUMNS C JOIN QSYS2.SYSTABLES T ON " +
                        " (C.TABLE_OWNER = T.TABLE_OWNER AND "+ 
                        "  C.TABLE_NAME = T.TABLE_NAME AND "+
                        "  T.TYPE = 'V') "+
                        "LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON ("+
                        " C.USER_DEFINED_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND "+
                        "C.USER_DEFINED_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)) AS TEMP ";
                    query += aFilter;
                    query += " ORDER BY TABSCHEMA, TABNAME, ORDINAL_POSITION ";
                    break;

                case ObjectType.SP:
                    // Parameters come from SYSPARMS, left-joined to SYSPROCS on specific schema
                    // and specific name to get the procedure's schema and name. A further left
                    // join to SYSTYPES supplies the source type, and AS_LOCATOR YES or NO is
                    // shortened to Y or N.
                    query =
                    "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, " +
                    "PARMNAME, TYPENAME, UDSCHEMA, UDTYPE, SOURCETYPE, NULLS, LENGTH, " +
                    "PRECISION, SCALE, PARM_MODE, " +
                    "CASE AS_LOCATOR WHEN 'YES' THEN 'Y' WHEN 'NO' THEN 'N' END, " +
                    "CODEPAGE, ORDINAL FROM " +
                    "(SELECT ROUTINE_SCHEMA AS PROCSCHEMA, ROUTINE_NAME AS PROCNAME, PARM.SPECIFIC_NAME AS SPECIFICNAME, PARAMETER_NAME AS PARMNAME, " +
                    "DATA_TYPE AS TYPENAME, USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, DATA_TYPE_NAME AS UDTYPE, SOURCE_TYPE AS SOURCETYPE, " +
                    "IS_NULLABLE AS NULLS, PARM.CHARACTER_MAXIMUM_LENGTH AS LENGTH, PARM.NUMERIC_PRECISION AS PRECISION, PARM.NUMERIC_SCALE AS SCALE, " +
                    "PARAMETER_MODE AS PARM_MODE, AS_LOCATOR, PARM.CCSID AS CODEPAGE, ORDINAL_POSITION AS ORDINAL FROM QSYS2.SYSPARMS PARM LEFT OUTER JOIN " +
                    "QSYS2.SYSPROCS PROC ON (PARM.SPECIFIC_SCHEMA = PROC.SPECIFIC_SCHEMA AND PARM.SPECIFIC_NAME = PROC.SPECIFIC_NAME) " +
                    "LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON (DATA_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND DATA_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)) AS TEMP ";
    
                    query += aFilter;
                    // Ordering by SPECIFICNAME and then ORDINAL keeps each routine's parameters
                    // together and in declared position.
                    query += " ORDER BY SPECIFICNAME, ORDINAL ASC";
                    break;
                case ObjectType.UDF:
                    // Same shape as the procedure query, but joined to SYSFUNCS. It adds ROWTYPE
                    // and has no NULLS or PARM_MODE columns, so the column positions differ from
                    // the SP result.
                    query =
                    "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, PARMNAME, " +
                    "TYPENAME, UDSCHEMA, UDTYPE, SOURCETYPE, ROWTYPE, LENGTH, " +
                    "PRECISION, SCALE, " +
					"CASE AS_LOCATOR WHEN 'YES' THEN 'Y' WHEN 'NO' THEN 'N' END, " +
					"CODEPAGE, ORDINAL FROM " +
                    "(SELECT ROUTINE_SCHEMA AS FUNCSCHEMA, ROUTINE_NAME AS FUNCNAME, PARM.SPECIFIC_NAME AS SPECIFICNAME, PARAMETER_NAME AS PARMNAME, " +
                    "DATA_TYPE AS TYPENAME, USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, DATA_TYPE_NAME AS UDTYPE, SOURCE_TYPE AS SOURCETYPE, " +
                    "ROW_TYPE AS ROWTYPE, PARM.CHARACTER_MAXIMUM_LENGTH AS LENGTH, PARM.NUMERIC_PRECISION AS PRECISION, " +
                    "PARM.NUMERIC_SCALE AS SCALE, AS_LOCATOR, PARM.CCSID AS CODEPAGE, ORDINAL_POSITION AS ORDINAL FROM QSYS2.SYSPARMS PARM LEFT OUTER JOIN " +
                    "QSYS2.SYSFUNCS PROC ON (PARM.SPECIFIC_SCHEMA = PROC.SPECIFIC_SCHEMA AND PARM.SPECIFIC_NAME = PROC.SPECIFIC_NAME) " +
                    "LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON (DATA_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND DATA_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)) AS TEMP ";
                        

                    query += aFilter;
                    query += " ORDER BY SPECIFICNAME, ORDINAL ASC";
                    break;
            }
            return query;

        }
        #endregion

        #region routine source code related methods

        /// <summary>
        /// Returns a query for the routine body from SYSROUTINES, aliased as text, for SP and UDF
        /// only; any other type returns null. It matches on routine name and schema, so every
        /// routine with that name in the schema comes back.
        /// </summary>
        public override string getRoutineSourceSQL(ObjectType objectType, string owner, string uniqueName)
        {
            string query = null;

            // The names are adjusted in place before being embedded in the quoted literals below.
            DbUtil.getSingleQuotedNameForObject(ref owner);
            DbUtil.getSingleQuotedNameForObject(ref uniqueName);

            switch (objectType)
            {
                case ObjectType.SP:
                case ObjectType.UDF:
                    query = "select ROUTINE_DEFINITION as text from QSYS2.SYSROUTINES where ROUTINE_NAME = '"
                        + uniqueName + "' and ROUTINE_SCHEMA = '" + owner + "'";
                    break;
                default:
                    return query;
            }

            return query;
        }
        #endregion
        /// <summary>
        /// sets the current schema to the current schema
        /// </summary>
        /// <param name="defaultCurrentSchema">defaultCurrentSchema</param>
        /// <returns>SQL for the changing the schema</returns>
        public override string getSetCurrentSchemaSQL(string defaultCurrentSchema)
        {
            // Turns a schema name into a SET CURRENT SCHEMA statement, or returns null when
            // StringUtil rejects the input or nothing is left after stripping.
            string query = null;

            if (StringUtil.bIsStringValid(defaultCurrentSchema))
            {
                string schemaName = defaultCurrentSchema;
                // A value of at least two characters wrapped in double quotes loses only its
                // quotes and keeps its case and spaces; anything else is trimmed and upper-cased.
                // For example, " sales " gives set current schema "SALES", and "Sales" in quotes
                // gives "Sales".
                if (schemaName.Length > 1 && schemaName[0].Equals('"') && schemaName[schemaName.Length - 1].Equals('"'))
                    schemaName = schemaName.Substring(1, schemaName.Length - 2);
                else
                    schemaName = schemaName.Trim().ToUpperInvariant();
                // An input of just two double quotes strips down to an empty name, so no statement
                // is produced and null is returned.
                if (schemaName.Length != 0)
                    query = "set current schema \"" + schemaName.Replace("\"", "\"\"") + "\"";
            }

            return query;
        }

        /// <summary>
        /// Gets the schema name from current schema 
        /// </summary>
        /// <returns>the schema name</returns>
        public override string getGetCurrentSchemaSQL()
        {
            // Reads CURRENT SQLID from SYSIBM.SYSDUMMY1, a one-row table, so the query yields
            // exactly one value; it takes no input and always returns the same text.
            return "select current sqlid from sysibm.sysdummy1";
        }
    }
}
