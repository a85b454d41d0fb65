/*
 * Drives a designer for one database view: it registers a main SQL view plus triggers and
 * authorization views, wires Execute and Check Syntax toolbar buttons, and turns edits into DDL.
 * The Generate methods first copy name, schema, comment and SQL from the main view's header into
 * the input View object, then ask the connection's views-folder provider for create, alter or drop
 * text; GenerateGrantStatement adds a COMMENT ON TABLE statement built by GetComments. Dirty
 * checks compare the input object with the original, and after a successful save swapoldNewView
 * copies the edited fields into the original so later comparisons start from the saved state.
 * Query results reach the grid either from Execute directly or through a task listener.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Providers.Common;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Task.Common;

namespace IBM.Data.Tools.GUI.Designers.SQLView
{
	[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
	public class SQLViewDesigner : IBMVSScriptDesigner
	{
		/// <summary>
		/// Both the XML root tag and the manager ID are VIEW; viewActivated holds two flags, false
		/// at construction, that IsDesignerDirty passes to the view object's dirty check, and
		/// scriptExecuted stays false until a script run succeeds.
		/// </summary>
		public SQLViewDesigner()
		{
            this.XMLManagerRootTagName = "VIEW";
			this.ManagerID = "VIEW";
            viewActivated = new bool[2];
            scriptExecuted = false;
		}

		/// <summary>
		/// Set the Designer Tool Bar Items. Toolbar Items define all the buttons in the Designer Tool Bar.
		/// Developer can use any number of buttons.
		/// </summary>
		/// <returns>Returns ArrayList of all Tool bar items.</returns>
		protected override ArrayList GetDesignerToolBarItems()
		{
            DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();

			VSTrace.EnterIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewDesigner).TraceInfo);
			IBMVSDesignerToolBarItem myToolBarItem1 = new IBMVSDesignerToolBarItem();
			if (myToolBarItem1 == null)
			{
				VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewDesigner).TraceError, "GetDesignerToolBarItems");
				throw new Exception ("GetDesignerToolBarItems : Item1 is null");
			}

			// The returned list keeps this order, Execute first and Check Syntax second; both
			// click handlers act on view 0.
			myToolBarItem1.ToolBarItemLabel = CNLS.loadString("BUTTON_EXECUTE");
			myToolBarItem1.Enabled = true;
			myToolBarItem1.ToolBarItemToolTip = CNLS.loadString("BUTTON_EXECUTE_TOOLTIP");
			myToolBarItem1.OnToolBarItemClick += new IBMVSDesignerToolBarItem.ToolBarClickEventHandler(
				this.Execute_OnMenu1Click);
            myToolBarItem1.ToolBarItemImage = DB2DesignerGraphics.GetSQLViewExecuteImage();

			IBMVSDesignerToolBarItem myToolBarItem2 = new IBMVSDesignerToolBarItem();		
			if (myToolBarItem2 == null)
			{
				VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewDesigner).TraceError, "GetDesignerToolBarItems");
				throw new Exception ("GetDesignerToolBarItems : item2 is null");
			}

			myToolBarItem2.ToolBarItemLabel = CNLS.loadString("BUTTON_CHECK_SYNTAX");
			myToolBarItem2.Enabled = true;
			myToolBarItem2.ToolBarItemToolTip = CNLS.loadString("BUTTON_CHECKSYNTAX_TOOLTIP");
			myToolBarItem2.OnToolBarItemClick += new IBMVSDesignerToolBarItem.ToolBarClickEventHandler(
				this.SyntaxCheck_OnMenu2Click);
            myToolBarItem2.ToolBarItemImage = DB2DesignerGraphics.GetSQLViewSyntaxCheckImage();

			ArrayList returnArray = new ArrayList();
			returnArray.Add(myToolBarItem1);
			returnArray.Add(myToolBarItem2);

			VSTrace.ExitIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewDesigner).TraceInfo);
			return returnArray;
		}
		/// <summary>
		/// Set to true by the create and alter generators and cleared again by
		/// GenerateGrantStatement.
		/// </summary>
		bool bDontGenGrant = false;
		/// <summary>
		/// Created in PostInitialize; it loads result sets from tasks into view 0.
		/// </summary>
		private SQLViewDesignerTaskListener listener;
        /// <summary>
        /// Two flags handed to IsDirty_perf by IsDesignerDirty.
        /// </summary>
        public bool[] viewActivated;
        public bool scriptExecuted;

        /// <summary>
        /// Registered in DesignerInitializer for the base class's successful-script event. When
        /// view 0 was originally opened in CREATE mode, the editor text is replaced by the view
        /// object's SQL, pending UI messages are processed, the toolbars are disabled and the
        /// fields enabled. In ALTER mode, authorization views are disabled if the connection lacks
        /// authorization-object support, otherwise told the save succeeded, and the view object's
        /// trigger and privilege lists are cleaned. scriptExecuted is set at the end in every case.
        /// </summary>
        public void OnSuccessfulScriptExecutionHandler_Method(object sender, IBMVSScriptEventArgs args)
        {
            SQLViewMainView view = (SQLViewMainView)this.ListOfDesignerViews[0];
            IBM.Data.Tools.BravoZa.View vwObj = null;

            vwObj = this.InputObject as IBM.Data.Tools.BravoZa.View;
            string whatsInSQL = "";
            if (view.originalMode == IBMVSCodeGenerator.CodeGeneratorMode.CREATE)
            {
                whatsInSQL = vwObj.SQL;
                view.ibmvssqlEditor1.SyntaxEditorControl.Text = whatsInSQL;
                Application.DoEvents();
                view.EnableToolbars(false);
                view.EnableFields();
            }

            if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
            {
                DataConn dataConn = null;


                if (this.InputObject != null && this.InputObject.Parent != null)
                {
                    dataConn = this.InputObject.Parent as DataConn;
                }

                if (dataConn != null && dataConn.VsConnInst != null)
                {
                    // Only views that are AuthorizationView instances are touched; the main and
                    // triggers views are skipped.
                    for (int i = 0; i < this.ListOfDesignerViews.Count; i++)
                    {
                        AuthorizationView authView = this.ListOfDesignerViews[i] as AuthorizationView;
                        if (authView != null)
                        {
                            if (!dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.AuthorizationObject))
                            {
                                ((IBMVSDesignerView)this.ListOfDesignerViews[i]).Enabled = false;
                            }
                            else
                            {
                                authView.ChangeEnabledValuesAfterSuccessfulSave();
                            }
                        }
                    }
                }

                vwObj.CleanUpTriggersListAfterAlter();
                vwObj.CleanPrivilegesListAfterSuccessfulSave();
            }
            scriptExecuted = true;
        }


		/// <summary>
		/// Each call adds one more subscription to the base event, so the handler runs once per
		/// call made here.
		/// </summary>
		protected override void DesignerInitializer(object[] args)
		{
			DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
			base.OnSuccessfulScriptExecutionHandler += new ScriptEventHandler(this.OnSuccessfulScriptExecutionHandler_Method);
		}

		protected override void InitializeTheMasterDomModel(string xPath)
		{
			// The cast needs the parent to be a DataConn or null; any other parent type throws.
			// Without a connection, SQLAnalyzer is left unset.
			DataConn connObj = (DataConn)this.InputObject.Parent;
						
			if (connObj != null && connObj.VsConnInst != null)
				this.SQLAnalyzer = new DB2SQLParserAnalyzer(connObj.VsConnInst.GetXml());
		}

		protected override void PostInitialize()
		{
			// Index 0 is the main SQL view, the first pair listed in GetDesignerViews.
			this.DefaultView = this.ListOfDesignerViews[0] as IBMVSDesignerView;
			this.listener = new SQLViewDesignerTaskListener(this);
		}

		/// <summary>
		/// Designer Tool Bar SyntaxCheck Menuitem Click.
		/// When User clicks this menu item SyntaxCheck is executed.
		/// Developer need to add all the proper handler for this event.
		/// Return type of this method is alwasy void.
		/// Two arguments passed are Sender and EventArgs.
		/// Sender is always DesignerToolBarItem.
		/// Second argument is EventArgs
		/// </summary>
		/// <param name="sender">Always DesignerToolBarItem</param>
		/// <param name="args">EventArgs</param>
		private void SyntaxCheck_OnMenu2Click(object sender, EventArgs args)
		{
			// Syntax checking is handed entirely to the main view.
			SQLViewMainView view = (SQLViewMainView)this.ListOfDesignerViews[0];
			VSTrace.EnterIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewDesigner).TraceInfo);
			view.CheckSyntax();
			VSTrace.ExitIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewDesigner).TraceInfo);
		}

		/// <summary>
		/// Designer Tool Bar Execute Menuitem Click.
		/// When User clicks this menu item SQL statement is executed.
		/// Developer need to add all the proper handler for this event.
		/// Return type of this method is alwasy void.
		/// Two arguments passed are Sender and EventArgs.
		/// Sender is always DesignerToolBarItem.
		/// Second argument is EventArgs
		/// </summary>
		/// <param name="sender">Always DesignerToolBarItem</param>
		/// <param name="args">EventArgs</param>
		private void Execute_OnMenu1Click(object sender, EventArgs args)
		{            
			// Runs the view's SQL on the parent connection with commit and shows the first table
			// of the first returned DataSet. An error from the out parameter clears the grid and
			// shows a message; a null or empty result, or a DataSet with no tables, clears the
			// grid. If the first element is not a DataSet, the grid is left as it was. Exceptions
			// are traced and shown, not rethrown.
			SQLViewMainView view = (SQLViewMainView)this.ListOfDesignerViews[0];

			VSTrace.EnterIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewDesigner).TraceInfo);
			string  error = null;
			ArrayList retArray = null;
			System.Object obj = null;
            try
            {

                DataConn dc = this.InputObject.Parent as DataConn;

                // When the parent is not a DataConn nothing runs: retArray and error stay null, so
                // the grid is cleared.
                if (dc != null)
                {
                    retArray = dc.VsConnInst.ExecuteScript(view.SQL, VSTransactionOption.Commit, out error);
                }
                if (error != null && error.Length != 0)
                {
                    view.LoadData(null);
                    MessageBox.Show(error,
                        CNLS.loadString("DATA_VIEW_ERROR"));
                }
                else if (retArray == null || (retArray.Count == 0))
                {
                    view.LoadData(null);
                }
                else
                {
                    obj = retArray[0] as System.Data.DataSet;
                    if (obj != null)
                    {
                        if (((System.Data.DataSet)obj).Tables.Count > 0)
                        {
                            view.LoadData(((System.Data.DataSet)obj).Tables[0]);
                        }
                        else
                        {
                            view.LoadData(null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SQLViewDesigner).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData((int)HelperClassTypes.SQLViewDesigner, (int)MessageFileType.WayPoint, ex.StackTrace);
                MessageBox.Show(ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));
            }
			VSTrace.ExitIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewDesigner).TraceInfo); 
		}

		/// <summary>
		/// Returns pairs of assembly path and type name, so three views give six entries: the main
		/// SQL view, then triggers, then authorization. The order matters because other methods
		/// cast ListOfDesignerViews[0] to SQLViewMainView.
		/// </summary>
		protected override ArrayList GetDesignerViews()
		{
			ArrayList returnArray = new ArrayList();
			string designerLocation = Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll");
			returnArray.Add(designerLocation);
			returnArray.Add("IBM.Data.Tools.GUI.Designers.SQLView.SQLViewMainView");

			returnArray.Add(designerLocation);
			returnArray.Add("IBM.Data.Tools.GUI.Designers.Triggers.TriggersView");
			
			returnArray.Add(designerLocation);
			returnArray.Add("IBM.Data.Tools.GUI.Designers.AuthorizationView");			
			return returnArray;
		}

		/// <summary>
		/// Returns 1 when IsDirty_perf reports a difference from the original object, else 0.
		/// ReSetTheObject runs first; the cast throws if InputObject is not a View.
		/// </summary>
		public override int IsDesignerDirty()
		{
			this.ReSetTheObject();
			IBM.Data.Tools.BravoZa.View viewObj = (IBM.Data.Tools.BravoZa.View)this.InputObject;
			
			if (viewObj.IsDirty_perf(this.OriginalInputObject,viewActivated))
			{
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// Designer Tool Bar Save Menuitem Click.
		/// When User clicks this menu item SQL statement is saved in database.
		/// Developer need to add all the proper handler for this event.
		/// Return type of this method is alwasy void.
		/// Two arguments passed are Sender and EventArgs.
		/// Sender is always DesignerToolBarItem.
		/// Second argument is EventArgs
		/// </summary>
		/// <param name="sender">Always DesignerToolBarItem</param>
		/// <param name="args">EventArgs</param>
		private bool addNewLine = true;
		/// <summary>
		/// In CREATE mode, sends create DDL and the comment statement as one text command over the
		/// connection in UserData[1], then switches to ALTER and copies the edits into the
		/// original. In ALTER mode, the alter DDL, if any, and the comment statement are joined;
		/// when both are empty nothing runs. addNewLine is false while this runs, so
		/// GenerateAlterStatement passes false to BgenNewLine; it is set back to true at the end
		/// and on the early return.
		/// </summary>
		private void Save_OnMenu1Click(object sender, EventArgs args)
		{

			addNewLine = false;

            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SQLViewDesigner).TraceInfo);

			SQLViewMainView view = (SQLViewMainView)this.ListOfDesignerViews[0];
			if (view == null)
			{
				VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewManager).TraceError, "Save_OnMenu1Click : Manager is null");
				throw new ArgumentException ("Save_OnMenu1Click : Manager is null");
			}

			if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.CREATE)
			{
				try
				{
					string sql=GenerateCreateStatement() +";"  ;
					if (sql.Trim().Length == 0)
					{
						VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewManager).TraceError, "Save_OnMenu1Click : Manager is null");						
						throw new ArgumentException ("Save_OnMenu1Click : SQL is null");
					}

                     // With create DDL D and comment statement C the command is D;C; and with no
                     // comment it is D;;.
                     sql=sql+ GenerateGrantStatement()+";";

					object[] userData = this.UserData;
					if (userData == null)
					{
						VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewManager).TraceError, "Save_OnMenu1Click : Manager is null");						
						throw new ArgumentException ("Save_OnMenu1Click : userData is null");
					}

					IBM.Data.Tools.Provider.Common.VSConnection vsConn = userData[1] as IBM.Data.Tools.Provider.Common.VSConnection;
					IBM.Data.Tools.Provider.Common.VSCommand cmd = vsConn.CreateCommand(sql, System.Data.CommandType.Text);
					

					cmd.ExecuteCommand();
					// Switching to ALTER before swapoldNewView makes the next save diff against
					// the just-created state.
					this.Mode = IBMVSCodeGenerator.CodeGeneratorMode.ALTER;

               swapoldNewView();
				}
				catch(Exception ex)
				{
					MessageBox.Show(
						CNLS.loadString("SQLVIEW_VIEW_ERROR_SAVE_VIEW")+ "\n\r" +ex.Message,
						CNLS.loadString("SQLVIEW_VIEW_ERROR_SAVE_VIEW"));
				}

			}
			else if (this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
			{
				try
				{
					// With alter DDL A and comment statement C the command becomes A;C; and with
					// only C it becomes C;.
					string sql = GenerateAlterStatement();
					if (sql != null && sql.Trim().Length != 0)
						sql = sql + ";";
					// A changed comment alone is saved too.
					sql = sql + GenerateGrantStatement();
      				if (sql.Trim().Length == 0)
					{
                    addNewLine = true;
                    return;
               }
				
				   sql = sql + ";";
  
        			object[] userData = this.UserData;
					IBM.Data.Tools.Provider.Common.VSConnection vsConn = userData[1] as IBM.Data.Tools.Provider.Common.VSConnection;
					IBM.Data.Tools.Provider.Common.VSCommand cmd = vsConn.CreateCommand(sql, System.Data.CommandType.Text);

					cmd.ExecuteCommand();
  
               swapoldNewView();
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, "Error");
				}
			}
			addNewLine = true;	
		}

      /// <summary>
      /// Copies name, comment, schema, SQL and check option from the edited object into the
      /// original, so IsDesignerDirty and GetComments then compare against the saved state; other
      /// fields of the original are left as they were.
      /// </summary>
      private void swapoldNewView()
      {
         IBM.Data.Tools.BravoZa.View viewObj =  this.InputObject as IBM.Data.Tools.BravoZa.View;


         IBM.Data.Tools.BravoZa.View viewOrigObj =  this.OriginalInputObject as IBM.Data.Tools.BravoZa.View;


         viewOrigObj.Name = viewObj.Name;
         viewOrigObj.Comment = viewObj.Comment;
         viewOrigObj.SchemaName = viewObj.SchemaName;
         viewOrigObj.SQL = viewObj.SQL;
         viewOrigObj.Checkoption = viewObj.Checkoption;


      }


		protected override string GenerateDropStatement()
		{
			SQLViewMainView view = (SQLViewMainView)this.ListOfDesignerViews[0];

			VSTrace.EnterIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewDesigner).TraceInfo);

            IBM.Data.Tools.BravoZa.View viewObj = this.InputObject as IBM.Data.Tools.BravoZa.View;

            // The header fields and SQL are pushed into the input object first, so the drop DDL
            // names what is on screen.
            viewObj.Name = view.ObjectHeader.ObjectName;
            viewObj.SchemaName = view.ObjectHeader.ObjectSchema;
            viewObj.Comment = view.ObjectHeader.ObjectComment;
            viewObj.SQL = view.SQL;

            IBM.Data.Tools.BravoZa.DataConn dConn = viewObj.Parent as IBM.Data.Tools.BravoZa.DataConn;

            // Throws if the view's parent is not a DataConn.
            IBM.Data.Tools.Provider.Common.VSView viewProvider = dConn.VsConnInst.ViewsFolderProvider;

			 string retStr = viewProvider.GetDropDDL(viewObj);


			return retStr;
		}


		/// <summary>
		/// Returns null when either object is not a View, the empty string when IsDesignerDirty
		/// finds no change, and otherwise the provider's alter DDL from original to edited object.
		/// </summary>
		protected override string GenerateAlterStatement()
		{
			SQLViewMainView view = (SQLViewMainView)this.ListOfDesignerViews[0];
			bDontGenGrant = true;

			IBM.Data.Tools.BravoZa.View viewObj = this.InputObject as IBM.Data.Tools.BravoZa.View;

			IBM.Data.Tools.BravoZa.View viewObjOrig = this.OriginalInputObject as IBM.Data.Tools.BravoZa.View;

			// Returns null when either object is not a View; Save then sends no alter
			// statement.
			if ( (viewObj == null) || (viewObjOrig == null))
			{
				return null;
			}

			viewObj.Name = view.ObjectHeader.ObjectName;
			viewObj.SchemaName = view.ObjectHeader.ObjectSchema;
			viewObj.Comment = view.ObjectHeader.ObjectComment;
			viewObj.SQL = view.SQL;

			IBM.Data.Tools.BravoZa.DataConn dConn = viewObj.Parent as IBM.Data.Tools.BravoZa.DataConn;

			IBM.Data.Tools.Provider.Common.VSView viewProvider = dConn.VsConnInst.ViewsFolderProvider;
            // addNewLine is false while Save runs, so DDL built during a save gets false here.
            viewProvider.BgenNewLine = addNewLine;

            string retStr = "";
            // The dirty check runs after the header values were copied in, so it sees the current
            // edits.
            if (this.IsDesignerDirty() == 1)
            {
                retStr = viewProvider.GetAlterDDL(viewObjOrig, viewObj);
            }

            return retStr;
		}

		/// <summary>
		/// Returns empty while no views are loaded. Otherwise copies header and SQL into the input
		/// object and returns the provider's create DDL.
		/// </summary>
		protected override string GenerateCreateStatement()
		{   
			bDontGenGrant = true;

			string retStr = "";
         if (this.ListOfDesignerViews.Count == 0)
         {
            return "";
         }
         IBM.Data.Tools.BravoZa.View viewObj = this.InputObject as IBM.Data.Tools.BravoZa.View;
			SQLViewMainView view = (SQLViewMainView)this.ListOfDesignerViews[0];
			if (this.InputObject == null)
			{
				retStr = "null";
			}

			viewObj.Name = view.ObjectHeader.ObjectName;
			viewObj.SchemaName = view.ObjectHeader.ObjectSchema;
			viewObj.Comment = view.ObjectHeader.ObjectComment;
			viewObj.SQL = view.SQL;

			IBM.Data.Tools.BravoZa.DataConn dConn = viewObj.Parent as IBM.Data.Tools.BravoZa.DataConn;

			IBM.Data.Tools.Provider.Common.VSView viewProvider = dConn.VsConnInst.ViewsFolderProvider;

			retStr = viewProvider.GetCreateDDL(viewObj);

			return retStr;
		}

		/// <summary>
		/// Returns the GetComments text when it is not blank; null or blank becomes the empty
		/// string.
		/// </summary>
		protected override string GenerateGrantStatement() //PN72205
		{
			string retStr = "";
         if (this.ListOfDesignerViews.Count == 0)
         {
            return "";
         }
         string str="";
			str = this.GetComments();

			if (bDontGenGrant)
				bDontGenGrant = false;
			if (str != null && str.Trim().Length > 0)
				retStr = str;
			else
				retStr = "";
			return retStr;
		}

		/// <summary>
		/// Builds a COMMENT ON TABLE statement for the view from the header schema, name and
		/// comment. Returns null when either object is not a View, and a blank header comment
		/// yields null too.
		/// </summary>
		public string GetComments()
		{
			string comments =null;
			string strComm=null;
			string strN="";
			string strTName="";

         IBM.Data.Tools.BravoZa.View ViewObj = this.InputObject as IBM.Data.Tools.BravoZa.View;

         IBM.Data.Tools.BravoZa.View ViewOrigObj = this.OriginalInputObject as IBM.Data.Tools.BravoZa.View;

         if ((ViewObj == null) || (ViewOrigObj == null))
         {
            return null;
         }

         SQLViewMainView view = (SQLViewMainView)this.ListOfDesignerViews[0];
         strComm = view.ObjectHeader.ObjectComment;
         strTName = view.ObjectHeader.ObjectName;
         strN = view.ObjectHeader.ObjectSchema;


			// The checks compare the objects' Comment properties while the emitted text uses the
			// header comment; the two agree when a generator has copied the header in first.
			if (ViewOrigObj.Comment != null && ViewObj.Comment != null)
			{
				// A comment cleared since the original produces a statement that sets it to an
				// empty literal.
				if (ViewOrigObj.Comment.Trim().Length > 0
					&& ViewObj.Comment.Trim().Length == 0)
				{
					comments = comments + "COMMENT ON TABLE "
						+ IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(strN, strTName,null) + " IS ''";
					return comments;
				}
				else if (ViewOrigObj.Comment == ViewObj.Comment)
				{
					// An unchanged comment needs no statement, so the empty string is returned.
					return "";
				}
			}

         // Single quotes are doubled so the comment fits in a SQL literal: it's becomes 'it''s'.
         strComm = strComm.Replace("'", "''");
			if (strComm != null && strComm.Trim().Length != 0)
			{
				comments = comments + "COMMENT ON TABLE "
					+ IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(strN, strTName,null) + " IS '" + strComm + "'";
			}

			return comments;
		}
	} // End of Class SQLViewDesigner

	public class SQLViewDesignerTaskListener : TaskRequestor
	{
		private SQLViewDesigner desgnr;
		/// <summary>
		/// Keeps the designer so result sets can be routed to its view 0.
		/// </summary>
		public SQLViewDesignerTaskListener(SQLViewDesigner desgnr)
		{
			this.desgnr = desgnr;
		}
		// override this method to do whatever you would like the TDesigner to do with the request to 
		// open or focus a result set.
		public override bool TaskResultSetAdded(object sender, ResultsetEventArgs eventData)
		{
			try
			{
				// View 0 gets the result set; only the first table is loaded, and a DataSet with
				// no tables clears the grid.
				SQLViewMainView viewResults = this.desgnr.GetView(0) as SQLViewMainView;
				if (viewResults != null)
				{
					DataSet result = eventData.Result;
					if(result != null && result.Tables.Count > 0)
					{
						viewResults.LoadData(result.Tables[0]);
					}
					else
					{
						viewResults.LoadData(null);
					}
				}
			}
			catch (Exception eNull)
			{
		    	VSTrace.WriteLineIf (VSTrace.GetTraceSwitch(VSComponent.SQLViewDesignerTaskListener).TraceError, eNull.StackTrace);
                VsaiDB2Trace.FncData((int)HelperClassTypes.SQLViewDesignerTaskListener, (int)MessageFileType.WayPoint, eNull.StackTrace);
			}
			// Returns true even when loading failed and the exception was only traced.
			return true;
		}
	}//End of ClassSQLViewDesignerTaskListener
}
