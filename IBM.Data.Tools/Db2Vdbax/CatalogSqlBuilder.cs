/*
 * Turns object-type requests into catalog query text for the Db2Session base class to run.
 * Filter-based entry points first turn a FilterCollection into a predicate and then wrap it in a
 * SELECT over QSYS2 catalog views, SYSIBM.SQLTABLES or sysindexes. Name-based entry points build
 * an exact schema-and-name clause instead. Every non-null predicate begins with the lowercase word
 * "where", and the query builders depend on that when they strip it with Substring("where".Length)
 * to AND in more conditions. Predicate column names must match the aliases that the TEMP
 * subqueries define. No state is kept between calls.
 */
using IBM.Data.Tools.db2vcxml;
namespace IBM.Data.Tools.Db2Vdbax
{
    public class CatalogSqlBuilder : Db2Session
    {
	/// <summary>
	/// All connection setup happens in the base constructor; this class only adds SQL text
	/// builders.
	/// </summary>
	public CatalogSqlBuilder(ConnectionInfo connection) : base(connection)
        {
        }
	
	/// <summary>
	/// Returns null when filters is null, and also when there are no conditions and system objects
	/// are not excluded. Otherwise it returns "where" followed by one clause per condition, joined
	/// by the collection's conjunction; the values inside a clause are joined by that condition's
	/// own conjunction.
	/// </summary>
	private string BuildWherePredicate(ObjectType type, FilterCollection filters)
	{
	    if (filters == null)
		return null;

	    string nameColumn = null;
	    string schemaColumn = null;
	    string languageColumn = null;
	    // The column names come from the object type. Types without a case keep them null, and a
	    // null column joins the text as an empty string; Schema sets only the schema column.
	    switch (type)
	    {
	    case ObjectType.Tables: 
	    case ObjectType.Views: 
		nameColumn = "TABNAME";
		schemaColumn = "TABSCHEMA";
		break;
	    case ObjectType.Index: 
		nameColumn = "TBNAME";
		schemaColumn = "TBCREATOR";
		break;
	    case ObjectType.Procedure: 
		nameColumn = "PROCNAME";
		schemaColumn = "PROCSCHEMA";
		languageColumn = "LANGUAGE";
		break;
	    case ObjectType.Function: 
		nameColumn = "FUNCNAME";
		schemaColumn = "FUNCSCHEMA";
		languageColumn = "LANGUAGE";
		break;
	    case ObjectType.Trigger: 
		nameColumn = "TABNAME";
		schemaColumn = "TABSCHEMA";
		break;
	    default: 
		break;
	    case ObjectType.Schema: 
		schemaColumn = "SCHEMA_NAME";
		break;
	    }

	    string predicate = null;
	    bool started = false;
	    foreach (FilterCondition condition in filters.GetConditions())
	    {
		// The first condition writes "where", and each later one is first separated by the
		// collection's conjunction, so two conditions under AND give "where <clause1> AND
		// <clause2>".
		if (started)
		{
		    predicate = predicate + " " + filters.GetConjunction().ToString() + " ";
		}
		else
		{
		    started = true;
		    predicate = "where";
		}

		string column = null;
		// A field other than Name, Schema or Language, or a type that has no such column, leaves
		// column null.
		switch (condition.GetField())
		{
		case FilterType.Name: 
		    column = nameColumn;
		    break;
		case FilterType.Schema: 
		    column = schemaColumn;
		    break;
		case FilterType.Language: 
		    column = languageColumn;
		    break;
		}

		string op = condition.GetOperator();
		bool joined = false;
		switch (op)
		{
		// Example: Name IN with values emp and "Dept" on Tables gives "where TABNAME IN
		// ('EMP','Dept')". The bare value is uppercased, and the quoted one keeps its case without
		// its quotes.
		case "IN": 
		case "NOT IN": 
		    predicate = predicate + " " + column + " ";
		    predicate += op;
		    predicate += " (";
		    foreach (string item in condition.GetValues())
		    {
			string value = item;
			// A value wrapped in double quotes loses them and keeps its case, and any other value
			// is uppercased. A lone double quote is both first and last character, so Substring(1)
			// empties it and the value is later skipped.
			if (value.Length != 0 && value[0] == '"' && value[value.Length - 1] == '"')
			{
			    value = value.Substring(1);
			    if (value.Length != 0)
				value = value.Substring(0, value.Length - 1);
			}
			else
			{
			    value = value.ToUpper();
			}
			// Escaping runs after quote stripping. Values that end up empty are dropped before any
			// separator is written, so no stray comma appears.
			SqlTextHelper.EscapeLiteral(ref value);
			if (value.Length == 0)
			    continue;
			if (joined)
			    predicate += ",";
			else
			    joined = true;
			predicate = predicate + "'" + value + "'";
		    }
		    // If no value survives, an empty literal keeps the list well formed, giving "COL IN
		    // ('')".
		    if (!joined)
			predicate += "''";
		    predicate += ")";
		    break;
		// Pattern operators open a parenthesized group. Each value adds "COL like '%V%'", joined
		// by the condition's conjunction; values a and b under OR give " ( COL like '%A%' OR  COL
		// like '%B%')".
		case "contains": 
		    predicate += " (";
		    foreach (string item in condition.GetValues())
		    {
			string value = item;
			if (value.Length != 0 && value[0] == '"' && value[value.Length - 1] == '"')
			{
			    value = value.Substring(1);
			    if (value.Length != 0)
				value = value.Substring(0, value.Length - 1);
			}
			else
			{
			    value = value.ToUpper();
			}
			SqlTextHelper.EscapeLiteral(ref value);
			if (value.Length == 0)
			    continue;
			if (joined)
			    predicate = predicate + " " + condition.GetConjunction().ToString() + " ";
			else
			    joined = true;
			predicate = predicate + " " + column + " ";
			predicate += "like ";
			predicate = predicate + "'%" + value + "%'";
		    }
		    // With no usable value the group becomes "COL like '%'", which matches any non-null
		    // value.
		    if (!joined)
			predicate = predicate + " " + column + " like '%'";
		    predicate += ")";
		    break;
		// Same as contains, but the pattern is '%V', so it anchors on the end of the name.
		case "endswith": 
		    predicate += " (";
		    foreach (string item in condition.GetValues())
		    {
			string value = item;
			if (value.Length != 0 && value[0] == '"' && value[value.Length - 1] == '"')
			{
			    value = value.Substring(1);
			    if (value.Length != 0)
				value = value.Substring(0, value.Length - 1);
			}
			else
			{
			    value = value.ToUpper();
			}
			SqlTextHelper.EscapeLiteral(ref value);
			if (value.Length == 0)
			    continue;
			if (joined)
			    predicate = predicate + " " + condition.GetConjunction().ToString() + " ";
			else
			    joined = true;
			predicate = predicate + " " + column + " ";
			predicate += "like ";
			predicate = predicate + "'%" + value + "'";
		    }
		    if (!joined)
			predicate = predicate + " " + column + " like '%'";
		    predicate += ")";
		    break;
		// Example: Name startswith emp on Tables traces to "where ( TABNAME like 'EMP%')".
		case "startswith": 
		    predicate += " (";
		    foreach (string item in condition.GetValues())
		    {
			string value = item;
			if (value.Length != 0 && value[0] == '"' && value[value.Length - 1] == '"')
			{
			    value = value.Substring(1);
			    if (value.Length != 0)
				value = value.Substring(0, value.Length - 1);
			}
			else
			{
			    value = value.ToUpper();
			}
			SqlTextHelper.EscapeLiteral(ref value);
			if (value.Length == 0)
			    continue;
			if (joined)
			    predicate = predicate + " " + condition.GetConjunction().ToString() + " ";
			else
			    joined = true;
			predicate = predicate + " " + column + " ";
			predicate += "like ";
			predicate = predicate + "'" + value + "%'";
		    }
		    if (!joined)
			predicate = predicate + " " + column + " like '%'";
		    predicate += ")";
		    break;
		}
	    }

	    // Without system exclusion the predicate is returned as built, which is null when there
	    // were no conditions.
	    if (!filters.ExcludesSystemObjects())
		return predicate;

	    // Existing clauses are wrapped in parentheses so that a collection conjunction such as OR
	    // cannot bind to the system-schema conditions ANDed after them. For example, "where A OR
	    // B" becomes "where ( A OR B) AND ".
	    if (filters.GetConditions().Count != 0)
		predicate = "where (" + predicate.Substring("where".Length) + ") AND ";
	    else
		predicate = "where";
	    // Three conditions on the type's schema column follow, rejecting schemas that start with
	    // SYS and the schemas SQLJ and XUDF.
	    predicate = predicate + " (";
	    predicate = predicate + " " + schemaColumn + " ";
	    predicate = predicate + "not like ";
	    predicate = predicate + "'SYS%'";
	    predicate = predicate + ")";
	    predicate = predicate + " AND ";
	    predicate = predicate + " (";
	    predicate = predicate + " " + schemaColumn + " ";
	    predicate = predicate + "NOT IN ";
	    predicate = predicate + "'SQLJ'";
	    predicate = predicate + ")";
	    predicate = predicate + " AND ";
	    predicate = predicate + " (";
	    predicate = predicate + " " + schemaColumn + " ";
	    predicate = predicate + "NOT IN ";
	    predicate = predicate + "'XUDF'";
	    predicate = predicate + ")";
	    return predicate;
	}

	/// <summary>
	/// Same as BuildWherePredicate, except that Language conditions are skipped completely.
	/// BuildColumnSql uses it for routine parameter queries, whose subqueries expose no LANGUAGE
	/// column.
	/// </summary>
	private string BuildRoutineWherePredicate(ObjectType type, FilterCollection filters)
	{
	    if (filters == null)
		return null;

	    string nameColumn = null;
	    string schemaColumn = null;
	    string languageColumn = null;
	    switch (type)
	    {
	    case ObjectType.Tables: 
	    case ObjectType.Views: 
		nameColumn = "TABNAME";
		schemaColumn = "TABSCHEMA";
		break;
	    case ObjectType.Index: 
		nameColumn = "TBNAME";
		schemaColumn = "TBCREATOR";
		break;
	    case ObjectType.Procedure: 
		nameColumn = "PROCNAME";
		schemaColumn = "PROCSCHEMA";
		languageColumn = "LANGUAGE";
		break;
	    case ObjectType.Function: 
		nameColumn = "FUNCNAME";
		schemaColumn = "FUNCSCHEMA";
		languageColumn = "LANGUAGE";
		break;
	    case ObjectType.Trigger: 
		nameColumn = "TABNAME";
		schemaColumn = "TABSCHEMA";
		break;
	    default: 
		break;
	    case ObjectType.Schema: 
		schemaColumn = "SCHEMA_NAME";
		break;
	    }

	    string predicate = null;
	    bool started = false;
	    foreach (FilterCondition condition in filters.GetConditions())
	    {
		// A skipped condition neither starts the "where" nor adds a conjunction, so the remaining
		// clauses join as if it were absent.
		if (condition.GetField() == FilterType.Language)
		    continue;

		if (started)
		{
		    predicate = predicate + " " + filters.GetConjunction().ToString() + " ";
		}
		else
		{
		    started = true;
		    predicate = "where";
		}

		string column = null;
		switch (condition.GetField())
		{
		case FilterType.Name: 
		    column = nameColumn;
		    break;
		case FilterType.Schema: 
		    column = schemaColumn;
		    break;
		case FilterType.Language: 
		    column = languageColumn;
		    break;
		}

		string op = condition.GetOperator();
		bool joined = false;
		switch (op)
		{
		case "IN": 
		case "NOT IN": 
		    predicate = predicate + " " + column + " ";
		    predicate += op;
		    predicate += " (";
		    foreach (string item in condition.GetValues())
		    {
			string value = item;
			if (value.Length != 0 && value[0] == '"' && value[value.Length - 1] == '"')
			{
			    value = value.Substring(1);
			    if (value.Length != 0)
				value = value.Substring(0, value.Length - 1);
			}
			else
			{
			    value = value.ToUpper();
			}
			SqlTextHelper.EscapeLiteral(ref value);
			if (value.Length == 0)
			    continue;
			if (joined)
			    predicate += ",";
			else
			    joined = true;
			predicate = predicate + "'" + value + "'";
		    }
		    if (!joined)
			predicate += "''";
		    predicate += ")";
		    break;
		case "contains": 
		    predicate += " (";
		    foreach (string item in condition.GetValues())
		    {
			string value = item;
			if (value.Length != 0 && value[0] == '"' && value[value.Length - 1] == '"')
			{
			    value = value.Substring(1);
			    if (value.Length != 0)
				value = value.Substring(0, value.Length - 1);
			}
			else
			{
			    value = value.ToUpper();
			}
			SqlTextHelper.EscapeLiteral(ref value);
			if (value.Length == 0)
			    continue;
			if (joined)
			    predicate = predicate + " " + condition.GetConjunction().ToString() + " ";
			else
			    joined = true;
			predicate = predicate + " " + column + " ";
			predicate += "like ";
			predicate = predicate + "'%" + value + "%'";
		    }
		    if (!joined)
			predicate = predicate + " " + column + " like '%'";
		    predicate += ")";
		    break;
		case "endswith": 
		    predicate += " (";
		    foreach (string item in condition.GetValues())
		    {
			string value = item;
			if (value.Length != 0 && value[0] == '"' && value[value.Length - 1] == '"')
			{
			    value = value.Substring(1);
			    if (value.Length != 0)
				value = value.Substring(0, value.Length - 1);
			}
			else
			{
			    value = value.ToUpper();
			}
			SqlTextHelper.EscapeLiteral(ref value);
			if (value.Length == 0)
			    continue;
			if (joined)
			    predicate = predicate + " " + condition.GetConjunction().ToString() + " ";
			else
			    joined = true;
			predicate = predicate + " " + column + " ";
			predicate += "like ";
			predicate = predicate + "'%" + value + "'";
		    }
		    if (!joined)
			predicate = predicate + " " + column + " like '%'";
		    predicate += ")";
		    break;
		case "startswith": 
		    predicate += " (";
		    foreach (string item in condition.GetValues())
		    {
			string value = item;
			if (value.Length != 0 && value[0] == '"' && value[value.Length - 1] == '"')
			{
			    value = value.Substring(1);
			    if (value.Length != 0)
				value = value.Substring(0, value.Length - 1);
			}
			else
			{
			    value = value.ToUpper();
			}
			SqlTextHelper.EscapeLiteral(ref value);
			if (value.Length == 0)
			    continue;
			if (joined)
			    predicate = predicate + " " + condition.GetConjunction().ToString() + " ";
			else
			    joined = true;
			predicate = predicate + " " + column + " ";
			predicate += "like ";
			predicate = predicate + "'" + value + "%'";
		    }
		    if (!joined)
			predicate = predicate + " " + column + " like '%'";
		    predicate += ")";
		    break;
		}
	    }

	    if (!filters.ExcludesSystemObjects())
		return predicate;

	    // This checks predicate instead of the condition count, because Language skips can leave
	    // conditions in the collection while predicate is still null.
	    if (predicate != null)
		predicate = "where (" + predicate.Substring("where".Length) + ") AND ";
	    else
		predicate = "where";
	    predicate = predicate + " (";
	    predicate = predicate + " " + schemaColumn + " ";
	    predicate = predicate + "not like ";
	    predicate = predicate + "'SYS%'";
	    predicate = predicate + ")";
	    predicate = predicate + " AND ";
	    predicate = predicate + " (";
	    predicate = predicate + " " + schemaColumn + " ";
	    predicate = predicate + "NOT IN ";
	    predicate = predicate + "'SQLJ'";
	    predicate = predicate + ")";
	    predicate = predicate + " AND ";
	    predicate = predicate + " (";
	    predicate = predicate + " " + schemaColumn + " ";
	    predicate = predicate + "NOT IN ";
	    predicate = predicate + "'XUDF'";
	    predicate = predicate + ")";
	    return predicate;
	}
	
	/// <summary>
	/// Schema and name are escaped but neither uppercased nor unquoted, so they must match the
	/// catalog values exactly.
	/// </summary>
	public override string BuildObjectSqlByName(ObjectType type, string schema, string name)
	{
	    SqlTextHelper.EscapeLiteral(ref schema);
	    SqlTextHelper.EscapeLiteral(ref name);
	    
	    string predicate = this.BuildNameWhereClause(type, schema, name);
	    if (predicate == null)
		return null;
	    return this.BuildObjectQuery(type, predicate);
	    
	}
	
	/// <summary>
	/// The predicate may be null here; BuildObjectQuery then queries Tables and Views with only a
	/// type condition, and the other types with no where clause.
	/// </summary>
	public override string BuildObjectSql(ObjectType type, FilterCollection filters)
	{
	    string predicate = this.BuildWherePredicate(type, filters);
            return this.BuildObjectQuery(type, predicate);
	}
	
	/// <summary>
	/// Builds the object query for one type, and returns null for types without a branch, such as
	/// Schema. Tables and Views add a type condition to the predicate, and the other types append
	/// the predicate unchanged.
	/// </summary>
	private string BuildObjectQuery(ObjectType type, string predicate)
	{
	    string condition = null;
	    string sql = null;
	    if (type == ObjectType.Tables)
	    {
		if (predicate == null || predicate.Length == 0)
		{
		    condition = " WHERE TABLE_TYPE IN ('TABLE','SYSTEM TABLE') ";
		}
		else
		{
		    // Example: "where TABSCHEMA='S' AND TABNAME='T'" becomes "where ( TABSCHEMA='S' AND
		    // TABNAME='T') AND TABLE_TYPE IN ('TABLE','SYSTEM TABLE') ".
		    condition = "where (" + predicate.Substring("where".Length) + ") AND TABLE_TYPE IN ('TABLE','SYSTEM TABLE') ";
		}
	    }
	    else if (type == ObjectType.Views)
	    {
		if (predicate == null || predicate.Length == 0)
		{
		    condition = " WHERE TYPE IN ('V') ";
		}
		else
		{
		    condition = "where (" + predicate.Substring("where".Length) + ") AND TYPE IN ('V') ";
		}
	    }

	    if (type == ObjectType.Views)
	    {
		    // The subquery renames the QSYS2.SYSTABLES columns to TABSCHEMA, TABNAME and TYPE, so
		    // the predicate and the TYPE IN ('V') condition can use those names.
		    sql = "SELECT distinct TABSCHEMA, TABNAME, TYPE, REMARKS FROM (SELECT TABLE_OWNER AS TABSCHEMA, TABLE_NAME AS TABNAME, TABLE_TYPE AS TYPE, LONG_COMMENT AS REMARKS FROM QSYS2.SYSTABLES) AS TEMP " + condition + " ORDER BY TABNAME, TABSCHEMA";
	    }
	    else if (type == ObjectType.Tables)
	    {
		// SYSIBM.SQLTABLES is queried directly, with no subquery, so its WHERE clause cannot use
		// the select aliases.
		sql = "SELECT TABLE_CAT, TABLE_SCHEM as TABSCHEMA, TABLE_NAME as TABNAME, " + "CASE TABLE_TYPE WHEN 'NICKNAME' THEN 'SYNONYM' ELSE TABLE_TYPE END as TYPE, " + "REMARKS " + " FROM SYSIBM.SQLTABLES ";
		// Both replacements turn the alias names in the condition into the real column names
		// TABLE_SCHEM and TABLE_NAME. ORDER BY can still use the aliases.
		condition = condition.Replace("TABSCHEMA", "TABLE_SCHEM");
		condition = condition.Replace("TABNAME", "TABLE_NAME");
		sql = sql + condition + " ORDER BY TABNAME, TABSCHEMA";
	    }
	    else if (type == ObjectType.Index)
	    {
		// The predicate is appended directly, so a null predicate leaves the index query
		// unfiltered; this query has no ORDER BY.
		sql = "select NAME, CREATOR, TBNAME, TBCREATOR, TBDBNAME, UNIQUERULE, COLCOUNT," + "DBNAME, SYS_IXNAME, SYS_IDNAME, SYS_TNAME " + "from sysindexes " + predicate;
	    }
	    else if (type == ObjectType.Trigger)
	    {
		// The subquery defines TABSCHEMA and TABNAME as the triggered table's schema and name, so
		// Name and Schema filters select triggers by the table they fire on.
		sql = "SELECT TRIGSCHEMA, TRIGNAME, TABSCHEMA, TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS FROM (SELECT TRIGGER_SCHEMA AS TRIGSCHEMA, " + "TRIGGER_NAME AS TRIGNAME, EVENT_OBJECT_SCHEMA AS TABSCHEMA, " + "EVENT_OBJECT_TABLE AS TABNAME, ACTION_TIMING AS TRIGTIME, EVENT_MANIPULATION AS TRIGEVENT, " + "ACTION_ORIENTATION AS GRANULARITY, ACTION_STATEMENT AS TEXT, " + "LONG_COMMENT AS REMARKS FROM QSYS2.SYSTRIGGERS) AS TEMP " + predicate;
	    }
	    else if (type == ObjectType.Procedure)
	    {
		    // CASE reduces the SQL data access text to the letters N, C, R or M; the predicate
		    // sits between the subquery and ORDER BY.
		    sql = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, DETERMINISTIC, " + "LANGUAGE, IMPLEMENTATION, PARM_STYLE, CASE CONTAINS_SQL WHEN 'NONE' THEN 'N' WHEN 'CONTAINS' " + "THEN 'C' WHEN 'READS' THEN 'R' WHEN 'MODIFIES' THEN 'M' END, RESULT_SETS, " + "REMARKS FROM (SELECT ROUTINE_SCHEMA AS PROCSCHEMA, ROUTINE_NAME AS PROCNAME, " + "SPECIFIC_NAME AS SPECIFICNAME, ROUTINE_DEFINER AS DEFINER, " + "IN_PARMS + OUT_PARMS + INOUT_PARMS AS PARM_COUNT, IS_DETERMINISTIC AS DETERMINISTIC, " + "EXTERNAL_LANGUAGE AS LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, " + "PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, RESULT_SETS, " + "LONG_COMMENT AS REMARKS FROM QSYS2.SYSPROCS) AS TEMP " + predicate + " ORDER BY PROCNAME, PROCSCHEMA";
	    }
	    else if (type == ObjectType.Function)
	    {
		    sql = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, " + "CASE CONTAINS_SQL WHEN 'NONE' THEN 'N' WHEN 'CONTAINS' THEN 'C' " + "WHEN 'READS' THEN 'R' WHEN 'MODIFIES' THEN 'M' END, LANGUAGE, " + "IMPLEMENTATION, DETERMINISTIC, PARM_STYLE, NULLCALL, FINAL_CALL, " + "SCRATCHPAD, DBINFO, EXTERNAL_ACTION, RESULT_COLS, PARALLELIZABLE, REMARKS " + "FROM (SELECT ROUTINE_SCHEMA AS FUNCSCHEMA, ROUTINE_NAME AS FUNCNAME, SPECIFIC_NAME AS SPECIFICNAME, " + "ROUTINE_DEFINER AS DEFINER, FUNCTION_ORIGIN AS ORIGIN, FUNCTION_TYPE AS TYPE, " + "IN_PARMS + NUMBER_OF_RESULTS AS PARM_COUNT, SQL_DATA_ACCESS AS CONTAINS_SQL, " + "EXTERNAL_LANGUAGE AS LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, " + "IS_DETERMINISTIC AS DETERMINISTIC, PARAMETER_STYLE AS PARM_STYLE, IS_NULL_CALL AS NULLCALL, " + "FINAL_CALL, SCRATCH_PAD AS SCRATCHPAD, DBINFO, EXTERNAL_ACTION, NUMBER_OF_RESULTS AS RESULT_COLS, " + "PARALLELIZABLE, LONG_COMMENT AS REMARKS FROM QSYS2.SYSFUNCS) AS TEMP " + predicate + " ORDER BY FUNCNAME, FUNCSCHEMA";
	    }
	    // Null for types not handled above.
	    return sql;
	}

	/// <summary>
	/// Builds "where SCHEMACOL='schema' AND NAMECOL='name'". For example, Procedure with ADMIN and
	/// P1 gives "where PROCSCHEMA='ADMIN' AND PROCNAME='P1'".
	/// </summary>
	private string BuildNameWhereClause(ObjectType type, string schema, string name)
	{
	    string clause = "where";
	    string nameColumn = null;
	    string schemaColumn = null;
	    switch (type)
	    {
	    case ObjectType.Trigger: 
		nameColumn = "TABNAME";
		schemaColumn = "TABSCHEMA";
		break;
	    // Functions match on SPECIFICNAME rather than FUNCNAME, so a lookup by name needs the
	    // function's specific name.
	    case ObjectType.Function: 
		nameColumn = "SPECIFICNAME";
		schemaColumn = "FUNCSCHEMA";
		break;
	    case ObjectType.Tables: 
	    case ObjectType.Views: 
		schemaColumn = "TABSCHEMA";
		nameColumn = "TABNAME";
		break;
	    case ObjectType.Schema: 
		schemaColumn = "SCHEMA_NAME";
		break;
	    default: 
		break;
	    case ObjectType.Index: 
		nameColumn = "TBNAME";
		schemaColumn = "TBCREATOR";
		break;
	    case ObjectType.Procedure: 
		nameColumn = "PROCNAME";
		schemaColumn = "PROCSCHEMA";
		break;
	    }
	    // Both values are placed inside single quotes as they are; the public callers escape them
	    // first.
	    clause = clause + " " + schemaColumn + "='" + schema + "'";
	    clause = clause + " AND " + nameColumn + "='" + name + "'";
	    return clause;
	}
	
	/// <summary>
	/// Procedures and functions take the variant that drops Language conditions, and every other
	/// type takes the general predicate.
	/// </summary>
	public override string BuildColumnSql(ObjectType type, FilterCollection filters)
	{
	    string predicate = null;
	    if (type == ObjectType.Procedure || type == ObjectType.Function)
	    {
		predicate = this.BuildRoutineWherePredicate(type, filters);
	    }
	    else
	    {
		predicate = this.BuildWherePredicate(type, filters);
	    }
	    return this.BuildColumnQuery(type, predicate);
	}
	
	public override string BuildColumnSqlByName(ObjectType type, string schema, string name)
	{
	    SqlTextHelper.EscapeLiteral(ref schema);
	    SqlTextHelper.EscapeLiteral(ref name);
	    
	    string predicate = this.BuildNameWhereClause(type, schema, name);
	    if (predicate == null)
		return null;
	    return this.BuildColumnQuery(type, predicate);
	}
	
	/// <summary>
	/// Builds the column or parameter query for one type, appending the predicate after the TEMP
	/// subquery; returns null for any other type.
	/// </summary>
	private string BuildColumnQuery(ObjectType type, string predicate)
	{
	    string sql = null;
	    if (type == ObjectType.Tables)
	    {
		// Joining SYSTABLES with T.TYPE = 'T' already limits the rows to tables, so no type
		// condition is added to the predicate. The left join to SYSTYPES fills SOURCETYPE only for
		// user-defined types.
		sql = "SELECT distinct TABSCHEMA, TABNAME, COLNAME, TYPENAME, LENGTH, UDSCHEMA, UDTYPE, SOURCETYPE, " + " SCALE, NULLS, REMARKS, ORDINAL_POSITION " + "FROM  (SELECT C.TABLE_OWNER AS TABSCHEMA, C.TABLE_NAME AS TABNAME, " + "C.COLUMN_NAME AS COLNAME,  C.DATA_TYPE AS TYPENAME, C.LENGTH AS LENGTH,  " + "C.USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, C.USER_DEFINED_TYPE_NAME AS UDTYPE, " + "TYPES.SOURCE_TYPE AS SOURCETYPE, C.NUMERIC_SCALE AS SCALE, C.IS_NULLABLE AS NULLS, " + "C.LONG_COMMENT AS REMARKS, ORDINAL_POSITION  " + "FROM QSYS2.SYSCOLUMNS C JOIN QSYS2.SYSTABLES T " + "ON  (C.TABLE_OWNER = T.TABLE_OWNER AND   C.TABLE_NAME = T.TABLE_NAME AND   T.TYPE = 'T') " + "LEFT OUTER JOIN QSYS2.SYSTYPES TYPES " + "ON ( C.USER_DEFINED_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA " + "AND C.USER_DEFINED_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)) AS TEMP " + predicate + " ORDER BY TABSCHEMA, TABNAME, ORDINAL_POSITION ";
	    }
	    else if (type == ObjectType.Procedure)
	    {
		// Parameters are joined to their procedure on specific schema and name, so each overload's
		// parameters stay apart. Ordering by SPECIFICNAME and then ORDINAL lists them in
		// declaration order.
		sql = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, UDTYPE, " + "SOURCETYPE, NULLS, LENGTH, PRECISION, SCALE, PARM_MODE, CASE AS_LOCATOR " + "WHEN 'YES' THEN 'Y' WHEN 'NO' THEN 'N' END, CODEPAGE, ORDINAL FROM (SELECT " + "ROUTINE_SCHEMA AS PROCSCHEMA, ROUTINE_NAME AS PROCNAME, PARM.SPECIFIC_NAME AS " + "SPECIFICNAME, PARAMETER_NAME AS PARMNAME, DATA_TYPE AS TYPENAME, " + "USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, DATA_TYPE_NAME AS UDTYPE, SOURCE_TYPE AS " + "SOURCETYPE, IS_NULLABLE AS NULLS, PARM.CHARACTER_MAXIMUM_LENGTH AS LENGTH, " + "PARM.NUMERIC_PRECISION AS PRECISION, PARM.NUMERIC_SCALE AS SCALE, PARAMETER_MODE " + "AS PARM_MODE, AS_LOCATOR, PARM.CCSID AS CODEPAGE, ORDINAL_POSITION AS ORDINAL " + "FROM QSYS2.SYSPARMS PARM LEFT OUTER JOIN QSYS2.SYSPROCS PROC ON " + "(PARM.SPECIFIC_SCHEMA = PROC.SPECIFIC_SCHEMA AND PARM.SPECIFIC_NAME = " + "PROC.SPECIFIC_NAME) LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON " + "(DATA_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND DATA_TYPE_NAME = " + "TYPES.USER_DEFINED_TYPE_NAME)) AS TEMP " + predicate + " ORDER BY SPECIFICNAME, ORDINAL ASC";
	    }
	    else if (type == ObjectType.Function)
	    {
		// Same shape as the procedure query, but over QSYS2.SYSFUNCS, with ROW_TYPE selected in
		// place of nullability and parameter mode.
		sql = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, UDTYPE, " + "SOURCETYPE, ROWTYPE, LENGTH, PRECISION, SCALE, CASE AS_LOCATOR " + "WHEN 'YES' THEN 'Y' WHEN 'NO' THEN 'N' END, CODEPAGE, ORDINAL " + "FROM (SELECT ROUTINE_SCHEMA AS FUNCSCHEMA, ROUTINE_NAME AS FUNCNAME, " + "PARM.SPECIFIC_NAME AS SPECIFICNAME, PARAMETER_NAME AS PARMNAME, DATA_TYPE AS " + "TYPENAME, USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, DATA_TYPE_NAME AS UDTYPE, " + "SOURCE_TYPE AS SOURCETYPE, ROW_TYPE AS ROWTYPE, PARM.CHARACTER_MAXIMUM_LENGTH " + "AS LENGTH, PARM.NUMERIC_PRECISION AS PRECISION, PARM.NUMERIC_SCALE AS SCALE, " + "AS_LOCATOR, PARM.CCSID AS CODEPAGE, ORDINAL_POSITION AS ORDINAL " + "FROM QSYS2.SYSPARMS PARM LEFT OUTER JOIN QSYS2.SYSFUNCS PROC " + "ON (PARM.SPECIFIC_SCHEMA = PROC.SPECIFIC_SCHEMA AND PARM.SPECIFIC_NAME = " + "PROC.SPECIFIC_NAME) LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON " + "(DATA_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND DATA_TYPE_NAME = " + "TYPES.USER_DEFINED_TYPE_NAME)) AS TEMP " + predicate + " ORDER BY SPECIFICNAME, ORDINAL ASC";
	    }
	    else if (type == ObjectType.Views)
	    {
		// Same as the table column query, except that the join keeps only T.TYPE = 'V'.
		sql = "SELECT distinct TABSCHEMA, TABNAME, COLNAME, TYPENAME, LENGTH, SCALE, NULLS, REMARKS, " + "ORDINAL_POSITION,  UDSCHEMA, UDTYPE, SOURCETYPE " + "FROM  (SELECT C.TABLE_OWNER AS TABSCHEMA, C.TABLE_NAME AS TABNAME, " + "C.COLUMN_NAME AS COLNAME,  C.DATA_TYPE AS TYPENAME, C.LENGTH AS LENGTH, " + "C.NUMERIC_SCALE AS SCALE,   C.IS_NULLABLE AS NULLS, C.LONG_COMMENT AS REMARKS,  " + "ORDINAL_POSITION, C.USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA,  " + "C.USER_DEFINED_TYPE_NAME AS UDTYPE, SOURCE_TYPE AS SOURCETYPE " + "FROM QSYS2.SYSCOLUMNS C JOIN QSYS2.SYSTABLES T " + "ON  (C.TABLE_OWNER = T.TABLE_OWNER AND   C.TABLE_NAME = T.TABLE_NAME AND   T.TYPE = 'V') " + "LEFT OUTER JOIN QSYS2.SYSTYPES TYPES " + "ON ( C.USER_DEFINED_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA " + "AND C.USER_DEFINED_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)) AS TEMP " + predicate + " ORDER BY TABSCHEMA, TABNAME, ORDINAL_POSITION ";
	    }
	    return sql;
	}
	
	/// <summary>
	/// Only procedures and functions return SQL, and every other type returns null.
	/// </summary>
	public override string BuildFilteredSql(ObjectType type, string schema, string name)
	{
	    string sql = null;

	    SqlTextHelper.EscapeLiteral(ref schema);
	    SqlTextHelper.EscapeLiteral(ref name);
	    switch (type)
	    {
		case ObjectType.Procedure: 
		case ObjectType.Function: 
		    // The match is on ROUTINE_NAME, so overloaded routines sharing one name each return a
		    // definition row.
		    sql = "select ROUTINE_DEFINITION as text from QSYS2.SYSROUTINES where ROUTINE_NAME = '" + name + "' and ROUTINE_SCHEMA = '" + schema + "'";
		break;
	    }
	    return sql;
	}
	
	/// <summary>
	/// Returns null when StringHelper.HasText rejects the schema, so the caller runs nothing;
	/// otherwise the name is appended as given, without quotes.
	/// </summary>
	public override string BuildSql(string schema)
	{
	    string sql = null;
	    if (StringHelper.HasText(schema))
			sql = "set current schema " + schema;
	    return sql;
	}

        public override string GetCurrentSchemaSql()
        {
            // SYSIBM.SYSDUMMY1 has exactly one row, so this yields a single value: the CURRENT
            // SQLID special register.
            return "select current sqlid from sysibm.sysdummy1";
        }
    }
    
}
