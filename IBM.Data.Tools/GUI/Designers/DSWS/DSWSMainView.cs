/*
 * Designer view that stacks three child widgets vertically in a 415 by 900 panel: a definition
 * widget, an operations widget and a test widget. The constructor builds and positions them
 * through InitializeComponent. Two overridden hooks finish the setup. PostInitialize finds the
 * code editor by name and seeds it with a default query. InitializeTheChildren initializes the two
 * main widgets, sets their captions, expand state and checkbox labels, and sets the toolbar image.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Web.Services;



using MindFusion.Diagramming.WinForms;


using IBM.Data.Tools.Designers;



using Contracts = IBM.Data.Tools.Designers.Model.Contracts;
using Connection = IBM.Data.Tools.Designers.Model.Contracts.Connection;
using Operation = IBM.Data.Tools.Designers.Model.Contracts.Operation;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;






namespace IBM.Data.Tools.GUI.Designers.DSWS
{
    public class DSWSMainView : IBM.Data.Tools.GUI.Designers.ScriptCodeEditorView
    {
        /// <summary>
        /// Code editor handle set by PostInitialize; it stays null when the lookup returns null or
        /// throws.
        /// </summary>
        internal CodeView m_cw = null;

        #region Refactored Auto Generated Code
        
        private System.ComponentModel.IContainer components;
        private IBMVSIDECodeEditor ibmvsideCodeEditor1;
        private DSWSDefinitionWidget dswsDefinitionWidget1;
        private DSWSAllOperationsWidget dswsAllOperationsWidget1;

        private TestWidget testWidget1;

        #endregion

  

        #region IBM.Data.Tools.Designers.Model.RenbeVio.ControlsBase Members

        public DSWSMainView()
        {
            InitializeComponent();
        }

        protected override void PostInitialize()
        {
            try
            {
                // The editor is looked up by the control's Name, and the empty catch below
                // swallows any failure, so the view still opens, just without the seeded text.
                m_cw = this.GetCodeEditor(this.ibmvsideCodeEditor1.Name);
                if (m_cw != null)
                {
                    m_cw.SetText(@"select * from department");
                }
            }
            catch { }
        }

        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the container; the base class always gets the
            // call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Anchoring to top, left and right lets the widgets widen with the view, and the Y
        /// positions 3, 208 and 838 stack definition, operations and test.
        /// </summary>
        private void InitializeComponent()
        {
            this.dswsDefinitionWidget1 = new IBM.Data.Tools.GUI.Designers.DSWS.DSWSDefinitionWidget();
            this.dswsAllOperationsWidget1 = new IBM.Data.Tools.GUI.Designers.DSWS.DSWSAllOperationsWidget();
             this.testWidget1 = new IBM.Data.Tools.GUI.Designers.DSWS.TestWidget();
            this.SuspendLayout();
            // 
            // dswsDefinitionWidget1
            // 
            this.dswsDefinitionWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.dswsDefinitionWidget1.CodeGenerator = null;
            this.dswsDefinitionWidget1.CollapseExpandButton = null;
            this.dswsDefinitionWidget1.DataConnectionXML = null;
            this.dswsDefinitionWidget1.ExpandInitially = false;
            this.dswsDefinitionWidget1.IncludeConnectionXML = true;
            this.dswsDefinitionWidget1.Location = new System.Drawing.Point(3, 3);
            this.dswsDefinitionWidget1.MasterModelDOM = null;
            this.dswsDefinitionWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.dswsDefinitionWidget1.ModelDOMXpath = null;
            this.dswsDefinitionWidget1.Name = "dswsDefinitionWidget1";
            this.dswsDefinitionWidget1.OriginalMasterModelDOM = null;
            this.dswsDefinitionWidget1.Sectionlize = true;
            this.dswsDefinitionWidget1.Size = new System.Drawing.Size(387, 199);
            this.dswsDefinitionWidget1.TabIndex = 0;
            this.dswsDefinitionWidget1.UIManager = null;
            this.dswsDefinitionWidget1.Value = null;
            this.dswsDefinitionWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // dswsAllOperationsWidget1
            // 
            this.dswsAllOperationsWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.dswsAllOperationsWidget1.CodeGenerator = null;
            this.dswsAllOperationsWidget1.CollapseExpandButton = null;
            this.dswsAllOperationsWidget1.DataConnectionXML = null;
            this.dswsAllOperationsWidget1.ExpandInitially = false;
            this.dswsAllOperationsWidget1.IncludeConnectionXML = true;
            this.dswsAllOperationsWidget1.Location = new System.Drawing.Point(3, 208);
            this.dswsAllOperationsWidget1.MasterModelDOM = null;
            this.dswsAllOperationsWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.dswsAllOperationsWidget1.ModelDOMXpath = null;
            this.dswsAllOperationsWidget1.Name = "dswsAllOperationsWidget1";
            this.dswsAllOperationsWidget1.OriginalMasterModelDOM = null;
            this.dswsAllOperationsWidget1.Sectionlize = true;
            this.dswsAllOperationsWidget1.Size = new System.Drawing.Size(320, 674);
            this.dswsAllOperationsWidget1.TabIndex = 1;
            this.dswsAllOperationsWidget1.UIManager = null;
            this.dswsAllOperationsWidget1.Value = null;
            this.dswsAllOperationsWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            //testWidget1
            this.testWidget1.CodeGenerator = null;
            this.testWidget1.CollapseExpandButton = null;
            this.testWidget1.DataConnectionXML = null;
            this.testWidget1.ExpandInitially = false;
            this.testWidget1.IncludeConnectionXML = true;
            this.testWidget1.Location = new System.Drawing.Point(21, 838);
            this.testWidget1.MasterModelDOM = null;
            this.testWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.testWidget1.ModelDOMXpath = null;
            this.testWidget1.Name = "testWidget1";
            this.testWidget1.OriginalMasterModelDOM = null;
            this.testWidget1.Sectionlize = true;
            this.testWidget1.Size = new System.Drawing.Size(260, 33);
            this.testWidget1.TabIndex = 2;
            this.testWidget1.UIManager = null;
            this.testWidget1.Value = null;
            this.testWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // DSWSMainView
            // 
            this.Controls.Add(this.testWidget1);
            this.Controls.Add(this.dswsAllOperationsWidget1);
            this.Controls.Add(this.dswsDefinitionWidget1);
            this.Name = "DSWSMainView";
            this.Size = new System.Drawing.Size(415, 900);
            this.ResumeLayout(false);

        }
        #endregion

        #region IIBMVSWidget Members

        /// <summary>
        /// Only the definition and operations widgets are initialized, each with this view and
        /// null; the manager and xPath arguments are not used.
        /// </summary>
        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
            this.dswsDefinitionWidget1.Initialize(this, null);
            this.dswsAllOperationsWidget1.Initialize(this, null);

            this.dswsDefinitionWidget1.TitleCaption = "Web Service Definition";
            this.dswsAllOperationsWidget1.TitleCaption = "Web Service Operations";

            this.dswsDefinitionWidget1.ExpandInitially = true;
            this.dswsAllOperationsWidget1.ExpandInitially = true;

            this.dswsAllOperationsWidget1.selectOperationWidget.chkOpertion.Text = "Add SELECT Operation";
            this.dswsAllOperationsWidget1.updateOperationWidget.chkOpertion.Text = "Add UPDATE Operation";
            this.dswsAllOperationsWidget1.insertOperationWidget.chkOpertion.Text = "Add INSERT Operation";
            this.dswsAllOperationsWidget1.deleteOperationWidget.chkOpertion.Text = "Add DELETE Operation";
             this.dswsAllOperationsWidget1.selectOperationWidget.ibmvsideCodeEditor1.Text = "Add SELECT Operation";
            this.dswsAllOperationsWidget1.updateOperationWidget.chkOpertion.Text = "Add UPDATE Operation";
            this.dswsAllOperationsWidget1.insertOperationWidget.chkOpertion.Text = "Add INSERT Operation";
            this.dswsAllOperationsWidget1.deleteOperationWidget.chkOpertion.Text = "Add DELETE Operation";

            this.ToolbarActivateImage = DB2DesignerGraphics.GetColumnsDefinitionViewImage();
        }

        /// <summary>
        /// Empty override, so a call leaves this view unchanged.
        /// </summary>
        public override void NLSize()
        {
        }

        public override void Accesselize()
        {
           
        }

        #endregion
    }
}
