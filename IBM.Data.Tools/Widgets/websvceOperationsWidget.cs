/*
 * Displays web service operations in a two-column grid of operation name and SQL statement, with
 * buttons for adding and removing rows. DefineGridColumns builds the column table from localized
 * strings. AddGridRow appends the row built by GetDataForGridRow, and RemoveGridRow deletes a row
 * by index. When a grid button is clicked, the statement cell is edited in a modal
 * EditOperationWidget. That dialog is seeded from the connection XML and DataConn stored by
 * setDataConnXML. Each grid override logs entry and exit through trace switches and catches and
 * logs its own exceptions instead of rethrowing them.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


using C1.Win.C1FlexGrid;
using Microsoft.VisualStudio.Data; 
using Microsoft.VisualStudio.Shell.Interop; 
using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using CDiagnostics = System.Diagnostics;





using IBM.Data.Tools.GUI.Designers;



using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// Grid widget that lists web service operations, each with a name and
    /// an SQL statement that is edited in a separate dialog.
    /// </summary>
    public class WebSvceOperationsWidget : ColumnsGridWidget  
    {
        public delegate void WebSvceOperationsWidgetEventHandler(object sender, System.EventArgs args);

        private System.ComponentModel.IContainer components;

        #region CONSTRUCTORS 

        /// <summary>
        /// Hides the up, down and import buttons inherited from the base grid widget, so only
        /// adding and removing operations remain available.
        /// </summary>
        public WebSvceOperationsWidget()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            btnUp.Visible = false;
            btnDown.Visible = false;
            btnImport.Visible = false;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {         
            // Owned components are released only on an explicit dispose, not when called from a
            // finalizer; the base class then disposes its own resources.
            if( disposing )
            {
                if (components != null) 
				{
					components.Dispose();
				}
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Windows Form Designer generated code

        /// Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WebSvceOperationsWidget
            // 
            this.Name = "WebSvceOperationsWidget";
            this.gridColumns.ButtonClicked += new IBM.Data.Tools.Widgets.GridControlWidget.ButtonClickedEventHandler(this.gridColumns_ButtonClicked);
            this.ResumeLayout(false);

        }
        #endregion

		//=============================================================================
		public override System.Data.DataTable DefineGridColumns()
		// Region Code: Define grid columns here
		{
            object uiManager = UIManager.UIManager;
            string sColumnName = "";
            string sData = "";
			// The table is created before the try block, so it is still returned if loading a
			// string throws, possibly with fewer than two columns.
			System.Data.DataTable dbTblColumns = new System.Data.DataTable();

			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceInfo);
			
			try
			{
                sColumnName = CNLS.loadString("OPERATIONS_WGT_OPER_NAME");
                sData = CNLS.loadString("OPERATIONS_WGT_OPERATION");
                this.SetTitleCaption(CNLS.loadString("OPERATIONS_WGT_SECTION_TITLE"));
				dbTblColumns.TableName = "TableColumns";
				// Column names are the loaded localized strings, so the headers change with the
				// language. Column 0 holds the operation name and column 1 holds the statement;
				// other methods reach them by index.
				dbTblColumns.Columns.Add(sColumnName, typeof(string));
                dbTblColumns.Columns.Add(sData, typeof(string));
                // Tags the statement column with the Edit column style through an extended
                // property that the grid widget reads.
                dbTblColumns.Columns[sData].ExtendedProperties.Add("Edit", GridControlWidget.COLUMN_STYLE.Edit);
                
			}
			catch(System.Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(369, 1, e.StackTrace);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceInfo);
			return dbTblColumns;
		}
		//=============================================================================
		// End of DefineGridColumns
		//=============================================================================

		//=============================================================================
		public override void  UpdateGridMethod(object sender, System.EventArgs e)
		{
            // Only traces entry and exit; this widget has no grid refresh logic of its own.
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceInfo);
            }
            catch (System.Exception ee)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceError, ee.StackTrace);
                VsaiDB2Trace.FncData(368, 1, ee.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceInfo);
		}
		//=============================================================================
		// End of UpdateGridMethod
		//=============================================================================

		//=============================================================================
		public override void  AddGridRow(UIPropertyClass propObject)
		{
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceInfo);
                object uiManager = UIManager.UIManager;
                // The row values come entirely from GetDataForGridRow. If that method fails and
                // returns null, the null is passed to AddRow.
                this.gridColumns.AddRow(GetDataForGridRow());
			}
			catch(System.Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(367, 1, e.StackTrace);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceInfo);
		}
		//=============================================================================
		// End of AddGridRow
		//=============================================================================


		//=============================================================================
		public override void  RemoveGridRow(int index, object sender, System.EventArgs e)
		{
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceInfo);
				// An invalid index throws inside the try block and is only traced, so the grid
				// stays unchanged and the caller is not told.
				this.gridColumns.RemoveRow(index);			
			}
			catch(System.Exception ee)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceError, ee.StackTrace);
				VsaiDB2Trace.FncData(366, 1, ee.StackTrace);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceInfo);
		}
		//=============================================================================
		// End of RemoveGridRow
		public object[] GetDataForGridRow()
		//=============================================================================
		{
			// Stays null if any step below throws, and the null is returned.
			object[] newRow = null; 

			try
			{
				// Create the new datarow with one entry per grid column, populated
                // with the next default operation name and an empty statement.
				int iColumnNum = this.gridColumns.DataSource.Columns.Count;
				
				// The array is sized to the grid's column count, but only the first two entries
				// are filled. With two columns the row is {name, ""}, and any extra column would
				// stay null.
				newRow = new object[iColumnNum];

                ArrayList columnNames = getListOfColumnNamesFromTheGrid();
                // Passes the names already in the grid and the localized default base name to pick
                // the name for the new operation.
                newRow[0] = UIUtilities.GetNextNameForAlikeNames(columnNames, CNLS.loadString("DEFAULT_OPERATIONS_WGT_OPER_NAME"));
                newRow[1] = "";
			}
			catch(System.Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DataWebSvceDesigner).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(365, 1, e.StackTrace);
			}
			return newRow;
		}
		//=============================================================================


        //=============================================================================
        public override void Accesselize()
        //=============================================================================
        {
            // Adds nothing to the base accessibility setup.
            base.Accesselize();
        }
        //=============================================================================
        // End of Accesselize
        //=============================================================================


        //=============================================================================
        public override void NLSize()
        // Region Code: Load all NLS strings 
        //=============================================================================
        {
            string sData = "";

            // Each button gets the same localized string as both its accessible name and its
            // accessible description.
            sData = CNLS.loadString("WEBSVCE_OPER_ADD");
            this.btnAdd.AccessibleName = sData;
            this.btnAdd.AccessibleDescription = sData;

            sData = "";
            sData = CNLS.loadString("WEBSVCE_OPER_DELETE");
            this.btnRemove.AccessibleName = sData;
            this.btnRemove.AccessibleDescription = sData;
        }
		//=============================================================================
		// End of NLSize

        DataConn dc;
        /// <summary>
        /// Runs only when UIManager is set. The as cast yields null if the inner manager is not an
        /// IBMVSDesignerView, and SetUpForDtypes is still called with that null.
        /// </summary>
        protected override void PostInitialize()
		{
			IBMVSDesignerView uiManager = null;
			if (this.UIManager != null)
			{
				uiManager = this.UIManager.UIManager as IBMVSDesignerView;				
				SetUpForDtypes(uiManager);
			}
		}

        /// <summary>
        /// Stores the connection data that gridColumns_ButtonClicked passes to the editor. Call it
        /// before any statement is edited, or the dialog is seeded with null values.
        /// </summary>
        public void setDataConnXML(String dataConnXML, DataConn dc)
        {
            this.dataConnXML = dataConnXML;
            this.dc = dc;
        }

        private String dataConnXML;
        private void gridColumns_ButtonClicked(object sender, GridControlWidget e)
        {
            EditOperationWidget o = new EditOperationWidget();
            
            // DataRow[1] is the statement column of the current row, so the editor opens with the
            // existing SQL text.
            o.initSQLEditor(dataConnXML, dc, gridColumns.DataRow[1].ToString());
            // Modal: the following lines run only after the dialog closes.
            o.ShowDialog();
            // The editor text is written back to the cell however the dialog was closed, so
            // closing it still replaces the statement with whatever the editor holds.
            gridColumns.DataRow[1] = o.ibmvssqlEditor1.Text;
            // Disposed only after the editor text has been read, because the text is taken from
            // the dialog's control.
            o.Dispose();
        }
    }
    //=============================================================================
    // End of WebSvceOperationsWidget
    //=============================================================================
}
