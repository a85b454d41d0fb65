/*
 * Handles the context-menu actions for a database view node in the data explorer. Each public
 * Click_ method receives the connection, the selected node's names and the explorer hierarchy. It
 * asks the connection's views provider for the view's XML description, SQL text or script, and
 * hands the resulting model object to a designer launched by group GUID. The hierarchy is attached
 * to that designer after launch. Several handlers first correct the connection name held in the
 * Visual Studio cache, so captions built afterwards use the corrected name. A static counter, y,
 * is shared across instances and keeps designer arguments and default names distinct, and
 * SignUpFeatureList switches off a set of view menu features inherited from the base class.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Provider.Common;
using D2 = IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.BravoZa;
using E = EnvDTE;
using System.Data.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	/// <summary>
	/// This class is the main class that will provide all View related actions in the Model Explorer.
	/// This class needs to extend from MExtensionBase class.
	/// It could hold two different types of methods.
	///		1) Methods handling enabling/disabling of actions - The method name should  be Enable_&lt;menu-id&gt;
	///		2) Methods handling the click events of actions - The method name should be Click_&lt;menu-id&gt;
	/// Defining only the above methods would automatically enable/disable and create click actions for the
	/// menu ids associated with this class.
	/// 
	/// Note that the view "table" that is being referred to here is a "SQL Table"
	/// and is different from a "SQL View".
	///
	/// </summary>
	public class View : MExtensionBase
	{
		///<summary>
		///gets a bool value that indicates whether new view action contect is to be enalbed. 
		///This function iis used to decide whether or not the action is enabled, based on the state and type of the node.
		///</summary>
		///<param name="vsConn">The connection associated with this menu action.</param>
		///<param name="nodeID">The id of the node selected in the Model Explorer.</param>
		///<param name="nodeName">The professional name of the Node selected.</param>
		///<param name="uiHier">Object of IVsUIHierarchy.</param>
		///<param name="hier">Object of DataViewHierarchyAccessor</param>
		public bool Enable_NewView(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
			DataViewHierarchyAccessor hier, int itemId)
		{
            // The inputs are ignored and true is always returned, so this action is enabled for
            // every node this handler is asked about.
            return true;
        }
        /// <summary>
        /// Fetches the view's source SQL through the views provider and joins the first column of
        /// every returned row in order, so text split over several rows comes back as one string.
        /// Click_ViewOpenDefn passes the schema name as the version argument. ret starts as null,
        /// and += on a null string treats it as empty, so the first row's text simply becomes the
        /// value.
        /// </summary>
        private string getTableSqlView(VSConnection vsConn, String version, String nodeID)
        {
            VSCommand cmd = vsConn.ViewsFolderProvider.GetSourceSQL(version, nodeID);
            DataTable dt = cmd.GetDataTable();
            string ret = null;
            if (dt != null && dt.Rows != null && dt.Rows.Count != 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    ret += dr[0].ToString();
                }
            }
            // The "x0." sequences must become line breaks before the bare "x0" sequences are
            // stripped. In the reverse order the dots would be left behind. Example: "A x0.B x0C"
            // becomes "A \r\nB C".
            ret = (ret ?? "").Replace("x0.", "\r\n");
            ret = ret.Replace("x0", "");

            return ret;
        }
        /// <summary>
        /// Static, so it is shared by every View instance. Click_ViewOpenDefn and Click_ViewDWS
        /// increment it, while Click_ViewClone only reads it. It is changed without any locking.
        /// </summary>
        static int y = 0;
		///<summary>
		/// Opens an editor showing the view defintion in readonly mode.
		/// Opens EDT containing src.
		///</summary>
		///<param name="vsConn">The connection associated with this menu action.</param>
		///<param name="nodeID">The id of the node selected in the Model Explorer.</param>
		///<param name="nodeName">The professional name of the Node selected.</param>
		///<param name="uiHier">Object of IVsUIHierarchy.</param>
		///<param name="hier">Object of DataViewHierarchyAccessor.</param>
		public void Click_ViewOpenDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			 
            var dda = vsConn.DataConn;
            string oldName = dda.ConnectionName;
            // FixConnNameInVSCache reports a changed name through modifiedName. When it returns
            // true, that name replaces the connection name before the caption below reads it.
            if (D2.VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out string modifiedName))
                vsConn.DataConn.ConnectionName = modifiedName;
           
			VSView viewProvider = vsConn.ViewsFolderProvider;
			string xmlResult = viewProvider.GetXmlDbObjectDetailsDeep(schemaName, nodeID);

			// The model is created empty and parented to the connection before it is filled. It is
			// loaded from the deep XML in browse-only mode, so the designer shows the definition
			// read-only. The source text from getTableSqlView is attached afterwards.
			View1 currentView = new View1();
			((Core)currentView).Parent = vsConn.DataConn;
			currentView.SetXML(xmlResult, IBM.Data.Tools.BravoZa.Core.DesignerOpenMode.DESIGNER_MODE_BROWSE_ONLY);
            currentView.SetSourceSQL(this.getTableSqlView(vsConn, schemaName, nodeID));
            // y is incremented before the argument is built. The first open after load passes
            // "OPEN VIEW1", the next "OPEN VIEW2", and so on.
            y++;
            object[] dArgs = { "OPEN VIEW" + y, vsConn };
			string designerCaption = "", xml = "";
			xml = vsConn.GetXml();
			// The caption has the form //connection/database/nodeName/schema/view, for example
			// "//Conn1/Db1/Views/S1/V1".
			designerCaption = "//" +vsConn.DataConn.ConnectionName+ "/" + viewProvider.DbConnection.Database + "/" + nodeName + "/"+schemaName+"/"+nodeID;

            // The same designer group GUID is used by checkIfViewDesignerExists and
            // Click_ViewClone. The document key is "schema.view", and the code generator runs in
            // ViewMode.
            IBMVSDesigner viewOpenDesigner =
				IBMVSDesignerManager.LaunchDesigner("B7420DCC-8CB7-4364-8187-47840CB8E8EC", designerCaption,
					currentView, xml, dArgs, schemaName+"."+nodeID,
					IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.ViewMode);
			// The hierarchy is assigned only after LaunchDesigner returns, so the designer has no
			// hierarchy while it is being created.
			viewOpenDesigner.DataViewHierarchy = hier;
		}
        /// <summary>
        /// Returns true when FindDesigner locates a designer in the view designer group registered
        /// under key s, and false when it returns null.
        /// </summary>
        private bool checkIfViewDesignerExists(string s)
        {
            bool ret = false;
            IBMVSDesigner dd = null;
            dd = IBMVSDesignerManager.FindDesigner("B7420DCC-8CB7-4364-8187-47840CB8E8EC", s);
            if (dd == null)
            {
                ret = false;
                return ret;   
            }
            ret = true;
            return ret;
        }
		///<summary>
		/// Drops the view after getting confirmation from the user.
		///</summary>
		///<param name="vsConn">The connection associated with this menu action.</param>
		///<param name="nodeID">The id of the node selected in the Model Explorer.</param>
		///<param name="nodeName">The professional name of the Node selected.</param>
		///<param name="uiHier">Object of IVsUIHierarchy.</param>
		///<param name="hier">Object of DataViewHierarchyAccessor.</param>
		public void Click_ViewDelete(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			VSView objVSView = vsConn.ViewsFolderProvider;
			string designerCaption = "//" + vsConn.DataConn.ConnectionName + "/" + objVSView.DbConnection.Database + "/" + nodeName +"/"+schemaName+"/"+nodeID;
			// The confirmation text is filled with "schema.view" with both parts trimmed, so " S1
			// " and "V1 " give "S1.V1". Only a Yes answer goes on to drop the view.
			DialogResult result1 = MessageBox.Show(CNLS.loadString("DeleteWindowMessage", new string[] { schemaName.Trim() + "." + nodeID.Trim() }), CNLS.loadString( "Warning"), MessageBoxButtons.YesNo);

			if (result1 == DialogResult.Yes)
			{	// drop it after getting confirmation from the user
				VSView viewProvider = vsConn.ViewsFolderProvider;
				// The server-side drop runs before the explorer node is removed by itemId. If
				// ExecuteDropObject throws, the exception leaves this method and the node stays in
				// the tree.
				viewProvider.ExecuteDropObject(schemaName, nodeID);
				hier.DropObjectNode(itemId);
			}
		}
		///<summary>
		/// Clones the view object by creating a new designer with the same definition as the selected view
		///</summary>
		///<param name="vsConn">The connection associated with this menu action.</param>
		///<param name="nodeID">The id of the node selected in the Model Explorer.</param>
		///<param name="nodeName">The professional name of the Node selected.</param>
		///<param name="uiHier">Object of IVsUIHierarchy.</param>
		///<param name="hier">Object of DataViewHierarchyAccessor.</param>
		public void Click_ViewClone(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, 
			DataViewHierarchyAccessor hier, int itemId)
		{
            string oldName = vsConn.DataConn.ConnectionName;
            if(D2.VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out string modifiedName))
                vsConn.DataConn.ConnectionName = modifiedName;
			VSView viewProvider = vsConn.ViewsFolderProvider;
			string xmlResult = viewProvider.GetXmlDbObjectDetailsDeep(schemaName, nodeID);
			View1 currentView;
			// The clone is built from the same deep XML but in create mode, so the designer treats
			// it as a new object. The caption and document key use the model's Name after loading
			// rather than nodeID.
			currentView = new View1(xmlResult, IBM.Data.Tools.BravoZa.Core.DesignerOpenMode.DESIGNER_MODE_CREATE);
			((Core)currentView).Parent = vsConn.DataConn;
			string nName = "";
			// Gets "S1." only when the schema has text, then the view name is appended when it has
			// text. An empty schema therefore gives just "V1".
			if (db2vcxml.TextUtil.HasText(schemaName)) nName = schemaName + ".";
            if (db2vcxml.TextUtil.HasText(nodeID)) nName += nodeID;
            // y is read without being incremented, so a clone reuses the number of the latest
            // open. After two opens it passes "OPEN VIEW2", and before any open it passes "OPEN
            // VIEW0".
            object[] dArgs = { "OPEN VIEW" + y, vsConn };
			string designerCaption = "";
			designerCaption =
				"//" +vsConn.DataConn.ConnectionName+ "/" + viewProvider.DbConnection.Database + "/" + nodeName + "/"+schemaName+"/"+((Core)currentView).Name;
            // Launched with an empty parent XML and in Cloned mode, in the same designer group as
            // the open-definition action.
            IBMVSDesigner viewCloneDesigner = IBMVSDesignerManager.LaunchDesigner
                ("B7420DCC-8CB7-4364-8187-47840CB8E8EC", designerCaption,
					currentView, "", dArgs, schemaName+"."+((Core)currentView).Name,
					IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.Cloned);
			viewCloneDesigner.DataViewHierarchy = hier;
		}

		///<summary>
		/// Shows some data from the view.
		///</summary>
		///<param name="vsConn">The connection associated with this menu action.</param>
		///<param name="nodeID">The id of the node selected in the Model Explorer.</param>
		///<param name="nodeName">The professional name of the Node selected.</param>
		///<param name="uiHier">Object of IVsUIHierarchy.</param>
		///<param name="hier">Object of DataViewHierarchyAccessor.</param>
		public void Click_ShowViewData(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			// noRows is filled by the row-limit prompt below. A message is built only on the
			// early-exit path and the success path.
			int noRows = 0;
			string message = "";
			try
			{
				bool fetchFirstSupported = false;
				// Without a connection or a feature list, a localized "change data canceled" line
				// is written to the output pane, with %1 replaced by the qualified name. The
				// method then returns before any prompt or query.
				if( vsConn.DataConn == null ||
					vsConn.DataConn.VsConnInst == null || vsConn.DataConn.VsConnInst.ListOfFeatures == null)
				{
					message = CNLS.loadString( "MSG_CHANGE_DATA_CANCELED" );
					message = message.Replace("%1",NameFormatter.FormatQualifiedName(schemaName,nodeID,null));
					D2.VSServiceProvider.OutputManagerInst.AddMessage(message);
					return;
				}
				// This flag chooses the SELECT form below and also decides whether the XML model
				// is loaded.
				fetchFirstSupported = vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.FTR_STMT_FETCH_FIRST_N_ROWS);

				VSView viewProvider = vsConn.ViewsFolderProvider;
				// The prompt writes the limit through ref. -1 means no limit, and any value below
				// -1 is reset to 100. For example, -5 becomes 100, while 0 and positive values
				// pass through unchanged.
				db2vcxml.RowLimitPrompt.GetRowLimit(ref noRows);
				if (noRows < -1) noRows = 100;

				VSCommand selCommand = null;
				string stmt = "";
				// For a limited fetch without FETCH FIRST support, the provider's own max-rows
				// clause is appended. With support, the statement is "Select first N * from
				// schema.view". For example, 50 rows of S1.V1 gives "Select first 50 * from
				// S1.V1", with each identifier passed through FormatModelIdentifier.
				if (noRows != -1)
				{
					if (!vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.FTR_STMT_FETCH_FIRST_N_ROWS))
						stmt = "Select * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID) + " " + viewProvider.GetSQLForMaxRowsSQL(noRows);
					else
						stmt = "Select first " + noRows.ToString() + " * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
				}
				else stmt = "Select * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "."  + SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
				selCommand = vsConn.CreateCommand(stmt, CommandType.Text);

				string xml = "";
				// The XML model is loaded only when FETCH FIRST is unsupported. Otherwise xml
				// stays empty and objView stays null.
				if (!fetchFirstSupported) xml = viewProvider.GetXmlDbObjectDetailsDeep(schemaName, nodeID);
				View1 objView = null;
				if (xml.Length > 0)
				{
					objView = new View1(xml);
				}
				if (objView != null) ((Core)objView).Parent = vsConn.DataConn;

				// The rows are fetched through the command, and an adapter on the same command
				// reads column metadata into ds100. If FillSchema throws, rs itself is added, so
				// ds100.Tables[0] always exists for the loop below.
				DataTable rs = selCommand.GetDataTable();
				VSDataAdapter vsDataAdapter = vsConn.CreateDataAdapter(selCommand);
				DbDataAdapter objDataAdapt = vsDataAdapter.DbDataAdapterInst;
				DataSet ds100 = new DataSet();
				try
				{
					objDataAdapt.FillSchema(ds100, SchemaType.Source, SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID));
				}
				catch
				{
					ds100.Tables.Add(rs);
				}
				// Copies ReadOnly and AutoIncrement flags by column position. This relies on the
				// schema table having at least as many columns as rs, in the same order.
				for (int i = 0; i < rs.Columns.Count; i++)
				{
					rs.Columns[i].ReadOnly = ds100.Tables[0].Columns[i].ReadOnly;

					if (ds100.Tables[0].Columns[i].AutoIncrement)
					{
						rs.Columns[i].AutoIncrement = true;
					}
				}

				DataTable oColumns=null; 

				try
				{
					// For each catalog row whose IDENTITY is "Y" (any case) and whose INCREMENT is
					// non-blank, the rs column named by COLNAME becomes auto-increment, seeded
					// from START and stepped by INCREMENT. For example, START "100" and INCREMENT
					// "5" give new rows 100, 105, 110. Any failure, such as a missing column or an
					// unparsable number, is swallowed, and the rows already processed keep their
					// settings.
					oColumns = viewProvider.GetDataTableDbObjectDetails(schemaName, nodeID);
					Int64 t;
					for (int ii = 0; ii < oColumns.Rows.Count; ii++)
					{
						if (oColumns.Rows[ii]["IDENTITY"] != null && oColumns.Rows[ii]["IDENTITY"].ToString().ToUpper() == "Y")
						{
							if (oColumns.Rows[ii]["INCREMENT"] != null && oColumns.Rows[ii]["INCREMENT"].ToString().Trim().Length != 0)
							{
								rs.Columns[oColumns.Rows[ii]["COLNAME"].ToString()].AutoIncrement = true;
								t = Int64.Parse( oColumns.Rows[ii]["START"].ToString() );
								rs.Columns[oColumns.Rows[ii]["COLNAME"].ToString()].AutoIncrementSeed = t;
								t = Int64.Parse( oColumns.Rows[ii]["INCREMENT"].ToString() );
								rs.Columns[oColumns.Rows[ii]["COLNAME"].ToString()].AutoIncrementStep = t;
							}
						}
					}
				}
				catch { }

				// Starts as an empty table, so the designer always receives one, even when the
				// feature is unsupported or the query below fails.
				DataTable xsrObjects = new DataTable();
				bool zosPlatform = false;
				try
				{
					if (vsConn.IsFeatureSupported(ProviderFeature.FTR_XSROBJECT_SUPPORT))
					{
						string sourceXml = "";
						// The first two characters of the server version are parsed. "09.07" gives
						// 9, so the platform name is checked, while "08.02" gives 8 and never
						// selects the OS390 query. A version string that does not parse throws
						// into the empty catch, leaving xsrObjects empty.
						float serverVersion = float.Parse(vsConn.DataConn.ServerVersion.Substring(0, 2));
						if (serverVersion >= 9f)
						{
							string platformName = vsConn.DataConn.DbPlatformName;
							if (platformName.ToUpper() == "OS390") zosPlatform = true;
						}
						// Both queries join components to objects through hierarchies and filter
						// on HTYPE and STATUS. The first one reads the SYSXSR-prefixed catalog
						// tables and also filters on OBJECTTYPE. The OS390 query reads the
						// XSR-prefixed tables without that filter.
						if (!zosPlatform)
						{
							sourceXml =
								"SELECT  SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, " +
								"SYSIBM.SYSXSROBJECTS.XSROBJECTNAME xsrobjectname, " +
								"SYSIBM.SYSXSROBJECTS.XSROBJECTID as XSRObjectId, " +
								"SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT " +
								"FROM SYSIBM.SYSXSROBJECTCOMPONENTS, " +
								"SYSIBM.SYSXSROBJECTHIERARCHIES, " +
								"SYSIBM.SYSXSROBJECTS " +
								"WHERE " +
								"       SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND                          (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S')";
						}
						else
						{
							sourceXml =
								"SELECT  SYSIBM.XSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, " +
								"SYSIBM.XSROBJECTS.XSROBJECTNAME xsrobjectname, " +
								"SYSIBM.XSROBJECTS.XSROBJECTID as XSRObjectId, " +
								"SYSIBM.XSROBJECTCOMPONENTS.COMPONENT " +
								"FROM SYSIBM.XSROBJECTCOMPONENTS, " +
								"SYSIBM.XSROBJECTHIERARCHIES, " +
								"SYSIBM.XSROBJECTS " +
								"WHERE " +
								"       SYSIBM.XSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          SYSIBM.XSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.XSROBJECTS.XSROBJECTID AND                          (SYSIBM.XSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.XSROBJECTS.STATUS = 'C')";
						}

						// The catalog query runs on its own command, so activateParams keeps
						// carrying the data SELECT.
						VSCommand xsrCommand = vsConn.CreateCommand(sourceXml, CommandType.Text);
						xsrObjects = xsrCommand.GetDataTable();
						if (xsrObjects != null)
						{
							// Adds two bool columns and one string column under localized names,
							// and sets both bool columns to false for every row. The string column
							// is added after the loop, so its cells stay DBNull.
							xsrObjects.Columns.Add(new DataColumn(CNLS.loadString("XSR_VALID"), typeof(bool)));
						
							xsrObjects.Columns.Add(new DataColumn(CNLS.loadString("XSR_REF"), typeof(bool)));

							for (int ii = 0; ii < xsrObjects.Rows.Count; ii++)
							{
								xsrObjects.Rows[ii][CNLS.loadString("XSR_VALID")] = false;
								xsrObjects.Rows[ii][CNLS.loadString("XSR_REF")] = false;
							}
							xsrObjects.Columns.Add(new DataColumn(CNLS.loadString("NAMESPACES"), typeof(string)));
						}
					}
				}
				catch { }

				// The designer reads these arguments by position: data table, "TABLE", schema,
				// view, command, connection name, connection, schema DataSet, XSR table, column
				// details (null if their fetch failed) and "VIEW".
				Object[] activateParams = { rs,
											  "TABLE",
											  schemaName,
											  nodeID,
											  selCommand,
											  vsConn.DataConn.Name,
											  vsConn,
											  ds100,
											  xsrObjects,
											  oColumns,
											  "VIEW"
										  };
				XmlObjectUtil.CreateXmlDocument(vsConn.DataConn);
				String oid = schemaName + "." + nodeID;
				// Like the other captions, this one starts with the connection name, and it ends
				// with ":" plus the localized data-view title.
				string designerCaption2 = "//" +vsConn.DataConn.ConnectionName+ "/" + viewProvider.DbConnection.Database + "/" + nodeName+"/"+schemaName+"/"+nodeID + ":" + CNLS.loadString("DATA_VIEW_TITLE");
				IBMVSDesigner tableEditDesigner = IBMVSDesignerManager.LaunchDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D", designerCaption2, null, "", activateParams, oid);
				tableEditDesigner.DataViewHierarchy = hier;

				message = CNLS.loadString("MSG_GETDATA_VIEW_SUCCESS");
				message = message.Replace("%1",NameFormatter.FormatQualifiedName(schemaName,nodeID,null));
				D2.VSServiceProvider.OutputManagerInst.AddMessage("Successfuly retrived data for view[" + schemaName + "." + nodeID + "]");
			}
			catch (Exception Ex)
			{
				// The inner exception's message is preferred when present, otherwise the outer
				// message is used. Either way, the text goes to both the output pane and a message
				// box, prefixed and titled with the localized error caption.
				if (Ex.InnerException != null && Ex.InnerException.Message != null)
				{
					D2.VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DATA_VIEW_ERROR_CAPTION") + "\n\r" + Ex.InnerException.Message);
					MessageBox.Show(CNLS.loadString("DATA_VIEW_ERROR_CAPTION") + "\n\r" + Ex.InnerException.Message,  CNLS.loadString("DATA_VIEW_ERROR_CAPTION"));
				} 
				else 
				{
					D2.VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DATA_VIEW_ERROR_CAPTION") + "\n\r" + Ex.Message);
					MessageBox.Show(CNLS.loadString("DATA_VIEW_ERROR_CAPTION") + "\n\r" + Ex.Message,  CNLS.loadString("DATA_VIEW_ERROR_CAPTION"));
				}
			}
		}

		///<summary>
		///Generates the script for the selected view and displays it in the SQL EDT.
		///</summary>
		///<param name="vsConn">The connection associated with this menu action.</param>
		///<param name="nodeID">The id of the node selected in the Model Explorer.</param>
		///<param name="nodeName">The professional name of the Node selected.</param>
		///<param name="uiHier">Object of IVsUIHierarchy.</param>
		///<param name="hier">Object of DataViewHierarchyAccessor.</param>
		public void Click_ShowViewScript(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			// Null or empty arguments throw ArgumentException before the try, so the caller sees
			// them. Failures after this point only produce an output-pane message.
			if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
				throw new ArgumentException( "Click_ShowViewScript");

			try
			{
                string oldName = vsConn.DataConn.ConnectionName;
                if (D2.VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out string modifiedName))
                    vsConn.DataConn.ConnectionName = modifiedName;
                // The model is filled by SetXML without a mode argument and passed to
                // GenerateShowScript. The resulting text is wrapped in a ScriptObj parented to the
                // same connection.
                View1 currentView = new View1();
                ((Core)currentView).Parent = vsConn.DataConn;
                string xmlResult = vsConn.ViewsFolderProvider.GetXmlDbObjectDetailsDeep(schemaName, nodeID);
                currentView.SetXML(xmlResult);

                string showScript = vsConn.ViewsFolderProvider.GenerateShowScript(currentView);
				ScriptObj so = new ScriptObj();
				so.ScriptText = showScript;
				((Core)so).Parent = (vsConn.DataConn);
				string captionText = "//ViewScriptView" + vsConn.DataConn.ConnectionName + "/" + nodeName + "/"+schemaName+"/"+nodeID;
				object[] dArgs = new object[1];
				dArgs[0] = "ScriptView Designer " + 0;
				string xml=vsConn.GetXml();
				// The counter key joins the script designer group GUID with the connection's GUID,
				// so each connection has its own counter. IncrementCounter's value is appended to
				// the caption, and GetDesignerCounter's value goes into the title.
				String xot="5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70"+vsConn.GetConnGuid();
				MExtensionFactory.AddCounter(xot);
                string designerGroupType = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70";
                string designerCaption = captionText + MExtensionFactory.IncrementCounter(xot).ToString();
                ScriptObj objToActivate = so;
                string parentXml = xml;
                object[] dArgsToActivate = dArgs;
                string dx = CNLS.loadString("ScriptDesignerTitle") + MExtensionFactory.GetDesignerCounter(xot) + "-" + vsConn.DataConn.ConnectionName;
                IBMVSDesigner scriptDesigner =
                        IBMVSDesignerManager.LaunchDesigner(designerGroupType, designerCaption,
                                                            objToActivate, parentXml, dArgsToActivate,
                                                            dx);
				scriptDesigner.DataViewHierarchy = hier;
			}
			catch(Exception)
			{
				D2.VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorScriptDDL"));
			}
		}

		///<summary>
		///Generates a WPF data binding sample application for the selected view and opens it.
		///</summary>
		///<param name="vsConn">The connection associated with this menu action.</param>
		///<param name="nodeID">The id of the node selected in the Model Explorer.</param>
		///<param name="nodeName">The professional name of the Node selected.</param>
		///<param name="uiHier">Object of IVsUIHierarchy.</param>
		///<param name="hier">Object of DataViewHierarchyAccessor</param>
		public void Click_ViewNewXaml(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
            E._DTE DTE2 = D2.VSServiceProvider.DteInst;
            try
            {
                // The sample folder is a fixed path. If it exists, it is deleted recursively and
                // recreated. Any failure, such as files held open by the sample solution, shows a
                // message and ends the action before anything is extracted.
                DirectoryInfo sampleDir = new DirectoryInfo("C:\\db2XamlHelperSample");
                if (sampleDir.Exists)
                {
                    sampleDir.Delete(true);
                    sampleDir.Create();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "\r\n IBMVPFSampleApp could not be created. Please make sure IBMVPFSampleApp solution is not open.", "XAML Code Generator");
                return;
            }

            // The template archive from the tools install folder is extracted into the sample
            // folder through the J# zip classes. DoEvents then lets the UI process pending
            // messages.
            string toolsPath = D2.VSHelperFncs.GetToolsInstallPath();
            string zipPath = toolsPath + "\\IBMWPFSampleApp.zip";
            java.util.zip.ZipFile zipFile = new java.util.zip.ZipFile(zipPath);
            db2vcnui.ZipExtractor.ExtractAll(zipFile, "C:\\db2XamlHelperSample", null);
            Application.DoEvents();

            var tabProvider = vsConn.TablesFolderProvider;
            // Restricts the ADO.NET "Columns" schema collection to this schema and view, leaving
            // catalog and column name unrestricted.
            string[] restrictionValues = new string[] { null, schemaName, nodeID, null };
            RichTextBox objRTF = new RichTextBox();
            // The RichTextBox serves only to load and save files as plain text. The specific query
            // text must be replaced before the general DEPARTMENT replacement, or it would no
            // longer match.
            objRTF.LoadFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\SampleDataSet.xsd",RichTextBoxStreamType.PlainText);
            string text1 = objRTF.Text;
            text1 = text1.Replace("SELECT DEPTNO FROM DEPARTMENT", "SELECT * FROM " + schemaName + "." + nodeID);
            text1 = text1.Replace("DEPARTMENT", nodeID);

            // Builds one Mapping line per view column, each joined with CRLF, to replace the
            // template's single DEPTNO mapping. For example, columns ID and NAME yield two lines.
            String mapText1 = "<Mapping SourceColumn=\"DEPTNO\" DataSetColumn=\"DEPTNO\" />";
            String mapText = "<Mapping SourceColumn=\"DEPTNO\" DataSetColumn=\"DEPTNO\" />";
            DataTable dOld = vsConn.DbConnectionInst.GetSchema("Columns", restrictionValues);
            string strElements = "";
            foreach (DataRow ds in dOld.Rows)
            {
                strElements = strElements + mapText.Replace("DEPTNO", ds["COLUMN_NAME"].ToString()) + "\r\n";
            }
            text1 =  text1.Replace(mapText1, strElements);

            // The element template is repeated per column and appended to strElements. maxLength 3
            // is then raised to 255 across the whole accumulated string, so every column ends up
            // as a string with maximum length 255.
            String elementText = "<xs:element name=\"DEPTNO\" msprop:Generator_UserColumnName=\"DEPTNO\" msprop:Generator_ColumnVarNameInTable=\"columnDEPTNO\" msprop:Generator_ColumnPropNameInRow=\"DEPTNO\" msprop:Generator_ColumnPropNameInTable=\"DEPTNOColumn\">";
            elementText += "<xs:simpleType>";
            elementText += "<xs:restriction base=\"xs:string\">";
            elementText += "<xs:maxLength value=\"3\" />";
            elementText += "</xs:restriction>";
            elementText += "</xs:simpleType>";
            elementText += "</xs:element>";
            strElements = "";
            foreach (DataRow ds in dOld.Rows)
            {
                strElements = strElements + elementText.Replace("DEPTNO", ds["COLUMN_NAME"].ToString()) + "\r\n";
                strElements = strElements.Replace("xs:maxLength value=\"3\"", "xs:maxLength value=\"255\"") ;
            }
            text1= text1.Replace("[ELEMENTS]",strElements);

            string keys = "";
            keys = "<xs:unique name=\"Constraint1\" msdata:PrimaryKey=\"true\">";
            keys = keys + "<xs:selector xpath=\".//mstns:DEPARTMENT\" />";
            keys = keys + "<xs:field xpath=\"mstns:DEPTNO\" />";
            keys = keys + "</xs:unique>";
            // The [KEYS] placeholder is replaced with nothing, so the generated dataset schema
            // declares no primary key.
            text1 = text1.Replace("[KEYS]", "");

            objRTF.Text = text1;
            objRTF.SaveFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\SampleDataSet.xsd", RichTextBoxStreamType.PlainText);
            
            // The view's connection string replaces the literal "Database=SAMPLE" in app.config
            // and both settings files. A template lacking that exact text is saved unchanged.
            string conString = vsConn.DbConnectionInst.ConnectionString;
            objRTF.Text = "";
            text1 = "";

            //### Change connection string in app.config
            objRTF.LoadFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\app.config", RichTextBoxStreamType.PlainText);
            text1 = objRTF.Text;
            text1 = text1.Replace("Database=SAMPLE", conString);
            objRTF.Text = text1;
            objRTF.SaveFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\app.config", RichTextBoxStreamType.PlainText);

            //### Change connection string in properties\Settings.Designer.cs
            objRTF.Text = "";
            text1 = "";
            objRTF.LoadFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\properties\\Settings.Designer.cs", RichTextBoxStreamType.PlainText);
            text1 = objRTF.Text;
            text1 = text1.Replace("Database=SAMPLE", conString);
            objRTF.Text = text1;
            objRTF.SaveFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\properties\\Settings.Designer.cs", RichTextBoxStreamType.PlainText);

            //### Change connection string in properties\Settings.settings
            objRTF.Text = "";
            text1 = "";
            objRTF.LoadFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\properties\\Settings.settings", RichTextBoxStreamType.PlainText);
            text1 = objRTF.Text;
            text1 = text1.Replace("Database=SAMPLE", conString);
            objRTF.Text = text1;
            objRTF.SaveFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\properties\\Settings.settings", RichTextBoxStreamType.PlainText);

            //### change Window1.cs to change default table name
            objRTF.Text = "";
            text1 = "";
            // Both DEPARTMENT and the <REPLACEWITHOBJECTNAME> placeholder become the view name in
            // the window code.
            objRTF.LoadFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\Window1.xaml.cs", RichTextBoxStreamType.PlainText);
            text1 = objRTF.Text;
            text1 = text1.Replace("DEPARTMENT", nodeID);
            text1 = text1.Replace("<REPLACEWITHOBJECTNAME>", nodeID);
            objRTF.Text = text1;
            objRTF.SaveFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\Window1.xaml.cs", RichTextBoxStreamType.PlainText);

            //### change Window1.xaml to remove default table columns
            objRTF.Text = "";
            text1 = "";
            objRTF.LoadFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\Window1.xaml", RichTextBoxStreamType.PlainText);
            text1 = objRTF.Text;
            // DEPTNO, LBL2 and LBL1 all become the first column's name. This needs at least one
            // column row; with none, Rows[0] throws outside any try, and nothing after it runs.
            text1 = text1.Replace("DEPTNO", dOld.Rows[0]["COLUMN_NAME"].ToString());
            text1 = text1.Replace("LBL2", dOld.Rows[0]["COLUMN_NAME"].ToString());
            text1 = text1.Replace("LBL1", dOld.Rows[0]["COLUMN_NAME"].ToString());
            objRTF.Text = text1;
            objRTF.SaveFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\Window1.xaml", RichTextBoxStreamType.PlainText);

            // A failure to open the solution only produces a message naming the generated folder.
            // Execution then continues to the next step.
            try
            {
                (DTE2.Solution as EnvDTE.Solution).Open("C:\\db2XamlHelperSample\\IBMWPFSampleApp.sln");
            }
            catch (Exception ex)
            {
                MessageBox.Show("XAML helper code is generated in C:\\db2XamlHelperSample " +
                          "but " + ex.Message +
                          "\r\nPlease load C:\\db2XamlHelperSample\\IBMWPFSampleApp.sln in Visual Studio 2008"
                          , "XAML Code Generation Information");
            }

            try
            {
                // Opens the dataset schema with an explicit editor GUID, then runs the project's
                // custom tool on it. Errors from either call are ignored.
                DTE2.ItemOperations.OpenFile("C:\\db2XamlHelperSample\\IBMwpfddatabinding\\SampleDataSet.xsd", "{7651A702-06E5-11D1-8EBD-00A0C90F26EA}");
                DTE2.ExecuteCommand("Project.RunCustomTool", "");
            }
            catch
            {
            }
        }
		///<summary>
		/// Generates and deploys a web service that wraps this view
		/// </summary>
		///<param name="vsConn">The connection associated with this menu action.</param>
		///<param name="nodeID">The id of the node selected in the Model Explorer.</param>
		///<param name="nodeName">The professional name of the Node selected.</param>
		///<param name="uiHier">Object of IVsUIHierarchy.</param>
		///<param name="hier">Object of DataViewHierarchyAccessor.</param> 
        public void Click_ViewMSWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			// Null or empty arguments throw to the caller. The view name is passed through
			// FormatModelIdentifier before deployment, and any deployment failure becomes a
			// localized output-pane message.
			if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
				throw new ArgumentException("Click_ViewMSWS");
			try
			{
				nodeID = SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
				VSView viewProvider = vsConn.ViewsFolderProvider;
				viewProvider.DeployMSWebService(schemaName,nodeID);
			}
			catch(Exception)
			{
				D2.VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
			}
		}

		///<summary>
		/// Generates and deploys a web service that wraps this view
		/// </summary>
		///<param name="vsConn">The connection associated with this menu action.</param>
		///<param name="nodeID">The id of the node selected in the Model Explorer.</param>
		///<param name="nodeName">The professional name of the Node selected.</param>
		///<param name="uiHier">Object of IVsUIHierarchy.</param>
		///<param name="hier">Object of DataViewHierarchyAccessor.</param> 
        public void Click_ViewIBMWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
			string schemaName, DataViewHierarchyAccessor hier, int itemId)
		{
			// Uses the same argument checks and error text as Click_ViewMSWS. Here the view name
			// is passed to DeployIBMWebService unformatted.
			if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
				throw new ArgumentException("Click_ViewMSWS");
			try
			{
				VSView viewProvider = vsConn.ViewsFolderProvider;
				viewProvider.DeployIBMWebService(schemaName,nodeID);
			}
			catch(Exception)
			{
				D2.VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
			}
		}

        public void Click_ViewNewTrigger(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
            string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            try
            {
                // Any exception from the trigger wizard is shown in a message box with its message
                // appended. It is not rethrown.
                ExtensionUtil.createTrigger_WithWizard(vsConn, nodeID, schemaName);
            }
            catch (Exception exc)
            {
                MessageBox.Show("NewTrigger with Wizard : Error launching trigger wizard. - " + exc.Message);
            }
        }

        public override void SignUpFeatureList()
        {
            // The base registers its features first. The nine view menu features are then set to
            // NO after it, so these settings override whatever the base assigned them.
            base.SignUpFeatureList();
            this.ListOfFeatures.SetFeature(ModelFeature.FTR_MENU_VIEW_CLONE, SupportEnum.NO);
            this.ListOfFeatures.SetFeature(ModelFeature.FTR_MENU_VIEW_DELETE, SupportEnum.NO);
            this.ListOfFeatures.SetFeature(ModelFeature.FTR_MENU_VIEW_RUNSQL, SupportEnum.NO);
            this.ListOfFeatures.SetFeature(ModelFeature.FTR_MENU_VIEW_NEW, SupportEnum.NO);
            this.ListOfFeatures.SetFeature(ModelFeature.FTR_MENU_VIEW_PROPERTIES, SupportEnum.NO);
            this.ListOfFeatures.SetFeature(ModelFeature.FTR_MENU_VIEW_SHOWSCRIPT, SupportEnum.NO);
            this.ListOfFeatures.SetFeature(ModelFeature.FTR_MENU_VIEW_XAML, SupportEnum.NO);
            this.ListOfFeatures.SetFeature(ModelFeature.FTR_MENU_VIEW_MSWS, SupportEnum.NO);
            this.ListOfFeatures.SetFeature(ModelFeature.FTR_MENU_VIEW_IBMWS, SupportEnum.NO);
        }
        public void Click_ViewDWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
           string schemaName, DataViewHierarchyAccessor hier, int itemID)
        {
            try
            {
                string oldName = vsConn.DataConn.ConnectionName;
                if (D2.VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out string modifiedName))
                    vsConn.DataConn.ConnectionName = modifiedName;
                DataWebService objDWS = new DataWebService(vsConn.DataConn);
                ((Core)objDWS).Parent = vsConn.DataConn;
                // y is incremented, and the default service name is the localized prefix plus y.
                // For example, y becoming 3 gives "<prefix>3", which is passed both as the third
                // argument and as the document key.
                y++;
                string designerCaption = null;
                string xml3 = null;
                string xml2 = "";
                xml2 = vsConn.GetXml();
                String xml = CNLS.loadString("DEFAULT_WEBSVCE_NAME") + y.ToString();
                // The designer reads these arguments by position: a null caption, a null XML, the
                // default name, nodeName, schema, view and two nulls.
                Object[] dArgs = { designerCaption, xml3, xml, nodeName, schemaName, nodeID, null, null };
                // The caption is "Data Web Service Designer" followed by nodeName and y, with no
                // separators. The designer runs in Cloned mode, with the connection XML as parent.
                IBMVSDesigner tableEditDesigner = IBMVSDesignerManager.LaunchDesigner("18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC", "Data Web Service Designer" + nodeName + y, objDWS, xml2, dArgs, xml,
                    IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.Cloned);
                tableEditDesigner.DataViewHierarchy = hier;
            }
            catch (Exception Exc1)
            {
                MessageBox.Show("Click_CreateDeployDWS : Error launching data web services designer. - " + Exc1.Message);
            }
            // These checks run only after the launch attempt. An empty nodeID still opens the
            // designer, and the ArgumentException is thrown afterwards.
            if (vsConn == null || nodeID == null || nodeID.Length == 0)
                throw new ArgumentException("Click_Table_Add_As_Web_Service");
        }
    }
}
