/*
 * A designer view that pairs an SQL code editor section with a collapsible result grid.
 * DisplayDataSet binds one or many DataSets to the grid, expands it and selects the first data
 * cell. Entering a cell makes the grid editable only when that cell's column carries an
 * "xmldatatype" extended property, which shows a "..." cell button. Clicking that button parses
 * the cell text as XML, saves it to a temp file and opens a WebForm just under the cell.
 * ValidateEdit always cancels, and Alt key combinations move focus to the collapse/expand button
 * of the section whose caption holds the matching mnemonic.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using IBM.Data.DB2;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers.DataView;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.GUI.Designers.ScriptView;
using IBM.Data.Tools.Provider.Package.Common;


namespace IBM.Data.Tools.GUI.Designers
{
	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
	public class ScriptViewMain : 
		ScriptCodeEditorView
	{
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.ImageList imageList1;
      private IBMVSIDECodeEditor ibmvsideCodeEditor1;
      /// <summary>
      /// Set by PostInitialize from the editor looked up by name; it stays null until then or when
      /// that lookup finds nothing, and SetReadOnly skips it while null.
      /// </summary>
      internal CodeView m_cw;

      /// <summary>
      /// The visualizer window currently shown; each cell-button click closes it and replaces it
      /// with a new one.
      /// </summary>
      DataView.WebForm fweb = null;

      /// <summary>
      /// Kept, together with tableName, by the single-DataSet overload of DisplayDataSet.
      /// </summary>
      DataSet dataSet = null;

      GridControlWidget gridControlWidget1;
      string tableName;

      /// <summary>
      /// Path.GetTempPath ends with a directory separator, so callers append a file name directly.
      /// </summary>
      public static string GetTempDir()
      {
          return Path.GetTempPath();
      }

      public GridControlWidget GridControlWidget1
      {
          get
          {
              return gridControlWidget1;
          }
          set
          {
              gridControlWidget1 = value;
          }
      }

      /// <summary>
      /// The form is placed in screen coordinates, with its right edge lined up with the current
      /// cell's right edge and its top at the cell's bottom, then shown modeless and owned by this
      /// control. Only WebForm instances are shown; any other form is ignored, and errors are
      /// reported in a message box.
      /// </summary>
      public void LaunchVisualizer(System.Windows.Forms.Form frm)
      {
          try
          {
              Rectangle r = gridControlWidget1.Grid.GetCellRect(
                  gridControlWidget1.Grid.Row, gridControlWidget1.Grid.Col, true);
              r = gridControlWidget1.Grid.RectangleToScreen(r);

              fweb = frm as DataView.WebForm;
              if (fweb != null)
              {
                  fweb.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                  fweb.Location = new Point(r.Right - fweb.Width, r.Bottom);
                  fweb.Show(this);
                  frm = null;
                  return;
              }
          }
          catch (Exception e1)
          {
              MessageBox.Show(e1.Message, "Script View");
          }
      }

      /// <summary>
      /// Any failure returns the empty document, for example a null cell value, or text shorter
      /// than three characters making Substring throw. cellButtonClick treats an empty InnerXml as
      /// nothing to show.
      /// </summary>
      private XmlDocument getVisualizer()
      {
          XmlDocument xmlDoc = new XmlDocument();
          xmlDoc.XmlResolver = null;
          try
          {
              DataTable dt = gridControlWidget1.Grid.DataSource as DataTable;
              // The grid's first row and column are fixed, so both indices are shifted by one to
              // address the DataTable.
              String strView = dt.Rows[gridControlWidget1.Grid.Row - 1][gridControlWidget1.Grid.Col - 1] as String;

              String strXmlRootDecl = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";

              //There is an issue with XML complaining about an invalid token when it finds two chars it cannot convert.
              //we thus check to see if we can find the pattern of ??? and ignore those 3 characters.
              if (strView.Substring(0, 3) == "???")
              {
                  strView = strView.Substring(3, strView.Length - 3);
              }
              // A declaration is added only when none is present; for example "<a/>" becomes the
              // utf-8 declaration followed by "<a/>".
              if (strView.IndexOf("<?xml version=") < 0)
              {
                  strView = strXmlRootDecl + strView;
              }
              xmlDoc.PreserveWhitespace = true;
              xmlDoc.LoadXml(strView);
              return xmlDoc;
          }
          catch
          {
              return xmlDoc;
          }

      }

      /// <summary>
      /// Closes any open visualizer first, so at most one is tracked at a time, then builds a new
      /// one from the current cell's XML.
      /// </summary>
      private void cellButtonClick(Object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
      {
          if (fweb != null)
          {
              fweb.Close();
          }
          fweb = null;

          XmlDocument xmldoc = getVisualizer();
          if (xmldoc == null || xmldoc.InnerXml.Length == 0)
              return;

          fweb = new DataView.WebForm();
          
          fweb.SourceDocument = xmldoc;
          // The same temp file name is overwritten on every click, and the form then navigates to
          // that file.
          xmldoc.Save(GetTempDir() + "vsnetout.xml");
          fweb.NavigateTo(GetTempDir() + "vsnetout.xml");
          
          LaunchVisualizer(fweb);
      }

      /// <summary>
      /// Editing must stay enabled for the "..." button to work, but cancelling here keeps typed
      /// values from being committed to the cell.
      /// </summary>
      private void m_Flex1_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
      {
          e.Cancel = true;
      }

      /// <summary>
      /// Starts by making the grid editable, then falls back to read-only unless the column is
      /// marked as XML. Any exception, such as an out-of-range column index, leaves hasGlyph false,
      /// so the grid ends up read-only.
      /// </summary>
      public virtual void OnGridEnterCell(Object sender, EventArgs e)
      {
          bool hasGlyph = false;
          try
          {
              this.gridControlWidget1.ReadOnly = false;
              this.gridControlWidget1.Grid.AllowEditing = true;

              if (gridControlWidget1.DataSource == null)
                  return;

              if (gridControlWidget1.Grid.DataSource == null)
                  return;

              // Col - 1 maps the grid column to its DataTable column, past the indicator column.
              if (gridControlWidget1.DataSource.Columns[gridControlWidget1.Col - 1].ExtendedProperties["xmldatatype"]
              != null)
              {
                  hasGlyph = true;
                  gridControlWidget1.Grid.Cols[gridControlWidget1.Col].AllowEditing = true;
                  gridControlWidget1.Grid.Cols[gridControlWidget1.Col].ComboList = "...";
              }
          }
          catch
          {
          }

          if (hasGlyph == false)
          {
              gridControlWidget1.ReadOnly = true;
              gridControlWidget1.Grid.AllowEditing = false;
          }
      }

		public ScriptViewMain()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

          // These settings run after InitializeComponent and override some of its values, such as
          // the editor's Sectionlize and ExpandInitially.
          gridControlWidget1.RecordIndicator = true;
          gridControlWidget1.Grid.ShowCursor = true;
          gridControlWidget1.Grid.ExtendLastCol = false;
          gridControlWidget1.AllowColAutoSize = false;
          gridControlWidget1.Grid.EnterCell +=
              new EventHandler(this.OnGridEnterCell);

          gridControlWidget1.Grid.CellButtonClick +=
              new C1.Win.C1FlexGrid.RowColEventHandler(this.cellButtonClick);
          
          gridControlWidget1.Grid.ValidateEdit +=
              new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.m_Flex1_ValidateEdit);

          // On activation the handler hides the designer's toolbar items.
          OnActivateHandler += new ActivateDesignerEventHandler(ScriptView_OnActivateHandler);
          ibmvsideCodeEditor1.Sectionlize = true;
          ibmvsideCodeEditor1.ExpandInitially = true;
          ibmvsideCodeEditor1.TitleCaption = CNLS.loadString("COMMAND_SQL_CAPTION");
          ibmvsideCodeEditor1.Enabled = true;
          gridControlWidget1.TitleCaption = CNLS.loadString("DATA_VIEW_RESULT_SECTION_LABEL");

		}

		/// <summary>
		/// Obtains the CodeView of the code editor once the designer is initialized.
		/// </summary>
		protected override void PostInitialize()
		{
			try
			{
				// Looks up the editor's CodeView by the control's Name, then clears the text and
				// takes focus.
				m_cw = base.GetCodeEditor(ibmvsideCodeEditor1.Name);  
				if (m_cw!= null)
				{
                    m_cw.SetText(null);
                    m_cw.Focus();
				}

                // moe the button first, it makes you press tab reaching this control before code editor.
                // teh tab order leads to expand code editor contorl is collapsed if user enters alt+c.
                gridControlWidget1.CollapseExpandButton.TabIndex = 0;
                // always make the grid to have second tab postion.
                gridControlWidget1.TabIndex = 1;


                // Keyword used for F1 help on this designer.
                this.F1HelpKeyword = "vs.ibmdb.dsgnr.script";

			}
			catch(Exception e)
			{
				//default trace used
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSEVENT).TraceError,
                    e.StackTrace);

                // Both trace calls record the stack trace before the exception is passed on to the
                // caller.
                VsaiDB2Trace.FncData(130, 1,
                    e.StackTrace);

                throw e;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptViewMain));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ibmvsideCodeEditor1 = new IBM.Data.Tools.GUI.Designers.IBMVSIDECodeEditor();
            this.gridControlWidget1 = new IBM.Data.Tools.Widgets.GridControlWidget();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ibmvsideCodeEditor1
            // 
            this.ibmvsideCodeEditor1.CodeGenerator = null;
            this.ibmvsideCodeEditor1.CollapseExpandButton = null;
            this.ibmvsideCodeEditor1.DataConnectionXML = null;
            this.ibmvsideCodeEditor1.ExpandInitially = false;
            this.ibmvsideCodeEditor1.IncludeConnectionXML = true;
            this.ibmvsideCodeEditor1.Location = new System.Drawing.Point(3, 0);
            this.ibmvsideCodeEditor1.MasterModelDOM = null;
            this.ibmvsideCodeEditor1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.ibmvsideCodeEditor1.ModelDOMXpath = null;
            this.ibmvsideCodeEditor1.Name = "ibmvsideCodeEditor1";
            this.ibmvsideCodeEditor1.OriginalMasterModelDOM = null;
            this.ibmvsideCodeEditor1.Sectionlize = false;
            this.ibmvsideCodeEditor1.Size = new System.Drawing.Size(271, 355);
            this.ibmvsideCodeEditor1.TabIndex = 0;
            this.ibmvsideCodeEditor1.UIManager = null;
            this.ibmvsideCodeEditor1.Value = null;
            this.ibmvsideCodeEditor1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // gridControlWidget1
            // 
            this.gridControlWidget1.AllowAddNew = false;
            this.gridControlWidget1.AllowSorting = true;
            this.gridControlWidget1.CodeGenerator = null;
            this.gridControlWidget1.Col = -1;
            this.gridControlWidget1.CollapseExpandButton = null;
            this.gridControlWidget1.ColumnHeader = true;
            this.gridControlWidget1.CurrentValue = "";
            this.gridControlWidget1.DataConnectionXML = null;
            this.gridControlWidget1.ExpandInitially = false;
            this.gridControlWidget1.GridCaption = null;
            this.gridControlWidget1.GridContextMenu = null;
            this.gridControlWidget1.GridLine = true;
            this.gridControlWidget1.IncludeConnectionXML = true;
            this.gridControlWidget1.Location = new System.Drawing.Point(18, 335);
            this.gridControlWidget1.MasterModelDOM = null;
            this.gridControlWidget1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.gridControlWidget1.ModelDOMXpath = null;
            this.gridControlWidget1.Name = "gridControlWidget1";
            this.gridControlWidget1.OriginalMasterModelDOM = null;
            this.gridControlWidget1.ReadOnly = false;
            this.gridControlWidget1.RecordIndicator = true;
            this.gridControlWidget1.Row = -1;
            this.gridControlWidget1.Rows = 1;
            this.gridControlWidget1.Sectionlize = true;
            this.gridControlWidget1.Size = new System.Drawing.Size(256, 217);
            this.gridControlWidget1.TabIndex = 1;
            this.gridControlWidget1.UIManager = null;
            this.gridControlWidget1.Value = null;
            this.gridControlWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // ScriptViewMain
            // 
            this.Controls.Add(this.gridControlWidget1);
            this.Controls.Add(this.ibmvsideCodeEditor1);
            this.Name = "ScriptViewMain";
            this.Size = new System.Drawing.Size(667, 1081);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ScriptViewMain_HelpRequested);
            this.ResumeLayout(false);

		}

		// Implement the event handlers that go with the Form.
		private bool ScriptView_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
		{
            try
            {
                // Each item in the ScriptViewDesigner's toolbar list is hidden and disabled. If
                // the parent is not a ScriptViewDesigner, the null reference is caught and traced,
                // and activation still reports true.
                IBMVSDesignerToolBarImp.enableTooBarItem(false, false, IBMVSDesignerToolBarImp.m_showScript, ParentDesigner);
                ScriptViewDesigner scriptViewDesigner = this.ParentDesigner as ScriptViewDesigner;
                ArrayList arr = scriptViewDesigner.ListOfToolBarItems;
                foreach (IBMVSDesignerToolBarItem obj in arr)
                {
                    obj.Visible = false;
                    obj.Enabled = false;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DORO).TraceError,e.StackTrace);
            }
			return true;
		}

      /// <summary>
      /// Binds the whole DataSet, expands the grid section, and selects the first data cell when
      /// there is one.
      /// </summary>
      public void DisplayDataSet(DataSet inDataSet, string inTableName)
      {
          dataSet = inDataSet;
          tableName = inTableName;
          gridControlWidget1.SetDataBinding(inDataSet);
          base.Collapse(gridControlWidget1, false);
          // A count above 1 means at least one data row below the header row.
          if (gridControlWidget1.Grid.Rows.Count > 1)
          {
              gridControlWidget1.SetFocus();
              gridControlWidget1.Grid.Row = 1;
              gridControlWidget1.Grid.Col = 1;
          }
          // The full DataSet XML is written to the output window on every call.
          VSServiceProvider.OutputManagerInst.AddMessage("Result to display in Grid:" + inDataSet.GetXml());

          
      }

      /// <summary>
      /// A null array throws ArgumentException. Otherwise the grid is bound and expanded, and
      /// failures to move the cursor to (1,1) are ignored.
      /// </summary>
      public void DisplayDataSet(DataSet[] dsList)
      {
          if (dsList == null)
              throw new System.ArgumentException("DisplayDataSet");
          gridControlWidget1.SetDataBinding(dsList);
          base.Collapse(gridControlWidget1, false);
          try
          {
              if (dsList != null)
                  gridControlWidget1.Grid.Col = 1;
              gridControlWidget1.Grid.Row = 1;
          }
          catch (Exception)
          {
          }
      }
      /// <summary>
      /// A Keys combination's ToString gives text like "C, Alt". The text before the first comma is
      /// the key ("C"), and null is returned when there is no comma.
      /// </summary>
      private string getKey(Keys keyData)
      {
          string requestedKey = keyData.ToString().Trim().ToUpperInvariant();
          int indexOfComma = requestedKey.IndexOf(",");
          if (indexOfComma == -1)
              return null;

          return requestedKey.Substring(0, indexOfComma);
      }
      protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
      {
          // The ALT modifier must appear after the start of the text, as in "C, ALT", for the
          // mnemonic check to run.
          if (keyData.ToString().ToUpperInvariant().IndexOf("ALT") > 0)
          {
              string key = this.getKey(keyData);
              key = "&" + key;
              System.Diagnostics.Trace.WriteLine(key);
              // The key is matched against the caption's "&" mnemonic. The >= 0 test also accepts
              // a mnemonic sitting at index 0 of the caption.
              if ((CNLS.loadString("COMMAND_SQL_CAPTION").ToUpperInvariant().IndexOf(key.ToUpperInvariant())) >= 0)
              {
                  ibmvsideCodeEditor1.CollapseExpandButton.Focus();
              }
              if (CNLS.loadString("DATA_VIEW_RESULT_SECTION_LABEL").ToUpperInvariant().IndexOf(key.ToUpperInvariant()) >= 0)
              {
                  gridControlWidget1.CollapseExpandButton.Focus();
              }
          }

          // The key is always passed to the base class, so normal processing still happens after
          // any focus change.
          return base.ProcessCmdKey(ref msg, keyData);
      }

      private void ScriptViewMain_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
      {
      }

      /// <summary>
      /// Has no effect until PostInitialize has obtained m_cw.
      /// </summary>
      internal void SetReadOnly(bool isReadOnly)
      {
          if (this.m_cw != null)
          {
              this.m_cw.SetReadOnly(isReadOnly);
          }
          return;
      }
	}
}
