using IBM.Data.Tools.BravoZa;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using IBM.Data.Tools.Util;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers
{
    public partial class CmdConsole : ScriptCodeEditorView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;


        private System.Windows.Forms.ImageList imageList1;
        private IBM.Data.Tools.GUI.Designers.IBMVSIDECodeEditor ibmvsideCodeEditor1;

        private void InitializeComponent()
        {
                this.components = new System.ComponentModel.Container();

            this.ibmvsideCodeEditor1 = new IBM.Data.Tools.GUI.Designers.IBMVSIDECodeEditor();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);


            this.SuspendLayout();
            // 
            // ibmvsideCodeEditor1
            // 
            this.ibmvsideCodeEditor1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ((IBMVSWidgetManager)this.ibmvsideCodeEditor1).CodeGenerator = null;
            ((IBMVSWidgetCore)this.ibmvsideCodeEditor1).CollapseExpandButton = null;
            ((IBMVSWidgetManager)this.ibmvsideCodeEditor1).DataConnectionXML = null;
            ((IBMVSWidgetCore)this.ibmvsideCodeEditor1).ExpandInitially = false;
            ((IBMVSWidgetManager)this.ibmvsideCodeEditor1).IncludeConnectionXML = true;
            this.ibmvsideCodeEditor1.Location = new System.Drawing.Point(3, 0);
            ((IBMVSWidgetCore)this.ibmvsideCodeEditor1).MasterModelDOM = null;
            ((IBMVSWidgetManager)this.ibmvsideCodeEditor1).Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            ((IBMVSWidgetCore)this.ibmvsideCodeEditor1).ModelDOMXpath = null;
            this.ibmvsideCodeEditor1.Name = "ibmvsideCodeEditor1";
            ((IBMVSWidgetManager)this.ibmvsideCodeEditor1).OriginalMasterModelDOM = null;
            ((IBMVSWidgetCore)this.ibmvsideCodeEditor1).Sectionlize = false;
            this.ibmvsideCodeEditor1.Size = new System.Drawing.Size(510, 500);
            this.ibmvsideCodeEditor1.TabIndex = 0;
            ((IBMVSWidgetCore)this.ibmvsideCodeEditor1).UIManager = null;
            ((IBMVSWidgetCore)this.ibmvsideCodeEditor1).Value = null;
            ((IBMVSWidgetManager)this.ibmvsideCodeEditor1).XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // CmdConsole
            // 
            this.Controls.Add(this.ibmvsideCodeEditor1);
            this.Name = "CmdConsole";
            this.Size = new System.Drawing.Size(516, 541);
            this.ResumeLayout(false);
        }

        #region cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


    }
}
