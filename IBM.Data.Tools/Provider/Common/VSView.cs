/*
 * Supplies the view-specific parts of the generic provider. The constructor points the base class
 * at view column names and a folder label. Detail methods build one XML element per view from its
 * catalog row, its columns (taken from the cache or the database), its triggers and its
 * privileges. DDL methods turn an IView model into CREATE, DROP, COMMENT and drop-source text.
 * GetCreateDDL clears the shared validationErrors field, the trigger and privilege helpers append
 * to it, and GetCreateDDL throws if anything was collected. Running, updating, listing and detail
 * reads are delegated to task objects from TaskServer and TaskServerDataAccess.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

using SysTrace = System.Diagnostics.Trace ;
using Microsoft.VisualStudio.Data;
using System.Xml;

namespace IBM.Data.Tools.Provider.Common
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]	
	public class VSView : VSProviderObject<IView>
	{
		/// <summary>
		/// Holds the messages gathered while GetCreateDDL runs; the private trigger and privilege
		/// helpers append to it, and any non-blank text left at the end makes GetCreateDDL throw.
		/// </summary>
		private string validationErrors; // to be reset before each use
		public bool BgenNewLine = true;
		
		/// <summary>
		/// Configures the base provider for views: model type name, cache element VIEW, the
		/// TABSCHEMA and TABNAME columns as schema and name columns, and the localized folder
		/// label. Filter info is loaded last, after these values are set.
		/// </summary>
		public VSView(VSConnection vsConnection) : base(vsConnection)
		{
			ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.View";
			VSCacheElementStr = ObjectType.VIEW.ToString();
			SetModelFeatureType(ModelFeature.Views);
			ObjectTypeVal = ObjectType.VIEW;
			SchemaColumnName = "TABSCHEMA";
			NameColumnName = "TABNAME";
			FolderName = CNLS.loadString("VIEWS");
			Filter.SetFilterInfo();
		}

		/// <summary>
		/// Creates a new object node in the hierarchy, places it at the views node path and calls
		/// PreRefresh. Returns the new item id, or 0 when no hierarchy instance exists.
		/// </summary>
		public override int AddNodeToTree()
		{
			int  newitemid =0;
			if (MExtensionFactory.hierInst != null)
			{
    			newitemid = MExtensionFactory.hierInst.CreateObjectNode();

				MExtensionFactory.hierInst.SetNodePath(newitemid, "/Connection/Views/View");
				PreRefresh();

    			return newitemid;
			}
			return 0;
		}

		/// <summary>
		/// Looks up the item at the views node path and runs a fixed OLE command on it. Returns
		/// that item id, or 0 when no hierarchy instance exists.
		/// </summary>
		public override int AddNodeToTree(string schemaname, String uniquename)
		{
			int  newitemid =0;
			if (MExtensionFactory.hierInst != null)
			{ 
				Guid rootGuid = new Guid("5EFC7975-14BC-11cf-9B2B-00AA00573819"); 
				OleCommand cmd = new OleCommand(rootGuid, 189); 
				newitemid = MExtensionFactory.hierInst.GetItemIdFromNodePath("/Connection/Views/View");
				MExtensionFactory.hierInst.ExecuteCommand(newitemid, cmd);
				return newitemid;
			}
			else 
				return 0;
		}

		/// <summary>
		/// Runs an execute-view task synchronously and returns the first table of the DataSet at
		/// index 0 of its result list. Returns null when no task is created. Any failure, including
		/// an empty result list, is wrapped in VSProviderException; both names must be non-empty.
		/// </summary>
		public virtual System.Data.DataTable ExecuteView(string schemaName, string uniqueName)
		{
			if(schemaName == null || schemaName.Length==0 || uniqueName == null || uniqueName.Length==0)
			{
   				throw new System.ArgumentException("ExecuteTable");
			}
			System.Data.DataTable dataTable = null;
			try 
			{
				TaskServerDataAccess ts = new TaskServerDataAccess();
				TaskExecuteView tgetDefault = ts.createTaskExecuteView(schemaName, uniqueName, VSServiceProvider.TaskManagerInst, VsConnectionInst);
				if (tgetDefault != null)
				{
					string errorMSg;
					ArrayList returnList = tgetDefault.RunSync(out errorMSg);
					System.Data.DataSet ds = (System.Data.DataSet) returnList[0]; 
					dataTable  = ds.Tables[0];    
				}
			}
			catch (Exception e) 
			{
				throw new VSProviderException("Error executing table", e);
			}
			return dataTable;
		}

		/// <summary>
		/// Sends dsToUpdate through a synchronous update-view task. Failures surface only as
		/// exceptions, which are wrapped in VSProviderException; when no task is created, the
		/// method simply returns.
		/// </summary>
		public virtual void UpdateView(string schemaName, string uniqueName, DataSet dsToUpdate)
		{
			if(schemaName == null || schemaName.Length==0 || uniqueName == null || uniqueName.Length==0 ||
				dsToUpdate == null)
			{
				throw new System.ArgumentException("UpdateTable");
			}
			try 
			{
				TaskServerDataAccess ts = new TaskServerDataAccess();
				TaskUpdateView tgetDefault = ts.createTaskUpdateView(schemaName, uniqueName, dsToUpdate, VSServiceProvider.TaskManagerInst, VsConnectionInst);
				if (tgetDefault != null)
				{
					string errorMSg;
					tgetDefault.RunSync(out errorMSg);
				}
			}
			catch (Exception e) 
			{
				throw new VSProviderException("Error updating view", e);
			}
		}


		/// <summary>
		/// Before building the task that lists views, ensures the filter is usable. A new VSFilter
		/// is made when the filter, its connection or the connection's filter info is missing;
		/// otherwise the existing filter reloads its info.
		/// </summary>
		protected override TaskGetObjects getGetObjectsTask()
		{
			if(Filter == null || Filter.DbObjectBase.VsConnectionInst == null || Filter.DbObjectBase.VsConnectionInst.ConnFilterInfo == null)
				Filter = new VSFilter(this); 
			else 
				Filter.SetFilterInfo();
			return TaskServer.createTaskGetViews(VSServiceProvider.TaskManagerInst, VsConnectionInst);			
		}

  		/// <summary>
  		/// Supplies the task that reads the column details of a single view.
  		/// </summary>
  		protected override TaskGetObjectDetails getGetObjectDetailsTask(string schemaName, string uniqueName)
		{
			return TaskServer.createTaskGetViewDetails(schemaName, uniqueName, VSServiceProvider.TaskManagerInst, VsConnectionInst);
		}

		/// <summary>
		/// Gives the list table a REMARKS column when it lacks one, filling every existing row with
		/// a single space. A table that already has the column is left as is.
		/// </summary>
		protected internal override void customizeVSDataTable(ref DataTable dt)
		{
   			if (dt == null)
			{
				throw new System.ArgumentException("customizeVSDataTable");
			}
   			if (dt.Columns["REMARKS"] == null)
			{
				dt.Columns.Add("REMARKS");
				if(dt.Columns["REMARKS"] != null)
				{
					foreach (DataRow dr in dt.Rows)
					{
						dr["REMARKS"] = " "; 
					}
				}
			}
			  
		}

		/// <exception cref="System.ArgumentException">customizeVSDataTable</exception>
		protected internal override void customizeVSDataTableDetails(ref DataTable dt)
		{
   			if (dt == null)
			{
				throw new System.ArgumentException("customizeVSDataTable");
			}
   			// Detail tables may lack KEYSEQ or REMARKS. Each missing column is added and filled:
   			// KEYSEQ with -1, and REMARKS with an empty string rather than the single space used
   			// for the list table.
   			if (dt.Columns["KEYSEQ"] == null)
			{
				dt.Columns.Add("KEYSEQ");
				if(dt.Columns["KEYSEQ"] != null)
				{
					foreach (DataRow dr in dt.Rows)
					{
						dr["KEYSEQ"] = -1; 
						
					}
				}
			}
			if (dt.Columns["REMARKS"] == null)
			{
				dt.Columns.Add("REMARKS");
				if(dt.Columns["REMARKS"] != null)
				{
					foreach (DataRow dr in dt.Rows)
					{
						dr["REMARKS"] = ""; 
					}
				}
			}
		} // customizeVSDataTableDetails

		/// <summary>
		/// Sets the connection's trigger provider to this object's cache element string before
		/// reading trigger XML for the named view. The setting stays on that provider after the
		/// call.
		/// </summary>
		public override string GetTriggers(string schemaName, string uniqueName)
		{
			if(schemaName == null || schemaName.Length==0 || uniqueName == null || uniqueName.Length==0)
			{
   				throw new System.ArgumentException("GetTriggers");
			}
			VSTrigger vsTrigger = VsConnectionInst.TriggerObjectProvider;
			vsTrigger.VSCacheElementStr = VSCacheElementStr;
			return vsTrigger.GetXmlDbObjectDetails(schemaName,uniqueName);
		}
        /// <summary>
        /// Sets up the connection's privilege-view provider for view privileges and the TABSCHEMA
        /// and TABNAME columns, then reads the embedded privilege objects as a string. A null
        /// result is treated by GetXmlDbObjectDetailsDeep as "no privileges".
        /// </summary>
        public virtual string GetPriv(string schemaName,string uniqueName)
        {
            VSPrivilege vsPrivilege = VsConnectionInst.PrivilegeViewObjectProvider;
            vsPrivilege.VSCacheElementColumnStr = ObjectType.PRIVILEGEVIEW.ToString();
            vsPrivilege.ObjectTypeVal = ObjectType.PRIVILEGEVIEW;
            vsPrivilege.SchemaColumnName = "TABSCHEMA";
            vsPrivilege.NameColumnName = "TABNAME";
            return getEmbeddedObjectsStr(vsPrivilege, schemaName, uniqueName);
        }
        /// <summary>
        /// Builds the full XML for one view, starting from GetXmlDbObjectDetails. Any TRIGGERS
        /// child of the root is removed and the root of the GetTriggers document is appended. When
        /// GetPriv returns text, any PRIVILEGEVIEWS child is likewise replaced by its root.
        /// Appended blocks land after the column details.
        /// </summary>
        public override string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                
        		throw new System.ArgumentException("GetXmlDbObjectDetailsDeep");
            }
            if (VSCacheElementStr == null || VSCacheElementStr.Length == 0)
            {
                throw new VSGetObjectDetailsException("GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
            }
            XmlDocument originalDoc = new XmlDocument();
            try
            {
                // Names are adjusted once here, so the detail, trigger and privilege lookups below
                // all receive the same form.
                fixIdentifiers(ref schemaName, ref uniqueName);
                string originalStr = GetXmlDbObjectDetails(schemaName, uniqueName);
                originalDoc.LoadXml(originalStr);
                XmlDocument xdocTrigger = new XmlDocument();
                string str = GetTriggers(schemaName, uniqueName);
                xdocTrigger = new XmlDocument();
                
                xdocTrigger.LoadXml(str);
                XmlNode result = originalDoc.DocumentElement.SelectSingleNode("TRIGGERS");
                if (result != null)
                {
                    originalDoc.DocumentElement.RemoveChild(result);
                }
	            // A node from another XmlDocument must be imported before it can be appended. The
	            // deep import copies its whole subtree.
	            XmlNode importTrigger = originalDoc.ImportNode((xdocTrigger.DocumentElement), true); 
                originalDoc.DocumentElement.AppendChild(importTrigger);
                string privstr = GetPriv(schemaName, uniqueName);
                if (privstr != null)
                {
                    XmlDocument xdocPriv = new XmlDocument();
                    xdocPriv.LoadXml(privstr);
                    result = originalDoc.DocumentElement.SelectSingleNode("PRIVILEGEVIEWS");
                    if (result != null)
                    {
                        originalDoc.DocumentElement.RemoveChild(result);
                    }
                    XmlNode importPriv = originalDoc.ImportNode((xdocPriv.DocumentElement), true);
                    originalDoc.DocumentElement.AppendChild(importPriv);
                }
                
            }
            catch (Exception e)
            {
                // Any failure, including malformed XML from a helper, is traced and rethrown as
                // VSGetObjectDetailsException with the original as inner exception.
                VsaiDB2Trace.FncData(810, 1, e.Message);
                throw new VSGetObjectDetailsException("Could not GetXmlDbObjectDetailsDeep", e);
            }

            VsaiDB2Trace.FncData(810, 1, originalDoc.OuterXml);
            return originalDoc.OuterXml;
        }

		/// <summary>
		/// Returns the view's catalog row as an element named after VSCacheElementStr, with column
		/// XML appended inside it. Column XML comes from the cache when it returns text; otherwise
		/// it comes from the database. Progress messages go to the output manager, and failures to
		/// write them are swallowed.
		/// </summary>
		public override string GetXmlDbObjectDetails(string schemaName, string uniqueName) 
		{	
			string returnStr = null; 
			if(schemaName == null || schemaName.Length==0 || uniqueName == null || uniqueName.Length==0)
			{
                VsaiDB2Trace.FncData(809, 1, "GetXmlDbObjectDetailsDeep");
				throw new System.ArgumentException("GetXmlDbObjectDetailsDeep");
			}
			if (VSCacheElementStr == null || VSCacheElementStr.Length == 0)
			{
                VsaiDB2Trace.FncData(809, 2, "GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
				throw new VSGetObjectDetailsException("GetXmlDbObjectDetailsDeep: VSCacheElementStr is null");
			}

			try
			{
				XmlDocument xdoc = new XmlDocument();
				// Call detail DBObject
				VSCommand dbObject = GetDbObject(schemaName, uniqueName);
				
				// return DataTable and change TableName to appropiate name
				DataTable dataTable = dbObject.GetDataTable();
				// Renaming the table makes DataSet.GetXml emit each row as an element named
				// VSCacheElementStr under the default NewDataSet root. That root is exactly the
				// path selected further down.
				dataTable.TableName = VSCacheElementStr;
					
				// Check to see if returns are valid!
				if (dataTable == null || dataTable.Rows.Count == 0)
				{
					// No rows means the view was not found. This is reported as an error instead
					// of producing an element without data.
					throw new VSGetObjectDetailsException("GetDbObject returned no info: schemaName:"+schemaName + " uniqueName:" + uniqueName);
				}

				DataSet ds = new DataSet (); 	
				ds.Tables.Add(dataTable);
				returnStr = ds.GetXml();
				xdoc.LoadXml(returnStr);

				// Cached column XML is preferred. The database is queried only when the cache
				// returns null or an empty string.
				returnStr = GetStringDetailsFromVSCache(schemaName, uniqueName);

				if(returnStr==null || returnStr.Length==0) 
				{
					//Call detail DBObject
					string [] parameters = new string[] {FolderName, schemaName + "." + uniqueName, VsConnectionInst.DataConn.ConnectionName};
					try 
					{
						VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("GettingDetailsFromDatabase", parameters));
					}
					catch {}
					dbObject = GetDbObjectDetails(schemaName, uniqueName);
						
					//return DataTable and change TableName to appropiate name
					dataTable = dbObject.GetDataTable();
					dataTable.TableName = "COLUMN";
						
					// Check to see if returns are valid!
					if (dataTable == null)
					{
						throw new VSGetObjectDetailsException("GetDbObjectDetails returned no info: schemaName:"+schemaName + " uniqueName:" + uniqueName);
					}

					// output folder string			
					string [] parameters1 = new string [] {FolderName};
					try 
					{
						VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", parameters1));
					}
					catch {}
	
					// Naming the data set COLUMNS and the table COLUMN gives XML shaped as a
					// COLUMNS root holding one COLUMN element per column row.
					ds = new DataSet ("COLUMNS"); 	
					ds.Tables.Add(dataTable);
					returnStr = ds.GetXml();
				}
				// If the catalog query returned several rows, SelectSingleNode picks the first.
				// Only that row receives the column XML.
				XmlNode resultNode = xdoc.SelectSingleNode("NewDataSet/" + VSCacheElementStr);
				if (resultNode == null)
				{
					throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: Could not find node: NewDataSet/"+VSCacheElementStr);
				}
				XmlDocument xdocGetCols = new XmlDocument();
				xdocGetCols.LoadXml(returnStr);
				XmlNode importNode = xdoc.ImportNode((xdocGetCols.DocumentElement), true);
				if (importNode == null)
				{
					throw new VSGetObjectDetailsException("GetXmlDbObjectDetails: Could not import node");
				}
				resultNode.AppendChild(importNode);
				// Only the view element is returned, without the NewDataSet wrapper, so callers
				// can load it as a document of its own.
				returnStr = resultNode.OuterXml;		
			}
			catch (Exception e) 
			{
                VsaiDB2Trace.FncData(809, 3, e.Message);
				throw new VSGetObjectDetailsException("Could not GetXmlDbObjectDetails", e);
			}

            VsaiDB2Trace.FncData(809, 4, returnStr);
            return returnStr;
		}

		/// <param name="dbObject">comments</param>
		public override string GetComments(IView dbObject)
		{
			string sqlStr = "";
			string comment = null;
			string schemaName = "";
			string viewName = "";
			IView view = dbObject;
			comment = view.Comment;
			viewName = view.Name;
			schemaName = view.SchemaName;

			// A COMMENT ON TABLE statement is produced only for non-blank comment text; otherwise
			// the result is an empty string, not null. Single quotes are doubled to stay inside
			// the SQL literal, e.g. it's becomes 'it''s'.
			if ((comment != null) && (comment.Trim().Length!=0) ) 
			{
				//support single quote
				comment = comment.Replace ("'", "''"); 
				sqlStr += "COMMENT ON TABLE " + SQLIdentifierFormatter.CombineTheNames(schemaName, viewName, null) + " IS '" + comment + "'";
			}
     			VsaiDB2Trace.FncData(808, 1, sqlStr);
			return sqlStr;
		}

		/// <summary>
		/// Generate the source for a view
		/// </summary>
		public override string GetSource(IView obj) 
		{
	   		if (obj == null) 
			{
	        	VsaiDB2Trace.FncData(807, 1, "GetSource: obj is null");
				throw new System.ArgumentException("GetSource");
			}
		
			// Model names are parsed as user identifiers and then passed through fixIdentifiers
			// before the source query is built.
			string sSchemaName = SQLIdentifierFormatter.ParseUserIdentifier(obj.SchemaName);
			string sVName = SQLIdentifierFormatter.ParseUserIdentifier(obj.Name);
			fixIdentifiers(ref sSchemaName, ref sVName);

			VSCommand vsCmd = GetSourceSQL(sSchemaName, sVName);

			DataTable resultTable = vsCmd.GetDataTable();
			string sSqlStr = null;

			// generate code 
			if (resultTable != null  &&  resultTable.Rows != null && resultTable.Rows.Count != 0)
			{
                // The view text may come back split across several rows, so the first column of
                // each row is concatenated in row order. With no rows, sSqlStr stays null, and
                // appending trigger or privilege text below still works because null plus a string
                // yields that string.
                foreach (DataRow dr in resultTable.Rows)
                {
                    sSqlStr += dr[0].ToString();
                }
           }

           // add trigger clause if necessary
           if (VsConnectionInst.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.Trigger)  )
             sSqlStr += generateCreateStatement_ForTriggers(obj);
           // add authorization priv clause if necessary
           if (VsConnectionInst.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.Authorization)) 
            sSqlStr += generateGrantRevokeStatement_ForPrivileges(VsConnectionInst.DataConn, obj);

            VsaiDB2Trace.FncData(807, 1, sSqlStr);
			return sSqlStr;
		}

		/// <summary>
		/// Returns a DROP VIEW command object built from model-formatted names, whereas GetDropDDL
		/// returns plain text. Blank names are traced and rejected.
		/// </summary>
		public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName) 
		{
			if(schemaName == null || schemaName.Length==0 || uniqueName == null || uniqueName.Length==0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: GetDbObjectDrop");
                VsaiDB2Trace.FncData(806, 1, "ArgumentException: GetDbObjectDrop");
				throw new System.ArgumentException("GetDbObjectDrop");
			}
			string sqlStr = "DROP VIEW ";
			// call the parent routine
			string schema= SQLIdentifierFormatter.FormatModelIdentifier(schemaName); 
			string name = SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);
			return GetSQLCommand(sqlStr + SQLIdentifierFormatter.CombineTheNames(schema ,name , null));
		} // GetDbObjectDrop

		/// <summary>
		/// Options reuse the connection's shared option provider, which is pointed at this class's
		/// schema and name columns before each read or write.
		/// </summary>
		public override string GetOptions(string schemaName, string uniqueName)
		{
			VSOption vsOption = VsConnectionInst.OptionObjectProvider;
			vsOption.NameColumnName = NameColumnName;
			vsOption.SchemaColumnName = SchemaColumnName;
			return getEmbeddedObjectsVSCacheStr(vsOption, schemaName, uniqueName);
		}
		public override void SetOptions(string schemaName, string uniqueName, string xmlStr)
		{
			VSOption vsOption = VsConnectionInst.OptionObjectProvider;
			vsOption.NameColumnName = NameColumnName;
			vsOption.SchemaColumnName = SchemaColumnName;
			setEmbeddedObjectsVSCacheStr(vsOption, schemaName, uniqueName, xmlStr);
		}

		/// <summary>
		/// Builds "CREATE VIEW name AS query", an optional check-option clause, then trigger and
		/// privilege DDL where the connection supports them. A missing name or query, plus any
		/// errors from the helpers, go into validationErrors. If any exist, VSCreateDDLException
		/// carries both the messages and the SQL built so far. The view's Parent is expected to be
		/// a DataConn, because dc is dereferenced by the feature checks.
		/// </summary>
		public override string GetCreateDDL(IView dbObject)
		{
			IView view = dbObject;
			IBM.Data.Tools.BravoZa.DataConn dc = view.Parent as IBM.Data.Tools.BravoZa.DataConn;
			string name = "";
			string fullQuery = "";
			string middle = "";
			string end = "";
			string schemaName="";
			string _sql;
			
			name = view.Name;
			fullQuery = view.SQL; 
			_ = view.Comment;	// comments are currently not supported within view objects
			schemaName = view.SchemaName;
			string reqname ="";
			string reqsql ="";
			// Cleared here because the helpers called below only append to it.
			validationErrors = "";
			reqname = CNLS.loadString("SQLVIEW_VIEW_VALID_MISSING_NAME");
			reqsql = CNLS.loadString("SQLVIEW_VIEW_VALID_MISSING_SQL");

		    // Both messages are added when name and query are both blank; otherwise at most one is
		    // added. Name is trimmed without a null check, so a null Name throws here.
		    if (   view.Name.Trim().Length == 0
				&& ((fullQuery == null) || (fullQuery.Trim().Length == 0))
				)
				validationErrors += reqname + "\r\n" + reqsql + "\r\n";
			else 
				if (  (name.Trim().Length == 0)
				)
				validationErrors += reqname + "\r\n" ;
				else if (( (fullQuery == null) || (fullQuery.Trim().Length == 0))
				)
				validationErrors += reqsql + "\r\n";

			// The statement is still built with a blank name or query, so the partial SQL can
			// travel with the validation exception.
			_sql = "CREATE VIEW " + SQLIdentifierFormatter.CombineTheNames(schemaName, name, null) + " AS ";

      
			
			if ((fullQuery != null) && (fullQuery.Trim().Length != 0)) 
				_sql += fullQuery; 
					
			
			// Any value other than NONE, compared case-insensitively, becomes a clause. For
			// example, a Checkoption of cascaded gives " WITH CASCADED  CHECK OPTION".
			if (view.Checkoption.ToUpperInvariant() != "NONE")
				middle=" WITH " + view.Checkoption.ToUpperInvariant() + "  CHECK OPTION" ;
			
			_sql += middle;

			// Some providers don't allow the creation of triggers during the creation of table
			// check to see which provider is supported.

            if (dc.VsConnInst .IsFeatureSupported (ProviderFeature.Trigger)  )
			{
				string sTrigger = generateCreateStatement_ForTriggers(view);
				// Blank trigger text is skipped. Trigger errors have already been added to
				// validationErrors by the helper.
				if(sTrigger != null && sTrigger.Trim() != "")
				{
					_sql += sTrigger;
				}
			}

			// Some providers don't allow the creation of authorization privileges during the creation of table
			// check to see which provider is supported.
            if (dc.VsConnInst.IsFeatureSupported(ProviderFeature.Authorization))
			{ 
				string sGrantPriv = generateGrantRevokeStatement_ForPrivileges(dc, view);
				if (StringUtil.bIsStringValid(sGrantPriv)) 
					_sql += sGrantPriv;
			}
            // Checked last so that errors added by the trigger and privilege helpers are included.
            if (validationErrors != null && validationErrors.Trim().Length != 0)
            {
                VsaiDB2Trace.FncData(805, 1, validationErrors + _sql);
                throw new VSCreateDDLException(validationErrors, _sql);
            }
            VsaiDB2Trace.FncData(805, 2, _sql);
			return _sql;
		}

		/// <summary>
		/// Returns create DDL for the view's triggers. The result is null when there is no DataConn
		/// parent, connection, trigger provider or trigger. A VSCreateDDLException with a message
		/// adds that message and keeps its partial DDL. Any other exception adds its message plus a
		/// line break and leaves the result null.
		/// </summary>
		private string generateCreateStatement_ForTriggers(IView view)
		{
            string sTriggerDDL = null;
			try
			{
				DataConn serverObject=view.Parent as DataConn;
				
				if (serverObject != null && serverObject.VsConnInst != null && view.ListOfTriggers != null && view.ListOfTriggers.Count > 0 )
				{
					VSTrigger vsTrigObj = serverObject.VsConnInst .TriggerObjectProvider ;
					if(vsTrigObj != null)
					{
						sTriggerDDL =  vsTrigObj.GenerateCreateStatement(view.ListOfTriggers);
					}	
				}
			}
            catch (VSCreateDDLException cre)
            {
                if (cre.Message != null && cre.Message.Length != 0)
                {
					validationErrors += cre.Message;
					sTriggerDDL = cre.DDL; 
    				VsaiDB2Trace.FncData(805, 1, validationErrors);
                }
			}			
			catch (System.Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TriggersView).TraceError, e.StackTrace);
				validationErrors += e.Message + "\r\n";
    			VsaiDB2Trace.FncData(805, 2, e.StackTrace);
			}
    		VsaiDB2Trace.FncData(805, 3, sTriggerDDL);
			return sTriggerDDL;
		}
		/// <summary>
		/// Returns grant and revoke text from the connection's privilege-view provider, or an empty
		/// string without a connection or provider. A VSCreateDDLException with a message adds a
		/// localized heading and the message to validationErrors and keeps its partial DDL. Other
		/// exceptions reach the caller.
		/// </summary>
		private string generateGrantRevokeStatement_ForPrivileges(IBM.Data.Tools.BravoZa.DataConn dc, IView vw)
		{
			string sPriv = "";
			try
			{
				if (dc != null && dc.VsConnInst != null)
				{
					VSPrivilege vsPrivObj = dc.VsConnInst .PrivilegeViewObjectProvider ;
					if(vsPrivObj != null)
					{
						sPriv += vsPrivObj.GetGrantRevokeStatement(vw.ListOfPrivileges, vw);
					}	
				}
			} 
            catch (VSCreateDDLException cre)
            {
                if (cre.Message != null && cre.Message.Length != 0)
                {
                    validationErrors += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors += cre.Message + "\r\n";
					sPriv += cre.DDL; 
    				VsaiDB2Trace.FncData(804, 1, validationErrors);
                }
			}
    		VsaiDB2Trace.FncData(804, 2, sPriv);
			return sPriv;
		}
		
		/// <summary>
		/// Puts the triggers' drop DDL and a statement separator before DROP VIEW when triggers are
		/// supported and exist. The returned text always ends with a line break and the separator.
		/// </summary>
		public override string GetDropDDL(IView obj) 
		{
			IView view = obj;
			string dropDDL = "";
			// if trigger supported..
            if (VsConnectionInst.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.Trigger))
			{
				string triggerDDL = generateDropStatement_ForTriggers(view);
				if(triggerDDL != null && triggerDDL.Trim() != "")
				{
					dropDDL += triggerDDL;
					dropDDL += "\r\n" + Core.StatementSeparator + "\r\n";
				}
			}
			dropDDL += "DROP VIEW " + SQLIdentifierFormatter.CombineTheNames(view.SchemaName, view.Name, null);
    		VsaiDB2Trace.FncData(803, 1, dropDDL + "\r\n" + Core.StatementSeparator);
			return dropDDL + "\r\n" + Core.StatementSeparator;
		}

		/// <summary>
		/// Concatenates the drop source of each trigger, a separator, and a commented-out DROP VIEW
		/// line, then passes the result through VSProviderUtil.GenerateDrop. Without a DataConn
		/// parent and connection, only the empty string goes through GenerateDrop.
		/// </summary>
		public override string GetDropSource(IView obj) 
		{
			if ((obj == null)  )
			{
				throw new System.ArgumentException("GetDropSource");
			}
			IView vw = obj;
			string sDrop = "";
			if (vw == null)
			{
				return sDrop;
			}
			IBM.Data.Tools.BravoZa.DataConn dc = vw.Parent as IBM.Data.Tools.BravoZa.DataConn;

            if (dc != null && dc.VsConnInst != null)
            {
                if (dc.VsConnInst.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.Trigger))
                {
					VSTrigger vsTrigObj = dc.VsConnInst .TriggerObjectProvider ;
					if(vsTrigObj != null && vw.ListOfTriggers != null && vw.ListOfTriggers.Count > 0 )
					{
						foreach ( ITrigger trigg in vw.ListOfTriggers)
						{
							sDrop += vsTrigObj.GetDropSource(trigg);
						}
						sDrop += "\r\n" + Core.StatementSeparator + "\r\n";
					}			
                }						
				// The view drop is written as an SQL comment line, starting with two dashes.
				sDrop +=  "-- DROP VIEW " + SQLIdentifierFormatter.CombineTheNames(vw.SchemaName, vw.Name, null);
			}
    		VsaiDB2Trace.FncData(802, 1, VSProviderUtil.GenerateDrop(sDrop));
			return VSProviderUtil.GenerateDrop(sDrop);
		}
		/// <summary>
		/// Same checks as the create helper, but for drop DDL. Any exception is only traced:
		/// nothing is added to validationErrors, and the result stays null.
		/// </summary>
		private string generateDropStatement_ForTriggers(IView view)
		{
			string sTriggerDDL = null;
			try
			{
				DataConn serverObject=view.Parent as DataConn;
				
				if (serverObject != null && serverObject.VsConnInst != null && view.ListOfTriggers != null && view.ListOfTriggers.Count > 0 )
				{
					VSTrigger vsTrigObj = serverObject.VsConnInst .TriggerObjectProvider ;
					if(vsTrigObj != null)
					{
						sTriggerDDL =  vsTrigObj.GenerateDropStatement(view.ListOfTriggers);
					}	
				}
			}
			catch (System.Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TriggersView).TraceError, e.StackTrace);
    			VsaiDB2Trace.FncData(801, 1, e.StackTrace);
			}
    		VsaiDB2Trace.FncData(801, 2, sTriggerDDL);
			return sTriggerDDL;
		}
	}
}
