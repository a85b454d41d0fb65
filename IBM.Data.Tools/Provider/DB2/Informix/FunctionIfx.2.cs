/*
 * Builds the SQL text and commands that read, create, alter and drop Informix user-defined
 * functions, and fills in metadata columns that the Informix catalogs lack. Catalog reads run
 * through GetSQLCommand; the list and detail queries take their FROM source from
 * RoutineIfx.RefreshRoutines and RefreshRoutineDetails. DDL generation collects user-facing
 * problems in the validationErrors field while the text is assembled, then throws one
 * VSCreateDDLException that carries both the messages and the partial DDL. Signatures such as
 * name(type, type) are split by getFuncNameParamTypes for catalog lookups and re-quoted by
 * getSignatureWithoutMode for DROP statements.
 */
using System;
using System.Data;
using System.Collections;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Filter;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// This class represents the metadata provider for Informix user-defined functions.
	/// </summary>
	/// <exclude/>
	public class FunctionIfx : VSFunc
	{
		/// <summary>
		/// Error text shared by GetCreateDDL, GetAlterDDL and the privilege helpers; it is reset
		/// only at the start of those two public methods, and the helpers only append to it.
		/// </summary>
		string validationErrors = "";
        
		public FunctionIfx(VSConnection vsConnection) : base(vsConnection)
		{
			// Matches the "SIGNATURE" column alias produced by GetDbObject, so function nodes are
			// identified by their full signature.
			NameColumnName = "SIGNATURE";
			UIParamPropertiesInst = new UDFPARAMPropertiesIfx(VsConnectionInst);
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a SQL string literal, for example
		/// it's becomes it''s; null passes through unchanged.
		/// </summary>
		private static string escapeLiteral(string value)
		{
			if (value == null)
			{
				return null;
			}
			return value.Replace("'", "''");
		}

        public override VSCommand GetSourceSQL(string owner, string uniqueName)
		{
			string szParams = "";
			// Element 0 is the function name and element 1 is the text between the parentheses;
			// element 1 is null only when the signature has no "(".
			string[] arrayReturnedValues = getFuncNameParamTypes(uniqueName);
			// A signature without parentheses is treated as a function with no parameters, so the
			// catalog parameter list is compared with an empty string.
			if(arrayReturnedValues[1] == null) //null value means no parameter specified in signature
			{
				szParams = "    TRIM(trailing ' ' from owner) = '" + escapeLiteral(owner) + "'" + VSCommand.LF 
					+ " and TRIM(trailing ' ' from procname) = '" + escapeLiteral(arrayReturnedValues[0]) + "'" + VSCommand.LF
					+ " and TRIM(trailing ' ' from ifx_param_types(a.procid)) = ''" + VSCommand.LF
					+ " order by a.procid, a.seqno asc " + VSCommand.LF + " ";
			}
			else
			{
				szParams = "    TRIM(trailing ' ' from owner) = '" + escapeLiteral(owner) + "'" + VSCommand.LF 
					+ " and TRIM(trailing ' ' from procname) = '" + escapeLiteral(arrayReturnedValues[0]) + "'" + VSCommand.LF
					+ " and TRIM(trailing ' ' from ifx_param_types(a.procid)) = '" + escapeLiteral(arrayReturnedValues[1]) + "'" + VSCommand.LF
					+ " order by a.procid, a.seqno asc " + VSCommand.LF + " ";
			}

			// Only rows with datakey 'T' are read, and the ordering by procid and seqno returns
			// the stored pieces of the source in sequence so the caller can join them.
			return GetSQLCommand("select CAST(a.data AS LVARCHAR) as \"TEXT\" from " 
										+ "informix.sysprocbody a, informix.sysprocedures b where a.datakey = 'T' and a.procid = b.procid and " 
										+ szParams); 
		}

		public override VSCommand GetFunctionDetails(string schemaName, string uniqueName)
		{
            // No details command is produced for Informix functions; callers receive null.
            return null;
		}

		public override UIPropertyClass CreateUITableRtnTypePropertyInst()
        {
			// Replaces the shared UIParamPropertiesInst, so whichever Create method ran last
			// decides which property object is current.
			UIParamPropertiesInst = new RoutineReturnTypePropertiesIfx(VsConnectionInst);
			return UIParamPropertiesInst;
		}

        public override UIPropertyClass CreateUIScalarRtnTypePropertyInst()
        {
			UIParamPropertiesInst = new RoutineReturnTypePropertiesIfx(VsConnectionInst);
			return UIParamPropertiesInst;
		}

		public override void CreateUIParamPropertyInst()
        {
			UIParamPropertiesInst = new UDFPARAMPropertiesIfx(VsConnectionInst);
		}

        public override string GetCreateDDL(IFunction dbObject)
		{
			// Cleared first so errors from an earlier call do not leak into this one.
			validationErrors = "";
			string szReturned = "";

			Function oledbFn = dbObject as Function;

			DataConn data = oledbFn.Parent as DataConn;

			if (!StringUtil.bIsStringValid(oledbFn.Name))
			{
				validationErrors = validationErrors + CNLS.loadString("OLEDB_FN_VALID_MISSING_NAME") + Environment.NewLine;
			}
				
			string schName = "";
			// The value returned through schName is treated as error text: any non-empty result is
			// appended to validationErrors.
			string strSignature = oledbFn.GetSignature(data.VsConnInst, ref schName);
			if( schName != null && schName.Length > 0)
			{
				validationErrors = validationErrors + schName;
			}
			//get schema name
			string strSchemaName = oledbFn.SchemaName;
			// A blank schema stays blank, so the SPECIFIC clause below gets no qualifier;
			// otherwise the trailing dot makes it schema.name.
			if(strSchemaName != null && strSchemaName.Trim().Length != 0)
			{
				strSchemaName = strSchemaName + ".";
			}
			
			//get CREATE FUNCTION clauses
			szReturned = "CREATE FUNCTION " + strSignature + Environment.NewLine;
				
			//get routine clauses (return-type clause) section
			string retCls = getRtnClauseSQL(dbObject);
			//get remaining function definition clauses
			if(oledbFn.m_referencingCl != null && oledbFn.m_referencingCl.Length != 0)
			{
				szReturned = szReturned + oledbFn.m_referencingCl + Environment.NewLine;
			}
				   
			// getRtnClauseSQL returns null when the function has no return columns, which is
			// recorded as an error while the rest of the DDL is still built.
			if (retCls == null)
			{
				validationErrors = validationErrors + CNLS.loadString("FD_USER_ERROR_NO_RTNTYPES") + Environment.NewLine;
			}
			else
			{
				szReturned = szReturned + "RETURNING " + retCls + Environment.NewLine;
				// The RETURNING clause is also stored on the function object so it stays in step
				// with the generated DDL.
				oledbFn.m_returnsClause = "RETURNING " + retCls;
			}

			if(oledbFn.m_specificName != null && oledbFn.m_specificName.Length != 0)
			{
				szReturned = szReturned + "SPECIFIC " + strSchemaName + oledbFn.m_specificName + Environment.NewLine;
			}

			if(oledbFn.m_routineModifier != null && oledbFn.m_routineModifier.Length != 0)
			{
				szReturned = szReturned + "WITH (" + oledbFn.m_routineModifier + ")" + Environment.NewLine; 
			}
			szReturned = szReturned + oledbFn.SQLBody + Environment.NewLine;
			szReturned = szReturned + "END FUNCTION" + Environment.NewLine;
			
			//comment
			if(oledbFn.Comment != null && oledbFn.Comment.Length != 0)
			{
				// Quotes in the comment are doubled so the DOCUMENT literal stays intact.
				szReturned = szReturned + "DOCUMENT '" + escapeLiteral(oledbFn.Comment) + "'" + Environment.NewLine;
			}
			
			//listing clause
			if(oledbFn.m_withListingIn != null && oledbFn.m_withListingIn.Length != 0)
			{
				szReturned = szReturned + "WITH LISTING IN '" + oledbFn.m_withListingIn + "'" + Environment.NewLine;
			}

			string szPrivilegeSql;
			// Privilege errors are appended to validationErrors by the helper, so they are
			// included in the check below.
			szPrivilegeSql = generateGrantRevokeStatement_ForPrivileges(data, oledbFn);
			if (StringUtil.bIsStringValid(szPrivilegeSql))
			{
				szReturned += szPrivilegeSql;
				// The privilege statements are followed by the statement separator so they run as
				// a separate statement.
				szReturned += Environment.NewLine + Core.StatementSeparator;
			}

			// Any collected error aborts with an exception that still carries the DDL built so
			// far, so callers can show both.
			if ((validationErrors != null) && (validationErrors.Length != 0))
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_RESULTS).TraceError, validationErrors);
                VsaiDB2Trace.FncData((int)FunctionCode.PROVIDER_RESULTS_CREATE_DDL, 1, validationErrors);
				throw new VSCreateDDLException(validationErrors, szReturned);
			}

			return szReturned;
		}

		/// <summary>
		/// Generates the Grant Revoke Statement for the function object
		/// </summary>
		///<param name="dc">DataConn</param>
		///<param name="oledbFn">Object to list privileges for</param>
		///<returns>string</returns>
		private string generateGrantRevokeStatement_ForPrivileges(DataConn dc, Function oledbFn)
		{
			// Stays empty when there is no connection or privilege provider, so GetCreateDDL then
			// adds nothing.
			string ddl = "";
			try
			{
				if ((dc != null) && (dc.VsConnInst != null))
				{
					VSPrivilege priv = dc.VsConnInst.PrivilegeRoutineObjectProvider;

					if (priv != null)
					{
						ddl = ddl + priv.GetGrantRevokeStatement(oledbFn.ListOfPrivileges, oledbFn);
					}
				}
			}
			catch (VSCreateDDLException cdex)
			{
				if ((cdex.Message != null) && (cdex.Message.Length != 0))
				{
					validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + Environment.NewLine;
					validationErrors = validationErrors + cdex.Message + Environment.NewLine;
					ddl = ddl + cdex.DDL;
				}

                VsaiDB2Trace.FncData((int)FunctionCode.VSPROVIDER_CREATE_DDL, 1, cdex.StackTrace);
			}
			catch (Exception ex)
			{
				validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + Environment.NewLine;
				validationErrors = validationErrors + ex.Message + Environment.NewLine;
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_TABLE).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData((int)FunctionCode.VSPROVIDER_CREATE_DDL, 2, ex.StackTrace);
			}

			return ddl;
		}

		/// <summary>
		/// This function construct return clause SQL statement by parsing column properties those are 
		/// defined with return column tabpage of routine
		/// </summary>
		/// <param name="dbObject"></param>
		/// <returns>string - return clause SQL statement</returns>
		public string getRtnClauseSQL(IFunction dbObject)
		{
			string rtnClauseSQL = "";
			Function theFunction = dbObject as Function;

			DataConn data = theFunction.Parent as DataConn;

			SortedList rtnColList = theFunction.ReturnTypeList;

			// ReturnTypeList is a SortedList, so the columns are emitted in key order.
			for (IEnumerator te = rtnColList.Keys.GetEnumerator() ; te.MoveNext() ; )
			{
				Parameter rtnCol = ((Parameter) rtnColList[te.Current]);
				// Columns in the SQL data type style get a type, an optional size, and an optional
				// AS name; for example DECIMAL with precision 10, scale 2 and name total gives
				// DECIMAL(10,2) AS total.
				if (String.Compare(rtnCol.DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"), true) == 0)
				{
					// Upper-casing lets the type be compared with the VSDataType constants; the
					// upper-case form is also what appears in the DDL.
					string DType = rtnCol.DataType.ToUpperInvariant();
					rtnClauseSQL = rtnClauseSQL + DType;
					if( DType.Equals(VSDataType.SQL_TYPE_TEXT) ||
						DType.Equals(VSDataType.SQL_TYPE_CHAR) ||
						DType.Equals(VSDataType.SQL_TYPE_CHAR_VARYING) ||
						DType.Equals(VSDataType.SQL_TYPE_VARCHAR) ||
						DType.Equals(VSDataType.SQL_TYPE_CHAR2_VARYING) ||
						DType.Equals(VSDataType.SQL_TYPE_CHARACTER) ||
						DType.Equals(VSDataType.SQL_TYPE_LVARCHAR) ||
						DType.Equals(VSDataType.SQL_TYPE_NCHAR) ||
						DType.Equals(VSDataType.SQL_TYPE_NVARCHAR))
					{
						rtnClauseSQL = rtnClauseSQL + "(" + rtnCol.Length + ")";
					} 
					else if( DType.Equals(VSDataType.SQL_TYPE_DECIMAL) ||
						DType.Equals(VSDataType.SQL_TYPE_MONEY))
					{
						int iScale = rtnCol.Scale;
						rtnClauseSQL = rtnClauseSQL + "(" + rtnCol.Precision;
						// A scale of 0 is omitted, so DECIMAL with precision 8 and scale 0 becomes
						// DECIMAL(8).
						if( iScale > 0)
						{
							rtnClauseSQL = rtnClauseSQL + "," + iScale;
						}
						rtnClauseSQL = rtnClauseSQL + ")";
					}
	
					string szName = rtnCol.Name;
					if(szName != null && !szName.Equals(""))
					{
						rtnClauseSQL = rtnClauseSQL + " AS " + szName.Trim();
					}
				}
				else if (String.Compare(rtnCol.DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF"), true) == 0)
				{
					string DType = "";
					//REFERENCES
					if(rtnCol.References_Type != null && rtnCol.References_Type.Length != 0)
					{
						DType = DType + rtnCol.References_Type;
					}
					rtnClauseSQL = rtnClauseSQL + "REFERENCES " + DType;
				}
				// Each column adds a trailing comma; the final one is removed after the loop.
				rtnClauseSQL = rtnClauseSQL + ",";
			}
			// No return columns means no clause; GetCreateDDL reports this as a validation error.
			if (rtnClauseSQL.Length == 0)
			{
				return null;
			}
			rtnClauseSQL = rtnClauseSQL.Substring(0, rtnClauseSQL.Length - 1);
			return rtnClauseSQL;
		}

		/// <summary>
		/// Splits the clause at each comma and drops each piece's text up to and including its
		/// first space, keeping the comma; for example "INTEGER AS a, CHAR AS b" gives " AS a, AS
		/// b".
		/// </summary>
		public string getParsedRtnClause(string retCl)
		{
			int prevPos = 0;
			string col = "";
			string parsedCol = "";
			int i = 0;

			while(i != -1)
			{
				i = retCl.IndexOf(",", prevPos);
				if(i == -1)
				{
					//this is the last column
					col = retCl.Substring(prevPos).Trim();
				}
				else
				{
					// The piece includes the comma at i, so each column except the last keeps its
					// separator.
					col = retCl.Substring(prevPos, i + 1 - prevPos).Trim();
				}
				
				// When a piece has no space, IndexOf returns -1 and Remove(0, 0) leaves the piece
				// unchanged.
				col = col.Remove(0, col.IndexOf(" ") + 1);
				parsedCol = parsedCol + " " + col;
				// After the last piece i is -1, so prevPos becomes 0 and the loop ends on the
				// while test.
				prevPos = i + 1;
			}
			return parsedCol;
		}

		public override string GetAlterDDL(IFunction oldDbObject, IFunction newDbObject)
		{
			// Starts as null; concatenating onto null yields the appended text, and the method
			// returns null when nothing changed.
			string sqlStmt = null;
			validationErrors = "";

			try
			{
				Function newFn = newDbObject as Function;
				Function oldFn = oldDbObject as Function;

				if ((oldFn == null) || (newFn == null))
				{
					return null;
				}

				// Any change to the definition or the body is applied by dropping the old function
				// and recreating it, because Informix functions are replaced rather than altered
				// in place.
				if(newFn.isFNDirty(oldFn) || isSQLBodyDirty(oldFn, newFn))
				{
						
					sqlStmt = sqlStmt + Environment.NewLine + Core.StatementSeparator + Environment.NewLine;
					// The ScriptOptions markers turn error reporting off around the DROP and back
					// on before the CREATE.
					sqlStmt = sqlStmt + "-- <ScriptOptions errors= \"off\"/>";
					sqlStmt = sqlStmt + Environment.NewLine + Core.StatementSeparator + Environment.NewLine;
					sqlStmt = sqlStmt + GetDropDDL(oldDbObject);
					sqlStmt = sqlStmt + "-- <ScriptOptions errors= \"on\"/>";
					sqlStmt = sqlStmt + Environment.NewLine + Core.StatementSeparator + Environment.NewLine;
					// A failure here is thrown as VSCreateDDLException; the handler below appends
					// its partial DDL, and because validationErrors still holds the messages the
					// exception is raised again at the end with the whole script.
					sqlStmt = sqlStmt + GetCreateDDL(newDbObject); //GetCreateDDL will return DDL along with privilege update ddl
				}
				else
				{
					// When only privileges differ, the output is just the GRANT/REVOKE difference.
					string privDDL = constructAlterPrivilegesSql(oldFn, newFn);
					if((privDDL != null) && (privDDL.Trim().Length > 0))
					{
						sqlStmt = sqlStmt + "\n\r" + privDDL;
					}
				}
			}
			catch (VSCreateDDLException ce)
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_TRIGGER).TraceError, ce.StackTrace);
				sqlStmt = sqlStmt + ce.DDL;
                VsaiDB2Trace.FncData((int)FunctionCode.PROVIDER_GET_ALTER_DBOBJECT_DDL, 1, ce.StackTrace);
			}
			catch (Exception e)
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_TRIGGER).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData((int)FunctionCode.PROVIDER_GET_ALTER_DBOBJECT_DDL, 2, e.StackTrace);
			}
			
			if ((validationErrors != null) && (validationErrors.Length != 0))
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_TRIGGER).TraceError, validationErrors);
                VsaiDB2Trace.FncData((int)FunctionCode.PROVIDER_GET_ALTER_DBOBJECT_DDL, 3, validationErrors);
				throw new VSCreateDDLException(validationErrors, sqlStmt);
			}

			return sqlStmt;
		}

        public override string GetDropSource(IFunction dbObject, string schemaName)
		{
			// The DROP is prefixed with "-- " before GenerateDrop formats it.
			string sql = "-- " + GetDropDDL(dbObject, schemaName);
			return VSProviderUtil.GenerateDrop(sql);
		}

        public override string GetDropDDL(IFunction dbObject)
		{
			string szReturn = "DROP ";
			Function fn = dbObject as Function;
			string sqlTerminator = null;

			// Uses the user's configured statement separator, and "@" when none is available.
			if (!UserSettingsUtil.getStatementSeparator(ref sqlTerminator))
			{
				sqlTerminator = "@";
			}

			string strSchemaName = fn.SchemaName;
			if(strSchemaName != null && strSchemaName.Trim().Length != 0)
			{
				strSchemaName = strSchemaName + ".";
			}
			// A specific name identifies the routine by itself, giving DROP SPECIFIC FUNCTION
			// schema.name with no signature.
			if(fn.m_specificName != null && fn.m_specificName.Length != 0)
			{
				szReturn = szReturn + "SPECIFIC FUNCTION " + strSchemaName + fn.m_specificName + Environment.NewLine;
			}
			else
			{
				szReturn = szReturn + "FUNCTION ";
				if(fn.SchemaName != null && fn.SchemaName.Length != 0)
				{
					szReturn = szReturn + fn.SchemaName + ".";
				}
				//PQ75548- Removed the mode from the signature and contructed the signature using name list and type list and added quotes to
				//         the name.
				string szSignatureWithoutMode = getSignatureWithoutMode(fn.Name);

				int iOpenBracket = 0;
				iOpenBracket = szSignatureWithoutMode.IndexOf("(");
				if(iOpenBracket == -1)
				{
					szSignatureWithoutMode += "()";
				} 
				szReturn = szReturn + szSignatureWithoutMode + Environment.NewLine;
			}

			// Every result ends with the terminator on its own line.
			szReturn = szReturn + sqlTerminator + Environment.NewLine;
			return szReturn;
		}

        /// <summary>
        /// Unlike the single-argument overload, this overload never uses the specific name, and a
        /// non-blank schemaName argument takes precedence over the function's own schema.
        /// </summary>
        public override string GetDropDDL(IFunction dbObject, string schemaName)
		{
			string szReturn = "DROP ";
			Function fn = dbObject as Function;
			string sqlTerminator = null;

			if (!UserSettingsUtil.getStatementSeparator(ref sqlTerminator))
			{
				sqlTerminator = "@";
			}

			string strSchemaName = schemaName;
			if (strSchemaName != null && strSchemaName.Trim().Length != 0)
			{
				strSchemaName = strSchemaName + ".";
			}
			szReturn = szReturn + "FUNCTION ";

			// strSchemaName already ends with a dot here, so it is appended as it is.
			if (strSchemaName != null && strSchemaName.Trim().Length != 0)
			{
				szReturn = szReturn + strSchemaName;
			}
			else if (fn.SchemaName != null && fn.SchemaName.Length != 0)
			{
				szReturn = szReturn + fn.SchemaName + ".";
			}
			//PQ75548- Removed the mode from the signature and contructed the signature using name list and type list and added quotes to
			//         the name.
			string szSignatureWithoutMode = getSignatureWithoutMode(fn.Name);

			int iOpenBracket = 0;
			iOpenBracket = szSignatureWithoutMode.IndexOf("(");
			if (iOpenBracket == -1)
			{
				szSignatureWithoutMode += "()";
			}
			szReturn = szReturn + szSignatureWithoutMode + Environment.NewLine;

			szReturn = szReturn + sqlTerminator + Environment.NewLine;
			return szReturn;
		}

		/// <summary>
		/// Reports whether the routine body differs between the original and current objects; both
		/// null or both empty counts as unchanged.
		/// </summary>
		public bool isSQLBodyDirty(Function orig_FN, Function cur_FN)
		{
			bool bisSQLBodyDirty = false;
			DataConn data = orig_FN.Parent as DataConn;

			if ((cur_FN == null) || (orig_FN == null))
			{
				return bisSQLBodyDirty;
			}

			if (((orig_FN.SQLBody == null) && (cur_FN.SQLBody == null)) ||
				((orig_FN.SQLBody != null) && (cur_FN.SQLBody != null) &&
				(orig_FN.SQLBody.Length == 0) && (cur_FN.SQLBody.Length == 0)))
			{
				return bisSQLBodyDirty;
			}

			//the next if block is checking out the differences in textual details between the two routine objects-
			// namely,the routine body definition section ,that starts with BEGIN and ends with END. This piece of
			// code checks whether the routine body has undergone any modifications between current and original states.
			// A call is made to a static function in IBMVSDesignerUtilities class to separate out the BEGIN,END part
			// Code is written as such that the routine body is distilled from the original SQLBody by taking care
			// of BEGIN,END occurrences in the comments that might be present with the source,the code handles this 
			// nuance.
			string strOrigSQLBody = "";
			// Only the original body is reduced to its routine body by LocateSPBody; the current
			// body is compared exactly as stored, with case and whitespace significant.
			if ((orig_FN.SQLBody != null) && (cur_FN.SQLBody != null))
			{
				strOrigSQLBody = IBMVSDesignerUtilities.LocateSPBody(orig_FN.SQLBody);
				if (String.Compare(strOrigSQLBody, cur_FN.SQLBody, false) == 0)
				{
					bisSQLBodyDirty = false;
				}
				else
				{
					bisSQLBodyDirty = true;
				}
			}
			else
			{
				// A body that exists on only one side always counts as a change.
				bisSQLBodyDirty = true;
			}

			return bisSQLBodyDirty;
		}

		/// <summary>
		/// Builds GRANT/REVOKE text for the difference between the two privilege lists; it returns
		/// "" when either list is null or the new list is empty.
		/// </summary>
		protected string constructAlterPrivilegesSql(Function oldFn, Function newFn)
		{
			string privDDL = "";
			DataConn data = newFn.Parent as DataConn;

			try
			{
				if ((oldFn.ListOfPrivileges != null) && (newFn.ListOfPrivileges != null) && (newFn.ListOfPrivileges.Count > 0))
				{
					VSPrivilege priv = data.VsConnInst.PrivilegeRoutineObjectProvider;

					if (priv != null)
					{
						privDDL = privDDL + priv.GetGrantRevokeStatement(oldFn.ListOfPrivileges, newFn.ListOfPrivileges, newFn);
					}
				}

			}
			catch (VSCreateDDLException cdex)
			{
				if ((cdex.Message != null) && (cdex.Message.Length != 0))
				{
					validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + Environment.NewLine;
					validationErrors = validationErrors + cdex.Message + Environment.NewLine;
					privDDL = privDDL + cdex.DDL;
					VsaiDB2Trace.FncData((int)FunctionCode.PROVIDER_TABLE_GET_ALTERPRIVILEGES_SQL, 1, cdex.StackTrace);
				}
			}
			catch (Exception ex)
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_TABLE).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData((int)FunctionCode.PROVIDER_TABLE_GET_ALTERPRIVILEGES_SQL, 2, ex.StackTrace);
			}

			return privDDL;
		}

        public override VSCommand GetDbObject()
		{
			string filter = null;

			if(Filter != null)
			{
				// GetFilterString returns a clause that begins with " where"; dropping its first
				// seven characters and adding " and " lets it be appended to an existing
				// condition.
				filter = Filter.GetFilterString("owner","procname");
				if (filter != null && filter.StartsWith(" where", StringComparison.InvariantCultureIgnoreCase))
				{
					filter = " and " + filter.Substring(7);
				}
			}

			// Receives from RefreshRoutines the FROM source that the query below reads; 'f' is
			// passed along with the filter.
			string sysrtn;
			// System schemas are excluded only when a filter is set and asks for it.
			RoutineIfx.RefreshRoutines(DbConnection, 'f', out sysrtn, filter, Filter != null && Filter.ExcludeSystemSchemas);

			// The aliases map Informix catalog columns onto the shared routine column names;
			// values Informix does not supply, such as FENCED, NULLCALL and CONTAINS_SQL, are
			// returned as empty strings.
			VSCommand vsCmd = GetSQLCommand
				("select " + VSCommand.LF 
				+ "    owner as \"FUNCSCHEMA\", " + VSCommand.LF 
				+ "    procname as \"FUNCNAME\", " + VSCommand.LF 
				+ "    specificname as \"SPECIFICNAME\", " + VSCommand.LF 
				+ "    signature as \"SIGNATURE\", " + VSCommand.LF 
				+ "    owner as \"DEFINER\", " + VSCommand.LF 
				+ "    mode as \"ORIGIN\", " + VSCommand.LF 
				+ "    'T' as \"TYPE\", " + VSCommand.LF
				+ "    numargs as \"PARM_COUNT\", " + VSCommand.LF 
				+ "    '' as  \"FENCED\", " + VSCommand.LF 
				+ "    '' as  \"NULLCALL\", " + VSCommand.LF 
				+ "    '' as \"CONTAINS_SQL\", " + VSCommand.LF 
				+ "    langname as \"LANGUAGE\", " + VSCommand.LF 
				+ "    externalname as \"CLASS\", " + VSCommand.LF 
				+ "    externalname as \"JAR_ID\", " + VSCommand.LF 
				+ "    documentation as \"REMARKS\", " + VSCommand.LF
				+ "    paramstyle as \"PARM_STYLE\", " + VSCommand.LF
				+ "    numRetCols as \"RESULT_COLS\" " + VSCommand.LF
				+ "from  " + VSCommand.LF
				+ "    " + sysrtn + VSCommand.LF
				+ "order by 2, 1");

			return vsCmd;
		}

		public override VSCommand GetDbObjectDetails()
		{
			string filter = null;

			if(Filter != null)
			{
				// The detail filter uses the alias names OWNER and FUNCNAME instead of the catalog
				// column names used by GetDbObject.
				filter = Filter.GetFilterString("OWNER","FUNCNAME");
				if (filter != null)
				{
					//remove "where"
					filter = filter.Remove(0, 6);
				}
				else
				{
					// A filter that yields no condition becomes one that matches every row; when
					// Filter itself is null, getSQLDetails turns the null into an empty string.
					filter = " 1 = 1";
				}
			}

			return GetSQLCommand(getSQLDetails(filter));
		}

		/// <summary>
		/// Passes the condition to RefreshRoutineDetails, which returns the FROM source of the
		/// parameter query; each row describes one parameter, ordered by FUNCNAME and then
		/// FUNCSCHEMA.
		/// </summary>
		private string getSQLDetails(string filter)
		{
			if (filter == null)
			{
				filter = "";
			}
			string szSysRtnParms = null;
			RoutineIfx.RefreshRoutineDetails(DbConnection, filter, out szSysRtnParms);

			string szSql = "SELECT " + VSCommand.LF 
				+ "    owner as \"FUNCSCHEMA\",  " + VSCommand.LF 
				+ "    procname as \"FUNCNAME\",  " + VSCommand.LF 
				+ "    parmname as \"PARMNAME\", " + VSCommand.LF 
				+ "    specificname as \"SPECIFICNAME\", " + VSCommand.LF 
				+ "    ordinal as \"ORDINAL\",  " + VSCommand.LF 
				+ "    'T' as \"TYPE\", " + VSCommand.LF 
				+ "    typename as \"TYPENAME\",  " + VSCommand.LF 
				+ "    xtdtypes_owner as \"UDSCHEMA\",  " + VSCommand.LF 
				+ "    xtdtypes_name as \"SOURCETYPE\",  " + VSCommand.LF 
				+ "    'Y' as \"NULLS\",  " + VSCommand.LF 
				+ "    length as \"LENGTH\",  " + VSCommand.LF 
				+ "    scale as \"SCALE\",  " + VSCommand.LF 
				+ "    direction as \"ROWTYPE\",  " + VSCommand.LF 
				+ "    as_locator as \"AS_LOCATOR\",  " + VSCommand.LF 
				+ "    0 as \"CODEPAGE\"  " + VSCommand.LF  
				+ "from  " + VSCommand.LF
				+ "    " + szSysRtnParms + VSCommand.LF
				+ "order by 2, 1";
			
			return szSql;
		}

		public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{			
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONTROLS).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData((int)FunctionCode.CONTROLS_TREE_DROP, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			// A bare name gets "()" so getFuncNameParamTypes returns an empty parameter list
			// instead of null.
			if (uniqueName.IndexOf("(") == -1 && uniqueName.IndexOf(")") == -1)
			{
				uniqueName += "()";
			}

			string [] arrayReturnedValues = getFuncNameParamTypes(uniqueName);

			string szParams = "";
			// Reached only when uniqueName contains ")" but no "("; the whole name is then matched
			// against specificname, or against procname when specificname is null.
			if(arrayReturnedValues[1] == null)
			{
				szParams = "    trim(trailing ' ' from owner) = '" + escapeLiteral(schemaName) + "' " + VSCommand.LF 
					+ "    and trim(trailing ' ' from nvl(specificname, procname)) = '" + escapeLiteral(uniqueName) + "' " 
					+ VSCommand.LF;
			}
			else if(arrayReturnedValues[1].Trim().Length == 0)
			{
				szParams = "    trim(trailing ' ' from owner) = '" + escapeLiteral(schemaName) + "'" + VSCommand.LF 
					+ " and trim(trailing ' ' from procname) = '" + escapeLiteral(arrayReturnedValues[0]) + "'" + VSCommand.LF;
			}
			else
			{
				szParams = "    trim(trailing ' ' from owner) = '" + escapeLiteral(schemaName) + "'" + VSCommand.LF 
					+ " and trim(trailing ' ' from procname) = '" + escapeLiteral(arrayReturnedValues[0]) + "'" + VSCommand.LF
					+ " and trim(trailing ' ' from ifx_param_types(p.procid)) = '" + escapeLiteral(arrayReturnedValues[1]) + "'" + VSCommand.LF;
			}

			return GetSQLCommand(getSQLDetails(szParams));
		}

		public override VSCommand GetTableFunctionColumns(string schemaName, string uniqueName)
		{			
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONTROLS).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(215, 1, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}
			// Passes a condition that is never true, so no parameter rows are selected as table
			// function columns.
			string szParams = " 0 = 1";
			return GetSQLCommand(getSQLDetails(szParams));
		}
		
		/// <summary>
		/// get the metadata for functions node
		/// </summary>
		/// <param name="dt"></param>
		protected override void customizeVSDataTable(ref DataTable dt)
		{
			// The table is passed by reference and must exist; the base class customizes it first.
			if (dt == null)
			{
				throw new ArgumentException("customizeVSDataTable");
			}
			base.customizeVSDataTable(ref dt);

			// CLASS column
			if (dt.Columns["CLASS"] == null)
			{
				dt.Columns.Add("CLASS");
				if (dt.Columns["CLASS"] != null)
				{
					foreach (DataRow row in dt.Rows)
					{
						row["CLASS"] = "";
					}
				}
			}
			// JAR_ID column
			if (dt.Columns["JAR_ID"] == null)
			{
				dt.Columns.Add("JAR_ID");
				if (dt.Columns["JAR_ID"] != null)
				{
					foreach (DataRow row in dt.Rows)
					{
						row["JAR_ID"] = "";
					}
				}
			}

			// REMARKS column
			if (dt.Columns["REMARKS"] == null)
			{
				dt.Columns.Add("REMARKS");
				if (dt.Columns["REMARKS"] != null)
				{
					foreach (DataRow row in dt.Rows)
					{
						row["REMARKS"] = "";
					}
				}
			}
		}
		
		/// <summary>
		/// get the metadata for functions node
		/// </summary>
		/// <param name="dt"></param>
		protected override void customizeVSDataTableDetails(ref DataTable dt)
		{
			if (dt == null)
			{
				throw new ArgumentException("customizeVSDataTable");
			}
			base.customizeVSDataTableDetails(ref dt);

			// SOURCETYPE column
			if (dt.Columns["SOURCETYPE"] == null)
			{
				dt.Columns.Add("SOURCETYPE");
				if (dt.Columns["SOURCETYPE"] != null)
				{
					foreach (DataRow row in dt.Rows)
					{
						row["SOURCETYPE"] = "";
					}
				}
			}
		}

        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TVD).TraceError, "ArgumentException: GetDbObjectDrop");
                VsaiDB2Trace.FncData((int)FunctionCode.PROVIDERS_OBJECT_DROP, 1, "ArgumentException: GetDbObjectDrop");
				throw new ArgumentException("GetDbObjectDrop");
			}
			string sql = "drop function ";
			// Only the schema is formatted as an identifier; uniqueName is appended exactly as
			// passed.
			string theSchemaName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);

			return GetSQLCommand(sql + theSchemaName + "." + uniqueName);
		}

		/// <summary>
		/// Rebuilds a signature as "name"("type", ...) after removing all double quotes and all ")"
		/// characters; for example f(IN integer) becomes "f"("integer").
		/// </summary>
		public string getSignatureWithoutMode(string signature)
		{
			string tableName = "";
			string newSignature = "";

			int iOpenBraceIndex = 0;
			iOpenBraceIndex = signature.IndexOf("(");

			if(iOpenBraceIndex == -1)
			{
				return signature;
			}
			else
			{
				signature = signature.Replace("\"", "");
				iOpenBraceIndex = signature.IndexOf("(");
				//construct function name
				tableName = "\"" + signature.Substring(0, iOpenBraceIndex).TrimEnd() + "\"("; 
				newSignature = newSignature + tableName;
				// The parameter text follows the "("; every ")" is then stripped.
				signature = signature.Substring(iOpenBraceIndex + 1).Replace(")", "");
				//make list of parameter types
				string[] paramTypes = signature.Split(new Char[] {','});
				for(int iCount = 0; iCount < paramTypes.Length; iCount ++)
				{
					// The text before the first space is dropped as a mode only when that space
					// comes before "references", so a parameter written as "references blob" keeps
					// its text.
					int reference = paramTypes[iCount].IndexOf("references");
					int mode = paramTypes[iCount].IndexOf(" ");
					if(mode > -1)
					{
						if (reference == -1 || (reference > -1 && mode < reference))
						{
							// mode += 1 steps past the space, so the substring begins at the type.
							paramTypes[iCount] = paramTypes[iCount].Substring(mode += 1);
						}
					}
					newSignature = newSignature + "\"" + paramTypes[iCount] + "\", ";
				}
				// Removes the ", " added after the last parameter and closes the list.
				newSignature = newSignature.Remove(newSignature.Length - 2) + ")";
			}
			return newSignature;
		}

		/// <summary>
		/// Splits at the first "(" and the first ")": "foo(int, char)" gives {"foo", "int, char"},
		/// "foo()" gives {"foo", ""}, and "foo" gives {"foo", null}.
		/// </summary>
		public string[] getFuncNameParamTypes(string signature)
		{
			string[] arrayReturnedValues = new String[2];

			int iOpenBraceIndex = 0;
			iOpenBraceIndex = signature.IndexOf("(");

			if(iOpenBraceIndex == -1)
			{
				arrayReturnedValues[0] = signature;
			}
			else
			{
				arrayReturnedValues[0] = signature.Substring(0, iOpenBraceIndex);
				iOpenBraceIndex = iOpenBraceIndex + 1;
				arrayReturnedValues[1] = signature.Substring(iOpenBraceIndex, signature.IndexOf(")") - iOpenBraceIndex);
			}
			return arrayReturnedValues;
		}

		public override bool DeployMSWebService(string schemaName, string objectName, string specificname, string type)
		{
			VSCommand cmdExec = null;
			// Type "T" selects the table UDF run command; every other value uses the scalar one,
			// and the resulting command is deployed as the service.
			if(type == "T")
			{
				cmdExec = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdTableUDF(schemaName, specificname, objectName);
			}
			else
			{
				cmdExec = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdScalarUDF(schemaName, specificname, objectName);
			}
			// The Microsoft service deployment uses both the specific name and the object name to
			// build the run command.
			return VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName, cmdExec.DbCommandInst); 
		}

		public override bool DeployIBMWebService(string schemaName, string objectName, string type)
		{
			VSCommand cmdExec = null;
			if(type == "T")
			{
				// The IBM service variant builds its run command from the schema and object name
				// only.
				cmdExec = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdTableUDF(schemaName, objectName);
			}
			else
			{
				cmdExec = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdScalarUDF(schemaName, objectName);
			}
			return VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, cmdExec.DbCommandInst); 
		} 
	}
}
