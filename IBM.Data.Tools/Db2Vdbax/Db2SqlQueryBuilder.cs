/*
 * Turns object-type requests and user filters into SQL text against the SYSIBM catalog tables.
 * Each public override picks a filter builder and passes the where-clause text it returns to a
 * query builder. The filter comes either from a FilterCollection or from an exact schema and name.
 * The query builder wraps a catalog select in a derived table whose renamed columns match the
 * names the filters use. Routine queries branch on PlatformRelease to read different catalog
 * tables. Every method only returns SQL text or null and runs nothing.
 */
using System;

using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Db2Vdbax
{
  /// <summary>
  /// Supplies the SQL-building overrides of Db2Session; the only state it reads is PlatformRelease,
  /// which picks between two sets of catalog tables for routines.
  /// </summary>
  public class Db2SqlQueryBuilder : Db2Session
  {
    public Db2SqlQueryBuilder(ConnectionInfo connectionInfo) : base(connectionInfo)  { }

    /// <summary>
    /// Builds a where clause from a FilterCollection, or returns null when filters is null. It also
    /// returns null when there are no conditions and system schemas are not excluded. Each
    /// condition becomes one predicate on the column that its filter type selects, and the
    /// predicates are joined by the collection's conjunction.
    /// </summary>
    private string BuildObjectFilter(ObjectType objectType, FilterCollection filters)
    {
      if (filters == null)
        return (string) null;
      string nameColumn = (string) null;
      string schemaColumn = (string) null;
      string languageColumn = (string) null;
      // Maps the object type to the renamed column names exposed by the derived tables in
      // BuildObjectQuery and BuildColumnQuery; types not listed leave all three columns null.
      switch (objectType)
      {
        case ObjectType.UserTable:
        case ObjectType.View:
          nameColumn = "TABNAME";
          schemaColumn = "TABSCHEMA";
          break;
        // For triggers the name condition tests TABNAME, which the trigger query aliases from
        // TBNAME, so it matches the table the trigger is on rather than the trigger's own name.
        case ObjectType.Trigger:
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
        // Schemas have only a schema column, so an object-name or language condition on a schema
        // gets a null column.
        case ObjectType.Schema:
          schemaColumn = "SCHEMANAME";
          break;
      }
      string clause = (string) null;
      bool hasCondition = false;
      // The first condition opens the clause with "where"; every later one is preceded by the
      // collection-level conjunction, so the result reads "where A <conj> B <conj> C".
      foreach (FilterCondition condition in filters.GetConditions())
      {
        if (hasCondition)
        {
          clause = clause + " " + filters.GetConjunction().ToString() + " ";
        }
        else
        {
          hasCondition = true;
          clause = "where";
        }
        string column;
        switch (condition.GetFilterType())
        {
          case FilterType.ObjectName:
            column = nameColumn;
            break;
          case FilterType.SchemaName:
            column = schemaColumn;
            break;
          case FilterType.Language:
            column = languageColumn;
            break;
          default:
            column = (string) null;
            break;
        }
        switch (condition.GetOperator())
        {
          // IN and NOT IN put every value in one list, e.g. SchemaName IN {abc, O'Neil} becomes
          // "where TABSCHEMA IN ('ABC','O''NEIL')".
          case "IN":
          case "NOT IN":
            clause = clause + " " + column + " ";
            clause += condition.GetOperator();
            clause += " (";
            bool inStarted = false;
            foreach (string item in condition.GetValues())
            {
              string value = item;
              // A value wrapped in double quotes keeps its exact case with the quotes stripped, so
              // "Xy" stays Xy; any other value is upper-cased like an unquoted SQL identifier, so
              // xy becomes XY.
              if (value.Length != 0 && value[0].Equals('"') && value[value.Length - 1].Equals('"'))
              {
                value = value.Substring(1);
                if (value.Length != 0)
                  value = value.Substring(0, value.Length - 1);
              }
              else
                value = value.ToUpper();
              if (value.Length == 0 || value.Equals(" "))
                continue;
              if (inStarted)
                clause += ",";
              else
                inStarted = true;
              // Single quotes are doubled so the value stays inside one SQL string literal: O'Neil
              // becomes 'O''NEIL'.
              clause = clause + "'" + value.Replace("'", "''") + "'";
            }
            if (!inStarted)
              clause += "''";
            clause += ")";
            break;
          // Each value becomes its own LIKE test joined by the condition's own conjunction, not
          // the collection's. For example, ObjectName contains {abc, "Xy"} yields "where ( TABNAME
          // like '%ABC%' <conj>  TABNAME like '%Xy%')".
          case "contains":
            clause += " (";
            bool containsStarted = false;
            foreach (string item in condition.GetValues())
            {
              string value = item;
              if (value.Length != 0 && value[0].Equals('"') && value[value.Length - 1].Equals('"'))
              {
                value = value.Substring(1);
                if (value.Length != 0)
                  value = value.Substring(0, value.Length - 1);
              }
              else
                value = value.ToUpper();
              if (value.Length == 0 || value.Equals(" "))
                continue;
              if (containsStarted)
                clause = clause + " " + condition.GetConjunction().ToString() + " ";
              else
                containsStarted = true;
              clause = clause + " " + column + " ";
              clause += "like ";
              clause = clause + "'%" + value.Replace("'", "''") + "%'";
            }
            if (!containsStarted)
              clause = clause + " " + column + " like '%'";
            clause += ")";
            break;
          // Ends-with puts the wildcard only in front, so abc becomes LIKE '%ABC'.
          case "endswith":
            clause += " (";
            bool endsWithStarted = false;
            foreach (string item in condition.GetValues())
            {
              string value = item;
              if (value.Length != 0 && value[0].Equals('"') && value[value.Length - 1].Equals('"'))
              {
                value = value.Substring(1);
                if (value.Length != 0)
                  value = value.Substring(0, value.Length - 1);
              }
              else
                value = value.ToUpper();
              if (value.Length == 0 || value.Equals(" "))
                continue;
              if (endsWithStarted)
                clause = clause + " " + condition.GetConjunction().ToString() + " ";
              else
                endsWithStarted = true;
              clause = clause + " " + column + " ";
              clause += "like ";
              clause = clause + "'%" + value.Replace("'", "''") + "'";
            }
            if (!endsWithStarted)
              clause = clause + " " + column + " like '%'";
            clause += ")";
            break;
          // Starts-with puts the wildcard only at the end, so abc becomes LIKE 'ABC%'.
          case "startswith":
            clause += " (";
            bool startsWithStarted = false;
            foreach (string item in condition.GetValues())
            {
              string value = item;
              if (value.Length != 0 && value[0].Equals('"') && value[value.Length - 1].Equals('"'))
              {
                value = value.Substring(1);
                if (value.Length != 0)
                  value = value.Substring(0, value.Length - 1);
              }
              else
                value = value.ToUpper();
              if (value.Length == 0 || value.Equals(" "))
                continue;
              if (startsWithStarted)
                clause = clause + " " + condition.GetConjunction().ToString() + " ";
              else
                startsWithStarted = true;
              clause = clause + " " + column + " ";
              clause += "like ";
              clause = clause + "'" + value.Replace("'", "''") + "%'";
            }
            if (!startsWithStarted)
              clause = clause + " " + column + " like '%'";
            clause += ")";
            break;
          default:
            break;
        }
      }
      // With system schemas hidden, one more predicate, "( <schemaColumn> not like 'SYS%')", is
      // added. It opens the clause itself when there were no conditions; otherwise the earlier
      // predicates are grouped in parentheses and it follows them with AND.
      if (!filters.ExcludesSystemSchemas())
        return clause;
      if (filters.GetConditions().Count != 0)
        clause = "where (" + clause.Substring(5) + " ) AND ";
      else
        clause = "where";
      clause += " (";
      clause = clause + " " + schemaColumn + " ";
      clause += "not like ";
      clause += "'SYS%'";
      clause += ")";
      return clause;
    }

    /// <summary>
    /// Same clause building as BuildObjectFilter, but language conditions are skipped entirely. The
    /// parameter queries built by BuildColumnQuery for routines expose no LANGUAGE column for such
    /// a predicate to refer to.
    /// </summary>
    private string BuildRoutineFilter(ObjectType objectType, FilterCollection filters)
    {
      if (filters == null)
        return (string) null;
      string nameColumn = (string) null;
      string schemaColumn = (string) null;
      string languageColumn = (string) null;
      switch (objectType)
      {
        case ObjectType.UserTable:
        case ObjectType.View:
          nameColumn = "TABNAME";
          schemaColumn = "TABSCHEMA";
          break;
        case ObjectType.Trigger:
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
        case ObjectType.Schema:
          schemaColumn = "SCHEMANAME";
          break;
      }
      string clause = (string) null;
      bool hasCondition = false;
      foreach (FilterCondition condition in filters.GetConditions())
      {
        // Skipping here also skips the conjunction and the opening "where", so a skipped condition
        // leaves no trace in the clause.
        if (condition.GetFilterType() == FilterType.Language)
          continue;
        if (hasCondition)
        {
          clause = clause + " " + filters.GetConjunction().ToString() + " ";
        }
        else
        {
          hasCondition = true;
          clause = "where";
        }
        string column;
        switch (condition.GetFilterType())
        {
          case FilterType.ObjectName:
            column = nameColumn;
            break;
          case FilterType.SchemaName:
            column = schemaColumn;
            break;
          case FilterType.Language:
            column = languageColumn;
            break;
          default:
            column = (string) null;
            break;
        }
        switch (condition.GetOperator())
        {
          case "IN":
          case "NOT IN":
            clause = clause + " " + column + " ";
            clause += condition.GetOperator();
            clause += " (";
            bool inStarted = false;
            foreach (string item in condition.GetValues())
            {
              string value = item;
              if (value.Length != 0 && value[0].Equals('"') && value[value.Length - 1].Equals('"'))
              {
                value = value.Substring(1);
                if (value.Length != 0)
                  value = value.Substring(0, value.Length - 1);
              }
              else
                value = value.ToUpper();
              if (value.Length == 0 || value.Equals(" "))
                continue;
              if (inStarted)
                clause += ",";
              else
                inStarted = true;
              clause = clause + "'" + value.Replace("'", "''") + "'";
            }
            if (!inStarted)
              clause += "''";
            clause += ")";
            break;
          case "contains":
            clause += " (";
            bool containsStarted = false;
            foreach (string item in condition.GetValues())
            {
              string value = item;
              if (value.Length != 0 && value[0].Equals('"') && value[value.Length - 1].Equals('"'))
              {
                value = value.Substring(1);
                if (value.Length != 0)
                  value = value.Substring(0, value.Length - 1);
              }
              else
                value = value.ToUpper();
              if (value.Length == 0 || value.Equals(" "))
                continue;
              if (containsStarted)
                clause = clause + " " + condition.GetConjunction().ToString() + " ";
              else
                containsStarted = true;
              clause = clause + " " + column + " ";
              clause += "like ";
              clause = clause + "'%" + value.Replace("'", "''") + "%'";
            }
            if (!containsStarted)
              clause = clause + " " + column + " like '%'";
            clause += ")";
            break;
          case "endswith":
            clause += " (";
            bool endsWithStarted = false;
            foreach (string item in condition.GetValues())
            {
              string value = item;
              if (value.Length != 0 && value[0].Equals('"') && value[value.Length - 1].Equals('"'))
              {
                value = value.Substring(1);
                if (value.Length != 0)
                  value = value.Substring(0, value.Length - 1);
              }
              else
                value = value.ToUpper();
              if (value.Length == 0 || value.Equals(" "))
                continue;
              if (endsWithStarted)
                clause = clause + " " + condition.GetConjunction().ToString() + " ";
              else
                endsWithStarted = true;
              clause = clause + " " + column + " ";
              clause += "like ";
              clause = clause + "'%" + value.Replace("'", "''") + "'";
            }
            if (!endsWithStarted)
              clause = clause + " " + column + " like '%'";
            clause += ")";
            break;
          case "startswith":
            clause += " (";
            bool startsWithStarted = false;
            foreach (string item in condition.GetValues())
            {
              string value = item;
              if (value.Length != 0 && value[0].Equals('"') && value[value.Length - 1].Equals('"'))
              {
                value = value.Substring(1);
                if (value.Length != 0)
                  value = value.Substring(0, value.Length - 1);
              }
              else
                value = value.ToUpper();
              if (value.Length == 0 || value.Equals(" "))
                continue;
              if (startsWithStarted)
                clause = clause + " " + condition.GetConjunction().ToString() + " ";
              else
                startsWithStarted = true;
              clause = clause + " " + column + " ";
              clause += "like ";
              clause = clause + "'" + value.Replace("'", "''") + "%'";
            }
            if (!startsWithStarted)
              clause = clause + " " + column + " like '%'";
            clause += ")";
            break;
          default:
            break;
        }
      }
      if (!filters.ExcludesSystemSchemas())
        return clause;
      // When every condition was a language one, nothing was written, so the system-schema
      // predicate has to open the clause with "where" instead of following a conjunction.
      if (clause == null)
        clause = "where";
      else if (filters.GetConditions().Count == 1 && ((FilterCondition) filters.GetConditions()[0]).GetFilterType() == FilterType.Language)
        clause = "where";
      else
        clause = "where (" + clause.Substring(5) + " ) AND ";
      clause += " (";
      clause = clause + " " + schemaColumn + " ";
      clause += "not like ";
      clause += "'SYS%'";
      clause += ")";
      return clause;
    }

    /// <summary>
    /// Looks up one object by exact schema and name. Both values go through
    /// SqlTextHelper.NormalizeLiteral before BuildNameFilter puts them between quotes.
    /// </summary>
    public override string BuildObjectSqlByName(ObjectType objectType, string schema, string name)
    {
      SqlTextHelper.NormalizeLiteral(ref schema);
      SqlTextHelper.NormalizeLiteral(ref name);
      string str = this.BuildNameFilter(objectType, schema, name);
      if (str == null)
        return (string) null;
      return this.BuildObjectQuery(objectType, str);
    }

    /// <summary>
    /// A null filter (no FilterCollection) passes through as null, and BuildObjectQuery treats it
    /// as no filter.
    /// </summary>
    public override string BuildObjectSql(ObjectType objectType, FilterCollection filters)
    {
      string str = this.BuildObjectFilter(objectType, filters);
      return this.BuildObjectQuery(objectType, str);
    }

    /// <summary>
    /// Appends the filter text to a catalog select for the object type. Each select reads from a
    /// derived table named TEMP, so filter column names such as TABSCHEMA and TABNAME resolve
    /// against renamed catalog columns like CREATOR and NAME. Object types without a case return
    /// null.
    /// </summary>
    private string BuildObjectQuery(ObjectType objectType, string filter)
    {
      string whereClause = (string) null;
      string query = (string) null;
      if (filter == null)
        filter = "";
      switch (objectType)
      {
        // Tables are SYSTABLES rows of type T, G, X or N. A non-empty filter already starts with
        // "where", so the type test is added with AND; otherwise it supplies its own WHERE.
        case ObjectType.UserTable:
          if (filter.Length != 0)
            whereClause = "where (" + filter.Substring(5) + " ) AND TYPE IN ('T', 'G', 'X', 'N') ";
          else
            whereClause = " WHERE TYPE IN ('T', 'G', 'X', 'N') ";
          // Results are sorted by name first and then by schema, so tables with the same name in
          // different schemas sit next to each other.
          query = "SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, REMARKS FROM (SELECT CREATOR AS TABSCHEMA, NAME AS TABNAME, TYPE, TSNAME AS TBSPACE, REMARKS FROM SYSIBM.SYSTABLES) AS TEMP ";
          query += whereClause;
          query += " ORDER BY TABNAME, TABSCHEMA";
          break;
        case ObjectType.View:
          if (filter.Length != 0)
            whereClause = "where (" + filter.Substring(5) + " ) AND TYPE IN ('V') ";
          else
            whereClause = " WHERE TYPE IN ('V') ";
          query = "SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, REMARKS FROM (SELECT CREATOR AS TABSCHEMA, NAME AS TABNAME, TYPE, TSNAME AS TBSPACE, REMARKS FROM SYSIBM.SYSTABLES) AS TEMP ";
          query += whereClause;
          query += " ORDER BY TABNAME, TABSCHEMA";
          break;
        // The trigger select has no WHERE of its own, so the filter's leading "where" is appended
        // unchanged.
        case ObjectType.Trigger:
          query = "SELECT TRIGSCHEMA, TRIGNAME, DEFINER, TABSCHEMA, TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS FROM (SELECT SCHEMA AS TRIGSCHEMA, NAME AS TRIGNAME, CREATEDBY AS DEFINER, TBOWNER AS TABSCHEMA, TBNAME AS TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS FROM SYSIBM.SYSTRIGGERS) AS TEMP ";
          query += filter;
          break;
        case ObjectType.Index:
          // The union has two branches. The first returns indexes with partitions above zero
          // together with their count of distinct partitions. The second returns rows with
          // partition 0, and that column carries the partition value itself.
          query = "SELECT A.CREATOR, A.NAME, A.TBCREATOR, A.TBNAME, A.UNIQUERULE, A.INDEXTYPE, A.INDEXSPACE, A.CLUSTERING,A.ERASERULE, A.CLOSERULE, A.COLCOUNT, A.DBID, A.DBNAME, A.BPOOL, A.PGSIZE, A.DSETPASS, A.PIECESIZE, A.COPY,COUNT(DISTINCT B.PARTITION) FROM SYSIBM.SYSINDEXES A, SYSIBM.SYSINDEXPART B WHERE B.PARTITION>0 AND (A.NAME=B.IXNAME AND A.CREATOR=B.IXCREATOR) GROUP BY A.CREATOR, A.NAME, A.TBCREATOR, A.TBNAME, A.UNIQUERULE,A.INDEXTYPE, A.INDEXSPACE, A.CLUSTERING, A.ERASERULE, A.CLOSERULE, A.COLCOUNT, A.DBID, A.DBNAME, A.BPOOL, A.PGSIZE, A.DSETPASS, A.PIECESIZE, A.COPY UNION ALL SELECT A.CREATOR, A.NAME, A.TBCREATOR, A.TBNAME, A.UNIQUERULE, A.INDEXTYPE, A.INDEXSPACE, A.CLUSTERING, A.ERASERULE, A.CLOSERULE, A.COLCOUNT, A.DBID, A.DBNAME, A.BPOOL, A.PGSIZE, A.DSETPASS, A.PIECESIZE, A.COPY, B.PARTITION FROM SYSIBM.SYSINDEXES A, SYSIBM.SYSINDEXPART B WHERE B.PARTITION=0 AND (A.NAME=B.IXNAME AND A.CREATOR=B.IXCREATOR) ";
          string condition = filter;
          // The select already ends in a WHERE, so a leading "where" in the filter is swapped for
          // "and". For example, "where TBNAME IN ('X')" becomes "and ( TBNAME IN ('X') )" and joins
          // the WHERE of each SELECT in the union.
          if (condition.StartsWith("where") || condition.StartsWith("WHERE"))
          {
            condition = condition.Remove(0, 5);
            string andCondition = " and (" + condition + " )";
            query = query.Insert(query.IndexOf(" GROUP BY"), andCondition);
            query += andCondition;
            break;
          }
          query += filter;
          break;
        case ObjectType.Procedure:
          // Every release other than V7 joins SYSROUTINES_OPTS and SYSJAVAOPTS and adds the Java
          // class, jar and Java build columns. V7 joins SYSPSMOPTS instead. Both joins are LEFT
          // OUTER, so procedures without option rows still appear with nulls in those columns.
          if (this.PlatformRelease != DbPlatformVersion.V7)
            query = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_SCHEMA, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS, JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS FROM (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, SPECIFICNAME, PP.CREATEDBY AS DEFINER, PARM_COUNT, DETERMINISTIC, FENCED, LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, CLASS, PP.JARSCHEMA AS JAR_SCHEMA, PP.JAR_ID, PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, PP.COLLID AS COLLID, WLM_ENVIRONMENT, OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, OPTS.BIND_OPTS, JJ.BUILDSCHEMA AS JBUILDSCHEMA, JJ.BUILDNAME AS JBUILDNAME, JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS FROM SYSIBM.SYSROUTINES PP LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS ON (PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = ROUTINENAME) LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ ON (PP.JARSCHEMA = JJ.JARSCHEMA AND PP.JAR_ID = JJ.JAR_ID) WHERE ROUTINETYPE = 'P') AS TEMP ";
          else
            query = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS FROM (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, SPECIFICNAME, PP.CREATEDBY AS DEFINER, PARM_COUNT, DETERMINISTIC, FENCED, LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, PP.COLLID AS COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS FROM SYSIBM.SYSROUTINES PP LEFT OUTER JOIN SYSIBM.SYSPSMOPTS OPTS ON ( PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = OPTS.PROCEDURENAME) WHERE ROUTINETYPE = 'P') AS TEMP ";
          query += filter;
          query += " ORDER BY PROCNAME, PROCSCHEMA";
          break;
        case ObjectType.Function:
          // As with procedures, only non-V7 releases read build options and Java columns. In both
          // forms the reported PARM_COUNT is the catalog PARM_COUNT plus RESULT_COLS, and the
          // one-letter parameter style codes D, G and N are mapped to names.
          if (this.PlatformRelease != DbPlatformVersion.V7)
            query = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, FENCED, CONTAINS_SQL, LANGUAGE, CLASS, JAR_SCHEMA, JAR_ID, NULLCALL, CASE PARM_STYLE WHEN 'D' THEN 'DB2SQL' WHEN 'G' THEN 'DB2GENRL' WHEN 'N' THEN 'DB2GENRL' END, RESULT_COLS, REMARKS, COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS, JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS FROM (SELECT FF.SCHEMA AS FUNCSCHEMA, FF.NAME AS FUNCNAME, SPECIFICNAME, CREATEDBY AS DEFINER, ORIGIN, FUNCTION_TYPE AS TYPE, PARM_COUNT + RESULT_COLS AS PARM_COUNT, FENCED, SQL_DATA_ACCESS AS CONTAINS_SQL, LANGUAGE, CLASS, FF.JARSCHEMA AS JAR_SCHEMA, FF.JAR_ID, NULL_CALL AS NULLCALL, CAST (PARAMETER_STYLE AS CHAR(8)) AS PARM_STYLE, RESULT_COLS, REMARKS, COLLID, WLM_ENVIRONMENT, OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, OPTS.BIND_OPTS, JJ.BUILDSCHEMA AS JBUILDSCHEMA, JJ.BUILDNAME AS JBUILDNAME, JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS FROM SYSIBM.SYSROUTINES FF LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS ON (FF.SCHEMA = OPTS.SCHEMA AND NAME = ROUTINENAME) LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ ON (FF.JARSCHEMA = JJ.JARSCHEMA AND FF.JAR_ID = JJ.JAR_ID) WHERE ROUTINETYPE = 'F') AS TEMP ";
          else
            query = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, FENCED, CONTAINS_SQL, LANGUAGE, NULLCALL, CASE PARM_STYLE WHEN 'D' THEN 'DB2SQL' WHEN 'G' THEN 'DB2GENRL' WHEN 'N' THEN 'DB2GENRL' END, RESULT_COLS, REMARKS, WLM_ENVIRONMENT, COLLID FROM (SELECT SCHEMA AS FUNCSCHEMA, NAME AS FUNCNAME, SPECIFICNAME, CREATEDBY AS DEFINER, ORIGIN, FUNCTION_TYPE AS TYPE, PARM_COUNT + RESULT_COLS AS PARM_COUNT, FENCED, SQL_DATA_ACCESS AS CONTAINS_SQL, LANGUAGE, NULL_CALL AS NULLCALL, CAST (PARAMETER_STYLE AS CHAR(8)) AS PARM_STYLE, RESULT_COLS, REMARKS, WLM_ENVIRONMENT, COLLID FROM SYSIBM.SYSROUTINES WHERE ROUTINETYPE = 'F') AS TEMP ";
          query += filter;
          query += " ORDER BY FUNCNAME, FUNCSCHEMA";
          break;
        case ObjectType.Schema:
          // Lists rows of SYSSCHEMAAUTH; the filter text is not appended to this select.
          query = "select GRANTOR, GRANTEE, SCHEMANAME, AUTHHOWGOT, Grantor, CREATEINAUTH, ALTERINAUTH, DROPINAUTH, GRANTEDTS, IBMREQD from SYSIBM.SYSSCHEMAAUTH";
          break;
        case ObjectType.Tablespace:
          // Tablespace rows are listed with NAME renamed to TBSpace; as with schemas, the filter
          // text is not appended.
          query = "select NAME as TBSpace, CREATOR, DBNAME, DBID, OBID, PSID, BPOOL, PARTITIONS, LOCKRULE, PGSIZE, ERASERULE, STATUS, IMPLICIT, NTABLES, NACTIVE, CLOSERULE from SYSIBM.SYSTABLESPACE";
          break;
      }
      return query;
    }

    /// <summary>
    /// Builds "where &lt;schemaColumn&gt;='&lt;schema&gt;' AND &lt;nameColumn&gt;='&lt;name&gt;'"
    /// from values the callers have already normalized. For example, MYSCH and T1 as a table give
    /// "where TABSCHEMA='MYSCH' AND TABNAME='T1'".
    /// </summary>
    private string BuildNameFilter(ObjectType objectType, string schema, string name)
    {
      string clause = "where";
      string nameColumn = (string) null;
      string schemaColumn = (string) null;
      switch (objectType)
      {
        case ObjectType.Trigger:
          nameColumn = "TABNAME";
          schemaColumn = "TABSCHEMA";
          break;
        // Functions are matched on SPECIFICNAME rather than FUNCNAME, so one overload is picked
        // out by its specific name.
        case ObjectType.Function:
          nameColumn = "SPECIFICNAME";
          schemaColumn = "FUNCSCHEMA";
          break;
        case ObjectType.UserTable:
        case ObjectType.View:
          schemaColumn = "TABSCHEMA";
          nameColumn = "TABNAME";
          break;
        // Schemas set no name column, so the second predicate is built with an empty column name.
        case ObjectType.Schema:
          schemaColumn = "SCHEMANAME";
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
      clause = clause + " " + schemaColumn + "='" + schema + "'";
      clause = clause + " AND " + nameColumn + "='" + name + "'";
      return clause;
    }

    /// <summary>
    /// Lists table or view columns, or routine parameters. Functions and procedures go through
    /// BuildRoutineFilter, so language conditions are dropped; every other type uses the same
    /// filter as the object list.
    /// </summary>
    public override string BuildColumnSql(ObjectType objectType, FilterCollection filters)
    {
      string str = (string) null;
      switch (objectType)
      {
        case ObjectType.Function:
        case ObjectType.Procedure:
          str = this.BuildRoutineFilter(objectType, filters);
          break;
        default:
          str = this.BuildObjectFilter(objectType, filters);
          break;
      }
      return this.BuildColumnQuery(objectType, str);
    }

    /// <summary>
    /// Same exact-match path as BuildObjectSqlByName, but the clause is applied to the column or
    /// parameter query.
    /// </summary>
    public override string BuildColumnSqlByName(ObjectType objectType, string schema, string name)
    {
      SqlTextHelper.NormalizeLiteral(ref schema);
      SqlTextHelper.NormalizeLiteral(ref name);
      string str = this.BuildNameFilter(objectType, schema, name);
      if (str == null)
        return (string) null;
      return this.BuildColumnQuery(objectType, str);
    }

    /// <summary>
    /// Wraps a column or parameter select in a derived table TEMP and appends the filter to it. The
    /// filter column names match TEMP's aliases. Object types other than the four listed return
    /// null.
    /// </summary>
    private string BuildColumnQuery(ObjectType objectType, string filter)
    {
      string str = (string) null;
      if (filter == null)
        filter = "";
      switch (objectType)
      {
        case ObjectType.UserTable:
          // Table columns join SYSCOLUMNS to SYSTABLES rows of type G, T or X. COLNO-1 makes
          // numbering start at zero, so the first column, catalog COLNO 1, is reported as 0.
          str = "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, UDSCHEMA, LENGTH,SCALE, SOURCETYPEID, DATATYPEID, NULLS, REMARKS FROM (SELECT C.TBCREATOR AS TABSCHEMA, C.TBNAME AS TABNAME, COLNO-1 as COLNO, C.NAME AS COLNAME, TYPESCHEMA, TYPENAME, TYPESCHEMA AS UDSCHEMA, C.LENGTH AS LENGTH, C.SCALE AS SCALE, SOURCETYPEID, DATATYPEID, C.NULLS AS NULLS, C.KEYSEQ, C.REMARKS AS REMARKS FROM SYSIBM.SYSCOLUMNS C  JOIN SYSIBM.SYSTABLES T ON (C.TBCREATOR = T.CREATOR AND C.TBNAME = T.NAME AND T.TYPE IN ('G', 'T', 'X'))) AS TEMP ";
          str += filter;
          str += " ORDER BY TABSCHEMA, TABNAME, COLNO FOR FETCH ONLY";
          break;
        case ObjectType.Function:
          // Function parameters come from SYSPARMS rows with ROUTINETYPE F. Sorting by
          // SPECIFICNAME and then ORDINAL keeps each overload's parameters together and in
          // declared order.
          str = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, DATATYPEID, SOURCETYPEID, ROWTYPE, LENGTH, SCALE, AS_LOCATOR, ENCODING_SCHEME FROM (SELECT SCHEMA AS FUNCSCHEMA, NAME AS FUNCNAME, SPECIFICNAME, PARMNAME, TYPENAME, TYPESCHEMA AS UDSCHEMA, DATATYPEID, SOURCETYPEID, ROWTYPE, LENGTH, SCALE, LOCATOR AS AS_LOCATOR, ENCODING_SCHEME, ORDINAL FROM SYSIBM.SYSPARMS WHERE ROUTINETYPE = 'F') AS TEMP ";
          str += filter;
          str += " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC";
          break;
        case ObjectType.Procedure:
          // Procedure parameters join SYSPARMS to SYSROUTINES on specific name and schema. ROWTYPE
          // P maps to IN and O to OUT, and any other value becomes INOUT.
          str = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, DATATYPEID, SOURCETYPEID, LENGTH, SCALE, PARM_MODE, AS_LOCATOR, ENCODING_SCHEME, ROWTYPE FROM (SELECT PARMS.SCHEMA AS PROCSCHEMA, PARMS.NAME AS PROCNAME, PARMS.SPECIFICNAME AS SPECIFICNAME, PARMNAME, TYPENAME, TYPESCHEMA AS UDSCHEMA, DATATYPEID, SOURCETYPEID, LENGTH, SCALE, CASE ROWTYPE WHEN 'P' THEN 'IN' WHEN 'O' THEN 'OUT' ELSE 'INOUT' END AS PARM_MODE, ROUT.COLLID AS COLLID, LOCATOR AS AS_LOCATOR, ENCODING_SCHEME, ROWTYPE, ORDINAL FROM SYSIBM.SYSPARMS PARMS, SYSIBM.SYSROUTINES ROUT WHERE ROUT.ROUTINETYPE = 'P' AND ROUT.SPECIFICNAME = PARMS.SPECIFICNAME AND ROUT.SCHEMA = PARMS.SCHEMA ) AS TEMP ";
          str += filter;
          str += " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC ";
          break;
        case ObjectType.View:
          // Identical to the table column query except that the join keeps only SYSTABLES rows of
          // type V.
          str = "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, UDSCHEMA, LENGTH,SCALE, SOURCETYPEID, DATATYPEID, NULLS, REMARKS FROM (SELECT C.TBCREATOR AS TABSCHEMA, C.TBNAME AS TABNAME, COLNO-1 as COLNO, C.NAME AS COLNAME, TYPESCHEMA, TYPENAME, TYPESCHEMA AS UDSCHEMA, C.LENGTH AS LENGTH, C.SCALE AS SCALE, SOURCETYPEID, DATATYPEID, C.NULLS AS NULLS, C.KEYSEQ, C.REMARKS AS REMARKS FROM SYSIBM.SYSCOLUMNS C  JOIN SYSIBM.SYSTABLES T ON (C.TBCREATOR = T.CREATOR AND C.TBNAME = T.NAME AND T.TYPE IN ('V'))) AS TEMP ";
          str += filter;
          str += " ORDER BY TABSCHEMA, TABNAME, COLNO FOR FETCH ONLY";
          break;
      }
      return str;
    }

    /// <summary>
    /// Returns the query for a routine's source text, or null for any object type other than
    /// function or procedure. Schema and name are normalized and then placed inside quotes.
    /// </summary>
    public override string BuildFilteredSql(ObjectType objectType, string schema, string name)
    {
      string str = (string) null;
      SqlTextHelper.NormalizeLiteral(ref schema);
      SqlTextHelper.NormalizeLiteral(ref name);
      switch (objectType)
      {
        case ObjectType.Function:
        case ObjectType.Procedure:
          if (this.PlatformRelease != DbPlatformVersion.V7)
          {
            // Non-V7 releases store the statement in numbered pieces in SYSROUTINES_SRC. Rows with
            // SEQNO above zero are read in SEQNO order so the caller can join them back into one
            // text.
            str = "select CREATESTMT from SYSIBM.SYSROUTINES_SRC where ROUTINENAME = '" + name +  "' and SCHEMA = '"  + schema +  "' and SEQNO > 0 order by SEQNO";
            break;
          }
          // V7 reads a single PROCCREATESTMT value from SYSPSM, aliased to CREATESTMT so callers
          // read the same column name on either release.
          str = "SELECT PROCCREATESTMT  as CREATESTMT FROM SYSIBM.SYSPSM  WHERE PROCEDURENAME = '" + name +  "' and SCHEMA = '"  + schema +  "'";
          break;
      }
      return str;
    }

    /// <summary>
    /// Builds a statement that switches CURRENT SQLID to the given schema, with single quotes
    /// doubled. It returns null when StringHelper.IsValid rejects the schema.
    /// </summary>
    public override string BuildSql(string schema)
    {
      string str = (string) null;
      if (StringHelper.IsValid(schema))
        str = "set current sqlid = '" + schema.Replace("'", "''") +  "'";
      return str;
    }

    /// <summary>
    /// SYSIBM.SYSDUMMY1 has exactly one row, so this query yields the current SQLID as a single
    /// value.
    /// </summary>
    public override string GetCurrentSchemaSql()
    {
      return "select current sqlid from sysibm.sysdummy1";
    }
  }
}
