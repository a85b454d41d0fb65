using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.DB2; 
using IBM.Data.Tools.Common; 
using IBM.Data.Tools.db2vcxml; 
using IBM.Data.Tools.Utilities.Common;  
using IBM.Data.Tools.WebService.Common; 

namespace IBM.Data.Tools.Provider.Common
{
	public class DadxUtil
	{
		internal static DB2DataAdapter da;

		//Types Mapping
		public class XmlType
		{
			public const string xml_long = "xsd:long";
			public const string xml_string = "xsd:string";
			public const string xml_date = "xsd:date";
			public const string xml_decimal = "xsd:decimal";
			public const string xml_double = "xsd:double";
			public const string xml_int = "xsd:int";
			public const string xml_float = "xsd:float";
			public const string xml_short = "xsd:short";
			public const string xml_time = "xsd:time";
			public const string xml_dateTime = "xsd:dateTime";
			public const string xml_byte = "xsd:byte";
		}

		/// <summary>
		/// Loads the base template; the description goes into the first child of the root only when
		/// that child is an operation element.
		/// </summary>
		internal static bool generateDadxTemplate(IBMWebServiceDlg wsUI, out XmlDocument doc)
		{
			bool bRet = false;
			doc = null;
			try
			{
				doc = null;
				//Generate the DADX template.
				if (XmlUtil.bIsValidXml(WebServiceUtil.dadxTemplate, out doc))
				{
					if (StringUtil.bIsStringValid(wsUI.WsCtl.WsdlDescr))
					{
						XmlNode docNode = doc.DocumentElement.FirstChild;
						if (docNode != null && string.Compare(docNode.Name, "dadx:operation") == 0)
							docNode.InnerText = wsUI.WsCtl.WsdlDescr;
					}
					bRet = true;
				}
				else
				{
					bRet = false;
				}
			}
			catch
			{
				bRet = false; ;
			}

			return bRet;
		}

		/// <summary>
		/// Returns false with a null string when there is no adapter or the template cannot be
		/// loaded; otherwise the string is produced even if generating the operations failed.
		/// </summary>
		public static bool generateDadx(DB2DataAdapter db2Da, IBMWebServiceDlg wsUI, out string dadxStr)
		{
			bool bRet = false;
			dadxStr = null;
			try
			{
				if (db2Da == null)
					return bRet;
				XmlDocument doc = null;
				//Generate the DADX template.
				if (generateDadxTemplate(wsUI, out doc))
				{
					bRet = generateAdapterDadx(db2Da, wsUI, ref doc);
					//Here doc is loaded with dadx file
					dadxStr = doc.OuterXml;
				}
			}
			catch
			{
				bRet = false;
			}
			return bRet;
		}

		/// <summary>
		/// Appends the select, insert, update and delete operations in that order, each only when
		/// it is included and its statement is not empty.
		/// </summary>
		internal static bool generateAdapterDadx(DB2DataAdapter da, IBMWebServiceDlg wsUI, ref XmlDocument dadxTemplateDoc)
		{
			bool bRet = false;
			bool bAll = true;
			try
			{
				// The method reports true only when nothing throws and every included step
				// succeeded.
				if (wsUI.WsCtl.IncudeSelect && StringUtil.bIsStringValid(wsUI.WsCtl.SelectStmt))
				{
					//SELECT. This will append queries to the template.
					bAll &= generateSelectDadx(da.SelectCommand, wsUI, ref dadxTemplateDoc);
				}

				if (wsUI.WsCtl.IncludeInsert && StringUtil.bIsStringValid(wsUI.WsCtl.InsertStmt))
				{
					//INSERT. will append update statement
					bAll &= generateCommandDadx(da.InsertCommand, wsUI, DACommandTypes.INSERT, ref dadxTemplateDoc);
				}

				if (wsUI.WsCtl.IncludeUpdate && StringUtil.bIsStringValid(wsUI.WsCtl.UpdateStmt))
				{
					//UPDATE. Will append update statement
					bAll &= generateCommandDadx(da.UpdateCommand, wsUI, DACommandTypes.UPDATE, ref dadxTemplateDoc);
				}

				if (wsUI.WsCtl.IncludeDelete && StringUtil.bIsStringValid(wsUI.WsCtl.DeleteStmt))
				{
					//DELETE. Will append update statement
					bAll &= generateCommandDadx(da.DeleteCommand, wsUI, DACommandTypes.DELETE, ref dadxTemplateDoc);
				}


				//The following is done since we generate SELECT first before we append all statements into doc
				XmlNode node = dadxTemplateDoc.DocumentElement.FirstChild;
				while (node != null)
				{
					if (string.Compare(node.Name, "dadx:documentation") == 0)
					{
						//set the ws desription
						node.InnerText = wsUI.WsCtl.WsdlDescr;
						break;
					}
					node = node.NextSibling;
				}

				bRet = bAll;
			}
			catch
			{
				bRet = false;
			}
			return bRet;
		}//end of generateAdapterDadx

		/// <summary>
		/// Builds one "Select" operation, a query or a call for stored procedures, fills in its
		/// statement and parameters, and appends it to the root of dadxTemplateDoc.
		/// </summary>
		internal static bool generateSelectDadx(DB2Command cmd, IBMWebServiceDlg wsUI, ref XmlDocument dadxTemplateDoc)
		{
			bool bRet = false;
			if (wsUI == null)
				return bRet;
			try
			{
				XmlDocument docSelect = new XmlDocument();
				string template = null;
				if (cmd.CommandType == CommandType.StoredProcedure)
					template = WebServiceUtil.dadxCallTemplate;
				else
					template = WebServiceUtil.dadxSelectTemplate;
				if (XmlUtil.bIsValidXml(template, out docSelect))
				{
					bRet = false;
					//get "query" node
					XmlNode queryNode = docSelect.DocumentElement;
					if (queryNode != null)
					{
						//check to see if we need to include select
						if (queryNode.Attributes != null && queryNode.Attributes["name"] != null
						    && wsUI.WsCtl.IncudeSelect)
						{
							queryNode.Attributes["name"].Value = "Select";

							//Select the HelpList of the Query
							if (StringUtil.bIsStringValid(wsUI.WsCtl.SelectStmtDescr))
							{
								XmlNode node = queryNode.FirstChild;
								while (node != null)
								{
									if (string.Compare(node.Name, "dadx:documentation") == 0)
									{
										node.InnerText = wsUI.WsCtl.SelectStmtDescr;
										break;
									}
									node = node.NextSibling;
								}
							}

							//find the SQL_query node - simple
							bool bFound = false;
							XmlNode node1 = queryNode.FirstChild;
							string querySt = "dadx:query";
							string SQLqueryStr = "dadx:SQL_query";
							if (cmd.CommandType == CommandType.StoredProcedure)
							{
								querySt = "dadx:call";
								SQLqueryStr = "dadx:SQL_call";
							}
							XmlNode node2 = null;
							while (node1 != null)
							{
								if (string.Compare(node1.Name, querySt) == 0)
								{
									node2 = node1.FirstChild;
									while (node2 != null)
									{
										if (string.Compare(node2.Name, SQLqueryStr) == 0)
										{
											bFound = true;
											break;
										}
										node2 = node2.NextSibling;
									}
								}//found node
								if (bFound)
									break;
								node1 = node1.NextSibling;
							}//end of while

							//Add Query
							if (node2 != null)
							{
								string selectStmt = wsUI.WsCtl.SelectStmt;

								if (node1 != null)
								{
									// Parameters are added before the statement text is stored,
									// because AddParams rewrites the text with named markers.
									AddParams(docSelect, cmd, ref node1, ref selectStmt);
								}

								node2.InnerText = selectStmt;
								// node1 is already a child of queryNode, so this only moves it to
								// the end, after the documentation.
								queryNode.AppendChild(node1);

								//Remove the extra attribute tag
								if (queryNode.Attributes != null)
								{
									System.Xml.XmlAttribute nameSpaceNode = queryNode.Attributes["xmlns:dadx"];
									if (nameSpaceNode != null)
										queryNode.Attributes.Remove(nameSpaceNode);
								}
							} //end if (node2 != null)

							//find out on the result sets
							if (cmd.CommandType == CommandType.StoredProcedure)
							{
								// The first two identifiers parsed from the procedure name are
								// passed to derive its result sets.
								ArrayList al = SQLIdentifierFormatter.ParseUserIdentifiers(cmd.CommandText);
								DataSet result = wsUI.VsConnInst.ProceduresFolderProvider.DeriveResultSetsDS(
									al[0].ToString(), al[1].ToString());
								// Table names are gathered before the shape XML is parsed, because
								// each name is used as an XPath step below.
								List<string> tableNamesList = new List<string>();
								//get the table names
								foreach (DataTable table in result.Tables)
								{
									tableNamesList.Add(table.TableName);
								}
								XmlDocument rsShapeDoc = new XmlDocument();
								string rsShapeXml = result.GetXml();
								if (XmlUtil.bIsValidXml(rsShapeXml, out rsShapeDoc))
								{
									getResultSetSchema(tableNamesList, rsShapeDoc, ref docSelect, ref dadxTemplateDoc,
									                   ref node1);
								}//else failed to add the schema
							}
						}//Select will be included


						//Append queryNode to the dadxTemplateDoc
						XmlNode retNode = dadxTemplateDoc.ImportNode(queryNode, true);
						if (retNode != null)
						{
							dadxTemplateDoc.DocumentElement.AppendChild(retNode);

							bRet = true;
						}


					}
				}
			}
			catch
			{
				bRet = false;
			}
			return bRet;
		} //end of generateSelectDadx

		/// <summary>
		/// Builds one "Insert", "Update" or "Delete" operation from the matching template and
		/// appends it to the root of dadxTemplateDoc; NONE or any other value returns false without
		/// touching the document.
		/// </summary>
		internal static bool generateCommandDadx(DB2Command cmd, IBMWebServiceDlg wsUI,
		                                         DACommandTypes commandType, ref XmlDocument dadxTemplateDoc)
		{
			bool bRet = false;
			if (wsUI == null)
				return bRet;

			if (commandType == DACommandTypes.NONE)
				return bRet;

			try
			{
				string template = null;
				bool process = false;
				string nodeTag = null;
				string docStr = null;
				switch (commandType)
				{
					case DACommandTypes.INSERT:
						process = true;
						nodeTag = "Insert";
						template = WebServiceUtil.dadxInsertTemplate;
						docStr = wsUI.WsCtl.InsertStmtDescr;
						break;
					case DACommandTypes.UPDATE:
						process = true;
						nodeTag = "Update";
						template = WebServiceUtil.dadxUpdateTemplate;
						docStr = wsUI.WsCtl.UpdateStmtDescr;
						break;
					case DACommandTypes.DELETE:
						process = true;
						nodeTag = "Delete";
						template = WebServiceUtil.dadxDeleteTemplate;
						docStr = wsUI.WsCtl.DeleteStmtDescr;
						break;
				}
				if (!process)
					return bRet;

				XmlDocument docCommand = new XmlDocument();
				if (XmlUtil.bIsValidXml(template, out docCommand))
				{
					XmlNode queryNode = docCommand.DocumentElement;

					if (queryNode != null && queryNode.Attributes != null && queryNode.Attributes["name"] != null)
					{
						queryNode.Attributes["name"].Value = nodeTag;

						//Select the HelpList of the Query
						XmlNode node = queryNode.FirstChild;
						while (node != null)
						{
							if (string.Compare(node.Name, "dadx:documentation") == 0)
							{
								node.InnerText = docStr;
								break;
							}
							node = node.NextSibling;
						}

						//find the SQL_update node
						string updateStr = "dadx:call";
						string SQLupdateStr = "dadx:SQL_call";
						switch (commandType)
						{
							case DACommandTypes.INSERT:
								updateStr = "dadx:update";
								SQLupdateStr = "dadx:SQL_update";
								break;
							case DACommandTypes.UPDATE:
								updateStr = "dadx:update";
								SQLupdateStr = "dadx:SQL_update";
								break;
							case DACommandTypes.DELETE:
								updateStr = "dadx:update";
								SQLupdateStr = "dadx:SQL_update";
								break;
						}
						bool bFound = false;
						XmlNode node1 = queryNode.FirstChild;
						XmlNode node2 = null;
						while (node1 != null)
						{
							if (string.Compare(node1.Name, updateStr) == 0)
							{
								node2 = node1.FirstChild;
								while (node2 != null)
								{
									if (string.Compare(node2.Name, SQLupdateStr) == 0)
									{
										bFound = true;
										break;
									}
									node2 = node2.NextSibling;
								}
							} //found node
							if (bFound)
								break;
							node1 = node1.NextSibling;
						}

						//Add Query
						if (node2 != null)
						{
							// The statement comes from the command itself, unlike the select path,
							// which takes it from the dialog.
							string stmt = cmd.CommandText;

							if (node1 != null)
							{
								AddParams(docCommand, cmd, ref node1, ref stmt);
							}

							node2.InnerText = stmt;
							queryNode.AppendChild(node1);

							//Remove the extra attribute tag
							if (queryNode.Attributes != null)
							{
								System.Xml.XmlAttribute nameSpaceNode = queryNode.Attributes["xmlns:dadx"];

								if (nameSpaceNode != null)
									queryNode.Attributes.Remove(nameSpaceNode);
							}
						}
					}


					XmlNode retNode = dadxTemplateDoc.ImportNode(queryNode, true);
					if (retNode != null)
					{
						dadxTemplateDoc.DocumentElement.AppendChild(retNode);


						bRet = true;
					}
				}
			}
			catch
			{
				bRet = false;
			}

			return bRet;
		}//end of generateCommandDadx

		/// <summary>
		/// Adds one parameter element per command parameter under queryNode and rewrites
		/// commandText so its markers carry the parameter names; for a stored procedure the text is
		/// wrapped as "call NAME(...)".
		/// </summary>
		internal static bool AddParams(XmlDocument dadxTempl, DB2Command cmd, ref XmlNode queryNode, ref string commandText)
		{
			bool bRet = false;
			try
			{
				ArrayList al_parmList = null, al_typeList = null, al_parmModeList = null;

				//for call we'll add "(" and ")" here
				if (cmd.CommandType == CommandType.StoredProcedure)
				{
					// The opening parenthesis is added before the names are appended, and the
					// closing one only after the loop, so named parameters land inside the call.
					commandText = "call " + commandText + "(";
				}
				StringBuilder cmdSB = new StringBuilder(commandText);
				if (getParamTypeList(cmd, out al_parmList, out al_typeList, out al_parmModeList))
				{
					for (int i = 0; i < al_parmList.Count; i++)
					{
						System.Xml.XmlDocument parmDoc = new System.Xml.XmlDocument();
						parmDoc.LoadXml(WebServiceUtil.parameterTemplate);

						System.Xml.XmlAttribute attrib = parmDoc.DocumentElement.Attributes["name"];
						if (attrib != null)
							attrib.Value = (string) al_parmList[i];

						// A stored procedure's RETURN parameter gets no element and no marker;
						// because this check comes before the '?' replacement, it does not use up
						// a '?'.
						if (cmd.CommandType == CommandType.StoredProcedure && attrib.Value == "RETURN")
							continue;

						attrib = parmDoc.DocumentElement.Attributes["type"];
						if (attrib != null)
							attrib.Value = (string) al_typeList[i];

						attrib = parmDoc.DocumentElement.Attributes["kind"];
						if (attrib != null)
							attrib.Value = (string) al_parmModeList[i];

						commandText = cmdSB.ToString();
						// Each '?' is replaced with the next parameter name in order, so "A=? and
						// B=?" with P1, P2 becomes "A=:P1 and B=:P2"; positional markers must
						// match the parameter order.
						int pos = commandText.IndexOf("?");
						if (pos >= 0 && cmdSB != null)
							cmdSB.Replace("?", ":" + (string) al_parmList[i], pos, 1);

						//if not found the above, then we may use named 
						//parameter
						if (pos < 0)
						{
							if (cmd.CommandType == CommandType.StoredProcedure && cmdSB.Length > 0 && cmdSB[cmdSB.Length - 1] != '(')
								cmdSB.Append(",");
							cmdSB.Append(":" + (string) al_parmList[i]);
						}//if (pos<0)


						XmlNode parmNode = dadxTempl.ImportNode(parmDoc.DocumentElement, true);
						if (parmNode != null)
						{
							if (parmNode.Attributes != null)
							{
								//Remove the extra attribute tag
								attrib = parmNode.Attributes["xmlns:dadx"];

								if (attrib != null)
									parmNode.Attributes.Remove(attrib);
							}
							queryNode.AppendChild(parmNode);
						}
					} //end of for   
				} //end of if getParamTypeILst


				// Re-read after the loop because the last replacement is only in the builder.
				commandText = cmdSB.ToString();
				//for call we'll close the parenthesis
				if (cmd.CommandType == CommandType.StoredProcedure)
				{
					commandText += ")";
				}
				bRet = true;
			}
			catch
			{
				bRet = false;
			}
			return bRet;
		}

		/// <summary>
		/// Fills three parallel lists, one entry per parameter in command order: name, XML type and
		/// mode. The lists are always created, so callers get empty lists rather than null.
		/// </summary>
		internal static bool getParamTypeList(DB2Command cmd, out ArrayList parmList, 
		                                      out ArrayList typeList, out ArrayList parmModeList )
		{
			parmList = new ArrayList();
			typeList = new ArrayList();
			parmModeList = new ArrayList();

			bool bRet = false;
			try
			{
				// No parameters counts as success with empty lists.
				if (cmd.Parameters.Count == 0)
					return true;

				foreach (DB2Parameter parm in cmd.Parameters)
				{
					// Unmapped types and directions add null entries, which keeps the three lists
					// the same length.
					string parmType = DAGetXmlType(parm.DB2Type.ToString());
					string parmMode = DAGetDadxParmMode(parm.Direction.ToString());

					typeList.Add(parmType);
					parmList.Add(parm.ParameterName);
					parmModeList.Add(parmMode);
				}

				bRet = true;
			}
			catch
			{
				bRet = false;
			}

			return bRet;
		}

		/// <summary>
		/// For each result-set table, adds a result element to query_node that points to a row
		/// metadata element added at the root of dadxTemplateDoc.
		/// </summary>
		public static bool getResultSetSchema(List<string> list, XmlDocument rsShapeDoc,
		                                      ref XmlDocument dadxTempl, ref XmlDocument dadxTemplateDoc,
		                                      ref XmlNode query_node)
		{
			bool bRet = false;

			try
			{
				if (dadxTempl == null || rsShapeDoc == null || rsShapeDoc.DocumentElement == null || query_node == null)
					return bRet;

				XmlNode node = null;

				foreach (string tableName in list)
				{
					//get the record template
					XmlDocument resultSetMetaData = null;
					if (XmlUtil.bIsValidXml(WebServiceUtil.rsMetaDataTemplate, out resultSetMetaData))
					{
						XmlNode retNode = null;
						XmlAttribute attrib = null;

						// The metadata is named after the table and its row after the table plus
						// "1"; for table "T" the result element is named "T1" with metadata "T",
						// so the two must stay in step.
						resultSetMetaData.DocumentElement.Attributes["name"].Value = tableName;
						resultSetMetaData.DocumentElement.Attributes["rowName"].Value = tableName + "1";

						//now add result sets into result template
						//resultTemplate
						XmlDocument resultTemplate = null;
						if (XmlUtil.bIsValidXml(WebServiceUtil.rsTemplate, out resultTemplate))
						{
							resultTemplate.DocumentElement.Attributes["name"].Value = tableName + "1";
							resultTemplate.DocumentElement.Attributes["metadata"].Value = tableName;

							//Remove the extra attribute tag
							attrib = resultTemplate.DocumentElement.Attributes["xmlns:dadx"];

							if (attrib != null)
								resultTemplate.DocumentElement.Attributes.Remove(attrib);

							retNode = dadxTempl.ImportNode(resultTemplate.DocumentElement, true);
							if (retNode != null)
							{
								query_node.AppendChild(retNode);
							}
						}

						//find out the resultsets
						string schemaXPath = null;
						// The result-set shape may have either root name, so the other path is
						// tried when the first finds nothing.
						schemaXPath = "NewDataSet/" + tableName;

						XmlNodeList columns = rsShapeDoc.SelectNodes(schemaXPath);
						if (columns == null || columns.Count == 0)
						{
							schemaXPath = "RESULTSETS/" + tableName;
							columns = rsShapeDoc.SelectNodes(schemaXPath);
						}

						XmlDocument col_template = null;
						foreach (XmlNode columnNode in columns)
						{
							// The column template is reloaded for every column so that values from
							// the previous column do not carry over.
							if (XmlUtil.bIsValidXml(WebServiceUtil.rsColumnTemplate, out col_template))
							{
								schemaXPath = "ColumnName";
								node = columnNode.SelectSingleNode(schemaXPath);
								if (node != null)
								{
									col_template.DocumentElement.Attributes["name"].Value = node.InnerText;
									col_template.DocumentElement.Attributes["as"].Value = node.InnerText;
								}

								schemaXPath = "AllowDBNull";
								node = columnNode.SelectSingleNode(schemaXPath);
								if (node != null)
									col_template.DocumentElement.Attributes["nullable"].Value =
										WebServiceUtil.getBoolStr(Convert.ToBoolean(node.InnerText));

								schemaXPath = "DataType";
								node = columnNode.SelectSingleNode(schemaXPath);
								// Every column node must have a DataType child; without one this
								// throws and the remaining tables are skipped.
								string dbType = getDBType(node.InnerText);
								if (StringUtil.bIsStringValid(dbType))
								{
									node = columnNode.SelectSingleNode(schemaXPath);
									if (node != null)
										col_template.DocumentElement.Attributes["type"].Value = dbType;
								}


								//Remove the extra attribute tag
								attrib = col_template.DocumentElement.Attributes["xmlns:dadx"];

								if (attrib != null)
									col_template.DocumentElement.Attributes.Remove(attrib);
								retNode = resultSetMetaData.ImportNode(col_template.DocumentElement, true);
								if (retNode != null)
								{
									resultSetMetaData.DocumentElement.AppendChild(retNode);
								}
							}
						} //end of for

						//Remove the extra attribute tag
						attrib = resultSetMetaData.DocumentElement.Attributes["xmlns:dadx"];

						if (attrib != null)
							resultSetMetaData.DocumentElement.Attributes.Remove(attrib);

						//now add the ResultSetRowMetaData node into DadxTempl
						retNode = dadxTemplateDoc.ImportNode(resultSetMetaData.DocumentElement, true);
						if (retNode != null)
						{
							dadxTemplateDoc.DocumentElement.AppendChild(retNode);
						}
					}
				}//end of for

				bRet = true;
			}
			catch
			{
				bRet = false;
			}

			return bRet;
		}

		/// <summary>
		/// Compares the direction name without regard to case and returns null for any other
		/// direction, such as a return value.
		/// </summary>
		internal static string DAGetDadxParmMode(string parmMode)
		{
			if (!StringUtil.bIsStringValid(parmMode))
				return null;

			if (string.Compare(parmMode, WebServiceUtil.ParamModes.Input, true) == 0)
				return "in";
			if (string.Compare(parmMode, WebServiceUtil.ParamModes.InputOutput, true) == 0)
				return "inout";
			if (string.Compare(parmMode, WebServiceUtil.ParamModes.Output, true) == 0)
				return "out";

			return null;
		}//GetDadxParmMode

		/// <summary>
		/// Maps a DB2 type name to an XML schema type without regard to case; for example CHAR,
		/// CHARACTER, VARCHAR and CLOB all give xsd:string, and an unlisted type gives null.
		/// </summary>
		internal static string DAGetXmlType(string typeName)
		{
			if (!StringUtil.bIsStringValid(typeName))
				return null;

			//bit smallint bigint int char nchar varchar nvarchar 
			//time datetime decimal numeric 
			//money float real	- not as DB2 es and xml es             
			if (string.Compare(typeName, WebServiceUtil.DB2Types.SMALLINT, true) == 0)
				return XmlType.xml_short;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.BIGINT, true) == 0)
				return XmlType.xml_long;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.VARCHAR, true) == 0)
				return XmlType.xml_string;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.CHAR, true) == 0)
				return XmlType.xml_string;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.CHARACTER, true) == 0)
				return XmlType.xml_string;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.CLOB, true) == 0)
				return XmlType.xml_string;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.DATE, true) == 0)
				return XmlType.xml_date;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.DECIMAL, true) == 0)
				return XmlType.xml_decimal;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.FLOAT, true) == 0)
				return XmlType.xml_double;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.DOUBLE, true) == 0)
				return XmlType.xml_double;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.NUMERIC, true) == 0)
				return XmlType.xml_decimal;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.REAL, true) == 0)
				return XmlType.xml_float;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.TIME, true) == 0)
				return XmlType.xml_time;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.TIMESTAMP, true) == 0)
				return XmlType.xml_dateTime;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.TINYINT, true) == 0)
				return XmlType.xml_byte;
			else if (string.Compare(typeName, WebServiceUtil.DB2Types.INTEGER, true) == 0)
				return XmlType.xml_int;

			return null;
		}

		/// <summary>
		/// Reverse mapping; because several DB2 types share one XML type, xsd:string always gives
		/// VARCHAR and xsd:double always gives DOUBLE.
		/// </summary>
		internal static string DAGetDbType(string typeName)
		{
			if (!StringUtil.bIsStringValid(typeName))
				return null;

			//bit smallint bigint int char nchar varchar nvarchar 
			//time datetime decimal numeric 
			//money float real	- not as DB2 es and xml es             
			if (string.Compare(typeName, "xsd:short", true) == 0)
				return WebServiceUtil.DB2Types.SMALLINT;
			else if (string.Compare(typeName, "xsd:long", true) == 0)
				return WebServiceUtil.DB2Types.BIGINT;
			else if (string.Compare(typeName, "xsd:string", true) == 0)
				return WebServiceUtil.DB2Types.VARCHAR;
			else if (string.Compare(typeName, "xsd:date", true) == 0)
				return WebServiceUtil.DB2Types.DATE;
			else if (string.Compare(typeName, "xsd:decimal", true) == 0)
				return WebServiceUtil.DB2Types.DECIMAL;
			else if (string.Compare(typeName, "xsd:double", true) == 0)
				return WebServiceUtil.DB2Types.DOUBLE;
			else if (string.Compare(typeName, "xsd:float", true) == 0)
				return WebServiceUtil.DB2Types.REAL;
			else if (string.Compare(typeName, "xsd:time", true) == 0)
				return WebServiceUtil.DB2Types.TIME;
			else if (string.Compare(typeName, "xsd:dateTime", true) == 0)
				return WebServiceUtil.DB2Types.TIMESTAMP;
			else if (string.Compare(typeName, "xsd:byte", true) == 0)
				return WebServiceUtil.DB2Types.TINYINT;
			else if (string.Compare(typeName, "xsd:int", true) == 0)
				return WebServiceUtil.DB2Types.INTEGER;

			return null;
		}

		/// <summary>
		/// Only CHARACTER is renamed to CHAR; every other name is returned unchanged.
		/// </summary>
		internal static string getDBType(string typeName)
		{
			if (!StringUtil.bIsStringValid(typeName))
				return null;

			//bit smallint bigint int char nchar varchar nvarchar 
			//time datetime decimal numeric 
			//money float real	- not as DB2 es and xml es             
			if (string.Compare(typeName, WebServiceUtil.DB2Types.CHARACTER, true) == 0)
				return WebServiceUtil.DB2Types.CHAR;
			else
				return typeName;
		}

		internal static bool getGroupFromUrl(string url, out string dadxFileName, out string group)
		{
			dadxFileName = null;
			group = null;

			bool bRet = false;
			try
			{
				// A null url throws here and is caught, giving false with both outputs null.
				string[] sa = url.Split('/');
				if (sa != null && sa.Length >= 6 &&
				    StringUtil.bIsStringValid(sa[4]) && StringUtil.bIsStringValid(sa[5]))
				{
					group = sa[4];
					dadxFileName = sa[5];
					bRet = true;
				}
			}
			catch
			{
				bRet = false;
			}

			return bRet;
		}

		internal static bool getWSDLUrlFromTestURL(string url, out string wsdlUrl)
		{
			wsdlUrl = null;

			bool bRet = false;
			try
			{
				// A url with no '/' makes LastIndexOf return -1, Substring throws, and the method
				// returns false with a null wsdlUrl.
				wsdlUrl = url.Substring(0, url.LastIndexOf("/")) + "/WSDL";
				bRet = true;
			}
			catch
			{
				bRet = false;
			}

			return bRet;
		}
	}//class
}//namespace
