/*
 * Shows a web service's name and namespace URI in two text boxes, with a button for advanced
 * options below them. The default advanced options come from a short-lived
 * WebSvceAdvOptionsWidget: it is given a service name and the stored connection, fills its
 * defaults from the database, and its data set is kept in defaultDs. initParamGrid has to run
 * before getDefaultAdvOptions, because it is what stores the connection that both of them pass on.
 * NLSize and Accesselize put localized and accessible text on the labels, text boxes and button.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcutl91.util;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// The name section of the data web service designer: the web service's name, its namespace
    /// URI and the button that opens the advanced (deployment) options. getDefaultAdvOptions
    /// gives the options the service is deployed with when the user chose none: those of the
    /// advanced options dialog for this service and connection, with the saved default server.
    /// </summary>
    public class WebSvceNameWidget : IBMVSWidgetManager
    {
        #region Class Members and Attributes.
        private System.ComponentModel.IContainer components = null;
        public TableLayoutPanel tableLayoutPanel1;
        public Label lblWebSvceName;
        public Label lblNamespaceURI;
        public TextBox txtWebSvceName;
        public TextBox txtNamespaceURI;
        public Button btnAdvOptions;
        /// <summary>
        /// The default advanced options, set by initParamGrid and getDefaultAdvOptions.
        /// </summary>
        public DataSet defaultDs;
        /// <summary>
        /// The connection of the web service, given by initParamGrid; null until then.
        /// </summary>
        private DataConn m_dc;
        #endregion

        #region Constructors Definitions
        public WebSvceNameWidget()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            XMLManagerRootTagName = "OBJECT_NAME_WIDGET";
        }
        #endregion Constructors

        #region Properties
        public string WebSvceName
        {
            get
            {
                return txtWebSvceName.Text;
            }
            set
            {
                txtWebSvceName.Text = value;
            }
        }

        /// <summary>
        /// There is no setter, so only the text box itself (through the user or direct access to
        /// txtNamespaceURI) changes this value.
        /// </summary>
        public string NamespaceURI
        {
            get
            {
                return txtNamespaceURI.Text;
            }
        }

        public string WebSvceName_Label
        {
            get
            {
                return lblWebSvceName.Text;
            }
            set
            {
                lblWebSvceName.Text = value;
            }
        }

        public string NamespaceURI_Label
        {
            get
            {
                return lblNamespaceURI.Text;
            }
            set
            {
                lblNamespaceURI.Text = value;
            }
        }
        #endregion

        #region Advanced options
        /// <summary>
        /// Sets the service and the connection the default options are made for.
        /// </summary>
        public void initParamGrid(string serviceName, DataConn dc)
        {
            m_dc = dc;
            // m_dc is assigned first because defaultOptions reads it. defaultDs is therefore
            // filled before the user types a name.
            defaultDs = defaultOptions(serviceName);
        }

        /// <summary>
        /// The default options for the current service name, kept in defaultDs.
        /// </summary>
        public DataSet getDefaultAdvOptions()
        {
            // This uses the name box's current text, not the name given to initParamGrid. If the
            // user renames the service and this is called again, the defaults are rebuilt for the
            // new name and replace the old defaultDs.
            defaultDs = defaultOptions(WebSvceName);
            return defaultDs;
        }

        private DataSet defaultOptions(string serviceName)
        {
            // This widget is never shown. It exists only to compute the defaults and is disposed
            // before returning.
            WebSvceAdvOptionsWidget options = new WebSvceAdvOptionsWidget();
            try
            {
                options.initParamGrid(serviceName, m_dc);
                options.populateDefaultAdvOptionsFromDB();
                return options.ds;
            }
            finally
            {
                // Disposal also runs when populateDefaultAdvOptionsFromDB throws. The exception
                // then reaches the caller, and defaultDs keeps its previous value because the
                // assignment in the caller never happens.
                options.Dispose();
            }
        }
        #endregion

        #region XML Manager Methods
        /// <summary>
        /// Empty, so the XML manager initializes no children for this section.
        /// </summary>
        protected override void InitializeTheChildren(IBMVSWidgetManager manager, String xPath)
        {
        }
        #endregion

        #region World Widegt and CAG Definitions
        /// <summary>
        /// Replaces the designer's English texts with localized strings. The section title is set
        /// through TitleCaption.
        /// </summary>
        public override void NLSize()
        {
            lblWebSvceName.Text = CNLS.loadString("VWSName");
            lblNamespaceURI.Text = CNLS.loadString("WEBSVCENAME_WGT_NAMESPACE_URI");
            btnAdvOptions.Text = CNLS.loadString("WIZ_ADVANCED_OPTIONS");
            this.TitleCaption = CNLS.loadString("WEBSVCENAME_WGT_SECTION_TITLE");
        }

        /// <summary>
        /// The label and button texts are read at call time. Run this after NLSize so the
        /// accessible names use the localized texts; for example, "&amp;Advanced..." becomes
        /// "Advanced...".
        /// </summary>
        public override void Accesselize()
        {
            // Ampersands are mnemonic markers in label text, so they are stripped.
            string nameLabel = lblWebSvceName.Text.Replace("&", "");
            txtWebSvceName.AccessibleName = nameLabel;
            // The description is the same as the name, since the label is the only text that
            // describes the box.
            txtWebSvceName.AccessibleDescription = nameLabel;
            string uriLabel = lblNamespaceURI.Text.Replace("&", "");
            txtNamespaceURI.AccessibleName = uriLabel;
            txtNamespaceURI.AccessibleDescription = uriLabel;
            btnAdvOptions.AccessibleName = btnAdvOptions.Text.Replace("&", "");
        }
        #endregion

        #region Accessories
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this branch is skipped and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblWebSvceName = new System.Windows.Forms.Label();
            this.lblNamespaceURI = new System.Windows.Forms.Label();
            this.txtWebSvceName = new System.Windows.Forms.TextBox();
            this.txtNamespaceURI = new System.Windows.Forms.TextBox();
            this.btnAdvOptions = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblWebSvceName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtWebSvceName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblNamespaceURI, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtNamespaceURI, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnAdvOptions, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(416, 100);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblWebSvceName
            // 
            this.lblWebSvceName.AutoSize = true;
            this.lblWebSvceName.Location = new System.Drawing.Point(7, 7);
            this.lblWebSvceName.Margin = new System.Windows.Forms.Padding(3);
            this.lblWebSvceName.Name = "lblWebSvceName";
            this.lblWebSvceName.Padding = new System.Windows.Forms.Padding(4);
            this.lblWebSvceName.Size = new System.Drawing.Size(96, 21);
            this.lblWebSvceName.TabIndex = 3;
            this.lblWebSvceName.Text = "Web service name:";
            this.lblWebSvceName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtWebSvceName
            // 
            this.txtWebSvceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWebSvceName.Location = new System.Drawing.Point(132, 7);
            this.txtWebSvceName.Name = "txtWebSvceName";
            this.txtWebSvceName.Size = new System.Drawing.Size(277, 20);
            this.txtWebSvceName.TabIndex = 0;
            // 
            // lblNamespaceURI
            // 
            this.lblNamespaceURI.AutoSize = true;
            this.lblNamespaceURI.Location = new System.Drawing.Point(7, 34);
            this.lblNamespaceURI.Margin = new System.Windows.Forms.Padding(3);
            this.lblNamespaceURI.Name = "lblNamespaceURI";
            this.lblNamespaceURI.Padding = new System.Windows.Forms.Padding(4);
            this.lblNamespaceURI.Size = new System.Drawing.Size(96, 21);
            this.lblNamespaceURI.TabIndex = 4;
            this.lblNamespaceURI.Text = "Namespace URI:";
            this.lblNamespaceURI.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNamespaceURI
            // 
            this.txtNamespaceURI.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNamespaceURI.Location = new System.Drawing.Point(132, 34);
            this.txtNamespaceURI.Name = "txtNamespaceURI";
            this.txtNamespaceURI.Size = new System.Drawing.Size(277, 20);
            this.txtNamespaceURI.TabIndex = 1;
            // 
            // btnAdvOptions
            // 
            this.btnAdvOptions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAdvOptions.Location = new System.Drawing.Point(319, 61);
            this.btnAdvOptions.Name = "btnAdvOptions";
            this.btnAdvOptions.Size = new System.Drawing.Size(90, 23);
            this.btnAdvOptions.TabIndex = 2;
            this.btnAdvOptions.Text = "Advanced...";
            this.btnAdvOptions.UseVisualStyleBackColor = true;
            // 
            // WebSvceNameWidget
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "WebSvceNameWidget";
            this.Size = new System.Drawing.Size(416, 100);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
