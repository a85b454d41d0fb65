/*
 * Edits a function object in a designer view that has a name section, a parameter grid, a
 * return-type grid and a SQL body editor. FromObject copies a BravoZa.Function into these widgets,
 * and ToObject copies them back, rebuilding the parameter list, the return-type list and the
 * returns clause from grid rows and the editor text. InitializeTheChildren wires widget events and
 * takes UDFManager from the FunctionDesigner; PostInitialize relies on that field, loads the body
 * into the editor and shows or hides fields by the LUW, OS390, AS400 and IDS flags. Return types
 * are discovered by stripping the body down to its SELECT and asking UDFManager for the result
 * set's types. Changing the output type replaces the body with a default statement and, for LUW,
 * discovers the return types again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

using IBM.Data.DB2;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.GUI.Designers.Function
{

	/// <summary>
	/// Shares state with its FunctionDesigner: UDFManager comes from it, and the designer's
	/// scriptExecuted and viewActivated[0] flags decide when the parameter grid gets filled.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    public class FunctionMainView : ScriptCodeEditorView
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set in PostInitialize from ParentDesigner; it stays null when the parent is not a
        /// FunctionDesigner, and PostInitialize then does nothing else.
        /// </summary>
        public FunctionDesigner FnDesigner;
        private IBM.Data.Tools.Widgets.FunctionNameWidget FunctionNameWidget1;
        public SPParamWidge fnParamWidge1;
        private IBMVSIDECodeEditor ibmvsideCodeEditor1;
        public ReturnTypeWidget fnReturnTypeWidget1;
        /// <summary>
        /// Default bodies that comboOutputType_SelectedIndexChanged writes into the editor through
        /// setSQLBody when the output type switches to scalar or to table.
        /// </summary>
        public static string DEFAULT_SCALAR_UDF_STATEMENT = "RETURN SELECT COUNT(*) FROM SYSIBM.SYSTABLES AS TABLES";
        public static string DEFAULT_TABLE_UDF_STATEMENT = "RETURN SELECT NAME, CREATOR, TYPE, CTIME FROM SYSIBM.SYSTABLES";
        /// <summary>
        /// Editor view for the body, looked up by ibmvsideCodeEditor1.Name in PostInitialize; every
        /// reader checks it for null, so until then the body is neither read nor written.
        /// </summary>
        internal CodeView m_cw ;
        /// <summary>
        /// Taken from the FunctionDesigner in InitializeTheChildren; its LUW, OS390, AS400 and IDS
        /// flags choose the platform branches throughout, and it holds the output type and the
        /// parsed SQL used for discovery.
        /// </summary>
        public VSUDFManager UDFManager;
        /// <summary>
        /// Output type last acted on; comboOutputType_SelectedIndexChanged compares against it, so
        /// a selection event that leaves the text unchanged does nothing.
        /// </summary>
        public string prevOutputType = "";
        /// <summary>
        /// Constructor for the function main view
        /// </summary>
        public FunctionMainView()
        {
            // The widgets have to exist before the handlers below are attached or any later method
            // touches them.
            InitializeComponent();
            this.OnDeActivateHandler += new ActivateDesignerEventHandler(FunctionMainView_OnDeActivateHandler);
            this.OnActivateHandler += new ActivateDesignerEventHandler(FunctionMainView_OnActivateHandler);
        }


        /// <summary>
        /// Wires the child widgets and picks the starting output type. UDFManager is assigned first
        /// because the IDS checks below and PostInitialize read it; fv is used without a null
        /// check, so the parent has to be a FunctionDesigner.
        /// </summary>
        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
            BravoZa.Function fn = ParentDesigner.InputObject as BravoZa.Function;
            FunctionDesigner fv = ParentDesigner as FunctionDesigner;
            UDFManager = fv.UDFManager;
            if (fn != null)
            {
                BravoZa.DataConn dataConn = fn.Parent as BravoZa.DataConn;
                // Marks the model object as IDS, so the flag travels with the function.
                if (UDFManager.IDS)
                {
                    fn.bIsIDS = true;
                }              
            }

            FunctionNameWidget1.Initialize(this);
            FunctionNameWidget1.ExpandInitially = true;
            // Each keystroke in the name box renames the designer's input object through
            // txtObjectName_TextChanged.
            FunctionNameWidget1.txtObjectName.TextChanged += new EventHandler(txtObjectName_TextChanged);
            FunctionNameWidget1.ObjectOutputTypeControl.SelectedIndexChanged += new EventHandler(comboOutputType_SelectedIndexChanged);

            fnParamWidge1.Initialize(this);
            // Removing or moving a parameter row calls the grid's ModifySignature, so the
            // signature follows the row order.
            fnParamWidge1.spParamGridWidget1.OnAfterRemoveGridRowHandler += new IBM.Data.Tools.Widgets.ColumnsGridWidget.AfterRemoveGridRowEventHandler(fnParamWidge1.spParamGridWidget1.ModifySignature);
            fnParamWidge1.spParamGridWidget1.OnAfterMoveUpButtonClicked += new IBM.Data.Tools.Widgets.ColumnsGridWidget.AfterMoveUpEventHandler(fnParamWidge1.spParamGridWidget1.ModifySignature);
            fnParamWidge1.spParamGridWidget1.OnAfterMoveDownButtonClicked += new IBM.Data.Tools.Widgets.ColumnsGridWidget.AfterMoveDownEventHandler(fnParamWidge1.spParamGridWidget1.ModifySignature);
            fnParamWidge1.ExpandInitially = false;

            fnReturnTypeWidget1.Initialize(this);
            // The return-type grid's remove and move events are also routed to the parameter
            // grid's ModifySignature, not to a method of the return-type grid.
            fnReturnTypeWidget1.returnTypeGridWidget1.OnAfterRemoveGridRowHandler += new IBM.Data.Tools.Widgets.ColumnsGridWidget.AfterRemoveGridRowEventHandler(fnParamWidge1.spParamGridWidget1.ModifySignature);
            fnReturnTypeWidget1.returnTypeGridWidget1.OnAfterMoveUpButtonClicked += new IBM.Data.Tools.Widgets.ColumnsGridWidget.AfterMoveUpEventHandler(fnParamWidge1.spParamGridWidget1.ModifySignature);
            fnReturnTypeWidget1.returnTypeGridWidget1.OnAfterMoveDownButtonClicked += new IBM.Data.Tools.Widgets.ColumnsGridWidget.AfterMoveDownEventHandler(fnParamWidge1.spParamGridWidget1.ModifySignature);
            // IDS functions start as Table, and the name widget's combo is set to match; other
            // platforms start the grid as Scalar without touching the combo text.
            if (UDFManager.IDS)
            {
                fnReturnTypeWidget1.returnTypeGridWidget1.setOutputType("Table");
                FunctionNameWidget1.ObjectOutputTypeControl.Text = "Table";
            }
            else
            {
                fnReturnTypeWidget1.returnTypeGridWidget1.setOutputType("Scalar");
            }
            // The grid's discover command runs discoverReturnTypes through
            // OnDiscoverReturnedTypesMethod. The import button starts visible and is hidden again
            // when the output type becomes scalar.
            fnReturnTypeWidget1.returnTypeGridWidget1.OnDiscoverRtnTypesHandler += new ColumnsGridWidget.DiscoverReturnedTypesHandler(OnDiscoverReturnedTypesMethod);
            fnReturnTypeWidget1.returnTypeGridWidget1.btnImport.Visible = true;
            fnReturnTypeWidget1.ExpandInitially = false;

            this.ToolbarActivateImage = DB2DesignerGraphics.GetFunctionViewImage();

            // Lets the SQL parser's column objects turn a provider type into a type name through
            // Db2DtypeConvertor.
            DB2SQLParserColumnObjectClass.RegisterADataTypeFuncDeterminer(Db2DtypeConvertor);
            // Captured last, after the IDS branch may have set the combo text, so the first real
            // change in the combo is compared with this starting type.
            prevOutputType = FunctionNameWidget1.ObjectOutputTypeControl.Text;
        }


        /// <summary>
        /// Loads the localized titles and labels. Accesselize copies these titles, so it picks up
        /// localized text only when it runs after this method.
        /// </summary>
        public override void NLSize()
        {
            IBMVSDesigner ibmd = this.ParentDesigner;
            this.DesignerTitle = CNLS.loadString("FN_MAIN_VIEW");
            this.ToolbarActivateToolTip = CNLS.loadString("FN_MAIN_VIEW");

            FunctionNameWidget1.NLSize();
            FunctionNameWidget1.TitleCaption = CNLS.loadString("FNNAME_WGT_SECTION_TITLE");

            fnParamWidge1.TitleCaption = CNLS.loadString("FN_PARAM_SECTION_TITLE");

            fnReturnTypeWidget1.TitleCaption = CNLS.loadString("FN_RETTYPE_SECTION_TITLE");
            fnReturnTypeWidget1.LabelParameterGrid.Text = CNLS.loadString("FN_COLS_RETN");
            fnReturnTypeWidget1.labelParamProperties.Text = CNLS.loadString("FN_COLS_RETN_TYPE");

            ibmvsideCodeEditor1.TitleCaption = CNLS.loadString("SP_PROC_BODY");
        }

        /// <summary>
        /// Gives each section an accessible name and description equal to its current TitleCaption.
        /// </summary>
        public override void Accesselize()
        {
            FunctionNameWidget1.Accesselize();

            fnParamWidge1.Accesselize();
            fnParamWidge1.AccessibleName = fnParamWidge1.TitleCaption;
            fnParamWidge1.AccessibleDescription = fnParamWidge1.TitleCaption;

            fnReturnTypeWidget1.Accesselize();
            fnReturnTypeWidget1.AccessibleName = fnReturnTypeWidget1.TitleCaption;
            fnReturnTypeWidget1.AccessibleDescription = fnReturnTypeWidget1.TitleCaption;

            ibmvsideCodeEditor1.Accesselize();
            ibmvsideCodeEditor1.AccessibleName = ibmvsideCodeEditor1.TitleCaption;
            ibmvsideCodeEditor1.AccessibleDescription = ibmvsideCodeEditor1.TitleCaption;
        }



        /// <summary>
        /// Loads the function body into the editor and shapes the form for the platform. It reads
        /// UDFManager, so InitializeTheChildren must have run first; nothing happens when the
        /// parent is not a FunctionDesigner.
        /// </summary>
        protected override void PostInitialize()
        {
            FnDesigner = this.ParentDesigner as FunctionDesigner;
            if (FnDesigner != null)
            {
                this.F1HelpKeyword = "vs.ibmdb.dsgnr.function";
                m_cw = this.GetCodeEditor(ibmvsideCodeEditor1.Name);

                BravoZa.Function fn = ParentDesigner.InputObject as BravoZa.Function;
                if (fn != null)
                {
                    // Starts from the localized scalar type; below, the stored m_outputType
                    // replaces it when the function already has return types.
                    UDFManager.OutPutType = CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE");
                    BravoZa.DataConn dataConn = fn.Parent as BravoZa.DataConn;
                    if (dataConn != null)
                    {
                        FunctionNameWidget1.txtObjectSchema.PopulateTheSchemaComboBox(dataConn.VsConnInst);
                    }

                    // For OS390 and AS400 (platform name compared upper-cased) and for IDS,
                    // getSqlBody drops any text that comes before a comment preceding the first
                    // RETURN.
                    if ((dataConn.DbPlatformName != null && (dataConn.DbPlatformName.ToUpperInvariant() == "OS390" ||  dataConn.DbPlatformName.ToUpperInvariant() == "AS400")) || UDFManager.IDS)
                    {
                        fn.SQLBody = getSqlBody(fn.SQLBody);
                    }
                    // A full CREATE statement is cut down to its body by LocateSPBody, so the
                    // editor holds only the routine body.
                    if (fn.SQLBody.StartsWith("CREATE"))
                    {
                        fn.SQLBody = IBMVSDesignerUtilities.LocateSPBody(fn.SQLBody);
                    }
					dataConn = fn.Parent as  BravoZa.DataConn;
                    if (m_cw != null)
                    {
                        // The editor's language service comes from the connection and is set only
                        // when both the connection and its VsConnInst exist.
                        m_cw.SetText(fn.SQLBody);
                        if (dataConn != null)
                        {
                            if (dataConn.VsConnInst != null)
                                m_cw.SetLanguageService(dataConn.VsConnInst.GetDefaultLangService);
                        }
                    }
               }

                // LUW and OS390/AS400 show the output type and the discover command and hide the
                // external name, routine modifier, referencing clause and with-listing fields;
                // OS390/AS400 also lock the output type. Any other platform hides the output type,
                // shows those last three fields and relabels the schema and comment fields.
                if (UDFManager.LUW)
                {
                    FunctionNameWidget1.ShowObjectOutputType(true);
                    FunctionNameWidget1.ShowObjectExternalName(false);
                    FunctionNameWidget1.ShowObjectRoutineModifier(false);
                    FunctionNameWidget1.ShowObjectRefClause(false);
                    FunctionNameWidget1.ShowObjectWithListingIn(false);
                    fnReturnTypeWidget1.returnTypeGridWidget1.ShowDiscoverReturnedTypes(true);
                }
                else if (UDFManager.OS390 || UDFManager.AS400)
                {
                    FunctionNameWidget1.ShowObjectOutputType(true);
                    FunctionNameWidget1.EnableObjectOutputType(false);
                    FunctionNameWidget1.ShowObjectExternalName(false);
                    FunctionNameWidget1.ShowObjectRoutineModifier(false);
                    FunctionNameWidget1.ShowObjectRefClause(false);
                    FunctionNameWidget1.ShowObjectWithListingIn(false);
                    fnReturnTypeWidget1.returnTypeGridWidget1.ShowDiscoverReturnedTypes(true);
                }
                else
                {
                    FunctionNameWidget1.ObjectSchema_Label = CNLS.loadString("FNNAME_WGT_OWNER_LBL");
                    FunctionNameWidget1.ObjectComment_Label = CNLS.loadString("FN_DOCUMENT");
                    FunctionNameWidget1.ShowObjectOutputType(false);
                    FunctionNameWidget1.ShowObjectExternalName(false);
                    FunctionNameWidget1.ShowObjectRoutineModifier(true);
                    FunctionNameWidget1.ShowObjectRefClause(true);
                    FunctionNameWidget1.ShowObjectWithListingIn(true);
                }

                FunctionNameWidget1.txtObjectSchema.SchemaBoxComboBox.Text = fn.SchemaName;
                // Opening the collapsed parameter section fills the grid through
                // populateFnParamWidget, which loads at most once per designer.
                fnParamWidge1.CollapseExpandButton.Click += new System.EventHandler(OnCollapseExpandButtonClick_fnParamWidget);
                // A function with no return types has them discovered from the body just put into
                // the editor; otherwise the stored output type replaces the scalar default set
                // above.
                if (fn.ReturnTypeList.Count == 0)
                {
                    discoverReturnTypes();
                }
                else
                {
                    UDFManager.OutPutType = fn.m_outputType;
                }
                // Field may be disable due to Object enablement.
                if (fn != null)
                {
                    // Field may be disable due to Object enablement.
                    BravoZa.DataConn dataConn = fn.Parent as BravoZa.DataConn;
                    // When the connection supports named modules and the function has a non-empty
                    // ModuleName, the editor becomes read-only and every section is disabled.
                    if ((dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.NAMED_MODULE)) && fn.ModuleName != null && fn.ModuleName.Length > 0)
                    {
                        if (m_cw != null)
                            m_cw.SetReadOnly(true);
                        ibmvsideCodeEditor1.Enabled = false;
                        FunctionNameWidget1.Enabled = false;
                        fnParamWidge1.Enabled = false;
                        fnReturnTypeWidget1.Enabled = false;
                        ibmvsideCodeEditor1.Enabled = false;
                    }
                }
            }
        }

        public override void ToXML()
        {
            XmlDocument doc = this.MasterModelDOM;
        }

        public override void FromXML()
        {
        }

        /// <summary>
        /// Disposes the component container only when disposing managed resources, then lets the
        /// base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the four sections and stacks them top to bottom: the name section at y 3,
        /// parameters at 231, return types at 800 and the body editor at 1100, in a view 1400
        /// pixels tall. The name and editor sections anchor to all four edges.
        /// </summary>
        private void InitializeComponent()
        {
            this.FunctionNameWidget1 = new IBM.Data.Tools.Widgets.FunctionNameWidget();
            this.fnParamWidge1 = new IBM.Data.Tools.GUI.Designers.SP.SPParamWidge();
            this.ibmvsideCodeEditor1 = new IBM.Data.Tools.GUI.Designers.IBMVSIDECodeEditor();
            this.fnReturnTypeWidget1 = new ReturnTypeWidget();
            this.SuspendLayout();
            // 
            // FunctionNameWidget1
            // 
            this.FunctionNameWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.FunctionNameWidget1.AutoScroll = true;
            this.FunctionNameWidget1.AutoSize = true;
            this.FunctionNameWidget1.CodeGenerator = null;
            this.FunctionNameWidget1.CollapseExpandButton = null;
            this.FunctionNameWidget1.DataConnectionXML = null;
            this.FunctionNameWidget1.ExpandInitially = true;
            this.FunctionNameWidget1.IncludeConnectionXML = true;
            this.FunctionNameWidget1.Location = new System.Drawing.Point(51, 3);
            this.FunctionNameWidget1.MasterModelDOM = null;
            this.FunctionNameWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.FunctionNameWidget1.ModelDOMXpath = null;
            this.FunctionNameWidget1.Name = "FunctionNameWidget1";
            this.FunctionNameWidget1.ObjectComment = "";
            this.FunctionNameWidget1.ObjectComment_Label = "";
            this.FunctionNameWidget1.ObjectExternalName_Label = "";
            this.FunctionNameWidget1.ObjectName = "";
            this.FunctionNameWidget1.ObjectName_Label = "";
            this.FunctionNameWidget1.ObjectOutputType_Label = "";
            this.FunctionNameWidget1.ObjectRefClauseWidget_Label = "";
            this.FunctionNameWidget1.ObjectRoutineModifier_Label = "";
            this.FunctionNameWidget1.ObjectSchema = "";
            this.FunctionNameWidget1.ObjectSchema_Label = "";
            this.FunctionNameWidget1.ObjectSpecificName = "";
            this.FunctionNameWidget1.ObjectSpecificName_Label = "";
            this.FunctionNameWidget1.OriginalMasterModelDOM = null;
            this.FunctionNameWidget1.Sectionlize = true;
            this.FunctionNameWidget1.Size = new System.Drawing.Size(416, 198);
            this.FunctionNameWidget1.TabIndex = 0;
            this.FunctionNameWidget1.UIManager = null;
            this.FunctionNameWidget1.Value = null;
            this.FunctionNameWidget1.XMLManagerRootTagName = "OBJECT_NAME_WIDGET";
            // 
            // fnParamWidge1
            // 
            this.fnParamWidge1.AutoSize = true;
            this.fnParamWidge1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.fnParamWidge1.CodeGenerator = null;
            this.fnParamWidge1.CollapseExpandButton = null;
            this.fnParamWidge1.DataConnectionXML = null;
            this.fnParamWidge1.ExpandInitially = false;
            this.fnParamWidge1.IncludeConnectionXML = true;
            this.fnParamWidge1.Location = new System.Drawing.Point(3, 231);
            this.fnParamWidge1.MasterModelDOM = null;
            this.fnParamWidge1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.fnParamWidge1.ModelDOMXpath = null;
            this.fnParamWidge1.Name = "fnParamWidge1";
            this.fnParamWidge1.OriginalMasterModelDOM = null;
            this.fnParamWidge1.Sectionlize = true;
            this.fnParamWidge1.Size = new System.Drawing.Size(579, 283);
            this.fnParamWidge1.TabIndex = 2;
            this.fnParamWidge1.UIManager = null;
            this.fnParamWidge1.Value = null;
            this.fnParamWidge1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // ibmvsideCodeEditor1
            // 
            this.ibmvsideCodeEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ibmvsideCodeEditor1.CodeGenerator = null;
            this.ibmvsideCodeEditor1.CollapseExpandButton = null;
            this.ibmvsideCodeEditor1.DataConnectionXML = null;
            this.ibmvsideCodeEditor1.ExpandInitially = true;
            this.ibmvsideCodeEditor1.IncludeConnectionXML = true;
            this.ibmvsideCodeEditor1.Location = new System.Drawing.Point(3, 1100);
            this.ibmvsideCodeEditor1.MasterModelDOM = null;
            this.ibmvsideCodeEditor1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.ibmvsideCodeEditor1.ModelDOMXpath = null;
            this.ibmvsideCodeEditor1.Name = "ibmvsideCodeEditor1";
            this.ibmvsideCodeEditor1.OriginalMasterModelDOM = null;
            this.ibmvsideCodeEditor1.Sectionlize = true;
            this.ibmvsideCodeEditor1.Size = new System.Drawing.Size(400, 366);
            this.ibmvsideCodeEditor1.TabIndex = 3;
            this.ibmvsideCodeEditor1.UIManager = null;
            this.ibmvsideCodeEditor1.Value = null;
            this.ibmvsideCodeEditor1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // fnReturnTypeWidget1
            // 
            this.fnReturnTypeWidget1.AutoSize = true;
            this.fnReturnTypeWidget1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.fnReturnTypeWidget1.CodeGenerator = null;
            this.fnReturnTypeWidget1.CollapseExpandButton = null;
            this.fnReturnTypeWidget1.DataConnectionXML = null;
            this.fnReturnTypeWidget1.ExpandInitially = false;
            this.fnReturnTypeWidget1.IncludeConnectionXML = true;
            this.fnReturnTypeWidget1.Location = new System.Drawing.Point(11, 800);
            this.fnReturnTypeWidget1.MasterModelDOM = null;
            this.fnReturnTypeWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.fnReturnTypeWidget1.ModelDOMXpath = null;
            this.fnReturnTypeWidget1.Name = "fnReturnTypeWidget1";
            this.fnReturnTypeWidget1.OriginalMasterModelDOM = null;
            this.fnReturnTypeWidget1.Sectionlize = true;
            this.fnReturnTypeWidget1.Size = new System.Drawing.Size(579, 283);
            this.fnReturnTypeWidget1.TabIndex = 2;
            this.fnReturnTypeWidget1.UIManager = null;
            this.fnReturnTypeWidget1.Value = null;
            this.fnReturnTypeWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // FunctionMainView
            // 
            this.Controls.Add(this.FunctionNameWidget1);
            this.Controls.Add(this.fnParamWidge1);
            this.Controls.Add(this.fnReturnTypeWidget1);
            this.Controls.Add(this.ibmvsideCodeEditor1);
            this.Name = "FunctionMainView";
            this.Size = new System.Drawing.Size(667, 1400);
            this.Load += new System.EventHandler(this.FunctionMainView_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private void FunctionMainView_Load(object sender, EventArgs e)
        {
        }

        private void newFunctionNameWidget1_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies a function into the widgets. Order matters here: the output type text is set
        /// before the return-type rows are built, because each row's property kind, table or
        /// scalar, is chosen from that text. Exceptions are traced and logged, so a failure leaves
        /// the form partly filled.
        /// </summary>
        public override void FromObject(Core obj)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceInfo);

                BravoZa.Function fn = obj as BravoZa.Function;

                if (fn == null)
                    return;
                object[] userData = this.ParentDesigner.UserData;
                if (userData != null) 
                {
                    // A blank name is taken from the third item of the designer's user data and
                    // then copied back onto obj.
                    if (fn.Name == null || fn.Name.Trim().Length == 0)
                    {
                        fn.Name = (string)userData[2];
                    }
                }
                obj.Name = fn.Name;

                //fill the name widget
                FunctionNameWidget1.ObjectName = fn.Name;
                FunctionNameWidget1.ObjectSchema = fn.SchemaName;
                // The specific name is shown only in ALTER mode, and only when the function has a
                // non-empty one.
                if (fn.m_specificName != null && fn.m_specificName.Length != 0)
                {
                    if (this.Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.ALTER))
                    {
                        FunctionNameWidget1.ObjectSpecificName = fn.m_specificName;
                    }
                 }
                FunctionNameWidget1.ObjectComment = fn.Comment;
                // Only AS400 loads the external name into the form.
                if (UDFManager.AS400)
                    FunctionNameWidget1.ObjectExternalNameControl.Text = fn.m_externalName;
 
                // A null stored output type leaves the combo text as it already was.
                if (fn.m_outputType != null)
                    FunctionNameWidget1.ObjectOutputTypeControl.Text = fn.m_outputType;

                // Parameters are loaded here only after a script has run; otherwise
                // populateFnParamWidget waits for the section to open or for
                // OnExecuteBeforeScript.
                if (((FunctionDesigner)ParentDesigner).scriptExecuted == true)
                    populateFnParamWidget();

                #region Set Return Type Widget data depending on the return uitype

                try
                {
                    VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceInfo);

                    // Cell-enter and row/column change handling is switched off while the grid is
                    // cleared, so clearing fires no per-row logic.
                    fnReturnTypeWidget1.returnTypeGridWidget1.SkipEnterCell_And_AfterRowColChange = true;

                    fnReturnTypeWidget1.returnTypeGridWidget1.gridColumns.ClearAll(GridControlWidget.CLEAR_OPTION.ContentOnly);

                    fnReturnTypeWidget1.returnTypeGridWidget1.SkipEnterCell_And_AfterRowColChange = false;

                    IEnumerator idE = fn.ReturnTypeList.Keys.GetEnumerator();

                    UDFReturnTypeProperties rp = null;
                    // Each stored return type becomes one grid row wrapping that Parameter; the
                    // combo text decides between a table and a scalar property instance.
                    while (idE.MoveNext())
                    {
                        Parameter param = fn.ReturnTypeList[idE.Current] as Parameter;
                        rp = null;
                        try
                        {
                            if (FunctionNameWidget1.ObjectOutputTypeControl.Text.Equals("Table"))
                            {
                                rp = fn.CreateUITableRtnTypePropertyInst() as UDFReturnTypeProperties;
                            }
                            else
                            {
                                rp = fn.CreateUIScalarRtnTypePropertyInst() as UDFReturnTypeProperties;
                            }
                        }
                        catch
                        {
                        }
                        // If creating the property instance threw, or gave something that is not a
                        // UDFReturnTypeProperties, a table instance is used instead.
                        if (rp == null)
                        {
                            // safety net in case scalar will not be setup
                            rp = fn.CreateUITableRtnTypePropertyInst() as UDFReturnTypeProperties;
                        }
                        rp.ContainedObject = param;
                        // Per-row enabling is skipped while the row is added and then runs once
                        // for that row's data type.
                        fnReturnTypeWidget1.returnTypeGridWidget1.skipEnableDisableCall = true;
                        fnReturnTypeWidget1.returnTypeGridWidget1.AddGridRow(rp);
                        fnReturnTypeWidget1.returnTypeGridWidget1.skipEnableDisableCall = false;
                        fnReturnTypeWidget1.returnTypeGridWidget1.EnableDisableFields(rp.DataType);
                    }
                }
                catch (Exception excpt)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceError, excpt.StackTrace);
                    VsaiDB2Trace.FncData(125, 1, excpt.StackTrace);
                }
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceInfo);
                #endregion

                // In ALTER mode the comment, the schema and, for IDS, the specific name are locked
                // after the data is loaded.
                if (this.Mode.Equals(IBMVSCodeGenerator.CodeGeneratorMode.ALTER))
                {
                    restrictUIForAlter();
                }
            }
            catch (Exception excpt)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceError, excpt.Message);
                VsaiDB2Trace.FncData(125, 2, excpt.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceInfo);

        }

        /// <summary>
        /// Disables the fields that may not change on an existing function; errors are traced, and
        /// the form keeps whatever was already disabled.
        /// </summary>
        private void restrictUIForAlter()
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SP).TraceInfo);

                FunctionNameWidget1.EnableField(IBM.Data.Tools.Widgets.FunctionNameWidget.OBJECT_FIELDS.NAME_COMMENT, false); // Disable support comment widget
                // To block users from changing Schema name in Alter mode
                FunctionNameWidget1.EnableField(FunctionNameWidget.OBJECT_FIELDS.NAME_OBJECT_SCHEMA, false);
                // for Informix disable specific name
                if (UDFManager.IDS)
                {
                    FunctionNameWidget1.EnableField(FunctionNameWidget.OBJECT_FIELDS.NAME_OBJECT_SPECIIFIC_NAME, false);    
                }
            }
            catch (Exception excpt)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SP).TraceError, excpt.Message);
                VsaiDB2Trace.FncData(126, 2, excpt.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SP).TraceInfo);
        }


        /// <summary>
        /// Writes the form back into a function. The name, schema, comment and specific name are
        /// copied directly and the body comes from the editor if one exists. The parameter list,
        /// the return-type list and the returns clause are then rebuilt from the grids.
        /// </summary>
        public override void ToObject(Core obj)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SP).TraceInfo);

                BravoZa.Function fn = obj as BravoZa.Function;

                if (fn == null)
                    return;

                DataConn dataConn = null;
                dataConn = fn.Parent as BravoZa.DataConn;

                fn.Name = FunctionNameWidget1.ObjectName;
                fn.SchemaName = FunctionNameWidget1.ObjectSchema;
                fn.Comment = FunctionNameWidget1.ObjectComment;
                fn.m_specificName = FunctionNameWidget1.ObjectSpecificName;

                // IDS always stores Table, matching the fixed Table choice made in
                // InitializeTheChildren.
                if (this.UDFManager.IDS)
                {
                    fn.m_outputType = "Table";
                }
                else
                {
                    fn.m_outputType = FunctionNameWidget1.ObjectOutputTypeControl.Text;
                }

                // Without an editor view the stored body is left as it was.
                if (m_cw != null)
                    fn.SQLBody = m_cw.GetText();

                // The function is marked as not OLE DB, and the referencing and with-listing
                // values are copied whatever the platform.
                fn.bIsOleDb = false;
                fn.m_referencingCl = FunctionNameWidget1.ObjectRefClauseControl.Text;
                fn.m_withListingIn = FunctionNameWidget1.ObjectWithListing;

                // logic for external name in case of z/OS
                if (UDFManager.AS400)
                {
                    // for AS400 - simply hardwire the value to SQL
                    fn.m_language = "SQL";
                }
                // The external name is read from the form only for OS390, and the routine modifier
                // only for IDS.
                if (UDFManager.OS390)
                {
                    fn.m_externalName = FunctionNameWidget1.ObjectExternalNameControl.Text;
                }

                if (this.UDFManager.IDS)
                {
                    fn.m_routineModifier = FunctionNameWidget1.ObjectRoutineModifierControl.Text;
                }
                
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceInfo);

                //populate the parameter list
                populateFnParams(fn);

                #region Populate the  ReturnTypeList from the RT dataGridView.
                try
                {
                    VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceInfo);
                    // Rebuilds ReturnTypeList in place from grid rows 1 to Count, keyed by row
                    // number. Rows without a contained Parameter are skipped, so the keys may have
                    // gaps; each kept row is stored as a clone with ColNo set to its row.
                    SortedList rt = fn.ReturnTypeList;
                    rt.Clear();
                    System.Data.DataTable dt = fnReturnTypeWidget1.returnTypeGridWidget1.gridColumns.DataSource;
                    // With no grid data source the method returns here, leaving the list cleared,
                    // the returns clause unchanged and the trace exits skipped.
                    if (dt == null) return;
                    for (int i = 1; i <= dt.Rows.Count; i++)
                    {
                        UDFReturnTypeProperties UDFParam = (UDFReturnTypeProperties)fnReturnTypeWidget1.returnTypeGridWidget1.gridColumns.UserData(i);
                        Parameter p = null;
                        if (UDFParam != null && UDFParam.ContainedObject != null)
                        {
                            p = ((Parameter)((Parameter)UDFParam.ContainedObject).Clone());
                            p.ColNo = i;
                            rt.Add(i, p);
                        }
                    }
                    fn.ReturnTypeList = rt;

                    //udate the return type clause

                    string out_pname = null;
                    // GetReturnType gives the column text the returns clause is built from; a null
                    // result leaves m_returnsClause as it was.
                    string rType = fn.GetReturnType(dataConn.VsConnInst, out out_pname);
                    if (rType != null)
                    {
                        // When the text contains a quote, space, quote sequence, its first three
                        // characters are dropped before the clause is built.
                        if (rType.Contains("\" \""))
                        {
                            rType = rType.Substring(3);
                        }
                        if (rType != null)
                        {
                            // Scalar keeps only the type: "R1" INTEGER loses everything before its
                            // first space and becomes RETURNS INTEGER. If there is no space,
                            // Remove throws and the catch below logs it, leaving the clause
                            // unchanged.
                            if (fn.m_outputType.Equals("Scalar"))
                            {
                                // A TIMESTAMP WITH TIME ZONE type contains spaces itself, so that
                                // branch removes everything before the type name instead of
                                // cutting at the first space.
                                if (rType.IndexOf(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE) > -1)
                                {
                                    rType = rType.Remove(0, rType.IndexOf(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE));
                                }
                                else
                                {
                                    rType = rType.Remove(0, rType.IndexOf(" "));
                                }
                                fn.m_returnsClause = "RETURNS " + rType.Trim();
                            }
                            else if (this.UDFManager.IDS)
                            {
                                rType = getParsedRtnClause(rType);
                                fn.m_returnsClause = "RETURNING " + rType.Trim();
                                
                            }
                            else
                            {
                                // Any other table function wraps the text unchanged, so a column
                                // text X becomes RETURNS TABLE ( X).
                                fn.m_returnsClause = "RETURNS TABLE ( " + rType + ")";
                            }
                        }
                    }
                }
                catch (Exception excpt)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceError, excpt.StackTrace);
                    VsaiDB2Trace.FncData(127, 1, excpt.StackTrace);
                }
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceInfo);

                #endregion
            }
            catch (Exception excpt)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceError, excpt.Message);
                VsaiDB2Trace.FncData(127, 2, excpt.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceInfo);
        }


        /**
        * Populates the function Parameter list from the contents of the param widget.
        * @param fn Function object to which the parameters are to be added to.
        */

        public void populateFnParams(BravoZa.Function fn)
        {
            try
            {
                // Rows without user data or a contained object are skipped, so the keys keep grid
                // row numbers: if only rows 1 and 3 qualify, the keys are 1 and 3. A null data
                // source returns with the list already cleared.
                SortedList spParams = fn.ParamList;
                spParams.Clear();

                System.Data.DataTable spParamTable = fnParamWidge1.spParamGridWidget1.gridColumns.DataSource;
                if (spParamTable == null)
                    return;
                for (int i = 1; i <= spParamTable.Rows.Count; i++)
                {
                    UDFParamProperties UDFParam = (UDFParamProperties)fnParamWidge1.spParamGridWidget1.gridColumns.UserData(i);
                    Parameter p = null;
                    if (UDFParam != null && UDFParam.ContainedObject != null)
                    {
                        p = ((Parameter)((Parameter)UDFParam.ContainedObject).Clone());
                        p.ColNo = i;
                        spParams.Add(i, p);
                    }
                }
                fn.ParamList = spParams;
            }
            catch (Exception excpt)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceError, excpt.StackTrace);
                VsaiDB2Trace.FncData(128, 1, excpt.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceInfo);
        }

        /// <summary>
        /// After a script runs, the output type and the specific name can no longer be changed in
        /// this view.
        /// </summary>
        public override void AfterExecuteScriptMethod(object sender, IBMVSScriptEventArgs args)
        {
            FunctionNameWidget1.ObjectOutputTypeControl.Enabled = false;
            FunctionNameWidget1.ObjectSpecificNameControl.Enabled = false;
        }

        #region Register Designer Events



        /// <summary>
        /// Invoked when the view is activated.  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private bool FunctionMainView_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {
            // Activation puts the cursor in the name box and always allows the switch by returning
            // true.
            FunctionNameWidget1.txtObjectName.Focus();


            return true;
        }

        /// <summary>
        /// Invoked when the view is deactivated.  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private bool FunctionMainView_OnDeActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {
            return true;
        }

        /// <summary>
        /// Rejects an invalid object name with a message and false; an exception while checking is
        /// traced and counts as valid.
        /// </summary>
        private bool ValidateData()
        {
            try
            {
                if (!db2vcxml.StringUtil.bIsStringValid(FunctionNameWidget1.ObjectName))
                {
                    MessageBox.Show(CNLS.loadString("TABCOLS_NO_TABLE_NAME"));
                    return false;
                }
            }
            catch (Exception excpt)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SP).TraceError, excpt.Message);
            }
            return true;
        }

        /// <summary>
        /// The window is being closed, invoke when the user closes the tool window.  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void FunctionMainView_OnCloseHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SP).TraceError, "test");
        }

        /// <summary>
        /// Builds a new ListBox holding the schema names in the order of the schema combo's sorted
        /// list.
        /// </summary>
        public ListBox SchemaList()
        {
            ListBox CatList = new ListBox();
            SortedList list = FunctionNameWidget1.txtObjectSchema.ListOfSchemaObjects;
            for (int i = 0; i < list.Count; i++)
            {
                SchemaObject obj = list.GetByIndex(i) as SchemaObject;
                CatList.Items.Add(obj.Name);
            }
            return CatList;
        }

        #endregion
        #region Event handlers

        private void txtObjectName_TextChanged(object sender, EventArgs e)
        {
            // Keeps the designer's input object name equal to the typed text on every change.
            IBMVSDesigner bd = this.ParentDesigner;
            bd.InputObject.Name = FunctionNameWidget1.ObjectName;
        }

        #endregion
        /// <summary>
        /// Handler for the grid's discover command; it clears the grid and rebuilds it from the
        /// current body.
        /// </summary>
        public void OnDiscoverReturnedTypesMethod(object sender, System.EventArgs e)
        {
            discoverReturnTypes();
        }
        // This method discovers the return columns if possible.
        private void discoverReturnTypes()
        {
            // Rebuilds the return-type grid from the current body. The grid is cleared first, so
            // an exception part-way through leaves only the rows added so far; exceptions are
            // traced and never shown to the user.
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceInfo);
                
                //1. clear the return type rows.
                clearRtnTypes();

                //2. parse the sql statement - get rid of the CREATE and BEGIN ATOMIC and END parts of the body.
                UDFManager.m_currentSQL = new IBMUDFSQLStmntObject();
                // The parsed SELECT is stored on UDFManager before its result-set types are
                // requested.
                UDFManager.m_currentSQL.SQLStatement = getParsedSQL();

                //3. Get the results set of the select statement and populate them in the grid
                string Out_param = null;
                // IDS does not query the body; it adds one INTEGER column named from the localized
                // default name with 1 appended, quoted.
                if (UDFManager.IDS)
                {
                    BravoZa.Function Fn = ParentDesigner.InputObject as BravoZa.Function;
                    UDFReturnTypeProperties rp = Fn.CreateUITableRtnTypePropertyInst() as UDFReturnTypeProperties;
                    SQLIdentifierFormatter.QuoteIdentifier(true, CNLS.loadString("UDF_DEFAULT_RTNTYPE_NAME") + 1, out Out_param);
                    rp.Name = Out_param;
                    rp.DataType = "INTEGER";
                    fnReturnTypeWidget1.returnTypeGridWidget1.AddGridRow(rp);
                }
                else
                {
                    // On other platforms each result-set column becomes a row, table or scalar by
                    // the combo text, carrying its quoted name, type, length, precision, scale and
                    // units before the type adjustments below.
                    SortedList r_sLst = UDFManager.GetTheSQLStatementsResultSetDataTypes();
                    for (int i = 0; i < r_sLst.Count; i++)
                    {
                        IBMSPParamObject p = (IBMSPParamObject)r_sLst[i];
                        BravoZa.Function Fn = ParentDesigner.InputObject as BravoZa.Function;
                        UDFReturnTypeProperties rp = null;
                        if (FunctionNameWidget1.ObjectOutputTypeControl.Text.Equals("Table"))
                        {
                            rp = Fn.CreateUITableRtnTypePropertyInst() as UDFReturnTypeProperties;
                        }
                        else
                        {
                            rp = Fn.CreateUIScalarRtnTypePropertyInst() as UDFReturnTypeProperties;
                        }

                        SQLIdentifierFormatter.QuoteIdentifier(true, p.paramName, out Out_param);
                        rp.Name = Out_param;
                        rp.DataType = p.Type;
                        rp.Length = p.paramLength;
                        rp.Precision = p.paramPrecision;
                        rp.Scale = p.paramScale;
                        rp.Units = p.paramUnit;
                        //  MH97633 - For DECIMAL data type, length is required by DB2 (precision is not acceptable if it is specified larger than length)
                        if (rp.DataType.Equals("DECIMAL"))
                        {
                            rp.Length = rp.Precision;
                        }
                        //  MH97634 - For INTEGER data type,  it's not acceptable both length and precision specified.
                        if (rp.DataType.Equals("INTEGER"))
                        {
                            rp.Precision = 0;
                            rp.Scale = 0;
                        }

                        //  6269 = For TIMESTAMP data type,  reduce precision value as GCB ResultSet returns 6, instead of just 1.
                        if (rp.DataType.Equals("TIMESTAMP"))
                        {
                            // Length is fixed at 10 and scale at 0; precision is 6 only when
                            // enabletms reports support, otherwise 0.
                            rp.Length = 10;
                            
                            if (enabletms()) //7581:Enable Trillion seconds for DB2 9.8
                                rp.Precision = 6;
                            else
                                rp.Precision = 0;

                            rp.Scale = 0;
                        }
                        
                        //  12003 = For TIMESTAMP WITH TIME ZONE data type,  GCB ResultSet doesn't return timezone/Trillion seconds part.
                        if (rp.DataType.Equals(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
                        {
                            // Same treatment as TIMESTAMP, but with the default
                            // timestamp-with-time-zone length.
                            rp.Length = IBM.Data.Tools.DataType.Common.VSDataType.SQL_DEFAULT_TIMESTAMP_WITH_TIMEZONE_LENGTH;
                            
                            if (enabletms()) //13691:Enable Trillion seconds for DB2 9.8
                                rp.Precision = 6;
                            else
                                rp.Precision = 0;

                            rp.Scale = 0;
                        }

                        fnReturnTypeWidget1.returnTypeGridWidget1.AddGridRow(rp);
                    }
                }
            }
            catch (Exception excpt)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceError, excpt.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceInfo);
        }
        /// <summary>
        /// Removes rows from the last one (index Count) down to 1, so each removal leaves the lower
        /// indexes unchanged; with 3 rows it removes 3, then 2, then 1.
        /// </summary>
        private void clearRtnTypes()
        {
            int i = fnReturnTypeWidget1.returnTypeGridWidget1.gridColumns.DataSource.Rows.Count;
            while (i > 0)
            {
                this.fnReturnTypeWidget1.returnTypeGridWidget1.RemoveGridRow(i--);
            }
        }
        /// <summary>
        /// Undoes the wrapping that setSQLBody adds and leaves the SELECT. It removes the first F1:
        /// BEGIN ATOMIC, the last END and the first RETURN together with the character after it,
        /// all found case-insensitively, then drops each -- comment through its line break. The
        /// default table body ends up as \r\nSELECT NAME, CREATOR, TYPE, CTIME FROM
        /// SYSIBM.SYSTABLES;\r\n.
        /// </summary>
        private string getParsedSQL()
        {
            string sql = "";
            if (m_cw != null)
            {
                sql = m_cw.GetText();
            }

            string work_string = sql.ToUpperInvariant();
            // The label and BEGIN ATOMIC are matched together as the 16 characters setSQLBody
            // writes; a body spelled differently keeps them.
            int po = work_string.IndexOf("F1: BEGIN ATOMIC");
            if (po > -1)
            {
                sql = sql.Remove(po, 16);
            }
            work_string = sql.ToUpperInvariant();
            // LastIndexOf finds the final END, the one setSQLBody writes last.
            int poe = work_string.LastIndexOf("END");
            if (poe > -1)
            {
                sql = sql.Remove(poe, 3);
            }
            work_string = sql.ToUpperInvariant();
            // A body without RETURN gives pos -1 and Remove then throws; discoverReturnTypes
            // catches and traces that.
            int pos = work_string.IndexOf("RETURN");
            sql = sql.Remove(pos, "RETURN".Length + 1); // remove return;

            // Sql should be stripped of all --
            string ParsedSQL = "";
            int strpoint = 0;
            int result = 0;
            // Copies the text up to each --, then skips to just past the next newline, so the \r
            // before it goes too. Text after the last comment is appended once, and the loop ends
            // when no -- remains.
            while (strpoint < sql.Length && result != -1)
            {
                result = sql.IndexOf("--", strpoint);
                if (result != -1)
                {
                    ParsedSQL = ParsedSQL + sql.Substring(strpoint, result - strpoint);
                    strpoint = result = result + 1;
                    // move the result point beyond the linebreak
                    while (strpoint != sql.Length && !sql[strpoint].ToString().Equals("\n"))
                    {
                        strpoint = strpoint + 1;
                    }
                    strpoint = strpoint + 1;
                }
                else
                {
                    // last portion remember substring always starts from 1 less than length
                    ParsedSQL = ParsedSQL + sql.Substring(strpoint, sql.Length - strpoint);
                }
            }
            return ParsedSQL;
        }

        /// <summary>
        /// Before a script runs, the parameter grid is loaded if that has not yet happened in this
        /// designer.
        /// </summary>
        public override void OnExecuteBeforeScript(object sender, IBMVSScriptEventArgs args)
        {
            populateFnParamWidget();
        }

        /// <summary>
        /// Opening or closing the parameter section triggers the same one-time load.
        /// </summary>
        public void OnCollapseExpandButtonClick_fnParamWidget(object sender, EventArgs e)
        {
            populateFnParamWidget();
        }

        /// <summary>
        /// Fills the parameter widget from the original function once per designer session.
        /// </summary>
        public void populateFnParamWidget()
        {
            // viewActivated[0] on the designer makes this a one-time load; it is set even when
            // loading throws, so a failed load is not retried. Rows come from a clone of
            // OriginalInputObject, not from InputObject.
            if (!((FunctionDesigner)ParentDesigner).viewActivated[0])
            {
                try
                {
                    BravoZa.Function fn = (BravoZa.Function)ParentDesigner.OriginalInputObject.Clone();
                    VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceInfo);

                    fnParamWidge1.spParamGridWidget1.SkipEnterCell_And_AfterRowColChange = true;
                    fnParamWidge1.spParamGridWidget1.gridColumns.ClearAll(GridControlWidget.CLEAR_OPTION.ContentOnly);
                    fnParamWidge1.spParamGridWidget1.SkipEnterCell_And_AfterRowColChange = false;

                    IEnumerator paramKeys = fn.ParamList.Keys.GetEnumerator();
                    UDFParamProperties pp = null;
                    while (paramKeys.MoveNext())
                    {
                        Parameter param = fn.ParamList[paramKeys.Current] as Parameter;
                        pp = null;
                        if (fn != null)
                        {
                            pp = fn.CreateUIParamPropertyInst() as UDFParamProperties;
                        }
                        pp.ContainedObject = param;
                        fnParamWidge1.spParamGridWidget1.skipEnableDisableCall = true;
                        fnParamWidge1.spParamGridWidget1.AddGridRow(pp);
                        fnParamWidge1.spParamGridWidget1.skipEnableDisableCall = false;
                    }
                    // EnableDisableFields runs once, for the last row's data type, and not at all
                    // when the list is empty.
                    if (pp != null)
                    {
                        fnParamWidge1.spParamGridWidget1.EnableDisableFields(pp.DataType);
                    }
                }
                catch (Exception excpt)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.FUNCTION).TraceError, excpt.StackTrace);
                    VsaiDB2Trace.FncData(129, 1, excpt.StackTrace);
                }
                ((FunctionDesigner)ParentDesigner).viewActivated[0] = true;
            }
        }

        /// <summary>
        /// Acts only on a real change from prevOutputType. Switching replaces the whole body with
        /// the default statement for the new type, discarding what was typed. Scalar hides the
        /// import button and table shows it, and LUW then discovers the return types from the new
        /// body.
        /// </summary>
        private void comboOutputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!prevOutputType.Equals(FunctionNameWidget1.ObjectOutputTypeControl.Text))
            {


                // The grid is given the new type only if it does not already have it.
                if (!FunctionNameWidget1.ObjectOutputTypeControl.Text.Equals(fnReturnTypeWidget1.returnTypeGridWidget1.outputType))
                {
                    fnReturnTypeWidget1.returnTypeGridWidget1.setOutputType(FunctionNameWidget1.ObjectOutputTypeControl.Text);
                }
                UDFManager.OutPutType = FunctionNameWidget1.ObjectOutputTypeControl.Text;
                // The text is compared with the localized scalar name, so any other text,
                // including Table, is treated as table.
                if (FunctionNameWidget1.ObjectOutputTypeControl.Text.Equals(CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE")))
                {
                    setSQLBody(DEFAULT_SCALAR_UDF_STATEMENT);
                    fnReturnTypeWidget1.returnTypeGridWidget1.btnImport.Visible = false;
                }
                else
                {
                    setSQLBody(DEFAULT_TABLE_UDF_STATEMENT);
                    fnReturnTypeWidget1.returnTypeGridWidget1.btnImport.Visible = true;
                }
                if (UDFManager.LUW)
                {
                    discoverReturnTypes();
                }                

                prevOutputType = FunctionNameWidget1.ObjectOutputTypeControl.Text;
            }
        }

        /// <summary>
        /// Wraps a statement in a three-line comment header, F1: BEGIN ATOMIC, an empty comment
        /// line, the statement followed by a semicolon and a closing END, which is the layout
        /// getParsedSQL strips. Nothing is written before m_cw is set.
        /// </summary>
        private void setSQLBody(string script)
        {
            string body = "------------------------------------------------------------------------\r\n" +
                "-- User Defined Function \r\n" +
                "------------------------------------------------------------------------\r\n" +
                "F1: BEGIN ATOMIC\r\n" +
                "--\r\n" +
                script + ";\r\n"
                + "END";
            if (m_cw != null)
            {
                m_cw.SetText(body);
            }
        }
        #region The Metadata change event.

        /// <summary>
        /// THis sub is called when the column dt is generated by the metadata change widget.  The change Metadata widget 
        /// implements a column Data type property function that determines how the datatype should be processed and rendered
        /// this function helps scalar datatypes be recognized as UDT.
        /// </summary>
        /// <param name="colRow"></param>
        /// <returns></returns>
        private string Db2DtypeConvertor(DataRow colRow)
        {
            // The ProviderType cell has to hold a DB2Type or the cast throws; the result is that
            // value's ToString text.
            DB2Type dt = (DB2Type)colRow["ProviderType"];
            return dt.ToString();
        }

        #endregion

        /// <summary>
        /// Drops the text before the first -- when that comment comes before the first RETURN,
        /// searching the upper-cased body. CREATE FUNCTION F() -- body\nRETURN 1 returns --
        /// body\nRETURN 1; with no -- present, or with RETURN first, the body comes back unchanged.
        /// </summary>
        public string getSqlBody(string body)
        {
            string work_body = body.ToUpperInvariant();

            int poReturn = work_body.IndexOf("RETURN ");
            int poComment = work_body.IndexOf("--");

            if(poReturn > poComment && poComment != -1)
            {
                return body.Substring(poComment);
            }
            return body;
        }

        /// <summary>
        /// Keeps the type of each comma-separated column by cutting each part up to and including
        /// its first space, then joins the parts with leading spaces. "A" INTEGER, "B" CHAR(10)
        /// becomes " INTEGER, CHAR(10)", which ToObject trims. A part with no space is kept whole.
        /// </summary>
        public string getParsedRtnClause(string retCl)
        {
            int prev = 0;
            string chkStr = "";
            string retString = "";
            int rv_pos = 0;
            while(rv_pos != -1)
            {
                
                rv_pos = retCl.IndexOf(",", prev);
                if(rv_pos == -1)
                {
                    chkStr = retCl.Substring(prev).Trim();
                }
                else
                {
                    chkStr = retCl.Substring(prev, rv_pos + 1 - prev).Trim();
                }
                chkStr = chkStr.Remove(0, chkStr.IndexOf(" ") + 1);
                retString = retString + " " + chkStr;
                prev = rv_pos + 1;    
            }
            return retString;            
        }

       //Enable Trillion seconds for DB2 9.8 - MH7581/13691/13692
       private bool enabletms()
       {
            // Decides whether timestamps get precision 6. A missing connection gives false, and so
            // does an Informix-style one, matched case-insensitively by platform name or by
            // invariant name together with the IfxCommonProvider assembly.
            BravoZa.Function Fn = ParentDesigner.InputObject as BravoZa.Function;
            BravoZa.DataConn dataConn = Fn.Parent as BravoZa.DataConn;

            if (dataConn == null || dataConn.VsConnInst == null)
                return false;
            //subsystem check
            if (String.Compare(dataConn.VsConnInst.DataConn.DbPlatformName, "IDS/UNIX64", true) == 0 || String.Compare(dataConn.VsConnInst.DataConn.DbPlatformName, "Informix", true) == 0 || String.Compare(dataConn.VsConnInst.DataConn.DbPlatformName, "IDS", true) == 0 || (String.Compare(dataConn.VsConnInst.DataConn.InvariantName, "IBM.Data.Informix", true) == 0 && dataConn.VsConnInst.VsProviderInst.AssemblyName.Trim().Equals("IfxCommonProvider")))
                return false;

            // A closed connection is opened here so that ServerVersion can be read, and it is not
            // closed again.
            System.Data.Common.DbConnection cn = dataConn.VsConnInst.DbConnectionInst;
            if (cn.State == System.Data.ConnectionState.Closed)
                cn.Open();

            int major = 0;
            int minor = 0;

            // call the utility function to get the major minor version based on the date.
            UIUtilities.getDBMajorMinorVersion(cn.ServerVersion, out major, out minor);

            // OS390 depends on the provider's feature check, and UW needs version 9.7 or later, so
            // 9.7 and 10.1 give true while 9.5 gives false; any other platform gives false.
            if (String.Compare(dataConn.VsConnInst.DataConn.DbPlatformName, "OS390", true) == 0)
            {
                // defect fix 13692 for zos spf5 and above versions
                if (VSProviderFactory.isZOSFeatureSupported((IBM.Data.DB2.DB2Connection)cn, ProviderFeature.GENERAL_ZOS_d2d_E_10.ToString().ToUpperInvariant()))
                    return true;
                else
                    return false;

            }
            else if (String.Compare(dataConn.VsConnInst.DataConn.DbPlatformName, "UW", true) == 0)
            {
                // trillion secs supported with DB2 LUW V9.7 FP3 and above releases. FP3 doesnt have an overall server version. 
                //If the overall server version is >=9.7.3 then FP3 is applied. - defect 7592

                if (major > 9 || (major == 9 && minor >= 7))
                    return true;
                else
                    return false;

            }
            return false;
       }
    }
}

//+++++++++++++++++++++++++++++++++End of File++++++++++++++++++++++++++++++++++++++++++
