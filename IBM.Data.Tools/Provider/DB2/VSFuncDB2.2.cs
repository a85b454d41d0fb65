/*
 * Builds the SQL text to create, alter, comment on and grant rights on functions over one
 * connection, and supplies the property objects the editors use for parameters, return types and
 * table-function columns. GetAlterDDL either chains GetDropDDL and GetCreateDDL or falls back to
 * grant/revoke text alone. Both paths collect user-facing errors in the shared di field, which is
 * checked at the end to throw VSCreateDDLException carrying the partial script.
 * GetXmlDbObjectDetailsDeep reworks the base XML so each grantee appears only once, merging
 * execute flags through fnessPrivilegeValues.
 */
namespace IBM.Data.Tools.Provider.DB2{
	using System;
	using System.Data;
	using IBM.Data.Tools.GUI;
	using System.Data.OleDb;
	using EnvDTE;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.BravoZa;
	using IBM.Data.Tools.GUI.Designers;
	using IBM.Data.Tools.Property;
	using System.Xml;
	
	/// <summary>
	/// Summary description for VSFuncDB2.
	/// </summary>
	public class VSFuncDB2 : VSFunc
	{
		/// <summary>
		/// Error text gathered during one DDL build. GetCreateDDL and GetAlterDDL clear it on entry
		/// and throw if it is non-empty at the end, and the private privilege builders append to
		/// it.
		/// </summary>
		string di = "";
		#region Constructors
		/// <summary>
		/// Constructur for VSFuncDB2
		/// </summary>
		/// <param name="vsConnection"></param>
		public VSFuncDB2(VSConnection vsConnection) : base(vsConnection)
		{
	   }
		#endregion

		#region properties
		/// <summary>
		/// Create a UDFParamProperties Object
		/// </summary>
		public override void CreateUIParamPropertyInst()
		{
			// The object is stored in the inherited UIParamPropertiesInst field rather than
			// returned, so callers read that field afterwards.
			UIParamPropertiesInst = new UDFParamPropertiesDB2(VsConnectionInst);
		}

		/// <summary>
		/// Overloaded method to create a ScalarUDFReturnTypeProperties Object
		/// </summary>
		/// <returns>ScalarUDFReturnTypeProperties Object</returns>
		public override UIPropertyClass CreateUIScalarRtnTypePropertyInst()
		{
			// The three factories below also write into UIParamPropertiesInst, so each call
			// replaces the property object the previous factory left there.
			UIParamPropertiesInst = new ScalarUDFReturnTypePropertiesDB2(VsConnectionInst);
			return(UIParamPropertiesInst);
		}

		/// <summary>
		/// Overloaded method to create a TableUDFReturnTypeProperties Object
		/// </summary>
		/// <returns>TableUDFReturnTypeProperties Object</returns>
		public override UIPropertyClass CreateUITableRtnTypePropertyInst()
		{
			UIParamPropertiesInst = new TableUDFReturnTypePropertiesDB2(VsConnectionInst);
			return(UIParamPropertiesInst);
		}

		/// <summary>
		/// Overloaded method to create a OLEDBTblFnColumnProperties Object
		/// </summary>
		/// <returns>OLEDBTblFnColumnProperties Object</returns>
		public override UIPropertyClass CreateUIColumnPropertyInst()
		{
			UIParamPropertiesInst = new OLEDBTblFnColumnPropertiesDB2(VsConnectionInst);
			return(UIParamPropertiesInst);
		}

		#endregion

		#region helpers
		/// <summary>
		/// Method to Customize Function DataTable Object
		/// </summary>
		/// <param name="dt">Function DataTable Object</param>
		protected override void customizeVSDataTableDetails(ref DataTable dt)
		{
			// A null table is rejected before the base customisation runs, because every step
			// below indexes its columns and rows.
			if(dt == null)
			{
				throw new ArgumentException("customizeVSDataTable");
			}

			base.customizeVSDataTableDetails(ref dt);
			// Adds the column when the base query did not supply it, so the loop below can always
			// read and write PARMNAME.
			if(dt.Columns["PARMNAME"] == null)
			{
				dt.Columns.Add("PARMNAME");
			}
			if(dt.Columns["PARMNAME"] != null)
			{
				foreach(DataRow row in dt.Rows)
				{
					// A blank or whitespace-only name becomes a placeholder built from the type,
					// so a blank name with TYPENAME INTEGER becomes "<INTEGER>".
					if(row["PARMNAME"].ToString().Trim().Length == 0)
					{
						row["PARMNAME"] = "<" + row["TYPENAME"].ToString().Trim()+">";
					}
				}
			}
			return;
		}
		/// <summary>
		/// Method to Deploy MicroSoft Web Service
		/// </summary>
		/// <param name="schemaName">Schema Name</param>
		/// <param name="objectName">Object Name</param>
		/// <param name="specificname">Specific Name</param>
		/// <param name="type">Type</param>
		/// <returns>Boolean value. True on Deployment Successful, False Otherwise</returns>
		public override bool DeployMSWebService(string schemaName, string objectName, string specificname, string type)
		{
			VSCommand cmd = null;
			// Only "T" selects the table-function run command; any other value, including null, is
			// treated as scalar.
			if(type == "T")
			{
				cmd = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdTableUDF(schemaName, specificname, objectName);
			}
			else
			{
				cmd = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdScalarUDF(schemaName, specificname, objectName);
			}

			return VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName, cmd.DbCommandInst);
		}

		/// <summary>
		/// Method to Deploy IBM Web Service
		/// </summary>
		/// <param name="schemaName">Schema Name</param>
		/// <param name="objectName">Object Name</param>
		/// <param name="type">Type</param>
		/// <returns>Boolean value. True on Deployment Successful, False Otherwise</returns>
		public override bool DeployIBMWebService(string schemaName, string objectName, string type)
		{
			VSCommand cmd = null;
			// Makes the same choice as DeployMSWebService, but the run command is built from the
			// schema and object names only, without a specific name.
			if(type == "T")
			{
				cmd = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdTableUDF(schemaName, objectName);
			}
			else
			{
				cmd = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdScalarUDF(schemaName, objectName);
			}
			return VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, cmd.DbCommandInst);
		}

		#endregion

		#region DDLs

		/// <summary>
		/// Method to check if the SQL body of a user-defined function, method, or stored procedure has changed so that 
		///the source statement can be regenerated.
		/// </summary>
		/// <param name="orig_FN">Original Function Object</param>
		/// <param name="cur_FN">Modified Function Object</param>
		/// <returns>Boolean value. True if Dirty, False Otherwise</returns>
		public bool isSQLBodyDirty(Function orig_FN, Function cur_FN)
		{						
			// On the two platforms named here, the stored source is trimmed in place on orig_FN,
			// so the caller's object changes before any comparison is made.
			DataConn conn = orig_FN.Parent as DataConn;

			if(conn.DbPlatformName.ToUpper() == "OS390" || conn.DbPlatformName.ToUpper() == "AS400")
			{
				orig_FN.Source = getsourcewithoutcomments(orig_FN.Source);
			}

			if (orig_FN == null || cur_FN == null)
			{
				return false;
			}

			// When both sources are null or empty there is nothing to regenerate; if only one of
			// them is null, it counts as a change.
			if ((orig_FN.Source == null || orig_FN.Source.Length == 0) && (cur_FN.Source == null || cur_FN.Source.Length == 0))
			{
				return false;
			}

			if (orig_FN.Source == null || cur_FN.Source == null)
			{
				return true;
			}

			// The original source is reduced to its body by LocateSPBody, while the current source
			// is compared as it is. The comparison is case-sensitive, so a change of letter case
			// alone marks the body dirty.
			string test = IBMVSDesignerUtilities.LocateSPBody(orig_FN.Source);
			if(string.Compare(test, cur_FN.Source, false) != 0)
			{
				return true;
			}

			return false;
		}
		/// <summary>
		/// Cuts the text to start at whichever comes first, case-insensitively: the first "--" or
		/// the first "RETURN ". For "CREATE FUNCTION F() RETURN 1" the result is "RETURN 1".
		/// "RETURNS " does not match, because an S follows RETURN. If neither marker is found, the
		/// input comes back unchanged.
		/// </summary>
		private string getsourcewithoutcomments(string sqlbody)
		{
			string source = sqlbody.ToUpper ();
			int returnindex = source.IndexOf("RETURN ");
			int commentindex = source.IndexOf("--");
			if(commentindex >= 0 && (commentindex < returnindex || returnindex < 0))
				return sqlbody.Substring(commentindex);
			else if(returnindex >= 0)
				return sqlbody.Substring(returnindex);
			else
				return sqlbody;
		}
		/// <summary>
		/// This method returns Create SQL
		/// </summary>
		/// <param name="dbObject">Function Object</param>
		/// <returns>Returns Create SQL Data</returns>
		public override string GetCreateDDL(IFunction dbObject)
		{
			// Everything below appends to di, and the final check throws when it is non-empty, so
			// messages from an earlier call must be cleared first.
			di="";
			string retVal = "";
			// The casts are tried as scalar, then table, then plain Function, and the first one
			// that succeeds picks the branch.
			VWScalarFunction swfObject =  dbObject as VWScalarFunction;
			VWTableFunction twfObject = dbObject as VWTableFunction;
			Function pfObject = dbObject as Function;
			if(swfObject != null)
			{
				// This emits only the clauses after the function header, then a separator, an
				// optional COMMENT ON FUNCTION with the comment inserted as given, and another
				// separator.
				retVal +="RETURNS "+swfObject.ReturnDataType+"\r\n";
				retVal +="LANGUAGE "+swfObject.Language+"\r\n";
				if(swfObject.SourceData!=null&&swfObject.SourceData.Length>0)
				{
					retVal +="EXTERNAL NAME "+swfObject.SourceData+"\r\n";
					retVal +="\r\n"+Core.StatementSeparator+"\r\n";
					if(swfObject.Comment!=null&&swfObject.Comment.Length>0)
					{
						retVal +="COMMENT ON FUNCTION "+swfObject.Name+" IS '"+SQLIdentifierFormatter.FormatUserComment(swfObject.Comment)+"'\r\n";
					}
					retVal +="\r\n"+Core.StatementSeparator+"\r\n";
				}
				else
				{
						// Without source data no EXTERNAL NAME can be written, so the message is
						// recorded and the exception is thrown at once with the RETURNS and
						// LANGUAGE text built so far.
						di +=CNLS.loadString("OLEDB_FN_VALID_MISSING_SRCDATA")+"\r\n";
						if(di.Length>0)
						{
							VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2).TraceError,di);
							throw new VSCreateDDLException(di,retVal);
						}

				}


			}
			else if(twfObject!=null)
			{
				// This mirrors the scalar branch; no closing parenthesis is added after the
				// ReturnDataType text.
				retVal +="RETURNS TABLE( "+twfObject.ReturnDataType+"\r\n";
				retVal +="LANGUAGE "+twfObject.Language+"\r\n";
				if(twfObject.SourceData!=null&&twfObject.SourceData.Length>0)
				{
					retVal +="EXTERNAL NAME "+twfObject.SourceData+"\r\n";
					retVal +="\r\n"+Core.StatementSeparator+"\r\n";
					if(twfObject.Comment!=null&&twfObject.Comment.Length>0)
					{
						retVal +="COMMENT ON FUNCTION "+twfObject.Name+" IS '"+SQLIdentifierFormatter.FormatUserComment(twfObject.Comment)+"'\r\n";
					}
					retVal +="\r\n"+Core.StatementSeparator+"\r\n";
				}
				else
				{
					di +=CNLS.loadString("OLEDB_FN_VALID_MISSING_SRCDATA")+"\r\n";
					if(di.Length>0)
					{
						VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2).TraceError,di);
						throw new VSCreateDDLException(di,retVal);
					}

				}
			}
			else if(pfObject!=null)
			{
				// An empty result from addCreateFunctionTextPort throws only if di holds errors by
				// then; otherwise retVal stays empty and only the comment may follow.
				string fntext = addCreateFunctionTextPort((VWPortableFunction)pfObject);
				if(fntext.Length>0)
				{
					retVal += fntext;
					retVal += "\r\n" + Core.StatementSeparator;
				}
				else if(di.Length >0)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2).TraceError,di);
					throw new VSCreateDDLException(di,retVal);
				}

				if(pfObject.Comment!=null && pfObject.Comment.Length>0)
				{
					retVal +="\r\n"+Core.StatementSeparator+"\r\n";
					retVal +="COMMENT ON FUNCTION "+pfObject.Name+" IS '"+SQLIdentifierFormatter.FormatUserComment(pfObject.Comment)+"'\r\n";
				}
			}
			else
			{
				string error = pfObject.Server.Name + "  is not a function \r\n";
				if(di.Length >0)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2).TraceError,error);
					throw new VSCreateDDLException(error,retVal);
				}

			}

			// Any message left in di turns the built text into the DDL of the exception instead of
			// a return value.
			if(di!=null && di.Length >0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2).TraceError,di);
				throw new VSCreateDDLException(di,retVal);
			}

			return retVal;
		}


		/// <summary>
		/// This method returns Alter DDL
		/// </summary>
		/// <param name="oldDbObject">Old Function Object</param>
		/// <param name="newDbObject">New Function Object</param>
		/// <returns>Returns Alter DDL Data</returns>
		public override string GetAlterDDL(IFunction oldDbObject, IFunction newDbObject)
		{
			// sql starts as null, and concatenation treats null as empty, so a function with no
			// changes and no privilege text returns null.
			string sql = null;
			di="";


			try
			{
				Function pfnew = newDbObject as Function;
				Function pfold = oldDbObject as Function;
				if( pfold == null || pfnew == null )
					return null;


				// Any property change or a changed body forces a drop and re-create. Grant/revoke
				// text alone is produced only when nothing else differs.
				if (pfnew.IsChanged(pfold) || isSQLBodyDirty(pfold,pfnew))
				{
					sql+="\r\n" + Core.StatementSeparator + "\r\n";
					// The drop is wrapped between script options that turn errors off and then
					// back on before the create.
					sql += "-- <ScriptOptions errors= \"off\"/>";
					sql+="\r\n" + Core.StatementSeparator + "\r\n";
					sql +=this.GetDropDDL((IFunction)pfold);
					sql += "-- <ScriptOptions errors= \"on\"/>";
					sql+="\r\n" + Core.StatementSeparator + "\r\n";
					// GetCreateDDL resets di and records its messages there before throwing, so
					// after the catch below the di check rethrows them together with the combined
					// script.
					sql +=this.GetCreateDDL(pfnew);
					string grantddl = constructAlterPrivilegesSql(pfnew.Parent as DataConn, pfnew);
					if( grantddl!=null && grantddl.Trim().Length>0)
						sql += "\r\n" + Core.StatementSeparator + "\r\n" + grantddl;
				}
				else
				{
					string newprivilegeddl =constructAlterPrivilegesSql(pfold, pfnew);
					if( newprivilegeddl!=null && newprivilegeddl.Trim().Length>0)
						sql += "\n\r" + newprivilegeddl;
				}
				
			} 
			catch (VSCreateDDLException vscddlexc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2Func).TraceError, vscddlexc.StackTrace);
				sql += vscddlexc.DDL;
			}
			catch (Exception exc)
			{
				// Other exceptions are traced and their message recorded in di, so sql, holding
				// whatever was built before the failure, is thrown below.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2Func).TraceError, exc.StackTrace);
				di += exc.Message + "\r\n";
			}

			if (di != null && di.Length > 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2Func).TraceError, di);
				throw new VSCreateDDLException(di, sql);
			}

			return sql;
		}

		/// <summary>
		/// Asks the connection's routine privilege provider for statements that turn the old
		/// privilege list into the new one. Nothing is produced when either list is null or the new
		/// list is empty. A VSCreateDDLException with a message adds a localized heading and that
		/// message to di and keeps its partial DDL; other exceptions are traced and swallowed.
		/// </summary>
		protected string constructAlterPrivilegesSql(Function oldFn, Function newFn)
		{
			string ddl = "";
			
			DataConn dc= newFn.Parent as DataConn;
			
			try
			{
				// process the privileges
				if (oldFn.Privileges != null && newFn.Privileges != null && newFn.Privileges.Count > 0)
				{
					VSPrivilege privObj = dc.VsConnInst.PrivilegeRoutineObjectProvider;
				
					if (privObj != null)
						ddl += privObj.GetGrantRevokeStatement(oldFn.Privileges, newFn.Privileges, newFn);
				}
			}				
			catch (VSCreateDDLException vscddlexc)
			{
				if (vscddlexc.Message != null && vscddlexc.Message.Length>0)
				{
					di += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF")+"\r\n";
					di += vscddlexc.Message + "\r\n";
					ddl += vscddlexc.DDL;
				}
			}
			catch (Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvCommon).TraceError, exc.StackTrace);
			}
	
			return ddl;
		}


		/// <summary>
		/// Builds grant statements from the new privilege list alone, skipping everything when the
		/// connection or its VsConnInst is null, and reports errors through di the same way as the
		/// overload above.
		/// </summary>
		private string constructAlterPrivilegesSql(DataConn dc, Function newFn)
		{
			string ddl = "";

			try
			{
				// process the privileges
				if (dc != null && dc.VsConnInst != null)
				{
					VSPrivilege privObj = dc.VsConnInst.PrivilegeRoutineObjectProvider;					
					if (privObj != null)
						ddl += privObj.GetGrantRevokeStatement(newFn.Privileges, newFn);
				}
			}				
			catch (VSCreateDDLException vscddlexc)
			{
				if (vscddlexc.Message != null && vscddlexc.Message.Length>0)
				{
					di += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF")+"\r\n";
					di += vscddlexc.Message + "\r\n";
					ddl += vscddlexc.DDL;
				}
			}
			catch (Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvCommon).TraceError, exc.StackTrace);
			}
			
			return ddl;
		}

		/// <summary>
		/// This method returns the source of the Function
		/// </summary>
		/// <param name="obj">Function Object</param>
		/// <returns>Returns Create SQL Data</returns>
		public override string GetSource(IFunction obj)
		{
			// Returns exactly the GetCreateDDL text, so it throws VSCreateDDLException in the same
			// cases.
			if(obj == null)
			{
				throw new ArgumentException("GetSource");
			}

			return this.GetCreateDDL(obj);
		}

		#endregion

		#region XMLs

		/// <summary>
		/// This method returns Private Routine XML with all the duplicate privileges removed
		/// </summary>
		/// <param name="schemaName">Schema Name</param>
		/// <param name="uniqueName">Unique Name</param>
		/// <returns>Returns Private Routine XML</returns>
		public override string GetXmlDbObjectDetailsDeep(string schemaName,string uniqueName)
		{
			string xmls = base.GetXmlDbObjectDetailsDeep(schemaName,uniqueName);
			
			XmlDocument dom = new XmlDocument();
			// With a null resolver, loading does not fetch external resources that the text refers
			// to.
			dom.XmlResolver = null;
			dom.LoadXml(xmls);

			
			try
			{
				XmlNode table = null;
				table = dom.SelectSingleNode("NewDataSet/FUNCTION/PRIVILEGEROUTINES");
				
				string xmlDomAsString = "";
				// Without a privilege list, the base XML is returned unchanged.
				if (table == null)
				{
					return xmls;
				}

				// The list is copied into its own document and deduplicated there. The original
				// element is then removed and the cleaned copy imported back.
				xmlDomAsString = table.OuterXml;
				XmlDocument xmldom = new XmlDocument();
				xmldom.XmlResolver = null;
				xmldom.LoadXml(xmlDomAsString);
				XmlNodeList duplist = xmldom.SelectNodes("PRIVILEGEROUTINES/PRIVILEGEROUTINE");
				int dupcount = duplist.Count;

				for(int index = 0;index < dupcount; index++)
				{
					string exec = null;
					XmlNode privnode = duplist[index];
					// An entry already removed as a duplicate of an earlier one has no parent, so
					// it is skipped as a starting point.
					if(privnode == null || privnode.ParentNode == null)
					{
						continue;
					}

					XmlNode node = null;
					string granteevalue = null;
					string granteetypevalue = null;

					node = privnode.SelectSingleNode("GRANTEE");
					if(node != null)
					{
						granteevalue = node.InnerXml;
					}
					node = privnode.SelectSingleNode("GRANTEETYPE");
					if(node != null)
					{
						granteetypevalue = node.InnerXml;
					}

					// Each entry is compared with every later one; two entries match when both
					// their GRANTEE and their GRANTEETYPE inner XML are equal.
					for(int dupindex = index+1; dupindex < dupcount; dupindex++)
					{
						string dupgranteevalue = null;
						string dupgranteetypevalue = null;
						XmlNode dupnode = duplist[dupindex];
						if(dupnode == null)
						{
							continue;
						}

						node = dupnode.SelectSingleNode("GRANTEE");
						if(node != null)
						{
							dupgranteevalue = node.InnerXml;
						}
						node = dupnode.SelectSingleNode("GRANTEETYPE");
						if(node != null)
						{
							dupgranteetypevalue = node.InnerXml;
						}

						// On a match, the later entry's EXECUTE value is merged into the earlier
						// entry and the later entry is removed. For one grantee with EXECUTE
						// values "Y" and "G", a single entry with "G" remains.
						if(granteevalue.Equals(dupgranteevalue) && granteetypevalue.Equals(dupgranteetypevalue))
						{
							string origexec = null;
							string dupexec = null;
							node = privnode.SelectSingleNode("EXECUTE");
							if(node != null)
							{
								origexec = node.InnerText;
							}
							node = dupnode.SelectSingleNode("EXECUTE");
							if(node != null)
							{
								dupexec = node.InnerText;
								// The values are merged only when the duplicate has an EXECUTE
								// element; otherwise the duplicate is simply dropped and the first
								// entry keeps its value.
								fnessPrivilegeValues(origexec,dupexec,out exec);
								privnode.SelectSingleNode("EXECUTE").InnerText = exec;
							}
							dupnode.ParentNode.RemoveChild(dupnode);
						}
					}
				}
				// ImportNode is needed because the cleaned list belongs to another document. The
				// list is appended as the last child of FUNCTION, so its position there can differ
				// from the input.
				table.ParentNode.RemoveChild(table);
				XmlNode privileges1 = dom.ImportNode(xmldom.DocumentElement,true);
				XmlNode parentnode = dom.DocumentElement.SelectSingleNode("FUNCTION");
				if(parentnode != null)
				{
					parentnode.AppendChild(privileges1);
				}

			}
			catch(Exception ex)
			{
				// Failures are traced, and dom is returned in whatever state it reached.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvCommon).TraceError, "Error in massaging xml for duplicates for Privileges in VSfnDB2 ");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvCommon).TraceError, ex.Message);
			}
			
			return dom.OuterXml;
		}
		/// <summary>
		/// Merges two flags, ignoring case. Equal values return the first as given; otherwise "G"
		/// on either side wins, then "Y", and failing both the second value is returned. So "y" and
		/// "N" give "Y", and "N" and "n" give "N". Both inputs must be non-null, since ToUpper is
		/// called on each.
		/// </summary>
		public void fnessPrivilegeValues(string origValue, string availValue, out string value)
		{
			if(origValue.ToUpper().Equals(availValue.ToUpper()))
			{
				value = origValue;
				return;
			}
			else if(origValue.ToUpper().Equals("G") || availValue.ToUpper().Equals("G"))
			{
				value = "G";
				return;
			}
			else if(origValue.ToUpper().Equals("Y") || availValue.ToUpper().Equals("Y"))
			{
				value = "Y";
				return;
			}
			value = availValue;
			return;

		}
		#endregion

		#region  comments
		/// <summary>
		/// This method returns sql for comments.
		/// </summary>
		/// <param name="dbObject"> IFunction object</param>
		/// <returns>sql for the Function comments</returns>
		public override string GetComments(IFunction dbObject)
		{
			string sql = null;
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2Func).TraceInfo);
				IFunction newFunction = dbObject;
				if (newFunction == null)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2Func).TraceError,"Function object is null ");
					return null;
				}
				// returnsParamType stays empty, so generateCommentsText adds only line breaks
				// after its statement.
				string returnsParamType = "";
				if (newFunction.Comment.Trim().Length != 0)
				{
					sql += generateCommentsText(newFunction, returnsParamType);
				}

				Function pf = dbObject as Function;
				if(pf != null)
				{
					string retvarcomment = null;
					// A return-variable comment is written only when both the comment and
					// ReturnDataType are set. Since retvarcomment is null otherwise, appending it
					// adds nothing.
					if(!VSConnectionUtil.IsNullOrEmpty(pf.ReturnVariableComment))
					{
						if(!VSConnectionUtil.IsNullOrEmpty(pf.ReturnDataType))
							retvarcomment = "COMMENT ON Specific Function " + pf.Server.Name + ".\""+ pf.ReturnDataType + "\" IS '"+ pf.ReturnVariableComment +"'  \r\n";
					}
					sql+= retvarcomment;
					retvarcomment = null;

					if(pf.Parameters != null)
					{
						// One statement is written for each parameter with a comment, qualified by
						// the server name, the quoted function name and the quoted parameter name.
						for(int i = 0; i < pf.Parameters.Count; i++)
						{
							Parameter prm = (Parameter)pf.Parameters[i];
							if(!VSConnectionUtil.IsNullOrEmpty(prm.Comment))
								sql+= "COMMENT ON PARAMETER " + pf.Server.Name + ".\"" + pf.Name + "\".\"" + prm.Name + "\" IS '"+ SQLIdentifierFormatter.FormatUserComment(prm.Comment) + "' \r\n";
						}
					}

				}

			}
			catch (Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2Func).TraceError, "Error in code generation for comments");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2Func).TraceError, exc.Message);
			}
			return sql;
		}


		/// <summary>
		/// This method returns sql for comments.
		/// </summary>
		/// <param name="oldDbObject"> Old IFunction object</param>
		/// <param name="newDbObject"> New IFunction object</param>
		/// <returns>sql for the modified Function comments</returns>
		public override string GetComments(IFunction oldDbObject, IFunction newDbObject)
		{
			string sql = null;
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2Func).TraceInfo);
				IFunction oldFunction = oldDbObject;
				IFunction newFunction = newDbObject;
				if (newFunction == null)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2Func).TraceError,"Function object is null ");
					return null;
				}
				string returnsParamType = "";
				// Only the function's own comment is regenerated, and only when IsPropertyChanged
				// reports a difference; parameter and return-variable comments are not handled
				// here.
				if (UIUtilities.IsPropertyChanged(oldFunction.Comment,newFunction.Comment))
				{
					sql += generateCommentsText(newFunction, returnsParamType);
				}
				
				
			}
			catch (Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2Func).TraceError, "Error in code generation for comments");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProvDB2Func).TraceError, exc.Message);
			}
			return sql;
		}

		/// <summary>
		/// With no specific name, writes COMMENT ON FUNCTION with an optional schema prefix.
		/// Otherwise it writes COMMENT ON SPECIFIC FUNCTION with the names joined by
		/// CombineTheNames. The comment text goes through FormatUserComment, and non-Function
		/// objects yield null.
		/// </summary>
		private string generateCommentsText(IFunction dbObject, string returnType)
		{
			string retVal = null;
			Function func = dbObject as Function;
			if (func != null)
			{
				if (func.SpecificName == null || func.SpecificName.Length == 0)
				{
					retVal += "COMMENT ON FUNCTION ";
					if (func.RoutineSchema != null && func.RoutineSchema.Length > 0)
					{
						retVal += func.RoutineSchema + ".";
					}
					retVal += func.RoutineName + " IS '";
					retVal += SQLIdentifierFormatter.FormatUserComment(func.Comment); 
					retVal += "'\r\n" + returnType + "\r\n";
				}
				else
				{
					retVal += "COMMENT ON SPECIFIC FUNCTION " + SQLIdentifierFormatter.CombineTheNames( func.RoutineSchema , func.SpecificName , null ) + " IS '";
					retVal += SQLIdentifierFormatter.FormatUserComment(func.Comment); 
					retVal += "'\r\n" + returnType + "\r\n";
				}
			}
			return retVal;
		}

		#endregion
	}
}
