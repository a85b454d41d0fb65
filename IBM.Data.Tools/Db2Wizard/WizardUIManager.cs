/*
 * Hooks the first Actipro Wizard child of this panel, forwards its button clicks and page changes
 * to caller-registered delegates, and adapts pages for designer or auto-load use. InitializeCore
 * drives setup: it finds the wizard, which SetWizard wires to the button handlers, rescales the
 * caption fonts, scans pages for the summary, script-options and project-selection widgets,
 * subscribes to page-select events and then calls the base initializer. ConfigurePages removes or
 * relabels pages according to designer mode and the autoLoad flag. TryGetConfiguration parses the
 * options XML from the base class, checks it step by step, and hands it to BuildConfigXml.
 */
namespace IBM.Data.Tools.Db2Wizard
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using System.Windows.Forms;
  using System.Xml;
  using IBM.Data.Tools.GUI.Designers;
  using IBM.Data.Tools.Utilities.Common;
  using IBM.Data.Tools.db2vcxml;
  using IBM.Data.Tools.db2vcmui.nongui.utilities;
  using IBM.Data.Tools.db2vcmui.gui;
  using ActiproSoftware.Wizard;

  /// <summary>
  /// Base UI manager for panels hosting a wizard control.
  /// </summary>
  public class WizardUIManager : IBM.Data.Tools.db2vcmui.gui.IBMVSBaseUIManager
  {
    /// <summary>
    /// Invoked on every forwarded Next, Back, Finish, Cancel or Help click; its bool result is used
    /// only for Finish and Cancel, where it sets OkToShutDown.
    /// </summary>
    private PageChangingHandler pageChanging;
    /// <summary>
    /// Optional callback asked for the panel's Text whenever a page is shown; when null, Text is
    /// left unchanged.
    /// </summary>
    private PageTextHandler pageText;
    /// <summary>
    /// Set only through SetWizard, which also subscribes the button handlers; it stays null until
    /// InitializeCore finds a wizard child.
    /// </summary>
    private ActiproSoftware.Wizard.Wizard wizard;
    private System.ComponentModel.Container components;
    public int Flags;
    /// <summary>
    /// Holds handlers added directly or wrapped from listener objects through the Add/Remove
    /// methods below.
    /// </summary>
    private StateChangedHandler stateChanged;
    /// <summary>
    /// These pages are found by InitializeCore from the widget each one carries. ConfigurePages may
    /// remove DB2ProjectPage or SummaryPage from the wizard while these fields still point at them.
    /// </summary>
    protected ActiproSoftware.Wizard.WizardPage DB2ProjectPage;
    protected ActiproSoftware.Wizard.WizardPage ScriptOptionsPage;
    protected ActiproSoftware.Wizard.WizardPage SummaryPage;
    /// <summary>
    /// Defaults to true. InitializeCore overwrites it with doValidation, and ConfigurePages forces
    /// it false in designer mode, so it chooses between removing and relabelling the project page.
    /// </summary>
    private bool autoLoad = true;

    /// <summary>
    /// With several handlers combined, Finish and Cancel use the value returned by the last one
    /// invoked.
    /// </summary>
    public delegate bool PageChangingHandler(System.Object sender, ActiproSoftware.Wizard.WizardPage P, WizardButton button);
    public delegate void StateChangedHandler(System.Object sender, IBM.Data.Tools.db2vcxml.o state);
    public delegate string PageTextHandler(System.Object sender, ActiproSoftware.Wizard.WizardPage P, string text);

    /// <summary>
    /// Tells a PageChangingHandler which button triggered the call.
    /// </summary>
    public enum WizardButton : int
    {
      Next = 0,
      Back = 1,
      Finish = 2,
      Cancel = 3,
      Help = 4,
    }

    /// <summary>
    /// Synchronized locks on this instance, so add and remove calls for all three delegate fields
    /// are serialized against each other.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddPageChangingHandler(PageChangingHandler handler)
    {
      pageChanging += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemovePageChangingHandler(PageChangingHandler handler)
    {
      pageChanging -= handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddTextHandler(PageTextHandler handler)
    {
      pageText += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveTextHandler(PageTextHandler handler)
    {
      pageText -= handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStateChangedHandler(StateChangedHandler handler)
    {
      stateChanged += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStateChangedHandler(StateChangedHandler handler)
    {
      stateChanged -= handler;
    }

    public ActiproSoftware.Wizard.WizardPage GetDB2ProjectPage()
    {
      return DB2ProjectPage;
    }

    public ActiproSoftware.Wizard.WizardPage GetScriptOptionsPage()
    {
      return ScriptOptionsPage;
    }

    /// <summary>
    /// Null listeners are ignored. Removal works with a fresh wrapper because delegate equality
    /// compares target and method, so it matches the one added earlier.
    /// </summary>
    public void AddStateChangedListener(IBM.Data.Tools.db2vcxml.j listener)
    {
      if (listener != null) stateChanged += new StateChangedHandler(listener.a);
    }

    public void RemoveStateChangedListener(IBM.Data.Tools.db2vcxml.j listener)
    {
      if (listener != null) stateChanged -= new StateChangedHandler(listener.a);
    }

    /// <summary>
    /// InitializeCore falls back to this same tag when it is given an empty XMLCore.
    /// </summary>
    public WizardUIManager()
    {
      //
      // Required for Win Form Designer support
      //
      InitializeComponent();
      this.XMLManagerRootTagName = "IBM_VS_WIZARD_UI_MANAGER";
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null) components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardUIManager));
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((System.Boolean)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Enabled = ((System.Boolean)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "IBMVSWizBaseUIManager";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
    }
    #endregion

    /// <summary>
    /// Equivalent to Initialize with a null id.
    /// </summary>
    public void StartWizard(string XMLCore, string widgetXmlCore, Control userControl)
    {
      Initialize(XMLCore, widgetXmlCore, userControl, (String) null);
    }  

    /// <summary>
    /// Passes the current autoLoad value as doValidation, so autoLoad keeps its prior setting.
    /// </summary>
    public override void Initialize(string XMLCore, string widgetXmlCore, Control userControl, string id)
    {
      this.InitializeCore(XMLCore, widgetXmlCore, userControl, id, base.InDesignerMode, IsAutoLoad());
    }  

    /// <summary>
    /// Always passes true for doValidation, so autoLoad starts out true here.
    /// </summary>
    public override void InitializeDesignMode(string XMLCore, string widgetXmlCore, Control userControl, string id, bool inDesignerMode)
    {
      this.InitializeCore(XMLCore, widgetXmlCore, userControl, id, inDesignerMode, true);
    }  

    /// <summary>
    /// Passes the root tag name as XMLCore and XMLCore as widgetXmlCore, shifting each argument one
    /// position.
    /// </summary>
    public virtual void InitializeWithRoot(string XMLCore, Control userControl, bool doValidation) {
      this.InitializeCore(XMLManagerRootTagName, XMLCore, userControl, ManagerID, base.InDesignerMode, doValidation);
    }  

    public virtual void InitializeCore(string XMLCore, string widgetXmlCore, Control userControl, string id, bool inDesignerMode, bool doValidation)
    {
      // Shows a wait cursor for the whole setup; both exits below restore the saved cursor.
      Cursor currentCursor = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
      base.InDesignerMode = inDesignerMode;
      SetAutoLoad(doValidation);

      // Only direct children are searched, and the first one whose type passes the check is used.
      foreach (Control userCtrl in this.Controls)
      {
        if (NameUtilities.a(userCtrl.GetType(), typeof( ActiproSoftware.Wizard.Wizard)))
        {
          this.SetWizard((ActiproSoftware.Wizard.Wizard)userCtrl);
          break;
        }
      }

      // Without a wizard nothing else can be configured, so the method stops before base
      // initialization runs.
      if (this.wizard == null) 
      {
        // Restore the cursor
        Cursor.Current = currentCursor;
        MessageBox.Show("Internal Error: The container does not seem to have an ActiproWizard child control! - try again!", "Error");
        return;
      }

      // must increase the font sizes since it fucks up the fonts in other OS's (e.g. JPY in XP)
      Font tmpFont;

      FormStyler.a((Control) this.wizard);
      string fontName = null;
      FormStyler.o(ref fontName);

      // Update font sizes
      float incFontSize = 0f;
      FormStyler.a(ref incFontSize);

      // The new size is the current size minus 8 plus the increment. For example, a 12-point
      // caption with an increment of 2 becomes 6 points in the returned font name, with its style
      // kept. A size of zero or less makes the Font constructor throw.
      tmpFont = new Font(fontName, this.wizard.PageCaptionFont.Size - 8f + incFontSize, this.wizard.PageCaptionFont.Style);
      this.wizard.PageCaptionFont = tmpFont;
      tmpFont = new Font(fontName, this.wizard.PageDescriptionFont.Size - 8f + incFontSize, this.wizard.PageDescriptionFont.Style);
      this.wizard.PageDescriptionFont = tmpFont;

      // Each widget is recorded from the first page that carries it; a later page cannot replace
      // an earlier match.
      foreach (ActiproSoftware.Wizard.WizardPage P in this.wizard.Pages)
      {
        if (this.SummaryWidget == null)
        {
          this.SummaryWidget = (IBMVSSummaryPageWidget)this.FindPageWidget(P, typeof(IBMVSSummaryPageWidget));
        }
        if (this.UserScriptOptionsWidget == null)
        {
          this.UserScriptOptionsWidget = (IBMVSScriptOptionsWidget)this.FindPageWidget(P, typeof(IBMVSScriptOptionsWidget));
          if (this.UserScriptOptionsWidget != null) this.ScriptOptionsPage = P;
        }
        // The loop ends early only once all three widgets are known, and this check runs before
        // the project-page search on the same page.
        if (this.UserScriptOptionsWidget != null && this.SummaryWidget != null && this.DB2ProjSelWidget != null) break;
        if (this.DB2ProjectPage == null)
        {
          this.DB2ProjSelWidget = (IBMVSDB2SelectProjWidget)this.FindPageWidget(P, typeof(IBMVSDB2SelectProjWidget));
          if (this.DB2ProjSelWidget != null) this.DB2ProjectPage = P;
        }
      }

      // Both handlers refresh the captions and focus the selected page.
      this.wizard.AfterPageSelect+=new EventHandler(OnAfterPageSelect);
      ((Control) this.wizard).Enter+=new EventHandler(OnWizardEnter);
      // SummaryPage is taken as the widget's parent control. The pre-select hook is added only
      // when a summary widget exists, so UpdateSummary never runs otherwise.
      if ((SummaryWidget != null))
      {
        this.SummaryPage = (ActiproSoftware.Wizard.WizardPage) ((Control) SummaryWidget).Parent;
        this.wizard.BeforePageSelect+=new WizardPageCancelEventHandler(OnBeforePageSelect);
      }

      // Empty or whitespace-only input falls back to the default root tag.
      if (XMLCore == null || XMLCore.Trim().Length == 0) XMLCore = "IBM_VS_WIZARD_UI_MANAGER";

      base.Initialize(XMLCore, widgetXmlCore, userControl, id, inDesignerMode);
      // Restore the cursor
      Cursor.Current = currentCursor;
    }

    /// <summary>
    /// Copies the selected page's accessibility strings to the wizard and to this panel, then asks
    /// pageText for the panel Text, passing null as the current text. Callers check first that a
    /// page is selected.
    /// </summary>
    protected virtual void RefreshCaption()
    {
      this.wizard.AccessibleDescription = this.wizard.SelectedPage.AccessibleDescription;
      this.wizard.AccessibleName = this.wizard.SelectedPage.AccessibleName;

      this.AccessibleName = this.wizard.AccessibleName;
      this.AccessibleDescription = this.wizard.AccessibleDescription;

      String CallBackProvidedModifiedXML = null;
      if ((pageText != null)) 
      {
        // With several handlers, only the string returned by the last one is kept.
        CallBackProvidedModifiedXML = pageText(this, this.wizard.SelectedPage, null);
        this.Text = CallBackProvidedModifiedXML;
      }
    }  
  
    private void OnAfterPageSelect(System.Object sender, System.EventArgs e)
    {
      if (this.wizard.SelectedPage != null)
      {
        RefreshCaption();
        this.wizard.SelectedPage.Focus();
      }    
    }  

    private void OnWizardEnter(Object sender, System.EventArgs e)
    {
      if (this.wizard.SelectedPage != null) 
      {
        RefreshCaption();
        this.wizard.SelectedPage.Focus();
      }
    }

    /// <summary>
    /// In designer mode, autoLoad is cleared, the code-generation button is shown, and the first
    /// page and the summary page are removed. After that, auto-load drops the project page, while
    /// otherwise the page is kept and retitled from localized strings.
    /// </summary>
    protected override void ConfigurePages()
    {
      if (base.InDesignerMode) 
      {
        this.SetAutoLoad(false);
        if ((this.UserScriptOptionsWidget != null)) 
        {
          this.UserScriptOptionsWidget.ibmvsShowGenCodeButton1.Visible = true;
        }
        // Removes whichever page is first in the collection, whatever it holds.
        this.wizard.Pages.RemoveAt(0);
        if (this.SummaryPage != null) 
        {
          this.wizard.Pages.Remove(SummaryPage);
          this.SummaryWidget = null;
        }  
      }  

      if (this.IsAutoLoad())
      {
        if (this.DB2ProjectPage == null) return;
        this.DB2ProjSelWidget = null;
        this.wizard.Pages.Remove(DB2ProjectPage);
      }
      else
      {
        // Clears the drop-statement option and writes the widget state back with ToXML before the
        // project-page check, so this happens even when no project page exists.
        if ((this.UserScriptOptionsWidget != null)) 
        {
          this.UserScriptOptionsWidget.GenDropStmnt.Checked = false;
          this.UserScriptOptionsWidget.ToXML();
        }
        if (this.DB2ProjectPage == null) return;

        // The accessible name and description mirror the localized caption and description.
        this.DB2ProjectPage.PageCaption = CNLS.loadString("DB2PROJECT_SELECTION_PAGE_TITLE");
        ((Control) this.DB2ProjectPage).AccessibleName = this.DB2ProjectPage.PageCaption;
        this.DB2ProjectPage.PageDescription = CNLS.loadString("DB2PROJECT_SELECTION_PAGE_DESC");
        ((Control) this.DB2ProjectPage).AccessibleDescription = this.DB2ProjectPage.PageDescription;
      }
    }

    public bool IsAutoLoad()
    {
      return this.autoLoad;
    }

    public void SetAutoLoad(bool _isdg)
    {
      this.autoLoad = _isdg;
    }

    /// <summary>
    /// Refreshes the summary just before the summary page becomes selected, so it reflects the
    /// choices made on earlier pages.
    /// </summary>
    private void OnBeforePageSelect(object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
      if (e.Page == (System.Object)this.SummaryPage) this.UpdateSummary();
    }

    /// <summary>
    /// Checks only the page's direct children and returns null when none match.
    /// </summary>
    private System.Windows.Forms.Control FindPageWidget(ActiproSoftware.Wizard.WizardPage P, Type T)
    {
      foreach (Control widget in P.Controls)
      {
        if (NameUtilities.a(widget.GetType(), T)) return widget;
      }  
      return null;
    }

    /// <summary>
    /// The handler's return value is ignored for Next and Back, and the event is never cancelled
    /// here.
    /// </summary>
    protected virtual void OnNextButtonClick(System.Object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
      if ((pageChanging != null))
      {
        pageChanging(this, this.wizard.SelectedPage, WizardButton.Next);
      }
    }

    protected virtual void OnBackButtonClick(System.Object sender, ActiproSoftware.Wizard.WizardPageCancelEventArgs e)
    {
      if ((pageChanging != null))
      {
        pageChanging(this, this.wizard.SelectedPage, WizardButton.Back);
      }
    }

    /// <summary>
    /// Without handlers, IsOkToExit decides whether shutdown is allowed.
    /// </summary>
    protected virtual void OnFinishButtonClick(System.Object sender, System.EventArgs e)
    {
      if ((pageChanging != null))
      {
        OkToShutDown = pageChanging(this, this.wizard.SelectedPage, WizardButton.Finish);
      }  
      else 
      {
        this.OkToShutDown = this.IsOkToExit();
      }  
    }

    /// <summary>
    /// Without handlers, IsOkToCancel decides whether shutdown is allowed.
    /// </summary>
    protected virtual void OnCancelButtonClick(System.Object sender, System.EventArgs e)
    {
      if ((pageChanging != null))
      {
        OkToShutDown = pageChanging(this, this.wizard.SelectedPage, WizardButton.Cancel);
      }  
      else 
      {
        this.OkToShutDown = this.IsOkToCancel();
      }
    }

    protected virtual void OnHelpButtonClick(System.Object sender, System.EventArgs e)
    {
      if ((pageChanging != null)) 
      {
        pageChanging(this, this.wizard.SelectedPage, WizardButton.Help);
      }
    }

    public ActiproSoftware.Wizard.Wizard GetWizard()
    {
      return this.wizard;
    }

    /// <summary>
    /// A null value is ignored and the previous wizard is kept. Each call adds another set of
    /// subscriptions, since none are removed first.
    /// </summary>
    public void SetWizard(ActiproSoftware.Wizard.Wizard value)
    {
      if (!(value == null))
      {
        this.wizard = value;
        this.wizard.HelpButtonClick += new System.EventHandler(this.OnHelpButtonClick);
        this.wizard.CancelButtonClick += new System.EventHandler(this.OnCancelButtonClick);
        this.wizard.FinishButtonClick += new System.EventHandler(this.OnFinishButtonClick);
        this.wizard.BackButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnBackButtonClick);
        this.wizard.NextButtonClick += new ActiproSoftware.Wizard.WizardPageCancelEventHandler(this.OnNextButtonClick);
        // Only the pages present at this moment are hooked; pages added later get only the
        // wizard-level handlers.
        foreach(WizardPage sPdbC in this.wizard.Pages)
        {
          sPdbC.NextButtonClick += new WizardPageCancelEventHandler(this.OnNextButtonClick);
          sPdbC.BackButtonClick += new WizardPageCancelEventHandler(this.OnBackButtonClick);
          sPdbC.HelpButtonClick += new System.EventHandler(this.OnHelpButtonClick);
          sPdbC.CancelButtonClick += new System.EventHandler(this.OnCancelButtonClick);
          sPdbC.FinishButtonClick += new System.EventHandler(this.OnFinishButtonClick);
        }
      }
    }

    /// <summary>
    /// Returns true only when the options parse, the description node exists, TYPE resolves to a
    /// known type, the format flag is TRUE and f.b returns false for the produced message. Any
    /// failed check or exception returns false, and MESSAGE_SERVER stays null unless BuildConfigXml
    /// set it.
    /// </summary>
    public bool TryGetConfiguration(out string MESSAGE_SERVER)
    {
      bool foundErrors = false;
      MESSAGE_SERVER = null;

      try
      {
        String    XML_CONFIG,
          XML_OPTIONS;

        XmlDocument XML = null;
        // GetCode supplies the input passed on to BuildConfigXml, while GetXML supplies the
        // options document that is parsed and checked.
        XML_CONFIG  = this.GetCode();
        XML_OPTIONS = base.GetXML();

        if (!IBM.Data.Tools.db2vcxml.i.a(XML_OPTIONS, out XML))
        {
          return foundErrors;
        }

        XmlNode PROG_SPCFC_DESCR;
        PROG_SPCFC_DESCR = XML.DocumentElement.SelectSingleNode(CacheElem.PROC_PROGRAM_SPECIFIC_DESCRIPTION.ToString());
        if (PROG_SPCFC_DESCR == null)
        {
          return foundErrors;
        }

        String _db2prj_type = XML.DocumentElement.GetAttribute("TYPE");
        ObjectType _type = DbPlatformResolver.a(_db2prj_type);
        if (_type == ObjectType.UNKNOWN)
        {
          return foundErrors;
        }

        String XML_HEADER = null;
        String XML_DO_FORMAT = null;
        String XML_BODY = null;
        String XML_FOOTER = null;
        String XML_EXPORTS = null;
        String XML_TRAILER = null;
        String XML_IMPORTS = null;

        IBM.Data.Tools.GUI.Designers.XmlProcessor.processXmlFromWizard(XML, _type, PROG_SPCFC_DESCR, out XML_HEADER, out XML_DO_FORMAT, out XML_BODY, out XML_FOOTER, out XML_IMPORTS, out XML_EXPORTS, out XML_TRAILER);
        // The comparison ignores case, so "true" also passes, while a null flag fails.
        if (string.Compare(XML_DO_FORMAT, "TRUE", true) != 0)
        {
          return foundErrors;
        }

        this.BuildConfigXml(XML_CONFIG, XML, out MESSAGE_SERVER);
        if (!IBM.Data.Tools.db2vcxml.f.b(MESSAGE_SERVER))
        {
          foundErrors = true;
        }
      }
      catch
      {
        foundErrors = false;
      }

      return foundErrors;
    }

    /// <summary>
    /// Builds a CONFIG element holding a deep copy of the SQLX format node under
    /// SP_SPECIFIC_DESCRIPTION, when present, and passes its markup with INPUT to the model;
    /// without that node it passes null instead. CONFIG is never appended to CONFIG_DOC; only its
    /// OuterXml is used.
    /// </summary>
    public void BuildConfigXml(String INPUT, XmlDocument XMLDOC, out String MESSAGE_SERVER)
    {
      IBM.Data.Tools.db2vmdlx.b DB_MODEL = IBM.Data.Tools.db2vmdlx.b.a((IBM.Data.Tools.db2vmdlx.d) null);

      XmlDocument CONFIG_DOC = new XmlDocument();
      XmlNode ROOT = CONFIG_DOC.CreateElement("CONFIG");
      String QUERY_PATH; QUERY_PATH = "SP_SPECIFIC_DESCRIPTION/" + Options390.SQLX_SQLFORMAT.ToString();
      XmlNode SQLX_OPTIONS_ID_ROOT = XMLDOC.DocumentElement.SelectSingleNode(QUERY_PATH);
      if (SQLX_OPTIONS_ID_ROOT != null) 
      {
        // ImportNode is needed because a node owned by XMLDOC cannot be appended to an element
        // owned by CONFIG_DOC.
        XmlNode SQLX_OPTIONS_ID = CONFIG_DOC.ImportNode(SQLX_OPTIONS_ID_ROOT, true);
        if (SQLX_OPTIONS_ID != null) ROOT.AppendChild(SQLX_OPTIONS_ID);
      }

      if (SQLX_OPTIONS_ID_ROOT != null)
      {
        DB_MODEL.a(INPUT, ROOT.OuterXml, (IBM.Data.Tools.db2vtask.h) null, out MESSAGE_SERVER);
      }
      else
      {
        DB_MODEL.a(INPUT, (String) null, (IBM.Data.Tools.db2vtask.h) null, out MESSAGE_SERVER);
      }
    }
  }
}
