/*
 * Serves as the provider for database functions on one connection. The constructor sets the
 * base-class catalog column names, the cache element name and the folder text that the queries and
 * XML paths later read. Detail lookups read the function row first, then read its columns or
 * parameters, and merge options and privileges into one XML string. To do this,
 * GetXmlDbObjectDetails briefly narrows the shared Filter to one schema and name and then puts
 * back a saved copy. Run commands for scalar, table and SPL functions are built by fixRunRtnCmd,
 * which appends typed CAST markers from the parameter rows; the Execute methods then run them
 * synchronously through task objects.
 */
using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Xml;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.ModelExtension;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.ModelExtension.Common;

namespace IBM.Data.Tools.Provider.Common
{
	/// <summary>
	/// Specializes the generic provider for IFunction objects; the constructor below fills in the
	/// settings that the inherited query and cache logic depend on.
	/// </summary>
	public class VSFunc : VSProviderObject<IFunction>
	{
		/// <summary>
		/// Constructor to create a instance.
		/// </summary>
		public VSFunc(VSConnection vsConnection) : base(vsConnection)
		{
			ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.Function";
			// This becomes the element name under NewDataSet that both detail methods look up;
			// with ObjectType.UDF it is "UDF".
			VSCacheElementStr = ObjectType.UDF.ToString();
			SetModelFeatureType(ModelFeature.Functions);
			ObjectTypeVal = ObjectType.UDF;
			// These two column names are also copied onto the shared privilege and option
			// providers in GetPriv, GetOptions and SetOptions, so functions are keyed there by
			// FUNCSCHEMA and SPECIFICNAME.
			SchemaColumnName = "FUNCSCHEMA";
			NameColumnName = "SPECIFICNAME";
			FolderName = CNLS.loadString("FUNCTIONS");
			// The filter info is read again on each getGetObjectsTask call, so it does not stay
			// fixed at this constructor value.
			Filter.SetFilterInfo();
			SourceFileExtension = CacheElem.FileExtensionFunction.ToString();
		}

		/// <summary>
		/// An IDS function has no specific name
		/// </summary>
		/// <returns></returns>
		public virtual bool SupportsSpecificName()
		{
			// String.Equals is ordinal and case-sensitive, so only the exact platform name "IDS"
			// gives false; "ids" or any other name gives true.
			if (VsConnectionInst.DataConn.DbPlatformName.Equals("IDS"))
				return false;

			return true;
		}

		/// <summary>
		/// Call the general Routine logic for _getDbObjectDetailsFunc
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="uniqueName"></param>
		/// <returns>sql to get the details for the index created in XML format.</returns>
		public override string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
		{
			// A null or empty schema or name is rejected before fixIdentifiers or any query runs.
			if (null == schemaName || 0 == schemaName.Length ||
					null == uniqueName || 0 == uniqueName.Length)
			{
				throw new ArgumentException("GetXmlDbObjectDetailsDeep");
			}
            if (null == VSCacheElementStr || 0 == VSCacheElementStr.Length)
            {
                throw new VSGetObjectDetailsException("GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
            }
            XmlDocument objXMLDoc = new XmlDocument();
            try
            {
                // Both names are passed by ref and may be rewritten, so every later call in this
                // method uses the adjusted names.
                fixIdentifiers(ref schemaName, ref uniqueName);

                // When the column query succeeds, the XML returned here already holds a COLUMNS
                // child under the function element.
                string funcStr = GetXmlDbObjectDetails(schemaName, uniqueName);
                objXMLDoc.LoadXml(funcStr);

                // Options are appended under the document root as a sibling of the function
                // element, not inside it. A null string skips this step.
                string optionsStr = GetOptions(schemaName, uniqueName);
                XmlDocument objXMLOptionsDoc;
                XmlNode objCustomImportNode;
                if (null != optionsStr)
                {
                    objXMLOptionsDoc = new XmlDocument();
                    objXMLOptionsDoc.LoadXml(optionsStr);
                    objCustomImportNode = objXMLDoc.ImportNode(objXMLOptionsDoc.DocumentElement,
                        true);
                    objXMLDoc.DocumentElement.AppendChild(objCustomImportNode);
                }

                // If the function element is missing, an empty string is returned and any options
                // that were already appended are dropped.
                XmlNode funcNode = objXMLDoc.SelectSingleNode("NewDataSet/" + VSCacheElementStr);
                if (funcNode == null)
                {
                    return "";
                }

                string privStr = GetPriv(schemaName, uniqueName);
                XmlDocument objXMLPrivDoc;
                XmlNode oldFuncPrivilegeNode, objPrivImportNode;
                if (null != privStr)
                {
                    objXMLPrivDoc = new XmlDocument();
                    objXMLPrivDoc.LoadXml(privStr);

                    // The old privilege child is removed first so that the fresh privileges are
                    // the only copy. SelectSingleNode finds only the first PRIVILEGEROUTINES node,
                    // so only one is removed.
                    oldFuncPrivilegeNode = funcNode.SelectSingleNode("PRIVILEGEROUTINES");
                    if (null != oldFuncPrivilegeNode)
                    {
                        funcNode.RemoveChild(oldFuncPrivilegeNode);
                    }

                    // Deep ImportNode copies the whole subtree into objXMLDoc; appending a node
                    // that belongs to another XmlDocument would throw.
                    objPrivImportNode = objXMLDoc.ImportNode(objXMLPrivDoc.DocumentElement,
                        true);
                    funcNode.AppendChild(objPrivImportNode);
                }
            }
            catch (System.Exception e)
            {
                // Every failure in this block, including LoadXml parse errors on any of the three
                // strings, is wrapped with the original as the inner exception.
                throw new VSGetObjectDetailsException("Could not GetXmlDbObjectDetailsDeep", e);
            }
            return objXMLDoc.OuterXml;
		}

		/// <summary>
		/// Get the Xml string for the privileges  objects for functions.
		/// </summary>
		public virtual string GetPriv(string schemaName, string uniqueName)
		{
			// The privilege provider belongs to the connection and is shared, so these property
			// writes stay in place for any later user of it.
			VSPrivilege funcPrivilegeProvider = VsConnectionInst.PrivilegeRoutineObjectProvider;
			funcPrivilegeProvider.VSCacheElementColumnStr = ObjectType.PRIVILEGEROUTINE.ToString();
			funcPrivilegeProvider.ObjectTypeVal = ObjectType.PRIVILEGEROUTINE;
			funcPrivilegeProvider.NameColumnName = NameColumnName;
			funcPrivilegeProvider.SchemaColumnName = SchemaColumnName;
			// The result may be null, and GetXmlDbObjectDetailsDeep checks for that before
			// parsing.
			return getEmbeddedObjectsStr(funcPrivilegeProvider, schemaName, uniqueName);
		}

		/// <summary>
		/// Get the source from disk if it exists.
		/// Otherwise return the FQN.
		/// </summary>
		public override string GetSource(IFunction obj, string schemaName, bool isIDS)
		{
			// Only obj is checked; schemaName goes to GetRoutineSource without validation.
			if (null == obj)
			{
				throw new ArgumentException("GetSource");
			}

			string sourcePath = GetRoutineSource(schemaName, obj.Name);
			string source = null;
			try 
			{
				// Any read failure (missing file, bad path, denied access) is swallowed and the
				// path string itself is returned. The caller therefore always gets text and cannot
				// tell file contents from the path.
				source = File.ReadAllText(sourcePath);
			}
			catch
			{
				source = sourcePath;
			}

			return source;
		}

		/// <summary>
		/// Gets the drop source at the time of deploying for Function
		/// </summary>
		/// <param name="dbObject"></param>
		/// <returns></returns>
		public override string GetDropSource(IFunction dbObject)
		{
			string strComment = "-- DROP ";
            string stmtEnd;
            // The user's statement separator is used when one is set, and "@" otherwise.
            if (!UserSettingsUtil.getStatementSeparator(out stmtEnd))
            {
                stmtEnd = "@";
            }
			string schemaName = dbObject.SchemaName;
			// A schema made only of whitespace gets no dot but is still prepended as-is; schema "
			// " and name "F1" give "FUNCTION   F1".
			if (null != schemaName && 0 != schemaName.Trim().Length)
			{
				schemaName += ".";
			}
			// With schema "S1", name "F1" and separator "@", this builds "-- DROP FUNCTION
			// S1.F1\r\n@\r\n", so the drop statement is written as an SQL comment.
			strComment += "FUNCTION " + schemaName + dbObject.Name + "\r\n" + stmtEnd + "\r\n";
			return VSProviderUtil.GenerateDrop(strComment);
		}

		/// <summary>
		///Execute the code sql to create a function, parameter and privilege objects.
		///
		/// Also Attempt to add the function node to the tree.  Returns the index of
		///the new node (or -1).
		///
		/// Unlike other db objects, for functions, we need to create. 
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="sql"></param>
		/// <returns></returns>
		public override int ExecuteCreateObject(IFunction dbObject, string sql)
		{
			if (null == dbObject || null == sql || 0 == sql.Length)
			{
				throw new ArgumentException("ExecuteCreateObject");
			}
			int ret = 0;
			try
			{
				// ExecuteScript reports failure as a message string. A non-empty message leaves
				// ret at 0 and skips the tree refresh.
				string systemErrorMsg = ExecuteScript(sql);
				if (null == systemErrorMsg || 0 == systemErrorMsg.Length)
				{
					try 
					{
						// A failed tree refresh is reported as -1 instead of an exception, because
						// the function has already been created at this point.
						ret = AddNodeToTree();
					}
					catch 
					{
						ret = -1;
					}
				}					
			}
			catch (System.Exception e)
			{
				// Only exceptions from ExecuteScript reach here, because exceptions from
				// AddNodeToTree are caught above.
				throw new VSExecuteDDLException("Could not ExecuteCreateObject", e);
			}
			return ret;
		}

		public override string GetSpecificName(string schemaName, string friendlyName, int noOfParams)
		{
			// A master model is created on each call; this overload also passes the parameter
			// count to pick the specific name.
			IBM.Data.Tools.VSCache.Model model = IBM.Data.Tools.VSCache.Model.createMaster();

			return model.GetVSSpcName(this, schemaName, friendlyName, noOfParams);
		}

        public override string GetSpecificName(string schemaName, string friendlyName)
        {
            // Same as the overload above, but no parameter count is passed to GetVSSpcName.
            IBM.Data.Tools.VSCache.Model model = IBM.Data.Tools.VSCache.Model.createMaster();

            return model.GetVSSpcName(this, schemaName, friendlyName);
        }

		/// <summary>
		/// VSFunc utilizes the origDataTable that does not have the data
		/// for the columns REMARKS, SIGNATURE and MODULENAME.  This method
		/// accounts for that.
		/// </summary>
		/// <param name="dt"></param>
		protected internal override void customizeVSDataTable(ref DataTable dt)
		{
			// Columns are added only when missing, so calling this twice does not duplicate
			// columns or overwrite data that is there.
			if (null == dt)
			{
				throw new ArgumentException("customizeVSDataTable");
			}
			addVSDataTableItem(dt, "REMARKS");
			addVSDataTableItem(dt, "SIGNATURE");
			addVSDataTableItem(dt, "MODULENAME");
		}

        /// <summary>
        /// Add the column and add a space for all of the rows.
        /// </summary>
        /// <param name="dt"></param>
		protected static void addVSDataTableItem(DataTable dt, string name)
		{
			// The column indexer returns null for an absent name, so an existing column and its
			// values are left alone.
			if (null == dt.Columns[name])
			{
				// Add(string) creates a string-typed column, which can then hold the space filler.
				dt.Columns.Add(name);
				if (null != dt.Columns[name])
				{
					foreach (DataRow row in dt.Rows)
					{
						// Existing rows get a single space instead of DBNull; rows added later get
						// the column default.
						row[name] = " ";
					}
				}
			}
		}

		/// <summary>
		/// Function override to refresh the tree instead of add. The reason is that procs could have
		/// overloads and there is no place to know which overload is the same.
		/// </summary>
		/// <returns></returns>
		public override int AddNodeToTree()
		{
			// With no hierarchy instance, nothing is refreshed and 0 is returned.
			if (MExtensionFactory.hierInst != null)
			{
				// get node indexs
				int index = MExtensionFactory.hierInst.GetItemIdFromNodePath("/Connection/Functions");
				// refresh the tree
				MExtensionFactory.hierInst.ExecuteCommand(index, new OleCommand(new Guid("5EFC7975-14BC-11cf-9B2B-00AA00573819"), 189));
				// Be sure to pre refresh
				PreRefresh();
				// The returned value is the item id of the Functions folder, not of a new node,
				// because the folder is refreshed as a whole.
				return index;
			}
			return 0;
		}

		/// <summary>
		/// This overload ignores both names and performs the same folder refresh. It returns the
		/// folder item id, or 0 when there is no hierarchy instance.
		/// </summary>
		public override int AddNodeToTree(string schemaname, string uniquename)
		{
			int index = 0;
			if (MExtensionFactory.hierInst != null)
			{
				// get node indexs
				index = MExtensionFactory.hierInst.GetItemIdFromNodePath("/Connection/Functions");
				// refresh the tree
				MExtensionFactory.hierInst.ExecuteCommand(index, new OleCommand(new Guid("5EFC7975-14BC-11cf-9B2B-00AA00573819"), 189));
				// Be sure to pre refresh
				PreRefresh();
			}
			return index;
		}

		protected override TaskGetRoutineSource getRoutineSourceTask(string schemaName, string uniqueName)
		{
			return TaskServer.createTaskGetFuncSource(schemaName, uniqueName, VSServiceProvider.TaskManagerInst, VsConnectionInst);
		}

		protected override TaskGetObjects getGetObjectsTask()
		{
			// If the filter or its connection filter info is missing, a new VSFilter bound to this
			// provider replaces it. Otherwise the existing filter re-reads its info.
			if (Filter == null || Filter.DbObjectBase.VsConnectionInst == null || Filter.DbObjectBase.VsConnectionInst.ConnFilterInfo == null)
			{
				Filter = new VSFilter(this);
			}
			else
			{
				Filter.SetFilterInfo();
			}
			return TaskServer.createTaskGetFuncs(VSServiceProvider.TaskManagerInst,	VsConnectionInst);
		}

		protected override TaskGetObjectDetails getGetObjectDetailsTask(string schemaName, string uniqueName)
		{
			return TaskServer.createTaskGetFuncDetails(schemaName, uniqueName, VSServiceProvider.TaskManagerInst, VsConnectionInst);
		}

		#region GetXmlDbObjectDetails
		public override string GetXmlDbObjectDetails(string schemaName, string uniqueName)
		{
			// outerXml is returned as is when no column details are appended, so it can hold only
			// the first-query XML.
			string outerXml = null;
			VSFilter restoreFilter = null;
			if (null == schemaName || 0 == schemaName.Length ||
					null == uniqueName || 0 == uniqueName.Length)
			{
				throw new ArgumentException("GetXmlDbObjectDetails");
			}
            if (null == VSCacheElementStr || 0 == VSCacheElementStr.Length)
            {
                throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: VSCacheElementStr is null");
            }
			try
			{		
				//	Results are placed in this tables
				XmlDocument objXmlDoc = new XmlDocument();

				// Since we are getting a specific function, the filters need to be changed
				VSFilter backupFilter = new VSFilter();
				// Only these four properties are saved; the copy later becomes the Filter object,
				// replacing the original instance.
				backupFilter.ExcludeSystemSchemas = Filter.ExcludeSystemSchemas;
				backupFilter.SchemaFilter = Filter.SchemaFilter;
				backupFilter.Filter = Filter.Filter;
				backupFilter.DbObjectBase = Filter.DbObjectBase;
				restoreFilter = backupFilter;

				// Narrowing the filter to one schema and name, with system schemas excluded, makes
				// GetDbObject return just this function.
				Filter.ExcludeSystemSchemas = true;
				Filter.SchemaFilter = schemaName;
				Filter.Filter = uniqueName;

				VSCommand vsCmd = null;
                // With the Informix feature, the detail query runs first and the narrowed filter
                // is not used for it.
                if (VsConnectionInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix))
                {
                    vsCmd = GetDbObjectDetails(schemaName, uniqueName);
                }
                else
                {
                    vsCmd = GetDbObject();
                }
				DataTable funcDataTable = vsCmd.GetDataTable();
                funcDataTable.TableName = this.VSCacheElementStr;

				string specificName = "";
				string language = "";
				if (null != funcDataTable) 
				{			
					// The DataSet keeps its default name, so the XML root is NewDataSet and each
					// row becomes an element named after VSCacheElementStr. Only the first row is
					// read below.
					outerXml = 	new DataSet() { Tables = { funcDataTable }}.GetXml();
					objXmlDoc.LoadXml(outerXml);

					XmlNode funcNode = objXmlDoc.SelectSingleNode("NewDataSet/UDF");
					specificName = UIUtilities.GetChildNodeToString(funcNode, "SPECIFICNAME");
					language = UIUtilities.GetChildNodeToString(funcNode, "LANGUAGE");
				}

				// The filter is restored here; if an exception is thrown, the catch below
				// restores it instead.
				Filter = backupFilter;

                string[] MSGInfo = { FolderName, schemaName + "." + uniqueName ,VsConnectionInst.DataConn.ConnectionName};
                // A failure to write the progress message is ignored so that it cannot stop detail
                // retrieval.
                try
                {
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("GettingDetailsFromDatabase", MSGInfo));
                }
                catch { }

				// The second query is chosen by LANGUAGE. If it is empty, the detail query is
				// used; on Informix, vsCmd still holds the detail command from the first query and
				// runs again. "OLEDB" (compared after Trim and case-sensitive, so "OLEDB   "
				// matches) reads table-function columns by specific name. Any other language reads
				// function details by unique name.
				if (null == language || 0 == language.Length)
				{
                    if (!VsConnectionInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix))
					    vsCmd = GetDbObjectDetails(schemaName, uniqueName);
				} 
				else if (language.Trim().Equals("OLEDB"))
				{
					vsCmd = GetTableFunctionColumns(schemaName, specificName);
				}
				else 
				{
					vsCmd = GetFunctionDetails(schemaName, uniqueName);
				}		

				if (null != vsCmd)
				{
					funcDataTable = vsCmd.GetDataTable();
					if (null != funcDataTable) 
					{
						// Renaming the table and naming the DataSet "COLUMNS" produces
						// COLUMNS/COLUMN elements, which are grafted under the function element.
						funcDataTable.TableName = "COLUMN";
				
						string[] msgInfoArr = {FolderName};
                        try
                        {
                            VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", msgInfoArr));
                        }
                        catch
                        {
                        }

						outerXml = 	new DataSet("COLUMNS") { Tables = { funcDataTable }}.GetXml();
							
						// If the first query produced no function element, an empty string is
						// returned rather than columns without a parent.
						XmlNode Node = objXmlDoc.SelectSingleNode("NewDataSet/"+ this.VSCacheElementStr);
						if (Node == null)
							return "";
						
						XmlDocument X1Doc = new XmlDocument();				
						X1Doc.LoadXml(outerXml);
				
						XmlNode importNodeTB = objXmlDoc.ImportNode(X1Doc.DocumentElement, true);
						Node.AppendChild(importNodeTB);
							
						// outerXml is replaced only when a column table was appended; otherwise it
						// keeps the XML from the first query.
						outerXml = objXmlDoc.OuterXml;	
					}
				}
			}
			catch (System.Exception e)
			{
				// restoreFilter is set once the backup exists, so any failure after narrowing puts
				// the saved filter back before the wrapped exception is thrown.
				if (null != restoreFilter)
					Filter = restoreFilter;
				throw new VSGetObjectDetailsException("Could not GetXmlDbObject", e);
			}
			return outerXml;
		}
		#endregion

		#region GetOptions/SetOptions
		public override string GetOptions(string schemaName, string uniqueName)
		{
            // The shared option provider's key columns are set on each call, so this read and the
            // matching SetOptions write use the same keys.
            VSOption optionProvider = VsConnectionInst.OptionObjectProvider;
			optionProvider.NameColumnName = NameColumnName;
			optionProvider.SchemaColumnName = SchemaColumnName;
			return getEmbeddedObjectsVSCacheStr(optionProvider, schemaName, uniqueName);
		}

		public override void SetOptions(string schemaName, string uniqueName, string xmlStr)
		{
            // The key columns are set the same way as in GetOptions, so the written options can be
            // found again by a later read.
            VSOption optionProvider = VsConnectionInst.OptionObjectProvider;
			optionProvider.NameColumnName = NameColumnName;
			optionProvider.SchemaColumnName = SchemaColumnName;
			setEmbeddedObjectsVSCacheStr(optionProvider, schemaName, uniqueName, xmlStr);
		}

		#endregion

		/// <summary>
		/// Get a vscommand that can be used to run a function/procedure.
		///
		/// Algorithm is to extract the routine name with the specific name then call the other routine.
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="specificName"></param>
		/// <returns></returns>
		public override VSCommand GetRunRoutineCmd(string schemaName, string specificName)
		{
			if (null == schemaName || 0 == schemaName.Length ||
				null == specificName || 0 == specificName.Length)
			{
				throw new ArgumentException("GetRunRoutineCmd");
			}

			string routineName = null;
			try
			{
				// The function row is looked up by schema and specific name, and FUNCNAME is taken
				// from the first row.
				DataTable funcTable = GetDbObject(schemaName, specificName).GetDataTable();
				if (null != funcTable && null != funcTable.Rows && 0 != funcTable.Rows.Count)
				{
					routineName = funcTable.Rows[0]["FUNCNAME"].ToString();
				}
				// A missing row or an empty FUNCNAME throws, and the catch below wraps that in
				// VSProviderException.
				if (null == routineName || 0 == routineName.Length)
				{
					throw new VSGetObjectDetailsException("GetRunRoutineCmd: Could not  get parameter name");
				}
			}
			catch (System.Exception e)
			{
				throw new VSProviderException("GetRunRoutineCmd failed:", e);
			}

			// Calls the overload that takes both the routine name and the specific name, so the
			// command names the function while its parameters come from the specific name.
			return GetRunRoutineCmd(schemaName, routineName, specificName);
		}

		/// <summary>
		/// Get a vscommand that can be used to run a scalar function/procedure.
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="specificName"></param>
		/// <param name="spName"></param>
		/// <returns></returns>
		public virtual VSCommand GetRunRoutineCmdScalarUDF(string schemaName, string specificName, string spName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
			VsaiDB2Trace.FncEntry(791);

			if (null == schemaName || 0 == schemaName.Length ||
				null == specificName || 0 == specificName.Length || 
				null == spName || 0 == spName.Length)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: GetRunRoutineCmd");
				VsaiDB2Trace.FncData(791, 1, "ArgumentException: GetRunRoutineCmdScalarUDF");
				throw new ArgumentException ("GetDeriveResultSetRoutineCmd");
			}
			VSCommand returnedVSCmd = null;
			try
			{
				// The command text keeps the names exactly as passed, quotes included. Quotes are
				// replaced by spaces and trimmed only for the parameter lookup, so schema "\"S1\""
				// is looked up as "S1".
				returnedVSCmd = VsConnectionInst.CreateCommand("VALUES " + schemaName + "." + spName + "(", CommandType.Text);
				schemaName = schemaName.Replace("\"", " ").Trim();
				specificName = specificName.Replace("\"", " ").Trim();
				fixRunRtnCmd(ref returnedVSCmd, schemaName, specificName);
				// Parameters are appended before the closing parenthesis. With two input
				// parameters whose cast string is INTEGER, the text becomes "VALUES S1.F(CAST(? AS
				// INTEGER),CAST(? AS INTEGER))".
				returnedVSCmd.DbCommandInst.CommandText += ")";
			}
			catch (System.Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetRunRoutineCmd failed:" + e.Message);
				VsaiDB2Trace.FncData(791, 2, "GetRunRoutineCmdScalarUDF failed: " + e.Message);
				throw new VSProviderException("GetRunRoutineCmd failed:", e);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
			return returnedVSCmd;
		}

		/// <summary>
		/// Get a vscommand that can be used to run a scalar function/procedure.
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="specificName"></param>
		/// <returns></returns>
		public virtual VSCommand GetRunRoutineCmdScalarUDF(string schemaName, string specificName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
			VsaiDB2Trace.FncEntry(791);

			if (null == schemaName || 0 == schemaName.Length ||
				null == specificName || 0 == specificName.Length)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: GetRunRoutineCmd");
				VsaiDB2Trace.FncData(791, 3, "ArgumentException: GetRunRoutineCmdScalarUDF");
				throw new ArgumentException ("GetDeriveResultSetRoutineCmd");
			}
			VSCommand returnedVSCmd = null;
			try
			{
				// This overload uses the specific name as the function name in the text and does
				// not strip quotes before the parameter lookup.
				returnedVSCmd = VsConnectionInst.CreateCommand(
					"VALUES " + schemaName + "." + specificName + "(",
					CommandType.Text);
				fixRunRtnCmd(ref returnedVSCmd, schemaName, specificName);
				returnedVSCmd.DbCommandInst.CommandText += ")";
			}
			catch (System.Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetRunRoutineCmd failed:" + e.Message);
				VsaiDB2Trace.FncData(791, 4, "GetRunRoutineCmdScalarUDF failed: " + e.Message);
				throw new VSProviderException("GetRunRoutineCmd failed:", e);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
			return returnedVSCmd;
		}

		/// <summary>
		/// Get a vscommand that can be used to run an table function/procedure.
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="specificName"></param>
		/// <returns></returns>
		public virtual VSCommand GetRunRoutineCmdTableUDF(string schemaName, string specificName, string spName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
			VsaiDB2Trace.FncEntry(790);

			if (null == schemaName || 0 == schemaName.Length ||
                null == spName || 0 == spName.Length ||
				null == specificName || 0 == specificName.Length)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: GetRunRoutineCmd");
				VsaiDB2Trace.FncData(790, 1, "ArgumentException: GetRunRoutineCmdTableUDF");
				throw new ArgumentException ("GetDeriveResultSetRoutineCmd");
			}
			VSCommand returnedVSCmd = null;
			try
			{
                // A table function is queried through TABLE(...), and a correlation name is
                // required, hence the trailing "as z". One INTEGER input gives "select * from
                // table ( S1.F(CAST(? AS INTEGER))) as z".
                returnedVSCmd = VsConnectionInst.CreateCommand(
                    "select * from table ( " + schemaName + "." + spName + "(", 
                    CommandType.Text);
				schemaName = schemaName.Replace("\"", " ").Trim();
				specificName = specificName.Replace("\"", " ").Trim();
                fixRunRtnCmd(ref returnedVSCmd, schemaName, specificName);
                returnedVSCmd.DbCommandInst.CommandText += ")) as z";
			}
			catch (System.Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetRunRoutineCmd failed: " + e.Message);
				VsaiDB2Trace.FncData(790, 2, "GetRunRoutineCmd failed: " + e.Message);
				throw new VSProviderException("GetRunRoutineCmd failed:", e);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
			return returnedVSCmd;
		}

		/// <summary>
		/// Get a vscommand that can be used to run an table function/procedure.
		/// </summary>
		/// <param name="schemaName"></param>
		/// <param name="specificName"></param>
		/// <returns></returns>
		public virtual VSCommand GetRunRoutineCmdTableUDF(string schemaName, string specificName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
			VsaiDB2Trace.FncEntry(790);

			if (null == schemaName || 0 == schemaName.Length ||
				null == specificName || 0 == specificName.Length)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: GetRunRoutineCmdTableUDF");
				VsaiDB2Trace.FncData(790, 3, "ArgumentException: GetRunRoutineCmdTableUDF");
				throw new ArgumentException ("GetDeriveResultSetRoutineCmd");
			}
			VSCommand returnedVSCmd = null;
			try
			{
				// As with the scalar two-argument overload, the specific name is both the called
				// name and the lookup key, and quotes are kept.
				returnedVSCmd = VsConnectionInst.CreateCommand(
					"select * from table ( " + schemaName + "." + specificName + "(",
					CommandType.Text);
				fixRunRtnCmd(ref returnedVSCmd, schemaName, specificName);
				returnedVSCmd.DbCommandInst.CommandText += ")) as z";
			}
			catch (System.Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetRunRoutineCmd failed: " + e.Message);
				VsaiDB2Trace.FncData(790, 4, "GetRunRoutineCmd failed: " + e.Message);
				throw new VSProviderException("GetRunRoutineCmd failed:", e);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
			return returnedVSCmd;
		}

        /// <summary>
        ///  Get a vscommand that can be used to run an IDS SPL function.
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="specificName"></param>
        /// <returns></returns>
        public virtual VSCommand GetRunRoutineCmdIDSSPLFunc(string schemaName, string specificName, string fnName)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(789);

            if (null == schemaName || 0 == schemaName.Length ||
                null == specificName || 0 == specificName.Length || null == fnName || 
                0 == fnName.Length)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: GetRunRoutineCmd");
                VsaiDB2Trace.FncData(789, 1, "ArgumentException: GetRunRoutineCmd");
                throw new ArgumentException("GetDeriveResultSetRoutineCmd");
            }
            VSCommand returnedVSCmd = null;
            try
            {
                // Only the schema is wrapped in double quotes; fnName is inserted as given. On
                // Informix, fixRunRtnCmd then appends named @ markers.
                returnedVSCmd = VsConnectionInst.CreateCommand(
                    "CALL \"" + schemaName + "\"." + fnName + "(",
                    CommandType.Text);
                fixRunRtnCmd(ref returnedVSCmd, schemaName, specificName);
                returnedVSCmd.DbCommandInst.CommandText += ")";
            }
            catch (System.Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetRunRoutineCmd failed: " + e.Message);
                VsaiDB2Trace.FncData(789, 2, "GetRunRoutineCmd failed: " + e.Message);
                throw new VSProviderException("GetRunRoutineCmd failed:", e);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return returnedVSCmd;
        }

		/// <summary>
		/// Fix the run rtn cmd and add the parameters.
		/// </summary>
		/// <param name="vsCmd"></param>
		/// <param name="schemaName"></param>
		/// <param name="specificName"></param>
		protected void fixRunRtnCmd(ref VSCommand vsCmd, string schemaName, string specificName)
		{
			// A null or empty parameter table leaves the text without arguments, so the caller's
			// closing text produces an empty argument list such as "F()".
			DataTable parameterTypesTbl = GetDataTableDbObjectDetails(schemaName, specificName);            
			if (null != parameterTypesTbl && null != parameterTypesTbl.Rows && 
                0 != parameterTypesTbl.Rows.Count)
			{
				bool firstParam = true;
                int generatedParamCount = 0;
				foreach (DataRow parameterRow in parameterTypesTbl.Rows)
				{
					System.Data.ParameterDirection paramDirection = VsConnectionInst.VsProviderInst.GetParamDirectionFromDatabaseStr(
						parameterRow["ROWTYPE"].ToString());
					// Return-value rows are skipped entirely only when the platform name is
					// "OS390" (case-insensitive). On other platforms they are added to Parameters,
					// but no marker is written for them.
					if (!(paramDirection == System.Data.ParameterDirection.ReturnValue && 0 == string.Compare(VsConnectionInst.DataConn.DbPlatformName, "OS390", true)))
					{
						VSParameter vsParameter= VsConnectionInst.VsProviderInst.CreateParameter();
						vsParameter.DbParameterInst.ParameterName = parameterRow["PARMNAME"].ToString();
                        // DB2 UDB typename is <expression>. IDS returns nothing extra
                        if (vsParameter.DbParameterInst.ParameterName.Equals("<expression>"))
                        {
                            // Each unnamed "<expression>" row gets a numeric suffix so that names
                            // stay distinct; three such rows become "<expression>0",
                            // "<expression>1" and "<expression>2". The counter advances only for
                            // these rows.
                            vsParameter.DbParameterInst.ParameterName += generatedParamCount++;
                        }

						string dataBaseTypeStr = parameterRow["TYPENAME"].ToString();
						VsConnectionInst.SetParameterTypeFromDatabaseType(dataBaseTypeStr, ref vsParameter);
                        vsParameter.DbParameterInst.Direction = paramDirection;
						// A DataRow gives DBNull rather than null for a missing value, so the
						// DBNull case is handled in the catch below.
						object objLength = parameterRow["LENGTH"];
						
						if (null != objLength) 
						{
							try
							{
								// The (int) unboxing succeeds only for a boxed Int32; a DBNull or
								// another numeric type throws and falls into the catch.
								vsParameter.DbParameterInst.Size = (int) objLength;

								// The SCALE is where storage is kept for this type so use his for size instead of Length
								if (dataBaseTypeStr.Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
								{
									try 
									{
										// For this type the size comes from SCALE when it unboxes
										// as a short; otherwise the LENGTH size already set is
										// kept.
										vsParameter.DbParameterInst.Size = (short)parameterRow["SCALE"];
									} 
									catch {}
								}
							}
							catch						
							{
								// A non-DBNull value of another numeric type is converted instead;
								// a boxed Int16 of 10 becomes size 10.
								if (false == objLength.GetType().ToString().Equals("System.DBNull"))
								{
									vsParameter.DbParameterInst.Size = System.Convert.ToInt32(objLength);
								} 
								else 
								{
									try
									{
										// When LENGTH is DBNull, only the "AS400" platform falls
										// back to PRECISION; elsewhere the size keeps its default.
										if (VsConnectionInst.DataConn.DbPlatformName.Equals("AS400"))
										{
											objLength = parameterRow["PRECISION"];
											vsParameter.DbParameterInst.Size = (int) objLength;
										}
									}
									catch {}
								}
							}
						}

                        // On Informix, named @ markers are used and OUT parameters also get a
                        // marker. For example, an INTEGER and a DOUBLE give "CAST(@p1 AS
                        // INTEGER),CAST(@p2 AS DOUBLE PRECISION)".
                        if (VsConnectionInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix))
                        {
                            // IN, INOUT and OUT parameters are cast as the correct type
                            if (vsParameter.DbParameterInst.Direction == System.Data.ParameterDirection.Input ||
                                vsParameter.DbParameterInst.Direction == System.Data.ParameterDirection.InputOutput ||
                                vsParameter.DbParameterInst.Direction == System.Data.ParameterDirection.Output)
                            {
                                string castClause;
                                if (dataBaseTypeStr.Equals("TEXT") || 
                                    dataBaseTypeStr.Equals("BYTE") ||
                                    dataBaseTypeStr.Equals("DOUBLE PRECISION"))
                                {
                                        // These three type names are used verbatim as the cast
                                        // target and are not mapped from the parameter type.
                                        castClause = dataBaseTypeStr;
                                }
                                else
                                {
                                    castClause = VsConnectionInst.GetCastAsStringForType(vsParameter);
                                }

                                // A cast string of "DOUBLE" is rewritten as "DOUBLE PRECISION", so
                                // both paths above end with the same spelling.
                                if (castClause.Equals("DOUBLE"))
                                {
                                    castClause = "DOUBLE PRECISION";
                                }

                                if (firstParam)
                                {
                                    firstParam = false;
                                    vsCmd.DbCommandInst.CommandText += "CAST(@" + vsParameter.DbParameterInst.ParameterName + " AS " + castClause + ")";
                                }
                                else
                                {
                                    vsCmd.DbCommandInst.CommandText += ",CAST(@" + vsParameter.DbParameterInst.ParameterName + " AS " + castClause + ")";
                                }
                            }
                        }
						else
						{
							// Any parameter other than OUT is cast as the correct type
							if (vsParameter.DbParameterInst.Direction == System.Data.ParameterDirection.Input ||
								vsParameter.DbParameterInst.Direction == System.Data.ParameterDirection.InputOutput)
							{
								// Elsewhere, positional ? markers are written only for IN and
								// INOUT. OUT parameters get no marker but are still added to
								// Parameters below.
								string castClause = VsConnectionInst.GetCastAsStringForType(vsParameter);

								if (firstParam)
								{
									firstParam = false;
									vsCmd.DbCommandInst.CommandText += "CAST(? AS " + castClause + ")";
								}
								else
								{
									vsCmd.DbCommandInst.CommandText += ",CAST(? AS " + castClause + ")";
								}
							}
						}

						// Every row not skipped by the OS390 return-value rule is added in row
						// order, whatever its direction.
						vsCmd.DbCommandInst.Parameters.Add(vsParameter.DbParameterInst);
					}
				}
			}
		}

		/// <summary>
		/// Execute a Scalar UDF
		/// </summary>
		/// <param name="preScript"></param>
		/// <param name="schemaName"></param>
		/// <param name="specificName"></param>
		/// <param name="postScript"></param>
		/// <param name="transactionOption"></param>
		/// <returns></returns>
		public virtual DataSet ExecuteScalarUDF(string preScript, string schemaName, string specificName, 
			string postScript, VSTransactionOption transactionOption)
		{
			if (null == schemaName || 0 == schemaName.Length ||
				null == specificName || 0 == specificName.Length)
			{
				throw new ArgumentException("ExecuteRoutine");
			}

			DataSet ds = null; // return ds
			try
			{
                // The command is built by the two-argument overload, so specificName serves as
                // both the called name and the lookup key.
                VSCommand runScalarUDFCmd = GetRunRoutineCmdScalarUDF(schemaName, specificName);

				if (runScalarUDFCmd == null)
				{
					throw new VSProviderException("GetRunRoutineCmd returned null:" + schemaName + "." + specificName);
				}
				
				// The pre-script, post-script and transaction option travel with the command in
				// the runtime settings and are handled by the task.
				RuntimeSettingsRoutine rti = new RuntimeSettingsRoutine(preScript, postScript, runScalarUDFCmd, transactionOption);
				TaskServerDataAccess taskServerDataAccess = new TaskServerDataAccess();

				TaskExecuteRoutine tsk = taskServerDataAccess.createTaskExecuteScalarUDF(rti, VSServiceProvider.TaskManagerInst, VsConnectionInst);
				if (tsk != null)
				{
					string systemErrorMsg = null;
					// The task runs synchronously, and its first result element is cast to the
					// returned DataSet. A null task leaves ds null.
					ds = (DataSet)tsk.RunSync(out systemErrorMsg)[0];
				}
			}
			catch (System.Exception e)
			{
				// Bad arguments throw ArgumentException before the try; failures inside it,
				// including the null-command case above, are wrapped in VSCommandException.
				throw new VSCommandException("Could not  execute Scalar UDF", e);
			}

			return ds;
		}

		/// <summary>
		/// Execute a Scalar UDF with caller provided command to execute
		/// </summary>
		/// <param name="preScript"></param>
		/// <param name="schemaName"></param>
		/// <param name="specificName"></param>
		/// <param name="postScript"></param>
		/// <param name="transactionOption"></param>
		/// <param name="runRtnCmd"></param>
		/// <returns></returns>
		public virtual DataSet ExecuteScalarUDF(string preScript, string schemaName, string specificName, 
			string postScript, VSTransactionOption transactionOption, VSCommand runRtnCmd)
		{
			if (null == schemaName || 0 == schemaName.Length ||
				null == specificName || 0 == specificName.Length || 
				null == runRtnCmd)
			{
				throw new ArgumentException("ExecuteRoutine");
			}

			DataSet ds = null; // return ds
			try
			{
				// No command is built here, so runRtnCmd must already carry its full text and
				// parameters.
				RuntimeSettingsRoutine rti = new RuntimeSettingsRoutine(preScript, postScript, runRtnCmd, transactionOption);
				TaskServerDataAccess taskServerDataAccess = new TaskServerDataAccess();

				TaskExecuteRoutine tsk = taskServerDataAccess.createTaskExecuteScalarUDF(rti, VSServiceProvider.TaskManagerInst, VsConnectionInst);
				if (tsk != null)
				{
					string systemErrorMsg = null;
					ds = (DataSet)tsk.RunSync(out systemErrorMsg)[0];
				}
			}
			catch (System.Exception e)
			{
				throw new VSCommandException("Could not  execute Scalar UDF", e);
			}

			return ds;
		}

		/// <summary>
		/// Execute a Table UDF
		/// </summary>
		/// <param name="preScript"></param>
		/// <param name="schemaName"></param>
		/// <param name="specificName"></param>
		/// <param name="postScript"></param>
		/// <param name="transactionOption"></param>
		/// <returns></returns>
		public virtual DataSet ExecuteTableUDF(string preScript, string schemaName, string specificName, 
			string postScript, VSTransactionOption transactionOption)
		{
			if (null == schemaName || 0 == schemaName.Length ||
				null == specificName || 0 == specificName.Length)
			{
				throw new ArgumentException("ExecuteRoutine");
			}

			DataSet ds = null; // return ds
			try
			{
                // Built by the two-argument table overload, so the text has the form "select *
                // from table ( S.F(...)) as z".
                VSCommand runTableUDFCmd = GetRunRoutineCmdTableUDF(schemaName, specificName);

				if (runTableUDFCmd == null)
				{
					throw new VSProviderException("GetRunRoutineCmd returned null:" + schemaName + "." + specificName);
				}

				RuntimeSettingsRoutine rti = new RuntimeSettingsRoutine(preScript, postScript, runTableUDFCmd, transactionOption);
				TaskServerDataAccess taskServerDataAccess = new TaskServerDataAccess();

				TaskExecuteRoutine tsk = taskServerDataAccess.createTaskExecuteTableUDF(rti, VSServiceProvider.TaskManagerInst, VsConnectionInst);
				if (tsk != null)
				{
					string systemErrorMsg = null;
					// As with the scalar form, the first RunSync element is returned, and a null
					// task yields null.
					ds = (DataSet)tsk.RunSync(out systemErrorMsg)[0];
				}
			}
			catch (System.Exception e)
			{
				throw new VSCommandException("Could not  execute Table UDF", e);
			}

			return ds;
		}

		/// <summary>
		/// Execute a Table UDF with a caller provided command to execute
		/// </summary>
		/// <param name="preScript"></param>
		/// <param name="schemaName"></param>
		/// <param name="specificName"></param>
		/// <param name="postScript"></param>
		/// <param name="transactionOption"></param>
		/// <param name="runRtnCmd"></param>
		/// <returns></returns>
		public virtual DataSet ExecuteTableUDF(string preScript, string schemaName, string specificName, 
			string postScript, VSTransactionOption transactionOption, VSCommand runRtnCmd)
		{
			if (null == schemaName || 0 == schemaName.Length ||
				null == specificName || 0 == specificName.Length || 
				null == runRtnCmd)
			{
				throw new ArgumentException("ExecuteTableUDF");
			}

			DataSet ds = null; // return ds
			try
			{
				// The caller's command is used unchanged; only the null checks above guard it.
				RuntimeSettingsRoutine rti = new RuntimeSettingsRoutine(preScript, postScript, runRtnCmd, transactionOption);
				TaskServerDataAccess taskServerDataAccess = new TaskServerDataAccess();

				TaskExecuteRoutine tsk = taskServerDataAccess.createTaskExecuteTableUDF(rti, VSServiceProvider.TaskManagerInst, VsConnectionInst);
				if (tsk != null)
				{
					string systemErrorMsg = null;
					ds = (DataSet)tsk.RunSync(out systemErrorMsg)[0];
				}
			}
			catch (System.Exception e)
			{
				throw new VSCommandException("Could not  execute Table UDF", e);
			}

			return ds;
		}
        /// <summary>
        /// Need to drop specific name if this specificName is not the system generate one.
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="uniqueName"></param>
        /// <returns>A vs command for the drop sql for the function.</returns>
        public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
        {
            if (null == schemaName || 0 == schemaName.Length ||
                    null == uniqueName || 0 == uniqueName.Length)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: GetDbObjectDrop");
                VsaiDB2Trace.FncData(788, 1, "ArgumentException: GetDbObjectDrop");
                throw new ArgumentException("GetDbObjectDrop");
            }
            // By default, the function is dropped by its specific name, for example "drop specific
            // function S1.F1_SPEC" once the identifiers are formatted.
            string sql = "drop specific function ";
            DataConn conn = VsConnectionInst.DataConn;

            if (conn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
            {
                // When modules are supported, a schema containing a dot is treated as
                // schema.module. Schema "S1.M1" with name "F1" gives "ALTER MODULE S1.M1\r\n
                // DROP FUNCTION F1", and neither identifier is formatted.
                string[] modNames = schemaName.Split('.');
                if (modNames.Length > 1)
                {
                    sql = "ALTER MODULE " + schemaName + "\r\n";
                    sql += "   DROP FUNCTION " + uniqueName;

                    return GetSQLCommand(sql);
                }
            }

            // Both identifiers go through the model identifier formatter before they are joined
            // with a dot.
            string schemaStr = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
            string uniqueStr = SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);
            return GetSQLCommand(sql + schemaStr +
                    "." + uniqueStr);
        }
    }
}
