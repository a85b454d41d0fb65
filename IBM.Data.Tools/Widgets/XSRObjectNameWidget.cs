/*
 * A Windows Forms user control that gathers an XML schema file, an XSR name, an owning schema, a
 * comment, a schema location and a decomposition choice, laid out as label and input pairs in a
 * six-row table. When the embedded file selector reports a file, the handlers derive the name
 * field from the file path and record the directory in CurrentPath. They then ask XMLPatternGen
 * for the documents that file depends on, store them in IncludedDocuments and raise
 * XSRFileSelected. OpenXSR takes the same path from code. The base widget manager receives an
 * OBJECT_DATA node with one child per field, and NLSize swaps the designer texts for localized
 * strings and copies them into accessible names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.GUI.Widgets;

namespace IBM.Data.Tools.Widgets
{
    public class XSRObjectNameWidget : IBMVSWidgetManager
    {
        #region Class Members and Attributes.
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Column 0 holds the labels and column 1 the inputs: row 0 file selector, 1 XSR name, 2
        /// schema, 3 comment, 4 schema location, 5 decomposition.
        /// </summary>
        public TableLayoutPanel tableLayoutPanel1;
        public Label lblObjectComment;
        public Label lblObjectSchema;
        public Label lblObjectName;
        public TextBox txtObjectComment;
        /// <summary>
        /// Filled by PopulateComponent with the file name without its extension and folder, for
        /// example "order" for a selected "C:\schemas\order.xsd".
        /// </summary>
        public System.Windows.Forms.TextBox txtObjectID;
        /// <summary>
        /// Although the accessors call it a tablespace, its designer label and accessible name
        /// describe it as the schema location.
        /// </summary>
        public System.Windows.Forms.TextBox txtNameSpace;
        public Label tblObjectID;
        public Label lblNameSpace;
        public db2vcmui.gui.DB2SchemaConnComboBox txtObjectSchema;
        public FileSelectionWidget fileSelectionWidget1;
        /// <summary>
        /// Holds the dependent-document table for the last non-blank file that PopulateComponent
        /// processed. It is never left null after that call, because a null lookup result is
        /// replaced by an empty two-column table.
        /// </summary>
        public System.Data.DataTable IncludedDocuments;
        public System.Windows.Forms.Label lblDecompose;
        public System.Windows.Forms.ComboBox decomposeControl;
        /// <summary>
        /// The two delegate types share the EventHandler signature. Both events are raised with
        /// this widget as the sender and an empty EventArgs.
        /// </summary>
        public delegate void XSRFileSelectedEventHandler(object sender, System.EventArgs e);
        public delegate void XSDDocumentSelectedEventHandler(object sender, System.EventArgs e);
        public event XSRFileSelectedEventHandler XSRFileSelected;
        public event XSDDocumentSelectedEventHandler XSDDocumentSelected;
        public void LoadSchemaDropDown(string connectionXML)
        {
            // Fills the schema drop-down from the given connection XML. InitConnectionXml stores
            // the connection XML on the same control without populating it.
            txtObjectSchema.PopulateTheSchemaComboBox(connectionXML);
        } 
        #endregion        
        #region Property Definitions
        /// <summary>
        /// Set only by extractFilenameFromPath on a successful parse, so after a path that fails to
        /// parse it keeps the previous directory.
        /// </summary>
        public string CurrentPath = "";
        #endregion

        #region Constructors Definitions
        public XSRObjectNameWidget()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Set after InitializeComponent so the base manager uses this tag for this widget's
            // root node instead of the designer default.
            XMLManagerRootTagName = "OBJECT_NAME_WIDGET";      
        }

        #endregion Constructors
        #region UI Controls and Methods Definitions

        //Enumeration needed to set visibility of the labels and Textboxes
        public enum OBJECT_FIELDS
        {
            OBJECT_NAME,
            OBJECT_SCHEMA,
            OBJECT_COMMENT,
            OBJECT_TABLESPACE
        };

        //Controls the visibility of labels and TextBoxes
        public void Visibility(OBJECT_FIELDS obj, bool value)
        {
            try
            {
                // These branches shrink the whole widget by the control's height plus 20 pixels,
                // for example 20 + 20 = 40 for the comment box. Repeated calls subtract again.
                if (obj == OBJECT_FIELDS.OBJECT_COMMENT)
                {
                    txtObjectComment.Visible = value;
                    lblObjectComment.Visible = value;
                    Height -= txtObjectComment.Height + 20;
                    tableLayoutPanel1.RowStyles[(int)(txtObjectComment.Tag)].Height = 0;
                }
                if (obj == OBJECT_FIELDS.OBJECT_SCHEMA)
                {
                    txtObjectSchema.Visible = value;
                    lblObjectSchema.Visible = value;
                    Height -= txtObjectSchema.Height + 20;
                    tableLayoutPanel1.RowStyles[(int)(txtObjectSchema.Tag)].Height = 0;
                }
            }
            catch (Exception ex)
            {
                // Any exception is written to the trace with a stack trace and is not rethrown, so
                // the caller gets no signal. Code 372 tells this method apart from 371 and 370.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.XmlSchema).TraceError, ex.StackTrace);
                Utilities.Common.VsaiDB2Trace.FncData(372, 1, ex.StackTrace);
            }
        }

        //Controls  Whether a field is enabled 
        public void EnableField(OBJECT_FIELDS obj, bool value)
        {
            try
            {
                // Only the text box inside the file selector is toggled; any other parts of the
                // selector keep their state.
                if (obj == OBJECT_FIELDS.OBJECT_NAME)
                    fileSelectionWidget1.txtObjectName.Enabled = value;

                // Unlike the schema and tablespace cases, the comment label stays enabled.
                if (obj == OBJECT_FIELDS.OBJECT_COMMENT)
                    txtObjectComment.Enabled = value;

                if (obj == OBJECT_FIELDS.OBJECT_SCHEMA)
                {
                    txtObjectSchema.Enabled = value;
                    lblObjectSchema.Enabled = value;
                }

                if (obj == OBJECT_FIELDS.OBJECT_TABLESPACE)
                {
                    txtNameSpace.Enabled = value;
                    lblNameSpace.Enabled = value;
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.XmlSchema).TraceError, ex.StackTrace);
                Utilities.Common.VsaiDB2Trace.FncData(371, 1, ex.StackTrace);
            }
        }

        #region Access And Alter Object Name

        /// <summary>
        /// Allow Widget to Access and Alter the label of Object_Name
        /// </summary>
        public string ObjectName_Label
        {
            get
            {
                return lblObjectName.Text;
            }
            set
            {
                lblObjectName.Text = value;
            }
        }
        #endregion

        #region Init Control

        /// <summary>
        /// Sets the connection XML used by the schema combo box
        /// </summary>
        public void InitConnectionXml(string conXml)
        {
            try
            {
                // This only stores the XML on the combo box; LoadSchemaDropDown is the call that
                // fills the list from it.
                txtObjectSchema.CurrentConnXML = conXml;
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.XmlSchema).TraceError, ex.StackTrace);
                Utilities.Common.VsaiDB2Trace.FncData(370, 1, ex.StackTrace);
            }
        }

        #endregion

        #region Access And Alter Object Name
        /// <summary>
        /// Get/Set Access to the Object Name
        /// </summary>
        public string ObjectName
        {
            get
            {
                return fileSelectionWidget1.txtObjectName.Text;
            }
            set
            {
                fileSelectionWidget1.txtObjectName.Text = value;
            }
        }

        public Control ObjectNameControl
        {
            get
            {
                // This is the file selector's inner text box, the same control that ObjectName
                // reads and writes.
                return fileSelectionWidget1.txtObjectName;
            }
        }
        #endregion

        #region Access And Alter Object Comment

        public System.Windows.Forms.Control ObjectCommentControl
        {
            get
            {
                return txtObjectComment;
            }
        }

        public System.Windows.Forms.ComboBox ObjectSchemaControl
        {
            get
            {
                // Returns the inner combo box rather than the composite control, so callers and
                // NLSize set properties on the control that receives focus.
                return txtObjectSchema.SchemaBoxComboBox;
            }
        }

        #endregion
        #region Access And Alter Object Schema
        /// <summary>
        /// Alter/Get Access to the ObjectSchema_Label
        /// </summary>
        public string ObjectSchema_Label
        {
            get
            {
                return lblObjectSchema.Text;
            }
            set
            {
                lblObjectSchema.Text = value;
            }
        }

        /// <summary>
        /// Get/Set Access to the Object Schema
        /// </summary>
        public string ObjectSchema
        {
            get
            {
                // Reads the schema control's CurrentValue, which the designer initializes to an
                // empty string.
                return txtObjectSchema.CurrentValue;
            }
            set
            {
                txtObjectSchema.CurrentValue = value;
            }
        }
        #endregion
        #region Access And Alter Object Space
        /// <summary>
        /// Access and  Alter the lable of
        /// Object TableSpace
        /// </summary>
        public string ObjectTableSpace_Label
        {
            get
            {
                return lblNameSpace.Text;
            }
            set
            {
                lblNameSpace.Text = value;
            }
        }
        /// <summary>
        /// Get/Set Access to the Object TableSpace
        /// </summary>
        public string ObjectTableSpace
        {
            get
            {
                return txtNameSpace.Text;
            }
            set
            {
                txtNameSpace.Text = value;
            }
        }
        #endregion

        #region Access And Alter Object Comment
        /// <summary>
        /// Access And Alter the Lable of the
        /// Object Comment
        /// </summary>
        public string ObjectComment_Label
        {
            get
            {
                return lblObjectComment.Text;
            }
            set
            {
                lblObjectComment.Text = value;
            }
        }
        /// <summary>
        /// Get/Set Access to the Object ObjectComment
        /// </summary>
        public string ObjectComment
        {
            get
            {
                return txtObjectComment.Text;
            }
            set
            {
                txtObjectComment.Text = value;
            }
        }
        #endregion
        /// <summary>
        /// Function to show the Schema
        /// </summary>
        /// <param name="val">true or false</param>
        public void ShowObjectSchema(bool val)
        {
            // Changes visibility only; unlike Visibility it leaves the widget Height and the table
            // rows alone.
            lblObjectSchema.Visible = val;
            txtObjectSchema.Visible = val;
        }
        /// <summary>
        /// Function to show the ObjectComment
        /// </summary>
        /// <param name="val">true or false</param>
        public void ShowObjectComment(bool val)
        {
            lblObjectComment.Visible = val;
            txtObjectComment.Visible = val;
        }

        /// <summary>
        /// Function to show the Tablespace
        /// </summary>
        /// <param name="val">true or false</param>
        public void ShowObjectTablespace(bool val)
        {
            lblNameSpace.Visible = val;
            txtNameSpace.Visible = val;
        }

        
        #endregion UI Controls and Methods Definitions

        #region XML Manager Methods and factory

        protected override void InitializeTheMasterDomModel(string xPath)
        {
            // Builds one OBJECT_DATA node with four children, one for each OBJECT_FIELDS member.
            // The XSR name and decomposition fields get no node here.
            XmlNode _objectNameDataNode = CreateAndAppendNode("OBJECT_DATA", null);
            XmlNode _objectNameNode = CreateAndAppendNode("OBJECT_NAME", _objectNameDataNode);
            XmlNode _objectSchemaNode = CreateAndAppendNode("OBJECT_SCHEMA", _objectNameDataNode);
            XmlNode _objectCommentNode = CreateAndAppendNode("OBJECT_COMMENT", _objectNameDataNode);
            XmlNode _objectTableSpaceNode = CreateAndAppendNode("OBJECT_TABLESPACE", _objectNameDataNode);
        }

        /// <summary>
        /// Left empty because the file selector's manager settings stay as the designer set them,
        /// and no children are registered here.
        /// </summary>
        protected override void InitializeTheChildren(IBMVSWidgetManager manager, String xPath)
        {
        }


        #endregion XML Manager Methods and factory
        #region World Widegt and CAG Definitions
        public override void NLSize()
        {
            // Each label's designer text is replaced by a localized resource string, so NLSize
            // must run before the accessible names below are derived from the labels.
            lblObjectName.Text = CNLS.loadString("XSR_F_NME");
            tblObjectID.Text = CNLS.loadString("XSR_NME");
            lblObjectSchema.Text = CNLS.loadString("XSR_SCHEMA");
            lblObjectComment.Text = CNLS.loadString("OBJNAME_WGT_TABLE_COMMENT");
            lblNameSpace.Text = CNLS.loadString("XSR_LOC");
            lblDecompose.Text = CNLS.loadString("AXMS_DECOMP");
            this.TitleCaption = CNLS.loadString("OBJNAME_WGT_SECTION_TITLE");
       
            // Removing '&' drops the mnemonic markers, so "&Comment" becomes "Comment" for screen
            // readers.
            string objectNameLabel = lblObjectName.Text.Replace("&", "");

            string objectIDLabel = tblObjectID.Text.Replace("&", "");
            txtObjectID.AccessibleName = objectIDLabel;
            txtObjectID.AccessibleDescription = objectIDLabel;

            string objectSchemaLabel = lblObjectSchema.Text.Replace("&", "");
            // Applied through ObjectSchemaControl so the inner combo box, not its container,
            // carries the name and the ComboBox role.
            ObjectSchemaControl.AccessibleDescription = objectSchemaLabel;
            ObjectSchemaControl.AccessibleName = objectSchemaLabel;
            ObjectSchemaControl.AccessibleRole = AccessibleRole.ComboBox;

            string objectDescriptionLabel = lblObjectComment.Text.Replace("&", "");
            txtObjectComment.AccessibleName = objectDescriptionLabel;
            txtObjectComment.AccessibleDescription = objectDescriptionLabel;

            string namespaceLabel = lblNameSpace.Text.Replace("&", "");
            txtNameSpace.AccessibleName = namespaceLabel;
            txtNameSpace.AccessibleDescription = namespaceLabel;

            string tableComment = lblNameSpace.Text.Replace("&", "");
            txtNameSpace.AccessibleName = tableComment;

            // This text stays fixed while the decomposition label above is localized.
            this.decomposeControl.AccessibleDescription = "Allow Decomposition";
           

        }

        public override void Accesselize()
        {
        }
      #endregion
        #region Accessories

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true, meaning an explicit Dispose
            // call. On the finalizer path only the base class cleanup runs.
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
            this.lblObjectName = new System.Windows.Forms.Label();
            this.txtObjectComment = new System.Windows.Forms.TextBox();
            this.txtObjectID = new System.Windows.Forms.TextBox();
            this.txtNameSpace = new System.Windows.Forms.TextBox();
            this.tblObjectID = new System.Windows.Forms.Label();

            this.lblObjectSchema = new System.Windows.Forms.Label();
            this.lblObjectComment = new System.Windows.Forms.Label();
            this.fileSelectionWidget1 = new FileSelectionWidget();
            this.lblNameSpace = new System.Windows.Forms.Label();
            this.decomposeControl = new System.Windows.Forms.ComboBox();
            this.txtObjectSchema = new db2vcmui.gui.DB2SchemaConnComboBox();
            this.lblDecompose = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel1.Controls.Add(this.lblObjectName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtObjectComment, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtObjectID, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtNameSpace, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.tblObjectID, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblObjectSchema, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblObjectComment, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.fileSelectionWidget1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblNameSpace, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.decomposeControl, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.txtObjectSchema, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblDecompose, 0, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(467, 173);
            this.tableLayoutPanel1.TabIndex = 12;
            // 
            // lblObjectName
            // 
            this.lblObjectName.AutoSize = true;
            this.lblObjectName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblObjectName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblObjectName.Location = new System.Drawing.Point(7, 7);
            this.lblObjectName.Margin = new System.Windows.Forms.Padding(3);
            this.lblObjectName.Name = "lblObjectName";
            this.lblObjectName.Padding = new System.Windows.Forms.Padding(4);
            this.lblObjectName.Size = new System.Drawing.Size(96, 21);
            this.lblObjectName.TabIndex = 6;
            this.lblObjectName.Text = "XML schema file:";
            this.lblObjectName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtObjectComment
            // 
            this.txtObjectComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtObjectComment.Location = new System.Drawing.Point(132, 91);
            this.txtObjectComment.Name = "txtObjectComment";
            this.txtObjectComment.Size = new System.Drawing.Size(328, 20);
            this.txtObjectComment.TabIndex = 3;
            this.txtObjectComment.Tag = "0";
            // 
            // txtObjectID
            // 
            this.txtObjectID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtObjectID.Location = new System.Drawing.Point(132, 37);
            this.txtObjectID.Name = "txtObjectID";
            this.txtObjectID.Size = new System.Drawing.Size(328, 20);
            this.txtObjectID.TabIndex = 1;
            this.txtObjectID.Tag = "0";
            // 
            // txtNameSpace
            // 
            this.txtNameSpace.AccessibleDescription = "Schema Location";
            this.txtNameSpace.AccessibleName = "Schema Location";
            this.txtNameSpace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNameSpace.Location = new System.Drawing.Point(132, 118);
            this.txtNameSpace.Name = "txtNameSpace";
            this.txtNameSpace.Size = new System.Drawing.Size(328, 20);
            this.txtNameSpace.TabIndex = 4;
            // 
            // tblObjectID
            // 
            this.tblObjectID.AutoSize = true;
            this.tblObjectID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tblObjectID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tblObjectID.Location = new System.Drawing.Point(7, 37);
            this.tblObjectID.Margin = new System.Windows.Forms.Padding(3);
            this.tblObjectID.Name = "tblObjectID";
            this.tblObjectID.Padding = new System.Windows.Forms.Padding(4);
            this.tblObjectID.Size = new System.Drawing.Size(71, 21);
            this.tblObjectID.TabIndex = 7;
            this.tblObjectID.Text = "XSR Name:";
            this.tblObjectID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObjectSchema
            // 
            this.lblObjectSchema.AutoSize = true;
            this.lblObjectSchema.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblObjectSchema.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblObjectSchema.Location = new System.Drawing.Point(7, 64);
            this.lblObjectSchema.Margin = new System.Windows.Forms.Padding(3);
            this.lblObjectSchema.Name = "lblObjectSchema";
            this.lblObjectSchema.Padding = new System.Windows.Forms.Padding(4);
            this.lblObjectSchema.Size = new System.Drawing.Size(64, 21);
            this.lblObjectSchema.TabIndex = 8;
            this.lblObjectSchema.Text = "DB Owner";
            this.lblObjectSchema.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObjectComment
            // 
            this.lblObjectComment.AutoSize = true;
            this.lblObjectComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblObjectComment.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblObjectComment.Location = new System.Drawing.Point(7, 91);
            this.lblObjectComment.Margin = new System.Windows.Forms.Padding(3);
            this.lblObjectComment.Name = "lblObjectComment";
            this.lblObjectComment.Padding = new System.Windows.Forms.Padding(4);
            this.lblObjectComment.Size = new System.Drawing.Size(59, 21);
            this.lblObjectComment.TabIndex = 9;
            this.lblObjectComment.Text = "Comment";
            this.lblObjectComment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fileSelectionWidget1
            // 
            this.fileSelectionWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileSelectionWidget1.CodeGenerator = null;
            this.fileSelectionWidget1.CollapseExpandButton = null;
            this.fileSelectionWidget1.DataConnectionXML = null;
            this.fileSelectionWidget1.ExpandInitially = false;
            this.fileSelectionWidget1.FileName = "";
            this.fileSelectionWidget1.IncludeConnectionXML = true;
            this.fileSelectionWidget1.Location = new System.Drawing.Point(132, 7);
            this.fileSelectionWidget1.MasterModelDOM = null;
            this.fileSelectionWidget1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.fileSelectionWidget1.ModelDOMXpath = null;
            this.fileSelectionWidget1.Name = "fileSelectionWidget1";
            this.fileSelectionWidget1.OriginalMasterModelDOM = null;
            this.fileSelectionWidget1.Sectionlize = true;
            this.fileSelectionWidget1.Size = new System.Drawing.Size(328, 24);
            this.fileSelectionWidget1.TabIndex = 0;
            this.fileSelectionWidget1.UIManager = null;
            this.fileSelectionWidget1.Value = null;
            this.fileSelectionWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            this.fileSelectionWidget1.FileSelected += new FileSelectionWidget.OnFileSelectedventHandler(this.fileSelectionWidget1_FileSelected);
            this.fileSelectionWidget1.Load += new System.EventHandler(this.fileSelectionWidget1_Load);
            this.fileSelectionWidget1.XSDDocumentSelected += new FileSelectionWidget.OnXSDSelectedventHandler(this.fileSelectionWidget1_XSDDocumentSelected);
            // 
            // lblNameSpace
            // 
            this.lblNameSpace.AutoSize = true;
            this.lblNameSpace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNameSpace.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNameSpace.Location = new System.Drawing.Point(7, 118);
            this.lblNameSpace.Margin = new System.Windows.Forms.Padding(3);
            this.lblNameSpace.Name = "lblNameSpace";
            this.lblNameSpace.Padding = new System.Windows.Forms.Padding(4);
            this.lblNameSpace.Size = new System.Drawing.Size(98, 21);
            this.lblNameSpace.TabIndex = 10;
            this.lblNameSpace.Text = "Schema Location";
            this.lblNameSpace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decomposeControl
            // 
            this.decomposeControl.AccessibleDescription = "Allow Decomposition";
            this.decomposeControl.AccessibleName = "Allow Decomposition";
            this.decomposeControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.decomposeControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.decomposeControl.FormattingEnabled = true;
            this.decomposeControl.Items.AddRange(new object[] {
            "True",
            "False"});
            this.decomposeControl.Location = new System.Drawing.Point(132, 145);
            this.decomposeControl.Name = "decomposeControl";
            this.decomposeControl.Size = new System.Drawing.Size(328, 21);
            this.decomposeControl.TabIndex = 5;
            // 
            // txtObjectSchema
            // 
            this.txtObjectSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtObjectSchema.CurrentConnXML = null;
            this.txtObjectSchema.CurrentValue = "";
            this.txtObjectSchema.DB2SchemaName = "";
            this.txtObjectSchema.Location = new System.Drawing.Point(132, 64);
            this.txtObjectSchema.Name = "txtObjectSchema";
            this.txtObjectSchema.Size = new System.Drawing.Size(328, 21);
            this.txtObjectSchema.TabIndex = 2;
            // 
            // lblDecompose
            // 
            this.lblDecompose.AutoSize = true;
            this.lblDecompose.Location = new System.Drawing.Point(7, 145);
            this.lblDecompose.Margin = new System.Windows.Forms.Padding(3);
            this.lblDecompose.Name = "lblDecompose";
            this.lblDecompose.Padding = new System.Windows.Forms.Padding(4);
            this.lblDecompose.Size = new System.Drawing.Size(85, 21);
            this.lblDecompose.TabIndex = 11;
            this.lblDecompose.Text = "Decomposition";
            this.lblDecompose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // XSRObjectNameWidget
            // 
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "XSRObjectNameWidget";
            this.Size = new System.Drawing.Size(467, 173);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Component Designer generated code

        #endregion Accessories.

        #region Event Handlers
      
        #endregion

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void txtObjectName_Leave(object sender, EventArgs e)
        {

        }
        private string extractFilenameFromPath(string filename)
        {
            // The path is split on the platform directory separator but rebuilt with a backslash,
            // so the two agree only where the separator is a backslash.
            char[] delim = { System.IO.Path.DirectorySeparatorChar };
            char[] delim2 = { '.' };
            string[] array = null, array2;
            string parsedString = "", tempString = "";
            try
            {
                array = filename.Split(delim);
                // The last segment is split on '.', and the piece just before the final one
                // becomes the name. "order.xsd" gives "order", while "a.b.xsd" gives "b".
                String s = array[array.Length - 1];
                array2 = s.Split(delim2);
                // A segment with no '.' yields a one-element array, so index -1 throws. The catch
                // below then returns an empty string and leaves CurrentPath unchanged.
                tempString = array2[array2.Length - 2];
                // Rejoins every segment except the file name. "C:\schemas\order.xsd" gives
                // "C:\schemas", and the trailing backslash added next makes CurrentPath
                // "C:\schemas\".
                for (int i = 0; i < (array.Length - 1); i++)
                {
                    if (parsedString.Length == 0)
                        parsedString = array[i]; 
                    else
                    parsedString += "\\" + array[i];
                }
                parsedString += "\\";
                CurrentPath = parsedString;
            }
            catch (Exception)
            {
                // A null or unparsable path returns whatever tempString holds at that moment,
                // which is an empty string when the failure comes before the name is found.
                return tempString; 

            }
            return tempString;
        }
        public void PopulateComponent()
        {
            // A blank or whitespace-only file name skips everything, so txtObjectID, CurrentPath
            // and IncludedDocuments keep their previous values.
            if (fileSelectionWidget1.txtObjectName.Text.Trim().Length != 0)
                {
                    // extractFilenameFromPath must run first because it updates CurrentPath, which
                    // the next line hands to XMLPatternGen as the directory used for the lookup.
                    txtObjectID.Text = extractFilenameFromPath(fileSelectionWidget1.txtObjectName.Text);
                    
                    db2vcmui.gui.XMLPatternGen.CurrentDirectoryPath = CurrentPath;
                    IncludedDocuments = db2vcmui.gui.XMLPatternGen.DependentDocument(fileSelectionWidget1.txtObjectName.Text);
                    if (IncludedDocuments == null)
                    {
                        // A null lookup result becomes an empty table with two localized string
                        // columns, so consumers can read IncludedDocuments without a null check.
                        IncludedDocuments = new System.Data.DataTable();
                        IncludedDocuments.Columns.Add(CNLS.loadString("XSR_SCHLOC"), typeof(string));
                        IncludedDocuments.Columns.Add(CNLS.loadString("XSR_FILLOC"), typeof(string));
                    }
                }
        }
        public void OpenXSR(string fileName)
        {
            // Writing the text here lets PopulateComponent read the same name as a user selection
            // would.
            fileSelectionWidget1.txtObjectName.Text = fileName;
            PopulateComponent();
            // The event is raised even when fileName is blank and PopulateComponent did nothing,
            // unlike the user path in btnFileSelection_Click.
            if (XSRFileSelected != null)
                XSRFileSelected(this, new System.EventArgs());
        }
        private void btnFileSelection_Click()
        {
            // The cursor is saved so that both the normal path and the catch restore it after the
            // wait cursor is shown.
            Cursor tempCursor = this.Cursor;
            try
            {
                // Only a non-blank selection populates the fields and raises XSRFileSelected.
                if (this.fileSelectionWidget1.txtObjectName.Text.Trim().Length != 0)
                {
                    this.Cursor = Cursors.WaitCursor;
                    PopulateComponent();
                    if (XSRFileSelected != null)
                        XSRFileSelected(this, new System.EventArgs());
                }
                this.Cursor = tempCursor;
            }
            catch
            {
                // Exceptions from PopulateComponent or from XSRFileSelected subscribers are
                // swallowed without tracing; only the cursor is restored.
                this.Cursor = tempCursor;
            }
        }
        private void fileSelectionWidget1_FileSelected(object sender, System.EventArgs e)
        {
            // This is the entry point for user file choices. It is wired in InitializeComponent to
            // the selector's FileSelected event.
            btnFileSelection_Click();
        }
        private void fileSelectionWidget1_XSDDocumentSelected(object sender, System.EventArgs e)
        {
            // Relays the selector's event to this widget's subscribers, with this widget as the
            // sender in place of the inner selector.
            if (XSDDocumentSelected != null)
                XSDDocumentSelected(this, new System.EventArgs());
        }

        private void fileSelectionWidget1_Load(object sender, System.EventArgs e)
        {

        }
    }
}
