/*
 * Turns the stored-procedure wizard it inherits from into a wizard for creating a user-defined
 * function. It supplies UDF resource strings, XML names and a VSUDFManager, and reshapes the
 * inherited pages into a one-statement SQL page and a return-type page. PostBaseGUIInitialization
 * adjusts the controls first and then calls initializeNonGui, which seeds one SQL statement and
 * binds the return-column list box to the manager's UDFReturnedColumsList. Leaving the SQL page
 * runs _decideTheNextSQLWizardPage, which normalizes and validates the statement, fetches its
 * result-set types and fills the return-type page in scalar or table form. The shared fields
 * m_currentSQL and m_currentColumn track the statement and return column being edited, and the
 * list-box handlers set each column's paramOrderPosition from its list index plus one.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;


using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.db2vwiz.sp.gui;

namespace IBM.Data.Tools.db2vwiz.udf.gui
{
    /// <summary>
    /// Most branches below depend on the output type chosen in UDFOutPutTypeComboBox, which is read
    /// back as scalar or table through m_spManager.OutPutTypeXML.
    /// </summary>
    public class IBMVSDB2CreateUDFWidget : IBMVSDB2CreateSPWidget {
        /// <summary>
        /// Return column shown in the detail controls. Selection, add, import, move and remove
        /// handlers reassign it. takeOutTheSQLColumnsFromTheReturnedList leaves it null when no
        /// columns remain.
        /// </summary>
        private IBMSPParamObject m_currentColumn;
        public IBMVSDB2CreateUDFWidget()
        {

            // Sets only the renderer and fixed sizes and positions. The UDF-specific setup runs
            // later, in PostBaseGUIInitialization.
            InitializeComponent();
        }

        protected override string SpecificXMLRootName
        {
            // Element name handed to the base class for the UDF-specific section of the XML
            // description.
            get { return "UDF_SPECIFIC_DESCRIPTION"; }
        }
        protected override VSSPManager CreateAManager(String connXML,String xmlFileName, String codeFileName, String platform, String dbVendor)
        {
            // Gives the base wizard a VSUDFManager. The constructor takes its arguments in a
            // different order from this method: platform comes second.
            return new VSUDFManager(connXML, platform, xmlFileName, codeFileName, dbVendor);
        }
        private string Db2DtypeConvertor(DataRow colRow)
        {
            // Registered in initializeNonGui as the parser's data-type determiner. It unboxes the
            // row's ProviderType cell as DB2Type and returns the enum member name. The cell must
            // therefore hold a value that unboxes to DB2Type, or the cast throws.
            return ((DB2Type)colRow["ProviderType"]).ToString();            
        }

        /// <summary>
        /// Non-visual setup, called at the end of PostBaseGUIInitialization, so m_spManager and the
        /// reshaped controls already exist.
        /// </summary>
        private void initializeNonGui(String connXML, String platform, String xmlFileName, String udfFileName)
        {
            // Every page is tied to the same dynamic-help keyword.
            HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.udfcreate");
            HelpHelper.RegisterDynamicHelp(this.WelcomePage, "vs.ibmdb.udfcreate");
            HelpHelper.RegisterDynamicHelp(this.NamePage, "vs.ibmdb.udfcreate");
            HelpHelper.RegisterDynamicHelp(this.SQLPage, "vs.ibmdb.udfcreate");
            HelpHelper.RegisterDynamicHelp(this.UDFReturnTypePage, "vs.ibmdb.udfcreate");
            HelpHelper.RegisterDynamicHelp(this.ParametersPage, "vs.ibmdb.udfcreate");
            HelpHelper.RegisterDynamicHelp(this.SQLDDLScriptPage, "vs.ibmdb.udfcreate");
            HelpHelper.RegisterDynamicHelp(this.SummaryPage, "vs.ibmdb.udfcreate");

            // Lets the SQL parser turn column schema rows into DB2 type names through
            // Db2DtypeConvertor.
            DB2SQLParserColumnObjectClass.RegisterADataTypeFuncDeterminer(Db2DtypeConvertor);                   
            // Seeds one statement so the SQL page has something to edit. The (String) cast on null
            // selects the string overload of CreateASQLStatement over the XmlNode overload, which
            // HandleSpecificXMLReading uses.
            m_currentSQL = m_spManager.CreateASQLStatement((String)null);
            // Statements are keyed by name. SQLNameField_LostFocus removes and re-adds the entry
            // when the name changes.
            m_spManager.SQLStatementsList.Add(m_currentSQL.Name, m_currentSQL);
            this.SQLStatementField.Text = m_currentSQL.SQLStatement;
            SQLNameField.Text = m_currentSQL.Name;

            // The numeric control shows the order of the selected return column.
            TableUDFReturnColumnsListBox.RegisterNumericUpDownControl(TblColumnOrderNumericCtl);
            TableUDFReturnColumnsListBox.ListBoxItemObjectCollection = m_spManager.UDFReturnedColumsList;
            // The move buttons start hidden. changeTheReturnTypePageVisualization shows them only
            // for table output.
            TableUDFReturnColumnsListBox.ItemMoveUpButton.Visible = false;
            TableUDFReturnColumnsListBox.ItemMoveDownButton.Visible = false;
            // If connXML is null, Contains throws, and the empty catch leaves OS390_V8 at its
            // earlier value.
            try
            {
                // This is a plain substring test, so the attribute must appear with exactly this
                // spacing and quoting. OS390_V8 later removes BIGINT from the return-type choices.
                if (connXML.Contains("DBPLATFORMVERSION=\"DB_VERSION_8\""))
                {
                    OS390_V8 = true;
                }
                else
                {
                    OS390_V8 = false;                    
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Restores UDF-specific state from a saved description node: first the output TYPE, then
        /// every SQL_STATEMENT found under SQL_STATEMENTS.
        /// </summary>
        protected override void HandleSpecificXMLReading(XmlNode spDesNode)
        {
            try
            {
                // TYPE is compared with the SCALAR enum member name. Any other text selects table
                // output.
                String st = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(spDesNode, "TYPE");
                if (st.Equals(VSSPManager.UDFOutPutType.SCALAR.ToString()))
                    m_spManager.OutPutType = CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE");
                else
                    m_spManager.OutPutType = CNLS.loadString("WIS_UDF_OUT_TABLE_TYPE");
                // Selection uses the localized display text, which is the same text
                // PostBaseGUIInitialization adds as combo-box items.
                UDFOutPutTypeComboBox.SelectedItem = m_spManager.OutPutType;

                // SQLStatements Tranverses
                XmlNodeList xNodeList = spDesNode.SelectNodes("SQL_STATEMENTS//SQL_STATEMENT");
                // The statement seeded by initializeNonGui is discarded only when the saved XML
                // holds at least one statement. Otherwise it stays in SQLStatementsList.
                if (xNodeList.Count != 0)
                {
                    m_spManager.SQLStatementsList.Clear();
                    m_currentSQL.SQLTextDirty = true;
                }

                // Each saved statement becomes m_currentSQL in turn, is marked dirty and is added
                // by name. After the loop, m_currentSQL and the visible fields hold the last
                // statement read.
                foreach (XmlNode xNode in xNodeList)
                {
                    m_currentSQL = m_spManager.CreateASQLStatement(xNode);
                    m_currentSQL.SQLTextDirty = true;
                    m_spManager.SQLStatementsList.Add(m_currentSQL.Name, m_currentSQL);
                    SQLNameField.Text = m_currentSQL.Name;
                    st = m_currentSQL.SQLReturnType;
                    SQLReturnTypeComboBox.SelectedItem = st;
                    SQLStatementField.Text = m_currentSQL.SQLStatement;

                }
            }
            catch (Exception e)
            {
                throw e;
            }           
        }

        protected override void GetCodeFragHelpInfo(out string htmlFile, out string helpTopic)
        {
            // The help page and topic for the code-options fragment are fixed and do not depend on
            // the output type.
            htmlFile = "ibmdevurf-CodeOptions.htm";
            helpTopic = "vs.ibmdb.codeoptions";
        }

        //------------------------------------------------------
        // Non-GUI-specific base class abstract properties
        //------------------------------------------------------   
        protected override String InvalidXMLMessage
        {
            get
            {
                return CNLS.loadString("WIZ_UDF_INVALID_XML");

            }
        }

        /// <summary>
        /// Child element name used for the function name in place of the stored-procedure name.
        /// </summary>
        protected override string FunNameFieldXpath
        {
            get { return "FUNCNAME"; }
        }

        /// <summary>
        /// Child element name used for the function schema.
        /// </summary>
        protected override string FunSchemaXpath
        {
            get { return "FUNCSCHEMA"; }
        }

        //------------------------------------------------------
        // GUI-specific base class abstract properties
        //------------------------------------------------------
        protected override string WizardWelcomePageMessage
        {
            get { return CNLS.loadString( "WIZ_UDF_WELCOME_MAIN" ); }
        }

        protected override string WizardWelcomePageMessageDetail1
        {
            get { return CNLS.loadString( "WIZ_UDF_WELCOME_DETAIL" ); }
        }

        //------------------------------------------------------
        // Page 1 of the Wizard:
        // - IBMVSDB2CreateSPWidget.NamePage
        //------------------------------------------------------
        protected override string WizardPage1Caption
        {
            // This and the following page properties give the base wizard UDF resource keys for
            // captions, descriptions and title bars.
            get { return CNLS.loadString( "WIZ_UDF_PAGE1_CAPTION" ); }
        }
        protected override string WizardPage1Description
        {
            get { return CNLS.loadString( "WIZ_UDF_PAGE1_DESCRIPTION" ); }
        }
        protected override string WizardPage1NameLabel
        {
            get { return CNLS.loadString("WIZ_UDF_NAME"); }
        }

        //------------------------------------------------------
        // Page 2 of the Wizard:
        //- IBMVSDB2CreateSPWidget.SQLPage
        //------------------------------------------------------

        protected override string ProcOutPutTypeString
        {
            get
            {
                // Builds the summary line: the output-type text, a colon, then either the single
                // scalar type or a parenthesised, comma-separated list of column types in order.
                // For example, two columns whose formal descriptions are INTEGER and CHAR(5) give
                // "<type>: (INTEGER, CHAR(5))".
                String st = m_spManager.OutPutType + ": ";
                IBMSPParamObject column;
                // Both branches read the reorganized list by integer keys 0 through Count-1. The
                // list must therefore use consecutive keys starting at 0, because a missing key
                // yields null.
                SortedList orderedColumns = m_spManager.ReorganizeTheColumnListBasedOnParamOrder();

                if (m_spManager.OutPutTypeXML.Equals(VSSPManager.UDFOutPutType.SCALAR))
                {
                    // Scalar mode expects the reordered list to hold an entry at key 0. If it
                    // holds none, column is null and the next call throws.
                    column = (IBMSPParamObject)orderedColumns[0];
                    return st + column.GetDataTypeFormalDesc(true, false);
                }
                else
                {
                    String str;
                    int i;
                    // An empty table list shows the "returns nothing" text instead of "()".
                    if (orderedColumns.Count == 0)
                        return st + CNLS.loadString("WIZ_UDF_RTRNS_NOTHING");

                    str = st + "(";
                    // j is the last index, so no separator follows the final column. With three
                    // columns, separators follow indexes 0 and 1 only.
                    int j = orderedColumns.Count - 1;
                    for (i = 0; i < orderedColumns.Count; i++)
                    {
                        column = (IBMSPParamObject)orderedColumns[i];
                        str = str + column.GetDataTypeFormalDesc(true, false);
                        if (i != j)
                        {
                            str += ", ";
                        }
                    }
                    str += ")";
                    return str;
                }
            }
        }

        public override void NLSize()
        {
            // Base localization runs first. This class then relabels the SQL group box, which
            // PostBaseGUIInitialization turns into the single-statement editor.
            base.NLSize();
            SQLDetailGroupBox.Text = CNLS.loadString("WIZ_SQL_STATEMENT");
        }

        protected override string SQLPageCaptionDescription
        {
            get
            {
                // The description is chosen on each read, so it follows the latest output-type
                // choice.
                if (m_spManager.OutPutTypeXML.Equals(VSSPManager.UDFOutPutType.SCALAR))
                    return CNLS.loadString("WIZ_UDF_PAGE2_SCALAR_DESCRIPTION");
                else
                    return CNLS.loadString("WIZ_UDF_PAGE2_TABLE_DESCRIPTION");
            }
        }

        //------------------------------------------------------
        // Page 3 of the Wizard:
        //- IBMVSDB2CreateSPWidget.ParametersPage
        //------------------------------------------------------
        protected override string WizParamPageTitle
        {
            get { return CNLS.loadString("WIZ_UDF_PAGE3_DESCRIPTION"); }
        }


        //------------------------------------------------------
        // Page 4 of the Wizard:
        //- IBMVSDB2CreateSPWidget.WizardPage4
        //------------------------------------------------------
        protected override string WizDropStatementLabel
        {
            get { return CNLS.loadString("WIZ_UDF_GEN_DROP"); }
        }
        protected override string WizOptionPageDesc
        {
            get { return CNLS.loadString("WIZ_UDF_PAGE4_DESCRIPTION"); }
        }

        //------------------------------------------------------
        // Page 5 of the Wizard:
        //- IBMVSDB2CreateSPWidget.WizardSummaryPage
        //-----------------------------------------------------
        protected override string SummaryProcNameLabel
        {
            get { return CNLS.loadString("SUMMARY_UDF_NAME"); }
        }
        protected override string SummaryDropGenLabel
        {
            get { return CNLS.loadString("SUMMARY_UDF_GEN_DROP_STMNT"); }
        }
        protected override string SummaryPageDescription
        {
            get { return CNLS.loadString("WIZ_UDF_PAGE5_DESCRIPTION"); }
        }


        protected override string MessageBoxTitleText
        {
            get { return CNLS.loadString("UDF_WIZ_GENERATED_CODE_TITLE"); }
        }
        protected override string SummaryErrorTypeLabel
        {
            // No error-type label for UDFs. PostBaseGUIInitialization also hides SQLErrorsComboBox
            // and its label.
            get { return null; }
        }

        protected override string WizOptionPageTitle
        {
            get { return CNLS.loadString("WIZ_UDF_PAGE4_CAPTION"); }
        }
        protected override string ParamWizPageTitleBar
        {
            get { return CNLS.loadString("WIZ_PAGE3_UDF_TITLE_BAR"); }
        }

        protected override string OptionPageTitletext
        {
            get { return CNLS.loadString("WIZ_PAGE4_UDF_TITLE_BAR"); }
        }
        protected override string SQLDDLPageDesc
        {
            get { return CNLS.loadString("WIZ_SCRIPT_UDF_PG_DESC"); }
        }

        protected override string SQLDDLPageTitleBar
        {
            get { return CNLS.loadString("WIZ_PAGE5_UDF_TITLE_BAR"); }
        }
        /// <summary>
        /// Runs after the base wizard has built its pages. It hides controls the UDF flow does not
        /// use, sets up the output-type choice, relabels the return-type page and finally calls
        /// initializeNonGui.
        /// </summary>
        protected override void PostBaseGUIInitialization()
        {
         	this.AdvancedOptionButton.Visible = false;
            this.UDFOutPutTypeLabel.Visible = true;

            // Targets other than OS/390 get a scalar/table choice. On AS400 the combo box is shown
            // but set to Simple and disabled, so it stays at scalar.
            if (!m_spManager.OS390)
            {
                if (m_spManager.AS400)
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
                // OS/390 shows a fixed scalar label instead of a choice, and the return-type page
                // layout is applied directly for the current output type.
                UDFORtrnTypeLabel.Visible = true;
                UDFORtrnTypeLabel.Text = CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE");
                UDFOutPutTypeComboBox.SelectedItem = CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE");
                changeTheReturnTypePageVisualization();
            }

            // The SQL group box fills the page. The statement list, name, return type and
            // placement controls are hidden, so the page edits only m_currentSQL.
            SQLDetailGroupBox.Dock = DockStyle.Fill;
            SQLDetailGroupBox.Enabled = true;
            SQLListBox.Visible = false;
            SQLExecutionLabel.Visible = false;
            SQLPlacerField.Visible = false;
            SQLReturnTypeLabel.Visible = false;
            SQLReturnTypeComboBox.Visible = false;
            SQLNameField.Visible = false;
            SQLNameLabel.Visible = false;

            // The editor moves up to the name label's position and stretches to 5 pixels above the
            // Clear button. For example, a label at Y=20 and the button at Y=288 give a height of
            // 288-20-5=263.
            SQLStatementField.Location = SQLNameLabel.Location;
            SQLStatementField.Height = SQLClearSQLFieldButton.Location.Y - SQLStatementField.Location.Y - 5;
            // Parameter mode is shown but cannot be changed.
            ParamModeComboBox.DropDownStyle = ComboBoxStyle.Simple;
            ParamModeComboBox.Enabled = false;
            SQLErrorsComboBox.Visible = false;
            SQLErrorsLabel.Visible = false; 
            UDFReturnTypePage.PageCaption = CNLS.loadString("WIZ_UDF_RETURN_TYPE_CAPTION");
            UDFReturnTypePage.PageDescription = CNLS.loadString("WIZ_UDF_SCALAR_RETURN_TYPE_DESC");
            UDFReturnTypePage.PageTitleBarText = CNLS.loadString("WIZ_UDF_RTRN_TITLE_BAR");

            // The inherited parameter-type widget is reused as the return-type editor, and its
            // accessible name and description copy its label text.
            UDFReturnType.ParamSQLTypeLabel.Text = CNLS.loadString("WIZ_UDF_COL_RTRN_TYPE");
            // DropDown style lets the user type a type name that is not in the list.
            UDFReturnType.ParamSQLTypeComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            UDFReturnType.AccessibleDescription = UDFReturnType.ParamSQLTypeLabel.Text;
            UDFReturnType.AccessibleName = UDFReturnType.AccessibleDescription;
            UDFReturnType.ParamSQLTypeComboBox.AccessibleDescription = UDFReturnType.AccessibleDescription;
            UDFReturnType.ParamSQLTypeComboBox.AccessibleName = UDFReturnType.AccessibleDescription;
              
            TableUDFReturnColumnsListBox.ListBoxLabel = CNLS.loadString("WIZ_RTRN_UDF_COLUMNS");
            TableUDFReturnColumnsListBox.AccessibleDescription = TableUDFReturnColumnsListBox.ListBoxLabel;
            TableUDFReturnColumnsListBox.AccessibleName = TableUDFReturnColumnsListBox.ListBoxLabel;
            TableUDFReturnColumnsListBox.m_IBMVSListBox.AccessibleDescription = TableUDFReturnColumnsListBox.AccessibleDescription;
            TableUDFReturnColumnsListBox.m_IBMVSListBox.AccessibleName = TableUDFReturnColumnsListBox.AccessibleDescription;
            TblColumnOrderLbl.Text = CNLS.loadString("WIZ_SQL_ORDER");
            UDFReturnTypeGroupBox.Text = CNLS.loadString("WIZ_RTRN_UDF_DETAIL_GROUPBOX");
            // Runs after the layout work. It registers help on the pages and puts the seeded
            // statement into SQLStatementField.
            initializeNonGui(DataConnectionXML, PlatformName, XmlFileName, CodeFileName);
            
        }

        protected override void FillInTheSQLRelatedGUIControls()
        {
            // Copies the statement name and text from m_currentSQL into the fields.
            SQLNameField.Text = m_currentSQL.Name;
            SQLStatementField.Text = m_currentSQL.SQLStatement;
        }
        protected override void DecideThePreviousParametersWizardPage(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancels the default back navigation and selects the return-type page instead.
            e.Cancel = true;
            wizard1.SelectedPage = this.UDFReturnTypePage;
        }
        /// <summary>
        /// Refills the return-type combo box with the type names this column may take, then shows
        /// its current type.
        /// </summary>
        private void populateTheDataTypeComboBoxAccordingly(IBMSPParamObject param)
        {
            UDFReturnType.ParamSQLTypeComboBox.Items.Clear();
            SortedList promotableList = param.PromotionalDataTypes;
            // A column with no promotion list, or one already flagged promotable to all, gets the
            // full list from MakeTheDtypePromotableToAll.
            if (promotableList == null || promotableList.Count == 0 || param.IsDtypePromotableToAll)
            {
                promotableList = param.MakeTheDtypePromotableToAll();
            }
            // Keys are type names in SortedList order, so the combo box lists them sorted.
            IEnumerator ie = promotableList.Keys.GetEnumerator();
            while (ie.MoveNext())
            {
                String str = (String)ie.Current;
                UDFReturnType.ParamSQLTypeComboBox.Items.Add(str);
            }
            if (OS390_V8)
            {
                // Version 8 connections lose BIGINT. Remove does nothing if BIGINT is not in the
                // list.
                UDFReturnType.ParamSQLTypeComboBox.Items.Remove("BIGINT");
            }
            // Setting Text rather than SelectedItem still shows a type that is not among the
            // items.
            UDFReturnType.ParamSQLTypeComboBox.Text = param.Type;
        }

        //-----------------------------------------------------------------------------
        // Parameters Page ( Wizard Page 3 )
        //-----------------------------------------------------------------------------
        private IBMSPParamObject CurrentColumn
        {
            // The setter keeps m_currentColumn and the editor's data object in step. Code that
            // assigns m_currentColumn directly leaves the editor unchanged.
            get         { return m_currentColumn; }
            set
            {
                m_currentColumn = value;
                UDFReturnType.IBMDB2DataTypeObject = value;
            }
        }

        // DesignerSetUp()
        // - This method allows us to specify overriding values for the
        //   top level XML tag and the "id" value used in IBMComponent generation.
        protected override void DesignerSetUp( out String topLevelRootXmlTagName,out String id)
        {
            topLevelRootXmlTagName = "UDF";
            id = "UDF";
        }

        /// <summary>
        /// Makes param the current column, rebuilds its type list and refreshes the editor's
        /// attribute fields.
        /// </summary>
        private void setTheCurrentDataTypeWrapper(IBMSPParamObject param)
        {
            CurrentColumn = param;
            populateTheDataTypeComboBoxAccordingly(param);

            UDFReturnType.IBMDB2DataTypeObject = param;
            UDFReturnType.SetTheParamTypeAttrs(false);
        }
        /// <summary>
        /// Rebuilds the table return list from the statement's result columns. Hand-added columns,
        /// flagged promotable to all, are kept and appended after the SQL columns. All other
        /// existing entries are dropped. dtypes is read by integer keys 0 through Count-1.
        /// </summary>
        private void takeOutTheSQLColumnsFromTheReturnedList(SortedList dtypes)
        {
            SortedList remainingColumns = new SortedList();
            IEnumerator ie = TableUDFReturnColumnsListBox.ListBoxItemObjectCollection.Keys.GetEnumerator();
            String str;
            IBMSPParamObject a;
            while (ie.MoveNext())
            {
                str = (String)ie.Current;
                a = (IBMSPParamObject)TableUDFReturnColumnsListBox.ListBoxItemObjectCollection[str];
                // Kept columns are keyed by their zero-based order, so they keep their relative
                // order. Their order positions must be distinct, because SortedList.Add rejects
                // duplicate keys.
                if (a.IsDtypePromotableToAll)
                {
                    remainingColumns.Add(a.paramOrderPosition - 1, a);
                }
            }
            // m_currentColumn is cleared first so that, if nothing is added, the final branch
            // blanks the editor.
            m_currentColumn = null;
            TableUDFReturnColumnsListBox.Clear();
            int i;
            if (dtypes != null)
            {
                for (i = 0; i < dtypes.Count; i++)
                {
                    m_currentColumn = (IBMSPParamObject)dtypes[i];
                    TableUDFReturnColumnsListBox.AddToTheListBox(m_currentColumn, m_currentColumn.paramName);
                }
            }
            // Appended columns are numbered from the current item count. For example, with 3 SQL
            // columns the first kept column gets paramOrderPosition 3, and listBoxOrder becomes 4.
            int listBoxOrder = TableUDFReturnColumnsListBox.NumberOfItemsInTheListBox;
            ie = remainingColumns.Keys.GetEnumerator();
            int j;
            while (ie.MoveNext())
            {
                j = (int)ie.Current;
                m_currentColumn = (IBMSPParamObject)remainingColumns[j];
                m_currentColumn.paramOrderPosition = listBoxOrder;

                // A kept column whose name matches an entry already in the list is skipped and
                // does not use up an order number.
                if (!TableUDFReturnColumnsListBox.CheckForDuplicate(m_currentColumn.paramName))
                {
                    TableUDFReturnColumnsListBox.AddToTheListBox(m_currentColumn, m_currentColumn.paramName);
                    listBoxOrder++;
                }
            }          
            
            // When SQL columns exist, the first one becomes the edited column. Otherwise
            // m_currentColumn stays as the last kept column, or null.
            if (dtypes != null)
                setTheCurrentDataTypeWrapper((IBMSPParamObject)dtypes[0]);
            if (m_currentColumn != null)
            {
                // Selects the first entry and enables the list and editor.
                TableUDFReturnColumnsListBox.SelectedListBoxItemIndex = 0;
                ReturnColumnNameField.Text = m_currentColumn.paramName;
                TableUDFReturnColumnsListBox.Enabled = true;
                UDFReturnTypeGroupBox.Enabled = true;

            }
            else
            {
                makeGuiControlsNull();
            }
        }
        /// <summary>
        /// Early finish: if return columns already exist, finishing goes ahead without checks.
        /// Otherwise the SQL-page validation runs without switching pages, and its result is
        /// returned.
        /// </summary>
        protected override Boolean PreMatureFinishAction()
        {
            if (m_spManager.UDFReturnedColumsList.Count != 0)
            {
                return true;
            }
            else
            {
                System.ComponentModel.CancelEventArgs ee = new System.ComponentModel.CancelEventArgs();
                // A fresh CancelEventArgs absorbs the Cancel flag set inside, so no real
                // navigation event is affected.
                return _decideTheNextSQLWizardPage(this, ee, false);
            }
        }
        protected override Boolean DecideTheNextSQLWizardPage(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Normal Next from the SQL page validates the statement and also jumps to the
            // return-type page.
            return _decideTheNextSQLWizardPage(this, e, true);
        }
        /// <summary>
        /// Returns false only when ValidateForReturnType rejects the statement. The editor and
        /// statement are then cleared and the SQL page is reselected. On success, e.Cancel is still
        /// set because this method picks the next page itself instead of following the wizard's
        /// default order.
        /// </summary>
        private Boolean _decideTheNextSQLWizardPage(object sender, System.ComponentModel.CancelEventArgs e, Boolean display)
        {    
            String msg;
            SortedList sl;
            String str;
            IBMSPParamObject param;
            //////////////////////////////////////////////////
            // 1 - Validate the SQL Statement Syntax:
            //////////////////////////////////////////////////
            SQLStatementField.Text = m_currentSQL.SQLStatement = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.SpecialUpperCase(SQLStatementField.Text.Trim(), '"');

            // The command type is set first, then checked against the scalar or table output type.
            // A non-null message means the statement was rejected.
            this.m_currentSQL.DecideSQLCommandType();
            msg = this.m_currentSQL.ValidateForReturnType(this.m_spManager.OutPutTypeXML);
            if (msg != null)
            {
                MessageBox.Show(this, msg, CNLS.loadString("ERR_INVALID_UDF_SQL"));
                SQLStatementField.Text = null;
                m_currentSQL.SQLStatement = null;
                wizard1.SelectedPage = this.SQLPage;
                e.Cancel = true;
                return false;
            }
            // Result-set types for the validated statement, returned as a SortedList read by
            // integer key.
            sl = this.m_spManager.GetTheSQLStatementsResultSetDataTypes();
            str = SQLStatementField.Text;
            e.Cancel = true;
            if (display)
                wizard1.SelectedPage = this.UDFReturnTypePage;
            if (m_spManager.OutPutTypeXML.Equals(VSSPManager.UDFOutPutType.SCALAR))
            {
                // Scalar output keeps exactly one return entry: the first result column, or an
                // empty IBMSPParamObject if key 0 holds null.
                TableUDFReturnColumnsListBox.Clear();
                param = (IBMSPParamObject)sl[0];
                if (param == null)
                {
                    param = new IBMSPParamObject();
                }                              
                TableUDFReturnColumnsListBox.IgnoreSelectedIndexChanged = true;              
                m_currentColumn = param;                
                TableUDFReturnColumnsListBox.AddToTheListBox(m_currentColumn, m_currentColumn.paramName);
                TableUDFReturnColumnsListBox.IgnoreSelectedIndexChanged = false;
                // The editor is set up directly for the scalar column.
                setTheCurrentDataTypeWrapper(param);
            }
            else
            {
                ReturnColumnNameField.Text = null;
                // An empty or null result is passed on as null. Only hand-added columns then
                // survive, and the editor is blanked if none remain.
                if (sl == null || sl.Count == 0)
                {
                    takeOutTheSQLColumnsFromTheReturnedList(null);
                }
                else
                {
                    takeOutTheSQLColumnsFromTheReturnedList(sl);
                }
            }
            return true;
        }
        /// <summary>
        /// Switches the return-type page between scalar form (one type editor filling the group
        /// box) and table form (column list, name, order and move buttons). Both branches exchange
        /// the locations of UDFReturnType and ReturnColumnNameLable, so their placement depends on
        /// how many times this method has run.
        /// </summary>
        private void changeTheReturnTypePageVisualization()
        {
            // Layout is suspended so the many visibility and position changes are applied together
            // at ResumeLayout(true).
            UDFReturnTypePage.SuspendLayout();
            if (m_spManager.OutPutTypeXML.Equals(VSSPManager.UDFOutPutType.SCALAR))
            {
                UDFImportBtn.Visible = false;
                UDFReturnTypeGroupBox.Dock = DockStyle.Fill;
                System.Drawing.Point a = UDFReturnType.Location;                
                UDFReturnType.Location = this.ReturnColumnNameLable.Location;
                ReturnColumnNameLable.Location = a;
                UDFReturnTypePage.PageDescription = CNLS.loadString("WIZ_UDF_SCALAR_RETURN_TYPE_DESC");
                UDFReturnTypeGroupBox.Text = CNLS.loadString("WIZ_PAGE_RETURN_UDF_TYPE");
                UDFReturnTypeGroupBox.Enabled = true;
                ReturnColumnNameLable.Visible = false;
                ReturnColumnNameField.Visible = false;
                TblColumnOrderLbl.Visible = false;
                TblColumnOrderNumericCtl.Visible = false;
                TableUDFReturnColumnsListBox.Visible = false;
                TableUDFReturnColumnsListBox.ItemMoveUpButton.Visible = false;
                TableUDFReturnColumnsListBox.ItemMoveDownButton.Visible = false;
            }
            else
            {
                UDFImportBtn.Visible = true;
                TableUDFReturnColumnsListBox.ItemMoveUpButton.Visible = true;
                TableUDFReturnColumnsListBox.ItemMoveDownButton.Visible = true;
                UDFReturnTypeGroupBox.Dock = DockStyle.None;
                System.Drawing.Point tmp = UDFReturnType.Location;
                UDFReturnType.Location = this.ReturnColumnNameLable.Location;
                ReturnColumnNameLable.Location = tmp;
                UDFReturnType.ParamSQLTypeLabel.Visible = true;
                UDFReturnTypeGroupBox.Text = CNLS.loadString("WIZ_RTRN_UDF_DETAIL_GROUPBOX");
                UDFReturnTypePage.PageDescription = CNLS.loadString("WIZ_UDF_TABLE_RETURN_TYPE_DESC");
                TableUDFReturnColumnsListBox.Visible = true;
                ReturnColumnNameLable.Visible = true;
                ReturnColumnNameField.Visible = true;
                TblColumnOrderLbl.Visible = true;
                UDFReturnTypeGroupBox.Enabled = true;
                TblColumnOrderNumericCtl.Visible = true;
            }
            UDFReturnTypePage.ResumeLayout(true);
        }
        /// <summary>
        /// Normalizes the typed name with FormatUserIdentifier, and a blank result reverts to the
        /// current name. For a changed name, UpdateTheParamsSQLOrigin receives the old name and
        /// then the new one, and the statement is re-keyed in SQLStatementsList.
        /// </summary>
        protected override	void SQLNameField_LostFocus(object sender, System.EventArgs e)
        {
            SQLNameField.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(SQLNameField.Text);
            if (SQLNameField.Text == null || SQLNameField.Text.Trim().Equals(""))
            {
                SQLNameField.Text = m_currentSQL.Name;
                return;
            }
            if (!m_currentSQL.Name.Equals(SQLNameField.Text.Trim()))
            {
                m_spManager.UpdateTheParamsSQLOrigin(m_currentSQL.Name, SQLNameField.Text.Trim());
                m_spManager.SQLStatementsList.Remove(m_currentSQL.Name);
                m_currentSQL.Name = SQLNameField.Text;
                m_spManager.SQLStatementsList.Add(m_currentSQL.Name, m_currentSQL);

            }
        }
        protected override void SQLNameField_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Tab is ignored, so tabbing through the field does not run the length check.
            if (e.KeyCode.Equals(Keys.Tab))
                return;
            this.ValidateTheNameField(SQLNameField,
                CNLS.loadString("ERR_SQL_NAME_TOO_LONG"),
                CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
        }

        protected override void SQLStatementField_OnDB2EditorKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Any key marks the text dirty. The text itself is copied into m_currentSQL only on
            // focus loss or when the SQL page is validated.
            this.m_currentSQL.SQLTextDirty = true;

        }

        /// <summary>
        /// Overridden as empty, so the base Leave handling does not run here.
        /// </summary>
        protected override void SQLStatementField_Leave(object sender, System.EventArgs e)
        {
        }
        protected override void SQLStatementField_LostFocus(object sender, System.EventArgs e)
        {
            // Applies the same normalization as the page validation, then updates the command
            // type.
            m_currentSQL.SQLStatement = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.SpecialUpperCase(SQLStatementField.Text.Trim(), '"');
            m_currentSQL.DecideSQLCommandType();
        }

        /// <summary>
        /// Records the chosen output-type text and re-lays out the page. A blank statement, or one
        /// equal to the other type's default, is then replaced by the default for the new type.
        /// </summary>
        protected override void UDFOutPutTypeComboBox_SelectedValueChanged(object sender, System.EventArgs e)
        {
            m_spManager.OutPutType = UDFOutPutTypeComboBox.Text.Trim();
            changeTheReturnTypePageVisualization();
            if (m_currentSQL == null)
                return;
            String str = m_currentSQL.SQLStatement;
            // For a blank statement, the checks run in order: table default, OS/390 scalar
            // default, then plain scalar default.
            if (str == null || str.Trim().Length == 0)
            {
                if (m_spManager.OutPutTypeXML.Equals(VSSPManager.UDFOutPutType.TABLE))
                {
                    m_currentSQL.SQLStatement = IBMUDFSQLStmntObject.DEFAULT_TABLE_UDF_STATEMENT;
                }
                else if (m_spManager.OS390)
                {
                    m_currentSQL.SQLStatement = IBMUDFSQLStmntObject.DEFAULT_OS390_STATEMENT;
                }
                else
                {
                    m_currentSQL.SQLStatement = IBMUDFSQLStmntObject.DEFAULT_SCALAR_UDF_STATEMENT;
                }
                SQLStatementField.Text = m_currentSQL.SQLStatement;
                m_currentSQL.SQLTextDirty = true;
            }
            else
            {
                // The statement is upper-cased and split on spaces and line breaks.
                // StringArrayEquals then compares those pieces with the other type's default split
                // on spaces, with emptyStrings passed as its third argument. A statement the user
                // has edited is left as it is.
                str = str.Trim().ToUpperInvariant();
                String[] strings = str.Split(new char[] { ' ', '\r', '\n' });
                String[] emptyStrings = new String[] { "", "\r\n", "\r", "\n" };
                m_currentSQL.SQLTextDirty = true;
                if (m_spManager.OutPutTypeXML.Equals(VSSPManager.UDFOutPutType.TABLE))
                {
                    if (IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.StringArrayEquals(strings, IBMUDFSQLStmntObject.DEFAULT_SCALAR_UDF_STATEMENT.Split(new char[] { ' ' }), emptyStrings))
                    {
                        m_currentSQL.SQLStatement = IBMUDFSQLStmntObject.DEFAULT_TABLE_UDF_STATEMENT;
                        SQLStatementField.Text = m_currentSQL.SQLStatement;
                        return;
                    }
                }
                else
                {
                    if (IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.StringArrayEquals(strings, IBMUDFSQLStmntObject.DEFAULT_TABLE_UDF_STATEMENT.Split(new char[] { ' ' }), emptyStrings))
                    {
                        m_currentSQL.SQLStatement = IBMUDFSQLStmntObject.DEFAULT_SCALAR_UDF_STATEMENT;
                        SQLStatementField.Text = m_currentSQL.SQLStatement;
                    }

                }
               
            }
        }


        //-----------------------------
        // PARAMETERS PAGE
        // - UDFReturnType_OnSQLTypeChanged()
        //-----------------------------
        protected override void UDFReturnType_OnSQLTypeChanged(object sender, EventArgs e)
        {
        }


        protected override void TableUDFReturnColumnsListBox_OnSelectedItemChanged(object sender, EventArgs e)
        {
            // Index -1 means nothing is selected, so the editor is blanked and disabled.
            if (TableUDFReturnColumnsListBox.SelectedListBoxItemIndex == -1)
            {
                makeGuiControlsNull();
                return;
            }
            // The event's data object is the newly selected column.
            IBMVSNetEventArgs ee = (IBMVSNetEventArgs)e;
            m_currentColumn = (IBMUDFParamObject)ee.EventDataObject;
            fillInTheGuiControls();
        }
        /// <summary>
        /// Shows m_currentColumn in the editor, which requires m_currentColumn to be non-null.
        /// </summary>
        private void fillInTheGuiControls()
        {
            setTheCurrentDataTypeWrapper(m_currentColumn);
            ReturnColumnNameField.Text = m_currentColumn.paramName;
            UDFReturnTypeGroupBox.Enabled = true;
        }
        /// <summary>
        /// Clears the name, type and order fields and disables the group box. Used when nothing is
        /// selected or the list becomes empty.
        /// </summary>
        private void makeGuiControlsNull()
        {
            ReturnColumnNameField.Text = null;
            UDFReturnType.ParamSQLTypeComboBox.Text = null;
            TblColumnOrderNumericCtl.Text = "";
            UDFReturnTypeGroupBox.Enabled = false;
        }

        protected override void ReturnColumnNameField_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Tab))
                return;

            // Checks the typed name against the list box, passing the too-long messages as
            // arguments.
            nameValidator(ReturnColumnNameField, TableUDFReturnColumnsListBox,
                CNLS.loadString("ERR_RTRN_NAME_TOO_LONG"),
                CNLS.loadString("ERR_TITLE_NAME_TOO_LONG"));
        }

        /// <summary>
        /// After the list box replaces an entry's key, the column's paramName is set to the new key
        /// so the object and the list agree. Null data is ignored.
        /// </summary>
        protected override void TableUDFReturnColumnsListBox_OnReplaceItemAfter(object sender, System.EventArgs e)
        {
            IBMVSNetEventArgs ee = (IBMVSNetEventArgs)e;
            if (ee.EventDataObject == null)
                return;
            IBMSPParamObject a = (IBMSPParamObject)ee.EventDataObject;
            String key = ee.StringData;
            a.paramName = key;
        }

        protected override Boolean TableUDFReturnColumnsListBox_OnDuplcateItemEncountered(object sender, String key)
        {
            // PopulateTheUDFRtrnListWithImportedCols sets IgnoreDuplicateListBoxEntry, so bulk
            // imports show no message. The handler returns true either way.
            if (!this.IgnoreDuplicateListBoxEntry)
            {
                MessageBox.Show(CNLS.loadString("ERR_DUPLICATE_RETRN_NAME"), CNLS.loadString("WIZ_DUP_MSG_TITLE"));
            }
            return true;
        }
        protected override void ReturnColumnNameField_LostFocus(object sender, System.EventArgs e)
        {
            // Blank input reverts to the column's current name.
            if (ReturnColumnNameField.Text == null || ReturnColumnNameField.Text.Trim().Equals(""))
            {
                ReturnColumnNameField.Text = this.m_currentColumn.paramName;
                TableUDFReturnColumnsListBox.ReplaceTheListBoxEntry(ReturnColumnNameField.Text, null, true);
                return;
            }
            String oldKey = this.m_currentColumn.paramName;
            // The rename goes through the list box first. The column takes the new name only if
            // ReplaceTheListBoxEntry accepts it; otherwise the field reverts.
            if (TableUDFReturnColumnsListBox.ReplaceTheListBoxEntry(ReturnColumnNameField.Text, oldKey, false))
            {
                m_currentColumn.paramName = ReturnColumnNameField.Text;
            }
            else
            {
                ReturnColumnNameField.Text = this.m_currentColumn.paramName;
            }
        }


        protected override void TableUDFReturnColumnsListBox_OnAddClickButton(object sender, System.EventArgs e)
        {
            // New columns are flagged promotable to all, and
            // takeOutTheSQLColumnsFromTheReturnedList uses that flag to keep them when the SQL
            // result changes.
            m_currentColumn = (IBMSPParamObject)m_spManager.CreateAParameter(null, null);
            m_currentColumn.IsDtypePromotableToAll = true;
            m_currentColumn.MakeTheDtypePromotableToAll();
            TableUDFReturnColumnsListBox.AddToTheListBox(m_currentColumn, m_currentColumn.paramName);
        }


        protected override void UDFImportBtn_Click(object sender, EventArgs e)
        {

            // Modal import dialog. Cancel disposes it and leaves the list unchanged; otherwise its
            // columns are appended.
            IBMVSTblMappingImport dlg = new IBMVSTblMappingImport();
            dlg.SetSQLAnalyzer(this.Db2SqlAnalyzer);
            dlg.Init(DataConnectionXML, CNLS.loadString("IMPORT"), m_spManager.SchemaName);
            dlg.ShowDialog();
            if (dlg.DialogResult == DialogResult.Cancel)
            {
                dlg.Dispose();
                return;
            }
            ArrayList colList = dlg.ListOfImportedTables;
            PopulateTheUDFRtrnListWithImportedCols(colList);
            dlg.Dispose();
        }
        protected override void PopulateTheUDFRtrnListWithImportedCols(ArrayList list)
        {
            // Duplicate-name messages are suppressed during the bulk add and turned back on
            // afterwards.
            TableUDFReturnColumnsListBox.IgnoreSelectedIndexChanged = false;
            IgnoreDuplicateListBoxEntry = true;
            for (int i = 0; i < list.Count; i++)
            {
                DataMapColumnObject a;
                a = (DataMapColumnObject)list[i];
                DataMapTableObject c=a.ParentTable;
                // Each imported column becomes a new IBMUDFParamObject filled in by
                // ConvertDataTblColMappingToDB2Param.
                m_currentColumn = new IBMUDFParamObject();

                IBMSPParamDefinitionWidget.ConvertDataTblColMappingToDB2Param(a, m_currentColumn);
                TableUDFReturnColumnsListBox.AddToTheListBox(m_currentColumn, m_currentColumn.paramName);
            }
            IgnoreDuplicateListBoxEntry = false;
            // After the loop, m_currentColumn is the last imported column, which is selected and
            // shown. With an empty import, it keeps its earlier value.
            TableUDFReturnColumnsListBox.m_IBMVSListBox.SelectedItem = m_currentColumn;
            if (m_currentColumn != null)
                fillInTheGuiControls();
        }
        protected override void TableUDFReturnColumnsListBox_OnAddListItem(object sender, System.EventArgs e)
        {
            // The new entry's order is the list's item count at the time the event fires.
            m_currentColumn.paramOrderPosition = TableUDFReturnColumnsListBox.NumberOfItemsInTheListBox;
        }

        //-----------------------------
        // RETURN TYPE PAGE
        // - TableUDFReturnColumnsListBox_OnMoveDownListItemAfter
        //-----------------------------
        protected override void TableUDFReturnColumnsListBox_OnMoveDownListItemAfter(object sender, System.EventArgs e)
        {
            // Both the before and after move events set the moved column's order to the event
            // index plus one. For example, index 2 gives paramOrderPosition 3.
            IBMVSNetEventArgs ee = (IBMVSNetEventArgs)e;
            m_currentColumn = (IBMSPParamObject)ee.EventDataObject;
            m_currentColumn.paramOrderPosition = (ee.Index + 1);
        }

        //-----------------------------
        // RETURN TYPE PAGE
        // - TableUDFReturnColumnsListBox_OnMoveDownListItemBefore
        //-----------------------------
        protected override void TableUDFReturnColumnsListBox_OnMoveDownListItemBefore(object sender, System.EventArgs e)
        {
            // Same order rule as the other move handlers: index plus one.
            IBMVSNetEventArgs ee = (IBMVSNetEventArgs)e;
            m_currentColumn = (IBMSPParamObject)ee.EventDataObject;
            m_currentColumn.paramOrderPosition = (ee.Index + 1);
        }

        //-----------------------------
        // RETURN TYPE PAGE
        // - TableUDFReturnColumnsListBox_OnMoveUpListItemAfter()
        //-----------------------------
        protected override void TableUDFReturnColumnsListBox_OnMoveUpListItemAfter(object sender, System.EventArgs e)
        {
            // Same order rule as the other move handlers: index plus one.
            IBMVSNetEventArgs ee = (IBMVSNetEventArgs)e;
            m_currentColumn = (IBMSPParamObject)ee.EventDataObject;
            m_currentColumn.paramOrderPosition = (ee.Index + 1);
        }
        //-----------------------------
        // RETURN TYPE PAGE
        // - TableUDFReturnColumnsListBox_OnMoveUpListItemBefore()
        //-----------------------------
        protected override void TableUDFReturnColumnsListBox_OnMoveUpListItemBefore(object sender, System.EventArgs e)
        {
            // Same order rule as the other move handlers: index plus one.
            IBMVSNetEventArgs ee = (IBMVSNetEventArgs)e;
            m_currentColumn = (IBMSPParamObject)ee.EventDataObject;
            m_currentColumn.paramOrderPosition = (ee.Index + 1);
        }


        protected override void TableUDFReturnColumnsListBox_OnRemoveListItemAfter(object sender, System.EventArgs e)
        {
            // An empty list blanks the editor.
            if (TableUDFReturnColumnsListBox.NumberOfItemsInTheListBox == 0)
            {
                makeGuiControlsNull();
                return;
            }
            // Otherwise the current column's order becomes the selected index plus one, and the
            // column is shown again.
            m_currentColumn.paramOrderPosition = TableUDFReturnColumnsListBox.SelectedListBoxItemIndex+1;
            fillInTheGuiControls();
        }
        protected override Boolean TableUDFReturnColumnsListBox_OnRemoveListItemBefore(object sender, IBMVSNetEventArgs arg)
        {
            // Nothing special.
            return true;
        }

        protected override void TableUDFReturnColumnsListBox_OnRemoveShuffleUp(object sender, System.EventArgs e)
        {
            IBMVSNetEventArgs ee = (IBMVSNetEventArgs)e;
            if (ee.EventDataObject == null)
                return;
            IBMSPParamObject a = (IBMSPParamObject)ee.EventDataObject;
            // Each entry shifted up by a removal gets its new index plus one as its order.
            a.paramOrderPosition = ee.Index + 1;
        }

        /// <summary>
        /// Sets the wizard renderer with its header image from resources, plus fixed sizes and
        /// positions for inherited controls. The Clear button's Y of 288 feeds the editor height
        /// computed in PostBaseGUIInitialization.
        /// </summary>
        private void InitializeComponent() {
            ActiproSoftware.Wizard.WindowsClassicWizardRenderer windowsClassicWizardRenderer1 = new ActiproSoftware.Wizard.WindowsClassicWizardRenderer();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IBMVSDB2CreateUDFWidget));
            ((System.ComponentModel.ISupportInitialize)(this.wizard1)).BeginInit();
            this.SQLDetailGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SQLPlacerField)).BeginInit();
            this.UDFReturnTypeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TblColumnOrderNumericCtl)).BeginInit();
            this.SuspendLayout();
            // 
            // windowsClassicWizardRenderer1
            // 
            windowsClassicWizardRenderer1.WizardInteriorPageHeaderDefaultImage = ((System.Drawing.Image)(resources.GetObject("windowsClassicWizardRenderer1.WizardInteriorPageHeaderDefaultImage")));
            this.wizard1.Renderer = windowsClassicWizardRenderer1;
            this.CommentTextField.Size = new System.Drawing.Size(654, 20);
            this.SQLListBox.Size = new System.Drawing.Size(240, 330);
            this.SQLDetailGroupBox.Size = new System.Drawing.Size(402, 322);
            this.SQLStatementField.Size = new System.Drawing.Size(386, 130);
            this.SQLReturnTypeComboBox.Size = new System.Drawing.Size(274, 22);
            this.SQLExecutionLabel.Location = new System.Drawing.Point(314, 16);
            this.SQLPlacerField.Location = new System.Drawing.Point(314, 40);
            this.SQLClearSQLFieldButton.Location = new System.Drawing.Point(226, 288);
            this.SQLNameField.Size = new System.Drawing.Size(274, 20);
            this.ExternalNameTextField.Size = new System.Drawing.Size(654, 20);
            this.ValidateBtn.Location = new System.Drawing.Point(42, 288);
            this.Name = "IBMVSDB2CreateUDFWidget";
            ((System.ComponentModel.ISupportInitialize)(this.wizard1)).EndInit();
            this.SQLDetailGroupBox.ResumeLayout(false);
            this.SQLDetailGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SQLPlacerField)).EndInit();
            this.UDFReturnTypeGroupBox.ResumeLayout(false);
            this.UDFReturnTypeGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TblColumnOrderNumericCtl)).EndInit();
            this.ResumeLayout(false);
        }

        /////////////////////////////
        // SUMMARY PAGE
        // - INTERFACE DEFINITION   
        // - SummaryControl.SpecificNameLabel
        /////////////////////////////
        protected override string SummarySpecificNameLabel
        {
            // Label text for the specific name on the summary page.
            get { return CNLS.loadString("SUMMARY_SPECIFIC_NAME"); }
        }

        /////////////////////////////
        // SUMMARY PAGE
        // - INTERFACE DEFINITION   
        // - SummaryPageColIdentifierSpecificNameLabel
        /////////////////////////////
        protected override string ColIdSpecNameLabel
        {
            get { return CNLS.loadString("WIZ_SPECIFIC_NAME"); }
        }

        /////////////////////////////
        // SUMMARY PAGE
        // - INTERFACE DEFINITION   
        // - SummarizeTheOS390Options()
        /////////////////////////////
        protected override void SummarizeTheOS390Options()
        {
            // Nothing for UDFs.
        }

        /// <summary>
        /// Header caption for the SQL statement page.
        /// </summary>
        protected override string SQLStmntPageCaption
        {
            get { return CNLS.loadString( "WIZ_UDF_PAGE2_CAPTION" ); }
        }

        //------------------------------------------------------
        // Description: returns the Page Caption text for 
        // the parameters page, as seen in the header
        //------------------------------------------------------
        protected override string ParamPageCaption
        {
            // Header caption for the parameters page.
            get { return CNLS.loadString( "WIZ_UDF_PAGE3_CAPTION" ); }
        }

        //------------------------------------------------------
        // Description: returns the Page Caption text for 
        // the script page, as seen in the header
        //------------------------------------------------------
        protected override string ScriptPageCapt
        {
            get
            {
                // Header caption for the generated-script page.
                return CNLS.loadString("WIZ_SCRIPT_UDF_PG_CAPTION");
            }
        }
    }

}
