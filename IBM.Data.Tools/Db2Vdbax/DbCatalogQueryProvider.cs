/*
 * Turns catalog-browse requests into DB2 SQL text over the SYSCAT and SYSIBM catalog views, and
 * returns the strings without running them. Public overrides take either a FilterCollection or a
 * schema and name. Filter requests pass through BuildFilterCondition or
 * BuildRoutineFilterCondition, and name requests pass through BuildNameCondition. Each of these
 * yields a "where" fragment, which BuildObjectQuery or BuildColumnQuery splices into a fixed
 * SELECT chosen by object type. Apart from the arguments, the only state read is the inherited
 * PlatformRelease, which picks the procedure catalog. Routine-source, schema-switch and
 * current-schema statements are built directly, without a fragment.
 */
using System;
using System.Collections;
using IBM.Data.Tools.db2vcxml;
namespace IBM.Data.Tools.Db2Vdbax
{
	/// <summary>
	/// Holds no fields of its own and overrides Db2Session members, so every call builds its string
	/// only from its arguments and inherited connection data.
	/// </summary>
	public class DbCatalogQueryProvider : Db2Session
	{
		/// <summary>
		/// Passes the connection info to Db2Session and sets up nothing else.
		/// </summary>
		public DbCatalogQueryProvider(ConnectionInfo connectionInfo) : base(connectionInfo)
		{
		}

		/// <summary>
		/// Returns a fragment made of "where" and one clause per filter condition, with clauses
		/// joined by the collection's conjunction; returns null when filters is null. For example,
		/// a PROCEDURE filter SCHEMA_NAME startswith abc gives "where ( PROCSCHEMA like 'ABC%')".
		/// With no conditions and no system-schema exclusion the result stays null, which string
		/// concatenation in the callers turns into nothing.
		/// </summary>
		private string BuildFilterCondition(ObjectType objectType, FilterCollection filters)
		{		
			if(filters != null)
			{					
				string nameColumn = null;	
				string schemaColumn = null, languageColumn = null;
				// Maps the object type to the catalog columns that the filter types refer to.
				// FUNCTION columns carry the FF qualifier because the function queries alias their
				// catalog view as FF. Types not listed, such as TABLE_SPACE, leave all three
				// columns null.
				switch(objectType)
				{
					case ObjectType.TABLE:
					case ObjectType.VIEW:				
					case ObjectType.INDEX:
						nameColumn = "TABNAME";
						schemaColumn = "TABSCHEMA";
						break;
					case ObjectType.PROCEDURE:
						nameColumn = "PROCNAME";
						schemaColumn = "PROCSCHEMA";
						languageColumn = "LANGUAGE";
						break;
					case ObjectType.FUNCTION:						
						nameColumn = "FF.FUNCNAME";
						schemaColumn = "FF.FUNCSCHEMA";
						languageColumn = "LANGUAGE";
						break;
					case ObjectType.TRIGGER:
						nameColumn = "TABNAME";
						schemaColumn = "TABSCHEMA";
						break;
					case ObjectType.SCHEMA:
						schemaColumn = "SCHEMANAME";
						break;
				}
				string cmdString = null;
				bool hasCondition = false;
				// Walks the conditions in order. The first one emits "where", and each later one
				// is preceded by the collection-wide conjunction, giving "where (...) AND (...)"
				// when that conjunction is AND.
				IEnumerator x = filters.GetConditions().GetEnumerator();
				while(x.MoveNext())
				{											
					FilterCondition temp = (FilterCondition)x.Current;
					if (hasCondition)
					{
						cmdString += " " + filters.GetConjunction().ToString() + " ";
					}
					else
					{
						cmdString = "where";
						hasCondition = true;
					}
					String columnname = null;
					// The filter type picks which mapped column the condition tests; only
					// PROCEDURE and FUNCTION set a LANGUAGE column for VIEW_LANGUAGE.
					switch(temp.GetFilterType())
					{
						case FilterType.SCHEMA_NAME:
							columnname = schemaColumn;
							break;
						case FilterType.TABLE_NAME:
							columnname = nameColumn;
							break;
						case FilterType.VIEW_LANGUAGE:
							columnname = languageColumn;
							break;
						default:
							columnname = null;
							break;
					}
					// For startswith, each value becomes a LIKE pattern with a trailing %, and the
					// whole group sits inside one pair of parentheses.
					if (String.Compare(temp.GetOperator(),"startswith", true) == 0)
					{
						cmdString += " (";							
						bool andFlag = false;
						string tempString = null;
						foreach(String param in temp.GetValues())
						{							
							// Values inside one condition are joined by that condition's own
							// conjunction, not the collection's. For example, values ab and cd
							// under OR give "( TABNAME like 'AB%' OR  TABNAME like 'CD%')".
							if(andFlag)
							{
								cmdString += " " + temp.GetConjunction().ToString() + " ";
							}
							else
							{
								andFlag = true;
							}
							cmdString += " " + columnname + " ";
							cmdString += "like ";
							tempString = param;
							// A value wrapped in double quotes is used literally, with the quotes
							// removed and its case kept; any other value is upper-cased. So
							// "MyTab" stays MyTab, while mytab becomes MYTAB.
							if (tempString.Length != 0 && tempString[0].Equals('\"') && tempString[tempString.Length-1].Equals('\"'))
							{								
								tempString = tempString.Substring(1);
								if (tempString != null && tempString.Length > 0)
								{
									tempString = tempString.Substring(0,tempString.Length-1);
								}
							}
							else
							{
								tempString = tempString.ToUpper();
							}
							if(tempString.Equals(' '))
							{
								continue;
							}
							if(tempString.Length == 0)
							{
								cmdString += "'%'";
								continue;
							}
							// Single quotes are doubled so the value stays inside the SQL literal;
							// O'NEIL becomes 'O''NEIL%'.
							cmdString += "'"+tempString.Replace("'", "''") +"%'";
						}
						cmdString += ")";
						continue;
					}
					// endswith works like startswith but puts the % in front of the value.
					if (String.Compare(temp.GetOperator(),"endswith", true) == 0)
					{
						cmdString += " (";							
						bool andFlag = false;
						string tempString = null;							
						foreach(string param in temp.GetValues())
						{																
							if(andFlag)
							{
								cmdString += " " + temp.GetConjunction().ToString() + " ";
							}
							else
							{
								andFlag = true;
							}
							// For schema filters the column is wrapped in rtrim, so a stored name
							// ending in blanks still matches a pattern anchored on its last
							// non-blank characters.
							if (temp.GetFilterType() == FilterType.SCHEMA_NAME)
							{
								cmdString += " rtrim(" + columnname + ") ";
							}
							else
							{
								cmdString += " " + columnname + " ";
							}
							cmdString += "like ";
							tempString = param;
							if (tempString.Length != 0 && tempString[0].Equals('\"') && tempString[tempString.Length-1].Equals('\"'))
							{
								tempString = tempString.Substring(1);
								if (tempString != null && tempString.Length > 0)
								{
									tempString = tempString.Substring(0,tempString.Length-1);
								}
							}
							else
							{
								tempString = tempString.ToUpper();
							}
							if(tempString.Equals(' '))
							{
								continue;
							}
							if(tempString.Length == 0)
							{
								cmdString += "'%'";
								continue;
							}
							cmdString += "'%"+tempString.Replace("'", "''")+"'";
						}
						cmdString += ")";
						continue;
					}
					// IN and NOT IN copy the operator text verbatim and turn the values into a
					// comma list of literals with no conjunction. For example, values a and "b"
					// give " TABNAME IN ('A','b')".
					if(String.Compare(temp.GetOperator(),"IN", true) == 0 || String.Compare(temp.GetOperator(),"NOT IN", true) == 0)
					{
						cmdString += " "+ columnname + " ";
						cmdString += temp.GetOperator();
						cmdString += " (";							
						bool andFlag = false;
						string tempString = null;																	
						foreach(string param in temp.GetValues())
						{																	
							if(andFlag)
							{
								cmdString += ",";
							}
							else
							{
								andFlag = true;
							}
							tempString = param;
							/*
							 * Get rid of the double quotes
							 * Double quotes are not valid SQL so we have take them out
							 */
							if (tempString.Length != 0 && tempString[0].Equals('\"') && tempString[tempString.Length-1].Equals('\"'))
							{
								tempString = tempString.Substring(1);
								if (tempString != null && tempString.Length > 0)
								{
									tempString = tempString.Substring(0,tempString.Length-1);
								}
							}
							else
							{
								tempString = tempString.ToUpper();
							}
							if(tempString.Equals(' '))
							{
								continue;
							}
							if(tempString.Length == 0)
							{
								cmdString += "''";
								continue;
							}
							cmdString += "'"+tempString.Replace("'", "''")+ "'";
						}
						cmdString += ")";
						continue;
					}
					// contains puts % on both sides of the value; for example, ab under TABLE
					// gives "(  TABNAME like '%AB%')".
					if(String.Compare(temp.GetOperator(),"contains", true) == 0)
					{								
						bool andFlag = false;									
						cmdString += " (";
						foreach(string param in temp.GetValues())
						{
							if(andFlag)
							{
								cmdString += " " + temp.GetConjunction().ToString() + " ";
							}
							else
							{
								andFlag = true;
							}
							cmdString += " " + columnname + " ";
							cmdString += "like ";
							string tempString = param;
							if (tempString.Length != 0 && tempString[0].Equals('\"') && tempString[tempString.Length-1].Equals('\"'))
							{
								tempString = tempString.Substring(1);
								if (tempString != null && tempString.Length > 0)
								{
									tempString = tempString.Substring(0,tempString.Length-1);
								}
							}
							else
							{
								tempString = tempString.ToUpper();
							}
							if(tempString.Equals(' '))
							{
								continue;
							}
							if(tempString.Length == 0)
							{
								cmdString += "'%'";
								continue;
							}
							cmdString += "'%"+tempString.Replace("'", "''")+"%'";
						}
						cmdString += ")";
						continue;
					}
				}
				// This block groups earlier clauses in parentheses and joins them with AND, or starts
				// a fresh "where" when the collection has no conditions. The three exclusion clauses
				// are joined by AND, so a schema must pass all three.
				if(filters.IsSystemSchemaExcluded())
				{
					if(filters.GetConditions().Count > 0)
					{
						cmdString = GroupCondition(cmdString) + " AND ";
					}
					else
					{
						cmdString = "where";
					}
					// SYS%, SQLJ and XUDF schemas are excluded
					cmdString += " (";
					cmdString += " "+schemaColumn+" ";
					cmdString += "not like ";
					cmdString += "\'SYS%\'";
					cmdString += ")";
					cmdString += " AND ";

					cmdString += " (";
					cmdString += " "+schemaColumn+" ";
					cmdString += "NOT IN ";
					cmdString += "\'SQLJ\'";
					cmdString += ")";
					cmdString += " AND ";

					cmdString += " (";
					cmdString += " "+schemaColumn+" ";
					cmdString += "NOT IN ";
					cmdString += "\'XUDF\'";
					cmdString += ")";
				}
				return cmdString;
			}
			return null;
		}
		
		/// <summary>
		/// Builds the fragment the same way as BuildFilterCondition, except that VIEW_LANGUAGE
		/// conditions are dropped before anything is emitted, so they add neither "where" nor a
		/// conjunction. BuildColumnSql uses this method for FUNCTION and PROCEDURE parameter
		/// queries.
		/// </summary>
		private string BuildRoutineFilterCondition(ObjectType objectType, FilterCollection filters)
		{
			if (filters != null)
			{
				string nameColumn = null;
				string schemaColumn = null, languageColumn = null;
				switch (objectType)
				{
					case ObjectType.TABLE:
					case ObjectType.VIEW:				
					case ObjectType.INDEX:
						nameColumn = "TABNAME";
						schemaColumn = "TABSCHEMA";
						break;
					case ObjectType.PROCEDURE:
						nameColumn = "PROCNAME";
						schemaColumn = "PROCSCHEMA";
						languageColumn = "LANGUAGE";
						break;
					case ObjectType.FUNCTION:
						nameColumn = "FF.FUNCNAME";
						schemaColumn = "FF.FUNCSCHEMA";
						languageColumn = "LANGUAGE";
						break;
					case ObjectType.TRIGGER:
						nameColumn = "TABNAME";
						schemaColumn = "TABSCHEMA";
						break;
					case ObjectType.SCHEMA:
						schemaColumn = "SCHEMANAME";
						break;
				}
				string cmdString = null;
				bool hasCondition = false;
				IEnumerator x = filters.GetConditions().GetEnumerator();
				while (x.MoveNext())
				{
					FilterCondition temp = (FilterCondition)x.Current;
					// Skipping happens before the hasCondition check, so the first non-language
					// condition is the one that starts the "where".
					if (temp.GetFilterType() == FilterType.VIEW_LANGUAGE)
					{
						continue;
					}
					if (hasCondition)
					{
						cmdString += " " + filters.GetConjunction().ToString() + " ";
					}
					else
					{
						cmdString = "where";
						hasCondition = true;
					}
					String columnname = null;
					switch (temp.GetFilterType())
					{
						case FilterType.SCHEMA_NAME:
							columnname = schemaColumn;
							break;
						case FilterType.TABLE_NAME:
							columnname = nameColumn;
							break;
						case FilterType.VIEW_LANGUAGE:
							columnname = languageColumn;
							break;
						default:
							columnname = null;
							break;
					}
					if (String.Compare(temp.GetOperator(), "startswith", true) == 0)
					{
						cmdString += " (";							
						bool andFlag = false;
						string tempString = null;
						foreach (String param in temp.GetValues())
						{							
							if(andFlag)
							{
								cmdString += " " + temp.GetConjunction().ToString() + " ";
							}
							else
							{
								andFlag = true;
							}
							cmdString += " " + columnname + " ";
							cmdString += "like ";
							tempString = param;
							if (tempString.Length != 0 && tempString[0].Equals('\"') && tempString[tempString.Length-1].Equals('\"'))
							{								
								tempString = tempString.Substring(1);
								if (tempString != null && tempString.Length > 0)
								{
									tempString = tempString.Substring(0, tempString.Length - 1);
								}
							}
							else
							{
								tempString = tempString.ToUpper();
							}
							if(tempString.Equals(' '))
							{
								continue;
							}
							if(tempString.Length == 0)
							{
								cmdString += "'%'";
								continue;
							}
							cmdString += "'" + tempString.Replace("'", "''") +"%'";
						}
						cmdString += ")";
						continue;
					}
					if (String.Compare(temp.GetOperator(), "endswith", true) == 0)
					{
						cmdString += " (";							
						bool andFlag = false;
						string tempString = null;							
						foreach (String param in temp.GetValues())
						{																
							if (andFlag)
							{
								cmdString += " " + temp.GetConjunction().ToString() + " ";
							}
							else
							{
								andFlag = true;
							}
							if (temp.GetFilterType() == FilterType.SCHEMA_NAME)
							{
								cmdString += " rtrim(" + columnname + ") ";
							}
							else
							{
								cmdString += " " + columnname + " ";
							}
							cmdString += "like ";
							tempString = param;
							if (tempString.Length != 0 && tempString[0].Equals('\"') && tempString[tempString.Length-1].Equals('\"'))
							{
								tempString = tempString.Substring(1);
								if (tempString != null && tempString.Length > 0)
								{
									tempString = tempString.Substring(0, tempString.Length - 1);
								}
							}
							else
							{
								tempString = tempString.ToUpper();
							}
							if (tempString.Equals(' '))
							{
								continue;
							}
							if (tempString.Length == 0)
							{
								cmdString += "''";
								continue;
							}
							cmdString += "'%" + tempString.Replace("'", "''") + "'";
						}
						cmdString += ")";
						continue;
					}
					if (String.Compare(temp.GetOperator(), "IN", true) == 0 || String.Compare(temp.GetOperator(), "NOT IN", true) == 0)
					{
						cmdString += " " + columnname + " ";
						cmdString += temp.GetOperator();
						cmdString += " (";							
						bool andFlag = false;
						string tempString = null;																	
						foreach (String param in temp.GetValues())
						{																	
							if(andFlag)
							{
								cmdString += ",";
							}
							else
							{
								andFlag = true;
							}
							tempString = param;
							/*
							 * Get rid of the double quotes
							 * Double quotes are not valid SQL so we have take them out
							 */
							if (tempString.Length != 0 && tempString[0].Equals('\"') && tempString[tempString.Length-1].Equals('\"'))
							{
								tempString = tempString.Substring(1);
								if (tempString != null && tempString.Length > 0)
								{
									tempString = tempString.Substring(0, tempString.Length - 1);
								}
							} 
							else
							{
								tempString = tempString.ToUpper();
							}
							if (tempString.Equals(' '))
							{
								continue;
							}
							if (tempString.Length == 0)
							{
								cmdString += "'%'";
								continue;
							}
							cmdString += "'" + tempString.Replace("'", "''") + "'";
						}
						cmdString += ")";
						continue;
					}
					if (String.Compare(temp.GetOperator(), "contains", true) == 0)
					{								
						bool andFlag = false;									
						cmdString += " (";
						foreach (String param in temp.GetValues())
						{
							if(andFlag)
							{
								cmdString += " " + temp.GetConjunction().ToString() + " ";
							}
							else
							{
								andFlag = true;
							}
							cmdString += " " + columnname + " ";
							cmdString += "like ";
							string tempString = param;
							if (tempString.Length != 0 && tempString[0].Equals('\"') && tempString[tempString.Length-1].Equals('\"'))
							{
								tempString = tempString.Substring(1);
								if (tempString != null && tempString.Length > 0)
								{
									tempString = tempString.Substring(0, tempString.Length - 1);
								}
							}
							else
							{
								tempString = tempString.ToUpper();
							}
							if (tempString.Equals(' '))
							{
								continue;
							}
							if (tempString.Length == 0)
							{
								cmdString += "'%'";
								continue;
							}
							cmdString += "'%" + tempString.Replace("'", "''") + "%'";
						}
						cmdString += ")";
						continue;
					}
				}
				// For the routine types that reach here, the exclusion clauses test PROCSCHEMA or
				// FF.FUNCSCHEMA as mapped above.
				if (filters.IsSystemSchemaExcluded())
				{
					if (hasCondition)
					{
						cmdString = GroupCondition(cmdString) + " AND ";
					}
					else
					{
						cmdString = "where";
					}
					// SYS%, SQLJ and XUDF schemas are excluded
					cmdString += " (";
					cmdString += " " + schemaColumn + " ";
					cmdString += "not like ";
					cmdString += "\'SYS%\'";
					cmdString += ")";
					cmdString += " AND ";

					cmdString += " (";
					cmdString += " " + schemaColumn + " ";
					cmdString += "NOT IN ";
					cmdString += "\'SQLJ\'";
					cmdString += ")";
					cmdString += " AND ";

					cmdString += " (";
					cmdString += " " + schemaColumn + " ";
					cmdString += "NOT IN ";
					cmdString += "\'XUDF\'";
					cmdString += ")";
				}
				return cmdString;
			}
			
			return null;
		}
		
		/// <summary>
		/// Passes schema and name through SqlTextHelper.EscapeQuotes before BuildNameCondition
		/// pastes them unchanged between single quotes. It then lists the matching object through
		/// BuildObjectQuery.
		/// </summary>
		public override string BuildObjectSqlByName(ObjectType objectType, string schema, string name)
		{
			SqlTextHelper.EscapeQuotes(ref schema);
			SqlTextHelper.EscapeQuotes(ref name);
			string condition = this.BuildNameCondition(objectType, schema, name);
			if (null == condition)
			{
				return null;
			}
			return this.BuildObjectQuery(objectType, condition);
		}
		
		/// <summary>
		/// Builds the object listing from filters. A null collection gives a null condition, and
		/// BuildObjectQuery then emits each type's unfiltered default query.
		/// </summary>
		public override string BuildObjectSql(ObjectType objectType, FilterCollection filters)
		{
			string condition = this.BuildFilterCondition(objectType, filters);
			return this.BuildObjectQuery(objectType, condition);
		}

		/// <summary>
		/// Splices the condition, a "where" fragment or null, into the fixed SELECT for objectType,
		/// and returns null for types without a case. TABLE, VIEW and FUNCTION need their own
		/// predicates: these are appended with AND when a condition exists and introduced with
		/// WHERE otherwise.
		/// </summary>
		private string BuildObjectQuery(ObjectType objectType, string condition)
		{
			string typeCondition = null;
			string query = null;			
			switch (objectType)
			{
				case ObjectType.SCHEMA:
					// A null condition adds nothing here. FOR FETCH ONLY WITH UR reads the catalog
					// read-only with uncommitted-read isolation.
					query = "SELECT schemaName, owner, definer, create_time, remarks FROM SYSCAT.Schemata  " + condition + "ORDER BY schemaName  FOR FETCH ONLY WITH UR";
					break;
				case ObjectType.TABLE_SPACE:
					// The table-space query ignores the condition entirely and joins each table
					// space to its buffer pool to report bpName.
					query = "SELECT DISTINCT t.TBSpace, t.TbSpaceType, t.Datatype,t.Extentsize,  t.PreFetchSize, t.Overhead, t.TransferRate,t.NGName, t.BufferpoolId, b.bpName,  t.Remarks, t.TBSpaceId , t.PAGESIZE from SYSCAT.tablespaces as t, SYSCAT.bufferpools as b  where t.Bufferpoolid = b.Bufferpoolid  ORDER BY TBSpace  FOR FETCH ONLY WITH UR";
					break;
				case ObjectType.TABLE:
					// TABLE keeps only the type codes T, H, S, U and N. For example, "where (
					// TABNAME like 'EMP%')" becomes "where ( ( TABNAME like 'EMP%')) AND TYPE IN
					// (...)".
					if (condition == null || condition == "")
					{
						typeCondition = " WHERE TYPE IN ('T', 'H', 'S', 'U', 'N') ";
					}
					else
					{
						typeCondition = GroupCondition(condition) + " AND TYPE IN ('T', 'H', 'S', 'U', 'N') ";
					}
					query = "SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, COLCOUNT, REMARKS FROM SYSCAT.TABLES " + typeCondition + " ORDER BY TABNAME, TABSCHEMA";
					break;
				case ObjectType.VIEW:
					// Views come from pairing SYSCAT.VIEWS with SYSCAT.TABLES on schema and name
					// and keeping TYPE 'V' rows. TEXT is cast to LONG VARCHAR.
					query = "SELECT TABSCHEMA, TABNAME, VIEWCHECK, QUALIFIER, CAST(TEXT AS LONG VARCHAR) AS TEXT, COLCOUNT, REMARKS FROM SYSCAT.VIEWS, SYSCAT.TABLES ";
					if (condition == null || condition == "")
					{
						query += " WHERE VIEWSCHEMA = TABSCHEMA AND " +
							"VIEWNAME = TABNAME AND TYPE = 'V' ";
					}
					else
					{
						query += GroupCondition(condition) +
							" AND VIEWSCHEMA = TABSCHEMA AND " +
							"VIEWNAME = TABNAME AND TYPE = 'V' ";
					}
					query += " ORDER BY TABNAME, TABSCHEMA";
					break;
				case ObjectType.PROCEDURE:
					if (condition == null)
					{
						condition = "";
					}
					// PlatformRelease is inherited: DB2V7 reads SYSIBM.SYSPROCEDURES and every
					// other release reads SYSCAT.PROCEDURES. Both wrap the join in derived table
					// TEMP so the filter's unqualified PROCNAME and PROCSCHEMA resolve against its
					// columns. The left join keeps procedures with no BTYPE 'K' dependency, giving
					// them a null PACKAGENAME.
					if (this.PlatformRelease != DbPlatformVersion.DB2V7)
					{
						query = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, PACKAGENAME FROM (SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE,CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, BNAME AS PACKAGENAME FROM SYSCAT.PROCEDURES PP LEFT OUTER JOIN SYSIBM.SYSDEPENDENCIES PD ON (PD.DSCHEMA = PP.PROCSCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K') ) AS TEMP " + condition + " ORDER BY PROCNAME, PROCSCHEMA ";
					}
					else
					{
						query = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, PACKAGENAME FROM (SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, BNAME AS PACKAGENAME FROM SYSIBM.SYSPROCEDURES PP LEFT OUTER JOIN SYSIBM.SYSDEPENDENCIES PD ON (PD.DSCHEMA = PP.PROCSCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K')) AS TEMP " + condition + " ORDER BY PROCNAME, PROCSCHEMA";
					}
					break;
				case ObjectType.FUNCTION:
					// FUNCTION always adds METHOD='N' AND ORIGIN<>'S'. The PARAM common table
					// counts FUNCPARMS rows per specific name and is left-joined, so a function
					// with no parameter rows gets a null PARM_COUNT instead of dropping out.
					string methodCondition = " METHOD='N' AND ORIGIN<>'S' ";
					if (condition == null || condition.Length == 0)
					{
						condition = " WHERE " + methodCondition;
					}
					else
					{
						condition = GroupCondition(condition) + " AND " + methodCondition;
					}
					query = "WITH PARAM (PCOUNT, SP) AS (SELECT COUNT(*), FF.SPECIFICNAME FROM SYSCAT.FUNCPARMS PP, SYSCAT.FUNCTIONS FF WHERE PP.SPECIFICNAME = FF.SPECIFICNAME GROUP BY FF.SPECIFICNAME) SELECT FF.FUNCSCHEMA, FF.FUNCNAME, FF.SPECIFICNAME, DEFINER, ORIGIN, TYPE, PCOUNT AS PARM_COUNT, FENCED, NULLCALL, CONTAINS_SQL, LANGUAGE, CLASS, JAR_ID, REMARKS, PARM_STYLE, RESULT_COLS FROM SYSCAT.FUNCTIONS FF LEFT OUTER JOIN PARAM ON (FF.SPECIFICNAME = SP) " + condition + " ORDER BY FF.FUNCNAME, FF.FUNCSCHEMA";
					break;
				case ObjectType.TRIGGER:
					if (condition == null)
					{
						condition = "";
					}
					// Triggers and indexes take the condition as is, with no type predicate and no
					// ORDER BY, so row order is whatever the database returns.
					query = "SELECT TRIGSCHEMA, TRIGNAME, DEFINER, TABSCHEMA, TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS FROM SYSCAT.TRIGGERS " + condition;
					break;
				case ObjectType.INDEX:
					if (condition == null)
					{
						condition = "";
					}
					query = "SELECT INDSCHEMA, INDNAME,TABSCHEMA, TABNAME,COLNAMES, UNIQUERULE, INDEXTYPE, IENAME, REMARKS FROM SYSCAT.INDEXES " + condition;
					break;
			}
			return query;
		}

		/// <summary>
		/// Always returns "where &lt;schema column&gt;='&lt;schema&gt;' AND &lt;name
		/// column&gt;='&lt;name&gt;'". For example, PROCEDURE with S1 and SQL123 gives "where
		/// PROCSCHEMA='S1' AND SPECIFICNAME='SQL123'". Unlike filter values, these are neither
		/// upper-cased nor stripped of double quotes.
		/// </summary>
		private string BuildNameCondition(ObjectType objectType, string schema, string name)
		{
			string cmdString = "where";
			String colName1 = null;
			String colName2 = null;
			switch (objectType)
			{
				// For TRIGGER and INDEX the name and schema are those of the table, so every
				// trigger or index on that table matches.
				case ObjectType.TRIGGER:
					colName1 = "TABNAME";
					colName2 = "TABSCHEMA";
					break;
				// Routines are matched on SPECIFICNAME, which is unique per routine, so overloads
				// sharing one routine name are told apart.
				case ObjectType.FUNCTION:
					colName1 = "SPECIFICNAME";
					colName2 = "FUNCSCHEMA";
					break;
				case ObjectType.TABLE:
				case ObjectType.VIEW:
					colName2 = "TABSCHEMA";
					colName1 = "TABNAME";
					break;
				case ObjectType.SCHEMA:
					colName2 = "SCHEMANAME";					
					break;
				case ObjectType.INDEX:
					colName1 = "TABNAME";
					colName2 = "TABSCHEMA";
					break;
				case ObjectType.PROCEDURE:
					colName1 = "SPECIFICNAME";
					colName2 = "PROCSCHEMA";
					break;
			}			
			cmdString += " " + colName2 +"='" +schema +"'";
			cmdString += " AND " + colName1 + "='" + name + "'";
			return cmdString;

		}

		/// <summary>
		/// Chooses the filter builder by type. Routines go through BuildRoutineFilterCondition,
		/// which drops language filters, and everything else goes through BuildFilterCondition; the
		/// fragment then feeds BuildColumnQuery.
		/// </summary>
		public override string BuildColumnSql(ObjectType objectType, FilterCollection filters)
		{
			string cmdString = null;
			if (objectType != ObjectType.FUNCTION && objectType != ObjectType.PROCEDURE)
			{
				cmdString = this.BuildFilterCondition(objectType, filters);
			}
			else
			{
				cmdString = BuildRoutineFilterCondition(objectType, filters);
			}
			return this.BuildColumnQuery(objectType, cmdString);
		}

		/// <summary>
		/// Builds the column or parameter listing for one named object, using the same escaping and
		/// name condition as BuildObjectSqlByName, so routines are picked by specific name.
		/// </summary>
		public override string BuildColumnSqlByName(ObjectType objectType, string schema, string name)
		{
			SqlTextHelper.EscapeQuotes(ref schema);
			SqlTextHelper.EscapeQuotes(ref name);
			string cmdString = this.BuildNameCondition(objectType, schema, name);
			if (null == cmdString)
			{
				return null;
			}
			return this.BuildColumnQuery(objectType, cmdString);
		}

		/// <summary>
		/// Returns null for TRIGGER, INDEX and any type without a case. A null condition becomes
		/// empty, which leaves the base query unfiltered.
		/// </summary>
		private string BuildColumnQuery(ObjectType objectType, string condition)
		{
			string query = null;
			if (condition == null)
			{
				condition = "";
			}
			switch (objectType)
			{
				// Both SYSCAT.COLUMNS and SYSCAT.TABLES have TABSCHEMA and TABNAME, so the join is
				// wrapped in derived table TEMP, where each unqualified filter column names
				// exactly one column. The inner join keeps view types 'V' and 'W'. The left join
				// to SYSCAT.DATATYPES supplies SOURCETYPE, which is null when a column's type has
				// no DATATYPES row.
				case ObjectType.VIEW:			
					query= "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, LENGTH, UDSCHEMA, SOURCETYPE, SCALE, CODEPAGE, NULLS, REMARKS" +
							     " FROM  (SELECT C.TABSCHEMA, C.TABNAME, C.COLNO, C.COLNAME, C.TYPESCHEMA, C.TYPENAME, C.LENGTH, " +
                                 " C.TYPESCHEMA AS UDSCHEMA, DD.SOURCENAME AS SOURCETYPE, C.SCALE, C.CODEPAGE, C.NULLS, C.REMARKS " +
                                 " FROM SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON " +
								 " (C.TABSCHEMA = T.TABSCHEMA AND   " +
								 " C.TABNAME = T.TABNAME AND   " +
                                 " T.TYPE IN ('V', 'W')) LEFT OUTER JOIN SYSCAT.DATATYPES DD ON " +
								 " (C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME)) AS TEMP " + condition + " ORDER BY TABSCHEMA, TABNAME, COLNO";
					break;
				// Has the same shape as the view query, limited to the type codes used by the
				// TABLE object listing, and also returns KEYSEQ and IDENTITY.
				case ObjectType.TABLE:
					query= "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, LENGTH, UDSCHEMA, SOURCETYPE, SCALE, CODEPAGE, NULLS, KEYSEQ, IDENTITY, REMARKS FROM " +
								 " (SELECT C.TABSCHEMA, C.TABNAME, C.COLNO, C.COLNAME, C.TYPESCHEMA, C.TYPENAME, C.LENGTH, " +
								 " C.TYPESCHEMA AS UDSCHEMA, DD.SOURCENAME AS SOURCETYPE, C.SCALE, C.CODEPAGE, C.NULLS, C.KEYSEQ, C.IDENTITY, C.REMARKS " +
								 " FROM SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON " +
								 " (C.TABSCHEMA = T.TABSCHEMA AND   " +
								 " C.TABNAME = T.TABNAME AND   " +
								 " T.TYPE IN ('T', 'H', 'S', 'U', 'N')) LEFT OUTER JOIN SYSCAT.DATATYPES DD ON " +
								 " (C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME)) AS TEMP " + condition + " ORDER BY TABSCHEMA, TABNAME, COLNO";
					break;
				case ObjectType.FUNCTION:
					// Function parameters come from SYSCAT.FUNCPARMS aliased FF, which matches the
					// FF-qualified columns the FUNCTION filter emits. Rows are ordered by specific
					// name and then ORDINAL, so each routine's parameters come out in position
					// order.
					query= "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, PARMNAME, FF.TYPENAME, FF.TYPESCHEMA AS UDSCHEMA, SOURCENAME AS SOURCETYPE, ROWTYPE, FF.LENGTH, FF.SCALE, AS_LOCATOR, FF.CODEPAGE FROM SYSCAT.FUNCPARMS FF " +
								"LEFT OUTER JOIN SYSCAT.DATATYPES DD ON (DD.TYPESCHEMA = FF.TYPESCHEMA AND DD.TYPENAME = FF.TYPENAME) " + condition + " ORDER BY SPECIFICNAME, ORDINAL ASC";
					break;
				case ObjectType.PROCEDURE:
					// Procedure parameters come from SYSCAT.PROCPARMS aliased PP, with the same
					// DATATYPES left join and ordering as functions; the filter's unqualified
					// PROCNAME and PROCSCHEMA resolve against PROCPARMS.
					query= "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, PP.TYPENAME, PP.TYPESCHEMA AS UDSCHEMA, SOURCENAME AS SOURCETYPE, PP.NULLS, PP.LENGTH, PP.SCALE, PARM_MODE, AS_LOCATOR, PP.CODEPAGE, DBCS_CODEPAGE FROM SYSCAT.PROCPARMS PP LEFT OUTER JOIN SYSCAT.DATATYPES DD ON (DD.TYPESCHEMA = PP.TYPESCHEMA AND DD.TYPENAME = PP.TYPENAME) " + condition + " ORDER BY SPECIFICNAME, ORDINAL ASC";
					break;
				case ObjectType.TRIGGER:
					break;
				case ObjectType.INDEX:
					break;
			}			
			return query;
		}
		
		/// <summary>
		/// Returns a query for the stored source text of one function or procedure, keyed by
		/// specific name and routine schema after quote escaping; any other type returns null. Both
		/// routine kinds share one query because SYSCAT.ROUTINES holds functions and procedures
		/// alike.
		/// </summary>
		public override string BuildFilteredSql(ObjectType objectType, string schema, string name)
		{
			string cmdString = null;
			SqlTextHelper.EscapeQuotes(ref schema);
			SqlTextHelper.EscapeQuotes(ref name);			
			switch(objectType)
			{			
				case ObjectType.FUNCTION:
					cmdString = "select text from syscat.routines where specificname = '" +
						name + "' and routineschema = '" + schema + "'";
					break;
				case ObjectType.PROCEDURE:
					cmdString = "select text from syscat.routines where specificname = '" +
						name + "' and routineschema = '" + schema + "'";
					break;
				default:
					break;
			}
			return cmdString;
		}
		
		/// <summary>
		/// Builds SET CURRENT SCHEMA with the schema as a delimited identifier; a null or empty
		/// schema returns null, meaning no statement.
		/// </summary>
		public override string BuildSql(string schema)
		{
			string cmdString = null;			
			if (StringHelper.IsNotNullOrEmpty(schema))
				cmdString = "set current schema " + ToDelimitedIdentifier(schema);
			return cmdString;
		}

		/// <summary>
		/// A value longer than one character and wrapped in double quotes counts as already
		/// delimited: the outer quotes are removed, doubled inner quotes are collapsed, and case is
		/// kept. Any other value is upper-cased. The result is then re-quoted with inner quotes
		/// doubled, so myschema becomes "MYSCHEMA". The length check keeps a lone quote character
		/// from being stripped to nothing; it is treated as unquoted and comes out as four quote
		/// characters.
		/// </summary>
		private static string ToDelimitedIdentifier(string identifier)
		{
			string value = identifier;
			if (value.Length > 1 && value[0] == '\"' && value[value.Length - 1] == '\"')
			{
				value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
			}
			else
			{
				value = value.ToUpper();
			}
			return "\"" + value.Replace("\"", "\"\"") + "\"";
		}

		/// <summary>
		/// Wraps everything after the leading "where" of a fragment in parentheses, so a clause
		/// appended with AND applies to the whole fragment.
		/// </summary>
		private static string GroupCondition(string condition)
		{
			return "where (" + condition.Substring("where".Length) + ")";
		}
		
		/// <summary>
		/// Returns the DB2 VALUES statement that yields the CURRENT SCHEMA special register as a
		/// one-row result.
		/// </summary>
		public override string GetCurrentSchemaSql()
		{
			return "values current schema";
		}
	}
}
