/*
 * A modal dialog that asks where the XML for an index pattern comes from: a schema registered in
 * the catalog, the document stored in the column, or a file on disk. The caller fills public
 * vsConn and calls Init and LoadSchemaDropDown before showing the dialog, and reads UserSelection
 * after it closes. Changing the schema combo runs getSchemas, which builds a catalog query for the
 * connection's platform and fills the name combo. The radio handlers enable only the controls for
 * the chosen source. OK copies that choice into UserSelection; Cancel sets isNoAction instead.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Utilities;


namespace IBM.Data.Tools.db2vcmui.gui
{
    ///summary
    /// This is dialog appears to let the user select the value
    ///    to open in the input text box
    internal class OpenSourceForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Its Tag holds the last schema name passed to cmbXSRSchema_OnDB2SchemaChanged, and
        /// btnOk_Click reads the Tag rather than the combo's text.
        /// </summary>
        private DB2SchemaConnComboBox cmbXSRSchema;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// OpenSourceForm_Load and getSchemas dereference this, so it must be set before the form
        /// is shown; Load throws if it is null.
        /// </summary>
        public VSConnection vsConn = null;
        /// <summary>
        /// The dialog's result, read by the caller after Close. Only the flags for the option
        /// checked at OK are set; the others keep their defaults of false and null.
        /// </summary>
        public struct _userSelection
        {
            public bool selectedFromXSR;
            public string userXmlSchemaName;
            public string userXmlSchemaSchema;
            public bool selectedDocumentFromColumn;
            public string fileName;
            public bool isDocumentXML;
            public bool isDocumentXMLSchema;
            public bool isNoAction;
        }
	    
        /// <summary>
        /// The filter order matters: btnFileSelect_Click treats FilterIndex 1 as an XML document
        /// and 2 as an XML schema.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openXmlFile;

        /// <summary>
	    /// Required designer variable.
	    /// </summary>
	    private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtColName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton optFromXSR;
        private System.Windows.Forms.ComboBox cmbXSRName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton optFromColumn;
        private System.Windows.Forms.RadioButton optfromFile;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnFileSelect;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        /// <summary>
        /// This is a field, not a property, so the handlers can assign its members in place without
        /// copying the struct.
        /// </summary>
        public _userSelection UserSelection;

        public string colname = "";
        public string tablename = "";
        public OpenSourceForm() 
        {
            
            InitializeComponent();
            // All flags start false and all strings start null, so a form closed without OK or
            // Cancel reports no selection.
            UserSelection = new _userSelection();
            // These disabled controls match the designer default, where optFromColumn is checked.
            txtFileName.ReadOnly = true;
            cmbXSRName.Enabled = false;
            cmbXSRSchema.Enabled = false;
           
            // An empty Tag lets btnOk_Click call Tag.ToString() even when no schema change event
            // has fired.
            cmbXSRSchema.Tag = "";
            this.Text = CNLS.loadString("XMLINDEX_LINK_M1");
            label1.Text = CNLS.loadString("COL_NAME");
            groupBox1.Text = CNLS.loadString("XML_SRC");
            label2.Text = CNLS.loadString("XML_SRC_MSG1");
            optfromFile.Text = CNLS.loadString("USE_DOC_FROM_FILE");
            label3.Text = CNLS.loadString("XSR_SCHEMA");
            label3.AccessibleName  = CNLS.loadString("XSR_SCHEMA");
            label3.AccessibleDescription = CNLS.loadString("XSR_SCHEMA");
            cmbXSRSchema.SchemaBoxComboBox.AccessibleName = CNLS.loadString("XSR_SCHEMA");
            cmbXSRSchema.SchemaBoxComboBox.AccessibleDescription = CNLS.loadString("XSR_SCHEMA");
            label4.Text = CNLS.loadString("XSR_NAME");
            label4.AccessibleName = CNLS.loadString("XSR_NAME");
            label4.AccessibleDescription = CNLS.loadString("XSR_NAME");
            cmbXSRName.AccessibleName = CNLS.loadString("XSR_NAME");
            cmbXSRName.AccessibleDescription = CNLS.loadString("XSR_NAME");
            txtFileName.AccessibleName = CNLS.loadString("USE_DOC_FROM_FILE");
            txtFileName.AccessibleDescription = CNLS.loadString("USE_DOC_FROM_FILE");
            optFromColumn.Text = CNLS.loadString("USE_COL_SRC"); 
            optFromXSR.Text = CNLS.loadString("XML_SRC_MSG2");
            btnOk.Text = CNLS.loadString("OK_BUTTON"); 
            btnCancel.Text = CNLS.loadString("CANCEL_BUTTON"); 
            button1.Text = CNLS.loadString("HELP_BUTTON");
        }
        public void Init(string tableName, string colName, string filename)
        {
            // Only the label text is set, for example ("T1", "C1") shows "T1.C1"; the filename
            // argument is not stored.
            txtColName.Text = tableName + "." + colName;
        }
		
        ///summary
		/// Clean up any resources being used.
		///
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
			
            base.Dispose(disposing);
        }
        /// <summary>
        /// Finds the folder-options row whose second column equals "XmlSchemas" (case-sensitive)
        /// and turns its formatted third column into a prefix match. For a formatted value PO and
        /// filterCrt X it returns " AND (X LIKE 'PO%')". It returns "" when there is no filter info
        /// or no matching row.
        /// </summary>
        string buildNameFiler(VSConnection vsConnection, string filterCrt)
        {
            string useSchemaFilter = "";
            string xmlSchemaFilter = "";
            if (vsConnection.ConnFilterInfo == null)
            {
                return "";
            }
            foreach (DataRow row in vsConnection.ConnFilterInfo.FolderOptions.Tables[0].Rows)
            {
                if (String.Compare(row[1].ToString(), "XmlSchemas") == 0)
                {
                    xmlSchemaFilter = SQLIdentifierFormatter.FormatModelIdentifier(row[2].ToString());
                    break;
                }
            }
            if (xmlSchemaFilter.Trim().Length > 0)
            {
                // Single quotes are doubled so that the value stays inside the SQL string literal.
                xmlSchemaFilter = " AND (" + filterCrt + " LIKE '" + xmlSchemaFilter.Replace("'", "''") + "%')";
            }
            return xmlSchemaFilter;
        }
        /// <summary>
        /// Turns the connection's whitespace-separated schema filter into OR'ed prefix matches. For
        /// "A B" and column C it returns "AND (C LIKE 'A%' OR C LIKE 'B%')". A null or blank filter
        /// gives "".
        /// </summary>
        string buildFilter(VSConnection vsConnection, string filterCrt)
        {
            if (vsConnection.ConnFilterInfo == null ||
                vsConnection.ConnFilterInfo.SchemaFilter == null)
            {
                return "";
            }
            if (vsConnection.ConnFilterInfo.SchemaFilter.Trim().Length == 0)
                return "";
            // Split() with no arguments splits on whitespace, and runs of spaces yield empty
            // tokens, which the loop skips.
            string[] values = vsConnection.ConnFilterInfo.SchemaFilter.Split();
            if (values == null)
                return "";
            string retString = "";
            string orString = "";
            retString = "AND (";
            orString = "";
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i].ToString().Length > 0)
                {
                    orString = orString + filterCrt + " LIKE '" + values[i].Replace("'", "''") + "%' OR ";
                }
            }
            if (retString.Trim().Length > 0)
            {
                // Removes the trailing " OR " (four characters) left by the last token. The blank
                // check above guarantees at least one token was added.
                orString = orString.Substring(0, orString.Length - 4);
                retString = retString + orString + ")";
            }
            return retString;

        }

        /// <summary>
        /// Fills cmbXSRName with the names of XML schema objects. On OS390 and AS400 the query
        /// reads the XSROBJECTS catalog views and narrows it only by the connection's name and
        /// schema filters, so the schemaname argument is not used there. Other platforms select
        /// objects with status 'C' and type 'S' in exactly that schema.
        /// </summary>
        void getSchemas(string schemaname)
        {
            // Double quotes around a delimited identifier become spaces and are trimmed away, so
            // "MY" becomes MY before it is placed in the query.
            schemaname = schemaname.Replace("\"", " ").Trim();
            DataTable dtXS = null;
            // The list is cleared before the connection check and the query, so a failed lookup
            // leaves the combo empty rather than showing names from the previous schema.
            cmbXSRName.Items.Clear();
            cmbXSRName.Text = "";
            if (vsConn == null)
            {
                MessageBox.Show("Connection is null");
                return;

            }
            // Tells the fill loop which result shape came back: the OS390 and AS400 queries return
            // a named XmlSchemaName column, while the other query returns the name in column 0.
            bool isOldFormat = false;
            try
            {
                String sql = "";
                if (vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "OS390")
                {
                    isOldFormat = true;
                    sql = "SELECT SYSIBM.XSROBJECTS.XSROBJECTID as SqlIdentifier ," +
                        "SYSIBM.XSROBJECTS.XSROBJECTNAME as XmlSchemaName, " +
                        "SYSIBM.XSROBJECTS.XSROBJECTSCHEMA as RelationalSchemaName," +
                        "SYSIBM.XSROBJECTS.STATUS as Status  ";
                    sql = sql + " FROM SYSIBM.XSROBJECTCOMPONENTS, SYSIBM.XSROBJECTHIERARCHIES, SYSIBM.XSROBJECTS ";
                    sql = sql + " WHERE SYSIBM.XSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND ";
                    sql = sql + " SYSIBM.XSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.XSROBJECTS.XSROBJECTID AND ";
                    sql = sql + " (SYSIBM.XSROBJECTHIERARCHIES.HTYPE = 'P')";
                    sql = sql + buildNameFiler(vsConn, "SYSIBM.XSROBJECTS.XSROBJECTNAME");
                    sql = sql + buildFilter(vsConn, "SYSIBM.XSROBJECTS.XSROBJECTSCHEMA");
                }
                else if (vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "AS400")
                {
                    isOldFormat = true;
                    sql = "SELECT QSYS2.XSROBJECTS.XSROBJECTID as SqlIdentifier ," +
                        "QSYS2.XSROBJECTS.XSROBJECTNAME as XmlSchemaName, " +
                        "QSYS2.XSROBJECTS.XSROBJECTSCHEMA as RelationalSchemaName," +
                        "QSYS2.XSROBJECTS.STATUS as Status  ";
                    sql = sql + " FROM QSYS2.XSROBJECTCOMPONENTS, QSYS2.XSROBJECTHIERARCHIES, QSYS2.XSROBJECTS ";
                    sql = sql + " WHERE QSYS2.XSROBJECTCOMPONENTS.XSRCOMPONENTID = QSYS2.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND ";
                    sql = sql + " QSYS2.XSROBJECTHIERARCHIES.XSROBJECTID = QSYS2.XSROBJECTS.XSROBJECTID AND ";
                    sql = sql + " (QSYS2.XSROBJECTHIERARCHIES.HTYPE = 'P')";
                    sql = sql + buildNameFiler(vsConn, "QSYS2.XSROBJECTS.XSROBJECTNAME");
                    sql = sql + buildFilter(vsConn, "QSYS2.XSROBJECTS.XSROBJECTSCHEMA");
                }
                else
                {
                    sql = "SELECT " +
                                 "  SYSIBM.SYSXSROBJECTS.XSROBJECTNAME xsrobjectname, SYSIBM.SYSXSROBJECTS.XSROBJECTID as XSRObjectId " +
                     "FROM  SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS " +
                      " WHERE   SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND " +
                                 "                       (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND " +
                                 "(SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S') and " +
                                 "SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA ='" + schemaname.Replace("'", "''") + "'";

                }
                VSCommand xsrCommand = vsConn.CreateCommand(sql, CommandType.Text);
                // Runs the query with the commit transaction option and returns the rows as a
                // DataTable.
                dtXS = xsrCommand.GetDataTable(VSTransactionOption.Commit);
            }
            catch (VSCommandException cmdEx)
            {
                MessageBox.Show(cmdEx.Message, CNLS.loadString("DATA_VIEW_ERROR"));
                return;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));
                return;
            }
            if (dtXS != null && dtXS.Rows.Count > 0)
            {
                for (int i = 0; i < dtXS.Rows.Count; i++)
                {
                    if (isOldFormat)
                    {
                        cmbXSRName.Items.Add(dtXS.Rows[i]["XmlSchemaName"]);
                    }
                    else
                    {
                        cmbXSRName.Items.Add(dtXS.Rows[i][0]);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the connection XML to the schema combo so it can load the schema list; picking a
        /// schema then triggers getSchemas.
        /// </summary>
        public void LoadSchemaDropDown(string connectionXML)
        {
            cmbXSRSchema.PopulateTheSchemaComboBox(connectionXML);
        }
	    #region Windows Form Designer generated code
	    /// <summary>
	    /// Required method for Designer support - do not modify
	    /// the contents of this method with the code editor.
	    /// </summary>
        private void InitializeComponent()
        {
            this.txtColName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbXSRSchema = new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox();
            this.btnFileSelect = new System.Windows.Forms.Button();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.optfromFile = new System.Windows.Forms.RadioButton();
            this.optFromColumn = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbXSRName = new System.Windows.Forms.ComboBox();
            this.optFromXSR = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.openXmlFile = new System.Windows.Forms.OpenFileDialog();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtColName
            // 
            this.txtColName.Location = new System.Drawing.Point(2, 25);
            this.txtColName.Name = "txtColName";
            this.txtColName.ReadOnly = true;
            this.txtColName.Size = new System.Drawing.Size(438, 20);
            this.txtColName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Column name:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbXSRSchema);
            this.groupBox1.Controls.Add(this.btnFileSelect);
            this.groupBox1.Controls.Add(this.txtFileName);
            this.groupBox1.Controls.Add(this.optfromFile);
            this.groupBox1.Controls.Add(this.optFromColumn);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cmbXSRName);
            this.groupBox1.Controls.Add(this.optFromXSR);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(5, 51);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(439, 237);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "XML Source:";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // cmbXSRSchema
            // 
            this.cmbXSRSchema.CurrentConnXML = null;
            this.cmbXSRSchema.CurrentValue = "";
            this.cmbXSRSchema.DB2SchemaName = "";
            this.cmbXSRSchema.Location = new System.Drawing.Point(196, 70);
            this.cmbXSRSchema.Name = "cmbXSRSchema";
            this.cmbXSRSchema.Size = new System.Drawing.Size(228, 26);
            this.cmbXSRSchema.TabIndex = 6;
            this.cmbXSRSchema.OnDB2SchemaChanged += new IBM.Data.Tools.db2vcmui.gui.DB2SchemaConnComboBox.DB2SchemaChangedDelegate(this.cmbXSRSchema_OnDB2SchemaChanged);
            // 
            // btnFileSelect
            // 
            this.btnFileSelect.Location = new System.Drawing.Point(398, 204);
            this.btnFileSelect.Name = "btnFileSelect";
            this.btnFileSelect.Size = new System.Drawing.Size(26, 20);
            this.btnFileSelect.TabIndex = 12;
            this.btnFileSelect.Text = "...";
            this.btnFileSelect.Click += new System.EventHandler(this.btnFileSelect_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(48, 204);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(343, 20);
            this.txtFileName.TabIndex = 11;
            // 
            // optfromFile
            // 
            this.optfromFile.AutoSize = true;
            this.optfromFile.Location = new System.Drawing.Point(30, 178);
            this.optfromFile.Name = "optfromFile";
            this.optfromFile.Size = new System.Drawing.Size(133, 17);
            this.optfromFile.TabIndex = 10;
            this.optfromFile.Text = "Use document from file";
            this.optfromFile.CheckedChanged += new System.EventHandler(this.optfromFile_CheckedChanged);
            // 
            // optFromColumn
            // 
            this.optFromColumn.AutoSize = true;
            this.optFromColumn.Checked = true;
            this.optFromColumn.Location = new System.Drawing.Point(30, 145);
            this.optFromColumn.Name = "optFromColumn";
            this.optFromColumn.Size = new System.Drawing.Size(174, 17);
            this.optFromColumn.TabIndex = 9;
            this.optFromColumn.TabStop = true;
            this.optFromColumn.Text = "Use document stored in column";
            this.optFromColumn.CheckedChanged += new System.EventHandler(this.optFromColumn_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(53, 107);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 13);
            this.label4.TabIndex = 7;
            this.label4.Tag = "";
            this.label4.Text = "XSR object name";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(53, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 13);
            this.label3.TabIndex = 5;
            this.label3.Tag = "";
            this.label3.Text = "XSR object schema";
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // cmbXSRName
            // 
            this.cmbXSRName.FormattingEnabled = true;
            this.cmbXSRName.Location = new System.Drawing.Point(196, 104);
            this.cmbXSRName.Name = "cmbXSRName";
            this.cmbXSRName.Size = new System.Drawing.Size(228, 21);
            this.cmbXSRName.TabIndex = 8;
            // 
            // optFromXSR
            // 
            this.optFromXSR.AutoSize = true;
            this.optFromXSR.Location = new System.Drawing.Point(30, 52);
            this.optFromXSR.Name = "optFromXSR";
            this.optFromXSR.Size = new System.Drawing.Size(158, 17);
            this.optFromXSR.TabIndex = 4;
            this.optFromXSR.Text = "Use registered XML schema";
            this.optFromXSR.CheckedChanged += new System.EventHandler(this.optFromXSR_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(219, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Select XML source for the index XML pattern";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(246, 297);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 22);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(144, 297);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(96, 22);
            this.btnOk.TabIndex = 13;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // openXmlFile
            // 
            this.openXmlFile.Filter = "XML files|*.xml|XML Schema file|*.xsd|All files|*.*";
            this.openXmlFile.InitialDirectory = "c:\\";
            this.openXmlFile.Title = "Open File";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(348, 297);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(96, 22);
            this.button1.TabIndex = 15;
            this.button1.Text = "Help";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // OpenSourceForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(447, 331);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtColName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "OpenSourceForm";
            this.Text = "Select XML source for your index XML pattern";
            this.Load += new System.EventHandler(this.OpenSourceForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	    #endregion

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Records only the checked option. For the registered-schema option the schema comes from
        /// the Tag with quotes stripped, and the name is the combo's text, which the user may have
        /// typed.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (optFromXSR.Checked)
            {
                UserSelection.selectedFromXSR = true;
                UserSelection.userXmlSchemaSchema = cmbXSRSchema.Tag.ToString().Replace("\"", " ").Trim();
                UserSelection.userXmlSchemaName = cmbXSRName.Text;
            }
            if (optFromColumn.Checked)
            {
                UserSelection.selectedDocumentFromColumn = true;
            }
            if (optfromFile.Checked)
            {
                if (txtFileName.Text.Trim().Length == 0)
                {
                    // An empty path opens the file picker first. If the picker is cancelled,
                    // fileName is stored as the still-empty text.
                    btnFileSelect_Click(this, new EventArgs());
                }
                UserSelection.fileName = txtFileName.Text;
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // isNoAction is the only field Cancel sets, so the caller checks it to tell a cancel
            // from a selection.
            UserSelection.isNoAction = true;
            this.Close();
        }

        private void btnFileSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // Reuses the folder of the path already entered as the picker's starting folder.
                // An unusable path throws here and ends up in the catch below.
                if (txtFileName.Text.Trim().Length > 0)
                {
                    // The folder of the previous path is reused as the starting location of the picker.
                    openXmlFile.InitialDirectory = System.IO.Path.GetDirectoryName(txtFileName.Text.Trim());
                }
                // Ampersands are removed because the localized string may contain menu accelerator
                // marks, which a dialog title would show literally.
                openXmlFile.Title = CNLS.loadString("OPEN_XML_FILE").Replace("&", "");
                DialogResult dialogResult = openXmlFile.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    // FilterIndex is 1-based. With the "All files" filter (index 3) both
                    // document-type flags keep their earlier values.
                    if (openXmlFile.FilterIndex == 1)
                    {
                        UserSelection.isDocumentXML = true;
                        UserSelection.isDocumentXMLSchema = false;

                    }
                    if (openXmlFile.FilterIndex == 2)
                    {
                        UserSelection.isDocumentXML = false;
                        UserSelection.isDocumentXMLSchema = true;
                    }
                    txtFileName.Text = openXmlFile.FileName;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading Xml File\n" + ex.Message);
            }
        }

        /// <summary>
        /// CheckedChanged fires for a button being cleared as well as one being checked. Because
        /// these handlers never test Checked, each one applies its own control state whenever it
        /// runs.
        /// </summary>
        private void optfromFile_CheckedChanged(object sender, EventArgs e)
        {
            cmbXSRName.Enabled = false;
            cmbXSRSchema.Enabled = false;
            txtFileName.Enabled = true;
            txtFileName.ReadOnly = false;
            btnFileSelect.Enabled = true;
        }

        private void optFromXSR_CheckedChanged(object sender, EventArgs e)
        {
            cmbXSRName.Enabled = true;
            cmbXSRSchema.Enabled = true;
            txtFileName.Enabled = false;
            txtFileName.ReadOnly = true;
            btnFileSelect.Enabled = false;
        }

        private void optFromColumn_CheckedChanged(object sender, EventArgs e)
        {
            cmbXSRName.Enabled = false;
            cmbXSRSchema.Enabled = false;
            txtFileName.Enabled = false;
            txtFileName.ReadOnly = true;
            btnFileSelect.Enabled = false;
        }

        private void cmbXSRSchema_OnDB2SchemaChanged(object sender, string schemaName)
        {
            // The name is saved in the Tag first, because btnOk_Click reads the schema from the
            // Tag.
            cmbXSRSchema.Tag = schemaName;
            getSchemas(schemaName);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Opens the product help topic registered under this keyword.
            VSServiceProvider.HelpDisplayHelpFromKeyword("vs.ibmdb.selectxmlsource");  
        }

        private void OpenSourceForm_Load(object sender, EventArgs e)
        {
            // On OS390 the schema list is replaced by the single entry SYSXSR. The names are
            // loaded at once with an empty schema argument, since the OS390 query does not use it.
            if (vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "OS390")
            {
            cmbXSRSchema.SchemaBoxComboBox.Items.Clear();
            cmbXSRSchema.SchemaBoxComboBox.Items.Add("SYSXSR");
            cmbXSRSchema.SchemaBoxComboBox.SelectedIndex = 0;
            getSchemas("");
            }
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

	}

}
