/*
 * Runs a dialog that lists the DB2 packages of one stored procedure and lets the user drop some of
 * them and copy one new package into another collection. The constructor fills a connection list
 * with connections whose platform name is "OS390". popList then reads SYSIBM.SYSPACKAGE and adds
 * one grid row per package, storing a DB2ProcPackageProperties object as each row's user data. The
 * property panel, the Add and Remove buttons and the grid sync through KeysListWidget events, and
 * removed rows are collected in listofDeletedCol. On OK, doDrops issues DROP PACKAGE for the
 * removed rows, then doBindCopy calls SYSPROC.DSNTBIND for the one row flagged CREATE. m_vsConn,
 * ownsVsConn, versionID and isNative are shared across these steps.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;


using C1.Win.C1FlexGrid;
using IBM.Data.DB2;
using Microsoft.VisualStudio.Data;

using IBM.Data.Tools;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// Summary description for frmPackageVar.
	/// </summary>
	public class frmPackageVar : System.Windows.Forms.Form
	{
		/// <summary>
		/// Connection used for catalog queries and for the bind; popList and a connection change
		/// replace the one passed to the constructor.
		/// </summary>
		private VSConnection m_vsConn = null;
		/// <summary>
		/// True once this form created m_vsConn itself; only then is the old connection closed when
		/// the user picks another one.
		/// </summary>
		private bool ownsVsConn = false;
		private String ProcSchemaName = "";
		private String packageName = "";
		private String procName = "";
		private String procedureExternalName = "";
		private String procSpecificName = "";
		private String versionID = "";
		/// <summary>
		/// These list boxes are never added to the form; they serve as item holders handed to
		/// property objects (ConnectionList, CollectionList) or, for listofDeletedCol, as the queue
		/// of rows to drop.
		/// </summary>
		private ListBox cmbConnections = new ListBox ();
		private ListBox cmbCollection = new ListBox ();
		private ListBox mvConnection = new ListBox();
		private ListBox listofDeletedCol= new ListBox();
		public string connectionName = "";
		public string script = "";
		private string collectionid = "";
		private Model master = null;
		/// <summary>
		/// Cleared by the constructor when the version is blank; it decides whether the SYSPACKAGE
		/// query also filters on VERSION.
		/// </summary>
		public bool isNative = true;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Button cmdCancel;
		private KeysListWidget packagelist;

		public frmPackageVar()
		{
			InitializeComponent();
		}

		private void ProcedureRunOptionsDlg_HelpRequested( object sender, HelpEventArgs hlpevent )
		{
		}

		/// <summary>
		/// Stamps the collection and package into kp and returns a row array sized to the grid's
		/// columns, with only the first two cells filled; returns null when the grid has no data
		/// source yet.
		/// </summary>
		private object[] getDataForGridRow(DB2ProcPackageProperties kp, string collectionid, string packageName)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.zSeriesComponent).TraceInfo);
			VsaiDB2Trace.FncEntry(287);

			if (this.packagelist.gridKeys.DataSource == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.zSeriesComponent).TraceError, "getDataForGridRow: gridKey datasource is null");
				VsaiDB2Trace.FncData(287, 1, "getDataForGridRow: gridKey datasource is null");
				return null;
			}

			// A null collection becomes empty so the ToString call below cannot throw.
			if (collectionid == null)
			{
				collectionid = "";
			}

			int columnsCount = packagelist.gridKeys.DataSource.Columns.Count;
			Object[] rowData = new Object[columnsCount];

			kp.CollectionID1 = collectionid;
			kp.PackageID = packageName;

			rowData[0] = collectionid.ToString();
			rowData[1] = packageName.ToString();
			
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.zSeriesComponent).TraceInfo);

			return rowData;
		}
		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. O'NEIL
		/// becomes O''NEIL; null gives an empty string.
		/// </summary>
		private static string escapeSqlLiteral(string value)
		{
			if (value == null)
			{
				return "";
			}
			return value.Replace("'", "''");
		}
		/// <summary>
		/// Defines two read-only grid columns, opens a fresh connection for connectionName, queries
		/// SYSPACKAGE and adds one row per result, each carrying its properties object as user
		/// data.
		/// </summary>
		private void popList()
		{
			//create a new datatable 
			DataTable dataTable = new DataTable();

			dataTable.Columns.Add( CNLS.loadString("COLID") );
			dataTable.Columns.Add( CNLS.loadString("PKGNME") );
			
			//Make all columns read only
			dataTable.Columns[0].ReadOnly = true;
			dataTable.Columns[1].ReadOnly = true;
			//Set the built IntegratedDataTable DataSource 
			packagelist.SetGridColumnsDefinition( dataTable );

			string sqlStmt = "";
			string connString;
			try
			{
				// Replaces any connection given to the constructor; ownsVsConn marks it as the
				// form's to close later.
				connString = Model.createMaster().GetVSConnStrFromConnName(connectionName);
				m_vsConn = new VSProviderFactory().CreateConnection(connString, "IBM.Data.DB2");
				ownsVsConn = true;
				if (m_vsConn.DbConnectionInst.State == ConnectionState.Closed || m_vsConn.DbConnectionInst.State == ConnectionState.Broken)
				{
					m_vsConn.DbConnectionInst.Open();
				}
			}
			catch (Exception e)
			{
				// On a connection failure the grid keeps its columns but gets no rows.
				MessageBox.Show(e.Message,"Error");
				return;
			}

			// Non-native mode lists every version of the package name; native mode also requires
			// VERSION to equal versionID.
			if( !isNative )
			{
				sqlStmt = "SELECT NAME, COLLID, BINDTIME,TYPE,OWNER,CCSID_ENCODING(ENCODING_CCSID) AS CCSID,CREATOR, VERSION,ISOLATION, DEFERPREP, DBPROTOCOL, DEFERPREPARE, DEGREE, "+
							"DYNAMICRULES, EXPLAIN, IMMEDWRITE, KEEPDYNAMIC, OPTHINT, RELEASE, REOPTVAR, SQLERROR, VALIDATE, QUALIFIER FROM SYSIBM.SYSPACKAGE "+
							"WHERE NAME='" + escapeSqlLiteral(packageName)+ "'";
			}
			else
			{
				sqlStmt = "SELECT NAME, COLLID, BINDTIME,TYPE,OWNER,CCSID_ENCODING(ENCODING_CCSID) AS CCSID,CREATOR, VERSION, ISOLATION, DEFERPREP, DBPROTOCOL, DEFERPREPARE, DEGREE, "+
					"DYNAMICRULES, EXPLAIN, IMMEDWRITE, KEEPDYNAMIC, OPTHINT, RELEASE, REOPTVAR, SQLERROR, VALIDATE, QUALIFIER FROM SYSIBM.SYSPACKAGE WHERE NAME='" + escapeSqlLiteral(packageName)+ "'"+
					" AND VERSION='"+escapeSqlLiteral(versionID)+"'";

			}
			DataTable dt;
			try
			{
				VSCommand cmd = this.m_vsConn.CreateCommand(sqlStmt);
				dt = cmd.GetDataTable();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message,"Error");
				return;
			}
			string ver = "";
			// The version text appears only in the output message.
			if(versionID != null && versionID.Length > 0)
			{
				ver = " Version " + versionID;
			}
			IBMVSDesigner.WriteOutput("Successfully retrieved packages for procedure [" + this.ProcSchemaName + "." + this.procName + ver + "]");
			for (int i = 0; i < dt.Rows.Count; i++) 
			{
				string name = dt.Rows[i]["Name"].ToString();
				string collectionId = dt.Rows[i]["COLLID"].ToString();
				// getDataForGridRow later overwrites PackageID and CollectionID1 with this row's
				// NAME and COLLID values.
				DB2ProcPackageProperties pkgProp = new DB2ProcPackageProperties();
				pkgProp.BindTime = dt.Rows[i]["BINDTIME"].ToString();
				pkgProp.CreatedBy = dt.Rows[i]["OWNER"].ToString();
				pkgProp.PackageID = packageName;
				pkgProp.VersionID = versionID;
				pkgProp.ConnectionList = cmbConnections;
				pkgProp.ActionFlag = ServerCore.ACTION_FLAG.NONE;
				pkgProp.CollectionID1 = collectionId;
				pkgProp.BindOptions = "";
				// Holds bind clause text rebuilt from this catalog row by buildServerOption.
				pkgProp.ServerBindOptions = buildServerOption(dt,i);
				packagelist.gridKeys.AddRow( getDataForGridRow(pkgProp, collectionId, name));
				// AddRow appends, so the new row's index is Rows - 1; the properties object stored
				// there is what the other handlers fetch by row.
				int row = packagelist.gridKeys.Rows - 1;
				//Remember value of all packages even if they are deleted
				packagelist.gridKeys.UserData( row, pkgProp);
			}
			// The loops treat row 0 as the header, so 1 or 2 grid rows mean at most one package
			// row, and Remove is disabled.
			if(packagelist.gridKeys.Rows == 2 || packagelist.gridKeys.Rows == 1)
			{
				packagelist.btnRemove.Enabled = false;
			}
				// Marks the loaded rows as unchanged.
				packagelist.gridKeys.DataSource.AcceptChanges();
				// Selects the first data row; an error, such as when no package row exists, is
				// ignored.
				try 
				{
						((C1FlexGridBase)packagelist.gridKeys.Grid).Row = 1;
						((C1FlexGridBase)packagelist.gridKeys.Grid).Col = 1;
				}
				catch {}
		}
		/// <summary>
		/// Reads catalog row i and turns the one-letter codes into BIND clause text; each code that
		/// matches no branch adds nothing. All clauses after the collection are added only when
		/// ISOLATION is non-blank. Example: COLLID "C1", ISOLATION "S", OWNER "ADM", CCSID "X",
		/// QUALIFIER "Q", others blank gives "BIND PACKAGE(C1) ISOLATION(CS) OWNER(ADM) ENCODING(X)
		/// QUALIFIER(Q) ".
		/// </summary>
		private string buildServerOption(DataTable dt,int i)
		{
			//Build BindPackageCommand:
			/*
				BIND PACKAGE
				OWNER(owner-authid)and REPLVER
				COPY(collection-id.package-id)
				ACTION
					REPLACE
					ADD
				REPLVER(version-id)
				BINDOPTIONS
					CNATEXPCode
				COPYVER(version-id)
				DBPROTOCOL
					DRDA
					PRIVATE
				DEFERPREPARE
					YES
					NO
				DEGREE
					1
					ANY
				DESCRIPTION(description)
				DYNAMICRULES
					RUN
					BIND
					DEFINERUN
					DEFINEBIND
					INVOKERUN
					INVOKEBIND
				ENABLE
				DISABLE
				EXPLAIN
					NO
					YES
				IMMEDWRITE
					NO
					YES
					PH1
				ISOLATION
					RR
					CS
					RS
					UR
				KEEPDYNAMIC
					NO
					YES
				OPTHINT(string)
				OWNER(owner-authid)
				QUALIFIER(qualifier-name)
				RELEASE
					COMMIT
					DEALLOCATE
				REOPT
					NONE
					ALWAYS
					ONCE
				SQLERROR
					NOPACKAGE
					CONTINUE
				VALIDATE
					RUN
					BIND
					CURRENTDATA
					NO
					YES
				RETAIN
				CORRELATION-ID
				OPTIONS 
					NO-OPTIONS
					EQUAL
					REPLACE
					RETAIN
					
					END-EXEC
				OPTIONS 
					NO-OPTIONS
					EQUAL
					REPLACE
					RETAIN
					END-EXEC
			 */

			string pkgName= dt.Rows[i]["NAME"].ToString().Trim();
			// Trim strips surrounding blanks so the Equals checks against one-letter codes below
			// can match.
			string collId = dt.Rows[i]["COLLID"].ToString().Trim();
			string bindTime = dt.Rows[i]["BINDTIME"].ToString().Trim();
			string type = dt.Rows[i]["TYPE"].ToString().Trim();
			string creator = dt.Rows[i]["CREATOR"].ToString().Trim();
			string vesion = dt.Rows[i]["VERSION"].ToString().Trim();
			string iso = dt.Rows[i]["ISOLATION"].ToString().Trim();
			string owner = dt.Rows[i]["OWNER"].ToString().Trim();
			string ccsid = dt.Rows[i]["CCSID"].ToString().Trim();

			string deferPrep = dt.Rows[i]["DEFERPREP"].ToString().Trim();
			string dbProto = dt.Rows[i]["DBPROTOCOL"].ToString().Trim();

			string deferPrepare= dt.Rows[i]["DEFERPREPARE"].ToString().Trim();
			string degree = dt.Rows[i]["DEGREE"].ToString().Trim();
			string dynamicRules = dt.Rows[i]["DYNAMICRULES"].ToString().Trim();
			
			string explain= dt.Rows[i]["EXPLAIN"].ToString().Trim();
			string immedWriter = dt.Rows[i]["IMMEDWRITE"].ToString().Trim();
			string keepDynamic = dt.Rows[i]["KEEPDYNAMIC"].ToString().Trim();
			string optHint= dt.Rows[i]["OPTHINT"].ToString().Trim();
			string release = dt.Rows[i]["RELEASE"].ToString().Trim();
			string reOptVar = dt.Rows[i]["REOPTVAR"].ToString().Trim();
			string sqlerror = dt.Rows[i]["SQLERROR"].ToString().Trim();
			string validate = dt.Rows[i]["VALIDATE"].ToString().Trim();
			string qualifer = dt.Rows[i]["QUALIFIER"].ToString().Trim();


			string bindPackageCmd = "BIND PACKAGE(";

			bindPackageCmd = bindPackageCmd + collId + ") ";
			// A blank ISOLATION returns just "BIND PACKAGE(collid) ".
			if(iso.Length > 0)
			{
				bindPackageCmd += "ISOLATION";
				if (iso.Equals("R"))
				{
					bindPackageCmd += "(RR) ";
				}
				else if (iso.Equals("S"))
				{
					bindPackageCmd += "(CS) ";
				}
				else if (iso.Equals("T"))
				{
					bindPackageCmd += "(RS) ";
				}
				else if (iso.Equals("U"))
				{
					bindPackageCmd += "(UR) ";
				}
				bindPackageCmd += "OWNER("+owner+") " + "ENCODING("+ccsid+") " + "QUALIFIER("+ qualifer+") ";
				// DEFERPREP "A" or "C" maps to CURRENTDATA(YES), "B" to CURRENTDATA(NO).
				if(deferPrep.Equals("A") || deferPrep.Equals("C"))
				{
					bindPackageCmd += "CURRENTDATA(YES) ";
				}
				else if (deferPrep.Equals("B"))
				{
					bindPackageCmd += "CURRENTDATA(NO) ";
				}

				if (deferPrepare.Equals("Y"))
				{
					bindPackageCmd += "DEFER(PREPARE) ";
				}
				else if (deferPrepare.Equals("N"))
				{
					bindPackageCmd += "NODEFER(PREPARE) ";
				}
					
				if (dbProto.Equals("D"))
				{
					bindPackageCmd += "DBPROTOCOL(DRDA) ";
				}
				else if (dbProto.Equals("P"))
				{
					bindPackageCmd += "DBPROTOCOL(PRIVATE) ";
				}
				
				if (degree.Equals("ANY"))
				{
					bindPackageCmd += "DEGREE(ANY) ";
				}
				else if(degree.Equals("1"))
				{
					bindPackageCmd += "DEGREE(1) ";
				}
					
				if (dynamicRules.Equals("B"))
				{
					bindPackageCmd += "DYNAMICRULES(BIND) ";
				}
				else if (dynamicRules.Equals("D"))
				{
					bindPackageCmd += "DYNAMICRULES(DEFINEBIND) ";
				}
				else if (dynamicRules.Equals("E"))
				{
					bindPackageCmd += "DYNAMICRULES(DEFINERUN) ";
				}
				else if (dynamicRules.Equals("H"))
				{
					bindPackageCmd += "DYNAMICRULES(INVOKEBIND) ";
				}
				else if (dynamicRules.Equals("I"))
				{
					bindPackageCmd += "DYNAMICRULES(INVOKERUN) ";
				}
				else if (dynamicRules.Equals("R"))
				{
					bindPackageCmd += "DYNAMICRULES(RUN) ";
				}
					
				if (explain.Equals("Y"))
				{
					bindPackageCmd += "EXPLAIN(YES) ";
				}
				else if(explain.Equals("N"))
				{
					bindPackageCmd += "EXPLAIN(NO) ";
				}
					
				if (immedWriter.Equals("Y"))
				{
					bindPackageCmd += "IMMEDWRITE(YES) ";
				}
				else if (immedWriter.Equals("N"))
				{
					bindPackageCmd += "IMMEDWRITE(NO) ";
				}
				else if (immedWriter.Equals("1"))
				{
					bindPackageCmd += "IMMEDWRITE(PH1) ";
				}
					
				if (keepDynamic.Equals("Y"))
				{
					bindPackageCmd += "KEEPDYNAMIC(YES) ";
				}
				else if (keepDynamic.Equals("N"))
				{
					bindPackageCmd += "KEEPDYNAMIC(NO) ";
				}
					
				// OPTHINT is added in quotes only when non-empty.
				if (optHint!="" && optHint.Length > 0)
				{
					bindPackageCmd += "OPTHINT('" + optHint + "') ";
				}

				if (release.Equals("C"))
				{
					bindPackageCmd += "RELEASE(COMMIT) ";
				}
				else if (release.Equals("D"))
				{
					bindPackageCmd += "RELEASE(DEALLOCATE) ";
				}

				if (reOptVar.Equals("Y"))
				{
					bindPackageCmd += "REOPT(ALWAYS) ";
				}
				else if (reOptVar.Equals("N"))
				{
					bindPackageCmd += "REOPT(NONE) ";
				}
				else if (reOptVar.Equals("1"))
				{
					bindPackageCmd += "REOPT(ONCE) ";
				}
					
				if (sqlerror.Equals("C"))
				{
					bindPackageCmd += "SQLERROR(CONTINUE) ";
				}
				else if (sqlerror.Equals("N"))
				{
					bindPackageCmd += "SQLERROR(NOPACKAGE) ";
				}
					
				if (validate.Equals("B"))
				{
					bindPackageCmd += "VALIDATE(BIND) ";
				}
				else if (validate.Equals("R"))
				{
					bindPackageCmd += "VALIDATE(RUN) ";
				}
			}

			return bindPackageCmd;
		}
		/// <summary>
		/// Runs after the widget removes a row: re-evaluates the buttons, accepts the table's
		/// changes and reassigns the data source so the grid redraws; any error is ignored.
		/// </summary>
		private void AfterRemoveGridRowMethod()
		{
			try 
			{
				MakeAddEnable();
				DataTable dt = ((C1FlexGridBase)packagelist.gridKeys.Grid).DataSource as DataTable;
				dt.AcceptChanges();
				((C1FlexGridBase)packagelist.gridKeys.Grid).DataSource = dt;
			}
			catch (Exception)
			{}/*XCatchOK*/

		}
		private void SelectedGrid_EnterCell(object sender, System.EventArgs e)
		{
			
		}
		/// <summary>
		/// Order matters here: master must be set before populateCombo, and the name, version and
		/// connection fields must be set before popList runs the query. The update, add and remove
		/// handlers are subscribed only after popList has filled the grid.
		/// </summary>
		public frmPackageVar(
			VSConnection vsConn, 
			String procschema, 
			String procname, 
			String procspecfic,
			String versionid,
			string conName,
			String procExternalName,
			string collid
			)
		{
			InitializeComponent();
			packagelist.OnAfterRemoveGridRowHandler += new KeysListWidget.AfterRemoveGridRowEventHandler(AfterRemoveGridRowMethod);
			// A blank version switches to non-native mode and stores the version as empty, and it
			// stays empty when the arguments are copied below.
			if(versionid == null || versionid.Trim().Length == 0)
			{
				isNative = false;
				versionID = "";
			}
            this.Text = CNLS.loadString("PKGS");
			// Create a ToolTip Object
			ToolTip tip = new ToolTip();
			// Set up tooltip.
			tip.SetToolTip(this.packagelist.btnAdd,CNLS.loadString("ADD_PKG").Replace("&",""));
			tip.SetToolTip(this.packagelist.btnRemove,CNLS.loadString("RMV_PKG").Replace("&",""));

            packagelist.GridDescription = CNLS.loadString("PKG_LST");

            packagelist.PropertiesDescription = CNLS.loadString("PKG_PROP");

            cmdOk.Text = CNLS.loadString("OK_BUTTON");
            cmdCancel.Text = CNLS.loadString("CANCEL_BUTTON");
			// Font name and size come from user settings, and the style from the grid's current
			// font.
			string fontname = null;
			float fontSize = 0;
			IBM.Data.Tools.db2vcxml.UserSettingsUtil.getFontName(out fontname);
			IBM.Data.Tools.db2vcxml.UserSettingsUtil.getFontSize(out fontSize);
			Font f = new Font(fontname, fontSize, packagelist.gridKeys.Font.Style);
			cmdOk.Font = f;	
			cmdCancel.Font = f;
			packagelist.propertyKeys.Font = f;
			packagelist.gridKeys.Font = f;
			this.Font = f;
			string tl = "";
			if (versionid != null && versionid.Length > 0)
			{
                // A version such as "V1" adds " <localized label>: V1" after "(SCHEMA.PROC)" in
                // the title.
                tl = ' ' + (CNLS.loadString("DF_V")).Replace("&", "") + ": " + versionid;
			}
			this.Text = this.Text + "(" + procschema + "." + procname + ")" + tl;
			this.m_vsConn=vsConn;
			this.ProcSchemaName = procschema;
			this.procName = procname;
			this.procedureExternalName = procExternalName;
			// The package name defaults to the procedure name; a non-empty external name replaces
			// it below.
			this.packageName = procname;
			this.procSpecificName = procspecfic;
			// Keeps the blank version set above in non-native mode.
			this.versionID = isNative ? versionid : "";
			this.connectionName = conName;
			this.collectionid = collid;
			if(procExternalName != null && procExternalName.Length > 0)
			{
				this.packageName = procExternalName;
			}

			master = Model.createMaster();
			populateCombo();
			popList();

			packagelist.OnUpdateGridHandler += new KeysListWidget.UpdateGridEventHandler(updateGrid);
			packagelist.OnUpdatePropertyHandler += new KeysListWidget.UpdatePropertyEventHandler(updateProperty);
			packagelist.OnAddGridRowHandler += new KeysListWidget.AddGridRowEventHandler(addRow);
			packagelist.propertyKeys.PropertyGrid.SelectedObject = null;
			packagelist.OnRemoveGridRowHandler += new KeysListWidget.RemoveGridRowEventHandler(packagelist_OnRemoveGridRowHandler);
			cmbConnections.SelectedIndexChanged += new EventHandler(cmbConnections_SelectedIndexChanged);
		}
		/// <summary>
		/// Queues the properties object shown in the panel, taken to be the removed row's, for
		/// doDrops; any exception is swallowed.
		/// </summary>
		private void packagelist_OnRemoveGridRowHandler()
		{
			try
			{
				DB2ProcPackageProperties pkgProp = (DB2ProcPackageProperties)this.packagelist.propertyKeys.PropertyClass;
				listofDeletedCol.Items.Add(pkgProp);
			}
			catch
			{				
			}
		}
		/// <summary>
		/// Asks the Data Explorer connection manager for a new connection; if one is created, the
		/// list is rebuilt and the panel's Location is set to the new name when it is listed.
		/// </summary>
		private void launchConnectionWindow()
		{
			DataExplorerConnectionManager cMng = (DataExplorerConnectionManager)IBMDesFMPkg.Instance.GetService(typeof(DataExplorerConnectionManager));
			DataExplorerConnection connection = cMng.PromptAndAddConnection();                
			if (connection == null)
			{
				return;
			}
			populateCombo();
			foreach (object connName in this.cmbConnections.Items)
			{

				if (connName.ToString().Equals(connection.DisplayName, StringComparison.InvariantCultureIgnoreCase))
				{
					DB2ProcPackageProperties iss = this.packagelist.propertyKeys.PropertyClass as DB2ProcPackageProperties;
					iss.Location = connection.DisplayName;
				}

			}
		}
		/// <summary>
		/// Index 0 is the "new connection" entry that populateCombo always adds first.
		/// </summary>
		private void cmbConnections_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if( this.cmbConnections.SelectedIndex == 0 )
				{
					launchConnectionWindow();
				}
				else
				{
					string connString = Model.createMaster().GetVSConnStrFromConnName(this.cmbConnections.Items[(this.cmbConnections.SelectedIndex)].ToString());
					// The previous connection is closed only if the form created it, so a
					// connection from the caller stays open.
					VSConnection previousConn = ownsVsConn ? m_vsConn : null;
					m_vsConn = new VSProviderFactory().CreateConnection(connString, "IBM.Data.DB2");
					ownsVsConn = true;
					if (previousConn != null && previousConn != m_vsConn)
					{
						previousConn.DbConnectionInst.Close();
					}
				}
				// Runs after either branch: opens m_vsConn if needed and reloads the collection
				// list from that server.
				try
				{
					if (m_vsConn.DbConnectionInst.State == ConnectionState.Closed || m_vsConn.DbConnectionInst.State == ConnectionState.Broken)
					{
						m_vsConn.DbConnectionInst.Open();
					}
					popCollectionID();
				}
				catch (Exception excp)
				{
					MessageBox.Show(excp.Message + "\r\nError establishing connection. Check the server if it is available and try again.","Connection Error");
					return;
				}
				
			}
			catch
			{
				
				MessageBox.Show("Error establishing connection. Check the server if it is available and try again.","Connection Error");
			}
		}
		/// <summary>
		/// Rows flagged NONE (loaded from the catalog) get CollectionID2, Location and BindOptions
		/// set read-only; any other flag, e.g. CREATE, makes them editable. Missing property
		/// commands are created with the same flag.
		/// </summary>
		private void EnableFields(DB2ProcPackageProperties pk2)
		{
			bool cp = true;
			if (pk2.ActionFlag == ServerCore.ACTION_FLAG.NONE)
			{
				cp =true;
			}
			else
			{
				cp = false;
			}

			if (pk2.PropertyCommands.Contains("CollectionID2"))
			{
				pk2.PropertyCommands["CollectionID2"].ReadOnly = cp;
			}
			else
			{
				pk2.PropertyCommands.Add(new PropertyCommand("CollectionID2", cp,cp));
			}

			if (pk2.PropertyCommands.Contains("Location"))
			{
				pk2.PropertyCommands["Location"].ReadOnly = cp;
			}
			else
			{
				pk2.PropertyCommands.Add(new PropertyCommand("Location", cp,cp));
			}

			if (pk2.PropertyCommands.Contains("BindOptions"))
			{
				pk2.PropertyCommands["BindOptions"].ReadOnly = cp;
			}
			else
			{
				pk2.PropertyCommands.Add(new PropertyCommand("BindOptions", cp,cp));
			}
		}
		
		/// <summary>
		/// Adds a new package row flagged CREATE with an empty collection and the form's connection
		/// as location, then shows it in the panel. Add stays disabled while such a row exists, so
		/// at most one copy is prepared.
		/// </summary>
		private void addRow()
		{			
			DB2ProcPackageProperties pkgProp = new DB2ProcPackageProperties();
			pkgProp.CollectionList = cmbCollection;
			pkgProp.ConnectionList = cmbConnections;
			pkgProp.VersionID = versionID; // adding the version number for z/OS
			pkgProp.PackageID = packageName;
			pkgProp.Location = connectionName;
			pkgProp.ActionFlag = ServerCore.ACTION_FLAG.CREATE;

			packagelist.gridKeys.AddRow( getDataForGridRow(pkgProp, "",packageName));
			int row = packagelist.gridKeys.Rows-1;

			//Remember...
			packagelist.gridKeys.UserData( row, pkgProp);
			packagelist.btnAdd.Enabled = false;
			packagelist.btnRemove.Enabled = true;

			// Refreshes cmbCollection, which the new row already references through
			// CollectionList.
			popCollectionID();
			packagelist.propertyKeys.PropertyClass = pkgProp;
			packagelist.propertyKeys.RefreshProperty();
				
		}


		/// <summary>
		/// Applies the read-only rules and puts keyProp in the property panel; errors are only
		/// traced.
		/// </summary>
		private void updatePropertyControlData(int index, DB2ProcPackageProperties keyProp)
		{
            VsaiDB2Trace.FncEntry(286);

			try
			{
				EnableFields(keyProp);			
				packagelist.propertyKeys.PropertyClass = keyProp;
				packagelist.propertyKeys.RefreshProperty();
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.zSeriesComponent).TraceError, "updatePropertyControlData:keyProp:" + e.Message);
				VsaiDB2Trace.FncData(286, 1, e.Message);
			}
									
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.zSeriesComponent).TraceInfo);
		}

		/// <summary>
		/// Loads the properties object stored for the current grid row into the panel; stops when
		/// no row is selected or the row has no user data.
		/// </summary>
		private void updateProperty(object sender, EventArgs e)
		{

			if (packagelist.gridKeys.SelectedRow == null)
			{
				return;
			}

			Object[] obj = packagelist.gridKeys.SelectedRow;
			if (obj == null)
			{
				return;
			}

			DB2ProcPackageProperties pkgProp = (DB2ProcPackageProperties)packagelist.gridKeys.UserData(packagelist.gridKeys.Row);
			if (pkgProp == null)
			{
				return;

			}
			updatePropertyControlData(packagelist.gridKeys.Row, pkgProp);
		}
		/// <summary>
		/// Copies the panel's CollectionID2 into column 1 of the current grid row, or blanks it
		/// when the panel shows no package.
		/// </summary>
		private void updateGrid(object sender, EventArgs e)
		{
			DB2ProcPackageProperties pkgProp = packagelist.propertyKeys.PropertyClass as DB2ProcPackageProperties;

			if (pkgProp != null)
			{
				((C1FlexGridBase)packagelist.gridKeys.Grid)[((C1FlexGridBase)packagelist.gridKeys.Grid).Row, 1] = pkgProp.CollectionID2;
			}
			else
			{
				((C1FlexGridBase)packagelist.gridKeys.Grid)[((C1FlexGridBase)packagelist.gridKeys.Grid).Row, 1] = "";
			}
				
		}
		
		/// <summary>
		/// Remove is enabled only with more than one package row; Add is disabled while any row is
		/// flagged CREATE. Example: Rows = 3 with row 2 CREATE gives Remove enabled, Add disabled.
		/// </summary>
		private void MakeAddEnable()
		{
			bool enable = true;
			if(packagelist.gridKeys.Rows == 2 || packagelist.gridKeys.Rows == 1)
			{
				packagelist.btnRemove.Enabled = false;
			}
			else if(packagelist.gridKeys.Rows > 2)
			{
				packagelist.btnRemove.Enabled = true;
			}
			for ( int i = 1; i < packagelist.gridKeys.Rows; i++ )
			{
				DB2ProcPackageProperties pkgProp = packagelist.gridKeys.UserData(i) as DB2ProcPackageProperties;
				if (pkgProp != null && pkgProp.ActionFlag == ServerCore.ACTION_FLAG.CREATE)
				{
					enable = false;
					break;
				}
			}
			if (!enable)
			{
				packagelist.btnAdd.Enabled = false;
			}
			else
			{
				packagelist.btnAdd.Enabled = true;
			}

		}

		/// <summary>
		/// Rebuilds the connection list: the localized "new connection" entry first, then each
		/// named connection whose platform name is "OS390". A connection is created for each name
		/// only to read its platform; creation errors are ignored.
		/// </summary>
		private void populateCombo()
		{
			if (master == null)
			{
				return;
			}
			cmbConnections.Items.Clear();
            cmbConnections.Items.Add(CNLS.loadString("NEW_CON"));
            System.Collections.Generic.List<string> vscNames = this.master.GetAllVSConnectionNames();
            if (vscNames != null && vscNames.Count != 0)
            {
                VSConnection vsc = null;
                string connString;
                foreach (string vscn in vscNames)
                {
                    try
                    {
                        connString = Model.createMaster().GetVSConnStrFromConnName(vscn);
                        vsc = new VSProviderFactory().CreateConnection(connString, "IBM.Data.DB2");
                    }
                    catch { }
                    if (vsc != null && vsc.DataConn.DbPlatformName == "OS390")
                    {
                        this.cmbConnections.Items.Add(vscn);
                    }

                }
            }
		}

		/// <summary>
		/// Replaces the contents of cmbCollection with the distinct collections from SYSPACKAGE,
		/// so repeated calls do not add the same entries again.
		/// </summary>
		private void popCollectionID()
		{
			if ((VSConnection)m_vsConn == null)
			{
				return;
			}

			try
			{	
				VSCommand dbCommand = m_vsConn.CreateCommand("select distinct collid from sysibm.syspackage");

				DataTable dt = dbCommand.GetDataTable();

				this.cmbCollection.Items.Clear();
				for (int i = 0; i < dt.Rows.Count; i++) 
				{
					this.cmbCollection.Items.Add(dt.Rows[i][0]);
				}
				// Gives the object currently in the panel the refreshed collection list.
				DB2ProcPackageProperties pkgProp = this.packagelist.propertyKeys.PropertyClass
					as DB2ProcPackageProperties;
				if(pkgProp != null)
				{
					pkgProp.CollectionList = this.cmbCollection;
				}
			}
			catch (Exception e1)
			{
				MessageBox.Show(e1.Message,"Error");
			}
		}

		/// <summary>
		/// Narrows the widget's first layout column by 30 and switches it to percent sizing.
		/// </summary>
		private void frmPackageVar_Load(object sender, System.EventArgs e)
		{
			packagelist.tableLayoutPanel1.ColumnStyles[0].Width = this.packagelist.tableLayoutPanel1.ColumnStyles[0].Width -30;
			packagelist.tableLayoutPanel1.ColumnStyles[0].SizeType = SizeType.Percent;
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();	
		}
		/// <summary>
		/// Opens its own connection for connectionName and issues DROP PACKAGE for each queued
		/// entry with a non-empty CollectionID1; rows added in this session have an empty one and
		/// are skipped. The form's versionID is used for all entries, e.g. "C1", "P", "V1" gives
		/// "DROP PACKAGE C1.P VERSION V1". A failed statement is logged and the loop goes on.
		/// </summary>
		private void doDrops()
		{
			string dropPackageCmd ="";
			VSConnection m_vsConn1 = null;
			string connString;
			try
			{
				connString = Model.createMaster().GetVSConnStrFromConnName(connectionName);
				m_vsConn1 = new VSProviderFactory().CreateConnection(connString, "IBM.Data.DB2");
				if (m_vsConn1.DbConnectionInst.State == ConnectionState.Closed || m_vsConn1.DbConnectionInst.State == ConnectionState.Broken)
				{
					m_vsConn1.DbConnectionInst.Open();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message,"Connection Error");
                IBMVSDesigner.WriteOutput("Connection Error: " + e.Message);
			}
			for (int colCount = 0; colCount <  listofDeletedCol.Items.Count; colCount++)
			{
				DB2ProcPackageProperties pkgProp =  (DB2ProcPackageProperties)listofDeletedCol.Items[colCount];
				
				if (pkgProp.CollectionID1 != null && pkgProp.CollectionID1.Length > 0)
				{
					//OK LETS DROP IT since it was deleted
					string coll = pkgProp.CollectionID1;
					string packName = pkgProp.PackageID;


					string ver	="";
					if(versionID == null || versionID.Length == 0)
					{
						ver = "";
					}
					else
					{
						ver = " VERSION "+ versionID;
					}

					dropPackageCmd = "DROP PACKAGE "+coll + "."+ packName + ver ;
					if (dropPackageCmd.Length > 0)
					{
						try
						{
							VSCommand statement1 = m_vsConn1.CreateCommand(dropPackageCmd);
							statement1.ExecuteCommand();
                            IBMVSDesigner.WriteOutput("Package dropped from the database: " + statement1.DbCommandInst.CommandText);
							dropPackageCmd = "";
						}
						catch (Exception e)
						{
                            IBMVSDesigner.WriteOutput("Drop package Error: " + e.Message);
						}
					}
				}
			}
			// Closes the connection opened just for the drops.
			if (m_vsConn1 != null)
			{
				m_vsConn1.DbConnectionInst.Close();
			}
		}
		/// <summary>
		/// Drops first, ignoring any error, then binds only when a CREATE row exists. The dialog
		/// closes only if no exception occurs and m_vsConn is not null when a bind is needed.
		/// </summary>
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				try
				{
					doDrops();
				}
				catch{}/*XCatchOK*/
				if (isRowAdded())
				{
					if ((VSConnection)m_vsConn == null)
					{
						return;
					}
					if (m_vsConn.DbConnectionInst.State == ConnectionState.Closed || m_vsConn.DbConnectionInst.State == ConnectionState.Broken)
					{
						m_vsConn.DbConnectionInst.Open();
					}
					doBindCopy(); //call bind package command
				}
			}
			catch (Exception e1)
			{
				MessageBox.Show(e1.Message,"Connection Error");
				return;
			}
			this.Close();
		}
		/// <summary>
		/// This scan and the two after it take the first row flagged CREATE from row 1 onward;
		/// since Add is disabled while one exists, that is normally the only one.
		/// </summary>
		private string getCollectionID()
		{
			for ( int i = 1; i < packagelist.gridKeys.Rows; i++ )
			{
				DB2ProcPackageProperties pkgProp = packagelist.gridKeys.UserData(i) as DB2ProcPackageProperties;
				if (pkgProp != null && pkgProp.ActionFlag == ServerCore.ACTION_FLAG.CREATE)
				{
					return pkgProp.CollectionID2;
				}
			}
			return "";
		}
		private bool isRowAdded()
		{
			for ( int i = 1; i < packagelist.gridKeys.Rows; i++ )
			{
				DB2ProcPackageProperties pkgProp = packagelist.gridKeys.UserData(i) as DB2ProcPackageProperties;
				if (pkgProp != null && pkgProp.ActionFlag == ServerCore.ACTION_FLAG.CREATE)
				{
					return true;
				}
			}
			return false;
		}
		private string getBindOption()
		{
			for ( int i = 1; i < packagelist.gridKeys.Rows; i++ )
			{
				DB2ProcPackageProperties pkgProp = packagelist.gridKeys.UserData(i) as DB2ProcPackageProperties;
				if (pkgProp != null && pkgProp.ActionFlag == ServerCore.ACTION_FLAG.CREATE)
				{
					return pkgProp.BindOptions;
				}
			}
			return "";
		}

		/// <summary>
		/// Calls SYSPROC.DSNTBIND with the bind text, "1" and an output parameter. Example:
		/// database LOC, collection NEWC, schema S, procedure P, version V1, no options gives "BIND
		/// PACKAGE(LOC.NEWC) COPY(S.P) COPYVER(V1) ". With an external name, COPY uses the
		/// constructor's collection and packageName and omits COPYVER.
		/// </summary>
		private void doBindCopy()
		{
			if ((VSConnection)m_vsConn == null)
			{
				return;
			}
			try
			{
				if (m_vsConn.DbConnectionInst.State == ConnectionState.Closed || m_vsConn.DbConnectionInst.State == ConnectionState.Broken)
				{
					m_vsConn.DbConnectionInst.Open();
				}

				DB2Command command = new DB2Command();
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = "SYSPROC.DSNTBIND";
				command.Connection = this.m_vsConn.DbConnectionInst as DB2Connection;

				DB2Parameter parameter1 = new DB2Parameter();
				parameter1.DB2Type = DB2Type.VarChar;
				parameter1.Direction = ParameterDirection.Input;

				DB2Parameter parameter2 = new DB2Parameter();
				parameter2.DB2Type = DB2Type.VarChar;
				parameter2.Direction = ParameterDirection.Input;

				DB2Parameter parameter3 = new DB2Parameter();
				parameter3.DB2Type = DB2Type.VarChar;
				parameter3.Direction = ParameterDirection.Output;

				String bindStr="";
				string ver="";
				if(versionID != null && versionID.Trim().Length > 0)
				{
					ver = "COPYVER("+ versionID+")";
				}
				String bindOption = getBindOption();
				bindStr="BIND PACKAGE("+
					m_vsConn.DbConnectionInst.Database + "."+getCollectionID()+") COPY("
						+ ProcSchemaName + "."+ procName+") "+ver+" "+bindOption;

				if(procedureExternalName != null && procedureExternalName.Length > 0)
				{
					bindStr="BIND PACKAGE("+
						m_vsConn.DbConnectionInst.Database + "."+getCollectionID()+") COPY("
						+ collectionid + "."+ packageName + ")  " +bindOption;
				}
				parameter1.Value = bindStr;
				parameter2.Value = "1";
				command.Parameters.Add(parameter1);
				command.Parameters.Add(parameter2);
				command.Parameters.Add(parameter3);
				command.ExecuteNonQuery();
				// Any output value other than "0" is logged as an error with that value.
				if(parameter3.Value.ToString() != "0")
				{
                    IBMVSDesigner.WriteOutput("SYSPROC.DSNTBIND Error: " + bindStr +
                         "\r\nReason code:" + parameter3.Value);
				}
				else
				{
                    IBMVSDesigner.WriteOutput("Package created successfully: " + command.CommandText + "  " + bindStr);
				}
			}
			catch(Exception be)
			{
				MessageBox.Show(be.Message,"Error");
                IBMVSDesigner.WriteOutput("SYSPROC.DSNTBIND Error: " + be.Message);
			}
		}
		private void packagelist_Load(object sender, EventArgs e)
		{
		
		}

		private void frmPackageVar_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
            // Opens help for the packages keyword.
            IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.HelpDisplayHelpFromKeyword("vs.ibmdb.packages");
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out the buttons and list widget; the constructor later replaces their
		/// texts with localized strings.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.packagelist = new KeysListWidget();
			this.SuspendLayout();
			// 
			// cmdOk
			// 
			this.cmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdOk.Location = new System.Drawing.Point(314, 336);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(80, 25);
			this.cmdOk.TabIndex = 1;
			this.cmdOk.Text = "OK";
			this.cmdOk.UseVisualStyleBackColor = true;
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdCancel.Location = new System.Drawing.Point(400, 336);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(81, 25);
			this.cmdCancel.TabIndex = 2;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// packagelist
			// 
			this.packagelist.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.packagelist.CodeGenerator = null;
			this.packagelist.CollapseExpandButton = null;
			this.packagelist.DataConnectionXML = null;
			this.packagelist.ExpandInitially = false;
			this.packagelist.GridDescription = "Package List";
			this.packagelist.IncludeConnectionXML = true;
			this.packagelist.Location = new System.Drawing.Point(10, 6);
			this.packagelist.MasterModelDOM = null;
			this.packagelist.Mode = IBMVSCodeGenerator.CodeGeneratorMode.ALTER;
			this.packagelist.ModelDOMXpath = null;
			this.packagelist.Name = "packagelist";
			this.packagelist.OriginalMasterModelDOM = null;
			this.packagelist.PropertiesDescription = "Package Properties";
			this.packagelist.Sectionlize = true;
			this.packagelist.Size = new System.Drawing.Size(471, 320);
			this.packagelist.TabIndex = 3;
			this.packagelist.UIManager = null;
			this.packagelist.Value = null;
			this.packagelist.XMLManagerRootTagName = "GRID_AS_LIST_WIDGET";
			// 
			// frmPackageVar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(485, 373);
			this.Controls.Add(this.packagelist);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPackageVar";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Packages";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmPackageVar_HelpRequested);
			this.Load += new System.EventHandler(this.frmPackageVar_Load);
			this.ResumeLayout(false);
		}
	}
}
