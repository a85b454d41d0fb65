using System;
using System.Data.Common;

using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vdbax
{
	/// <summary>
	/// Summary description for DbConn390.
	/// </summary>
	public class DbConn390:DbConn
	{
		/// <summary>
		/// Catalog query builder for the mainframe platform: every query reads the SYSIBM catalog
		/// tables, and the filter clauses built here are appended after a derived table whose
		/// column aliases match the names chosen in the filter builders. The base class receives
		/// the model connection unchanged.
		/// </summary>
		public DbConn390(ModelConn conn):base(conn)
		{
		}
        #region utility
        /// <summary>
        /// Create a filter string for backend object specified
        /// </summary>
        /// <param name="objectType">object type -- table, view, etc.</param>
        /// <param name="filterObj">filter</param>
        /// <returns></returns>
        private String getFilterString(ObjectType objectType, Filter filterObj)
        {
            // A null filter yields null, and getSQL and getSQLDetails treat null the same as no
            // filter.
            if (filterObj == null)
            {
                return null;
            }

            string nameCol = null;
            string ownerCol = null;
            string languageCol = null;

            // These column names must match the aliases exposed by the derived tables in getSQL
            // and getSQLDetails. Index filters on the owning table's name and creator, and Schema
            // has no name column, so an Identifier element for a schema gets a null column.
            switch (objectType)
            {
                case ObjectType.TABLE:
                case ObjectType.VIEW:
                    nameCol = "TABNAME";
                    ownerCol = "TABSCHEMA";
                    break;
                case ObjectType.SP:
                    nameCol = "PROCNAME";
                    ownerCol = "PROCSCHEMA";
                    languageCol = "LANGUAGE";
                    break;
                case ObjectType.UDF:
                    nameCol = "FUNCNAME";
                    ownerCol = "FUNCSCHEMA";
                    languageCol = "LANGUAGE";
                    break;
                case ObjectType.TRIGGER:
                    nameCol = "TABNAME";
                    ownerCol = "TABSCHEMA";
                    break;
                case ObjectType.INDEX:
                    nameCol = "TBNAME";
                    ownerCol = "TBCREATOR";
                    break;
                case ObjectType.SCHEMA:
                    ownerCol = "SCHEMANAME";
                    break;
            }

            String aFilter = null;
            bool first = false;

            foreach (FilterElement element in filterObj.FilterElements)
            {
                if (!first)
                {
                    first = true;
                    aFilter = "where";
                }
                else
                {
                    // Elements are joined with the enum name of filterObj.Mode, which is spliced
                    // as the SQL keyword, so its member names must be valid SQL connectives.
                    aFilter += " " + filterObj.Mode.ToString() + " ";
                }

                string specificColumn = null;
                switch (element.FilterType)
                {
                    case FilterType.NAME:
                        specificColumn = nameCol;
                        break;
                    case FilterType.SCHEMA:
                        specificColumn = ownerCol;
                        break;
                    case FilterType.LANGUAGE:
                        specificColumn = languageCol;
                        break;
                }

                bool first2 = false;
                string val;

                switch (element.Criteria)
                {
                    case "IN":
                    case "NOT IN":
                        // IN and NOT IN put all values in one list separated by commas. Criteria
                        // are compared case-sensitively, so these must be upper case, while the
                        // LIKE criteria must be lower case.
                        aFilter += " " + specificColumn + " ";
                        aFilter += element.Criteria;
                        aFilter += " (";
                        first2 = false;
                        foreach (string strVal in element.Values)
                        {
                            if (!first2)
                            {
                                first2 = true;
                            }
                            else
                            {
                                aFilter += ",";
                            }

                            // A value wrapped in double quotes keeps its case with the quotes
                            // removed, so "\"Ab\"" gives Ab. Any other value is upper-cased, so ab
                            // gives AB.
                            val = strVal;
                            // does the name start and end with a quote? if so,
                            // remove the quote as we don't need it for 390
                            if (val.Length != 0 && val[0].Equals('"'))
                            {
                                if (val[val.Length - 1].Equals('"'))
                                {
                                    val = val.Substring(1);
                                    if (val != null && val.Length != 0)
                                    {
                                        val = val.Substring(0, val.Length - 1);
                                    }
                                }
                                else
                                {
                                    // does not end with quotes
                                    val = val.ToUpperInvariant();
                                }
                            }
                            else
                            {
                                // does not start with quotes
                                val = val.ToUpperInvariant();
                            }

                            // single quotes?
                            // An empty value, such as "\"\"" after stripping, gives ''.
                            // Embedded single quotes are doubled, so O'Neil becomes 'O''NEIL'.
                            aFilter += "'" + val.Replace("'", "''") + "'";
                        } // for each element in the list of values
                        aFilter += ")";

                        break;
                    case "contains":
                        first2 = false;
                        aFilter += " (";
                        foreach (string strVal in element.Values)
                        {
                            if (!first2)
                            {
                                first2 = true;
                            }
                            else
                            {
                                // Values inside a LIKE element are joined by the element's own
                                // Mode, not the filter's Mode.
                                aFilter += " " + element.Mode.ToString() + " ";
                            }

                            aFilter += " " + specificColumn + " ";
                            aFilter += "like ";

                            val = strVal;
                            // does the name start and end with a quote? if so,
                            // remove the quote as we don't need it for 390
                            if (val.Length != 0 && val[0].Equals('"'))
                            {
                                if (val[val.Length - 1].Equals('"'))
                                {
                                    val = val.Substring(1);
                                    if (val != null && val.Length != 0)
                                    {
                                        val = val.Substring(0, val.Length - 1);
                                    }
                                }
                                else
                                {
                                    // does not end with quotes
                                    val = val.ToUpperInvariant();
                                }
                            }
                            else
                            {
                                // does not start with quotes
                                val = val.ToUpperInvariant();
                            }

                            // single quotes?
                            // For contains, the value ab produces " ( TABNAME like '%AB%')".
                            aFilter += "'%" + val.Replace("'", "''") + "%'";
                        } // for each element in the list of values
                        aFilter += ")";
                        break;
                    case "endswith":
                        aFilter += " (";
                        first2 = false;
                        foreach (string strVal in element.Values)
                        {
                            if (!first2)
                            {
                                first2 = true;
                            }
                            else
                            {
                                aFilter += " " + element.Mode.ToString() + " ";
                            }

                            aFilter += " " + specificColumn + " ";
                            aFilter += "like ";

                            val = strVal;
                            // does the name start and end with a quote? if so,
                            // remove the quote as we don't need it for 390
                            if (val.Length != 0 && val[0].Equals('"'))
                            {
                                if (val[val.Length - 1].Equals('"'))
                                {
                                    val = val.Substring(1);
                                    if (val != null && val.Length != 0)
                                    {
                                        val = val.Substring(0, val.Length - 1);
                                    }
                                }
                                else
                                {
                                    // does not end with quotes
                                    val = val.ToUpperInvariant();
                                }
                            }
                            else
                            {
                                // does not start with quotes
                                val = val.ToUpperInvariant();
                            }

                            // single quotes?
                            // For endswith, only a leading wildcard is added, so ab matches
                            // names ending in AB.
                            aFilter += "'%" + val.Replace("'", "''") + "'";
                        } // for each element in the list of values
                        aFilter += ")";
                        break;
                    case "startswith":
                        aFilter += " (";
                        first2 = false;
                        foreach (string strVal in element.Values)
                        {
                            if (!first2)
                            {
                                first2 = true;
                            }
                            else
                            {
                                aFilter += " " + element.Mode.ToString() + " ";
                            }

                            aFilter += " " + specificColumn + " ";
                            aFilter += "like ";

                            val = strVal;
                            // does the name start and end with a quote? if so,
                            // remove the quote as we don't need it for 390
                            if (val.Length != 0 && val[0].Equals('"'))
                            {
                                if (val[val.Length - 1].Equals('"'))
                                {
                                    val = val.Substring(1);
                                    if (val != null && val.Length != 0)
                                    {
                                        val = val.Substring(0, val.Length - 1);
                                    }
                                }
                                else
                                {
                                    // does not end with quotes
                                    val = val.ToUpperInvariant();
                                }
                            }
                            else
                            {
                                // does not start with quotes
                                val = val.ToUpperInvariant();
                            }

                            // single quotes?
                            // For startswith, only a trailing wildcard is added, so ab matches
                            // names beginning with AB.
                            aFilter += "'" + val.Replace("'", "''") + "%'";
                        } // for each element in the list of values
                        aFilter += ")";
                        break;
                }
            } // for each filter element

            // if we are to exclude the System schema, take care of it here
            if (filterObj.ExcludeSystemSchemas)
            {
                // With no elements, aFilter is still null, so the clause must start with "where"
                // instead of a connective.
                if (filterObj.FilterElements.Count == 0)
                {
                    aFilter = "where";
                }
                else
                {
                    aFilter = "where (" + aFilter.Substring(5) + ") AND ";
                }
                // isolate the and/or by a set of parenthesis
                aFilter += " (";
                aFilter += " " + ownerCol + " ";
                aFilter += "not like ";
                aFilter += "'SYS%'";
                aFilter += ")";
            }

            return aFilter;
        }
        /// <summary>
        /// Create a filter string for backend object specified
        /// </summary>
        /// <param name="objectType">object type -- table, view, etc.</param>
        /// <param name="filterObj">filter</param>
        /// <returns></returns>
        private String getFilterStringNoLanguage(ObjectType objectType, Filter filterObj)
        {
            if (filterObj == null)
            {
                return null;
            }

            string nameCol = null;
            string ownerCol = null;
            string languageCol = null;

            switch (objectType)
            {
                case ObjectType.TABLE:
                case ObjectType.VIEW:
                    nameCol = "TABNAME";
                    ownerCol = "TABSCHEMA";
                    break;
                case ObjectType.SP:
                    nameCol = "PROCNAME";
                    ownerCol = "PROCSCHEMA";
                    languageCol = "LANGUAGE";
                    break;
                case ObjectType.UDF:
                    nameCol = "FUNCNAME";
                    ownerCol = "FUNCSCHEMA";
                    languageCol = "LANGUAGE";
                    break;
                case ObjectType.TRIGGER:
                    nameCol = "TABNAME";
                    ownerCol = "TABSCHEMA";
                    break;
                case ObjectType.INDEX:
                    nameCol = "TBNAME";
                    ownerCol = "TBCREATOR";
                    break;
                case ObjectType.SCHEMA:
                    ownerCol = "SCHEMANAME";
                    break;
            }

            String aFilter = null;
            bool first = false;

            foreach (FilterElement element in filterObj.FilterElements)
            {
                // only include the element if it does not constrain by language
                if (element.FilterType != FilterType.LANGUAGE)
                {
                    if (!first)
                    {
                        first = true;
                        aFilter = "where";
                    }
                    else
                    {
                        aFilter += " " + filterObj.Mode.ToString() + " ";
                    }

                    string specificColumn = null;
                    switch (element.FilterType)
                    {
                        case FilterType.NAME:
                            specificColumn = nameCol;
                            break;
                        case FilterType.SCHEMA:
                            specificColumn = ownerCol;
                            break;
                        case FilterType.LANGUAGE:
                            specificColumn = languageCol;
                            break;
                    }

                    bool first2 = false;
                    string val;

                    switch (element.Criteria)
                    {
                        case "IN":
                        case "NOT IN":
                            aFilter += " " + specificColumn + " ";
                            aFilter += element.Criteria;
                            aFilter += " (";
                            first2 = false;
                            foreach (string strVal in element.Values)
                            {
                                if (!first2)
                                {
                                    first2 = true;
                                }
                                else
                                {
                                    aFilter += ",";
                                }

                                val = strVal;
                                // does the name start and end with a quote? if so,
                                // remove the quote as we don't need it for 390
                                if (val.Length != 0 && val[0].Equals('"'))
                                {
                                    if (val[val.Length - 1].Equals('"'))
                                    {
                                        val = val.Substring(1);
                                        if (val != null && val.Length != 0)
                                        {
                                            val = val.Substring(0, val.Length - 1);
                                        }
                                    }
                                    else
                                    {
                                        // does not end with quotes
                                        val = val.ToUpperInvariant();
                                    }
                                }
                                else
                                {
                                    // does not start with quotes
                                    val = val.ToUpperInvariant();
                                }

                                // single quotes?
                                aFilter += "'" + val.Replace("'", "''") + "'";
                            } // for each element in the list of values
                            aFilter += ")";

                            break;
                        case "contains":
                            first2 = false;
                            aFilter += " (";
                            foreach (string strVal in element.Values)
                            {
                                if (!first2)
                                {
                                    first2 = true;
                                }
                                else
                                {
                                    aFilter += " " + element.Mode.ToString() + " ";
                                }

                                aFilter += " " + specificColumn + " ";
                                aFilter += "like ";

                                val = strVal;
                                // does the name start and end with a quote? if so,
                                // remove the quote as we don't need it for 390
                                if (val.Length != 0 && val[0].Equals('"'))
                                {
                                    if (val[val.Length - 1].Equals('"'))
                                    {
                                        val = val.Substring(1);
                                        if (val != null && val.Length != 0)
                                        {
                                            val = val.Substring(0, val.Length - 1);
                                        }
                                    }
                                    else
                                    {
                                        // does not end with quotes
                                        val = val.ToUpperInvariant();
                                    }
                                }
                                else
                                {
                                    // does not start with quotes
                                    val = val.ToUpperInvariant();
                                }

                                // single quotes?
                                aFilter += "'%" + val.Replace("'", "''") + "%'";
                            } // for each element in the list of values
                            aFilter += ")";
                            break;
                        case "endswith":
                            aFilter += " (";
                            first2 = false;
                            foreach (string strVal in element.Values)
                            {
                                if (!first2)
                                {
                                    first2 = true;
                                }
                                else
                                {
                                    aFilter += " " + element.Mode.ToString() + " ";
                                }

                                aFilter += " " + specificColumn + " ";
                                aFilter += "like ";

                                val = strVal;
                                // does the name start and end with a quote? if so,
                                // remove the quote as we don't need it for 390
                                if (val.Length != 0 && val[0].Equals('"'))
                                {
                                    if (val[val.Length - 1].Equals('"'))
                                    {
                                        val = val.Substring(1);
                                        if (val != null && val.Length != 0)
                                        {
                                            val = val.Substring(0, val.Length - 1);
                                        }
                                    }
                                    else
                                    {
                                        // does not end with quotes
                                        val = val.ToUpperInvariant();
                                    }
                                }
                                else
                                {
                                    // does not start with quotes
                                    val = val.ToUpperInvariant();
                                }

                                // single quotes?
                                aFilter += "'%" + val.Replace("'", "''") + "'";
                            } // for each element in the list of values
                            aFilter += ")";
                            break;
                        case "startswith":
                            aFilter += " (";
                            first2 = false;
                            foreach (string strVal in element.Values)
                            {
                                if (!first2)
                                {
                                    first2 = true;
                                }
                                else
                                {
                                    aFilter += " " + element.Mode.ToString() + " ";
                                }

                                aFilter += " " + specificColumn + " ";
                                aFilter += "like ";

                                val = strVal;
                                // does the name start and end with a quote? if so,
                                // remove the quote as we don't need it for 390
                                if (val.Length != 0 && val[0].Equals('"'))
                                {
                                    if (val[val.Length - 1].Equals('"'))
                                    {
                                        val = val.Substring(1);
                                        if (val != null && val.Length != 0)
                                        {
                                            val = val.Substring(0, val.Length - 1);
                                        }
                                    }
                                    else
                                    {
                                        // does not end with quotes
                                        val = val.ToUpperInvariant();
                                    }
                                }
                                else
                                {
                                    // does not start with quotes
                                    val = val.ToUpperInvariant();
                                }

                                // single quotes?
                                aFilter += "'" + val.Replace("'", "''") + "%'";
                            } // for each element in the list of values
                            aFilter += ")";
                            break;
                    }
                } // if (element.FilterType != FilterType.LANGUAGE)
            } // for each filter element

            // if we are to exclude the System schema, take care of it here
            if (filterObj.ExcludeSystemSchemas)
            {
                // Language elements are skipped in the loop above. So when the only element is a
                // Language one, nothing has been written yet and the clause must open with "where"
                // instead of a connective. The same holds when two or more elements are all
                // Language ones.
                if ((filterObj.FilterElements.Count == 0) || !first ||
                    ((filterObj.FilterElements.Count == 1) && 
                     ((FilterElement)filterObj.FilterElements[0]).FilterType == FilterType.LANGUAGE))
                {
                    aFilter = "where";
                }
                else
                {
                    aFilter = "where (" + aFilter.Substring(5) + ") AND ";
                }
                // isolate the and/or by a set of parenthesis
                aFilter += " (";
                aFilter += " " + ownerCol + " ";
                aFilter += "not like ";
                aFilter += "'SYS%'";
                aFilter += ")";
            }

            return aFilter;
        }

        /// <summary>
        /// Get the SQL to retrieve objects in the backend of specific owner with specific name
        /// </summary>
        /// <param name="owner">a specific owner</param>
        /// <param name="name">a specific name</param>
        /// <returns>SQL to retrieve tables, columns info</returns>
        public override String getObjectsSQL(ObjectType objectType, String owner, String uniqueName)
        {
            // Owner and name are passed through the quoting helper by reference before being
            // placed between single quotes by getFilterString.
            DbUtil.getSingleQuotedNameForObject(ref owner);
            DbUtil.getSingleQuotedNameForObject(ref uniqueName);

            String aFilter = getFilterString(objectType, owner, uniqueName);
            if (aFilter == null)
            {
                return null;
            }

            return getSQL(objectType, aFilter);
        }
        /// <summary>
        /// Get the SQL to retrieve objects in the backend of specific owner with specific name
        /// </summary>
        /// <param name="owner">a specific filter</param>
        /// <returns>SQL to retrieve tables, columns info</returns>
        public override String getObjectsSQL(ObjectType objectType, Filter filterObj)
        {
            String aFilter = getFilterString(objectType, filterObj);
            return getSQL(objectType, aFilter);
        }
        /// <summary>
        /// get SQL
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="aFilter"></param>
        /// <returns></returns>
        private string getSQL(ObjectType objectType, string aFilter)
        {
            String aFilter2 = null;
            String sql = null;
            if (aFilter == null)
            {
                aFilter = "";
            }

            switch (objectType)
            {
                case ObjectType.TABLE:
                    // only base table
                    if (aFilter == null || aFilter.Length == 0)
                    {
                        aFilter2 = " WHERE TYPE IN ('T', 'G', 'X', 'N') ";
                    }
                    else
                    {
                        // A non-empty filter already opens with "where", so its conditions are
                        // grouped and the type restriction is joined with AND. For example,
                        // "where ( TABNAME like '%A%')" becomes
                        // "where ( ( TABNAME like '%A%')) AND TYPE IN (...)".
                        aFilter2 = "where (" + aFilter.Substring(5) + ") AND TYPE IN ('T', 'G', 'X', 'N') ";
                    }

                    // The derived table renames CREATOR, NAME and TSNAME to TABSCHEMA, TABNAME and
                    // TBSPACE. Those are the names the filter builders use for tables and views,
                    // so the filter text can refer to them directly.
                    sql = "SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, REMARKS " +
                          "FROM (SELECT CREATOR AS TABSCHEMA, NAME AS TABNAME, TYPE, TSNAME AS TBSPACE, REMARKS FROM SYSIBM.SYSTABLES) AS TEMP ";

                    sql += aFilter2;
                    sql += " ORDER BY TABNAME, TABSCHEMA";
                    break;
                case ObjectType.VIEW:
                    // only views
                    if (aFilter == null || aFilter.Length == 0)
                    {
                        aFilter2 = " WHERE TYPE IN ('V') ";
                    }
                    else
                    {
                        aFilter2 = "where (" + aFilter.Substring(5) + ") AND TYPE IN ('V') ";
                    }

                    sql = "SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, REMARKS " +
                          "FROM (SELECT CREATOR AS TABSCHEMA, NAME AS TABNAME, TYPE, TSNAME AS TBSPACE, REMARKS FROM SYSIBM.SYSTABLES) AS TEMP ";

                    sql += aFilter2;
                    sql += " ORDER BY TABNAME, TABSCHEMA";
                    break;
                case ObjectType.TRIGGER:
                    // need to cast some of the columns so that the resulting data types match what is expected
                    sql = "SELECT TRIGSCHEMA, TRIGNAME, DEFINER, TABSCHEMA, TABNAME, " +
                        "TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS " +
                          "FROM (SELECT SCHEMA AS TRIGSCHEMA, NAME AS TRIGNAME, CREATEDBY AS " +
                        "DEFINER, TBOWNER AS TABSCHEMA, TBNAME AS TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS " +
                        "FROM SYSIBM.SYSTRIGGERS) AS TEMP ";

                    sql += aFilter;
                    break;
                case ObjectType.INDEX:
                    // Partitioned indexes (PARTITION > 0) are grouped into one row whose last
                    // column is the number of distinct partitions. Non-partitioned indexes have a
                    // single partition-0 row and return that 0 in the same position, so both
                    // branches of the UNION ALL have matching column lists.
                    sql = "SELECT A.CREATOR, A.NAME, A.TBCREATOR, A.TBNAME, A.UNIQUERULE, A.INDEXTYPE, A.INDEXSPACE, " +
                          "A.CLUSTERING,A.ERASERULE, A.CLOSERULE, A.COLCOUNT, A.DBID, A.DBNAME, A.BPOOL, A.PGSIZE, " +
                          "A.DSETPASS, A.PIECESIZE, A.COPY,COUNT(DISTINCT B.PARTITION) " +
                          "FROM SYSIBM.SYSINDEXES A, SYSIBM.SYSINDEXPART B WHERE B.PARTITION>0 AND " +
                          "(A.NAME=B.IXNAME AND A.CREATOR=B.IXCREATOR) " +
                          "GROUP BY A.CREATOR, A.NAME, A.TBCREATOR, A.TBNAME, A.UNIQUERULE," +
                          "A.INDEXTYPE, A.INDEXSPACE, A.CLUSTERING, A.ERASERULE, A.CLOSERULE, " +
                          "A.COLCOUNT, A.DBID, A.DBNAME, A.BPOOL, A.PGSIZE, A.DSETPASS, A.PIECESIZE, " +
                          "A.COPY " +
                          "UNION ALL " +
                          "SELECT A.CREATOR, A.NAME, A.TBCREATOR, A.TBNAME, A.UNIQUERULE, A.INDEXTYPE, " +
                          "A.INDEXSPACE, A.CLUSTERING, A.ERASERULE, A.CLOSERULE, A.COLCOUNT, A.DBID, " +
                          "A.DBNAME, A.BPOOL, A.PGSIZE, A.DSETPASS, A.PIECESIZE, A.COPY, B.PARTITION " +
                          "FROM SYSIBM.SYSINDEXES A, SYSIBM.SYSINDEXPART B WHERE B.PARTITION=0 AND " +
                          "(A.NAME=B.IXNAME AND A.CREATOR=B.IXCREATOR) ";
                    string tmpfilter;
                    string tmpfilter2;
                    tmpfilter = aFilter;
                    tmpfilter2 = null;
                    // The index query already has its own WHERE, so a user filter that opens with
                    // "where" cannot be appended as is. The five letters are cut off and the rest is
                    // grouped after "and", e.g. "where TBNAME IN ('A')" becomes "and ( TBNAME IN
                    // ('A'))". The filter is placed before the GROUP BY of the first branch and
                    // appended after the second SELECT of the UNION ALL, so it applies to both.
                    if (tmpfilter.StartsWith("where") || tmpfilter.StartsWith("WHERE"))
                    {
                        tmpfilter = tmpfilter.Remove(0, 5);
                        // rebuild the filter string using an 'and' keyword
                        tmpfilter2 = "and (" + tmpfilter + ")";
                        sql = sql.Replace("GROUP BY", tmpfilter2 + " GROUP BY");
                        sql += tmpfilter2;
                    }
                    else
                    {
                        sql += aFilter;
                    }
                    break;
                case ObjectType.UDF:
                    // need to cast some of the columns so that the resulting data types match what is expected
                    if (platformName == DbPlatformName.OS390)
                    {
                        // 390DBAM_BEGIN
                        sql = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, " +
                                  "FENCED, CONTAINS_SQL, LANGUAGE, NULLCALL, CASE PARM_STYLE WHEN 'D' THEN 'DB2SQL' WHEN 'G' " +
                                  "THEN 'DB2GENRL' WHEN 'N' THEN 'DB2GENRL' END, RESULT_COLS, REMARKS, WLM_ENVIRONMENT, COLLID " +
                                  "FROM (SELECT SCHEMA AS FUNCSCHEMA, NAME AS FUNCNAME, SPECIFICNAME, CREATEDBY AS " +
                                  "DEFINER, ORIGIN, FUNCTION_TYPE AS TYPE, PARM_COUNT + RESULT_COLS AS PARM_COUNT, " +
                                  "FENCED, SQL_DATA_ACCESS AS CONTAINS_SQL, LANGUAGE, NULL_CALL AS NULLCALL, " +
                                  "CAST (PARAMETER_STYLE AS CHAR(8)) AS PARM_STYLE, RESULT_COLS, REMARKS, " +
                                  "WLM_ENVIRONMENT, COLLID " +
                                  "FROM SYSIBM.SYSROUTINES " +
                                  "WHERE ROUTINETYPE = 'F') AS TEMP ";
                        // 390DBAM_END
                    }
                    else
                    {
                        sql = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, " +
                            "FENCED, CONTAINS_SQL, LANGUAGE, CLASS, JAR_SCHEMA, JAR_ID, NULLCALL, " +
                            "CASE PARM_STYLE WHEN 'D' THEN 'DB2SQL' WHEN 'G' " +
                            "THEN 'DB2GENRL' WHEN 'N' THEN 'DB2GENRL' END, RESULT_COLS, REMARKS, COLLID, WLM_ENVIRONMENT, " +
                            "BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, " +
                            "BIND_OPTS, JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS " +
                            "FROM (SELECT FF.SCHEMA AS FUNCSCHEMA, FF.NAME AS FUNCNAME, SPECIFICNAME, CREATEDBY AS " +
                            "DEFINER, ORIGIN, FUNCTION_TYPE AS TYPE, PARM_COUNT + RESULT_COLS AS PARM_COUNT, " +
                            "FENCED, SQL_DATA_ACCESS AS CONTAINS_SQL, LANGUAGE, CLASS, FF.JARSCHEMA AS JAR_SCHEMA, FF.JAR_ID, " +
                            "NULL_CALL AS NULLCALL, " +
                            "CAST (PARAMETER_STYLE AS CHAR(8)) AS PARM_STYLE, RESULT_COLS, REMARKS, COLLID, WLM_ENVIRONMENT, " +
                            "OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, " +
                            "LINK_OPTS, OPTS.BIND_OPTS, JJ.BUILDSCHEMA AS JBUILDSCHEMA, JJ.BUILDNAME AS JBUILDNAME, " +
                            "JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS " +
                            "FROM SYSIBM.SYSROUTINES FF LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS " +
                            "ON (FF.SCHEMA = OPTS.SCHEMA AND " +
                            "NAME = ROUTINENAME) LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ " +
                            "ON (FF.JARSCHEMA = JJ.JARSCHEMA AND FF.JAR_ID = JJ.JAR_ID) " +
                            "WHERE ROUTINETYPE = 'F') AS TEMP ";
                    }

                    sql += aFilter;
                    sql += " ORDER BY FUNCNAME, FUNCSCHEMA";
                    break;
                case ObjectType.SP:
                    // need to cast some of the columns so that the resulting data types match what is expected
                    // 390DBAM_BEGIN
                    if (platformName == DbPlatformName.OS390)
                    {
                        // The procedure's option columns come from SYSPSMOPTS through a LEFT OUTER
                        // JOIN, so procedures without options still appear.
                        sql = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, " +
                            "PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, COLLID, WLM_ENVIRONMENT, " +
                            "BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, " +
                            "BIND_OPTS " +
                            "FROM (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, SPECIFICNAME, PP.CREATEDBY AS " +
                            "DEFINER, PARM_COUNT, DETERMINISTIC, FENCED, LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, " +
                            "PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, " +
                            "REMARKS, PP.COLLID AS COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, " +
                            "COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS " +
                            "FROM SYSIBM.SYSROUTINES PP LEFT OUTER JOIN SYSIBM.SYSPSMOPTS OPTS ON ( PP.SCHEMA = OPTS.SCHEMA AND " +
                            "PP.NAME = OPTS.PROCEDURENAME) WHERE ROUTINETYPE = 'P') AS TEMP ";
                    }
                    else
                    {
                        sql = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, " +
                            "CLASS, JAR_SCHEMA, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, COLLID, " +
                            "WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, " +
                            "BIND_OPTS, JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS " +
                            "FROM (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, SPECIFICNAME, PP.CREATEDBY AS " +
                            "DEFINER, PARM_COUNT, DETERMINISTIC, FENCED, LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, CLASS, " +
                            "PP.JARSCHEMA AS JAR_SCHEMA, PP.JAR_ID, PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, " +
                            "PROGRAM_TYPE, RESULT_SETS, REMARKS, PP.COLLID AS COLLID, WLM_ENVIRONMENT, " +
                            "OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, " +
                            "LINK_OPTS, OPTS.BIND_OPTS, JJ.BUILDSCHEMA AS JBUILDSCHEMA, JJ.BUILDNAME AS JBUILDNAME, " +
                            "JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS " +
                            "FROM SYSIBM.SYSROUTINES PP LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS ON " +
                            "(PP.SCHEMA = OPTS.SCHEMA AND " +
                            "PP.NAME = ROUTINENAME) LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ ON " +
                            "(PP.JARSCHEMA = JJ.JARSCHEMA AND PP.JAR_ID = JJ.JAR_ID) " +
                            "WHERE ROUTINETYPE = 'P') AS TEMP ";
                    }
                    // 390DBAM_END

                    sql += aFilter;
                    sql += " ORDER BY PROCNAME, PROCSCHEMA";
                    break;
                case ObjectType.SCHEMA:
                    // 390DBAM_BEGIN
                    sql = "select GRANTOR, GRANTEE, SCHEMANAME, AUTHHOWGOT, Grantor, CREATEINAUTH, ALTERINAUTH, DROPINAUTH, GRANTEDTS, " +
                          "IBMREQD from SYSIBM.SYSSCHEMAAUTH";
                    // 390DBAM_END
                    break;
                case ObjectType.TABLESPACE:
                    // 390DBAM_BEGIN
                    sql = "select NAME as TBSpace, CREATOR, DBNAME, DBID, OBID, PSID, BPOOL, PARTITIONS, LOCKRULE, PGSIZE, ERASERULE, STATUS, IMPLICIT, " +
                          "NTABLES, NACTIVE, CLOSERULE from SYSIBM.SYSTABLESPACE";
                    // 390DBAM_END
                    break;
            }

            return sql;
        }
        /// <summary>
        /// Create a filter string for backend object specified
        /// </summary>
        /// <param name="objectType">object type -- table, view, etc.</param>
        /// <param name="owner">object owner</param>
        /// <param name="uniqueName">unique name of the object</param>
        /// <returns></returns>
        private String getFilterString(ObjectType objectType, String owner, String uniqueName)
        {
            // This always returns a clause beginning with "where" and comparing both the schema
            // column and the name column by equality.
            String aFilter = "where";

            String aName = null;
            String aSchema = null;

            switch (objectType)
            {
                case ObjectType.TABLE:
                case ObjectType.VIEW:
                    aSchema = "TABSCHEMA";
                    aName = "TABNAME";
                    break;
                case ObjectType.SP:
                    aName = "PROCNAME";
                    aSchema = "PROCSCHEMA";
                    break;
                case ObjectType.UDF:
                    // Functions are matched on SPECIFICNAME rather than the function name here, so
                    // the uniqueName passed in must be the specific name for UDFs.
                    aName = "SPECIFICNAME"; // SPECIFICNAME is unique ID for functions on OS/390,
                    // need to use specificname for oS/390 bug
                    aSchema = "FUNCSCHEMA";
                    break;
                case ObjectType.TRIGGER:
                    aName = "TABNAME";
                    aSchema = "TABSCHEMA";
                    break;
                case ObjectType.INDEX:
                    aName = "TBNAME";
                    aSchema = "TBCREATOR";
                    break;
                case ObjectType.SCHEMA:
                    aSchema = "SCHEMANAME";
                    break;
            }

            // For Schema, aName stays null, so the second comparison is written with an empty
            // column name.
            aFilter += " " + aSchema + "='" + owner + "'";
            aFilter += " AND " + aName + "='" + uniqueName + "'";

            return aFilter;
        }
        /// <summary>
        /// Get the SQL to retrieve object details in the backend of specific filter
        /// </summary>
        /// <returns>SQL to retrieve tables, columns info</returns>
        public override String getObjectDetailsSQL(ObjectType objectType, Filter filterObj)
        {
            string aFilter = null;
            // want to avoid filtering by language for native SQLPL procedures or functions
            if (objectType == ObjectType.SP || objectType == ObjectType.UDF)
            {
                aFilter = getFilterStringNoLanguage(objectType, filterObj);
            }
            else
            {
                aFilter = getFilterString(objectType, filterObj);
            }

            return getSQLDetails(objectType, aFilter);
        }
        /// <summary>
        /// Get the SQL to retrieve object details in the backend of a specific owner and specific name
        /// </summary>
        /// <param name="owner">a specific owner</param>
        /// <param name="name">a specific name</param>
        /// <returns>SQL to retrieve tables, columns info</returns>
        public override String getObjectDetailsSQL(ObjectType objectType, String owner, String uniqueName)
        {
            // Owner and name are passed through the quoting helper by reference before they are
            // spliced into literals.
            DbUtil.getSingleQuotedNameForObject(ref owner);
            DbUtil.getSingleQuotedNameForObject(ref uniqueName);

            String aFilter = getFilterString(objectType, owner, uniqueName);
            if (aFilter == null)
            {
                return null;
            }

            return getSQLDetails(objectType, aFilter);
        }
        /// <summary>
        /// get SQL for object details query
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="aFilter"></param>
        /// <returns></returns>
        private string getSQLDetails(ObjectType objectType, string aFilter)
        {
            String sql = null;
            if (aFilter == null)
            {
                aFilter = "";
            }

            switch (objectType)
            {
                case ObjectType.TABLE:
                    sql = "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, UDSCHEMA, " +
                          "LENGTH,SCALE, SOURCETYPEID, DATATYPEID, NULLS, REMARKS " +
                          "FROM (SELECT C.TBCREATOR AS TABSCHEMA, C.TBNAME AS TABNAME, COLNO-1 as COLNO, " +
                          "C.NAME AS COLNAME, TYPESCHEMA, TYPENAME, TYPESCHEMA AS UDSCHEMA, " +
                          "C.LENGTH AS LENGTH, C.SCALE AS SCALE, SOURCETYPEID, DATATYPEID, " +
                          "C.NULLS AS NULLS, C.KEYSEQ, C.REMARKS AS REMARKS " +
                          "FROM SYSIBM.SYSCOLUMNS C " +
                          " JOIN SYSIBM.SYSTABLES T " +
                          "ON (C.TBCREATOR = T.CREATOR AND C.TBNAME = T.NAME AND T.TYPE IN ('G', 'T', 'X'))) AS TEMP ";

                    sql += aFilter;
                    sql += " ORDER BY TABSCHEMA, TABNAME, COLNO FOR FETCH ONLY";
                    break;
                case ObjectType.VIEW:
                    sql = "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, UDSCHEMA, " +
                          "LENGTH,SCALE, SOURCETYPEID, DATATYPEID, NULLS, REMARKS " +
                          "FROM (SELECT C.TBCREATOR AS TABSCHEMA, C.TBNAME AS TABNAME, COLNO-1 as COLNO, " +
                          "C.NAME AS COLNAME, TYPESCHEMA, TYPENAME, TYPESCHEMA AS UDSCHEMA, " +
                          "C.LENGTH AS LENGTH, C.SCALE AS SCALE, SOURCETYPEID, DATATYPEID, " +
                          "C.NULLS AS NULLS, C.KEYSEQ, C.REMARKS AS REMARKS " +
                          "FROM SYSIBM.SYSCOLUMNS C " +
                          " JOIN SYSIBM.SYSTABLES T " +
                          "ON (C.TBCREATOR = T.CREATOR AND C.TBNAME = T.NAME AND T.TYPE IN ('V'))) AS TEMP ";

                    sql += aFilter;
                    sql += " ORDER BY TABSCHEMA, TABNAME, COLNO FOR FETCH ONLY";
                    break;
                case ObjectType.SP:
                    // 390DBAM_BEGIN
                    sql = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, " +
                          "DATATYPEID, SOURCETYPEID, LENGTH, SCALE, PARM_MODE, AS_LOCATOR, ENCODING_SCHEME, ROWTYPE " +
                          "FROM (SELECT PARMS.SCHEMA AS PROCSCHEMA, " +
                          "PARMS.NAME AS PROCNAME, PARMS.SPECIFICNAME AS SPECIFICNAME, " +
                          "PARMNAME, TYPENAME, TYPESCHEMA AS UDSCHEMA, " +
                          "DATATYPEID, SOURCETYPEID, LENGTH, SCALE, " +
                          "CASE ROWTYPE WHEN 'P' THEN 'IN' WHEN 'O' THEN 'OUT' ELSE 'INOUT' END AS PARM_MODE, " +
                          "ROUT.COLLID AS COLLID, LOCATOR AS AS_LOCATOR, " +
                          "ENCODING_SCHEME, ROWTYPE, ORDINAL " +
                          "FROM SYSIBM.SYSPARMS PARMS, SYSIBM.SYSROUTINES ROUT " +
                          "WHERE ROUT.ROUTINETYPE = 'P' " +
                          "AND ROUT.SPECIFICNAME = PARMS.SPECIFICNAME " +
                          "AND ROUT.SCHEMA = PARMS.SCHEMA ) AS TEMP ";
                    sql += aFilter;
                    // Ordering by specific name and then ordinal keeps each routine's parameters
                    // together and in declaration order, even when several overloads share a name.
                    sql += " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC ";
                    break;
                case ObjectType.UDF:
                    sql = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, " +
                          "DATATYPEID, SOURCETYPEID, ROWTYPE, LENGTH, SCALE, AS_LOCATOR, ENCODING_SCHEME " +
                          "FROM (SELECT SCHEMA AS FUNCSCHEMA, NAME AS FUNCNAME, SPECIFICNAME, " +
                          "PARMNAME, TYPENAME, TYPESCHEMA AS UDSCHEMA, DATATYPEID, " +
                          "SOURCETYPEID, ROWTYPE, LENGTH, SCALE, LOCATOR AS AS_LOCATOR, " +
                          "ENCODING_SCHEME, ORDINAL " +
                          "FROM SYSIBM.SYSPARMS " +
                          "WHERE ROUTINETYPE = 'F') AS TEMP ";
                    sql += aFilter;
                    // Ordering by specific name and then ordinal keeps each function's parameters
                    // together and in declaration order.
                    sql += " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC";
                    // 390DBAM_END
                    break;
            }

            return sql;
        }
        /// <summary>
        /// Get an sql for getting the source of the user-defined functions, procedures, and triggers for a specific owner and unique name
        /// </summary>
        /// <param name="objectType">the object type</param>
        /// <param name="owner">the schema</param>
        /// <param name="uniqueName">specific name</param>
        /// <returns></returns>
        public override string getRoutineSourceSQL(ObjectType objectType, string owner, string uniqueName)
        {
            String sql = null;

            // Both values are spliced directly into the literals below, so they go through the
            // quoting helper first.
            DbUtil.getSingleQuotedNameForObject(ref owner);
            DbUtil.getSingleQuotedNameForObject(ref uniqueName);

            switch (objectType)
            {
                case ObjectType.SP:
                case ObjectType.UDF:
                    if (platformName == DbPlatformName.OS390)
                    {
                        // 390DBAM_BEGIN
                        sql = "SELECT PROCCREATESTMT  as CREATESTMT " +
                            "FROM SYSIBM.SYSPSM  WHERE PROCEDURENAME = '" + uniqueName + "' and SCHEMA = '" + owner + "'";
                        // 390DBAM_END
                    }
                    else
                    {
                        // The source is stored in several rows. SEQNO > 0 with ORDER BY SEQNO
                        // returns the pieces in sequence order.
                        sql = "select CREATESTMT from SYSIBM.SYSROUTINES_SRC where ROUTINENAME = '" + uniqueName + "' and SCHEMA = '" +
                            owner + "' and SEQNO > 0 order by SEQNO";
                    }
                    break;
            }

            return sql;
        }

        public override string getSetCurrentSchemaSQL(string defaultCurrentSchema)
        {
            string sql = null;

            if (StringUtil.bIsStringValid(defaultCurrentSchema))
            {
                // Single quotes in the schema name are doubled so the literal stays intact. When
                // the name is not valid according to StringUtil, null is returned.
                sql = "set current sqlid = '" + defaultCurrentSchema.Replace("'", "''") + "'";
            }

            return sql;
        }

        public override string getGetCurrentSchemaSQL()
        {
            // SYSDUMMY1 holds one row, so this returns exactly one value.
            return "select current sqlid from sysibm.sysdummy1";
        }

        #endregion utility
	}
}
