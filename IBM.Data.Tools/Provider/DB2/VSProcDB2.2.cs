/*
 * Builds DB2 stored-procedure scripts and metadata for the designer: drop-and-recreate or
 * grant/revoke scripts, COMMENT ON statements, de-duplicated privilege XML and result-set
 * definitions, and it publishes procedures as web services. GetAlterDDL chooses the kind of
 * script, and the privilege helpers report their problems through the shared validationErrors
 * field, which GetAlterDDL clears first and checks last, throwing with the partial script when
 * anything was collected. DeriveResultSetsDS first reads result-set XML stored through
 * GetRoutineResultSets, derives it from a command only when none is stored, and then stores it.
 * When derivation fails, a modal dialog opens so the user can supply the definition.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Widgets;


namespace IBM.Data.Tools.Provider.DB2 
{
	/// <summary>
	/// DB2 version of the procedure provider, used when the connection's provider is DB2.
	/// </summary>
	public class VSProcDB2 : VSProc
	{
		/// <summary>
		/// Copied from Core.StatementSeparator at construction and placed on its own line between
		/// the sections of every alter script.
		/// </summary>
		public string	statementSeparator;
		/// <summary>
		/// Instance-wide error text: GetAlterDDL clears it, the constructAlterPrivilegesSql
		/// overloads append to it, and a non-empty value at the end of GetAlterDDL makes it throw.
		/// </summary>
		public string	validationErrors = "";
		public VSProcDB2(VSConnection vsConnection)
			: base(vsConnection)
		{
			statementSeparator = Core.StatementSeparator;
			return ;
		}
		public override void CreateUIParamPropertyInst()
		{
            // Gives the parameter-properties UI the same connection this provider uses.
            UIParamPropertiesInst = new SPParamPropertiesDB2(VsConnectionInst);
			return ;
		}

		public override bool DeployXSRWebService(string schemaName, string objectName, string xsrschema, string xsrname)
		{
			VSCommand			cmdObject;

			// The name is schema and object joined with a dot exactly as passed, with no quoting;
			// the command is then marked as a stored-procedure call for the web-service provider.
			cmdObject = VsConnectionInst.CreateCommand(schemaName + "." + objectName);
			cmdObject.DbCommandInst.CommandType	= CommandType.StoredProcedure;
					
			return VsConnectionInst.MSWebServiceProvider.DeployXSRWebService(schemaName, objectName, cmdObject.DbCommandInst, xsrschema, xsrname);
		}

		public override bool DeployMSWebService(string schemaName, string objectName)
		{
			VSCommand			cmdObject;

			cmdObject = VsConnectionInst.CreateCommand(schemaName + "." + objectName);
			cmdObject.DbCommandInst.CommandType	= CommandType.StoredProcedure;
					
			return VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName, cmdObject.DbCommandInst);
		}

		public override bool DeployIBMWebService(string schemaName, string objectName)
		{
			VSCommand			cmdObject;

			cmdObject = VsConnectionInst.CreateCommand(schemaName + "." + objectName);
			cmdObject.DbCommandInst.CommandType	= CommandType.StoredProcedure;
					
			return VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, cmdObject.DbCommandInst);
		}

		/// <summary>
		/// Returns a drop-then-create script when the procedure can be altered or its SQL body
		/// changed, and otherwise only the privilege changes. For example, the drop branch yields a
		/// blank line, separator, errors-off marker, separator, the DROP text, the errors-on
		/// marker, separator, then the CREATE text. Concatenation onto the initial null works
		/// because C# treats null as empty.
		/// </summary>
		public override string GetAlterDDL(IProcedure oldDbObject, IProcedure newDbObject)
		{
			string	strSQL = null;

			// Must be cleared before the privilege helper runs; otherwise errors left from an
			// earlier call would make this call throw as well.
			validationErrors="";
			try 
			{  // We need the current value which is the modified object
				DB2Procedure	oldsp = oldDbObject as DB2Procedure;
				DB2Procedure	sp = newDbObject as DB2Procedure;
				// Non-DB2 objects yield null before any error check, so nothing is thrown for
				// them.
				if (oldsp == null || sp == null)
				{
				    return null;								
				}
						
				// This branch and the body-dirty branch emit the same drop/create script; only the
				// unchanged-body case below falls through to privileges alone.
				if (sp.AlterSupported(oldsp))
				{
					strSQL = strSQL + "\r\n" + statementSeparator + "\r\n";
					strSQL += "-- <ScriptOptions errors= \"off\"/>";
					strSQL = strSQL + "\r\n" + statementSeparator + "\r\n";
       				// The drop sits between the errors-off and errors-on markers, so only the DROP
       				// statement runs with errors turned off.
       				strSQL += GetDropDDL(oldsp);
					strSQL += "-- <ScriptOptions errors= \"on\"/>";
					strSQL = strSQL + "\r\n" + statementSeparator + "\r\n";
					strSQL += GetCreateDDL(sp);
				}
				else if (isSQLBodyDirty(oldsp,sp))
				{
					strSQL = strSQL + "\r\n" + statementSeparator + "\r\n";
					strSQL += "-- <ScriptOptions errors= \"off\"/>";
					strSQL = strSQL + "\r\n" + statementSeparator + "\r\n";
					strSQL += GetDropDDL(oldsp);			
					strSQL += "-- <ScriptOptions errors= \"on\"/>";
					strSQL = strSQL + "\r\n" + statementSeparator + "\r\n";
					strSQL += GetCreateDDL(sp);
				}
				else
				{
					// Reached only when neither a drop/create nor a body change applies; blank or
					// null results add nothing, so strSQL can stay null.
					string	alterPrivilegesSql = constructAlterPrivilegesSql(oldsp, sp);
					if(alterPrivilegesSql!=null)
					{
						if(alterPrivilegesSql.Trim().Length>0)
						{
							strSQL += "\n\r" + alterPrivilegesSql;
						}
					}
				}
			} 
			catch(VSCreateDDLException e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, e.StackTrace);
				// Keeps whatever DDL the exception carries, so the caller still gets a partial
				// script; other exceptions below are traced and their message recorded.
				strSQL += e.DDL;
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, ex.StackTrace);
				validationErrors = validationErrors + ex.Message + "\r\n";
			}
			if (validationErrors != null && validationErrors.Length > 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, validationErrors);
				// The exception carries both the collected messages and the script built so far.
				throw new VSCreateDDLException(validationErrors, strSQL);
			}
			return strSQL;
		}

		/// <summary>
		/// Returns null for a null procedure or a blank comment; otherwise returns a single COMMENT
		/// ON statement.
		/// </summary>
		public override string GetComments(IProcedure dbObject)
		{
			string	strSQL = null;

			try 
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceInfo);
				IProcedure	sp = dbObject;
				if(sp == null)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, "Table object is null ");
					return null;
				}
				if(sp.Comment != null && sp.Comment.Trim().Length > 0)
				{
					string	instanceName = null;
					if (UIUtilities.IsInstanceModalitySupported())
					{
						// When instance modality is supported, "@" goes on its own line after the
						// statement; otherwise a null instanceName leaves that line empty.
						instanceName = "@";
					}
					strSQL += GenerateCommentSql(sp, instanceName);
				}
			}
			catch (Exception exceptionObject)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, "Error in code generation for comments");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, exceptionObject.Message);
			}
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, strSQL);
			return strSQL;
		}
		/// <summary>
		/// Emits a comment statement for the new object only when its comment differs from the old
		/// one. Only the old object is null-checked; a null new object throws inside the try and is
		/// caught, so null is returned.
		/// </summary>
		public override string GetComments(IProcedure oldDbObject, IProcedure newDbObject)
		{
			string	strSQL = null;

			try 
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceInfo);
				IProcedure	sp = oldDbObject;
				IProcedure	tb = newDbObject;
				if(oldDbObject == null)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, "Procedure object is null ");
					return null;
				}
				if(UIUtilities.IsPropertyChanged(sp.Comment, tb.Comment) == true)
				{
					string	instanceName = null;
					if (UIUtilities.IsInstanceModalitySupported())
					{
						instanceName = "@";
					}
					strSQL += GenerateCommentSql(tb, instanceName);
				}
			}
			catch (Exception exceptionObject)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, "Error in code generation for comments");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, exceptionObject.Message);
			}
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, strSQL);
			return strSQL;
		}
		/// <summary>
		/// Uses the COMMENT ON SPECIFIC PROCEDURE form whenever a specific name exists. Otherwise
		/// it falls back to schema.routine, written unquoted with the schema omitted when empty,
		/// and that fallback works only for Procedure instances; anything else gives null.
		/// </summary>
		private string GenerateCommentSql(IProcedure dbObject, string instanceName)
		{
			string	strSQL = null;
			
			if ((dbObject != null) && (dbObject.SpecificName != null) && (dbObject.SpecificName.Length > 0))
			{
				strSQL += "COMMENT ON SPECIFIC PROCEDURE " + SQLIdentifierFormatter.CombineTheNames(dbObject.SchemaName, dbObject.SpecificName, null)
						+ " IS " + "'" 
						+ Utilities.Common.SQLIdentifierFormatter.FormatUserComment(dbObject.Comment) 
						+ "'" 
						+ "\r\n" + instanceName + "\r\n";
			}
			else
			{
				Procedure	spObject = dbObject as Procedure;
				if(spObject != null)
				{
					strSQL += "COMMENT ON PROCEDURE ";
					if(spObject.SchemaName != null && spObject.SchemaName.Length != 0)
					{
						strSQL = strSQL + spObject.SchemaName + "."; 
					}				
					strSQL += spObject.RoutineName + " IS " + "'" 
							+ Utilities.Common.SQLIdentifierFormatter.FormatUserComment(dbObject.Comment) 
							+ "'" 
							+ "\r\n" + instanceName + "\r\n";
				}
			}
			return strSQL;
		}
		protected string constructAlterPrivilegesSql(DB2Procedure oldsp,
													 DB2Procedure newsp)
		{
			string		strSQL 	= "";
			// A parent that is not a DataConn leaves this null, and the resulting exception is
			// caught below and yields an empty string.
			DataConn	dbConn 	= newsp.Parent as DataConn;
			
				
			try
			{
				// Runs only when both lists exist and the new one has entries, so a new, empty
				// privilege list generates no revokes, even if the old list had grants.
				if(oldsp.Privileges != null) 
				{
					if(newsp.Privileges != null) 
					{
						if(newsp.Privileges.Count > 0)
						{
							VSPrivilege	privilegeProvider = dbConn.VsConnInst.PrivilegeRoutineObjectProvider as VSPrivilege;
							if(privilegeProvider != null)
							{
								// The provider works out the grant/revoke difference between the
								// old and new lists for this procedure.
								strSQL += privilegeProvider.GetGrantRevokeStatement(oldsp.Privileges, newsp.Privileges, newsp);
							}
						}
					}
				}
			}
			catch (VSCreateDDLException _vscrex)
			{
				// An exception with an empty or null message is swallowed without recording
				// anything; otherwise a localized heading, the message and its DDL are kept.
				if (_vscrex.Message != null)
				{
					if (_vscrex.Message.Length > 0)
					{
						validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
						validationErrors = validationErrors + _vscrex.Message + "\r\n";
						strSQL += _vscrex.DDL;
					}
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGES).TraceError, e.StackTrace);
				return strSQL;
			}
			
			return strSQL; 
		}
		/// <summary>
		/// Same error handling as the overload above, but it passes only the new procedure's list,
		/// so the provider builds statements from that full list rather than from a difference.
		/// </summary>
		protected string constructAlterPrivilegesSql(DB2Procedure newsp)
		{
			string		strSQL 	= "";
			DataConn	dbConn 	= newsp.Parent as DataConn;

			try
			{
				if(newsp.Privileges != null) 
				{
					if(newsp.Privileges.Count > 0)
					{
						VSPrivilege	privilegeProvider = dbConn.VsConnInst.PrivilegeRoutineObjectProvider as VSPrivilege;
						if(privilegeProvider != null)
						{
							strSQL += privilegeProvider.GetGrantRevokeStatement(newsp.Privileges, newsp);
						}
					}
				}
			}
			catch (VSCreateDDLException _vscrex)
			{
				if (_vscrex.Message != null)
				{
					if (_vscrex.Message.Length > 0)
					{
						validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
						validationErrors = validationErrors + _vscrex.Message + "\r\n";
						strSQL += _vscrex.DDL;
					}
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGES).TraceError, e.StackTrace);
				return strSQL;
			}

			return strSQL; 
		} 


		//********************************************************//
		// In UDB, for Procedures, sometimes execute privileges   //
		// will be listed multiple times (in case of               //
		// database-level privileges). If we don't remove the     //
		// duplicates, UI might cause errors. 				 		  //
		//********************************************************//
		public override string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
		{
			// Any failure inside the try leaves mainDoc untouched, because the cleaned copy
			// replaces the original only at the end; the unmodified XML is then returned.
			string		xmlString = base.GetXmlDbObjectDetailsDeep(schemaName, uniqueName);
			XmlDocument	mainDoc = new XmlDocument();
			mainDoc.LoadXml(xmlString);

			try
			{
				string	tmp = "";
				XmlNode	temp = null;
				temp = mainDoc.SelectSingleNode("NewDataSet/SP/PRIVILEGEROUTINES");
				if (temp != null)
				{
					// The privilege subtree is copied into its own document so that rows can be
					// removed from it while the main document keeps the original until the swap.
					tmp = temp.OuterXml;
					XmlDocument	doc = new XmlDocument();
					doc.LoadXml(tmp);
					XmlNodeList	nodes = doc.SelectNodes("PRIVILEGEROUTINES/PRIVILEGEROUTINE");
					int			numOfNodes = nodes.Count;
					XmlNode		node;
					// Compares each row with every later row, which is quadratic in the number of
					// rows. A later row with the same GRANTEE and GRANTEETYPE has its EXECUTE
					// value merged into the earlier row and is then removed.
					for (int i = 0; i < numOfNodes; ++i)
					{
						node = nodes[i];
						if (node == null)
							continue;

						XmlNode		subNode;
						string		privileges;
						
						// Rows removed by an earlier pass no longer have a parent, so this check
						// skips them when the outer loop reaches them.
						if (node.ParentNode != null)
						{
							string		granteeType;
							string		grantor;
							
							subNode		= null;
							granteeType	= null;
							grantor		= null;
							subNode		= node.SelectSingleNode("GRANTEE");
							if (subNode != null)
							{
								grantor = subNode.InnerXml;
							}
							subNode = null;
							subNode	= node.SelectSingleNode("GRANTEETYPE");
							if (subNode != null)
							{
								granteeType = subNode.InnerXml;
							}
							for (int j = i + 1; j < numOfNodes; ++j)
							{
								XmlNode		subSubNode;
								string		grantor1, granteeType1;
								
								subSubNode		= null;
								grantor1		= null;
								granteeType1	= null;
								subSubNode		= nodes[j];
								if (subSubNode == null)
									continue;
								subNode = subSubNode.SelectSingleNode("GRANTEE");
								if (subNode != null)
								{
									grantor1 = subNode.InnerXml;
								}
								subNode = null;
								subNode = subSubNode.SelectSingleNode("GRANTEETYPE");
								if (subNode != null)
								{
									granteeType1 = subNode.InnerXml;
								}
								// A missing GRANTEE or GRANTEETYPE in the outer row leaves grantor
								// or granteeType null, so this line throws and the outer catch
								// returns the original XML.
								if (grantor.Equals(grantor1) && granteeType.Equals(granteeType1))
								{
									subNode = null;
									subNode = node.SelectSingleNode("Execute".ToUpper());
									if (subNode != null)
									{
										privileges = subNode.InnerText;
									}
									else
									{
										privileges = null;
									}
									string	privileges1;

									subNode = null;
									subNode = subSubNode.SelectSingleNode("Execute".ToUpper());
									if (subNode != null)
									{
										privileges1 = subNode.InnerText;
										// A null first value makes processPrivilegeValues throw,
										// which also ends in the outer catch.
										processPrivilegeValues(privileges, privileges1, out privileges);

										node.SelectSingleNode("Execute".ToUpper()).InnerText = privileges;
									}
									subNode = null;
									subNode = subSubNode.ParentNode;
									if (subNode != null)
									{
										subNode.RemoveChild(subSubNode);
									}
								}
							}
						}
					}
					// Swaps the cleaned list in: the original node is removed, and the imported
					// copy becomes the last child of SP.
					temp.ParentNode.RemoveChild(temp);
					XmlNode		impNode = mainDoc.ImportNode(doc.DocumentElement, true);
					XmlNode		spNode = mainDoc.DocumentElement.SelectSingleNode("SP");
					if (spNode != null)
					{
						spNode.AppendChild(impNode);
					}
				}
				else
				{
					return xmlString;
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGES).TraceError, "Error in massaging xml for duplicates for Privileges in VSProcDB2 ");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGES).TraceError, e.Message);
			}
			return mainDoc.OuterXml;
		}


		/// <summary>
		/// Merges two privilege flags by rank: G beats Y, and Y beats anything else. Equal flags,
		/// ignoring case, keep the first spelling. For example ("Y","G") gives "G", ("N","Y") gives
		/// "Y", ("y","Y") gives "y", and ("N","X") gives "X".
		/// </summary>
		public void processPrivilegeValues(string origValue, string availValue,out string value)
		{
			if(origValue.ToUpper().Equals(availValue.ToUpper()))
				value = origValue;
			else if(origValue.ToUpper().Equals("G"))
				value = "G";
			else if(origValue.ToUpper().Equals("Y"))
				value = availValue.ToUpper().Equals("G") ? "G" : "Y";
			else value=availValue;	
		}

		public override DataSet DeriveResultSetsDS(string schemaName, string uniqueName)
		{
			if (schemaName == null || schemaName.Length == 0)
			{
				throw new ArgumentException("DeriveResultSets");
			}
			if (uniqueName == null || uniqueName.Length == 0)
			{
				throw new ArgumentException("DeriveResultSets");
			}

			DataSet	result = null;

			// Stored XML, when present, wins, and the database is not queried again.
			string	xmlString = GetRoutineResultSets(schemaName, uniqueName);
			if (xmlString == null || xmlString.Length == 0)
			{
				VSCommand	cmdObject = GetDeriveResultSetRoutineCmd(schemaName, uniqueName);
				if (cmdObject == null)
				{
					throw new VSProviderException("GetDeriveResultSetRoutineCmd failed");
				}
				result = DeriveResultSetsFromCommand(schemaName, uniqueName, cmdObject);
				xmlString = result.GetXml();
				XmlDocument	xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(xmlString);

				// A dataset with no rows serializes to an empty root, so nothing is stored and the
				// next call derives again.
				if (xmlDoc.DocumentElement.ChildNodes.Count != 0)
				{
					SetRoutineResultSets(schemaName, uniqueName, xmlString);
				}
				// Rereads the stored form so that both paths build the table the same way; when
				// nothing was stored, the derived dataset is returned as is.
				xmlString = GetRoutineResultSets(schemaName, uniqueName);
			}
			if (xmlString != null && xmlString.Length != 0)
			{
				DataTable	table = VSProviderUtil.GetVSDataTableFromXmlStr(xmlString);

				//bugfix 31618
				if (table.DataSet != null)
				{
					// A table that already belongs to a dataset is returned through that dataset,
					// because adding it to a second one would throw.
					return table.DataSet;
				}
									
				result = new DataSet();
				result.Tables.Add(table);
			}
			return result;
		}


        /// <summary>
        /// Unlike the overload above, this always derives from the given command and stores the
        /// XML, even when it is empty.
        /// </summary>
        public override DataSet DeriveResultSetsDS(string schemaName, string uniqueName, VSCommand vsCmd)
		{
			DataSet	resultSet = DeriveResultSetsFromCommand(schemaName, uniqueName, vsCmd);
			String	resultSetXml = resultSet.GetXml();
			SetRoutineResultSets(schemaName, uniqueName, resultSetXml);
			return resultSet;
		}

        private DataSet DeriveResultSetsFromCommand(string schemaName, string uniqueName, VSCommand vsCmd)
		{
			if (schemaName == null)
			{
				throw new ArgumentException("DeriveResultSets");
			}
			if (uniqueName == null)
			{
				throw new ArgumentException("DeriveResultSets");
			}
			if (schemaName == null || uniqueName == null || vsCmd == null
				|| schemaName.Length == 0 || uniqueName.Length == 0)
			{
				throw new ArgumentException("DeriveResultSets");
			}

			schemaName = schemaName.Trim();
			uniqueName = uniqueName.Trim();
            DataSet resultSet = null;
			
			try
			{
				resultSet = vsCmd.DeriveResultSets();
				// add procSchema and procName to the result-set tables
				foreach (DataTable table in resultSet.Tables)
				{
					// Every derived table gets three columns stamped with the trimmed schema, the
					// unique name and its own table name, so stored rows identify their procedure
					// and result set.
					table.Columns.Add(new DataColumn("PROCSCHEMA", typeof(string)));
					table.Columns.Add(new DataColumn("SPECIFICNAME", typeof(string)));
					table.Columns.Add(new DataColumn("RSName", typeof(string)));

					foreach (DataRow row in table.Rows)
					{
						row["PROCSCHEMA"] = schemaName;
						row["SPECIFICNAME"] = uniqueName;
						row["RSName"] = table.TableName;
					}
				}

				cleanUpDatasetForMsBug(ref resultSet);				
			}
			catch (Exception e)
			{
				// bug 30953
				try
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.GENERAL).TraceInfo, "Error discovering result set. Now trying to open UI" + e.Message);
					
					string connName = VsConnectionInst.DataConn.ConnectionName;
					// The connection name is replaced only when FixConnNameInVSCache reports
					// success through its out value.
					if (VSServiceProvider.FixConnNameInVSCache(this.VsConnectionInst.DataConn.ConnString, this.VsConnectionInst.DataConn.InvariantName, out connName))
					{
						VsConnectionInst.DataConn.ConnectionName = connName;
					}

					VSProc				procedures = VsConnectionInst.ProceduresFolderProvider;
					string				xmlString = VsConnectionInst.GetXml();
					string				headingDef = "";
					VSCommand			deriveResultSetCmdObject = procedures.GetDeriveResultSetRoutineCmd(schemaName, uniqueName);

					// switch to getResultSetDef to properly display large system tables
					resultSet = new DataSet();
					try
					{
                        resultSet = getResultSetDefDataset(VsConnectionInst, schemaName, uniqueName);
                        cleanUpDatasetForMsBug(ref resultSet);
					}
					catch(Exception){}
					headingDef = procedures.GetXmlDbObjectDetails(schemaName, uniqueName);
					// Loads the procedure's detail XML into a DB2Procedure just to take its Name
					// as the dialog heading.
					DB2Procedure	headingObj = new DB2Procedure(VsConnectionInst.DataConn);
					(headingObj as Core).SetXML(headingDef);
					string	rsHeading = headingObj.Name;
					VSConnection	vsConnectionInst = VsConnectionInst;

					ResultsetDefdlg resultSetDlg = null;
					resultSetDlg = new ResultsetDefdlg();
					
					resultSetDlg.Initialize(resultSet,
											deriveResultSetCmdObject,
											schemaName,
											rsHeading,
											uniqueName,
											vsConnectionInst,
											xmlString);
					((Form)resultSetDlg).StartPosition = FormStartPosition.CenterScreen;
					((Form)resultSetDlg).ShowDialog();
				}
				catch (Exception ex)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.GENERAL).TraceInfo, "Error showing result set definition UI" + ex.Message);
					// When the dialog cannot be shown, the user sees a localized error and the
					// method still returns the current resultSet.
					MessageBox.Show(CNLS.loadString("Error_Rs"));
				}
			}

			return resultSet;
		}

		/// <summary>
		/// Null procedures, or both bodies null or empty, mean not dirty; exactly one null body
		/// means dirty.
		/// </summary>
		public bool isSQLBodyDirty(DB2Procedure orig_SP, DB2Procedure cur_SP)
		{
			if (cur_SP == null)
			{
				return false;
			}
			if (orig_SP == null)
			{
				return false;
			}
			// bug 30649
			if (String.IsNullOrEmpty(orig_SP.NewBody) && String.IsNullOrEmpty(cur_SP.NewBody))
			{
				return false;
			}
			string	curBody = "";
			if (orig_SP.NewBody == null || cur_SP.NewBody == null)
			{
				return true;
			}
			// Only the original goes through LocateSPBody; the current NewBody is compared
			// unchanged, case-sensitive and culture-aware.
			curBody = IBMVSDesignerUtilities.LocateSPBody(orig_SP.NewBody);
			if (String.Compare(curBody, cur_SP.NewBody, false) != 0)
			{
				return true;
			}
			return false;
		}		
          
		public override bool IsLarge(DbParameter parameter)
		{
			// The direct cast throws for any parameter that is not a DB2Parameter.
			IBM.Data.DB2.DB2Parameter param = (IBM.Data.DB2.DB2Parameter)parameter;
			
			// Binary and long or LOB character types count as large; plain VarChar and Char do
			// not.
			if (param.DB2Type == IBM.Data.DB2.DB2Type.VarBinary ||
				param.DB2Type == IBM.Data.DB2.DB2Type.Blob ||
				param.DB2Type == IBM.Data.DB2.DB2Type.Clob ||
				param.DB2Type == IBM.Data.DB2.DB2Type.LongVarBinary ||
				param.DB2Type == IBM.Data.DB2.DB2Type.LongVarChar)
					return true;

			return false;
		}

		public override bool IsXml(DbParameter parameter)
		{
			IBM.Data.DB2.DB2Parameter param = (IBM.Data.DB2.DB2Parameter)parameter;
			
			// Accepts either the generic DbType.Xml or DB2's own Xml type.
			if (param.DbType == DbType.Xml || param.DB2Type == IBM.Data.DB2.DB2Type.Xml)
					return true;

			return false;
		}
	}
}
