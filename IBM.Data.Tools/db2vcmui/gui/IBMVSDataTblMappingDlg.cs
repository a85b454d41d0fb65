/*
 * Hosts a single table-mapping widget in a fixed modal dialog where the user edits the table and
 * column mappings of a DB2 data adapter. The adapter constructor derives connection XML from the
 * select command and builds an SQL analyzer from it. It then reads the mapping objects from the
 * adapter's SelectShape and passes everything to Init, which configures the widget and fills its
 * tree. The widget's OK and Cancel events close the dialog, and the getters afterwards read the
 * result back from the widget.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Windows.Forms;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// Summary description for IBMVSDataTblMappingDlg.
	/// </summary>
	public class IBMVSDataTblMappingDlg : Form
	{
        #region Memebers

        /// <summary>
        /// This widget is the only child control and holds all mapping state, so GetXML and
        /// GetTheDataTableMappingList forward to it.
        /// </summary>
        private DB2VSTblMappingWidgetManager dB2VSTblMappingWidgetManager1;

        private System.ComponentModel.Container components;
        /// <summary>
        /// Init copies whatever this field holds into the widget, so with the parameterless
        /// constructor it stays null unless a caller sets it before calling Init.
        /// </summary>
        public nongui.DB2SQLParserAnalyzer SqlAnalyzer;
        #endregion

        #region Construction
        public IBMVSDataTblMappingDlg()
		{
			InitializeComponent();
        }
        /// <summary>
        /// With a null adapter or no SelectCommand, Init never runs and the widget keeps its
        /// designer defaults.
        /// </summary>
        public IBMVSDataTblMappingDlg(DB2DataAdapter da)
        {
            InitializeComponent();

            _CNLS.SetControlsImeModeProperty(this);
            UserSettingsUtil.setFontForControl(this);

            if (da == null) return;
            
            string connXML = null;

            if (da.SelectCommand != null)
            {
                // The connection XML is derived from the command's connection and feeds both the
                // analyzer and Init.
                connXML = nmpCmdTxtEditorWidget.ConnXMLFromConnString(da.SelectCommand);
                // SqlAnalyzer must be set before Init, which passes it to the widget.
                SqlAnalyzer = new nongui.DB2SQLParserAnalyzer(connXML);
                ArrayList tblMapObjectsList = DB2DAWizard.TblMappingObjectsFromXML(da.SelectShape);

                // No auto mapping
                Init(connXML, tblMapObjectsList, da.SelectCommand, da.SelectShape);
            }
        }
        /// <summary>
        /// db2Command must not be null, since its CommandType is read before anything else.
        /// </summary>
        public void Init(string connXML, ArrayList listOfDataMappings, DB2Command db2Command, string xml)
        {
            // Remove is enabled only when the command is not plain text, for example a stored
            // procedure.
            bool enableRemove = !(db2Command.CommandType).Equals(System.Data.CommandType.Text);
            
            this.Text = CNLS.loadString("DATA_MAPPING");
            dB2VSTblMappingWidgetManager1.EnableTheAddRemoveImportBtns(true, enableRemove);
            dB2VSTblMappingWidgetManager1.SQLAnalyzer = this.SqlAnalyzer;
            dB2VSTblMappingWidgetManager1.Command = db2Command;
            // The mapping list is assigned after Initialize and before the tree is populated from
            // it.
            dB2VSTblMappingWidgetManager1.Initialize("DA_TABLE_MAPPING_LIST", connXML,
                this, null, false);
            dB2VSTblMappingWidgetManager1.ListOfDataMappingObjects = listOfDataMappings;
            dB2VSTblMappingWidgetManager1.PopulateTheDataTblMapTreeControl();
        }
        
        #endregion

        #region IDispose
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ResourceManager resources = new ResourceManager(typeof(IBMVSDataTblMappingDlg));
            this.dB2VSTblMappingWidgetManager1 = new DB2VSTblMappingWidgetManager();
            this.SuspendLayout();
            // 
            // dB2VSTblMappingWidgetManager1
            // 
            this.dB2VSTblMappingWidgetManager1.AccessibleDescription = resources.GetString("dB2VSTblMappingWidgetManager1.AccessibleDescription");
            this.dB2VSTblMappingWidgetManager1.AccessibleName = resources.GetString("dB2VSTblMappingWidgetManager1.AccessibleName");
            this.dB2VSTblMappingWidgetManager1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("dB2VSTblMappingWidgetManager1.Anchor")));
            this.dB2VSTblMappingWidgetManager1.AutoScroll = ((bool)(resources.GetObject("dB2VSTblMappingWidgetManager1.AutoScroll")));
            this.dB2VSTblMappingWidgetManager1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("dB2VSTblMappingWidgetManager1.AutoScrollMargin")));
            this.dB2VSTblMappingWidgetManager1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("dB2VSTblMappingWidgetManager1.AutoScrollMinSize")));
            this.dB2VSTblMappingWidgetManager1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dB2VSTblMappingWidgetManager1.BackgroundImage")));
            this.dB2VSTblMappingWidgetManager1.CodeGenerator = null;
            this.dB2VSTblMappingWidgetManager1.DataConnectionXML = null;
            this.dB2VSTblMappingWidgetManager1.DB2ProjSelWidget = null;
            this.dB2VSTblMappingWidgetManager1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dB2VSTblMappingWidgetManager1.Dock")));
            this.dB2VSTblMappingWidgetManager1.Enabled = ((bool)(resources.GetObject("dB2VSTblMappingWidgetManager1.Enabled")));
            this.dB2VSTblMappingWidgetManager1.Font = ((System.Drawing.Font)(resources.GetObject("dB2VSTblMappingWidgetManager1.Font")));
            this.dB2VSTblMappingWidgetManager1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dB2VSTblMappingWidgetManager1.ImeMode")));
            this.dB2VSTblMappingWidgetManager1.ListOfDataMappingObjects = null;
            this.dB2VSTblMappingWidgetManager1.Location = ((System.Drawing.Point)(resources.GetObject("dB2VSTblMappingWidgetManager1.Location")));
            this.dB2VSTblMappingWidgetManager1.MasterModelDOM = null;
            this.dB2VSTblMappingWidgetManager1.ModelDOMXpath = null;
            this.dB2VSTblMappingWidgetManager1.Name = "dB2VSTblMappingWidgetManager1";
            this.dB2VSTblMappingWidgetManager1.OkToShutDown = true;
            this.dB2VSTblMappingWidgetManager1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dB2VSTblMappingWidgetManager1.RightToLeft")));
            this.dB2VSTblMappingWidgetManager1.Size = ((System.Drawing.Size)(resources.GetObject("dB2VSTblMappingWidgetManager1.Size")));
            this.dB2VSTblMappingWidgetManager1.TabIndex = ((int)(resources.GetObject("dB2VSTblMappingWidgetManager1.TabIndex")));
            this.dB2VSTblMappingWidgetManager1.UIManager = null;
            this.dB2VSTblMappingWidgetManager1.UserScriptOptionsWidget = null;
            this.dB2VSTblMappingWidgetManager1.Value = null;
            this.dB2VSTblMappingWidgetManager1.Visible = ((bool)(resources.GetObject("dB2VSTblMappingWidgetManager1.Visible")));
            this.dB2VSTblMappingWidgetManager1.XMLManagerRootTagName = null;
            this.dB2VSTblMappingWidgetManager1.OnCancelClickEvent += new DB2VSTblMappingWidgetManager.IBMVSDataMappingBtnCLickEventHandler(this.dB2VSTblMappingWidgetManager1_OnCancelClickEvent);
            this.dB2VSTblMappingWidgetManager1.OnOkClickEvent += new DB2VSTblMappingWidgetManager.IBMVSDataMappingBtnCLickEventHandler(this.dB2VSTblMappingWidgetManager1_OnOkClickEvent);
            // 
            // IBMVSDataTblMappingDlg
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.dB2VSTblMappingWidgetManager1);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "IBMVSDataTblMappingDlg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

        }
        #endregion
        #endregion 

        /// <summary>
        /// Closing a modal form without setting DialogResult leaves it as Cancel.
        /// </summary>
        private void dB2VSTblMappingWidgetManager1_OnCancelClickEvent(object sender)
        {
            this.Close();
        }

        private void dB2VSTblMappingWidgetManager1_OnOkClickEvent(object sender)
        {
            // The dialog closes on OK only when IsOkToExit succeeds; otherwise it stays open
            // so the mapping can be corrected.
            if (dB2VSTblMappingWidgetManager1.IsOkToExit())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }
            // Setting None keeps the modal dialog open after a failed IsOkToExit check.
            this.DialogResult = DialogResult.None;
        }
        public String GetXML()
        {
            return dB2VSTblMappingWidgetManager1.GetXML();
        }
        /// <summary>
        /// Returns whatever list the widget holds at call time, which before Init is the designer
        /// default of null.
        /// </summary>
        public ArrayList GetTheDataTableMappingList()
        {
            return dB2VSTblMappingWidgetManager1.ListOfDataMappingObjects;
        }

    }
}
