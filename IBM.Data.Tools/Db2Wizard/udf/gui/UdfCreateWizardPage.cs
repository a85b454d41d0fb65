/*
 * Adapts the inherited creation wizard to user-defined functions. It supplies UDF-specific
 * resource strings and help topics, arranges the return-type page for a scalar or a table result,
 * and keeps one SQL object, m_IBMDB2DataTypeObject, in step with the SQL text box.
 * ConfigureReturnTypeView runs first and ends by calling InitDB2InfoCallback, which creates that
 * SQL object and binds the return-column list. Validating the SQL page parses the edited text,
 * checks it against the return columns, then rebuilds the column list from the SQL's result
 * columns while keeping columns the user added by hand. The field m_IBMDB2DataTypeObjectParam
 * holds the column being worked on; most list handlers overwrite it, and later handlers rely on it
 * already being set.
 */
using System;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Db2Wizard.sp.gui;

namespace IBM.Data.Tools.Db2Wizard.udf.gui
{

    /// <summary>
    /// This widget is used to create a new UDF in a given schema.
    /// </summary>
    public class UdfCreateWizardPage : CreateSpWidget
    {
        /// <summary>
        /// Data object holding the info for the selected return column.
        /// </summary>
        private IbmDataObject m_IBMDB2DataTypeObjectParam;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public UdfCreateWizardPage()
        {
            // InitializeComponent only names, sizes and styles controls declared in the base
            // class, so those controls must already exist when it runs; the base constructor has
            // finished before this body starts.
            InitializeComponent();
        }

        /// <summary>
        /// Property returning the key of the specific description of the UDF.
        /// </summary>
        protected override string SpecificDescriptionKey
        {
            get
            {
                // Returns the resource key itself, not loaded text, unlike most of the text
                // properties below, which call CNLS.loadString.
                return "UDF_SPECIFIC_DESCRIPTION";
            }
        }

        /// <summary>
        /// This factory method is used to create the descriptor object for the UDF.
        /// </summary>
        /// <param name="aDBConnectionString"></param>
        /// <param name="aConnState"></param>
        /// <param name="aDBConnString"></param>
        /// <param name="aConnectionName"></param>
        /// <param name="aSPName"></param>
        /// <returns>The descriptor object</returns>
        protected override NameLengthLimits CreateDescriptor(string aDBConnectionString, string aConnState, string aDBConnString, string aConnectionName, string aSPName)
        {
            // Mind the argument order: aConnectionName is passed second, ahead of aConnState and
            // aDBConnString, while aDBConnectionString and aSPName keep the first and last places.
            return new SpDescriptorImpl(aDBConnectionString, aConnectionName, aConnState, aDBConnString, aSPName);
        }

        /// <summary>
        /// Returns the provider type name of the data type described by the row.
        /// </summary>
        /// <returns></returns>
        private string getSimpleDataTypeText(DataRow dr)
        {
            // first get the type
            return (((DB2Type)(dr["ProviderType"]))).ToString();
        }

        /// <summary>
        ///  Binds the help keywords and creates the SQL object of the new UDF.
        /// </summary>
        /// <param name="aDB2Type"></param>
        /// <param name="aIsXMLType"></param>
        /// <param name="aDB2UDTName"></param>
        /// <param name="aDB2UDTSchema"></param>
        private void InitDB2InfoCallback(string aDB2Type, string aIsXMLType, string aDB2UDTName, string aDB2UDTSchema)
        {
            // The page itself and all seven wizard pages get the same help keyword, so the help
            // topic stays the same whichever page is showing.
            ControlHelpBinder.SetHelpKeyword((Control)this, "vs.ibmdb.udfcreate");
            ControlHelpBinder.SetHelpKeyword((Control)this.WelcomePage, "vs.ibmdb.udfcreate");
            ControlHelpBinder.SetHelpKeyword((Control)this.NameWizardPage, "vs.ibmdb.udfcreate");
            ControlHelpBinder.SetHelpKeyword((Control)this.SQLPageMain, "vs.ibmdb.udfcreate");
            ControlHelpBinder.SetHelpKeyword((Control)this.TableWizardPage, "vs.ibmdb.udfcreate");
            ControlHelpBinder.SetHelpKeyword((Control)this.OptionsWizardPage, "vs.ibmdb.udfcreate");
            ControlHelpBinder.SetHelpKeyword((Control)this.ScriptWizardPage, "vs.ibmdb.udfcreate");
            ControlHelpBinder.SetHelpKeyword((Control)this.SummaryWizardPage, "vs.ibmdb.udfcreate");

            // Set the callback giving the supported data types for this UDF.
            ObjectRegistry.SetDataTypeCallback(new ObjectRegistry.ObjectRegistryHandler(this.getSimpleDataTypeText));

            // The default SQL object is created with a null argument and stored in SqlCollection
            // under its own GetName(). The key must equal the object's name because
            // OnSqlNameChanged later removes and re-adds the entry by name.
            m_IBMDB2DataTypeObject = m_UDFFunctionObject.CreateIBMDB2DataType(null);
            m_UDFFunctionObject.SqlCollection.Add(m_IBMDB2DataTypeObject.GetName(), m_IBMDB2DataTypeObject);

            ((Control)SQLStatementField).Text = m_IBMDB2DataTypeObject.GenerateSQL();

            // The name field is hidden on this page, but it still holds the SQL object's name,
            // which OnSqlNameChanged compares against.
            SQLNameField.Text = m_IBMDB2DataTypeObject.GetName();

            // Set default values
            SPParamWidget1.RegisterNumericUpDownControl(this.TblColumnOrderNumericCtl);
            // The order spinner is registered before the list is bound to the function's return
            // columns. The move buttons are hidden here; layoutReturnTypePage shows them again
            // only when the table return type is active.
            SPParamWidget1.ListBoxItemObjectCollection = m_UDFFunctionObject.ReturnColumns();
            // Disable these, and rely on the return type of the UDF to rearrange the parameters.
            // in the listbox if it is a table return udf.
            SPParamWidget1.ItemMoveUpButton.Visible = false;
            SPParamWidget1.ItemMoveDownButton.Visible = false;
        }

        /// <summary>
        /// This method will perform the task of loading the actions depending
        /// on XML
        /// </summary>
        /// <param name="aConfigNode"></param>
        protected override void LoadFromXml(XmlNode aConfigNode)
        {
            try
            {
                String sTypeandPathVersionAttrVal;
                // Only an exact match with the scalar fragment type's name counts as scalar. Any
                // other TYPE value produces a table UDF.
                sTypeandPathVersionAttrVal = NameUtilities.GetAttribute(aConfigNode, "TYPE");

                if (sTypeandPathVersionAttrVal.Equals(NameLengthLimits.FragmentType.SPTypeScalar.ToString()))
                {
                    // We have a scalar UDF
                    m_UDFFunctionObject.SetReturnTableColumnsCollection(CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE"));
                }
                else
                {
                    // We have a table UDF.
                    m_UDFFunctionObject.SetReturnTableColumnsCollection(CNLS.loadString("WIS_UDF_OUT_TABLE_TYPE"));
                }

                // The combo box shows the return type name that the function object reports after
                // the call above, not the raw attribute text.
                UDFOutPutTypeComboBox.SelectedItem = m_UDFFunctionObject.CreateFunctionReturnTypeName();

                // The path selects SQL_STATEMENT elements at any depth below a SQL_STATEMENTS
                // child of the config node.
                XmlNodeList sqlNodes = aConfigNode.SelectNodes("SQL_STATEMENTS//SQL_STATEMENT"); // searches once in SQL_STATEMENTS
                // The default SQL object from InitDB2InfoCallback is dropped only when the XML
                // carries statements. With none, that default stays in the collection and in the
                // text box.
                if (sqlNodes.Count != 0)
                {
                    m_UDFFunctionObject.SqlCollection.Clear();
                    m_IBMDB2DataTypeObject.SetSQLNameManuallyChanged(true);
                }

                foreach (XmlNode tNode in sqlNodes)
                {
                    // Each statement node becomes a new SQL object and replaces the current one.
                    // With several nodes, all are added to SqlCollection, but only the last stays
                    // current and is shown in the name field, return type combo and text box.
                    m_IBMDB2DataTypeObject = m_UDFFunctionObject.ReadSqlNodeAndSetupObject(tNode);
                    m_IBMDB2DataTypeObject.SetSQLNameManuallyChanged(true); //Setting this true to prevent regeneration of SQL stmt when type changes.
                    m_UDFFunctionObject.SqlCollection.Add(m_IBMDB2DataTypeObject.GetName(), m_IBMDB2DataTypeObject);

                    SQLNameField.Text = m_IBMDB2DataTypeObject.GetName();
                    // The string variable is reused to hold the parameter type derived from the
                    // object's default value, which then picks the SQL return type combo item.
                    sTypeandPathVersionAttrVal = m_IBMDB2DataTypeObject.GetParameterTypeFromItsDefaultValue();
                    SQLReturnTypeComboBox.SelectedItem = sTypeandPathVersionAttrVal;
                    ((Control)SQLStatementField).Text = m_IBMDB2DataTypeObject.GenerateSQL();
                }
            } // End Try 
            catch (Exception anyException)
            {
                 throw anyException;
            }
        }

        /// <summary>
        /// This method returns the help html to be displayed
        /// </summary>
        /// <param name="projDoc"></param>
        /// <param name="keyword"></param>
        protected override void GetHelpTopic(out string projDoc, out string keyword)
        {
            // Returns the code-options help page and keyword, which differ from the udfcreate
            // keyword bound to the pages in InitDB2InfoCallback.
            projDoc = "ibmdevurf-CodeOptions.htm";
            keyword = "vs.ibmdb.codeoptions";
        }

        /// <summary>
        /// Message shown when the configuration XML is invalid.
        /// </summary>
        protected override string InvalidXmlMessage
        {
            get
            {
                return CNLS.loadString("WIZ_UDF_INVALID_XML");
            }
        }

        /// <summary>
        /// Property to specify the name of the function in the configuration XML
        /// </summary>
        protected override string FunctionNameKey
        {
            get
            {
                // Element or attribute name read from the configuration XML for the function's
                // name; it must match the XML the wizard is given.
                return "FUNCNAME";
            }
        }

        /// <summary>
        /// Property to specify the parent container element for the function in the configuration XML.
        /// </summary>
        protected override string FunctionSchemaTagName
        {
            get
            {
                return "FUNCSCHEMA";
            }
        }

        /// <summary>
        ///  Property which will specify the welcome text first.
        /// </summary>
        protected override string WelcomeMainMessage
        { 
            get
            {
                // Resource keys in this class mostly carry a UDF prefix or infix so they resolve
                // to function wording rather than the base wizard's text.
                return CNLS.loadString("WIZ_UDF_WELCOME_MAIN");
            }
        }

        /// <summary>
        ///  Property to specify the new UDF details.
        /// </summary>
        protected override string sWelcomeHeaderLine2Text
        {
            get
            {
                return CNLS.loadString("WIZ_UDF_WELCOME_DETAIL");
            }
        }

        /// <summary>
        ///  Property to specify the page 1 caption
        /// </summary>
        protected override string Page1CaptionText
        {
            get
            {
                return CNLS.loadString("WIZ_UDF_PAGE1_CAPTION");
            }
        }

        /// <summary>
        ///  Property to specify the page 1 description
        /// </summary>
        protected override string Page1DescriptionText
        {
            get
            {
                return CNLS.loadString("WIZ_UDF_PAGE1_DESCRIPTION");
            }
        }

        /// <summary>
        ///  Property to specify the label of the UDF name
        /// </summary>
        protected override string UdfNameLabel
        {
            get
            {
                return CNLS.loadString("WIZ_UDF_NAME");
            }
        }

        /// <summary>
        ///  Property to specify the return type and parameters
        /// </summary>
        protected override string sParamListPreamble
        {
            get
            {
                // Builds text such as "<type name>: A" for a scalar function or "<type name>: (A,
                // B, C)" for a table function, using each parameter's GetName(true, false).
                string preamble = m_UDFFunctionObject.CreateFunctionReturnTypeName() + ": ";

                // SortedList's indexer looks up by key, not by position. So parameters[0] and
                // parameters[j] find entries only if FunctionParams() keys them with the integers
                // 0, 1, 2 and so on; a missing key yields null.
                System.Collections.SortedList parameters = m_UDFFunctionObject.FunctionParams();

                // The scalar branch reads key 0 without checking the count, so it needs
                // FunctionParams() to hold that entry for a scalar function.
                if(m_UDFFunctionObject.SqlFragmentType.Equals(NameLengthLimits.FragmentType.SPTypeScalar))
                {
                    IbmDataObject param = (IbmDataObject) parameters[0];
                    return preamble + ((IDataObjectBase)param).GetName(true, false);
                }
                else
                {
                    // A table function with no parameters shows the "returns nothing" text instead
                    // of empty parentheses.
                    if(parameters.Count == 0)
                        return preamble + CNLS.loadString("WIZ_UDF_RTRNS_NOTHING");
                    else
                    {
                        preamble += "(";

                        // Worked example: with three parameters A, B and C, lastCol is 2, so
                        // commas follow only A and B, and the text ends as "(A, B, C)".
                        int lastCol = parameters.Count - 1;
                        for(int j = 0; j < parameters.Count; ++j)
                        {
                            IbmDataObject param = (IbmDataObject) parameters[j];
                            preamble += ((IDataObjectBase)param).GetName(true, false);
                            if(j != lastCol)
                                preamble += ", ";
                        }
                        preamble += ")";

                        return preamble;
                    }
                }
            }
        }

        /// <summary>
        /// This OVERRIDE will perform the task of initializing the state
        /// of the page to add the CREATE UDF page
        /// </summary>
        public override void OnPageActivated()
        {
            // The base activation runs first, and only then is the group box caption set, so this
            // text is what stays after activation.
            base.OnPageActivated();
            SQLDetailGroupBox.Text = CNLS.loadString("WIZ_SQL_STATEMENT");
        }

        /// <summary>
        ///  Property to specify the page 2 description
        /// </summary>
        protected override string Page2DescriptionText
        {
            get
            {
                // Any fragment type other than scalar gets the table description.
                if (m_UDFFunctionObject.SqlFragmentType.Equals(NameLengthLimits.FragmentType.SPTypeScalar))
                    return CNLS.loadString("WIZ_UDF_PAGE2_SCALAR_DESCRIPTION");
                else
                    return CNLS.loadString("WIZ_UDF_PAGE2_TABLE_DESCRIPTION");
            }
        }

        /// <summary>
        ///  Property to specify the page 3 description
        /// </summary>
        protected override string Page3DescriptionText
        {
            get
            {
                return CNLS.loadString("WIZ_UDF_PAGE3_DESCRIPTION");
            }
        }

        /// <summary>
        ///  Property to specify the label of the drop statement
        /// </summary>
        protected override string DropStatementLabel
        {
            get
            {
                return CNLS.loadString("WIZ_UDF_GEN_DROP");
            }
        }

        /// <summary>
        ///  Property to specify the page 4 description
        /// </summary>
        protected override string Page4DescriptionText
        {
            get
            {
                return CNLS.loadString("WIZ_UDF_PAGE4_DESCRIPTION");
            }
        }

        /// <summary>
        ///  Property to specify the name label in the summary
        /// </summary>
        protected override string SummaryNameLabel
        {
            get
            {
                return CNLS.loadString("SUMMARY_UDF_NAME");
            }
        }

        /// <summary>
        ///  Property to specify the drop statement label in the summary
        /// </summary>
        protected override string SummaryDropStatementLabel
        {
            get
            {
                return CNLS.loadString("SUMMARY_UDF_GEN_DROP_STMNT");
            }
        }

        /// <summary>
        ///  Property to specify the page 5 description
        /// </summary>
        protected override string Page5DescriptionText
        {
            get
            {
                return CNLS.loadString("WIZ_UDF_PAGE5_DESCRIPTION");
            }
        }

        /// <summary>
        ///  Property to specify the title of the generated code
        /// </summary>
        protected override string GeneratedCodeTitle
        {
            get
            {
                return CNLS.loadString("UDF_WIZ_GENERATED_CODE_TITLE");
            }
        }

        /// <summary>
        ///  Property to specify extra information; the UDF has none.
        /// </summary>
        protected override string ExtraInfoText
        {
            get
            {
                // Returns null rather than an empty string when there is no extra text, so any
                // reader of this property must accept null.
                return null;
            }
        }
            
        /// <summary>
        ///  Property to specify the page 4 caption
        /// </summary>
        protected override string Page4CaptionText
        {
            get
            {
                return CNLS.loadString("WIZ_UDF_PAGE4_CAPTION");
            }
        }

        /// <summary>
        ///  Property to specify proper page 3 title bar text
        /// </summary>
        protected override string Page3TitleBarText
        {
            get
            {
                return CNLS.loadString("WIZ_PAGE3_UDF_TITLE_BAR");
            }
        }

        /// <summary>
        ///  Property to specify proper page 4 title bar text
        /// </summary>
        protected override string Page4Caption
        {
            get
            {
                return CNLS.loadString("WIZ_PAGE4_UDF_TITLE_BAR");
            }
        }

        /// <summary>
        ///  Property to specify the script page description
        /// </summary>
        protected override string ScriptPageDescription
        {
            get
            {
                return CNLS.loadString("WIZ_SCRIPT_UDF_PG_DESC");
            }
        }

        /// <summary>
        ///  Property to specify proper page 5 title bar text
        /// </summary>
        protected override string Page5TitleBarText
        {
            get
            {
                return CNLS.loadString("WIZ_PAGE5_UDF_TITLE_BAR");
            }
        }

        /// <summary>
        /// Initializes the return type controls and the SQL page for the UDF.
        /// </summary>
        override protected void ConfigureReturnTypeView()
        {
            // The advanced options button is hidden for functions, and the output type label is
            // always shown; what goes beside it depends on the branch below.
            AdvancedOptionButton.Visible = false;
            UDFOutPutTypeLabel.Visible = true;

            // Without a UDT name variable, the user picks scalar or table from the combo box,
            // which starts on scalar. For an XML return type, the combo becomes a disabled simple
            // box, so the choice is fixed at scalar.
            if (!(m_UDFFunctionObject.DB2UDTNameVariable))
            {
                if (m_UDFFunctionObject.DB2XMLTypeFlag)
                {
                    UDFOutPutTypeComboBox.DropDownStyle = ComboBoxStyle.Simple;
                    UDFOutPutTypeComboBox.Enabled = false;
                }
                UDFOutPutTypeComboBox.Visible = true;
                UDFOutPutTypeComboBox.Items.Add(CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE"));
                UDFOutPutTypeComboBox.Items.Add(CNLS.loadString("WIS_UDF_OUT_TABLE_TYPE"));
                UDFOutPutTypeComboBox.SelectedItem = CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE");
            }
            else
            {
                // With a UDT name variable, only scalar is offered: a label shows the scalar text,
                // and the page layout is applied directly here.
                UDFORtrnTypeLabel.Visible = true;
                UDFORtrnTypeLabel.Text = CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE");
                UDFOutPutTypeComboBox.SelectedItem = CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE");
                layoutReturnTypePage();
            }

            // The SQL group box fills its page and is enabled; the controls hidden next leave the
            // statement text box as the only editor.
            SQLDetailGroupBox.Dock = DockStyle.Fill;

            //enable controls
            SQLDetailGroupBox.Enabled = true;

            ((Control)SQLListBox).Visible = false;
            SQLExecutionLabel.Visible = false;
            SQLPlacerField.Visible = false;
            SQLReturnTypeLabel.Visible = false;
            SQLReturnTypeComboBox.Visible = false;
            // Hiding the name controls frees their space. The following lines move the statement
            // box to the name label's position and stretch it to 5 pixels above the Clear button;
            // a label at Y=40 and a button at Y=300 give a height of 300 - 40 - 5 = 255.
            SQLNameField.Visible = false;
            SQLNameLabel.Visible = false;

            ((Control)SQLStatementField).Location = SQLNameLabel.Location;
            ((Control)SQLStatementField).Height = SQLClearSQLFieldButton.Location.Y - ((Control)SQLStatementField).Location.Y - 5;

            // The parameter mode combo becomes a disabled simple box, so no mode can be edited on
            // this page.
            ParamModeComboBox.DropDownStyle = ComboBoxStyle.Simple;
            ParamModeComboBox.Enabled = false;

            // The SQL error list and its label are hidden too; errors from validation appear in a
            // message box instead.
            SQLErrorsComboBox.Visible = false;
            SQLErrorsLabel.Visible = false;

            //set the page title Bar
            TableWizardPage.PageCaption = CNLS.loadString("WIZ_UDF_RETURN_TYPE_CAPTION");
            // The page starts with the scalar description. layoutReturnTypePage swaps in the table
            // description when the table type is active.
            TableWizardPage.PageDescription = CNLS.loadString("WIZ_UDF_SCALAR_RETURN_TYPE_DESC");
            TableWizardPage.PageTitleBarText = CNLS.loadString("WIZ_UDF_RTRN_TITLE_BAR");

            UDFReturnType.ParamSQLTypeLabel.Text = CNLS.loadString("WIZ_UDF_COL_RTRN_TYPE");
            // DropDown style lets the type combo show text that is not in its item list, which
            // loadReturnTypesFromIBMDBType relies on when it sets the native type name.
            UDFReturnType.ParamSQLTypeComboBox.DropDownStyle = ComboBoxStyle.DropDown;

            //need to set the AccessbileDescription for UDFReturnType
            ((Control)UDFReturnType).AccessibleDescription = UDFReturnType.ParamSQLTypeLabel.Text;
            ((Control)UDFReturnType).AccessibleName = ((Control)UDFReturnType).AccessibleDescription;
            // The accessible name and description of the return type control and its combo mirror
            // the visible label, so assistive tools announce the same caption.
            UDFReturnType.ParamSQLTypeComboBox.AccessibleDescription = ((Control)UDFReturnType).AccessibleDescription;
            UDFReturnType.ParamSQLTypeComboBox.AccessibleName = ((Control)UDFReturnType).AccessibleDescription;

            SPParamWidget1.ListBoxLabel = CNLS.loadString("WIZ_RTRN_UDF_COLUMNS");
            ((Control)SPParamWidget1).AccessibleDescription = SPParamWidget1.ListBoxLabel;
            ((Control)SPParamWidget1).AccessibleName = SPParamWidget1.ListBoxLabel;
            // The inner list box takes the same accessible text as the list widget that wraps it.
            SPParamWidget1.m_IBMVSListBox.AccessibleDescription = ((Control)SPParamWidget1).AccessibleDescription;
            SPParamWidget1.m_IBMVSListBox.AccessibleName = ((Control)SPParamWidget1).AccessibleDescription;
            TblColumnOrderLbl.Text = CNLS.loadString("WIZ_SQL_ORDER");
            UDFReturnTypeGroupBox.Text = CNLS.loadString("WIZ_RTRN_UDF_DETAIL_GROUPBOX");

            // This call creates the SQL object and binds the column list, so it comes after the
            // return type combo has been filled and selected. OnReturnTypeChanged returns early
            // while that object is still null.
            InitDB2InfoCallback(DataConnectionXML, m_IsXMLType, m_DB2UDTName, m_DB2UDTSchema);

        }//ConfigureReturnTypeView()

        /// <summary>
        /// OVERRIDE : Function to load the subservient widgets when the 
        /// underlying dataContainer is changed.
        /// </summary>
        override protected void loadSubordinateWidgetsWhenContainerChanged()
        {
            // Refreshes the name field and statement box from the current SQL object after the
            // data container changes.
            SQLNameField.Text = m_IBMDB2DataTypeObject.GetName();
            ((Control)SQLStatementField).Text = m_IBMDB2DataTypeObject.GenerateSQL();
        }//loadSubordinateWidgetsWhenContainerChanged

        /// <summary>
        /// OVERRIDE : Function to fire when validating the wizard page 1
        /// </summary>
        override protected void BlockPageNavigation(object sender, CancelEventArgs e)
        {
            // Cancels the pending page change and jumps straight to the return type page, so
            // validating page 1 always lands on TableWizardPage.
            e.Cancel = true;
            wizard1.SelectedPage = TableWizardPage;
        }

        /// <summary>
        /// Fills the return type combo box with the types supported by the data type.
        /// </summary>
        /// <param name="aDataType"></param>
        private void loadReturnTypesFromIBMDBType(IbmDataObject aDataType)
        {
            // Level 2 types are preferred. The list falls back to level 1 when level 2 is null or
            // empty, or when the column is flagged as manually changed, a flag OnAddColumnClick
            // sets on every added column.
            UDFReturnType.ParamSQLTypeComboBox.Items.Clear();
            SortedList typesCol = ((DataTypeObject)aDataType).GetLevel2SupportedTypes();
            if (typesCol == null || typesCol.Count == 0 || aDataType.IsSQLNameManuallyChanged())
                typesCol = ((DataTypeObject)aDataType).GetLevel1SupportedTypes();

            // Only the SortedList keys are used, so the types appear in the list's sorted key
            // order.
            foreach (string sType in typesCol.Keys)
            {
                UDFReturnType.ParamSQLTypeComboBox.Items.Add(sType);
            }
            // Text is set after the items are filled, so the combo shows the column's native type
            // even when that name is not one of the keys.
            UDFReturnType.ParamSQLTypeComboBox.Text = ((DataTypeObject)aDataType).SQLNativeTypeName;
        }//loadReturnTypesFromIBMDBType

        /// <summary>
        /// The return column currently shown in the return type controls.
        /// </summary>
        private IbmDataObject CurrentParam
        {
            get
            {
                return m_IBMDB2DataTypeObjectParam;
            }
            set
            {
                // The setter keeps the field and UDFReturnType pointing at the same column. Many
                // handlers write m_IBMDB2DataTypeObjectParam directly, bypassing this, so
                // UDFReturnType changes only when showParamDetails runs. A value that is not a
                // DataTypeObject makes the cast throw InvalidCastException.
                m_IBMDB2DataTypeObjectParam = value;
                UDFReturnType.IBMDB2DataTypeObject = (DataTypeObject)value;
            }
        }

        /// <summary>
        /// Returns the type names of the object created by this wizard.
        /// </summary>
        protected override void GetTypeNames(out string aTypeName, out string aTypeDisplayName)
        {
            // The same "UDF" string serves as the internal type name and the display name.
            aTypeName = "UDF";
            aTypeDisplayName = "UDF";
        }

        /// <summary>
        /// Shows the given return column in the return type controls.
        /// </summary>
        /// <param name="aParam"></param>
        private void showParamDetails(IbmDataObject aParam)
        {
            // The order matters: the type combo is reloaded for this column before
            // SetTheParamTypeAttrs(false) is applied to it.
            CurrentParam = aParam;
            this.loadReturnTypesFromIBMDBType(aParam);
            UDFReturnType.IBMDB2DataTypeObject = (DataTypeObject)aParam;
            UDFReturnType.SetTheParamTypeAttrs(false);
        }

        /// <summary>
        /// Fills the list box with the result columns of the SQL and then
        /// appends the columns the user added by hand.
        /// </summary>
        /// <param name="aResultCol"></param>
        private void setDisplaySqlParamValues(SortedList aResultCol)
        {
            // Before the list is cleared, columns flagged as manually changed, such as those added
            // with OnAddColumnClick, are saved under their zero-based ordinal
            // (GetOrdinalPosition() - 1). This keeps their old relative order. Two saved columns
            // with the same ordinal would make SortedList.Add throw ArgumentException.
            SortedList userColumns = new SortedList();
            IEnumerator keys = SPParamWidget1.ListBoxItemObjectCollection.Keys.GetEnumerator();
            while (keys.MoveNext())
            {
                string sKey = (string)keys.Current;
                IbmDataObject column = (IbmDataObject)SPParamWidget1.ListBoxItemObjectCollection[sKey];
                if (column.IsSQLNameManuallyChanged())
                    userColumns.Add(((IDataObjectBase)column).GetOrdinalPosition() - 1, column);
            }

            // The field is reset so that, after both loops, it stays null only when nothing was
            // added; the check below uses that to clear the detail fields.
            m_IBMDB2DataTypeObjectParam = null;
            SPParamWidget1.Clear();
            if (aResultCol != null)
            {
                // aResultCol is read by the integer keys 0 to Count-1, so the SQL's result columns
                // come first in the list.
                for (int i = 0; i < aResultCol.Count; i++)
                {
                    m_IBMDB2DataTypeObjectParam = (IbmDataObject)aResultCol[i];
                    SPParamWidget1.AddToTheListBox(m_IBMDB2DataTypeObjectParam, ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).GetNameToAddToListBox());
                }
            }

            // Saved columns are renumbered to follow the SQL columns. With 3 result columns and
            // saved columns at old ordinals 2 and 5 (keys 1 and 4), the first gets
            // SetOrdinalPosition(3) and the second gets 4.
            int position = SPParamWidget1.NumberOfItemsInTheListBox;
            keys = userColumns.Keys.GetEnumerator();
            while (keys.MoveNext())
            {
                int ordinal = (int)keys.Current;
                m_IBMDB2DataTypeObjectParam = (IbmDataObject)userColumns[ordinal];
                ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).SetOrdinalPosition(position);
                // A saved column whose list name already appears is left out and does not use up a
                // position.
                if (!SPParamWidget1.CheckForDuplicate(((IDataObjectBase)m_IBMDB2DataTypeObjectParam).GetNameToAddToListBox()))
                {
                    SPParamWidget1.AddToTheListBox(m_IBMDB2DataTypeObjectParam, ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).GetNameToAddToListBox());
                    position++;
                }
            }

            // Details show the result column keyed 0. With null input, nothing is shown here; the
            // fields are cleared below unless saved columns were restored.
            if (aResultCol != null)
                showParamDetails((IbmDataObject)aResultCol[0]);

            if (m_IBMDB2DataTypeObjectParam == null)
            {
                clearReturnTableorScalarFields();
                return;
            }

            // Otherwise the first list item is selected, and the name field shows
            // m_IBMDB2DataTypeObjectParam, which is the last column added by the loops above.
            SPParamWidget1.SelectedListBoxItemIndex = 0;
            ReturnColumnNameField.Text = ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).GetNameToAddToListBox();
            ((Control)SPParamWidget1).Enabled = true;
            UDFReturnTypeGroupBox.Enabled = true;
        }//setDisplaySqlParamValues

        /// <summary>
        /// Checks the SQL page without moving to another page, unless return columns exist already.
        /// </summary>
        protected override bool IsSqlPageComplete()
        {
            // Once return columns exist, the SQL is not checked again. Otherwise validation runs
            // with bGoForward false, so the page stays put, but the column list is still rebuilt,
            // and a failing check still shows the error box and clears the SQL.
            if (m_UDFFunctionObject.ReturnColumns().Count != 0)
                return true;
            CancelEventArgs e = new CancelEventArgs();
            return validateDisplaysqlWizardPage(this, e, false);
        }

        /// <summary>
        /// OVERRIDE : validates the SQL page and moves to the return type page.
        /// </summary>
        protected override bool ValidateSqlPage(object sender, CancelEventArgs e)
        {
            // Passing true makes a successful check move the wizard to the return type page
            // itself.
            return validateDisplaysqlWizardPage(this, e, true);
        }

        /// <summary>
        /// default validate a display sql wizard page for sp and udf.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="bGoForward"></param>
        private bool validateDisplaysqlWizardPage(object sender, CancelEventArgs e, bool bGoForward)
        {
            // The trimmed text, after StripChar with the double-quote character, is written to
            // both the SQL object and the text box, so the user sees exactly the text that is
            // parsed.
            string text = NameUtilities.StripChar(((Control)SQLStatementField).Text.Trim(), '"');
            m_IBMDB2DataTypeObject.SetSQL(text);
            ((Control)SQLStatementField).Text = text;
            m_IBMDB2DataTypeObject.ParseSQL();

            // validate the SQL against the return columns
            string errorMsg = m_IBMDB2DataTypeObject.ValidateSql(m_UDFFunctionObject.ReturnColumns());

            // On error, the SQL is cleared from both the box and the object, the SQL page is
            // selected again and navigation is cancelled, so the statement has to be entered
            // again.
            if (errorMsg != null)
            {
                MessageBox.Show(this, errorMsg, CNLS.loadString("ERR_INVALID_UDF_SQL"));
                ((Control)SQLStatementField).Text = null;
                m_IBMDB2DataTypeObject.SetSQL(null);
                wizard1.SelectedPage = SQLPageMain;
                e.Cancel = true;
                return false;
            }//if

            SortedList resulCol = m_UDFFunctionObject.ResultColumns();
            // Navigation is cancelled on success too, because this method changes the page itself
            // by setting SelectedPage when bGoForward is true.
            e.Cancel = true;
            if (bGoForward)
                wizard1.SelectedPage = TableWizardPage;

            // A scalar function shows exactly one list entry: the result column keyed 0, or a new
            // empty IbmDataObject when that key is absent. This branch needs ResultColumns() to be
            // non-null.
            if (m_UDFFunctionObject.SqlFragmentType.Equals(NameLengthLimits.FragmentType.SPTypeScalar))
            {
                SPParamWidget1.Clear();
                IbmDataObject resultObj = (IbmDataObject)resulCol[0];
                if (resultObj == null)
                    resultObj = new IbmDataObject();

                // IgnoreSelectedIndexChanged is set around the single add and cleared straight
                // after, before showParamDetails displays the entry.
                SPParamWidget1.IgnoreSelectedIndexChanged = true;
                m_IBMDB2DataTypeObjectParam = resultObj;
                SPParamWidget1.AddToTheListBox(m_IBMDB2DataTypeObjectParam, ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).GetNameToAddToListBox());
                SPParamWidget1.IgnoreSelectedIndexChanged = false;
                showParamDetails(resultObj);
            }
            else
            {
                // A null or empty result set is passed on as null, so setDisplaySqlParamValues
                // keeps only the hand-added columns.
                ReturnColumnNameField.Text = null;
                if (resulCol != null && resulCol.Count != 0)
                    setDisplaySqlParamValues(resulCol);
                else
                    setDisplaySqlParamValues(null);
            }
            // Returns true whenever the SQL passed ValidateSql, whether or not the page changed.
            return true;
        }

        /// <summary>
        /// Arranges the return type page for a scalar or a table UDF.
        /// </summary>
        private void layoutReturnTypePage()
        {
            ((Control)TableWizardPage).SuspendLayout();
            // The changes are bracketed by SuspendLayout and ResumeLayout(true), so the page lays
            // out once at the end.
            System.Drawing.Point location;
            if (m_UDFFunctionObject.SqlFragmentType.Equals(NameLengthLimits.FragmentType.SPTypeScalar))
            {
                // Scalar layout: the return type group fills the page, and the import button,
                // column name, order controls, list and move buttons are hidden, since there is
                // only one return value.
                UDFImportBtn.Visible = false;
                UDFReturnTypeGroupBox.Dock = DockStyle.Fill;
                // Both branches swap the locations of UDFReturnType and the column name label, so
                // where they end up depends on how many times this method has run, not only on the
                // current type.
                location = ((Control)UDFReturnType).Location;
                ((Control)UDFReturnType).Location = ReturnColumnNameLable.Location;
                ReturnColumnNameLable.Location = location;
                TableWizardPage.PageDescription = CNLS.loadString("WIZ_UDF_SCALAR_RETURN_TYPE_DESC");
                UDFReturnTypeGroupBox.Text = CNLS.loadString("WIZ_PAGE_RETURN_UDF_TYPE");
                UDFReturnTypeGroupBox.Enabled = true;
                ReturnColumnNameLable.Visible = false;
                ReturnColumnNameField.Visible = false;
                TblColumnOrderLbl.Visible = false;
                TblColumnOrderNumericCtl.Visible = false;
                ((Control)SPParamWidget1).Visible = false;
                SPParamWidget1.ItemMoveUpButton.Visible = false;
                SPParamWidget1.ItemMoveDownButton.Visible = false;
            }
            else
            {
                // Table layout: the import button, list, move buttons, name and order controls are
                // shown, and the group box stops filling the page so the list has room.
                UDFImportBtn.Visible = true;
                SPParamWidget1.ItemMoveUpButton.Visible = true;
                SPParamWidget1.ItemMoveDownButton.Visible = true;
                UDFReturnTypeGroupBox.Dock = DockStyle.None;
                location = ((Control)UDFReturnType).Location;
                ((Control)UDFReturnType).Location = ReturnColumnNameLable.Location;
                ReturnColumnNameLable.Location = location;
                UDFReturnType.ParamSQLTypeLabel.Visible = true;
                UDFReturnTypeGroupBox.Text = CNLS.loadString("WIZ_RTRN_UDF_DETAIL_GROUPBOX");
                TableWizardPage.PageDescription = CNLS.loadString("WIZ_UDF_TABLE_RETURN_TYPE_DESC");
                ((Control)SPParamWidget1).Visible = true;
                ReturnColumnNameLable.Visible = true;
                ReturnColumnNameField.Visible = true;
                TblColumnOrderLbl.Visible = true;
                UDFReturnTypeGroupBox.Enabled = true;
                TblColumnOrderNumericCtl.Visible = true;
            }
            ((Control)TableWizardPage).ResumeLayout(true);
        }

        /// <summary>
        /// OVERRIDE : Function to set the underlying sql name object in the
        /// function when the text changes.
        /// </summary>
        protected override void OnSqlNameChanged(object sender, EventArgs e)
        {
            // The name is normalized first, and a blank result restores the current name.
            // Otherwise RenameSqlStatement and Remove both use the old name, so they must run
            // before SetSQLName, and the object is then re-added under its new name.
            SQLNameField.Text = NameUtilities.NormalizeName(SQLNameField.Text);
            if (SQLNameField.Text == null || SQLNameField.Text.Trim().Equals(""))
            {
                SQLNameField.Text = m_IBMDB2DataTypeObject.GetName();
                return;
            }//if
            // An unchanged name leaves the collection untouched.
            if (m_IBMDB2DataTypeObject.GetName().Equals(SQLNameField.Text.Trim()))
                return;

            m_UDFFunctionObject.RenameSqlStatement(m_IBMDB2DataTypeObject.GetName(), SQLNameField.Text.Trim());
            m_UDFFunctionObject.SqlCollection.Remove(m_IBMDB2DataTypeObject.GetName());
            m_IBMDB2DataTypeObject.SetSQLName(SQLNameField.Text);
            m_UDFFunctionObject.SqlCollection.Add(m_IBMDB2DataTypeObject.GetName(), m_IBMDB2DataTypeObject);
        }

        /// <summary>
        /// OVERRIDE : check the length of the sql name.
        /// </summary>
        protected override void OnSqlNameKeyDown(object sender, KeyEventArgs e)
        {
            // Tab is ignored so moving focus out of the field does not trigger the length check;
            // every other key does.
            if(e.KeyCode.Equals(Keys.Tab))
                return;
            validateSPNameLength(SQLNameField, CNLS.loadString("ERR_SQL_NAME_TOO_LONG"),CNLS.loadString("ERR_TITLE_NAME_TOO_LONG") );
        }

        /// <summary>
        /// OVERRIDE : marks the SQL as changed by the user.
        /// </summary>
        protected override void OnSqlTextKeyDown(object sender, KeyEventArgs e)
        {
            // Any key, including arrow keys, sets the flag, and no code in this class clears it.
            m_IBMDB2DataTypeObject.SetSQLNameManuallyChanged(true);
        }

        /// <summary>
        /// OVERRIDE : Do nothing.
        /// </summary>
        override protected void HandleNoOpEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// OVERRIDE : copies the SQL text into the SQL object.
        /// </summary>
        protected override void OnSqlTextLeave(object sender, EventArgs e)
        {
            // Leaving the box stores and parses the text the same way validation does, but the
            // cleaned text is not written back and ValidateSql is not called.
            m_IBMDB2DataTypeObject.SetSQL(NameUtilities.StripChar(((Control)SQLStatementField).Text.Trim(), '"'));
            m_IBMDB2DataTypeObject.ParseSQL();
        }

        /// <summary>
        /// OVERRIDE : change the page layout and the default SQL when the return type changes.
        /// </summary>
        override protected void OnReturnTypeChanged(object sender, EventArgs e)
        {
            // The chosen type is applied and the page is laid out first, so the layout follows the
            // combo even when no SQL object exists yet.
            m_UDFFunctionObject.SetReturnTableColumnsCollection(UDFOutPutTypeComboBox.Text.Trim());
            layoutReturnTypePage();
            if (m_IBMDB2DataTypeObject == null)
                return;

            // Empty SQL is replaced by the default for the new type: the table default for a table
            // function, otherwise the scalar default, or the UDT default when the function has a
            // UDT name variable.
            string sql = m_IBMDB2DataTypeObject.GenerateSQL();
            if (sql == null || sql.Trim().Length == 0)
            {
                if (m_UDFFunctionObject.SqlFragmentType.Equals(NameLengthLimits.FragmentType.SPTypeTable))
                    m_IBMDB2DataTypeObject.SetSQL(SqlStatusKind.DefaultTableSql);
                else if (!m_UDFFunctionObject.DB2UDTNameVariable)
                    m_IBMDB2DataTypeObject.SetSQL(SqlStatusKind.DefaultScalarSql);
                else
                    m_IBMDB2DataTypeObject.SetSQL(SqlStatusKind.DefaultUdtSql);

                ((Control)SQLStatementField).Text = m_IBMDB2DataTypeObject.GenerateSQL();
                m_IBMDB2DataTypeObject.SetSQLNameManuallyChanged(true);
                return;
            }

            // Otherwise the upper-cased text is split on spaces and line breaks and swapped only
            // if it still matches the other type's default word for word, so SQL the user wrote
            // survives. The flag is set before the comparison, so it is set even when nothing is
            // replaced.
            sql = sql.Trim().ToUpper();
            string[] words = sql.Split(new char[] { ' ', '\r', '\n' });
            string[] separators = new string[] { "", "\r\n", "\r", "\n" };
            m_IBMDB2DataTypeObject.SetSQLNameManuallyChanged(true);

            // replace the default statement of the other return type only
            if (m_UDFFunctionObject.SqlFragmentType.Equals(NameLengthLimits.FragmentType.SPTypeTable))
            {
                // Switching to table replaces the text only if it equals the scalar default.
                if (!NameUtilities.MatchesWords(words, SqlStatusKind.DefaultScalarSql.Split(new char[] { ' ' }), separators))
                    return;
                m_IBMDB2DataTypeObject.SetSQL(SqlStatusKind.DefaultTableSql);
                ((Control)SQLStatementField).Text = m_IBMDB2DataTypeObject.GenerateSQL();
            }
            else
            {
                // Switching to scalar replaces the text only if it equals the table default.
                if (!NameUtilities.MatchesWords(words, SqlStatusKind.DefaultTableSql.Split(new char[] { ' ' }), separators))
                    return;
                m_IBMDB2DataTypeObject.SetSQL(SqlStatusKind.DefaultScalarSql);
                ((Control)SQLStatementField).Text = m_IBMDB2DataTypeObject.GenerateSQL();
            }
        }//OnReturnTypeChanged

        /// <summary>
        /// Do nothing.
        /// </summary>
        override protected void HandleNoOpEventTwo(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the return column selected in the list box.
        /// </summary>
        ///<param name="sender"></param>
        ///<param name="e"></param>
        protected override void OnColumnSelectionChanged(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected, so the detail fields are cleared and
            // disabled.
            if (SPParamWidget1.SelectedListBoxItemIndex == -1)
            {
                clearReturnTableorScalarFields();
                return;
            }
            // The item must be a ColumnDataObject; any other type would make the cast throw
            // InvalidCastException.
            ColumnEventArgs myEventArgs = (ColumnEventArgs)e;
            m_IBMDB2DataTypeObjectParam = (ColumnDataObject)myEventArgs.GetItem();
            fillinFieldValueBasedOnTheListBoxItemSelected();
        }

        /// <summary>
        /// coming here when selection in listbox changes....
        /// </summary>
        private void fillinFieldValueBasedOnTheListBoxItemSelected()
        {
            // Depends on m_IBMDB2DataTypeObjectParam having been set by the caller; it reloads the
            // type details, the name field and the group box from it.
            showParamDetails(m_IBMDB2DataTypeObjectParam);
            ReturnColumnNameField.Text = ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).GetNameToAddToListBox();
            UDFReturnTypeGroupBox.Enabled = true;
        }//fillinFieldValueBasedOnTheListBoxItemSelected

        /// <summary>
        /// Empties the return column fields.
        /// </summary>
        private void clearReturnTableorScalarFields()
        {
            // Blanks the name, type and order fields and disables the group box, but leaves
            // m_IBMDB2DataTypeObjectParam unchanged.
            ReturnColumnNameField.Text = null;
            UDFReturnType.ParamSQLTypeComboBox.Text = null;
            TblColumnOrderNumericCtl.Text = "";
            UDFReturnTypeGroupBox.Enabled = false;
        }

        /// <summary>
        /// OVERRIDE : check the length of the return column name.
        /// </summary>
        protected override void OnReturnNameKeyDown(object sender, KeyEventArgs e)
        {
            // Tab is again let through so leaving the field does not run the length check.
            if(e.KeyCode.Equals(Keys.Tab))
                return;
            validateStringLength(ReturnColumnNameField, SPParamWidget1, CNLS.loadString("ERR_RTRN_NAME_TOO_LONG"),CNLS.loadString("ERR_TITLE_NAME_TOO_LONG") );
        }

        /// <summary>
        /// OVERRIDE : sets the edited name on the column.
        /// </summary>
        override protected void OnColumnNameEdited(object sender, EventArgs e)
        {
            // Edits reported without an item are ignored; otherwise the item takes the text
            // exactly as given.
            ColumnEventArgs myEventArgs = (ColumnEventArgs)e;
            if (myEventArgs.GetItem() == null)
                return;
            IbmDataObject myParam = (IbmDataObject)myEventArgs.GetItem();
            string sParamVal = myEventArgs.GetText();
            ((IDataObjectBase)myParam).SetName(sParamVal);
        }

        /// <summary>
        /// This function is called when a duplicate return column name is entered.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="theText"></param>
        override protected bool AllowDuplicateName(object sender, string theText)
        {
            // Always returns true, so duplicate names are accepted. The warning is suppressed
            // while LoadImportedColumns sets is_cascading, so a large import shows no box per
            // column.
            if (!is_cascading) MessageBox.Show(CNLS.loadString("ERR_DUPLICATE_RETRN_NAME"),CNLS.loadString("WIZ_DUP_MSG_TITLE"));
            return true;
        }

        /// <summary>
        /// OVERRIDE : sets the new name of the return column when leaving the field.
        /// </summary>
        override protected void OnReturnNameLeave(object sender, EventArgs e)
        {
            // A blank name restores the column's current name in the field and the list entry.
            // This assumes m_IBMDB2DataTypeObjectParam is set, as it is after a selection or an
            // add.
            if (ReturnColumnNameField.Text == null || ReturnColumnNameField.Text.Trim().Equals(""))
            {
                ReturnColumnNameField.Text = ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).GetNameToAddToListBox();
                SPParamWidget1.ReplaceTheListBoxEntry(ReturnColumnNameField.Text, null, true);
                return;
            }//if

            string tempName = ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).GetNameToAddToListBox();
            // The list entry is renamed first; the column object takes the new name only if that
            // succeeds, otherwise the field reverts to the old name.
            if (SPParamWidget1.ReplaceTheListBoxEntry(ReturnColumnNameField.Text, tempName, false))
            {
                ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).SetName(ReturnColumnNameField.Text);
            }//if
            else
            {
                ReturnColumnNameField.Text = ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).GetNameToAddToListBox();
            }//else
        }//OnReturnNameLeave

        /// <summary>
        /// OVERRIDE : adds a new return column to the listbox.
        /// </summary>
        override protected void OnAddColumnClick(object sender, EventArgs e)
        {
            // The new column is flagged as manually changed. That keeps it when
            // setDisplaySqlParamValues rebuilds the list from the SQL, and makes its type list
            // come from level 1. LoadData runs before the add so the list shows its loaded name.
            m_IBMDB2DataTypeObjectParam = m_UDFFunctionObject.CreateIBMDB2NonSqlLanguageDataType(null, null);
            m_IBMDB2DataTypeObjectParam.SetSQLNameManuallyChanged(true);
            ((DataTypeObject)m_IBMDB2DataTypeObjectParam).LoadData();
            SPParamWidget1.AddToTheListBox(m_IBMDB2DataTypeObjectParam, ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).GetNameToAddToListBox());
        }

        /// <summary>
        /// OVERRIDE : imports return columns from tables.
        /// </summary>
        protected override void OnImportClick(object sender, EventArgs e)
        {
            // The dialog is modal and set up with the connection and the function's schema; only a
            // Cancel result skips loading, and any other closing result imports
            // ListOfImportedTables.
            IBMVSTblMappingImport importDialog = new IBMVSTblMappingImport();
            importDialog.SetSQLAnalyzer(m_SQLAnalyzer);
            importDialog.Init(DataConnectionXML, CNLS.loadString("IMPORT"), m_UDFFunctionObject.GetSchema());
            ((Form)importDialog).ShowDialog();
            if (((Form)importDialog).DialogResult == DialogResult.Cancel)
            {
                ((Form)importDialog).Dispose();
                return;
            }
            ArrayList importedColumns = importDialog.ListOfImportedTables;
            ((Form)importDialog).Dispose();
            LoadImportedColumns(importedColumns);
        }

        /// <summary>
        /// OVERRIDE : adds the imported columns to the listbox.
        /// </summary>
        protected override void LoadImportedColumns(ArrayList aColumns)
        {
            // is_cascading is raised for the loop so AllowDuplicateName shows no message per
            // column. Each DataMapColumnObject is mapped into a new ColumnDataObject and added;
            // afterwards, the last one added is selected and shown. With an empty list, the
            // previous m_IBMDB2DataTypeObjectParam stays in place.
            SPParamWidget1.IgnoreSelectedIndexChanged = false;
            is_cascading = true;
            for (int i = 0; i < aColumns.Count; i++)
            {
                DataMapColumnObject column = (DataMapColumnObject)aColumns[i];
                m_IBMDB2DataTypeObjectParam = new ColumnDataObject();
                ColumnParamMapper.MapColumn(column, (IColumnObject)m_IBMDB2DataTypeObjectParam);
                SPParamWidget1.AddToTheListBox(m_IBMDB2DataTypeObjectParam, ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).GetNameToAddToListBox());
            }
            is_cascading = false;
            SPParamWidget1.m_IBMVSListBox.SelectedItem = m_IBMDB2DataTypeObjectParam;
            fillinFieldValueBasedOnTheListBoxItemSelected();
        }

        /// <summary>
        /// OVERRIDE : 
        /// </summary>
        protected override void OnColumnOrderChanged(object sender, EventArgs e)
        {
            ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).SetOrdinalPosition(SPParamWidget1.NumberOfItemsInTheListBox);
        }

        /// <summary>
        /// OVERRIDE : 
        /// </summary>
        protected override void OnColumnReordered(object sender, EventArgs e)
        {
            // Ordinals are one-based: an item that ends at list index 2 gets ordinal 3.
            ColumnEventArgs myEventArgs = (ColumnEventArgs)e;
            m_IBMDB2DataTypeObjectParam = (IbmDataObject)myEventArgs.GetItem();
            ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).SetOrdinalPosition(myEventArgs.GetIndex() + 1);
        }

        /// <summary>
        /// OVERRIDE : 
        /// </summary>
        protected override void OnColumnMoveDown(object sender, EventArgs e)
        {
            ColumnEventArgs myEventArgs = (ColumnEventArgs)e;
            m_IBMDB2DataTypeObjectParam = (IbmDataObject)myEventArgs.GetItem();
            ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).SetOrdinalPosition(myEventArgs.GetIndex() + 1);
        }

        /// <summary>
        /// OVERRIDE : 
        /// </summary>
        protected override void OnColumnMoveUpClick(object sender, EventArgs e)
        {
            ColumnEventArgs myEventArgs = (ColumnEventArgs)e;
            m_IBMDB2DataTypeObjectParam = (IbmDataObject)myEventArgs.GetItem();
            ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).SetOrdinalPosition(myEventArgs.GetIndex() + 1);
        }

        /// <summary>
        /// OVERRIDE : 
        /// </summary>
        protected override void OnColumnMoveTop(object sender, EventArgs e)
        {
            // Moving to the top puts the item at index 0, so its ordinal becomes 1.
            ColumnEventArgs myEventArgs = (ColumnEventArgs)e;
            m_IBMDB2DataTypeObjectParam = (IbmDataObject)myEventArgs.GetItem();
            ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).SetOrdinalPosition(myEventArgs.GetIndex() + 1);
        }

        /// <summary>
        /// OVERRIDE : 
        /// </summary>
        protected override void OnColumnPositionNext(object sender, EventArgs e)
        {
            // An empty list clears the fields. Otherwise the current column takes the selected
            // index plus one as its ordinal and is shown again.
            if (SPParamWidget1.NumberOfItemsInTheListBox == 0)
            {
                clearReturnTableorScalarFields();
                return;
            }//if
            ((IDataObjectBase)m_IBMDB2DataTypeObjectParam).SetOrdinalPosition(SPParamWidget1.SelectedListBoxItemIndex + 1);
            fillinFieldValueBasedOnTheListBoxItemSelected();
        }

        /// <summary>
        /// OVERRIDE : every column can be selected.
        /// </summary>
        protected override bool CanSelectColumn(object sender, ColumnEventArgs e)
        {
            // No column is ever refused, so the list widget never blocks a selection here.
            return true;
        }

        /// <summary>
        /// OVERRIDE : 
        /// </summary>
        protected override void OnColumnPositionPrevious(object sender, EventArgs e)
        {
            // A move reported without an item is ignored, so no ordinal changes.
            ColumnEventArgs myEventArgs = (ColumnEventArgs)e;
            if (myEventArgs.GetItem() == null)
                return;
            IbmDataObject myParam = (IbmDataObject)myEventArgs.GetItem();
            ((IDataObjectBase)myParam).SetOrdinalPosition(myEventArgs.GetIndex() + 1);
        }

        /// <summary>
        /// The two controls that implement ISupportInitialize are put into BeginInit and EndInit
        /// around the settings. The list widget is named TableUDFReturnColumnsListBox and the page
        /// IBMVSDB2CreateUDFWidget, names that differ from the fields holding them.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UdfCreateWizardPage));
            ((ISupportInitialize)this.SQLPlacerField).BeginInit();
            ((ISupportInitialize)this.TblColumnOrderNumericCtl).BeginInit();
            // 
            // wizard1
            // 
            ((Control)this.wizard1).Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.wizard1.HeaderImage = (System.Drawing.Image)resources.GetObject("wizard1.HeaderImage");
            ((Control)this.wizard1).Name = "wizard1";
            this.wizard1.PageDescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            ((Control)this.wizard1).Controls.SetChildIndex((Control)this.WelcomePage, 0);
            // 
            // WelcomePage
            // 
            ((Control)this.WelcomePage).Name = "WelcomePage";
            this.WelcomePage.WatermarkBackgroundImage = (System.Drawing.Image)resources.GetObject("WelcomePage.WatermarkBackgroundImage");
            // 
            // UDFORtrnTypeLabel
            // 
            this.UDFORtrnTypeLabel.Name = "UDFORtrnTypeLabel";
            this.UDFORtrnTypeLabel.Size = new System.Drawing.Size(35, 16);
            // 
            // UDFOutPutTypeComboBox
            // 
            this.UDFOutPutTypeComboBox.ItemHeight = 13;
            this.UDFOutPutTypeComboBox.Name = "UDFOutPutTypeComboBox";
            this.UDFOutPutTypeComboBox.Size = new System.Drawing.Size(152, 21);
            // 
            // UDFOutPutTypeLabel
            // 
            this.UDFOutPutTypeLabel.Name = "UDFOutPutTypeLabel";
            // 
            // CommentTextField
            // 
            this.CommentTextField.Name = "CommentTextField";
            // 
            // CommentLabel
            // 
            this.CommentLabel.Name = "CommentLabel";
            // 
            // SQLListBox
            // 
            ((Control)this.SQLListBox).Name = "SQLListBox";
            // 
            // SQLDetailGroupBox
            // 
            this.SQLDetailGroupBox.Name = "SQLDetailGroupBox";
            // 
            // SQLStatementField
            // 
            ((Control)this.SQLStatementField).Name = "SQLStatementField";
            // 
            // SQLReturnTypeComboBox
            // 
            this.SQLReturnTypeComboBox.Name = "SQLReturnTypeComboBox";
            // 
            // SQLReturnTypeLabel
            // 
            this.SQLReturnTypeLabel.Name = "SQLReturnTypeLabel";
            // 
            // SQLExecutionLabel
            // 
            this.SQLExecutionLabel.Name = "SQLExecutionLabel";
            // 
            // SQLPlacerField
            // 
            this.SQLPlacerField.Name = "SQLPlacerField";
            // 
            // SQLClearSQLFieldButton
            // 
            this.SQLClearSQLFieldButton.Name = "SQLClearSQLFieldButton";
            // 
            // SQLStatementLabel
            // 
            this.SQLStatementLabel.Name = "SQLStatementLabel";
            // 
            // SQLNameLabel
            // 
            this.SQLNameLabel.Name = "SQLNameLabel";
            // 
            // SQLNameField
            // 
            this.SQLNameField.Name = "SQLNameField";
            // 
            // UDFReturnTypeGroupBox
            // 
            this.UDFReturnTypeGroupBox.Name = "UDFReturnTypeGroupBox";
            // 
            // TblColumnOrderLbl
            // 
            this.TblColumnOrderLbl.Name = "TblColumnOrderLbl";
            // 
            // TblColumnOrderNumericCtl
            // 
            this.TblColumnOrderNumericCtl.Name = "TblColumnOrderNumericCtl";
            // 
            // UDFReturnType
            // 
            ((Control)this.UDFReturnType).Name = "UDFReturnType";
            // 
            // ReturnColumnNameLable
            // 
            this.ReturnColumnNameLable.Name = "ReturnColumnNameLable";
            // 
            // ReturnColumnNameField
            // 
            this.ReturnColumnNameField.Name = "ReturnColumnNameField";
            // 
            // TableUDFReturnColumnsListBox
            // 
            ((Control)this.SPParamWidget1).Name = "TableUDFReturnColumnsListBox";
            // 
            // ParamModeComboBox
            // 
            this.ParamModeComboBox.Name = "ParamModeComboBox";
            this.ParamModeComboBox.Size = new System.Drawing.Size(80, 22);
            // 
            // ParamNameField
            // 
            this.ParamNameField.Name = "ParamNameField";
            // 
            // ibmvsScriptOptionsWidget1
            // 
            ((Control)this.ibmvsScriptOptionsWidget1).Name = "ibmvsScriptOptionsWidget1";
            // 
            // ibmvsdB2SelectProjWidget1
            // 
            ((IBMVSSelectProjWidget)this.ibmvsdB2SelectProjWidget1).CheckBoxVisble = true;
            ((Control)this.ibmvsdB2SelectProjWidget1).Name = "ibmvsdB2SelectProjWidget1";
            // 
            // ExternalNameTextField
            // 
            this.ExternalNameTextField.Name = "ExternalNameTextField";
            // 
            // ExternalNameLabel
            // 
            this.ExternalNameLabel.Name = "ExternalNameLabel";
            // 
            // AdvancedOptionButton
            // 
            this.AdvancedOptionButton.Name = "AdvancedOptionButton";
            // 
            // SQLErrorsLabel
            // 
            this.SQLErrorsLabel.Name = "SQLErrorsLabel";
            // 
            // SQLErrorsComboBox
            // 
            this.SQLErrorsComboBox.Name = "SQLErrorsComboBox";
            // 
            // CodeFragOptionButton
            // 
            this.CodeFragOptionButton.Name = "CodeFragOptionButton";
            // 
            // UDFImportBtn
            // 
            this.UDFImportBtn.Name = "UDFImportBtn";
            // 
            // ValidateBtn
            // 
            this.ValidateBtn.Name = "ValidateBtn";
            // 
            // IBMVSDB2CreateUDFWidget
            // 
            ((Control)this).Name = "IBMVSDB2CreateUDFWidget";
            ((ISupportInitialize)this.SQLPlacerField).EndInit();
            ((ISupportInitialize)this.TblColumnOrderNumericCtl).EndInit();
        }

        /// <summary>
        ///  Property to specify the specific name label in the summary
        /// </summary>
        protected override string SummarySpecificNameLabel
        {
            get
            {
                // The summary label uses a shared key without a UDF prefix, so the same text is
                // used for both kinds of object.
                return CNLS.loadString("SUMMARY_SPECIFIC_NAME");
            }
        }

        /// <summary>
        ///  Property to specify the specific name label
        /// </summary>
        protected override string SpecificNameLabel
        {
            get
            {
                return CNLS.loadString("WIZ_SPECIFIC_NAME");
            }
        }

        /// <summary>
        /// Do nothing.
        /// </summary>
        protected override void HandleEmptyPageEntry()
        {
        }

        /// <summary>
        ///  Property to specify the page 2 caption
        /// </summary>
        protected override string Page2CaptionText
        {
            get
            {
                // Page 2 keeps one caption for both return types; only its description, from
                // Page2DescriptionText, depends on scalar or table.
                return CNLS.loadString("WIZ_UDF_PAGE2_CAPTION");
            }
        }

        /// <summary>
        ///  Property to specify the page 3 caption
        /// </summary>
        protected override string Page3CaptionText
        {
            get
            {
                return CNLS.loadString("WIZ_UDF_PAGE3_CAPTION");
            }
        }

        /// <summary>
        ///  Property to specify the script page caption
        /// </summary>
        protected override string ScriptPageCaption
        {
            get
            {
                // The script page's caption and description both come from UDF-specific keys, so
                // they match the function wording used on the other pages.
                return CNLS.loadString("WIZ_SCRIPT_UDF_PG_CAPTION");
            }
        }

    }//UdfCreateWizardPage
}
