/*
 * Drives the main page of the stored procedure designer: an identification section, a parameter
 * section, an options property grid that is kept only for OS390 connections, and a code editor for
 * the procedure body. InitializeTheChildren takes SPManager from the parent SPDesigner and wires
 * the widget events. PostInitialize relies on that SPManager to load the body, then either removes
 * the options section or builds its property object from the connection XML, and leaves the
 * parameter grid to be filled on first expand or before a script runs. FromObject and ToObject
 * copy data between the StoredProcedure input object and the widgets, and a flag stops ToObject
 * from writing back while FromObject is loading. A non-null fullSource marks debug mode, in which
 * the editor shows the header as well as the body and ToObject strips the header off again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.Tools.Provider.Common;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Sp;
using System.Reflection;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.GUI.Designers.SP
{
    /// <summary>
    /// Main view of the stored procedure designer.
    /// This view holds the identification, parameter, z/OS options and body sections
    /// of the stored procedure.
    /// </summary>
    ///
    [global::System.Reflection.Obfuscation(ApplyToMembers = false, Feature = "renaming", Exclude = true)]
    public class SPMainView : ScriptCodeEditorView
    {
        /// <summary>
        /// Manager of the stored procedure designer
        /// </summary>
        private VSSPManager SPManager;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        internal DB2SQLParserAnalyzer SQLParserAnalyzer;
        private System.Windows.Forms.ImageList imageList1;
        private IBMVSIDECodeEditor ibmvsideCodeEditor1;
        private SPIDWidget spidWidget1;
        /// <summary>
        /// Editor view cached by PostInitialize. ToObject reads the body from it and leaves
        /// sp.SQLBody unchanged while it is null.
        /// </summary>
        internal CodeView m_cw;
        /// <summary>
        /// True while FromObject is filling the widgets. ToObject returns at once while it is set,
        /// so change events raised by the widgets during loading (which reach signatureModifier and
        /// then ToObject) do not write half-loaded values back into the procedure.
        /// </summary>
        internal bool m_fromObjectIsBeingCalled;
        private PropertyControlWidget propertyControlWidget1;
        public SPParamWidge spParamWidge1;
        /// <summary>
        /// Options property object that PostInitialize creates, the V7 class for OS390 with
        /// DB_VERSION_7 and the base class otherwise. ToObject re-reads it from the grid's
        /// PropertyClass and copies its OS390SetupObject onto the procedure.
        /// </summary>
        private OS390SPOptionProperties m_os390Properties;
        /// <summary>
        /// Complete procedure source captured by StartDebugMode. A non-null value is the only
        /// debug-mode state in this class, and SetCodeDisplayMode uses it to find the offset where
        /// the body starts.
        /// </summary>
        private string fullSource;
        /// <summary>
        /// Set in FromObject from the provider's InCompleteSP feature. When true, debug mode swaps
        /// the whole editor text through SetIDSText and RemoveIDSText instead of inserting and
        /// removing a header, and PostInitialize disables the comment box.
        /// </summary>
        private bool informixSupported;
        /// <summary>
        /// Editor text saved when the SHOW_ALL display is entered on the informixSupported path.
        /// HEADER_HIDDEN restores it and clears it, and ToObject uses it as the body while the
        /// designer is in debug mode.
        /// </summary>
        private string informixSPBody;
        /// <summary>
        /// Constructor
        /// </summary>
        public SPMainView()
            : base() 
        {
            // Creates the four section widgets, which every later method uses.
            InitializeComponent();
            // Set the XML Root Tag
            XMLManagerRootTagName = "SP_MAIN_VIEW_ROOT";
        }


        /// <summary>
        /// Runs before PostInitialize, which reads SPManager.OS390 and so depends on the reference
        /// set here. Any exception is written to both traces, and the remaining wiring after the
        /// failing step is skipped.
        /// </summary>
        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
            System.Object xmlNode;
            System.Object node;
            try
            {
                xmlNode = this.UserData[0];
                node = this.UserData[1];
                // Set the Reference for VSSPManager
                SPDesigner sPDesigner = this.ParentDesigner as SPDesigner;
                this.SPManager = sPDesigner.SPManager;
                this.spidWidget1.Initialize(this, null);
                this.spParamWidge1.Initialize(this, null);
                this.spidWidget1.ExpandInitially = true;
                this.ToolbarActivateImage = this.imageList1.Images[0];
                // Identification changes and parameter changes both go to signatureModifier, which
                // pushes the whole UI back into the input object.
                this.spidWidget1.ModifySignatureEvent += new SPIDWidget.SPIDWidgetEventHandler(this.signatureModifier);
                this.spidWidget1.OnDebugModeChangedHandler += new SPIDWidget.DebugModeChangedHandler(this.OnDebugModeChanged);
                this.spidWidget1.OnProcedureTypeChangedHandler += new SPIDWidget.ProcedureTypeChangedHandler(this.OnProcedureTypeChanged);
                this.spParamWidge1.OnParamChange += new SPParamWidge.SPParamWidgetEventHandler(this.signatureModifier);
                // Row removals and move up/down in the parameter grid call the grid's own
                // ModifySignature instead of this view's handler.
                this.spParamWidge1.spParamGridWidget1.OnAfterRemoveGridRowHandler += new ColumnsGridWidget.AfterRemoveGridRowEventHandler(this.spParamWidge1.spParamGridWidget1.ModifySignature);
                this.spParamWidge1.spParamGridWidget1.OnAfterMoveUpButtonClicked += new ColumnsGridWidget.AfterMoveUpEventHandler(this.spParamWidge1.spParamGridWidget1.ModifySignature);
                this.spParamWidge1.spParamGridWidget1.OnAfterMoveDownButtonClicked += new ColumnsGridWidget.AfterMoveDownEventHandler(this.spParamWidge1.spParamGridWidget1.ModifySignature);
                this.spParamWidge1.ExpandInitially = true;
                // The options widget is initialized and subscribed only for OS390 connections. On
                // other connections PostInitialize removes the whole section.
                if (this.SPManager.OS390)
                {
                    this.propertyControlWidget1.Initialize(this, null);
                    this.propertyControlWidget1.SelectedItemValueChanged += new PropertyControlWidget.SelectValueEventHandler(OS390Options_SelectedItemValueChanged);
                    // Replaces the 345x182 size set in InitializeComponent when the options
                    // section is present.
                    this.spidWidget1.Size = new Size(342, 186);

                }
                // Overrides the imageList1 image assigned above, so the stored procedure view
                // image is the one that stays.
                this.ToolbarActivateImage = DB2DesignerGraphics.GetStoredProcedureViewImage();
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(148,
                   (int)VsaiDB2Trace.Severity.ERROR, e.StackTrace);
            }
        }



        /// <summary>
        /// Loads option values from an OS390OPTIONS XML node into the property object held by the
        /// grid, then refreshes the grid. The cast follows the same platform/version test as
        /// PostInitialize, which created the object. If the grid holds no object of the expected
        /// class, nothing is loaded.
        /// </summary>
        private void initializeThePropertyClass(XmlNode node)
        {
            BravoZa.StoredProcedure sp;
            BravoZa.DataConn dataConn;
            OS390SPOptionProperties xMan=null;
            try
            {
                sp = this.ParentDesigner.InputObject as BravoZa.StoredProcedure;
                dataConn = sp.Parent as BravoZa.DataConn;
                if (dataConn.DbPlatformName.Equals("OS390") && dataConn.DbPlatformVersion.Equals("DB_VERSION_7"))
                {
                    xMan = this.propertyControlWidget1.PropertyClass as OS390SPOptionPropertiesV7;
                }
                else
                {
                    xMan = this.propertyControlWidget1.PropertyClass as OS390SPOptionProperties;
                }
                if (xMan!=null)
                {
                    xMan.InitializeTheProperties(node);
                    this.propertyControlWidget1.RefreshProperty();
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(149,
                   (int)VsaiDB2Trace.Severity.ERROR, e.StackTrace);
            }
      }

        void OS390Options_SelectedItemValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Visible is always true. Execute stays enabled only when the input is a procedure whose
        /// parent is a DataConn, when the schema combo is not blank on a provider that requires a
        /// schema (SPRequireSchema), and when the specific name is not blank on a connection that
        /// is neither OS390 nor IDS.
        /// </summary>
        public void QueryStatusExecute(out bool visible, out bool enabled)
        {
            visible = true;
            enabled = true;

            StoredProcedure sp = this.ParentDesigner.InputObject as StoredProcedure;
            DataConn dataConn = sp != null ? sp.Parent as DataConn : null;
            if (dataConn != null)
            {
                if (dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(IBM.Data.Tools.Provider.Common.ProviderFeature.SPRequireSchema) &&
                   spidWidget1.ControlSpSchemaNameComboBox.SchemaBoxComboBox.Text.Trim().Length == 0)
                {
                    enabled = false;
                }

                if (!SPManager.OS390 && !SPManager.IDS && spidWidget1.ControlSPSpecificNameTextBox.Text.Trim().Length == 0)
                {//  no need to check Specific Name field is Os390 is selected
                    enabled = false;
                    return;
                }
            }
            else
            {
                // Without a procedure or a connection there is nothing to run against, so Execute
                // is disabled.
                enabled = false;
            }
        }

        /// <summary>
        /// Debug is hidden and disabled when the debug mode is DISABLE. In every other mode it follows
        /// the same rules as Execute.
        /// </summary>
        public void QueryStatusDebug(out bool visible, out bool enabled)
        {
            visible = true;
            enabled = true;

            // If the identification widget does not exist, both outputs stay true.
            if (this.spidWidget1 != null)
            {
                if (this.spidWidget1.DebugModeComboBox.Text.Equals(StoredProcedure.DebugModeOptions.DISABLE.ToString()))
                {
                    visible = false;
                    enabled = false;
                    return;
                }
                else
                {
                    // Any mode other than DISABLE falls through to the Execute rules, so Debug is
                    // enabled only when Execute would be.
                    this.QueryStatusExecute(out visible, out enabled);
                }
            }
        }

        /// <summary>
        /// Locks twelve named build and option properties, then unlocks them again only when the
        /// procedure's stored ProcedureType matches the localized EXTERNAL string, ignoring case.
        /// It then refreshes the grid. The test reads proc.OS390SetupObject, not the identification
        /// combo that EnableDisable_zOS_Section reads.
        /// </summary>
        public void EnableDisable_zOSProperties()
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceInfo);

                BravoZa.StoredProcedure proc = this.ParentDesigner.InputObject as BravoZa.StoredProcedure;
                BravoZa.DataConn dataConn = proc.Parent as BravoZa.DataConn;
                OS390SPOptionProperties xMan=null;

                if (dataConn.DbPlatformName.Equals("OS390") && dataConn.DbPlatformVersion.Equals("DB_VERSION_7"))
                {
                    xMan = this.propertyControlWidget1.PropertyClass as OS390SPOptionPropertiesV7;
                }
                else
                {
                    xMan = this.propertyControlWidget1.PropertyClass as OS390SPOptionProperties;
                }

                // With no property object of the expected class there is nothing to lock, and the
                // method returns before the refresh.
                if (xMan == null)
                {
                    return;
                }

                // Builds the command list lazily when it is empty, so the Contains checks below
                // can find the properties.
                if (xMan.PropertyCommands.Count == 0)
                {
                    xMan.AddPropertyCommands();
                }

                // Unless the provider supports only the native type, the procedure type field is
                // enabled and forced to EXTERNAL, the same step EnableDisable_zOS_Section
                // performs.
                if (dataConn != null && dataConn.VsConnInst != null &&
                    !dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.SPSupportsNativeTypeOnly))
                {
                    spidWidget1.EnableProcedureTypeField(true);
                    spidWidget1.ControlProcedureTypeComboBox.Text = CNLS.loadString("OS390_EXTERNAL");
                }

                // Every property is locked first, so NATIVE or any unrecognized type leaves all of
                // them read-only. Names that are missing from the command list are skipped.
                if (xMan.PropertyCommands.Contains("BindOptions"))
                {
                    xMan.PropertyCommands["BindOptions"].ReadOnly = true;
                }

                if (xMan.PropertyCommands.Contains("BuildOwner"))
                {
                    xMan.PropertyCommands["BuildOwner"].ReadOnly = true;
                }

                if (xMan.PropertyCommands.Contains("BuildUtility"))
                {
                    xMan.PropertyCommands["BuildUtility"].ReadOnly = true;
                }

                if (xMan.PropertyCommands.Contains("CompileOptions"))
                {
                    xMan.PropertyCommands["CompileOptions"].ReadOnly = true;
                }

                if (xMan.PropertyCommands.Contains("LinkOptions"))
                {
                    xMan.PropertyCommands["LinkOptions"].ReadOnly = true;
                }

                if (xMan.PropertyCommands.Contains("PreCompileOptions"))
                {
                    xMan.PropertyCommands["PreCompileOptions"].ReadOnly = true;
                }

                if (xMan.PropertyCommands.Contains("PreLinkOptions"))
                {
                    xMan.PropertyCommands["PreLinkOptions"].ReadOnly = true;
                }

                if (xMan.PropertyCommands.Contains("RuntimeOptions"))
                {
                    xMan.PropertyCommands["RuntimeOptions"].ReadOnly = true;
                }

                if (xMan.PropertyCommands.Contains("ExternalUtility"))
                {
                    xMan.PropertyCommands["ExternalUtility"].ReadOnly = true;
                }

                if (xMan.PropertyCommands.Contains("StayResident"))
                {
                    xMan.PropertyCommands["StayResident"].ReadOnly = true;
                }

                if (xMan.PropertyCommands.Contains("Collid"))
                {
                    xMan.PropertyCommands["Collid"].ReadOnly = true;
                }

                if (xMan.PropertyCommands.Contains("ExternalName"))
                {
                    xMan.PropertyCommands["ExternalName"].ReadOnly = true;
                }

                // The last argument true makes the comparison ignore case, so "external" and
                // "EXTERNAL" both unlock the properties.
                if (string.Compare(proc.OS390SetupObject.ProcedureType,CNLS.loadString("OS390_EXTERNAL"), true) == 0)
                {

                    if (xMan.PropertyCommands.Contains("BindOptions"))
                    {
                        xMan.PropertyCommands["BindOptions"].ReadOnly = false;
                    }
                    if (xMan.PropertyCommands.Contains("BuildOwner"))
                    {
                        xMan.PropertyCommands["BuildOwner"].ReadOnly = false;
                    }
                    if (xMan.PropertyCommands.Contains("BuildUtility"))
                    {
                        xMan.PropertyCommands["BuildUtility"].ReadOnly = false;
                    }
                    if (xMan.PropertyCommands.Contains("CompileOptions"))
                    {
                        xMan.PropertyCommands["CompileOptions"].ReadOnly = false;
                    }
                    if (xMan.PropertyCommands.Contains("LinkOptions"))
                    {
                        xMan.PropertyCommands["LinkOptions"].ReadOnly = false;
                    }
                    if (xMan.PropertyCommands.Contains("PreCompileOptions"))
                    {
                        xMan.PropertyCommands["PreCompileOptions"].ReadOnly = false;
                    }
                    if (xMan.PropertyCommands.Contains("PreLinkOptions"))
                    {
                        xMan.PropertyCommands["PreLinkOptions"].ReadOnly = false;
                    }
                    if (xMan.PropertyCommands.Contains("RuntimeOptions"))
                    {
                        xMan.PropertyCommands["RuntimeOptions"].ReadOnly = false;
                    }
                    if (xMan.PropertyCommands.Contains("ExternalUtility"))
                    {
                        xMan.PropertyCommands["ExternalUtility"].ReadOnly = false;
                    }
                    if (xMan.PropertyCommands.Contains("StayResident"))
                    {
                        xMan.PropertyCommands["StayResident"].ReadOnly = false;
                    }
                    if (xMan.PropertyCommands.Contains("Collid"))
                    {
                        xMan.PropertyCommands["Collid"].ReadOnly = false;
                    }
                    if (xMan.PropertyCommands.Contains("ExternalName"))
                    {
                        xMan.PropertyCommands["ExternalName"].ReadOnly = false;
                    }

                }

                // Refreshes the grid so that it shows the new read-only states.
                this.propertyControlWidget1.RefreshProperty();
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceError, e.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceInfo);
        }

        /// <summary>
        /// Builds the page once the children exist. It expands the parameter section, loads the
        /// body into the editor, and sets up or removes the options section. On OS390 it syncs that
        /// section with the procedure type. Finally it collapses the parameter section and hooks
        /// its lazy fill. Any exception is logged, and the remaining steps are skipped.
        /// </summary>
        protected override void PostInitialize()
        {
            XmlDocument doc;
            XmlNode node;
            DataConn dataConn = null;

            try
            {
                this.F1HelpKeyword = "vs.ibmdb.dsgnr.procedure";
                Collapse(this.spParamWidge1, false);

                // Caches the editor view in m_cw for later use by ToObject.
                this.m_cw = GetCodeEditor(this.ibmvsideCodeEditor1.Name);
                BravoZa.StoredProcedure sp = this.ParentDesigner.InputObject as BravoZa.StoredProcedure;
                // if the SP is not a .db2 sp, need to Locate the BEGIN END sp body
                if (sp != null)
                {
                    // The body is trimmed to its BEGIN/END part only when the procedure reports
                    // that this has not been done yet, so a body that has already been located is
                    // not cut a second time.
                    if(!sp.isBodySPLocated)
                        sp.SQLBody = IBMVSDesignerUtilities.LocateSPBody(sp.SQLBody);
                    dataConn = sp.Parent as BravoZa.DataConn;
                    if (this.m_cw != null)
                    {
                        this.m_cw.SetText(sp.SQLBody);
                        if(dataConn != null && dataConn.VsConnInst != null)
                        {
                            this.m_cw.SetLanguageService(dataConn.VsConnInst.GetDefaultLangService); 
                        }
                        // When the provider supports HostExtractions and the procedure has a
                        // non-empty ModuleName, the body becomes read-only and the identification
                        // section is disabled.
                        if (dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.HostExtractions) && (sp != null) && (sp.ModuleName != null) && (sp.ModuleName.Length > 0))
                        {
                            this.m_cw.SetReadOnly(true); 
                            this.spidWidget1.Enabled = false;
                        }
                    }
                }

                // The view is hidden while the options section is removed and shown again
                // afterwards.
                if (!this.SPManager.OS390)
                {
                    this.Visible = false;
                    this.RemoveSection(this.propertyControlWidget1);
                    this.Visible = true;
                }
                else
                {
                    // The section is expanded, row 1 of its grandparent TableLayoutPanel is made
                    // 50 pixels taller, and the section is collapsed again.
                    Collapse(this.propertyControlWidget1, false);

                    TableLayoutPanel table = this.propertyControlWidget1.Parent.Parent as TableLayoutPanel;
                    table.RowStyles[1].Height += 50;
                    Collapse(this.propertyControlWidget1, true);

                    // Without connection XML the method returns here. That skips the parameter
                    // enablement, the property object, the procedure type sync and the final
                    // collapse/click hookup.
                    if (DataConnectionXML == null || DataConnectionXML.Trim().Length == 0)
                    {
                        return;
                    }

                    // When the procedure was opened to add a version (ADD_VERSION), whose
                    // parameters must stay those of the procedure, the parameter section is
                    // disabled and collapsed.
                    if (sp.MenuInvoked == StoredProcedure.InvocationMenus.ADD_VERSION)
                    {
                        this.spParamWidge1.Enabled = false;
                        Collapse(spParamWidge1, true);

                    }
                    else
                    {
                        this.spParamWidge1.Enabled = true;
                        Collapse(spParamWidge1, false);
                    }

                    // SPManager and the property object created next share the procedure's setup
                    // object.
                    SPManager.OS390SetUpObject = sp.OS390SetupObject;
                    if (dataConn.DbPlatformName.Equals("OS390") && dataConn.DbPlatformVersion.Equals("DB_VERSION_7"))
                    {
                        m_os390Properties = new OS390SPOptionPropertiesV7(SPManager.OS390SetUpObject);
                    }
                    else
                    {
                        m_os390Properties = new OS390SPOptionProperties(SPManager.OS390SetUpObject);
                    }
                    // PropertyClass is the object that initializeThePropertyClass,
                    // EnableDisable_zOSProperties and ToObject read back from the grid.
                    this.propertyControlWidget1.PropertyClass = this.m_os390Properties;

                    doc = new XmlDocument();
                    doc.LoadXml(DataConnectionXML);
                    // Options come from the OS390OPTIONS child of the connection XML. When that
                    // child is absent, they come from the connection info that Model returns for
                    // the DBCONNNAME attribute. In each case, defaults are also applied unless the
                    // designer is in ALTER mode.
                    node = doc.SelectSingleNode("DATACONNECTION/OS390OPTIONS");
                    if (node != null)
                    {
                        this.initializeThePropertyClass(node);
                        // Compares the enum names as strings, case-sensitively. Only a mode other
                        // than ALTER also receives the defaults from the node.
                        if (string.Compare(ParentDesigner.Mode.ToString(), IBMVSCodeGenerator.CodeGeneratorMode.ALTER.ToString(), false) != 0)
                        {
                            m_os390Properties.SetDefaultOS390Options(node);
                        }
                    }
                    else
                    {
                        doc = new XmlDocument();
                        doc.LoadXml(DataConnectionXML);
                        node = doc.SelectSingleNode("DATACONNECTION/OS390OPTIONS");
                        if (node != null)
                        {
                            this.initializeThePropertyClass(node);

                            if (string.Compare(ParentDesigner.Mode.ToString(), IBMVSCodeGenerator.CodeGeneratorMode.ALTER.ToString(), false) != 0)
                            {
                                m_os390Properties.SetDefaultOS390Options(node);
                            }
                        } 
                        else
                        {
                            try
                            {
                                // Fallback source: the connection name read from the DBCONNNAME
                                // attribute of the root element is used to fetch an OS390OPTIONS
                                // document from a new master Model. If this fails, the property
                                // object keeps its constructed values.
                                XmlNode connNode = doc.SelectSingleNode("/DATACONNECTION");
                                string connName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetXmlAttribute(connNode, ".", "DBCONNNAME");
                                Model model = Model.createMaster(null);
                                string connZosXMLStr = model.getzOSConnectionInfoString(connName);

                                XmlDocument connZos = new XmlDocument();
                                connZos.LoadXml(connZosXMLStr);
                                XmlNode connZoSNode = connZos.SelectSingleNode("/OS390OPTIONS");
                                if (connZoSNode != null)
                                {
                                    this.initializeThePropertyClass(connZoSNode);
                                    if (string.Compare(ParentDesigner.Mode.ToString(), IBMVSCodeGenerator.CodeGeneratorMode.ALTER.ToString(), false) != 0)
                                    {
                                        m_os390Properties.SetDefaultOS390Options(connZoSNode);
                                    }
                                }
                            }
                            catch (Exception )
                            {
                                //default zOS props synched with the defaults of the dialog--> dont need to do anything here.
                            }
                        }
                    }
                }

                // Runs after the property object exists, so that the section's enabled and
                // collapsed state matches the procedure type combo.
                if (this.SPManager.OS390)
                {
                    this.EnableDisable_zOS_Section();
                }

                if (informixSupported)
                {//if this is informix disable comment testbox because informix does not allow comments in the body of sps for debugging
                    this.spidWidget1.ControlSPCommentTextBox.Enabled = false;
                }
                
                //collapse the SP Params section
                try
                {
                    // Collapses the parameter section. A failure here is ignored, so the click
                    // handler below is still attached.
                    this.Collapse(this.spParamWidge1, true);
                }
                catch { }

                // Populate the Parameter section when the user opens it
                this.spParamWidge1.CollapseExpandButton.Click += new EventHandler(this.OnCollapseExpandButtonClick);
		  
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(150,
                   (int)VsaiDB2Trace.Severity.ERROR, e.StackTrace);
            }
        }

        #region IBMVSWidgetCore Members

        /// <summary>
        /// property to return a SQLParserAnalyzer object
        /// </summary>
        public override LandaNexQLAnalyzer SQLAnalyzer
        {
            get
            {
                return this.m_sqlAnalyzer;
            }
            set
            {
                this.m_sqlAnalyzer = value;
            }
        }

        /// <summary>
        /// Implementation of Canonical - Model to XML operation
        /// </summary>
        public override void ToXML()
        {
        }

        /// <summary>
        /// Implementation of Canonical - XML to Model operation
        /// </summary>
        public override void FromXML()
        {
        }

        /// <summary>
        /// Set NLSer strings to the controls
        /// </summary>
        public override void NLSize()
        {
            // Accesselize copies these captions into the accessible names, so those names carry
            // whatever caption is set when it runs.
            this.ibmvsideCodeEditor1.TitleCaption = CNLS.loadString("SP_PROC_BODY");
            this.spParamWidge1.TitleCaption = CNLS.loadString("SP_PARAM_SECTION_TITLE");
            this.propertyControlWidget1.TitleCaption = CNLS.loadString("OS390_OPTIONS_SECTION");
            this.DesignerTitle = CNLS.loadString("SP_MAIN_VIW_TITLE");
        }

        /// <summary>
        /// Set Accessibility attributes of the controls
        /// </summary>
        public override void Accesselize()
        {
            this.spidWidget1.Accesselize();
            this.spParamWidge1.Accesselize();
            this.ibmvsideCodeEditor1.Accesselize();

            // Uses the section caption as both the accessible name and the accessible description.
            this.spParamWidge1.AccessibleName = this.spParamWidge1.TitleCaption;
            this.spParamWidge1.AccessibleDescription = this.spParamWidge1.TitleCaption;

            this.ibmvsideCodeEditor1.AccessibleName = this.ibmvsideCodeEditor1.TitleCaption;
            this.ibmvsideCodeEditor1.AccessibleDescription = this.ibmvsideCodeEditor1.TitleCaption;

            this.propertyControlWidget1.AccessibleName = this.propertyControlWidget1.TitleCaption;
            this.propertyControlWidget1.AccessibleDescription = this.propertyControlWidget1.TitleCaption;
        }

        /// <summary>
        /// This method takes this Core class and populates the UI with data
        /// </summary>
        public override void FromObject(Core obj)
        {
            // Fills the identification section, the editor and, once a script has executed, the
            // parameter grid from the procedure. The flag is raised for the duration of the load,
            // and the connection features are read at the end. Exceptions are logged and do not
            // propagate.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceInfo);

            try
            {
                m_fromObjectIsBeingCalled = true;
                BravoZa.StoredProcedure sp = obj as BravoZa.StoredProcedure;

                object[] po = ParentDesigner.UserData;
                // When the designer's UserData has at least three entries and the procedure has no
                // name, the third entry (index 2) becomes the name. A non-string entry throws
                // inside the try.
                if (po != null && po.Length >= 3)
                {
                    if (sp.Name == null || sp.Name.Trim().Length == 0)
                    {
                        sp.Name = (string)po[2];
                    }
                }
                spidWidget1.FromObject(sp);
                CodeView cw = GetCodeEditor(this.ibmvsideCodeEditor1.Name);
                // the frame work may have manipulated the cw.. no need to re-set the body.
                if (cw != null)
                {
                    // Sets the text only when it differs from the procedure body, so an editor
                    // whose text already matches is left alone.
                    if (cw.GetText() != sp.SQLBody)
                    {
                        cw.SetText(sp.SQLBody);
                    }
                }

                // Before any script has run, the parameter grid is left to populateSPParamWidget,
                // which fills it on first expand or before execution.
                if (((SPDesigner)ParentDesigner).scriptExecuted)
                {//update params Widget once the script has been executed
                    spParamWidge1.FromObject(sp);
                }
                m_fromObjectIsBeingCalled = false;

                DataConn dataconn = sp.Parent as DataConn;
                if (dataconn != null)
                {
                    // Reads the InCompleteSP feature, which selects the whole-text swap path in
                    // SetCodeDisplayMode and disables the comment box in PostInitialize.
                    informixSupported = dataconn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.InCompleteSP);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceError, e.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceInfo);
        }


        /// <summary>
        /// This method takes the UI and populates the passed in Core object with data from the UI
        /// </summary>
        public override void ToObject(Core obj)
        {
            // Writes the identification section, the parameters, the editor body and the options
            // setup object into the procedure. It is skipped entirely while FromObject is loading.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceInfo);

            if (m_fromObjectIsBeingCalled)
            {
                return;
            }

            BravoZa.StoredProcedure sp = obj as BravoZa.StoredProcedure;
            try
            {
                // Identification and parameters are written before the body, so the body step is
                // the last to change SQLBody.
                spidWidget1.ToObject(sp);
                spParamWidge1.ToObject(sp);
                

                if (this.m_cw != null)
                {
                    SPDesigner designer = this.ParentDesigner as SPDesigner;
                    // In debug mode the editor holds the header as well as the body. The saved
                    // informixSPBody is used when the procedure has a ProcID and a saved body
                    // exists. Otherwise the body is located again inside the editor text.
                    if (designer != null && designer.InDebugMode())
                    {
                        // We need to strip the header off again
                        if (sp.ProcID != null && sp.ProcID.Length > 0 && informixSPBody != null)
                        {
                            sp.SQLBody = informixSPBody;
                        }
                        else
                        {
                            sp.SQLBody = IBMVSDesignerUtilities.LocateSPBody(this.m_cw.GetText());
                        }
                    }
                    else
                    {
                        // Outside debug mode the editor holds only the body, so its text is stored
                        // unchanged.
                        sp.SQLBody = this.m_cw.GetText();
                    }
                }
                DataConn dataconn = sp.Parent as DataConn;
                // Uses the same platform/version test as PostInitialize, so the cast matches the
                // class that was created there. A mismatch yields null, and the setup object is
                // then left unchanged.
                if (dataconn.DbPlatformName.Equals("OS390") && dataconn.DbPlatformVersion.Equals("DB_VERSION_7"))
                {
                    m_os390Properties = this.propertyControlWidget1.PropertyClass as OS390SPOptionPropertiesV7;
                }
                else
                {
                    m_os390Properties = this.propertyControlWidget1.PropertyClass as OS390SPOptionProperties;
                }
                
                if (m_os390Properties!=null)
                {
                    sp.OS390SetupObject = m_os390Properties.OS390SetupObject;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceError, e.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceInfo);
        }

        #endregion

        /// <summary>
        ///function to handle change in debug mode
        /// </summary>
        private void OnDebugModeChanged() 
        {

            
        }

        /// <summary>
        /// A change of procedure type re-syncs the options section and the debug mode list with the
        /// new type.
        /// </summary>
        private void OnProcedureTypeChanged() 
        {
            EnableDisable_zOS_Section();
        }

        /// <summary>
        ///Updates the stored procedure when its signature has been modified
        /// </summary>
        private void signatureModifier(object sender, EventArgs args)
        {
            try
            {
                // Pushes the whole UI into the input object, then sets the type-level
                // Parameter.m_ID to the current parameter count. For example, a procedure with
                // three parameters leaves m_ID at 3.
                ToObject(ParentDesigner.InputObject);
                StoredProcedure sp = ParentDesigner.InputObject as StoredProcedure;
                if (sp != null)
                {
                    DataConn dataConn = sp.Parent as DataConn;
                    Parameter.m_ID = sp.ParamList.Count;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceError, e.StackTrace);
            }
        }
        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, then lets the base
            // class release its own resources.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SPMainView));
            this.spidWidget1 = new SPIDWidget();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ibmvsideCodeEditor1 = new IBMVSIDECodeEditor();
            this.propertyControlWidget1 = new PropertyControlWidget();
            this.spParamWidge1 = new SPParamWidge();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            // 
            // ibmvsideCodeEditor1
            // 
            this.ibmvsideCodeEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ibmvsideCodeEditor1.CodeGenerator = null;
            this.ibmvsideCodeEditor1.CollapseExpandButton = null;
            this.ibmvsideCodeEditor1.DataConnectionXML = null;
            this.ibmvsideCodeEditor1.ExpandInitially = false;
            this.ibmvsideCodeEditor1.IncludeConnectionXML = true;
            this.ibmvsideCodeEditor1.Location = new System.Drawing.Point(11, 802);
            this.ibmvsideCodeEditor1.MasterModelDOM = null;
            this.ibmvsideCodeEditor1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.ibmvsideCodeEditor1.ModelDOMXpath = null;
            this.ibmvsideCodeEditor1.Name = "ibmvsideCodeEditor1";
            this.ibmvsideCodeEditor1.OriginalMasterModelDOM = null;
            this.ibmvsideCodeEditor1.Sectionlize = true;
            this.ibmvsideCodeEditor1.Size = new System.Drawing.Size(298, 287);
            this.ibmvsideCodeEditor1.TabIndex = 3;
            this.ibmvsideCodeEditor1.UIManager = null;
            this.ibmvsideCodeEditor1.Value = null;
            this.ibmvsideCodeEditor1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // spidWidget1
            // 
            this.spidWidget1.AutoSize = true;
            this.spidWidget1.CodeGenerator = null;
            this.spidWidget1.CollapseExpandButton = null;
            this.spidWidget1.DataConnectionXML = null;
            this.spidWidget1.ExpandInitially = false;
            this.spidWidget1.IncludeConnectionXML = true;
            this.spidWidget1.Location = new System.Drawing.Point(33, 4);
            this.spidWidget1.MasterModelDOM = null;
            this.spidWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.spidWidget1.ModelDOMXpath = null;
            this.spidWidget1.Name = "spidWidget1";
            this.spidWidget1.OriginalMasterModelDOM = null;
            this.spidWidget1.Sectionlize = true;
            this.spidWidget1.Size = new System.Drawing.Size(345, 182);
            this.spidWidget1.TabIndex = 0;
            this.spidWidget1.UIManager = null;
            this.spidWidget1.Value = null;
            this.spidWidget1.XMLManagerRootTagName = "SP_IDENTIFICATION";
            // 
            // propertyControlWidget1
            // 
            this.propertyControlWidget1.CodeGenerator = null;
            this.propertyControlWidget1.CollapseExpandButton = null;
            this.propertyControlWidget1.DataConnectionXML = null;
            this.propertyControlWidget1.ExpandInitially = false;
            this.propertyControlWidget1.IncludeConnectionXML = true;
            this.propertyControlWidget1.Location = new System.Drawing.Point(11, 290);
            this.propertyControlWidget1.MasterModelDOM = null;
            this.propertyControlWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.propertyControlWidget1.ModelDOMXpath = null;
            this.propertyControlWidget1.Name = "propertyControlWidget1";
            this.propertyControlWidget1.OriginalMasterModelDOM = null;
            this.propertyControlWidget1.PropertyClass = null;
            this.propertyControlWidget1.Sectionlize = true;
            this.propertyControlWidget1.Size = new System.Drawing.Size(400, 206);
            this.propertyControlWidget1.TabIndex = 1;
            this.propertyControlWidget1.UIManager = null;
            this.propertyControlWidget1.Value = null;
            this.propertyControlWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // spParamWidge1
            // 
            this.spParamWidge1.AutoSize = true;
            this.spParamWidge1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.spParamWidge1.CodeGenerator = null;
            this.spParamWidge1.CollapseExpandButton = null;
            this.spParamWidge1.DataConnectionXML = null;
            this.spParamWidge1.ExpandInitially = false;
            this.spParamWidge1.IncludeConnectionXML = true;
            this.spParamWidge1.Location = new System.Drawing.Point(3, 513);
            this.spParamWidge1.MasterModelDOM = null;
            this.spParamWidge1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.spParamWidge1.ModelDOMXpath = null;
            this.spParamWidge1.Name = "spParamWidge1";
            this.spParamWidge1.OriginalMasterModelDOM = null;
            this.spParamWidge1.Sectionlize = true;
            this.spParamWidge1.Size = new System.Drawing.Size(579, 283);
            this.spParamWidge1.TabIndex = 2;
            this.spParamWidge1.UIManager = null;
            this.spParamWidge1.Value = null;
            this.spParamWidge1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // SPMainView
            // 
            this.Controls.Add(this.spParamWidge1);
            this.Controls.Add(this.propertyControlWidget1);
            this.Controls.Add(this.ibmvsideCodeEditor1);
            this.Controls.Add(this.spidWidget1);
            this.Name = "SPMainView";
            this.Size = new System.Drawing.Size(585, 1200);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

		/// <summary>
		/// Keys.ToString lists the key before its modifiers, so Alt+S gives "S, ALT" after
		/// upper-casing and this returns "S". A value with no comma, such as a key without
		/// modifiers, returns null.
		/// </summary>
		string getKey (Keys keyData) 
		{
			string sKey = keyData.ToString().Trim().ToUpperInvariant();
			int nPos = sKey.IndexOf(",");
			if ( -1 == nPos )
				return null;

			return sKey.Substring (0, nPos);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			// Requires "ALT" after the first position of the key text. For "S, Alt" the index is
			// 3, so the branch is taken.
			if ( 0 < keyData.ToString().ToUpperInvariant().IndexOf("ALT") )
			{
				string shortcutkey = getKey(keyData);

				// Adds the mnemonic marker, so Alt+S becomes "&S" and can match a caption in which
				// S is underlined.
				shortcutkey = "&" + shortcutkey;

				Trace.WriteLine(shortcutkey);

				// Captions are tried in a fixed order, and the first one that contains the
				// mnemonic gets focus. Except for the last three, the key also goes on to the base
				// handler afterwards.
				if ( CNLS.loadString("SP_DEFINITION_TITLE").ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1 )
				{
					this.spidWidget1.CollapseExpandButton.Focus();
				}
				else if ( CNLS.loadString("SP_PARAM_SECTION_TITLE").ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1 )
				{
					this.spParamWidge1.CollapseExpandButton.Focus();
				}
				else if ( CNLS.loadString("SP_PROC_BODY").ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1 )
				{
					this.ibmvsideCodeEditor1.CollapseExpandButton.Focus();
				}
				else if ( CNLS.loadString("SP_PARAM_PROPERTIES").ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1 )
				{
					this.spParamWidge1.columnPropertiesWidget1.ColumnProperty.PropertyGrid.Focus();
				}
				else if ( this.spParamWidge1.LabelParameterGrid.Text.ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1 )
				{
					// This label's own text is matched, not a resource string.
					this.spParamWidge1.spParamGridWidget1.gridColumns.SetFocus();
				}
				else if ( CNLS.loadString("DESIGNER_ADD").ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1 )
				{
					this.spParamWidge1.spParamGridWidget1.btnAdd.Focus();
				}
				else if ( CNLS.loadString("DESIGNER_DELETE").ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1 )
				{
					this.spParamWidge1.spParamGridWidget1.btnRemove.Focus();
				}
				else if ( CNLS.loadString("DESIGNER_MOVE_UP").ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1 )
				{
					this.spParamWidge1.spParamGridWidget1.btnUp.Focus();
				}
				else if ( CNLS.loadString("DESIGNER_MOVE_DOWN").ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1 )
				{
					this.spParamWidge1.spParamGridWidget1.btnDown.Focus();
				}
				else if ( CNLS.loadString("DESIGNER_IMPORT_BUTTON").ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1)
				{
					this.spParamWidge1.spParamGridWidget1.btnImport.Focus();
				}
				else if (CNLS.loadString("OS390_WLMENV_OPTION").ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1)
				{
					this.spidWidget1.ControlWLMEnvTextBox.Focus();
					// Returning true marks the key as handled, so the base handler never sees it.
					return true;
				}
				else if (CNLS.loadString("SP_ROUT_MODIFIER").ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1)
				{
					this.spidWidget1.DebugModeComboBox.Focus();
					return true;
				}
				else if (CNLS.loadString("SP_LIST_FILE_NAME").ToUpperInvariant().IndexOf(shortcutkey.ToUpperInvariant()) != -1)
				{
					this.spidWidget1.ControlNumResultSets.Focus();
					return true;
				}
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

        /// <summary>
        /// Sets the procedure type to EXTERNAL unless the provider supports the native type only.
        /// EXTERNAL enables the z/OS options section and removes the DISABLE debug mode. NATIVE
        /// collapses and disables the section and restores DISABLE. Any other type changes nothing.
        /// </summary>
        public void EnableDisable_zOS_Section()
        {
            
            try
            {
                //enable disable zOSOptions section here...
                //at this point propBuilder has been initialized from the datatype XML, 
                //some properties have become readonly based on that information.
                //during next call to refresh , properties property grid, a resetCommands function call would do it for us.
                //in addition to this certain fields also need to be disabled based on procedure type from sp identification section.
                //but since this function eventually calls refreshAll fields, we do not need a function toEnbale/Disable the other fields by design here.

                StoredProcedure proc = this.ParentDesigner.InputObject as StoredProcedure;
                // A missing input procedure throws here. Only the exception message is logged.
                DataConn dataConn = proc.Parent as DataConn;

                if (dataConn != null && dataConn.VsConnInst != null &&
                   !dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.SPSupportsNativeTypeOnly))
                {
                    spidWidget1.EnableProcedureTypeField(true);
                    spidWidget1.ControlProcedureTypeComboBox.Text = CNLS.loadString("OS390_EXTERNAL");
                }

                // Read after the possible forcing above, so a provider that is not native-only
                // always takes the EXTERNAL branch.
                String procedureType = spidWidget1.ControlProcedureTypeComboBox.Text;
                // Case-sensitive comparison, unlike the one in EnableDisable_zOSProperties. A type
                // matching neither EXTERNAL nor NATIVE falls through with no change.
                if (string.Compare(procedureType, CNLS.loadString("OS390_EXTERNAL"), false) == 0)
                {
                    this.propertyControlWidget1.Enabled = true;
                    Collapse(this.propertyControlWidget1, false);
                    spidWidget1.EnableSpecificNameField(false);
                    if (
                        spidWidget1.DebugModeComboBox.Items.Contains(StoredProcedure.DebugModeOptions.DISABLE.ToString()))
                    {
                        // Removing DISABLE means an EXTERNAL procedure cannot pick it.
                        // QueryStatusDebug hides Debug only when the combo text equals DISABLE.
                        spidWidget1.DebugModeComboBox.Items.Remove(StoredProcedure.DebugModeOptions.DISABLE.ToString());
                    }
                    // update list of params types
                    this.spParamWidge1.spParamGridWidget1.updateListOfParameterDataTypes();
                }
                else if (string.Compare(procedureType, CNLS.loadString("OS390_NATIVE"), false) == 0)
                {
                    Collapse(this.propertyControlWidget1, true);
                    this.propertyControlWidget1.Enabled = false;
                    spidWidget1.EnableSpecificNameField(true);
                    if (
                        !spidWidget1.DebugModeComboBox.Items.Contains(StoredProcedure.DebugModeOptions.DISABLE.ToString()))
                    {
                        spidWidget1.DebugModeComboBox.Items.Add(StoredProcedure.DebugModeOptions.DISABLE.ToString());
                    }
                    // Refreshes the data types offered in the parameter grid for the newly chosen
                    // procedure type.
                    this.spParamWidge1.spParamGridWidget1.updateListOfParameterDataTypes();
                }
            }
            catch (Exception le_Exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SSD).TraceError, le_Exc.Message);
            }
        }

        /// <summary>
        /// The two editor layouts: HEADER_HIDDEN shows only the body, and SHOW_ALL puts the header
        /// from fullSource back in front of it.
        /// </summary>
        internal enum CodeDisplayMode
        {
            HEADER_HIDDEN,
            SHOW_ALL
        }

        internal bool inDebugMode()
        {
            return (fullSource != null);
        }

        /// <summary>
        /// Captures the full source before switching the display, because SetCodeDisplayMode reads
        /// fullSource. A second call while already in debug mode does nothing.
        /// </summary>
        internal void StartDebugMode() 
        {
            if (!inDebugMode())
            {
                BravoZa.StoredProcedure sp = this.ParentDesigner.InputObject as BravoZa.StoredProcedure;

                fullSource = sp.GetSource();
                SetCodeDisplayMode(CodeDisplayMode.SHOW_ALL);
                SetReadOnlyCodeWindow(true);
            }
        }

        /// <summary>
        /// Restores HEADER_HIDDEN while fullSource is still set, because the header offset is
        /// computed from it. Only afterwards is fullSource cleared, which ends debug mode.
        /// </summary>
        internal void EndDebugMode()
        {
            if (inDebugMode())
            {
                SetCodeDisplayMode(CodeDisplayMode.HEADER_HIDDEN);
                SetReadOnlyCodeWindow(false);
                fullSource = null;
            }
        }

        /// <summary>
        /// index is the offset in fullSource where the body starts. SHOW_ALL inserts fullSource up
        /// to that offset at position 0,0 of the editor, and HEADER_HIDDEN removes text from the
        /// start up to the same offset. For example, a 40-character header gives index 40; SHOW_ALL
        /// inserts those 40 characters, and HEADER_HIDDEN takes them out again.
        /// </summary>
        private void SetCodeDisplayMode(CodeDisplayMode mode)
        {
            CodeView cw = this.GetCodeEditor(this.ibmvsideCodeEditor1.Name);

            if (cw != null)
            {
                string source = fullSource;
                long index = IBMVSDesignerUtilities.LocateSPBodyStart(source);

                switch (mode)
                {
                    case CodeDisplayMode.SHOW_ALL:
                        // On this path the whole text is swapped. The current body is saved in
                        // informixSPBody, and the editor is then given the full source.
                        if (informixSupported)
                        {
                            informixSPBody = cw.GetText();
                            cw.SetIDSText(source);
                        }
                        else
                        {
                            cw.InsertText(source.Substring(0, (int)index), 0, 0);
                        }
                        break;
                    case CodeDisplayMode.HEADER_HIDDEN:
                        // The saved body is restored only if one exists. If none was saved, the
                        // header is removed by offset, as on the other path.
                        if (informixSupported && informixSPBody != null)
                        {
                            cw.RemoveIDSText(informixSPBody);
                            informixSPBody = null;
                        }
                        else
                        {
                            cw.RemoveText(0, (int)index);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Does nothing when no editor view exists for the body widget.
        /// </summary>
        internal void SetReadOnlyCodeWindow(bool readOnly)
        {
            CodeView cw = this.GetCodeEditor(this.ibmvsideCodeEditor1.Name);

            if (cw != null)
            {
                cw.SetReadOnly(readOnly);
            }
        }
        /// <summary>
        /// Fills the parameter grid before a script runs, so the grid holds the procedure's
        /// parameters even if its section was never opened.
        /// </summary>
        public override void OnExecuteBeforeScript(object sender, IBMVSScriptEventArgs args)
        {
            populateSPParamWidget();
        }

        /// <summary>
        /// Loads the parameter grid once per designer, gated by the designer's viewActivated[0]
        /// flag. It loads from a clone of OriginalInputObject, not from the input object itself.
        /// The flag is set before loading, so a load that fails is not tried again.
        /// </summary>
        public void populateSPParamWidget() {
            if (!((SPDesigner)ParentDesigner).viewActivated[0])
            {
                ((SPDesigner)ParentDesigner).viewActivated[0] = true;
                spParamWidge1.FromObject((BravoZa.StoredProcedure)((SPDesigner)ParentDesigner).OriginalInputObject.Clone());
            }
        }

        /// <summary>
        /// Attached in PostInitialize and runs on every expand or collapse click, but only the
        /// first click fills the grid.
        /// </summary>
        public void OnCollapseExpandButtonClick(object sender, EventArgs e) {
            populateSPParamWidget();
        }
    }
}
