/*
 * Hosts the form for registering an XML schema with the DB2 XML schema repository. A header widget
 * holds the primary schema file, identifier, schema, namespace, comment and decomposition flag,
 * and a grid lists the included documents. RegisterXSR runs SYSPROC.XSR_REGISTER, then one
 * SYSPROC.XSR_ADDSCHEMADOC call per grid row, then SYSPROC.XSR_COMPLETE, all inside the
 * transaction held in trans. It then issues an optional COMMENT ON statement, locks the identity
 * fields and switches the parent designer to ALTER mode. The view can also embed a Visual Studio
 * XML Schema editor window, and it reloads that window's saved file each time the designer is
 * activated.
 */
using System;
using System.Collections;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using System.IO;
using C1.Win.C1FlexGrid;
using System.Xml;
using CNLS = IBM.Data.Tools.Utilities.Common.CNLS;
using System.Reflection;  
using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using System.Data;
using EnvDTE;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IBM.Data.Tools.GUI.Designers.XMLSchema
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    public class XSRMainView : IBM.Data.Tools.GUI.Designers.IBMVSDesignerView
    {
        #region Events
        public delegate void ButtonClickedEventHandler(object sender, EventArgs e);
        #endregion
        #region Member Variables
        /// <summary>
        /// Header section holding the file, identifier, schema, namespace, comment and decompose
        /// controls. RegisterXSR, FromObject and the key handling all read and write its inner
        /// controls directly.
        /// </summary>
        public XSRObjectNameWidget viewObjectHeaderName1;
        /// <summary>
        /// Connection that RegisterXSR uses when the view has no ParentDesigner. Otherwise the
        /// connection comes from ParentDesigner.UserData[1].
        /// </summary>
        public VSConnection UsevsConnection;
        private GridControlWidget gridControlWidget1;
        /// <summary>
        /// Development environment object that AddNodeToTree uses to refresh Server Explorer when
        /// there is no parent designer. viewObjectHeaderName1_XSDDocumentSelected assigns it from
        /// UserData[2].
        /// </summary>
        public _DTE applicationObject;
        /// <summary>
        /// Data view hierarchy that gets the new object node when there is no parent designer. With
        /// a parent, the parent's own hierarchy is used instead.
        /// </summary>
        public Microsoft.VisualStudio.Data.DataViewHierarchyAccessor DataViewHierarchy;
        /// <summary>
        /// Transaction begun by RegisterXSR and kept in a field so that registerDependentDocs
        /// enlists in it too. XSR_REGISTER, every XSR_ADDSCHEMADOC call and XSR_COMPLETE therefore
        /// commit or roll back together.
        /// </summary>
        private DB2Transaction trans;
        /// <summary>
        /// Embedded schema editor window. It is either created by
        /// viewObjectHeaderName1_XSDDocumentSelected or handed in through UserData[3] in
        /// PostInitialize.
        /// </summary>
        private Window xsrwindow;
        /// <summary>
        /// True when xsrwindow was handed in by the caller rather than created here. The close
        /// handler then leaves that window open.
        /// </summary>
        private bool bopenFromOutside = false;
        public IBMVSCodeGenerator.CodeGeneratorMode originalMode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
        /// <summary>
        /// Comment text recorded after a successful registration or after loading an existing
        /// object in FromObject.
        /// </summary>
        public string Comment = "";
        /// <summary>
        /// Connection description XML, built in PostInitialize from the DataConn that is the parent
        /// of the designer's input object.
        /// </summary>
        private string connXML = "";
        #endregion

        /// <summary>
        /// Win32 SetParent, used to re-parent the newly created schema editor window into this
        /// control.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetParent")]
        public static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        #region Constructor
        /// <summary>
        /// Overrides some designer defaults after InitializeComponent: the grid allows new rows
        /// here even though InitializeComponent sets AllowAddNew to false, and it starts collapsed.
        /// It stays read-only until a schema file is selected. The grid's cell button opens a file
        /// picker for an included document.
        /// </summary>
        public XSRMainView():base()
        {
            this.InitializeComponent();           
            this.gridControlWidget1.AllowAddNew = true;
            this.gridControlWidget1.Grid.AllowDelete = true;
            this.viewObjectHeaderName1.ExpandInitially = true;
            this.gridControlWidget1.ExpandInitially = false;
            
            this.gridControlWidget1.ReadOnly = true;
            this.gridControlWidget1.Grid.EnterCell += new EventHandler(this.OnGridEnterCell);
            this.gridControlWidget1.Grid.CellButtonClick += new RowColEventHandler(cellButtonClick);
        }

        /// <summary>
        /// Keys.ToString renders a combined value such as F plus Alt as "F, Alt", so the text
        /// before the first comma is the base key; for example "F, ALT" yields "F". A value with no
        /// comma, such as a single key, returns null.
        /// </summary>
        private string getKey(System.Windows.Forms.Keys keyData)
        {
            string key = keyData.ToString().Trim().ToUpperInvariant();
            int istart = key.IndexOf(",");
            if (istart == -1)
                return null;
            else
            {
                key = key.Substring(0, istart);
                return key;
            }
        }
        /// <summary>
        /// Mnemonic handling for Alt combinations. It builds "&amp;" plus the base key (for example
        /// "&amp;N") and searches each header label's caption for that text, moving focus to the
        /// matching field. More than one label can match, and the last matching focus call wins.
        /// The key is always passed on to the base class afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {                    
            string keytext = keyData.ToString().ToUpperInvariant();
            if (keytext.IndexOf("ALT") >= 0)
            {
                string key = getKey(keyData);    
                key = "&" + key;
                System.Diagnostics.Trace.WriteLine(key);
                // A match on the object name label also opens the file selection, as if its button
                // had been clicked, before focusing the selector.
                if (this.viewObjectHeaderName1.lblObjectName.Text.ToUpperInvariant().IndexOf(key.ToUpperInvariant()) >= 0)
                {                    
                    this.viewObjectHeaderName1.fileSelectionWidget1.btnFileSelection_Click(this, new EventArgs());
                    this.viewObjectHeaderName1.fileSelectionWidget1.ObjectSelection.Focus();
                }
                if (this.viewObjectHeaderName1.tblObjectID.Text.ToUpperInvariant().IndexOf(key.ToUpperInvariant()) >= 0)
                    this.viewObjectHeaderName1.txtObjectID.Focus();
                if (this.viewObjectHeaderName1.lblObjectSchema.Text.ToUpperInvariant().IndexOf(key.ToUpperInvariant()) >= 0)
                    viewObjectHeaderName1.txtObjectSchema.Focus();
                if (this.viewObjectHeaderName1.lblObjectComment.Text.ToUpperInvariant().IndexOf(key.ToUpperInvariant()) >= 0)
                    this.viewObjectHeaderName1.txtObjectComment.Focus();
                if (this.viewObjectHeaderName1.lblNameSpace.Text.ToUpperInvariant().IndexOf(key.ToUpperInvariant()) >= 0)
                    this.viewObjectHeaderName1.txtNameSpace.Focus();      
                if (this.viewObjectHeaderName1.lblDecompose.Text.ToUpperInvariant().IndexOf(key.ToUpperInvariant()) >= 0)
                    this.viewObjectHeaderName1.decomposeControl.Focus();      
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #region Event Handlers
        /// <summary>
        /// Cell button handler for the included-documents grid. It lets the user pick a file and
        /// stores the chosen path in grid column 2 of the current row and in that row's user data.
        /// Cancelling the dialog leaves the row unchanged, and errors are swallowed.
        /// </summary>
        private void cellButtonClick(object sender, RowColEventArgs e)
        {
            try
            {
                OpenFileDialog openFileDlg = new OpenFileDialog();
                openFileDlg.FileName = "";
                openFileDlg.Filter = "XML Schema file|*.xsd|All files|*.*";
                DialogResult eResult = openFileDlg.ShowDialog();
                if (eResult.Equals(DialogResult.Cancel))
                {
                    return;
                }
                bool bPathExists = openFileDlg.CheckPathExists;
                if (!bPathExists)
                {
                    return;
                }

                if (openFileDlg.FileName.Trim().Length > 0)
                {
                    
                    this.gridControlWidget1.SetValue(2, this.gridControlWidget1.Row, openFileDlg.FileName);
                    this.gridControlWidget1.UserData(this.gridControlWidget1.Row, openFileDlg.FileName);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Empty virtual hook, attached to the grid's EnterCell event in the constructor, for
        /// derived views to override.
        /// </summary>
        public virtual void OnGridEnterCell(object sender, EventArgs e)
        {
        }
        #endregion
        #endregion

        #region InitializeComponent

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XSRMainView));
            this.viewObjectHeaderName1 = new IBM.Data.Tools.Widgets.XSRObjectNameWidget();
            this.gridControlWidget1 = new IBM.Data.Tools.Widgets.GridControlWidget();
            this.SuspendLayout();
            // 
            // viewObjectHeaderName1
            // 
            this.viewObjectHeaderName1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.viewObjectHeaderName1.AutoScroll = true;
            this.viewObjectHeaderName1.AutoSize = true;
            this.viewObjectHeaderName1.CodeGenerator = null;
            this.viewObjectHeaderName1.CollapseExpandButton = null;
            this.viewObjectHeaderName1.DataConnectionXML = null;
            this.viewObjectHeaderName1.ExpandInitially = true;
            this.viewObjectHeaderName1.IncludeConnectionXML = true;
            this.viewObjectHeaderName1.Location = new System.Drawing.Point(3, 3);
            this.viewObjectHeaderName1.MasterModelDOM = null;
            this.viewObjectHeaderName1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.viewObjectHeaderName1.ModelDOMXpath = null;
            this.viewObjectHeaderName1.Name = "viewObjectHeaderName1";
            this.viewObjectHeaderName1.ObjectComment = "";
            this.viewObjectHeaderName1.ObjectComment_Label = "";
            this.viewObjectHeaderName1.ObjectName = "";
            this.viewObjectHeaderName1.ObjectName_Label = "";
            this.viewObjectHeaderName1.ObjectSchema = "";
            this.viewObjectHeaderName1.ObjectSchema_Label = "";
            this.viewObjectHeaderName1.ObjectTableSpace = "";
            this.viewObjectHeaderName1.ObjectTableSpace_Label = "";
            this.viewObjectHeaderName1.OriginalMasterModelDOM = null;
            this.viewObjectHeaderName1.Sectionlize = true;
            this.viewObjectHeaderName1.Size = new System.Drawing.Size(377, 173);
            this.viewObjectHeaderName1.TabIndex = 0;
            this.viewObjectHeaderName1.UIManager = null;
            this.viewObjectHeaderName1.Value = null;
            this.viewObjectHeaderName1.XMLManagerRootTagName = "OBJECT_NAME_WIDGET";
            this.viewObjectHeaderName1.XSRFileSelected += new IBM.Data.Tools.Widgets.XSRObjectNameWidget.XSRFileSelectedEventHandler(this.viewObjectHeaderName1_XSRFileSelected);
            this.viewObjectHeaderName1.XSDDocumentSelected += new IBM.Data.Tools.Widgets.XSRObjectNameWidget.XSDDocumentSelectedEventHandler(this.viewObjectHeaderName1_XSDDocumentSelected);
            // 
            // gridControlWidget1
            // 
            this.gridControlWidget1.AccessibleDescription = "Data Grid";
            this.gridControlWidget1.AccessibleName = "Data Grid";
            this.gridControlWidget1.AllowAddNew = false;
            this.gridControlWidget1.AllowSorting = true;
            this.gridControlWidget1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gridControlWidget1.CodeGenerator = null;
            this.gridControlWidget1.Col = -1;
            this.gridControlWidget1.CollapseExpandButton = null;
            this.gridControlWidget1.ColumnHeader = true;
            this.gridControlWidget1.CurrentValue = "";
            this.gridControlWidget1.DataConnectionXML = null;
            this.gridControlWidget1.ExpandInitially = true;
            this.gridControlWidget1.GridCaption = null;
            this.gridControlWidget1.GridContextMenu = null;
            this.gridControlWidget1.GridLine = true;
            this.gridControlWidget1.IncludeConnectionXML = true;
            this.gridControlWidget1.Location = new System.Drawing.Point(3, 174);
            this.gridControlWidget1.MasterModelDOM = null;
            this.gridControlWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.gridControlWidget1.ModelDOMXpath = null;
            this.gridControlWidget1.Name = "gridControlWidget1";
            this.gridControlWidget1.OriginalMasterModelDOM = null;
            this.gridControlWidget1.ReadOnly = true;
            this.gridControlWidget1.RecordIndicator = true;
            this.gridControlWidget1.Row = -1;
            this.gridControlWidget1.Rows = 1;
            this.gridControlWidget1.Sectionlize = true;
            this.gridControlWidget1.Size = new System.Drawing.Size(374, 450);
            this.gridControlWidget1.TabIndex = 1;
            this.gridControlWidget1.UIManager = null;
            this.gridControlWidget1.Value = null;
            this.gridControlWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // XSRMainView
            // 
            this.Controls.Add(this.viewObjectHeaderName1);
            this.Controls.Add(this.gridControlWidget1);

            this.Name = "XSRMainView";
            this.Size = new System.Drawing.Size(380, 352);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region IBMVSDesignerView Abstract Members
        /// <summary>
        /// Names the grid for accessibility from the localized result-data section string and
        /// restores the tab order, header first and grid second.
        /// </summary>
        public override void Accesselize()
        {
            this.gridControlWidget1.Accesselize();
            this.gridControlWidget1.Grid.AccessibleName = CNLS.loadString("OBJNAME_WGT_VIEW_SECTION_RESULTDATA");
            this.gridControlWidget1.Grid.AccessibleDescription = CNLS.loadString("OBJNAME_WGT_VIEW_SECTION_RESULTDATA");
            
            this.viewObjectHeaderName1.TabIndex = 0;
            this.gridControlWidget1.TabIndex = 1;
        }
        #endregion

        #region Override base class override methods
        protected override void InitializeTheMasterDomModel(string xPath)
        {
            IBMVSDesigner ParentDesigner = base.ParentDesigner;
        }

        /// <summary>
        /// Expects UserData[1] to be a VSConnection. The header title, connection XML and grid
        /// title are set after both widgets are initialized.
        /// </summary>
        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
            IBMVSDesigner ParentDesigner = base.ParentDesigner;
            object[] userData = ParentDesigner.UserData;

            this.viewObjectHeaderName1.Initialize(this, null);
            this.gridControlWidget1.Initialize(this, null);

            this.viewObjectHeaderName1.TitleCaption = CNLS.loadString("XSRINFO");
            this.viewObjectHeaderName1.DataConnectionXML = this.DataConnectionXML;
            viewObjectHeaderName1.InitConnectionXml(this.DataConnectionXML);
            this.gridControlWidget1.TitleCaption = CNLS.loadString("XSRDEP");

            VSConnection test = userData[1] as VSConnection;
            gridControlWidget1.Grid.ShowCursor = true;

            // On an OS390 platform the schema box is disabled. RegisterXSR then sends a null
            // schema to XSR_COMPLETE because the box is not enabled.
            if (test.DataConn.DbPlatformName.ToUpperInvariant() == "OS390")
            {
                this.viewObjectHeaderName1.ObjectSchemaControl.Enabled = false;
            }

            // The activate handler re-checks the embedded editor window, deactivation is always
            // allowed, and close only shuts a window this view created.
            this.OnActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(SQLView_OnActivateHandler);
            this.OnDeActivateHandler += new IBMVSDesignerCore.ActivateDesignerEventHandler(SQLView_OnDeActivateHandler);
            this.OnCloseHandler += new IBMVSDesignerCore.CloseDesignerEventHandler(SQLView_OnCloseHandler);
            this.ToolbarActivateImage = DB2DesignerGraphics.GetXSRImage();
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// Adds each included document to the object just registered. One command with five
        /// positional parameters is reused for every row of the grid's data table: schema (null
        /// when the schema box is blank), object identifier, data column 0 (null when blank), the
        /// bytes of the file named in data column 1, and a null fifth argument. It must run after
        /// XSR_REGISTER and after RegisterXSR has written any generated identifier back into
        /// txtObjectID. Any exception propagates to RegisterXSR, which rolls back the whole
        /// registration.
        /// </summary>
        internal void registerDependentDocs(VSConnection vsConn)
        {
            DB2Command cmd = new DB2Command();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "SYSPROC.XSR_ADDSCHEMADOC";
            cmd.Connection = vsConn.DbConnectionInst as DB2Connection;

            DB2Parameter param1 = new DB2Parameter();
            param1.DB2Type = DB2Type.VarChar;
            param1.Direction = ParameterDirection.Input;

            DB2Parameter param2 = new DB2Parameter();
            param2.DB2Type = DB2Type.VarChar;
            param2.Direction = ParameterDirection.Input;

            DB2Parameter param3 = new DB2Parameter();
            param3.DB2Type = DB2Type.VarChar;
            param3.Direction = ParameterDirection.Input;

            DB2Parameter param4 = new DB2Parameter();
            param4.DB2Type = DB2Type.Blob;
            param4.Direction = ParameterDirection.Input;

            DB2Parameter param5 = new DB2Parameter();
            param5.DB2Type = DB2Type.Blob;
            param5.Direction = ParameterDirection.Input;


            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            cmd.Parameters.Add(param4);
            cmd.Parameters.Add(param5);

            // With an empty table the loop does nothing and only the primary document is
            // registered.
            for (int i = 0; i < gridControlWidget1.DataSource.Rows.Count; i++)
            {
                string sref = "";
                sref = this.gridControlWidget1.DataSource.Rows[i][1].ToString();
                if (viewObjectHeaderName1.ObjectSchemaControl.Text.Trim().Length == 0)
                {
                    param1.Value = null;
                }
                else
                {
                    param1.Value = viewObjectHeaderName1.ObjectSchemaControl.Text;
                }
                param2.Value = this.viewObjectHeaderName1.txtObjectID.Text;
                if (gridControlWidget1.DataSource.Rows[i][0].ToString().Trim().Length == 0)
                {
                    param3.Value = null;
                }
                else
                {
                    param3.Value = gridControlWidget1.DataSource.Rows[i][0].ToString();
                }
                byte[] bytearray = getByeArrayFromFile(sref);
                if (bytearray == null)
                {
                    return;
                }
                param4.Value = bytearray; 
                param5.Value = null;

                // Enlists in the transaction opened by RegisterXSR so the added documents commit
                // together with the registration.
                if (null != this.trans)
                {
                    cmd.Transaction = trans;
                }
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Registers the primary schema and returns true on success. It returns false when no file
        /// is chosen, when a repository call fails (the transaction is rolled back), or when the
        /// comment statement fails. In ALTER mode the registration block is skipped and only the
        /// comment is applied. On success the identity fields are locked and the designer switches
        /// to ALTER mode, so saving again only updates the comment.
        /// </summary>
        internal bool RegisterXSR()
        {
            string Printme = "";
            if (this.viewObjectHeaderName1.ObjectNameControl.Text.Trim().Length == 0)
            {
                return false;
            }
            DB2Command cmd = null;
            VSConnection currentVsConn = null;
            bool bAlreadyRegistered = false;
            // With a parent designer, the connection comes from UserData[1] and ALTER mode means
            // the object already exists. Without one, UsevsConnection is used and registration
            // always runs.
            if (ParentDesigner != null)
            {
                object[] userData = ParentDesigner.UserData;
                currentVsConn = userData[1] as VSConnection;
                if (ParentDesigner.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                {
                    bAlreadyRegistered = true;
                }

            }
            else
            {
                currentVsConn = this.UsevsConnection;
            }

            if (!bAlreadyRegistered)
            {
            try
            {
                // Opens the connection only when it is closed. Any error is ignored here and left
                // to the transaction and calls below.
                if (currentVsConn.DbConnectionInst.State == System.Data.ConnectionState.Closed)
                {
                    currentVsConn.DbConnectionInst.Open();
                }
            }
            catch
            {
            }
         
            
            try
            {
                this.trans = (currentVsConn.DbConnectionInst as DB2Connection).BeginTransaction();
                cmd = new DB2Command();
                   cmd.CommandType = CommandType.StoredProcedure;
                   cmd.CommandText = "SYSPROC.XSR_REGISTER";
                   cmd.Connection = currentVsConn.DbConnectionInst as DB2Connection; ;

                   // Schema and name are input-output parameters, so when null is passed the
                   // procedure can return the values it chose, which are read back after
                   // execution.
                   DB2Parameter param1 = new DB2Parameter();
                   param1.DB2Type = DB2Type.VarChar;
                   param1.Direction = ParameterDirection.InputOutput;

                   DB2Parameter param2 = new DB2Parameter();
                   param2.DB2Type = DB2Type.VarChar;
                   param2.Direction = ParameterDirection.InputOutput;

                   DB2Parameter param3 = new DB2Parameter();
                   param3.DB2Type = DB2Type.VarChar;
                   param3.Direction = ParameterDirection.Input;

                   DB2Parameter param4 = new DB2Parameter();
                   param4.DB2Type = DB2Type.Blob;
                   param4.Direction = ParameterDirection.Input;

                   DB2Parameter param5 = new DB2Parameter();
                   param5.DB2Type = DB2Type.Blob;
                   param5.Direction = ParameterDirection.Input;




                    // Blank header fields are sent as null rather than empty strings. For example,
                    // an empty identifier box sends null for the name.
                    if (viewObjectHeaderName1.ObjectSchemaControl.Text.Trim().Length == 0)
                    {
                        param1.Value = null;
                    }
                    else
                    {
                        param1.Value = viewObjectHeaderName1.ObjectSchemaControl.Text;
                    }
                    if (viewObjectHeaderName1.txtObjectID.Text.Trim().Length == 0)
                    {
                        param2.Value = null;
                    }
                    else
                    {
                        param2.Value = viewObjectHeaderName1.txtObjectID.Text;
                    }
                    if (viewObjectHeaderName1.txtNameSpace.Text.Trim().Length == 0)
                    {
                        param3.Value = null;
                    }
                    else
                    {
                        param3.Value = viewObjectHeaderName1.txtNameSpace.Text;
                    }

                    // The whole primary schema file is sent as the fourth, blob parameter. A
                    // missing or unreadable file throws and is reported by the catch below.
                    byte[] bytearray = getByeArrayFromFile(viewObjectHeaderName1.ObjectNameControl.Text);
                    if (bytearray == null)
                    {
                        return false;
                    }
                    param4.Value = bytearray;                    
                    param5.Value = null;

                    cmd.Parameters.Add(param1);
                    cmd.Parameters.Add(param2);
                    cmd.Parameters.Add(param3);
                    cmd.Parameters.Add(param4);
                    cmd.Parameters.Add(param5);
                    if (null != this.trans)
                    {
                        cmd.Transaction = trans;
                    }
                    cmd.ExecuteNonQuery();

                    // param1 is reused here only as a holder for the schema passed to
                    // XSR_COMPLETE. An empty schema box falls back to the connection's current
                    // schema when DataConn is set.
                    if ((currentVsConn.DataConn != null) && viewObjectHeaderName1.ObjectSchemaControl.Text.Length == 0)
                    {
                       param1.Value = currentVsConn.CurrentSchema;
                    }
                    else
                    {
                        param1.Value = viewObjectHeaderName1.ObjectSchemaControl.Text;
                    }
                    // When the user left the identifier blank, the name generated by XSR_REGISTER
                    // is copied into the text box. Dependent documents, XSR_COMPLETE, the comment
                    // and the output message then all use that same name.
                    if (viewObjectHeaderName1.txtObjectID.Text.Trim().Length == 0 && cmd.Parameters[1].Value != null && cmd.Parameters[1].Value != System.DBNull.Value)
                    {
                        viewObjectHeaderName1.txtObjectID.Text = cmd.Parameters[1].Value.ToString();
                    }
                    param2.Value = this.viewObjectHeaderName1.txtObjectID.Text;


                    cmd = null;
                    // Dependent documents are added between register and complete, on the same
                    // transaction.
                    registerDependentDocs(currentVsConn);
                    cmd = new DB2Command();
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = currentVsConn.DbConnectionInst as DB2Connection; ;
                    
                    // The decompose flag becomes 1 only when the control text is "TRUE" in any
                    // letter case. For example, "True" gives 1, while "false" or an empty box
                    // gives 0.
                    int decompose = 0;
                    if (viewObjectHeaderName1.decomposeControl.Text.ToUpperInvariant() == "TRUE")
                        decompose = 1;

                    cmd.CommandText = "CALL SYSPROC.XSR_COMPLETE(?,?,?,?)";
                    DB2Parameter param = cmd.Parameters.Add("RSCHEMA", DB2Type.VarChar); 
                    DB2Parameter param22 = cmd.Parameters.Add("NAME", DB2Type.VarChar, 128);
                    // A disabled schema box, as on OS390, sends a database null for the schema
                    // instead of the resolved schema.
                    if (!viewObjectHeaderName1.ObjectSchemaControl.Enabled) //if schema not enabled then use null to have xsrcomplete update all objects.
                    {
                        param.Value = System.DBNull.Value;
                    }
                    else
                    {
                        param.Value = param1.Value;
                    }
                    param22.Value = param2.Value;
                    // No schema properties are supplied, so the third argument is a database null.
                    DB2Parameter param3s = cmd.Parameters.Add("SCHEMAPROPERTIES", DB2Type.Blob);
                    param3s.Value = System.DBNull.Value;

                    DB2Parameter param44 = cmd.Parameters.Add("USEDFORDECOMPOSITION", DB2Type.Integer);
                    param44.Value = decompose;

                    if (null != this.trans)
                    {
                        cmd.Transaction = trans;
                    }
                    cmd.ExecuteNonQuery();
                    // Printme becomes "SCHEMA.ID", or just the identifier when no schema is typed.
                    // It is used only in messages. A failure before this point reports with an
                    // empty name.
                    if (viewObjectHeaderName1.ObjectSchemaControl.Text.Trim().Length > 0)
                    {
                        Printme = viewObjectHeaderName1.ObjectSchemaControl.Text.Trim() + "." + viewObjectHeaderName1.txtObjectID.Text.Trim();
                    }
                    else
                    {
                        Printme = viewObjectHeaderName1.txtObjectID.Text.Trim();
                    }
                    IBMVSDesigner.WriteOutput("Contoso DB XML Schema Repository:\n\rsuccesfully registered XML schema repository object " + Printme);

                    // Commits only after register, every document add and complete have all
                    // succeeded.
                    if (null != this.trans)
                    {
                        trans.Commit();
                    }
                }            
                catch (Exception exc)
                {

                    MessageBox.Show(exc.Message + "\r\nError registering XML schema repository object " + Printme, "Contoso DB XML Schema Repository");
                    IBMVSDesigner.WriteOutput(exc.Message +"\n\rError registering XML schema repository object " + Printme);
                    try
                    {
                        if (null != this.trans)
                        {
                            trans.Rollback();
                        }
                    }
                    catch (Exception exc2)
                    {
                        MessageBox.Show(exc2.Message, "Contoso DB XML Schema Repository");
                        IBMVSDesigner.WriteOutput(exc2.Message);
                    }
                    return false;
                }
            }
            // The comment step runs for both a new registration and ALTER mode, and only when a
            // comment is present. It runs outside the committed transaction, so a failure here
            // returns false even though the object stays registered.
            try
            {


                if (viewObjectHeaderName1.ObjectComment.Trim().Length > 0)
                {
                    cmd = new DB2Command();
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = currentVsConn.DbConnectionInst as DB2Connection; ;

                    string buff = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(viewObjectHeaderName1.ObjectSchemaControl.Text, viewObjectHeaderName1.txtObjectID.Text, null);
                        
                    string test = "COMMENT ON XSROBJECT ";
                    test += buff;
                    // The comment text passes through FormatUserComment before being placed
                    // between the single quotes of the SQL literal. The full statement is echoed
                    // to the output pane.
                    test += " IS '" + SQLIdentifierFormatter.FormatUserComment(viewObjectHeaderName1.ObjectCommentControl.Text) + "'";
                    cmd.CommandText = test;
                    IBMVSDesigner.WriteOutput(test);
                    cmd.ExecuteNonQuery();
                }
            }

            catch (Exception exc)
            {
                MessageBox.Show(exc.Message + "\r\nError adding comment to XML schema repository Object " + Printme, "Contoso DB XML Schema Repository");
            IBMVSDesigner.WriteOutput(exc.Message + "\n\rError adding comment to XML schema repository object " + Printme);
                return false;
            }
            // Locks every field that identifies the object once it exists; only the comment stays
            // editable and receives focus.
            viewObjectHeaderName1.txtObjectID.Enabled = false;
            viewObjectHeaderName1.ObjectSchemaControl.Enabled = false;
            viewObjectHeaderName1.txtNameSpace.Enabled = false;
            viewObjectHeaderName1.fileSelectionWidget1.ObjectSelection.Enabled = false;
            gridControlWidget1.Enabled = false;
            viewObjectHeaderName1.decomposeControl.Enabled = false;
            this.Comment = viewObjectHeaderName1.ObjectCommentControl.Text;
            if (ParentDesigner != null)
            {
                ParentDesigner.Mode = IBMVSCodeGenerator.CodeGeneratorMode.ALTER;   
            }
            AddNodeToTree();
            viewObjectHeaderName1.ObjectCommentControl.Focus();
            return true;
            
        }
        #region comment function
        /// <summary>
        /// Adds the new object to the data view hierarchy and refreshes Server Explorer. Without a
        /// parent designer it uses this view's own DataViewHierarchy and applicationObject; with
        /// one it uses the parent's hierarchy and environment object. Refresh errors are ignored,
        /// and every path returns 0.
        /// </summary>
        public int AddNodeToTree()
        {
            if (this.ParentDesigner == null)
            {
                if (DataViewHierarchy != null)
                {
                    DataViewHierarchy.CreateObjectNode();
                }
                try
                {

                    try
                    {

                        applicationObject.ExecuteCommand("View.ServerExplorer", "");
                        applicationObject.ExecuteCommand("OtherContextMenus.DatabaseConnection.Refresh", "");
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
                return 0;
            }

            // With a parent designer that has no data view hierarchy, nothing is added or
            // refreshed.
            if (ParentDesigner.DataViewHierarchy != null)
            {
                ParentDesigner.DataViewHierarchy.CreateObjectNode();
                try
                {

                    try
                    {

                        _DTE test = ParentDesigner.GetTheDTEObject();
                        test.ExecuteCommand("View.ServerExplorer", "");
                        test.ExecuteCommand("OtherContextMenus.DatabaseConnection.Refresh", "");
                    }
                    catch
                    {
                    }
                }
                catch
                {
                    return 0;
                }
            }
          return 0;
        }



        
        #endregion
        /// <summary>
        /// Reads the whole file into one array sized to the file length, using a single Read call.
        /// A missing or unreadable file throws to the caller instead of returning null.
        /// </summary>
        private byte[] getByeArrayFromFile(string FileName)
        {
            byte[] ba = null;
            System.IO.FileStream fileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            ba = new byte[fileStream.Length];
            fileStream.Read(ba, 0, ba.Length);
            fileStream.Close();
            return ba;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gives callers access to the header widget and its inner controls.
        /// </summary>
        public XSRObjectNameWidget ObjectHeader
        {
            get
            {
                return this.viewObjectHeaderName1;
            }
        }
        private void ibmvssqlEditor1_Load(object sender, EventArgs e)
        {

        }

        #endregion

        #region IBMVSDesignerView Overrides

        /// <summary>
        /// Post initialize method
        /// </summary>
        protected override void PostInitialize()
        {
            // Sets the help keyword, builds connXML when the parent is an XSRDesigner, and fills
            // the schema box from the connection's schema list. The view expects a ParentDesigner,
            // since UserData is read from it unconditionally.
            this.F1HelpKeyword = "vs.ibmdb.dsgnr.xmlschemareg";
            XSRDesigner designerHost = this.ParentDesigner as XSRDesigner;
            if (designerHost != null)
            {
                DataConn dataConn = (DataConn)designerHost.InputObject.Parent;
                if (dataConn != null)
                {
                    XmlDocument docXML = XmlObjectUtil.CreateXmlDocument(dataConn);
                    if (docXML != null)
                    {
                        this.connXML = docXML.InnerXml;
                    }
                }
            }
            object[] data = ParentDesigner.UserData;
            VSConnection test = data[1] as VSConnection;
            ArrayList schemaList = new ArrayList();

            DataConn dataconn = test.DataConn;
            // Schemas are listed only when the connection has both a DataConn and a live VS
            // connection instance.
            if ((dataconn != null)  &&(dataconn.VsConnInst !=null))
            {
                UIUtilities.GetListOfSchemas(dataconn, out schemaList);
                if (schemaList != null)
                {
                    for (int i = 0; i < schemaList.Count; i++)
                    {
                        viewObjectHeaderName1.ObjectSchemaControl.Items.Add(schemaList[i]);
                    }
                }
            }


            try
            {
                if (data != null)
                {
                    // A Window in UserData[3] is adopted as the editor window only outside ALTER
                    // mode. In ALTER mode that slot holds the schema text read by FromObject. An
                    // adopted window is marked as external and is loaded at once if its document
                    // is saved.
                    Window openWindow = data[3] as Window;
                    if (openWindow != null)
                    {
                        if (ParentDesigner.Mode != IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                        {
                            bopenFromOutside = true;
                            xsrwindow = data[3] as Window;
                            this.checkForXsrWindow();
                        }
                    }
                }
            }
            catch
            {
            }
            // Assigns hot keys to the result-data and title sections through their expand and
            // collapse buttons.
            base.AssignTheSectionHotKey(CNLS.loadString("OBJNAME_WGT_VIEW_SECTION_RESULTDATA"), this.gridControlWidget1.CollapseExpandButton);
            base.AssignTheSectionHotKey(CNLS.loadString("OBJNAME_WGT_VIEW_SECTION_TITLE"), this.viewObjectHeaderName1.CollapseExpandButton);
        }

        /// <summary>
        /// Sets a fixed English designer title.
        /// </summary>
        public override void NLSize()
        {
            this.DesignerTitle = "XSR Registration";
            
        }
        #endregion

        #region Abstract Method Implementation
        /// <summary>
        /// Coverts the value to the Core model object
        /// DRIVE THE CODE GENERATION HERE
        /// </summary>
        /// <param name="obj">IBMCore object</param>
        public override void FromObject(Core obj)
        {
            // Loads an existing repository object into the form, only in ALTER mode; CREATE mode
            // leaves the form empty. UserData slots are read as strings: 0 file path, 2
            // identifier, 3 schema, 4 comment, 5 decompose, 7 namespace, 8 decompose. A missing
            // slot 7 or 8 is ignored by its empty catch.
            object[] userData = this.ParentDesigner.UserData;
            if (userData == null) return;
            if (ParentDesigner.Mode == IBMVSCodeGenerator.CodeGeneratorMode.CREATE)
            {
                return;
            }
            
            this.viewObjectHeaderName1.fileSelectionWidget1.FileName = userData[0].ToString();
            this.viewObjectHeaderName1.txtObjectID.Text = userData[2].ToString();
            this.viewObjectHeaderName1.ObjectSchemaControl.Text = userData[3].ToString();
            this.viewObjectHeaderName1.ObjectCommentControl.Text = userData[4].ToString();
            this.viewObjectHeaderName1.decomposeControl.Text = userData[5].ToString();
            
            
            // Opens the stored schema file into the header, then locks the identifying fields as
            // after a registration.
            viewObjectHeaderName1.OpenXSR(userData[0].ToString());
            viewObjectHeaderName1.txtObjectID.Enabled = false;
            viewObjectHeaderName1.ObjectSchemaControl.Enabled = false;

            viewObjectHeaderName1.txtNameSpace.Enabled = false;
            viewObjectHeaderName1.fileSelectionWidget1.ObjectSelection.Enabled = false;
            gridControlWidget1.Enabled = false;
            viewObjectHeaderName1.decomposeControl.Enabled = false;
            this.Comment = viewObjectHeaderName1.ObjectCommentControl.Text;

            viewObjectHeaderName1.decomposeControl.Enabled = false;
            try
            {
                // When present, slot 8 replaces the decompose value already taken from slot 5.
                this.viewObjectHeaderName1.decomposeControl.Text = userData[8].ToString();
            }
            catch { }
            ParentDesigner.Mode = IBMVSCodeGenerator.CodeGeneratorMode.ALTER;
            try
            {
                this.viewObjectHeaderName1.txtNameSpace.Text = userData[7].ToString();
            }
            catch { }
        }

        public void EnableFields()
        {
        }
        /// <summary>
        /// Coverts the Core model object into a value
        /// </summary>
        /// <param name="obj">IBMCore object</param>
        public override void ToObject(Core obj)
        {
        }


        /// <summary>
        /// Closes only an editor window this view created, prompting to save changes. A window
        /// handed in through UserData is left open.
        /// </summary>
        private void SQLView_OnCloseHandler(object sender, IBMVSDesignerCloseEventArgs args)
        {
            if (this.xsrwindow != null)
            {
                if (!this.bopenFromOutside)
                {
                        xsrwindow.Close(EnvDTE.vsSaveChanges.vsSaveChangesPrompt);
                }
            }
        }

        /// <summary>
        /// Deactivation is never blocked.
        /// </summary>
        private bool SQLView_OnDeActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {
            return true;
        }
        /// <summary>
        /// When the embedded editor's document exists and is saved, the file is loaded as XML and
        /// an empty document is ignored. Otherwise the path is put into the header, which is
        /// repopulated, and the file-selected handler rebuilds the included-documents grid as if
        /// the user had picked the file. An unsaved document is skipped until a later activation.
        /// </summary>
        private void checkForXsrWindow()
        {
            if (this.xsrwindow != null)
            {
                if ((this.xsrwindow.Document != null) && (this.xsrwindow.Document.Saved == true))
                {
                    string filepath = "";
                    filepath = this.xsrwindow.Document.FullName;
                    XmlDocument xsrDoc = new XmlDocument();
                    xsrDoc.Load(filepath);
                    if (xsrDoc.InnerXml.Length == 0)
                    {
                        return;
                    }
                    this.viewObjectHeaderName1.fileSelectionWidget1.FileName = this.xsrwindow.Document.FullName;
                    this.viewObjectHeaderName1.PopulateComponent();
                    this.viewObjectHeaderName1_XSRFileSelected(this, new EventArgs());
                }
            }
        }
        /// <summary>
        /// Runs on every activation, so a schema saved in the embedded editor is picked up when the
        /// user returns to the designer.
        /// </summary>
        private bool SQLView_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {
            this.checkForXsrWindow();
            return true;
        }
        /// <summary>
        /// Creates a new XML Schema file in the development environment, using the _DTE from
        /// UserData[2]. It marks the file unsaved so checkForXsrWindow waits for a real save, and
        /// re-parents its window into this view.
        /// </summary>
        private void viewObjectHeaderName1_XSDDocumentSelected(object sender, EventArgs e)
        {
            object[] userData = ParentDesigner.UserData;
            if (userData == null)
            {
                return;
            }
            this.applicationObject = userData[2] as _DTE;
            xsrwindow = this.applicationObject.ItemOperations.NewFile("General\\XML Schema", "", "");
            xsrwindow.Document.Saved = false;
            SetParent(xsrwindow.HWnd, Handle);
        }
        /// <summary>
        /// Binds the grid to the header's included-documents table. Data column 1, which
        /// registerDependentDocs reads as the file path, is made writable. Grid column 1 is locked
        /// and grid column 2, where the cell button writes paths, is editable. When the table has
        /// at least one row, Collapse is called on the grid section with false.
        /// </summary>
        private void viewObjectHeaderName1_XSRFileSelected(object sender, EventArgs e)
        {
            gridControlWidget1.DataSource = this.viewObjectHeaderName1.IncludedDocuments;
            gridControlWidget1.Grid.ExtendLastCol = true;
            gridControlWidget1.DataSource.Columns[1].ReadOnly = false;
            gridControlWidget1.Grid.AllowEditing = true;
            ((RowCol)gridControlWidget1.Grid.Cols[1]).AllowEditing = false;
            ((RowCol)gridControlWidget1.Grid.Cols[2]).AllowEditing = true;

            if (gridControlWidget1.DataSource.Rows.Count > 0)
            {
                this.Collapse(gridControlWidget1,false);
            }
        }

        #endregion
    }
}
