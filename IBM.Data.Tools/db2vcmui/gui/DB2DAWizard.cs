/*
 * Builds and fills a Windows Forms wizard dialog for setting up a DB2 data adapter's select,
 * insert, update and delete commands and its connection. Every public constructor goes through
 * initializeTheDAWizard, which creates the controls and then calls internalInitialization. That
 * method clones the adapter's commands, passes any non-blank XML to setTheDAFromXML, and gives the
 * select command's connection to the connection widget. It then creates one shared
 * DB2SQLParserAnalyzer for the four command text widgets and sets up the table mapping from the
 * adapter's SelectShape. XMLize and GenerateTheResultShape use the class without showing it, and
 * the takeCareOf methods load localized page text, called in page order by putUpAllTheLabels.
 */
using ActiproSoftware.Wizard;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

namespace IBM.Data.Tools.db2vcmui.gui
{
  /// <summary>
  /// This class is a generator of XML used to configure the DA (Data Adapter)of a data report.  The XML generated
  /// will be used by the customization layer to stamp out VB.NET or C# code that will instantiate a DA at runtime. since a field on the data report's 
  /// designer (rdlx) file. This wizard will try to read the XML and initialize the field with XML values of its previous incarnation else use default values
  /// values to initialize the field(s)
  /// </summary>
  public partial class DB2DAWizard : WizardDialogForm
  {
    #region Member variables

    /// <summary>
    /// Set to false in internalInitialization when no non-blank XML is supplied; when XML is
    /// supplied, this code does not touch it.
    /// </summary>
    private bool m_skipConnPage;
    /// <summary>
    /// One analyzer shared by all four command text widgets, created during initialization from the
    /// connection widget's connection string XML, with CloseTheConnectionAfterValidateSQL turned
    /// off.
    /// </summary>
    private DB2SQLParserAnalyzer m_db2SQLParserAnalyzer;

    #region GUI specific member variables

    private WizardWelcomePage startPage;
    private Label WelcomePageDescription;
    private Label WelcomePageIntorLabel;
    private Label WelcomeClickLabel;
    private WizardPage ConnectionPage;
    private WizardPage SQLOptionPage;
    private Label SQLOptionPageDescDetail;
    private CheckBox GenInsertCheckBox;
    private CheckBox GenUpdateCheckBox;
    private CheckBox GenDeleteCheckBox;
    private WizardPage SQLSelectPage;
    private Button SelectClearBtn;
    private Button SelParamBTN;
    private System.ComponentModel.Container components;

    #endregion

    protected HelpProvider helpProvider1;
    protected HelpProvider helpProvider2;
    protected HelpProvider helpProvider3;
    protected HelpProvider helpProvider4;
    protected HelpProvider helpProvider5;
    protected HelpProvider helpProvider6;
    protected HelpProvider helpProvider7;
    protected HelpProvider helpProvider8;
    protected HelpProvider helpProvider9;

    // Commands
    private DB2Command m_db2SelectCommand;
    /// <summary>
    /// Working clones of the adapter's commands, made with MakeACloneOfDB2Command in
    /// internalInitialization, so they are separate command objects from the ones the adapter
    /// holds.
    /// </summary>
    private DB2Command m_db2InsertCommand;
    private DB2Command m_db2UpdateCommand;
    private DB2Command m_db2DeleteCommand;
    /// <summary>
    /// Taken from the connection widget's DB2ConnectionInstance after the select command's
    /// connection, if any, has been handed to the widget.
    /// </summary>
    private DB2Connection m_db2Connection;

    // Our Data adapters
    private DB2DataAdapter m_db2DataDataAdapter;
    private DB2CommandBuilder m_db2CommandBuilder;
    private XmlDocument m_DAXMLDoc;
    /// <summary>
    /// The adapter's SelectShape string, searched by tag for the dataset table name and select
    /// statement, and written back to SelectShape at the end of initialization.
    /// </summary>
    private string m_tableMappingXML;
    /// <summary>
    /// True only while internalInitialization runs: set at its start and cleared as its last step.
    /// </summary>
    private Boolean m_initialzationInProgress;
    /// <summary>
    /// Backing field for WizardPageStepNumber, which initialization sets to 2 while it sets up the
    /// commands and then back to 1.
    /// </summary>
    private int m_pageStepNumber;
    /// <summary>
    /// The raw XML passed to a constructor, kept exactly as given, including null or blank.
    /// </summary>
    private string m_xml;
    private string m_dbConnName;
    /// <summary>
    /// These five dirty flags are all reset to false near the end of internalInitialization.
    /// </summary>
    private bool m_SelectDirty;
    private bool m_selectMappingDirty;
    private bool m_InsertDirty;
    private bool m_UpdateDirty;
    private bool m_DeleteDirty;
    /// <summary>
    /// Select command text as it stands right after initialization, read back from the select text
    /// widget.
    /// </summary>
    private string m_previousSelectCommand;
    private int m_numResultSets;
    /// <summary>
    /// Stays null unless initialization finds a non-null SelectShape, in which case it takes the
    /// connection's ConnectionString.
    /// </summary>
    private string m_connStr = null;
    private Label SelectEditBoxDescLbl;
    private WizardPage SQLInsertPage;
    private WizardPage SQLUpdatePage;
    private WizardPage SQLDeletePage;
    private WizardPage SummaryPage;
    private Button InsertClearBtn;
    private Button InsertAutoGenerateBtn;
    private Button InsertParamBTN;
    private Button UpdateParamBtn;
    private Button UpdateClearBtn;
    private Button DeleteParamBtn;
    private Button DeleteClearBtn;
    private Button UpdateAutoGenerateBtn;
    private Button DeleteAutoGenerateBtn;
    private DB2ConStringEditorWidget m_DB2ConnectionWidget;
    private ListView SummaryListView;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader2;
    private Label FinishFinalMessageLbl;
    private CommandTextWIdget SelectCommandTextWidget;
    private DB2ParameterDlgWindow m_pdlg;
    private CommandTextWIdget InsertCommandTextWidget;
    private CommandTextWIdget UpdateCommandTextWidget;
    private CommandTextWIdget DeleteCommandTextWidget;
    private Button DataMappingBtn;
    /// <summary>
    /// Defaults to true; nothing in this part of the class changes it.
    /// </summary>
    private Boolean m_ItsOkToClose = true;
    /// <summary>
    /// Copied from the constructor argument; XMLize passes true.
    /// </summary>
    private Boolean m_dontPersistAsObject = false;
    private Button SelectValidateBtn;
    private Button InsertValidateBtn;
    private Button UpdateValidateBtn;
    private Button DeleteValidateBtn;
    private bool m_dontCreateTheTableMapping=false;

    #endregion Member variables

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="da">DB2 data adapter</param>
    public DB2DAWizard(DB2DataAdapter da, Boolean dontPersistAsObject, string connName)   
    {
      // Passes the connection name through to the four-argument initializer; the saved XML is
      // null, so only the adapter itself seeds the wizard.
      initializeTheDAWizard(da, null, dontPersistAsObject, connName);
    }
		
    public static string XMLize(DB2DataAdapter da)
    {
      // Same as the two-argument XMLize with no connection name.
      return XMLize(da, null);
    }

    /// <summary>
    /// Builds a wizard that is never shown, with dontPersistAsObject true, reads GetXML from it and
    /// disposes it.
    /// </summary>
    public static string XMLize(DB2DataAdapter da, string connName)
    {
      string xml;
      // The using block disposes the form and its controls once the XML has been read, even if
      // GetXML throws.
      using (DB2DAWizard db2DAWizard = new DB2DAWizard(da, true, connName))
      {
        xml = db2DAWizard.GetXML();
      }
      return xml;
    }

    /// <summary>
    /// Returns null for a stored procedure select without touching SelectShape. Otherwise it uses
    /// the parameterless constructor, so no controls are built, and only the adapter field is set
    /// before _genTblMappingXML runs.
    /// </summary>
    public static string GenerateTheResultShape(DB2DataAdapter da, string connXML)
    {
      if (da.SelectCommand.CommandType.Equals(CommandType.StoredProcedure))
      {
        return null;
      }
      DB2DAWizard dB2DAWizard = new DB2DAWizard();
      dB2DAWizard.m_db2DataDataAdapter = da;
      Cursor oldCursor = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
      DB2SQLParserAnalyzer db2SQLParserAnalyzer = new DB2SQLParserAnalyzer(connXML);
      // The new instance's m_connStr still holds its null initial value here, because the
      // parameterless constructor sets nothing.
      db2SQLParserAnalyzer.m_connStr = dB2DAWizard.m_connStr;
      ArrayList tableMappingSortedList = db2SQLParserAnalyzer.GetTheTableMappingSortedList(da.SelectCommand.CommandText, connXML);
      // The adapter's SelectShape is overwritten with the generated mapping XML, and that same
      // string is the return value.
      da.SelectShape = dB2DAWizard._genTblMappingXML(tableMappingSortedList);
      Cursor.Current = oldCursor;
      return da.SelectShape;
    }

    /// <summary>
    /// Does no setup at all; GenerateTheResultShape relies on this to use _genTblMappingXML without
    /// building the form.
    /// </summary>
    public DB2DAWizard()
    {     
    }

    /// <summary>
    /// Shows a wait cursor while the dialog is built. InitializeComponent must run before
    /// internalInitialization, which reads and sets properties on the designer-created controls and
    /// pages.
    /// </summary>
    private void initializeTheDAWizard(DB2DataAdapter da, string xml, Boolean dontPersistAsObject, string dbConnName)
    {
      Cursor oldCursor = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
      InitializeComponent();      
      internalInitialization(da, xml, dontPersistAsObject, dbConnName);
      Cursor.Current = oldCursor;
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="da">DB2 data adapter</param>
    public DB2DAWizard(DB2DataAdapter da) 
    {
      // No saved XML, so the adapter's own commands seed the pages.
      initializeTheDAWizard(da, null, false);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="xml">XML for the DB2 data adapter</param>
    public DB2DAWizard(DB2DataAdapter da, string xml) 
    {
      // Adapter plus saved XML; non-blank XML is passed on to setTheDAFromXML.
      initializeTheDAWizard(da, xml, false);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="xml">XML for the DB2 data adapter</param>
    public DB2DAWizard(string xml) 
    {
      // XML only; internalInitialization then creates an empty DB2DataAdapter.
      initializeTheDAWizard(null, xml, false);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="da">DB2 data adapter</param>
    public DB2DAWizard(DB2DataAdapter da, Boolean dontPersistAsObject) 
    {
      // No saved XML; dontPersistAsObject is stored for later use.
      initializeTheDAWizard(da, null, dontPersistAsObject);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="xml">XML for the DB2 data adapter</param>
    public DB2DAWizard(DB2DataAdapter da, string xml, Boolean dontPersistAsObject) 
    {
      // Adapter, saved XML and dontPersistAsObject are all passed through unchanged.
      initializeTheDAWizard(da, xml, dontPersistAsObject);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="xml">XML for the DB2 data adapter</param>
    public DB2DAWizard(string xml, Boolean dontPersistAsObject) 
    {
      // XML only, so internalInitialization creates an empty adapter.
      initializeTheDAWizard(null, xml, dontPersistAsObject);
    }

    /// <summary>
    /// Connection name defaults to null in this overload.
    /// </summary>
    private void initializeTheDAWizard(DB2DataAdapter da, string xml, Boolean dontPersistAsObject)
    {
      initializeTheDAWizard(da, xml, dontPersistAsObject, null);
    }

    private void internalInitialization(DB2DataAdapter da, string xml, Boolean dontPersistAsObject)
    {
      internalInitialization(da, xml, dontPersistAsObject, null);
    }

    private void internalInitialization(DB2DataAdapter da, string xml, Boolean dontPersistAsObject, string dbConnName)
    {
      // Marks the whole body as initialization; the flag is cleared on the last line.
      m_initialzationInProgress = true;
      m_dbConnName = dbConnName;
      m_xml = xml;  // save this for later assignment to the DA.  
      m_dontPersistAsObject = dontPersistAsObject;
      //if the adapter is null, create one just for the heck of it
      if (da == null) da = new DB2DataAdapter();
      // table mappings are pulled out of the DA directly. This is separate from the XML which stores them
      m_tableMappingXML = da.SelectShape;
      // Cleared before any saved XML is applied, so no earlier document survives into this
      // session.
      DAConfigXMLDocument = null;
      // Null, empty or whitespace-only XML counts as no saved configuration.
      if (xml == null || xml.Trim().Length == 0 )
        m_skipConnPage = false;
      else
      {
        // Only reached for XML with at least one non-whitespace character.
        setTheDAFromXML(da, xml);
      }

      _CNLS.SetControlsImeModeProperty(this);
      UserSettingsUtil.setFontForControl(this.Wizard);
      // Normalize caption and description labels for the wizard
      IBMVSBaseUIManager.NormalizeTheWizardCaptionAndDesc(this.Wizard);
      // Now initialize the text labels
      putUpAllTheLabels();
      // And save function parameters for later processing.
      this.m_db2DataDataAdapter = da;

      // Update all the UI that is active
      if (xml == null || xml.Trim().Length == 0)
      {
        // Only without saved XML do the generate checkboxes mirror whether the adapter already has
        // each command; with XML this code leaves them as they are.
        this.GenInsertCheckBox.Checked = da.InsertCommand != null;
        this.GenUpdateCheckBox.Checked = da.UpdateCommand != null;
        this.GenDeleteCheckBox.Checked = da.DeleteCommand != null;
      }
      // The select command is cloned and assigned through the DB2SelectCommand property, whose
      // connection is then given to the widget.
      this.DB2SelectCommand = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.MakeACloneOfDB2Command(da.SelectCommand );
      // The connection widget gets an explicit connection only when the adapter has a select
      // command that has a connection.
      if (da.SelectCommand != null)
      {
        if (da.SelectCommand.Connection != null)
        {
          m_DB2ConnectionWidget.SetTheConnectionInstance(m_dbConnName, DB2SelectCommand.Connection);
        }
      }
      // Subscribed only after the initial connection has been handed to the widget.
      this.m_DB2ConnectionWidget.OnDBAliasConnChanged += new DB2ConStringEditorWidget.OnDBAliasConnChangedEvent(On_DBAliasTextChanged);
      // The property only stores the number, so anything that reads it during the command setup
      // below sees 2.
      WizardPageStepNumber = 2;
      // Whatever connection the widget now holds becomes the wizard's connection; it is
      // dereferenced later when a SelectShape exists.
      m_db2Connection = this.m_DB2ConnectionWidget.DB2ConnectionInstance;
      this.m_db2UpdateCommand = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.MakeACloneOfDB2Command( da.UpdateCommand );
      this.m_db2InsertCommand = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.MakeACloneOfDB2Command( da.InsertCommand );
      this.m_db2DeleteCommand = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.MakeACloneOfDB2Command(da.DeleteCommand);
      // For each command the adapter lacks, the property setter is also called with null, not just
      // the field.
      if (m_db2InsertCommand == null)
        DB2InsertCommand = null;
      if (m_db2UpdateCommand == null)
        DB2UpdateCommand = null;
      if (m_db2DeleteCommand == null)
        DB2DeleteCommand = null;
      WizardPageStepNumber = 1;

      // preseve the parser session after clsoing the DB2Connection.To be used when connecting the second time.
      m_db2SQLParserAnalyzer = new DB2SQLParserAnalyzer(m_DB2ConnectionWidget.ConnectionStringXML);
	    // Keeps the analyzer's connection open after validating SQL, as the preceding comment
	    // describes.
	    m_db2SQLParserAnalyzer.CloseTheConnectionAfterValidateSQL = false;

      if (m_tableMappingXML != null)
      {
        // Tag text is cut out by offsets: the start is the open tag's index plus 18, its length,
        // and the length is the close index minus the open index minus 18. For example,
        // "<DATASET_TBL_NAME>T1</DATASET_TBL_NAME>" has the open tag at 0 and the close tag at 20,
        // giving start 18 and length 2, which is "T1".
        if (m_tableMappingXML.IndexOf("<DATASET_TBL_NAME>") > -1)
        {
          m_db2SQLParserAnalyzer.m_datatsetTblName = m_tableMappingXML.Substring(m_tableMappingXML.IndexOf("<DATASET_TBL_NAME>") + 18, m_tableMappingXML.IndexOf("</DATASET_TBL_NAME>") - m_tableMappingXML.IndexOf("<DATASET_TBL_NAME>") - 18);
        }
        // Same method with 17, the length of "<DA_SELECT_STMNT>". For example,
        // "<DA_SELECT_STMNT>X</DA_SELECT_STMNT>" has the close tag at 18, giving start 17 and
        // length 1, which is "X".
        if (m_tableMappingXML.IndexOf("<DA_SELECT_STMNT>") > -1)
        {
          m_db2SQLParserAnalyzer.m_daSelectStmt = m_tableMappingXML.Substring(m_tableMappingXML.IndexOf("<DA_SELECT_STMNT>") + 17, m_tableMappingXML.IndexOf("</DA_SELECT_STMNT>") - m_tableMappingXML.IndexOf("<DA_SELECT_STMNT>") - 17);
        }
	      // The connection string goes to the analyzer only when a SelectShape exists.
	      m_connStr = m_db2Connection.ConnectionString;
        m_db2SQLParserAnalyzer.m_connStr=m_connStr;
      }
      // Each of the four command widgets is set up the same way: hide the comment field, attach
      // the page's clear button, call Init with the command clone, the connection XML and the
      // shared analyzer, then attach the validate button.
      this.SelectCommandTextWidget.cmdProcTypeWidget1.CommentTextField.Visible = false;
      this.SelectCommandTextWidget.ClearButtonWidget = this.SelectClearBtn;
      this.SelectCommandTextWidget.Init(DB2SelectCommand, this.m_DB2ConnectionWidget.ConnectionStringXML, null, m_db2SQLParserAnalyzer);
      this.SelectCommandTextWidget.SetValidateButton(SelectValidateBtn);

      this.InsertCommandTextWidget.cmdProcTypeWidget1.CommentTextField.Visible = false;
      this.InsertCommandTextWidget.ClearButtonWidget = this.InsertClearBtn;
      this.InsertCommandTextWidget.Init(DB2InsertCommand, this.m_DB2ConnectionWidget.ConnectionStringXML, null, m_db2SQLParserAnalyzer);
      this.InsertCommandTextWidget.SetValidateButton(InsertValidateBtn);

      this.UpdateCommandTextWidget.cmdProcTypeWidget1.CommentTextField.Visible = false;
      this.UpdateCommandTextWidget.ClearButtonWidget = this.UpdateClearBtn;
      this.UpdateCommandTextWidget.Init(DB2UpdateCommand, this.m_DB2ConnectionWidget.ConnectionStringXML, null, m_db2SQLParserAnalyzer);
      this.UpdateCommandTextWidget.SetValidateButton(UpdateValidateBtn);
      
      this.DeleteCommandTextWidget.cmdProcTypeWidget1.CommentTextField.Visible = false;
      this.DeleteCommandTextWidget.ClearButtonWidget = this.DeleteClearBtn;
      this.DeleteCommandTextWidget.Init(DB2DeleteCommand, this.m_DB2ConnectionWidget.ConnectionStringXML, null, m_db2SQLParserAnalyzer);
      this.DeleteCommandTextWidget.SetValidateButton(DeleteValidateBtn);

      // Each widget's command type label gets its own localized description.
      this.SelectCommandTextWidget.CMDTypeLbl.Text = CNLS.loadString("NMP_DAWIZARD_SELECTPAGE_EDITBOX_DESC_LBL");
      this.InsertCommandTextWidget.CMDTypeLbl.Text = CNLS.loadString("NMP_DAWIZARD_INSERTPAGE_EDITBOX_DESC_LBL");
      this.UpdateCommandTextWidget.CMDTypeLbl.Text = CNLS.loadString("NMP_DAWIZARD_UPDATETEPAGE_EDITBOX_DESC_LBL");
      this.DeleteCommandTextWidget.CMDTypeLbl.Text = CNLS.loadString("NMP_DAWIZARD_DELETEPAGE_EDITBOX_DESC_LBL");
      // The form and every page register the same dynamic help keyword.
      HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.dataadapterconfiguration");
      HelpHelper.RegisterDynamicHelp(startPage, "vs.ibmdb.dataadapterconfiguration");
      HelpHelper.RegisterDynamicHelp(ConnectionPage, "vs.ibmdb.dataadapterconfiguration");
      HelpHelper.RegisterDynamicHelp(SQLOptionPage, "vs.ibmdb.dataadapterconfiguration");
      HelpHelper.RegisterDynamicHelp(SQLSelectPage,"vs.ibmdb.dataadapterconfiguration");
      HelpHelper.RegisterDynamicHelp(SQLDeletePage, "vs.ibmdb.dataadapterconfiguration");
      HelpHelper.RegisterDynamicHelp(SQLInsertPage, "vs.ibmdb.dataadapterconfiguration");
      HelpHelper.RegisterDynamicHelp(SQLUpdatePage, "vs.ibmdb.dataadapterconfiguration");
      HelpHelper.RegisterDynamicHelp(SummaryPage, "vs.ibmdb.dataadapterconfiguration");      

      // Makes the form a fixed dialog with no minimize, maximize or control box and no taskbar
      // entry.
      this.MinimizeBox = false;
      this.MaximizeBox = false;
      this.ShowInTaskbar = false;
      this.ControlBox = false;
     
      // Cleared after all widgets are initialized, so the wizard starts with every command marked
      // unchanged.
      m_SelectDirty = false;
      m_selectMappingDirty = false;
      m_InsertDirty = false;
      m_UpdateDirty = false;
      m_DeleteDirty = false;      
      
      // A blank SelectShape means the mapping is built by createTheTableMapping. Otherwise the
      // saved XML is parsed into a sorted list and applied.
      if (m_tableMappingXML == null || m_tableMappingXML.Trim().Length == 0)
      {
        createTheTableMapping();
      }
      else
      {
        ArrayList tableMappingSortedList = FillInTblMappingListFromXML(m_tableMappingXML);        
        setUpTheTableMapping(tableMappingSortedList);
      }
      // Writes m_tableMappingXML back to the adapter's SelectShape.
      m_db2DataDataAdapter.SelectShape = m_tableMappingXML;
      // The baseline select text is read from the widget after Init, not from the adapter.
      m_previousSelectCommand = SelectCommandTextWidget.GetTheDB2Command().CommandText;
      m_initialzationInProgress = false;
    }

    #region Step 1 - Welcome screen
    /// <summary>
    /// Initializes welcome screen
    /// </summary>
    private void takeCareOfTheWelcomePage()
    {
      // Set the Dialog's title
      this.TitleBarText = CNLS.loadString("NM_DAWIZARD_TITLE");
      // And set the page's labels
      WelcomePageIntorLabel.Text = CNLS.loadString("NMP_DAWIZARD_WELCOME_INTRO");
      // The accessible name and description of the start page both use the description text.
      WelcomePageDescription.Text = CNLS.loadString("NMP_DAWIZARD_WELCOME_DESC");
      WelcomeClickLabel.Text = CNLS.loadString("NMP_DAWIZARD_WELCOME_CLICK");

      // and now ACC
      this.startPage.AccessibleDescription = WelcomePageDescription.Text;
      this.startPage.AccessibleName = WelcomePageDescription.Text;
    }
    #endregion
    #region Step 2 - Select the Data Source - DB2 Connection Page

    /// <summary>
    /// Initializes database connection page
    /// </summary>
    private void takeCareOfTheConnectionPage()
    {
      // Caption, description and title bar text come from resources, and the caption doubles as
      // the accessible name and description.
      this.ConnectionPage.PageCaption = CNLS.loadString("NMP_DAWIZARD_CONPAGE_CAPTION");
      this.ConnectionPage.PageDescription = CNLS.loadString("NMP_DAWIZARD_CONPAGE_DESC");
      this.ConnectionPage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_CONPAGE_TITLEBAR");
      this.ConnectionPage.AccessibleName = this.ConnectionPage.PageCaption;
      this.ConnectionPage.AccessibleDescription = this.ConnectionPage.PageCaption;
 
      // The connection widget's accessible name and description share one resource string.
      this.m_DB2ConnectionWidget.AccessibleName = CNLS.loadString("NMP_DAWIZARD_CONPAGE_DETAIL_DESC");
      this.m_DB2ConnectionWidget.AccessibleDescription = CNLS.loadString("NMP_DAWIZARD_CONPAGE_DETAIL_DESC");
    }
    #endregion
    #region Step 3 - Define Your SQL - Options
    /// <summary>
    /// Takes care of the initializing the SQL options staff
    /// </summary>
    private void takeCareOfTheSQLOptionPage()
    {
      // The option page's caption doubles as its accessible name and description.
      this.SQLOptionPage.PageCaption = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_CAPTION");
      this.SQLOptionPage.PageDescription = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_DESC");
      this.SQLOptionPage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_TITLEBAR");

      this.SQLOptionPageDescDetail.Text = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_DESC_DETAIL");
      this.SQLOptionPage.AccessibleName = this.SQLOptionPage.PageCaption;
      this.SQLOptionPage.AccessibleDescription = this.SQLOptionPage.PageCaption;

      // The checkbox accessible name and description reuse each box's own label resource.
      this.GenUpdateCheckBox.Text = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENUPDATE");
      this.GenInsertCheckBox.Text = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENINSERT");
      this.GenDeleteCheckBox.Text = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENDELETE");
      // and now the ACC for these things
      this.GenInsertCheckBox.AccessibleName = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENINSERT");
      this.GenInsertCheckBox.AccessibleDescription = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENINSERT");
      this.GenUpdateCheckBox.AccessibleName = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENUPDATE");
      this.GenUpdateCheckBox.AccessibleDescription = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENUPDATE");
      this.GenDeleteCheckBox.AccessibleName = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENDELETE");
      this.GenDeleteCheckBox.AccessibleDescription = CNLS.loadString("NMP_DAWIZARD_SQLOPTPAGE_GENDELETE");
    }
    #endregion
    #region Step 4 - Define Your SQL - For Select
    /// <summary>
    /// Takes care of the initializing the SQL select staff
    /// </summary>
    private void takeCareOfTheSQLSelectPage()
    {
      // Initialize labels
      this.SQLSelectPage.PageCaption = CNLS.loadString("NMP_DAWIZARD_SELECTPAGE_CAPTION");
      // The select page gets a title bar text, and its clear and mapping buttons reuse their text
      // for accessibility.
      this.SQLSelectPage.PageDescription = CNLS.loadString("NMP_DAWIZARD_SELECTPAGE_DESC");
      this.SQLSelectPage.PageTitleBarText = CNLS.loadString("NMP_DAWIZARD_SELECTPAGE_TITLEBAR");

      this.SelectClearBtn.Text = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
      // This parameter button's text is not copied into its accessible properties here.
      this.SelParamBTN.Text = CNLS.loadString("NMP_DAWIZARD_DB2PARAM_BTN_LBL");
      this.DataMappingBtn.Text = CNLS.loadString("MAPPING");
       
      // for ACC related things.
      this.SQLSelectPage.AccessibleDescription = this.SQLSelectPage.PageCaption;
      this.SQLSelectPage.AccessibleName = this.SQLSelectPage.PageCaption;
      this.SelectClearBtn.AccessibleDescription = this.SelectClearBtn.Text;
      this.SelectClearBtn.AccessibleName = this.SelectClearBtn.Text;
      
      this.DataMappingBtn.AccessibleName = this.DataMappingBtn.Text;
      this.DataMappingBtn.AccessibleDescription = this.DataMappingBtn.Text;
    }
    #endregion
    #region Step 5 - Define Your SQL - For Insert
    /// <summary>
    /// Takes care of the initializing the SQL Insert staff
    /// </summary>
    private void takeCareOfTheSQLInsertPage()
    {
      // The insert page gets a caption and description but no title bar text. All three buttons
      // reuse their text for accessibility.
      this.SQLInsertPage.PageCaption = CNLS.loadString("NMP_DAWIZARD_INSERTPAGE_CAPTION");
      this.SQLInsertPage.PageDescription = CNLS.loadString("NMP_DAWIZARD_INSERTPAGE_DESC");
      
      this.InsertClearBtn.Text = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
      this.InsertParamBTN.Text = CNLS.loadString("NMP_DAWIZARD_DB2PARAM_BTN_LBL");
      this.InsertAutoGenerateBtn.Text = CNLS.loadString("NMP_DAWIZARD_DB2AUTO_GENBTN_LBL");
      
      // and now the ACC for these things
      this.SQLInsertPage.AccessibleName = this.SQLInsertPage.PageCaption;
      this.SQLInsertPage.AccessibleDescription = this.SQLInsertPage.PageCaption;
      this.InsertClearBtn.AccessibleName = this.InsertClearBtn.Text;
      this.InsertClearBtn.AccessibleDescription = this.InsertClearBtn.Text;
      this.InsertParamBTN.AccessibleName = this.InsertParamBTN.Text;
      this.InsertParamBTN.AccessibleDescription = this.InsertParamBTN.Text;
      this.InsertAutoGenerateBtn.AccessibleName = this.InsertAutoGenerateBtn.Text;
      this.InsertAutoGenerateBtn.AccessibleDescription = this.InsertAutoGenerateBtn.Text;
    }
    #endregion
    #region Step 6 - Define Your SQL - For Update
    /// <summary>
    /// Takes care of the initializing the SQL Update staff
    /// </summary>
    private void takeCareOfTheSQLUpdatePage()
    {
      // Same pattern as the insert page: no title bar text, and every button reuses its text for
      // accessibility.
      this.SQLUpdatePage.PageCaption = CNLS.loadString("NMP_DAWIZARD_UPDATEPAGE_CAPTION");
      this.SQLUpdatePage.PageDescription = CNLS.loadString("NMP_DAWIZARD_UPDATEPAGE_DESC");
      
      this.UpdateClearBtn.Text = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
      this.UpdateParamBtn.Text = CNLS.loadString("NMP_DAWIZARD_DB2PARAM_BTN_LBL");
      this.UpdateAutoGenerateBtn.Text = CNLS.loadString("NMP_DAWIZARD_DB2AUTO_GENBTN_LBL");
      
      // and now the ACC for these things
      this.SQLUpdatePage.AccessibleDescription = this.SQLUpdatePage.PageCaption;
      this.SQLUpdatePage.AccessibleName = this.SQLUpdatePage.PageCaption;
      this.UpdateClearBtn.AccessibleName = this.UpdateClearBtn.Text;
      this.UpdateClearBtn.AccessibleDescription = this.UpdateClearBtn.Text;
      this.UpdateParamBtn.AccessibleName = this.UpdateParamBtn.Text;
      this.UpdateParamBtn.AccessibleDescription = this.UpdateParamBtn.Text;
      this.UpdateAutoGenerateBtn.AccessibleName = this.UpdateAutoGenerateBtn.Text;
      this.UpdateAutoGenerateBtn.AccessibleDescription = this.UpdateAutoGenerateBtn.Text;

    }
    #endregion
    #region Step 7 - Define Your SQL - For Delete
    /// <summary>
    /// Takes care of the initializing the SQL Delete staff
    /// </summary>
    private void takeCareOfTheSQLDeletePage()
    {
      // Same pattern as the insert and update pages.
      this.SQLDeletePage.PageCaption = CNLS.loadString("NMP_DAWIZARD_DELETEPAGE_CAPTION");
      this.SQLDeletePage.PageDescription = CNLS.loadString("NMP_DAWIZARD_DELETEPAGE_DESC");
      
      this.DeleteClearBtn.Text = CNLS.loadString("WIZ_CLEAR_SQL_FIELD_BTN");
      this.DeleteParamBtn.Text = CNLS.loadString("NMP_DAWIZARD_DB2PARAM_BTN_LBL");
      this.DeleteAutoGenerateBtn.Text = CNLS.loadString("NMP_DAWIZARD_DB2AUTO_GENBTN_LBL");

      // and now the ACC for these things
      this.SQLDeletePage.AccessibleDescription = this.SQLDeletePage.PageCaption;
      this.SQLDeletePage.AccessibleName         = this.SQLDeletePage.PageCaption;
      this.DeleteClearBtn.AccessibleName = this.DeleteClearBtn.Text;
      this.DeleteClearBtn.AccessibleDescription = this.DeleteClearBtn.Text;
      this.DeleteParamBtn.AccessibleName = this.DeleteParamBtn.Text;
      this.DeleteParamBtn.AccessibleDescription = this.DeleteParamBtn.Text;
      this.DeleteAutoGenerateBtn.AccessibleName = this.DeleteAutoGenerateBtn.Text;
      this.DeleteAutoGenerateBtn.AccessibleDescription = this.DeleteAutoGenerateBtn.Text;

    }

    /// <summary>
    /// Plain wrapper over m_pageStepNumber with no checks or side effects.
    /// </summary>
    private int WizardPageStepNumber
    {
      get
      {
        return m_pageStepNumber;
      }
      set
      {
        m_pageStepNumber = value;
      }
    }
    #endregion
    #region Step 8 - Summary page
    /// <summary>
    /// Takes care of the summary page
    /// </summary>
    private void takeCareOfTheSummaryPage()
    {
      // Both column headers load from resources; the second uses the key "Value".
      SummaryPage.PageCaption = CNLS.loadString("NMP_DAWIZARD_SUMMARY_CAPTION");
      SummaryPage.PageDescription = CNLS.loadString("NMP_DAWIZARD_SUMMARYPAGE_DESC");
      FinishFinalMessageLbl.Text = CNLS.loadString("NMP_DAWIZARD_SUMMARYPAGE_FIN_MSG_LBL");

      columnHeader1.Text = CNLS.loadString("WIZ_SUMMARY_SETTING_COL");
      columnHeader2.Text = CNLS.loadString("Value");

      // and now the ACC for these things
      this.SummaryPage.AccessibleDescription = this.SummaryPage.PageCaption;
      this.SummaryPage.AccessibleName = this.SummaryPage.PageCaption;
    }
    #endregion
    #region Common functions
    /// <summary>
    /// Putu up all the labels
    /// </summary>
    private void putUpAllTheLabels()
    {
      // Set wizard button captions
      this.Wizard.HelpButtonText = CNLS.loadString("WIZARD_HELP_BUTTON_TEXT");
      // Sets the five wizard button captions, then the text of each page in the order the pages
      // appear.
      this.Wizard.NextButtonText = CNLS.loadString("WIZARD_NEXT_BUTTON_TEXT");
      this.Wizard.BackButtonText = CNLS.loadString("WIZARD_BACK_BUTTON_TEXT");
      this.Wizard.FinishButtonText = CNLS.loadString("WIZARD_FINISH_BUTTON_TEXT");
      this.Wizard.CancelButtonText = CNLS.loadString("WIZARD_CANCEL_BUTTON_TEXT");

      // Setup each of the wizard pages
      this.takeCareOfTheWelcomePage();
      this.takeCareOfTheConnectionPage();
      this.takeCareOfTheSQLOptionPage();
      this.takeCareOfTheSQLSelectPage();
      this.takeCareOfTheSQLInsertPage();
      this.takeCareOfTheSQLUpdatePage();
      this.takeCareOfTheSQLDeletePage();
      this.takeCareOfTheSummaryPage();
    }
    #endregion
    #endregion
  }
}
