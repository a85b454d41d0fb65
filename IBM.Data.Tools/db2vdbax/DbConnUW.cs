/*
 * Builds DB2 catalog query text for tables, views, triggers, indexes, procedures, functions,
 * schemas and tablespaces; it only returns strings and executes nothing. A where clause comes from
 * one of two places: a Filter object, turned into text by getFilterString or
 * getFilterStringNoLanguage, or an exact schema and name pair, turned into text by the
 * three-argument getFilterString. getSQL then wraps that clause into object-list queries and
 * getSQLDetails into column or parameter queries, using groupWhere to parenthesize the clause
 * before fixed AND terms are added. Separate methods return routine source text and the set or
 * read current schema statements.
 */
using System;
using System.Data.Common;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcxml;
namespace IBM.Data.Tools.db2vdbax
{
	public class DbConnUW : DbConn
	{
		/// <summary>
		/// Hands the connection model to DbConn and adds no state of its own.
		/// </summary>
		public DbConnUW(ModelConn conn) : base(conn)
		{
		}
		
		/// <summary>
		/// Returns null for a null Filter, and also when the Filter has no elements and
		/// ExcludeSystemSchemas is off. Otherwise it starts with "where" and joins elements with
		/// the name of filterObj.Mode. For example, NAME startswith emp followed by SCHEMA IN A,"b"
		/// on a table, with Mode printing as AND, gives where ( TABNAME like 'EMP%') AND TABSCHEMA
		/// IN ('A','b').
		/// </summary>
		private string getFilterString(ObjectType objectType, Filter filterObj)
		{
			if (filterObj == null)
				return null;
			
			string aName = null;
			string aSchema = null;
			
			string aWhereClause = null;
			
			string aLanguage = null;
			
			//get column names for query based on object type
			switch (objectType)
			{
				case ObjectType.SP:
					aName = "PROCNAME";
					aSchema = "PROCSCHEMA";
					aLanguage = "LANGUAGE";
					break;
				case ObjectType.UDF:
					// The FF. prefix matches the FF alias that the UDF queries in getSQL give
					// SYSCAT.FUNCTIONS.
					aName = "FF.FUNCNAME";
					aSchema = "FF.FUNCSCHEMA";
					aLanguage = "LANGUAGE";
					break;
				case ObjectType.TRIGGER:
					aName = "TABNAME";
					aSchema = "TABSCHEMA";
					break;
				case ObjectType.INDEX:
					aName = "TABNAME";
					aSchema = "TABSCHEMA";
					break;
				case ObjectType.SCHEMA:
					// Schemas have only a schema column, SCHEMANAME.
					aSchema = "SCHEMANAME";
					break;
				case ObjectType.TABLE:
				case ObjectType.VIEW:
					aName = "TABNAME";
					aSchema = "TABSCHEMA";
					break;
			}
			
			aWhereClause = null;
			// Stays false until the first element has written "where"; every later element is
			// preceded by the filter-level Mode word instead.
			bool isFirstElement = false;
			foreach (FilterElement fe in filterObj.FilterElements)
			{
				if (isFirstElement == false)
				{
					aWhereClause = "where";
					isFirstElement = true;
				}
				else
				{
					aWhereClause += " " +filterObj.Mode.ToString() +" ";
				}
				string aColName = null;
				// The element's FilterType picks one of the column names resolved above for this
				// object type.
				switch (fe.FilterType)
				{
					case FilterType.NAME:
						aColName = aName;
						break;
					case FilterType.SCHEMA:
						aColName = aSchema;
						break;
					case FilterType.LANGUAGE:
						aColName = aLanguage;
						break;
				}
				
				bool firstValue = false;
				string aVal = null;
				
				// Criteria is compared case-insensitively but written as given, so "not in" keeps
				// its lower case in the SQL. Values are joined with commas rather than a Mode
				// word.
				if (string.Compare(fe.Criteria, "IN", true) == 0 || string.Compare(fe.Criteria, "NOT IN", true) == 0)
				{
					aWhereClause = aWhereClause +" " +aColName +" ";
					aWhereClause+= fe.Criteria;
					aWhereClause+= " (";
					firstValue = false;
					foreach(string aValue in fe.Values)
					{
						if (firstValue == false)
						{
							firstValue = true;
						}
						else
						{
							aWhereClause+= ",";
						}
						
						aVal = aValue;
						
						//trim leading and ending double quotes if any (it indicates case sensitive search)
						if (aVal.Length > 0 && aVal[0].Equals('"') && aVal[aVal.Length-1].Equals('"'))
						{
							// A lone double quote also passes the test, because its first and last
							// character are the same; it trims to an empty string.
							aVal = aVal.Substring(1);
							if (aVal != null && aVal.Length > 0)
							{
								aVal = aVal.Substring(0, aVal.Length-1);
							}
						}
						else
						{
							// Unquoted values are upper-cased so they match catalog names stored
							// in upper case; for example, emp becomes EMP. Quoted values keep
							// their case.
							aVal = aVal.ToUpperInvariant();
						}
						
						// An empty value gives '' here and a bare wildcard pattern in the like
						// branches, so its separator never dangles.
						// Doubling single quotes keeps the value inside its SQL string
						// literal. For example, O'BRIEN becomes 'O''BRIEN'.
						aWhereClause = aWhereClause +  "'" +aVal.Replace("'", "''") +"'";
					}
					aWhereClause+= ")";
				}
				else if (string.Compare(fe.Criteria, "contains", true) == 0)
				{
					// Each value becomes col like '%v%', and the values are joined with the
					// element's own Mode, not the filter's, all inside one pair of parentheses.
					// For example, values a and b with Mode OR give ( NAME like '%A%' OR NAME like
					// '%B%').
					firstValue = false;
					aWhereClause+= " (";
					foreach(string aValue in fe.Values)
					{
						if (firstValue == false)
						{
							firstValue = true;
						}
						else
						{
							aWhereClause = aWhereClause +" " +fe.Mode.ToString() +" ";
						}
						aWhereClause = aWhereClause +" " +aColName +" ";
						aWhereClause+= "like ";
						
						aVal = aValue;
						
						//trim leading and ending double quotes if any (it indicates case sensitive search)
						if (aVal.Length > 0 && aVal[0].Equals('"') && aVal[aVal.Length-1].Equals('"'))
						{
							aVal = aVal.Substring(1);
							if (aVal != null && aVal.Length > 0)
							{
								aVal = aVal.Substring(0, aVal.Length-1);
							}
						}
						else
						{
							aVal = aVal.ToUpperInvariant();
						}
						
						aWhereClause = aWhereClause +"'%" +aVal.Replace("'", "''") +"%'";
					}
					aWhereClause+= ")";
				}
				else if (string.Compare(fe.Criteria, "endswith", true) == 0)
				{
					// Ends-with patterns put a wildcard only in front, as in '%v', so any
					// character after v, padding included, makes the match fail.
					aWhereClause+= " (";
					firstValue = false;
					foreach(string aValue in fe.Values)
					{
						if (firstValue == false)
						{
							firstValue = true;
						}
						else
						{
							aWhereClause = aWhereClause +" " +fe.Mode.ToString() +" ";
						}
						
						//special case for schemas, add RTRIM on left since schema charaters are defined as CHAR and may be padded with blanks 
						if (fe.FilterType == FilterType.SCHEMA)
							aWhereClause = aWhereClause +" rtrim(" +aColName +") ";
						else
							aWhereClause = aWhereClause +" " +aColName +" ";
						
						aWhereClause+= "like ";
						
						aVal = aValue;
						
						//trim leading and ending double quotes if any (it indicates case sensitive search)
						if (aVal.Length > 0 && aVal[0].Equals('"') && aVal[aVal.Length-1].Equals('"'))
						{
							aVal = aVal.Substring(1);
							if (aVal != null && aVal.Length > 0)
							{
								aVal = aVal.Substring(0, aVal.Length-1);
							}
						}
						else
						{
							aVal = aVal.ToUpperInvariant();
						}
						
						// For example, schema value adm gives rtrim(TABSCHEMA) like '%ADM', so a
						// padded 'ADM   ' still matches.
						aWhereClause = aWhereClause +"'%" +aVal.Replace("'", "''") +"'";
					}
					aWhereClause+= ")";
				}
				else if (string.Compare(fe.Criteria, "startswith", true) == 0)
				{
					// Starts-with patterns end in %, which already absorbs trailing padding, so no
					// rtrim is added here.
					aWhereClause+= " (";
					firstValue = false;
					foreach(string aValue in fe.Values)
					{
						if (firstValue == false)
						{
							firstValue = true;
						}
						else
						{
							aWhereClause = aWhereClause +" " +fe.Mode.ToString() +" ";
						}
						aWhereClause = aWhereClause +" " +aColName +" ";
						aWhereClause+= "like ";
						
						aVal = aValue;
						
						//trim leading and ending double quotes if any (it indicates case sensitive search)
						if (aVal.Length > 0 && aVal[0].Equals('"') && aVal[aVal.Length-1].Equals('"'))
						{
							aVal = aVal.Substring(1);
							if (aVal != null && aVal.Length > 0)
							{
								aVal = aVal.Substring(0, aVal.Length-1);
							}
						}
						else
						{
							aVal = aVal.ToUpperInvariant();
						}
						
						aWhereClause = aWhereClause +"'" +aVal.Replace("'", "''") +"%'";
					}
					aWhereClause+= ")";
				}
			}
			
			// add exclude system schema stuff
			if (filterObj.ExcludeSystemSchemas)
			{
				// With no elements, the clause is null at this point, so a fresh "where" starts
				// it.
				if (filterObj.FilterElements.Count == 0)
				{
					aWhereClause = "where";
				}
				else
				{
					aWhereClause = groupWhere(aWhereClause) +" AND ";
				}
				
				aWhereClause+= " (";
				// All three exclusions test the object type's schema column, dropping SYS-prefixed
				// schemas plus SQLJ and XUDF.
				aWhereClause = aWhereClause +" " +aSchema +" ";
				aWhereClause+= "not like ";
				aWhereClause+= "'SYS%'";
				aWhereClause+= ")";
				
				aWhereClause = aWhereClause +" AND ";
				aWhereClause+= " (";
				aWhereClause = aWhereClause +" " +aSchema +" ";
				aWhereClause+= "NOT IN ";
				aWhereClause+= "'SQLJ'";
				aWhereClause+= ")";
				
				aWhereClause = aWhereClause +" AND ";
				aWhereClause+= " (";
				aWhereClause = aWhereClause +" " +aSchema +" ";
				aWhereClause+= "NOT IN ";
				aWhereClause+= "'XUDF'";
				aWhereClause+= ")";
			}
			
			return aWhereClause;
		}
		
		/// <summary>
		/// Gives the same text as getFilterString, except that LANGUAGE elements are skipped
		/// entirely. They add neither a condition nor a joining Mode word.
		/// </summary>
		private string getFilterStringNoLanguage(ObjectType objectType, Filter filterObj)
		{
			if (filterObj == null)
				return null;
			
			string aName = null;
			string aSchema = null;
			
			string aWhereClause = null;
			
			string aLanguage = null;
			
			//get column names for query based on object type
			switch (objectType)
			{
				case ObjectType.SP:
					aName = "PROCNAME";
					aSchema = "PROCSCHEMA";
					aLanguage = "LANGUAGE";
					break;
				case ObjectType.UDF:
					aName = "FF.FUNCNAME";
					aSchema = "FF.FUNCSCHEMA";
					aLanguage = "LANGUAGE";
					break;
				case ObjectType.TRIGGER:
					aName = "TABNAME";
					aSchema = "TABSCHEMA";
					break;
				case ObjectType.INDEX:
					aName = "TABNAME";
					aSchema = "TABSCHEMA";
					break;
				case ObjectType.SCHEMA:
					aSchema = "SCHEMANAME";
					break;
				case ObjectType.TABLE:
				case ObjectType.VIEW:
					aName = "TABNAME";
					aSchema = "TABSCHEMA";
					break;
			}
			
			aWhereClause = null;
			bool isFirstElement = false;
			foreach (FilterElement fe in filterObj.FilterElements)
			{
				// isFirstElement is set only by elements that are kept, so the first non-language
				// element is the one that writes "where".
				if (fe.FilterType != FilterType.LANGUAGE)
				{
					if (isFirstElement == false)
					{
						aWhereClause = "where";
						isFirstElement = true;
					}
					else
					{
						aWhereClause += " " +filterObj.Mode.ToString() +" ";
					}
					string aColName = null;
					switch (fe.FilterType)
					{
						case FilterType.NAME:
							aColName = aName;
							break;
						case FilterType.SCHEMA:
							aColName = aSchema;
							break;
						case FilterType.LANGUAGE:
							aColName = aLanguage;
							break;
					}
					
					bool firstValue = false;
					string aVal = null;
					
					if (string.Compare(fe.Criteria, "IN", true) == 0 || string.Compare(fe.Criteria, "NOT IN", true) == 0)
					{
						aWhereClause = aWhereClause +" " +aColName +" ";
						aWhereClause+= fe.Criteria;
						aWhereClause+= " (";
						firstValue = false;
						
						foreach(string aValue in fe.Values)
						{
							if (firstValue == false)
							{
								firstValue = true;
							}
							else
							{
								aWhereClause+= ",";
							}
							
							aVal = aValue;

							//trim leading and ending double quotes if any (it indicates case sensitive search)
							if (aVal.Length > 0 && aVal[0].Equals('"') && aVal[aVal.Length-1].Equals('"'))
							{
								aVal = aVal.Substring(1);
								if (aVal != null && aVal.Length > 0)
								{
									aVal = aVal.Substring(0, aVal.Length-1);
								}
							}
							else
							{
								aVal = aVal.ToUpperInvariant();
							}
							
							aWhereClause = aWhereClause +  "'" +aVal.Replace("'", "''") +"'";
						}
						aWhereClause+= ")";
					}
					else if (string.Compare(fe.Criteria, "contains", true) == 0)
					{
						firstValue = false;
						
						aWhereClause+= " (";
						foreach(string aValue in fe.Values)
						{
							if (firstValue == false)
							{
								firstValue = true;
							}
							else
							{
								aWhereClause = aWhereClause +" " +fe.Mode.ToString() +" ";
							}
							
							aWhereClause = aWhereClause +" " +aColName +" ";
							aWhereClause+= "like ";
							
							aVal = aValue;
					
							//trim leading and ending double quotes if any (it indicates case sensitive search)
							if (aVal.Length > 0 && aVal[0].Equals('"') && aVal[aVal.Length-1].Equals('"'))
							{
								aVal = aVal.Substring(1);
								if (aVal != null && aVal.Length > 0)
								{
									aVal = aVal.Substring(0, aVal.Length-1);
								}
							}
							else
							{
								aVal = aVal.ToUpperInvariant();
							}
							
							aWhereClause = aWhereClause +"'%" +aVal.Replace("'", "''") +"%'";
						}
						aWhereClause+= ")";
					}
					else if (string.Compare(fe.Criteria, "endswith", true) == 0)
					{
						aWhereClause+= " (";
						firstValue = false;
						foreach(string aValue in fe.Values)
						{
							if (firstValue == false)
							{
								firstValue = true;
							}
							else
							{
								aWhereClause = aWhereClause +" " +fe.Mode.ToString() +" ";
							}
							
							//special case for schemas, add RTRIM on left since schema charaters are defined as CHAR and may be padded with blanks 
							if (fe.FilterType == FilterType.SCHEMA)
								aWhereClause = aWhereClause +" rtrim(" +aColName +") ";
							else
								aWhereClause = aWhereClause +" " +aColName +" ";
							
							aWhereClause+= "like ";
							
							aVal = aValue;
					
							//trim leading and ending double quotes if any (it indicates case sensitive search)
							if (aVal.Length > 0 && aVal[0].Equals('"') && aVal[aVal.Length-1].Equals('"'))
							{
								aVal = aVal.Substring(1);
								if (aVal != null && aVal.Length > 0)
								{
									aVal = aVal.Substring(0, aVal.Length-1);
								}
							}
							else
							{
								aVal = aVal.ToUpperInvariant();
							}
							
							aWhereClause = aWhereClause +"'%" +aVal.Replace("'", "''") +"'";
						}
						aWhereClause+= ")";
					}
					else if (string.Compare(fe.Criteria, "startswith", true) == 0)
					{
						aWhereClause+= " (";
						firstValue = false;
						foreach(string aValue in fe.Values)
						{
							if (firstValue == false)
							{
								firstValue = true;
							}
							else
							{
								aWhereClause = aWhereClause +" " +fe.Mode.ToString() +" ";
							}
							aWhereClause = aWhereClause +" " +aColName +" ";
							aWhereClause+= "like ";
							
							aVal = aValue;
					
							//trim leading and ending double quotes if any (it indicates case sensitive search)
							if (aVal.Length > 0 && aVal[0].Equals('"') && aVal[aVal.Length-1].Equals('"'))
							{
								aVal = aVal.Substring(1);
								if (aVal != null && aVal.Length > 0)
								{
									aVal = aVal.Substring(0, aVal.Length-1);
								}
							}
							else
							{
								aVal = aVal.ToUpperInvariant();
							}
							
							aWhereClause = aWhereClause +"'" +aVal.Replace("'", "''") +"%'";
						}
						aWhereClause+= ")";
					}
				}
			}
			
			// add exclude system schema stuff
			if (filterObj.ExcludeSystemSchemas)
			{
				// The null check covers a filter whose elements are all LANGUAGE: Count is above
				// zero but no clause was written. Without the check, groupWhere would call IndexOf
				// on null.
				if (filterObj.FilterElements.Count == 0 || aWhereClause == null)
				{
					aWhereClause = "where";
				}
				else
				{
					aWhereClause = groupWhere(aWhereClause) +" AND ";
				}
				
				aWhereClause+= " (";
				aWhereClause = aWhereClause +" " +aSchema +" ";
				aWhereClause+= "not like ";
				aWhereClause+= "'SYS%'";
				aWhereClause+= ")";
				
				aWhereClause = aWhereClause +" AND ";
				aWhereClause+= " (";
				aWhereClause = aWhereClause +" " +aSchema +" ";
				aWhereClause+= "NOT IN ";
				aWhereClause+= "'SQLJ'";
				aWhereClause+= ")";
				
				aWhereClause = aWhereClause +" AND ";
				aWhereClause+= " (";
				aWhereClause = aWhereClause +" " +aSchema +" ";
				aWhereClause+= "NOT IN ";
				aWhereClause+= "'XUDF'";
				aWhereClause+= ")";
			}
			
			return aWhereClause;
		}

		/// <summary>
		/// Escapes quotes in both names in place, then builds an exact-match where clause for
		/// getSQL.
		/// </summary>
		public override string getObjectsSQL(ObjectType objectType, string owner, string uniqueName)
		{
			// Quote any '
			DbUtil.getSingleQuotedNameForObject(ref owner);
			DbUtil.getSingleQuotedNameForObject(ref uniqueName);

			//cook up the where clause for the schema/name combination
			string aWhere = getFilterString(objectType,owner, uniqueName);
			if (aWhere == null)
				return null;
			
			return getSQL(objectType, aWhere);
		}
		
		/// <summary>
		/// A null Filter yields a null clause, which getSQL treats as no filter for every type it
		/// handles.
		/// </summary>
		public override string getObjectsSQL(ObjectType objectType, Filter filterObj)
		{
			string aWhere = getFilterString(objectType, filterObj);
			return getSQL(objectType, aWhere);
		}

		/// <summary>
		/// Per object type, getSQL either wraps the filter with groupWhere and ANDs fixed
		/// conditions after it, or appends the filter unchanged. Types not listed return null.
		/// </summary>
		private string getSQL(ObjectType objectType, string aFilter)
		{
			//cook up the where clause for the schema/name combination
			string aWhere = null;
			string aSQL = null;
			string aBaseSQL;

			switch (objectType)
			{
					
				case ObjectType.TABLE:
					// A null or empty filter gets its own WHERE with only the TYPE restriction.
					// Otherwise the grouped filter is ANDed with it, so where A OR B becomes where
					// ( A OR B) AND TYPE IN (...).
					if (aFilter == null || aFilter == "")
					{
						aWhere = " WHERE TYPE IN ('T', 'H', 'S', 'U', 'N') ";
					}
					else
					{
						aWhere = groupWhere(aFilter) +" AND TYPE IN ('T', 'H', 'S', 'U', 'N') ";
					}
					
					aSQL = "SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, COLCOUNT, REMARKS FROM SYSCAT.TABLES " +aWhere +" ORDER BY TABNAME, TABSCHEMA";
					break;
				case ObjectType.VIEW:
					// The VIEWS-to-TABLES join is expressed in the WHERE clause, so it must be
					// present in both branches below or the query would return a cross product.
					aSQL = "SELECT TABSCHEMA, TABNAME, VIEWCHECK, QUALIFIER, CAST(TEXT AS LONG VARCHAR) AS TEXT, COLCOUNT, REMARKS FROM SYSCAT.VIEWS, SYSCAT.TABLES ";
					
					if (aFilter == null || aFilter == "")
					{
						aSQL+= " WHERE VIEWSCHEMA = TABSCHEMA AND VIEWNAME = TABNAME AND TYPE = 'V' ";
					}
					else
					{
						aSQL = aSQL +groupWhere(aFilter) +" AND VIEWSCHEMA = TABSCHEMA AND VIEWNAME = TABNAME AND TYPE = 'V' ";
					}

					aSQL+= " ORDER BY TABNAME, TABSCHEMA";
					break;
				case ObjectType.TRIGGER:
					aBaseSQL = "SELECT TRIGSCHEMA, TRIGNAME, DEFINER, TABSCHEMA, TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS FROM SYSCAT.TRIGGERS ";

					// The filter is appended unchanged, and null becomes empty, so the base query
					// then returns every trigger.
					if (aFilter == null)
						aFilter = "";

					aSQL = 	aBaseSQL+ aFilter;	
					break;
				case ObjectType.INDEX:
					aBaseSQL = "SELECT INDSCHEMA, INDNAME,TABSCHEMA, TABNAME,COLNAMES, UNIQUERULE, INDEXTYPE, IENAME, REMARKS FROM SYSCAT.INDEXES ";					
					// Same as triggers: the filter is appended as is, and an empty one lists every
					// index.
					if (aFilter == null)
						aFilter = "";
					
					aSQL = 	aBaseSQL + aFilter;	
					break;
				case ObjectType.UDF:
					// The PARAM common table counts parameter rows per specific name. The LEFT
					// OUTER JOIN keeps functions that have no parameter rows, whose PARM_COUNT is
					// then null.
					string aExtraWhere = " METHOD='N' AND ORIGIN<>'S' ";
					if (aFilter == null || aFilter.Length == 0)
						aFilter = " WHERE " + aExtraWhere;
					else
						aFilter = groupWhere(aFilter) + " AND " + aExtraWhere;
					
					aSQL = "WITH PARAM (PCOUNT, SP) AS (SELECT COUNT(*), FF.SPECIFICNAME FROM SYSCAT.FUNCPARMS PP, SYSCAT.FUNCTIONS FF WHERE PP.SPECIFICNAME = FF.SPECIFICNAME GROUP BY FF.SPECIFICNAME) SELECT FF.FUNCSCHEMA, FF.FUNCNAME, FF.SPECIFICNAME, DEFINER, ORIGIN, TYPE, PCOUNT AS PARM_COUNT, FENCED, NULLCALL, CONTAINS_SQL, LANGUAGE, CLASS, JAR_ID, REMARKS, PARM_STYLE, RESULT_COLS FROM SYSCAT.FUNCTIONS FF LEFT OUTER JOIN PARAM ON (FF.SPECIFICNAME = SP) " + aFilter + " ORDER BY FF.FUNCNAME, FF.FUNCSCHEMA";

					break;
				case ObjectType.SP:
					
					if (aFilter == null)
						aFilter = "";

					// platformName comes from DbConn. Both branches select from a derived table
					// TEMP, so filter column names such as PROCNAME apply unqualified. PACKAGENAME
					// is BNAME from a dependency row with BTYPE 'K' when one exists, and null
					// otherwise.
					if (this.platformName == DbPlatformName.OS390)
					{
						aSQL = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, PACKAGENAME FROM (SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, BNAME AS PACKAGENAME FROM SYSIBM.SYSPROCEDURES PP LEFT OUTER JOIN SYSIBM.SYSDEPENDENCIES PD ON (PD.DSCHEMA = PP.PROCSCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K')) AS TEMP " + aFilter + " ORDER BY PROCNAME, PROCSCHEMA";
					}
					else
					{
						aSQL = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, PACKAGENAME FROM (SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE,CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, BNAME AS PACKAGENAME FROM SYSCAT.PROCEDURES PP LEFT OUTER JOIN SYSIBM.SYSDEPENDENCIES PD ON (PD.DSCHEMA = PP.PROCSCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K') ) AS TEMP " + aFilter + " ORDER BY PROCNAME, PROCSCHEMA ";
					}
					break;
					
				case ObjectType.SCHEMA:
							
					// The filter goes straight before ORDER BY, and a null filter concatenates as
					// empty text. FOR FETCH ONLY WITH UR makes the read read-only at
					// uncommitted-read isolation.
					aSQL = "SELECT schemaName, owner, definer, create_time, remarks FROM SYSCAT.Schemata  " +aFilter +"ORDER BY schemaName  FOR FETCH ONLY WITH UR";
					break;
					
				case ObjectType.TABLESPACE:
					// aFilter is ignored here, so all tablespaces are always listed, each with its
					// bufferpool name.
					aSQL = "SELECT DISTINCT t.TBSpace, t.TbSpaceType, t.Datatype,t.Extentsize,  t.PreFetchSize, t.Overhead, t.TransferRate,t.NGName, t.BufferpoolId, b.bpName,  t.Remarks, t.TBSpaceId , t.PAGESIZE from SYSCAT.tablespaces as t, SYSCAT.bufferpools as b  where t.Bufferpoolid = b.Bufferpoolid  ORDER BY TBSpace  FOR FETCH ONLY WITH UR";
					break;
			}
			return aSQL;
		}
		
		/// <summary>
		/// Wraps the conditions of a "where ..." clause in parentheses so further terms can be ANDed.
		/// </summary>
		private static string groupWhere(string aFilter)
		{
			// Takes the text after the first "where", so input must contain a lowercase "where"
			// like the one the builders above write. For example, where A OR B gives where ( A OR
			// B).
			int aPos = aFilter.IndexOf("where") + "where".Length;
			return "where (" +aFilter.Substring(aPos) +")";
		}
		
		/// <summary>
		/// Builds "where &lt;schemacol&gt;='&lt;schema&gt;' AND &lt;uniquecol&gt;='&lt;name&gt;'"
		/// for an exact lookup. The callers must already have escaped quotes in both names. For
		/// Schema, aUniqueCol is null, so only the schema condition is emitted.
		/// </summary>
		private string getFilterString(ObjectType objectType, string schemaName, string uniqueName)
		{
			// For SP and UDF, uniqueName is matched against SPECIFICNAME, so it must be the
			// specific name. For TRIGGER and INDEX it is matched against TABNAME, so the pair
			// selects by owning table. For example, TABLE with HR and EMP gives where
			// TABSCHEMA='HR' AND TABNAME='EMP'.
			string aWhere = "where";
			string aUniqueCol = null;
			string aSchemaCol = null;
			
			switch (objectType)
			{
				case ObjectType.TABLE:
				case ObjectType.VIEW:
					aSchemaCol = "TABSCHEMA";
					aUniqueCol = "TABNAME";
					break;
					
				case ObjectType.SP:
					aUniqueCol = "SPECIFICNAME";
					aSchemaCol = "PROCSCHEMA";
					break;
					
				case ObjectType.UDF:
					aUniqueCol = "SPECIFICNAME";
					aSchemaCol = "FUNCSCHEMA";
					break;
					
				case ObjectType.TRIGGER:
					aUniqueCol = "TABNAME";
					aSchemaCol = "TABSCHEMA";
					break;
					
				case ObjectType.INDEX:
					aUniqueCol = "TABNAME";
					aSchemaCol = "TABSCHEMA";
					break;
					
				case ObjectType.SCHEMA:
					aSchemaCol = "SCHEMANAME";
					break;
			}
			
			aWhere = aWhere +" " +aSchemaCol +"='" +schemaName +"'";
			if (aUniqueCol != null)
				aWhere = aWhere +" AND " +aUniqueCol +"='" +uniqueName +"'";
			
			return aWhere;
		}
		
		public override string getObjectDetailsSQL(ObjectType objectType, Filter filterObj)
		{
			string aFilter = null;
			
			// Procedure and function details query the parameter catalog tables, and those queries
			// select no LANGUAGE column, so language elements are dropped for them.
			if (objectType == ObjectType.SP || objectType ==  ObjectType.UDF)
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
		/// Follows the same exact-match path as the two-name getObjectsSQL, but feeds
		/// getSQLDetails, which returns columns or parameters instead of the objects themselves.
		/// </summary>
		public override string getObjectDetailsSQL(ObjectType objectType, string schemaName, string uniqueName)
		{
			// Quote any '
			DbUtil.getSingleQuotedNameForObject(ref schemaName);
			DbUtil.getSingleQuotedNameForObject(ref uniqueName);

			//cook up the where clause for the schema/name combination
			string aWhere = getFilterString(objectType,schemaName, uniqueName);
			if (aWhere == null)
				return null;
			
			return getSQLDetails(objectType, aWhere);
		}
		
		private string getSQLDetails(ObjectType objectType, string aFilter)
		{
			string aSQL = null;
			
			// Null becomes empty so that an unfiltered request lists every column or parameter.
			// Types without a case below return null.
			if (aFilter == null)
				aFilter = "";
			
			switch (objectType)
			{
					
				case ObjectType.TABLE:
				{
					
					// The inner join keeps only columns of the listed table types. The left join
					// adds SOURCETYPE when SYSCAT.DATATYPES has a matching row, and null
					// otherwise. TEMP lets filter column names apply unqualified, and COLNO keeps
					// the column order.
					aSQL = "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, LENGTH, UDSCHEMA, SOURCETYPE, SCALE, CODEPAGE, NULLS, KEYSEQ, IDENTITY, REMARKS FROM " +
						" (SELECT C.TABSCHEMA, C.TABNAME, C.COLNO, C.COLNAME, C.TYPESCHEMA, C.TYPENAME, C.LENGTH, " +
						" C.TYPESCHEMA AS UDSCHEMA, DD.SOURCENAME AS SOURCETYPE, C.SCALE, C.CODEPAGE, C.NULLS, C.KEYSEQ, C.IDENTITY, C.REMARKS " +
						" FROM SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON " +
						" (C.TABSCHEMA = T.TABSCHEMA AND " +
						"   C.TABNAME = T.TABNAME AND " +
						"   T.TYPE IN ('T', 'H', 'S', 'U', 'N')) " +
						"LEFT OUTER JOIN SYSCAT.DATATYPES DD ON " +
						" (C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME)) AS TEMP " + aFilter +  " ORDER BY TABSCHEMA, TABNAME, COLNO";
					
					break;
				}
					
				case ObjectType.VIEW:
				{
					// Same shape as the table query, but it keeps view types 'V' and 'W' and
					// selects no KEYSEQ or IDENTITY.
					aSQL = "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, LENGTH, UDSCHEMA, SOURCETYPE, SCALE, CODEPAGE, NULLS, REMARKS FROM " +
						" (SELECT C.TABSCHEMA, C.TABNAME, C.COLNO, C.COLNAME, C.TYPESCHEMA, C.TYPENAME, C.LENGTH, " +
						" C.TYPESCHEMA AS UDSCHEMA, DD.SOURCENAME AS SOURCETYPE, C.SCALE, C.CODEPAGE, C.NULLS, C.REMARKS " +
						" FROM SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON " +
						" (C.TABSCHEMA = T.TABSCHEMA AND " +
						"   C.TABNAME = T.TABNAME AND " +
						"   T.TYPE IN ('V', 'W')) " +
						"LEFT OUTER JOIN SYSCAT.DATATYPES DD ON " +
						" (C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME)) AS TEMP " + aFilter + " ORDER BY TABSCHEMA, TABNAME, COLNO";
					break;
				}
					
				case ObjectType.SP:
				{
					// The filter applies directly to PROCPARMS. Ordering by SPECIFICNAME and then
					// ORDINAL groups each routine's parameters together in declared order, keeping
					// overloads with the same name apart.
					aSQL = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, PP.TYPENAME, PP.TYPESCHEMA AS UDSCHEMA, SOURCENAME AS SOURCETYPE, PP.NULLS, PP.LENGTH, PP.SCALE, PARM_MODE, AS_LOCATOR, PP.CODEPAGE, DBCS_CODEPAGE FROM SYSCAT.PROCPARMS PP LEFT OUTER JOIN SYSCAT.DATATYPES DD ON (DD.TYPESCHEMA = PP.TYPESCHEMA AND DD.TYPENAME = PP.TYPENAME) " + aFilter + " ORDER BY SPECIFICNAME, ORDINAL ASC";
					break;
				}
					
				case ObjectType.UDF:
				{
					// Here FF aliases SYSCAT.FUNCPARMS, so the FF.FUNCNAME and FF.FUNCSCHEMA
					// columns from the filter resolve against the parameter table.
					aSQL = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, PARMNAME, FF.TYPENAME, FF.TYPESCHEMA AS UDSCHEMA, SOURCENAME AS SOURCETYPE, ROWTYPE, FF.LENGTH, FF.SCALE, AS_LOCATOR, FF.CODEPAGE FROM SYSCAT.FUNCPARMS FF LEFT OUTER JOIN SYSCAT.DATATYPES DD ON (DD.TYPESCHEMA = FF.TYPESCHEMA AND DD.TYPENAME = FF.TYPENAME) " + aFilter + " ORDER BY SPECIFICNAME, ORDINAL ASC";
					break;
				}
			}
			
			return aSQL;
		}
		
		/// <summary>
		/// Procedures and functions share one query on syscat.routines, keyed by specific name and
		/// schema after quote escaping. Other types return null.
		/// </summary>
		public override string getRoutineSourceSQL(ObjectType objectType, string owner, string uniqueName)
		{
			string aSQL = null;
			
			// Quote any '
			DbUtil.getSingleQuotedNameForObject(ref owner);
			DbUtil.getSingleQuotedNameForObject(ref uniqueName);

			switch (objectType)
			{
					
				case ObjectType.SP:
				{
					aSQL = "select text from syscat.routines where specificname = '" +uniqueName +"' and routineschema = '" +owner +"'";
					break;
				}
					
				case ObjectType.UDF:
				{
					aSQL = "select text from syscat.routines where specificname = '" +uniqueName +"' and routineschema = '" +owner +"'";
					break;
				}
					
			}
			
			return aSQL;
			
		}

		public override string getSetCurrentSchemaSQL(string defaultCurrentSchema)
		{
			string setCmd = null;
			// Returns null when StringUtil.bIsStringValid rejects the name. Otherwise the name is
			// appended unquoted and used exactly as written.
			if (StringUtil.bIsStringValid(defaultCurrentSchema))
			{
				setCmd = "set current schema " + defaultCurrentSchema;
			}
			return setCmd;
		}
		
		public override string getGetCurrentSchemaSQL()
		{
			// Returns a one-row result holding the session's current schema.
			return "values current schema";
		}
	}
}
