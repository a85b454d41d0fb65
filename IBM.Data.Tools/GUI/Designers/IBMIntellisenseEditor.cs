/*
 * Hosts an ActiproSoftware SyntaxEditor for SQL text. Around it sit a context menu for undo/redo,
 * clipboard and file load/save, optional Check Syntax and query-builder items, and member-list and
 * parameter-info prompts. The constructor runs InitializeComponent and then
 * internalInitialization, which builds the menu and loads the language definition; only then are
 * the high-contrast styles adjusted. A member-list trigger or a typed '(' starts a worker thread.
 * That thread scans back from the caret for an SQL name, asks IBMSQLAnalyzer for matching objects
 * or functions, and uses Invoke to fill and show the prompt on the UI thread. The tip anchor
 * m_offset and the flag m_beginInfoTip are shared between threads under lock(this). The
 * query-builder path opens a new query document through EnvDTE and copies its SQL back over the
 * selection when that document closes.
 */
namespace IBM.Data.Tools.GUI.Designers
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
    using System.Threading;
    using System.Text;
    using System.Reflection;
    using System.IO;
    using System.Xml;


    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.Provider.Common;
    using ActiproSoftware.SyntaxEditor;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using IBM.Data.Tools.Extension.Common;
    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.GUI.Designers.QBuilderHandle;


	public partial class IBMIntellisenseEditor :IBMVSWidgetManager
	{
        /// <summary>
        /// Raised by db2IntellisenseEditorWidget_TextChanged after each document change, with this
        /// control as sender and the widget's whole text as the argument.
        /// </summary>
        public event IBMIntellisenseEditor.IBMEditorTextChangedEventHandler OnDB2EditorTextChanged;

        /// <summary>
        /// Raised from the widget's KeyUp with the widget, not this control, passed through as
        /// sender.
        /// </summary>
        public event IBMIntellisenseEditor.IBMEditorGeneralEventHandler OnDB2EditorKeyUp;

        /// <summary>
        /// Raised from the widget's LostFocus; any exception thrown by a subscriber is caught and
        /// dropped by the forwarding handler.
        /// </summary>
        public event IBMIntellisenseEditor.IBMEditorGeneral1EventHandler OnDB2EditorLostFocus;

        /// <summary>
        /// Images for member-list entries; ShowMemberList uses indexes 0 to 4 for table, view,
        /// column, procedure and function nodes, and ShowMemberPrompt attaches the list to the
        /// prompt.
        /// </summary>
        private System.Windows.Forms.ImageList intelliPromptImageList;


		/// <summary>
		/// Container for the designer-created components; Dispose disposes it only when disposing
		/// is true.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// The undo, redo, cut, copy, paste and file items are all created by CreateContextMenu
        /// during construction, which is why the ReadOnly setter uses them without null checks.
        /// </summary>
        private System.Windows.Forms.MenuItem contextUndoMenuItem;
        private System.Windows.Forms.MenuItem contextRedoMenuItem;
        private System.Windows.Forms.MenuItem contextBarMenuItem;
        private System.Windows.Forms.MenuItem contextCutMenuItem;
        private System.Windows.Forms.MenuItem contextCopyMenuItem;
        private System.Windows.Forms.MenuItem contextPasteMenuItem;
        private System.Windows.Forms.MenuItem saveToFileMenuItem;
        private System.Windows.Forms.MenuItem loadFromFileMenuItem;
        /// <summary>
        /// Created only by AddCheckSyntaxMenu, so it can be null; each place that toggles it checks
        /// for null first.
        /// </summary>
        private System.Windows.Forms.MenuItem contextValidateSQLMenuItem;
        /// <summary>
        /// Created by AddQueryBuilderMenu, or by CreateContextMenu when ShowQueryBuilder is true;
        /// otherwise it stays null and is null-checked wherever it is used.
        /// </summary>
        private System.Windows.Forms.MenuItem contextQueryBuilderMenuItem;
        /// <summary>
        /// The menu handed to CreateContextMenu; AddCheckSyntaxMenu and AddQueryBuilderMenu append
        /// their items to it after the standard ones.
        /// </summary>
        private System.Windows.Forms.ContextMenu m_contextMenu1;


        /// <summary>
        /// Set while db2IntellisenseEditorWidget_TextChanged mirrors the widget text, so the Text
        /// setter returns at once instead of writing the same text back into the widget.
        /// </summary>
        private bool m_ignoreEvent = false;
        /// <summary>
        /// Within this file it is only assigned, to true, in internalInitialization.
        /// </summary>
        public bool DirtyFlag = false;
        /// <summary>
        /// True from the moment ShowStatementTip finds functions for a name until ')' hides the
        /// tip; while it is true, ',' shows the tip again. Read and written under lock(this)
        /// because the worker thread and the UI thread both touch it.
        /// </summary>
        private bool m_beginInfoTip = false;
        #region delete
        /// <summary>
        /// Document offset where the function name before '(' starts, used as the anchor for the
        /// parameter tip; written on the worker thread and read on the UI thread, always under
        /// lock(this).
        /// </summary>
        int m_offset = 0;

        /// <summary>
        /// Window handle found by runQBuilder in the opened query document;
        /// DocumentEvents_DocumentClosing reads its text and then sets it back to 0.
        /// </summary>
        public int validHandle = 0;
        EnvDTE.Document xd = null;
        /// <summary>
        /// Read only by CreateContextMenu, which runs inside the constructor, so changing it
        /// afterwards does not alter the menu; AddQueryBuilderMenu adds the item later instead.
        /// </summary>
        public bool ShowQueryBuilder = false;

        /// <summary>
        /// Held in a field so the DocumentClosing subscription made by runQBuilder stays referenced
        /// for as long as this control lives.
        /// </summary>
        EnvDTE.DocumentEvents _documentEvents;
        #endregion
        #region widget
        /// <summary>
        /// The editor that does all text work; Text, ReadOnly, the menu actions and the prompts all
        /// read from or write to this widget and its Document.
        /// </summary>
        public ActiproSoftware.SyntaxEditor.SyntaxEditor db2IntellisenseEditorWidget;
        #endregion widget

        #region Public
        /// <summary>
        /// When null, the member list, the parameter tips and the external validate button all
        /// return without doing anything; Initialize sets it to null.
        /// </summary>
        public IBM.Data.Tools.BravoZa.LandaNexQLAnalyzer IBMSQLAnalyzer;

        /// <summary>
		/// Construct IBMIntellisenseEditor instance
		/// </summary>
        public IBMIntellisenseEditor():base()
		{
            // InitializeComponent must come first because internalInitialization uses the widget's
            // Document, ContextMenu and events, which exist only after it runs.
            InitializeComponent();
            internalInitialization();

            // This control and the widget end up sharing one menu object, so right-clicking either
            // shows the same items.
            this.ContextMenu = this.db2IntellisenseEditorWidget.ContextMenu;

            // Runs after internalInitialization has loaded the language file, because it edits
            // that language's highlighting styles.
            setupHighContrastSupport();
		}

        /// <summary>
        /// Appends a Check Syntax item to the shared menu; each call adds another item, and the
        /// field then refers only to the newest one, which ReadOnly and the Popup handler toggle.
        /// </summary>
        public void AddCheckSyntaxMenu()
        {
            contextValidateSQLMenuItem = new MenuItem();
    
            ///
            /// contextValidateSQLMenuItem
            /// 
            contextValidateSQLMenuItem.Index = 8;
            contextValidateSQLMenuItem.Text = CNLS.loadString("BUTTON_CHECKSYNTAX");
            // The click handler checks only the selected text, not the whole document.
            contextValidateSQLMenuItem.Click += new EventHandler(this.contextValidateMenuItem_Click);


            m_contextMenu1.MenuItems.Add(contextValidateSQLMenuItem);
        }

        /// <summary>
        /// Appends a new separator and a query-builder item to the shared menu; contextBarMenuItem
        /// is repointed to this new separator, and the item starts enabled or disabled to match the
        /// current read-only state.
        /// </summary>
        public void AddQueryBuilderMenu()
        {
            contextQueryBuilderMenuItem = new MenuItem();
            contextBarMenuItem = new MenuItem();

            ///
            /// contextQueryBuilderMenuItem
            /// 
            contextQueryBuilderMenuItem.Index = 9;
            // Removing '&' strips the mnemonic marker, so no access-key underline appears in the
            // context menu label.
            contextQueryBuilderMenuItem.Text = CNLS.loadString("NMP_DB2CMD_QB_BTN_PAGE_LBL").Replace("&","");
            contextQueryBuilderMenuItem.Click += new EventHandler(this.contextQueryBuilderMenuItem_Click);


            m_contextMenu1.MenuItems.Add(contextBarMenuItem);
            m_contextMenu1.MenuItems.Add(contextQueryBuilderMenuItem);

            // The item is disabled for a read-only document because the query builder writes its
            // SQL back into the editor.
            if (this.db2IntellisenseEditorWidget.Document.ReadOnly == true)
            {
                if (this.contextQueryBuilderMenuItem != null)
                    this.contextQueryBuilderMenuItem.Enabled = false;
            }
            else
            {
                if (this.contextQueryBuilderMenuItem != null)
                    this.contextQueryBuilderMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Setups the high contrast color settings when Windows XP is running in high contrast mode that
        /// the comment and the constant font area the same as the text font.
        /// </summary>
        private void setupHighContrastSupport()
        {

            // A window color that is pure black (R, G and B all 0, brightness 0) is taken as the
            // sign of high contrast; for example (0,0,0) resets the styles, while (255,255,255)
            // leaves them unchanged.
            System.Drawing.Color color = System.Drawing.SystemColors.Window;

            if (color.GetBrightness() == 0 && color.B == 0 && color.G == 0 && color.R == 0)
            {
                HighlightingStyle style;

                SyntaxLanguage language = this.db2IntellisenseEditorWidget.Document.Language;
                // The positions 0, 10 and 1 are indexes into the styles of the loaded language
                // file; only style 0 also gets the window background color, and the other two get
                // only the window text color.
                style = language.HighlightingStyles[0];
                style.BackColor = System.Drawing.SystemColors.Window;
                style.ForeColor = System.Drawing.SystemColors.WindowText;

                style = language.HighlightingStyles[10];
                style.ForeColor = System.Drawing.SystemColors.WindowText;

                style = language.HighlightingStyles[1];
                style.ForeColor = System.Drawing.SystemColors.WindowText;

            }
        }

        private void LoadFromFileClick(object sender, System.EventArgs e)
        {
            // The shared handler reports whether a file was loaded; only then does the loaded text
            // become the accessible name and description.
            if (IBMVSSQLDisplayerControl.LoadFromFileClickHandler(sender, e, this.db2IntellisenseEditorWidget))
                this.SetAccessiblity(db2IntellisenseEditorWidget.Text);
        }
        private void SaveToFileClick(object sender, System.EventArgs e)
        {
            IBMVSSQLDisplayerControl.SaveToFileClickHandler(sender, e, this.db2IntellisenseEditorWidget);
        }

        /// <summary>
        /// Base accessible text supplied by callers; db2IntellisenseEditorWidget_Enter appends the
        /// current SQL to it without overwriting the stored value, so repeated focus does not make
        /// it grow.
        /// </summary>
        private string m_originalAccessibilityValue = null;
        public void SetAccessiblity(string val)
        {
            m_originalAccessibilityValue = val;
            // Both this control and the widget get the same accessible text.
            _setAccessibility(val);
        }

        private void _setAccessibility(string val)
        {

            this.AccessibleDescription = val;
            this.AccessibleName = val;

            db2IntellisenseEditorWidget.AccessibleName = val;
            db2IntellisenseEditorWidget.AccessibleDescription = val;
            // The widget is marked as a text role so screen readers treat it as an editable text
            // field.
            db2IntellisenseEditorWidget.AccessibleRole = AccessibleRole.Text;
        }


        public bool ReadOnly {
            // Read-only state lives on the widget's Document; the setter also updates the colors
            // and the menu items.
            get { return this.db2IntellisenseEditorWidget.Document.ReadOnly; }

            set
            {
                this.db2IntellisenseEditorWidget.Document.ReadOnly = value;

                if ((value == true))
                {
                    // The ButtonFace background marks the editor as read-only; copy and
                    // save-to-file stay enabled because they do not change the text.
                    this.db2IntellisenseEditorWidget.BackColor = SystemColors.ButtonFace;
                    this.contextUndoMenuItem.Enabled = false;
                    this.contextCutMenuItem.Enabled = false;
                    this.contextRedoMenuItem.Enabled = false;
                    this.contextPasteMenuItem.Enabled = false;
                    this.loadFromFileMenuItem.Enabled = false;

                    // The check-syntax and query-builder items are optional, so they are
                    // null-checked before they are toggled.
                    if (this.contextValidateSQLMenuItem != null)
                        this.contextValidateSQLMenuItem.Enabled = false;


                    if (this.contextQueryBuilderMenuItem != null)
                        this.contextQueryBuilderMenuItem.Enabled = false;

                }
                else
                {
                    this.db2IntellisenseEditorWidget.BackColor = SystemColors.Window;
                    // After the Window background is restored, the high-contrast setup runs again
                    // so its style colors are reapplied.
                    setupHighContrastSupport();
                    this.contextUndoMenuItem.Enabled = true;
                    this.contextCutMenuItem.Enabled = true;
                    this.contextRedoMenuItem.Enabled = true;
                    this.contextPasteMenuItem.Enabled = true;
                    this.loadFromFileMenuItem.Enabled = true;

                    if (this.contextValidateSQLMenuItem != null)
                        this.contextValidateSQLMenuItem.Enabled = true;


                    if (this.contextQueryBuilderMenuItem != null)
                        this.contextQueryBuilderMenuItem.Enabled = true;

                }
            } 
        }

        /************************************************
         *  Add/Remove/Close
         ***********************************************/


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container, which owns the image list, is disposed only on an explicit
            // Dispose and not from a finalizer.
            if (disposing)
            {
                #region Disposing...
                if (components != null)
                    components.Dispose();
                #endregion
            }
            #region Dispose the base component...
            base.Dispose(disposing); 
            #endregion
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMIntellisenseEditor));
            this.intelliPromptImageList = new System.Windows.Forms.ImageList(this.components);
            this.db2IntellisenseEditorWidget = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            this.SuspendLayout();
            // 
            // intelliPromptImageList
            // 
            this.intelliPromptImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("intelliPromptImageList.ImageSize")));
            this.intelliPromptImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("intelliPromptImageList.ImageStream")));
            this.intelliPromptImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // db2IntellisenseEditorWidget
            // 
            this.db2IntellisenseEditorWidget.AcceptsTab = false;
            this.db2IntellisenseEditorWidget.AccessibleDescription = resources.GetString("db2IntellisenseEditorWidget.AccessibleDescription");
            this.db2IntellisenseEditorWidget.AccessibleName = resources.GetString("db2IntellisenseEditorWidget.AccessibleName");
            this.db2IntellisenseEditorWidget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("db2IntellisenseEditorWidget.Anchor")));
            this.db2IntellisenseEditorWidget.AutoScroll = ((bool)(resources.GetObject("db2IntellisenseEditorWidget.AutoScroll")));
            this.db2IntellisenseEditorWidget.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("db2IntellisenseEditorWidget.AutoScrollMargin")));
            this.db2IntellisenseEditorWidget.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("db2IntellisenseEditorWidget.AutoScrollMinSize")));
            this.db2IntellisenseEditorWidget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("db2IntellisenseEditorWidget.Dock")));
            this.db2IntellisenseEditorWidget.Enabled = ((bool)(resources.GetObject("db2IntellisenseEditorWidget.Enabled")));
            this.db2IntellisenseEditorWidget.Font = ((System.Drawing.Font)(resources.GetObject("db2IntellisenseEditorWidget.Font")));
            this.db2IntellisenseEditorWidget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("db2IntellisenseEditorWidget.ImeMode")));
            this.db2IntellisenseEditorWidget.IndicatorMarginVisible = false;
            this.db2IntellisenseEditorWidget.IndicatorMarginWidth = 0;
            this.db2IntellisenseEditorWidget.LineNumberMarginWidth = 0;
            this.db2IntellisenseEditorWidget.Location = ((System.Drawing.Point)(resources.GetObject("db2IntellisenseEditorWidget.Location")));
            this.db2IntellisenseEditorWidget.Name = "db2IntellisenseEditorWidget";
            this.db2IntellisenseEditorWidget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("db2IntellisenseEditorWidget.RightToLeft")));
            this.db2IntellisenseEditorWidget.SelectionMarginWidth = 0;
            this.db2IntellisenseEditorWidget.Size = ((System.Drawing.Size)(resources.GetObject("db2IntellisenseEditorWidget.Size")));
            this.db2IntellisenseEditorWidget.TabIndex = ((int)(resources.GetObject("db2IntellisenseEditorWidget.TabIndex")));
            this.db2IntellisenseEditorWidget.Visible = ((bool)(resources.GetObject("db2IntellisenseEditorWidget.Visible")));
            this.db2IntellisenseEditorWidget.WordWrap = ActiproSoftware.SyntaxEditor.WordWrapType.Character;
            this.db2IntellisenseEditorWidget.TriggerActivated += new ActiproSoftware.SyntaxEditor.TriggerEventHandler(this.db2IntellisenseEditorWidget_Trigger);
            this.db2IntellisenseEditorWidget.DocumentTextChanged += new ActiproSoftware.SyntaxEditor.DocumentModificationEventHandler(this.db2IntellisenseEditorWidget_TextChanged);
            this.db2IntellisenseEditorWidget.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.db2IntellisenseEditorWidget_KeyPress);
            this.db2IntellisenseEditorWidget.Enter += new System.EventHandler(this.db2IntellisenseEditorWidget_Enter);
            this.db2IntellisenseEditorWidget.IntelliPromptMemberListSelectedItemChanged += new System.EventHandler(this.db2IntellisenseEditorWidget_IntelliPromptMemberListSelectedItemChanged);
            this.db2IntellisenseEditorWidget.KeyUp += new System.Windows.Forms.KeyEventHandler(this.db2IntellisenseEditorWidget_KeyUp);
            // 
            // IBMIntellisenseEditor
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.db2IntellisenseEditorWidget);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "IBMIntellisenseEditor";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
        #endregion

        /************************************************
         *  Setter & getter
         ***********************************************/
        #region text

        public override string Text
        {
            // The getter always returns the widget's current text; nothing is cached in this
            // control.
            get { return this.db2IntellisenseEditorWidget.Text; }

            set
            {
                // While TextChanged is mirroring the widget, an assignment is dropped here, so the
                // widget text and the validate button are left as TextChanged sets them.
                if (m_ignoreEvent)
                    return;

                // Null becomes an empty string, so the widget gets valid text and the Trim call
                // below is safe.
                if (value == null)
                    value = string.Empty;

                this.db2IntellisenseEditorWidget.Text = value;
                if (m_sqlValidateButton != null)
                {
                    // Whitespace counts as empty: "   " disables the validate button, while " x "
                    // enables it.
                    if (value.Trim().Length == 0)
                    {
                        m_sqlValidateButton.Enabled = false;
                    }
                    else
                    {
                        m_sqlValidateButton.Enabled = true;
                    }
                }
            }
        }
        #endregion text

        /************************************************
         *  Helper routine
         ***********************************************/
        #region init
        public virtual void Initialize(string connXML)
        {
            // This version only clears the analyzer, which turns off member lists, tips and
            // external validation; connXML is not used here.
            IBMSQLAnalyzer = null;
        }
        /// <summary>
        /// External button wired up through SQLValidateButton; TextChanged and the Text setter keep
        /// its Enabled state matching the text.
        /// </summary>
        private Button m_sqlValidateButton = null;
        public string SQLSyntaxError = null;

        #region SQL validate for external call process

        private void sqlValidateButton_Click(object sender, System.EventArgs e)
        {
            // Without an analyzer, a click on the external button does nothing.
            if (IBMSQLAnalyzer == null)
            {
                return;
            }

            string snippet = this.db2IntellisenseEditorWidget.Text;

            // The whole editor text is validated, unlike the context-menu Check Syntax, which uses
            // only the selection.
            IBMSQLAnalyzer.ValidateSQL(snippet, true, this);
        }

        public System.Windows.Forms.Button SQLValidateButton
        {
            get
            {
                return m_sqlValidateButton;
            }
            set
            {
                // Removing through a new delegate instance still detaches the old handler, because
                // delegates compare equal by target and method.
                if (m_sqlValidateButton != null)
                    m_sqlValidateButton.Click -= new System.EventHandler(this.sqlValidateButton_Click);
                m_sqlValidateButton = value;
                // Assigning null just leaves no button attached.
                if (value == null)
                    return;

                // The label comes from a resource key and is reused as the button's accessible
                // name and description.
                m_sqlValidateButton.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("VALIDATE_SQL");
                m_sqlValidateButton.AccessibleName = m_sqlValidateButton.Text;
                m_sqlValidateButton.AccessibleDescription = m_sqlValidateButton.Text;


                m_sqlValidateButton.Click += new System.EventHandler(this.sqlValidateButton_Click);


                // The button is enabled only when there is non-blank text to check. Its Click
                // handler is taken off any earlier button before it is added to this one.
                if (this.Text == null || this.Text.Trim().Length == 0)
                {
                    m_sqlValidateButton.Enabled = false;
                }
                else
                {
                    m_sqlValidateButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Passes through to the analyzer; with no analyzer the getter returns false and the setter
        /// does nothing.
        /// </summary>
        public bool DontDisplaySQLError
        {
            get
            {
                if (IBMSQLAnalyzer == null)
                    return false;

                return IBMSQLAnalyzer.DontDisplaySQLError;
            }
            set
            {
                if (IBMSQLAnalyzer != null)
                    IBMSQLAnalyzer.DontDisplaySQLError = value;
            }
        }
        #endregion
        #endregion

        #region load/save from and to file
        /// <summary>
        /// Wired into the menu by internalInitialization through CreateContextMenu; the shared
        /// handler does the dialog and file work on the widget.
        /// </summary>
        private void saveToFileClick(object sender, System.EventArgs e)
        {
            IBMVSSQLDisplayerControl.SaveToFileClickHandler(sender, e, this.db2IntellisenseEditorWidget);
        }

        private void loadFromFileClick(object sender, System.EventArgs e)
        {
            // Unlike LoadFromFileClick, this version does not refresh the accessible text after
            // loading.
            IBMVSSQLDisplayerControl.LoadFromFileClickHandler(sender, e, this.db2IntellisenseEditorWidget);
        }
        #endregion

        /// <summary>
        /// Stores the menu for later appends, hooks Popup, sets up the shared file dialogs, then
        /// builds the standard items at indexes 0 to 7 and adds them in one AddRange.
        /// </summary>
        private void CreateContextMenu(ContextMenu contextMenu1, System.EventHandler loadFromFileClick, System.EventHandler saveToFileClick)
        {
            m_contextMenu1 = contextMenu1;

            // Popup resyncs the optional items with the document's read-only state each time the
            // menu opens.
            contextMenu1.Popup += new System.EventHandler(contextMenu1_Popup);
            // The dialogs are static on IBMVSSQLDisplayerControl, so the first editor creates them
            // and later editors reuse them; both default to the "sql" extension and the first
            // filter.
            if (IBMVSSQLDisplayerControl.saveFileDialog1 == null)
            {
                IBMVSSQLDisplayerControl.saveFileDialog1 = new SaveFileDialog();
                IBMVSSQLDisplayerControl.openFileDialog1 = new OpenFileDialog();
                IBMVSSQLDisplayerControl.saveFileDialog1.DefaultExt = "sql";
                IBMVSSQLDisplayerControl.saveFileDialog1.FilterIndex = 1;
                IBMVSSQLDisplayerControl.openFileDialog1.DefaultExt = "sql";
                IBMVSSQLDisplayerControl.openFileDialog1.FilterIndex = 1;
            }
            this.loadFromFileMenuItem = new System.Windows.Forms.MenuItem();
            this.saveToFileMenuItem = new System.Windows.Forms.MenuItem();

            this.contextUndoMenuItem = new System.Windows.Forms.MenuItem();

            this.contextRedoMenuItem = new System.Windows.Forms.MenuItem();

            this.contextBarMenuItem = new System.Windows.Forms.MenuItem();

            this.contextCutMenuItem = new System.Windows.Forms.MenuItem();

            this.contextCopyMenuItem = new System.Windows.Forms.MenuItem();

            this.contextPasteMenuItem = new System.Windows.Forms.MenuItem();
            /// 
            /// contextMenuUndoMenuItem
            /// 
            this.contextUndoMenuItem.Index = 0;
            this.contextUndoMenuItem.Text = CNLS.loadString("UNDO");
            this.contextUndoMenuItem.Click += new System.EventHandler(this.contextUndoMenuItem_Click);

            ///
            /// contextMenuRedoMenuItem
            /// 
            this.contextRedoMenuItem.Index = 1;
            this.contextRedoMenuItem.Text = CNLS.loadString("REDO");
            this.contextRedoMenuItem.Click += new System.EventHandler(this.contextRedoMenuItem_Click);

            ///
            /// contextMenuBarMenuItem
            /// 
            this.contextBarMenuItem.Index = 2;
            // A MenuItem whose text is "-" is drawn as a separator line.
            this.contextBarMenuItem.Text = "-";

            ///
            /// contextMenuCutMenuItem
            /// 
            this.contextCutMenuItem.Index = 3;
            this.contextCutMenuItem.Text = CNLS.loadString("CUT");
            this.contextCutMenuItem.Click += new System.EventHandler(this.contextCutMenuItem_Click);

            ///
            /// contextMenuCopyMenuItem
            /// 
            this.contextCopyMenuItem.Index = 4;
            this.contextCopyMenuItem.Text = CNLS.loadString("COPY");
            this.contextCopyMenuItem.Click += new System.EventHandler(this.contextCopyMenuItem_Click);

            ///
            /// contextMenuPasteMenuItem
            /// 
            this.contextPasteMenuItem.Index = 5;
            this.contextPasteMenuItem.Text = CNLS.loadString("EDIT_PASTE");
            this.contextPasteMenuItem.Click += new System.EventHandler(this.contextPasteMenuItem_Click);


            /// 
            /// loadFromFileMenuItem
            /// 
            this.loadFromFileMenuItem.Index = 6;
            this.loadFromFileMenuItem.Shortcut = Shortcut.CtrlE;
            this.loadFromFileMenuItem.Text = CNLS.loadString("LOAD_FROM_FILE");
            // The handlers are the delegates passed in, not fixed methods, so the caller decides
            // what load and save do.
            this.loadFromFileMenuItem.Click += new System.EventHandler(loadFromFileClick);


            /// 
            /// saveToFileMenuItem
            /// 
            this.saveToFileMenuItem.Index = 7;
            this.saveToFileMenuItem.Shortcut = Shortcut.CtrlI;
            this.saveToFileMenuItem.Text = CNLS.loadString("MENU_SAVE_TO_FILE_CMD");
            this.saveToFileMenuItem.Click += new System.EventHandler(saveToFileClick);


            // Each separator in the list is its own item, since a Windows Forms MenuItem can have
            // only one parent.
            if (this.ShowQueryBuilder == true)
            {
                contextQueryBuilderMenuItem = new MenuItem();
                ///
                /// contextQueryBuilderMenuItem
                /// 
                contextQueryBuilderMenuItem.Index = 9;
                contextQueryBuilderMenuItem.Text = CNLS.loadString("NMP_DB2CMD_QB_BTN_PAGE_LBL").Replace("&","");
                contextQueryBuilderMenuItem.Click += new EventHandler(this.contextQueryBuilderMenuItem_Click);


                contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                            this.contextUndoMenuItem,
                            this.contextRedoMenuItem,
                            this.contextBarMenuItem,
                            this.contextCutMenuItem,
                            this.contextCopyMenuItem,
                            this.contextPasteMenuItem,
                            new System.Windows.Forms.MenuItem("-"),
                            this.loadFromFileMenuItem,
                            this.saveToFileMenuItem,
                            new System.Windows.Forms.MenuItem("-"),
                            this.contextValidateSQLMenuItem,
                            new System.Windows.Forms.MenuItem("-"),
                            this.contextQueryBuilderMenuItem});
            }
            else
            {
                // The standard menu is undo, redo, separator, cut, copy, paste, separator, load,
                // save; optional items appended later come after these.
                contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                            this.contextUndoMenuItem,
                            this.contextRedoMenuItem,
                            this.contextBarMenuItem,
                            this.contextCutMenuItem,
                            this.contextCopyMenuItem,
                            this.contextPasteMenuItem,
                            new System.Windows.Forms.MenuItem("-"),
                            this.loadFromFileMenuItem,
                            this.saveToFileMenuItem});

            }
        }

        private void contextMenu1_Popup(object sender, System.EventArgs e)
        {
            // Checking Document.ReadOnly directly keeps these items correct even if read-only was
            // changed on the widget's document without going through ReadOnly.
            if (this.db2IntellisenseEditorWidget.Document.ReadOnly == true)
            {
                if (this.contextQueryBuilderMenuItem != null)
                    this.contextQueryBuilderMenuItem.Enabled = false;
            }
            else
            {
                if (this.contextQueryBuilderMenuItem != null)
                    this.contextQueryBuilderMenuItem.Enabled = true;
            }

            if (this.db2IntellisenseEditorWidget.Document.ReadOnly == true)
            {
                if (this.contextValidateSQLMenuItem != null)
                    this.contextValidateSQLMenuItem.Enabled = false;
            }
            else
            {
                if (this.contextValidateSQLMenuItem != null)
                    this.contextValidateSQLMenuItem.Enabled = true;
            }
        }

        private void internalInitialization()
        {
            #region Create the context menu
            // The shared factory supplies the base menu with this control's lowercase load and
            // save handlers; CreateContextMenu then fills that same menu.
            this.db2IntellisenseEditorWidget.ContextMenu = IBMVSSQLDisplayerControl.CreateTheContextMenu(loadFromFileClick, saveToFileClick);

            this.ContextMenu = this.db2IntellisenseEditorWidget.ContextMenu;

            CreateContextMenu(this.ContextMenu, loadFromFileClick, saveToFileClick);

            this.db2IntellisenseEditorWidget.AccessibleRole = AccessibleRole.Text;
            this.AccessibleRole = AccessibleRole.Text;
            #endregion Create the context menu


            #region utf
            string codePage;

            // UnicodeEnabled follows whether the current locale is Unicode.
            bool isUTF = IBM.Data.Tools.db2vutlx._CNLS.IsLocaleUnicode(out codePage);

            this.db2IntellisenseEditorWidget.UnicodeEnabled = isUTF;
            #endregion utf

            // Set during initialization; no other code in this file changes it.
            this.DirtyFlag = true;

            // Hooked here rather than in InitializeComponent; it forwards the widget's focus loss
            // as OnDB2EditorLostFocus.
            this.db2IntellisenseEditorWidget.LostFocus +=new EventHandler(db2IntellisenseEditorWidget_LostFocus);

            this.m_beginInfoTip = false;


            // The language definition is the file "IBMDB2.SQL.language" in the tools folder, and
            // it supplies the highlighting styles and the triggers that setupHighContrastSupport
            // and db2IntellisenseEditorWidget_Trigger rely on.
            string f =System.IO.Path.Combine(ExtensionUtil.ToolsVSNetLocation, "IBMDB2.SQL");
            db2IntellisenseEditorWidget.Document.LoadLanguageFromXml(f + ".language", 1);

            // IME mode and the user's font settings are applied last, after the widget and menu
            // are fully set up.
            IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(this);
            IBM.Data.Tools.db2vcxml.UserSettingsUtil.setFontForControl(this);
        }

        #region Analysis
        /// <summary>
        /// Used by the member list: the scan starts two characters before the selection end with no
        /// extra shift.
        /// </summary>
        public string GetTheSQLIdentifier(out int offset)
        {
            return this.GetTheSQLIdentifier(out offset, 0);
        }

        /// <summary>
        /// Scans tokens backwards from near the caret and returns the trimmed text from the start
        /// of the name to the start offset; the out parameter gets the name's start offset. Returns
        /// null with offset -1 when the caret is at the start of a line, and null when no token is
        /// found.
        /// </summary>
        public string GetTheSQLIdentifier(out int offset, int addToInitializeOffset)
        {
            offset = -1;

            DocumentPosition endDocPosn;
             endDocPosn = this.db2IntellisenseEditorWidget.SelectedView.Selection.EndDocumentPosition;
            // A caret in column 0 has nothing before it on its line to read as a name.
            if (endDocPosn.Character <= 0)
                return null;

            // The start is two characters before the selection end, moved by
            // addToInitializeOffset: for a caret at 18, the scan starts at 16 with no shift and at
            // 17 with a shift of 1.
            offset = db2IntellisenseEditorWidget.SelectedView.Selection.EndOffset - 2;

            offset = offset + addToInitializeOffset;

            TextStream stream = db2IntellisenseEditorWidget.Document.GetTextStream(offset);

            string result;
            string identifier = null;
            int offsetForInput = offset;

            // Each step moves one token back; identifier always spans from the current token start
            // to the fixed start offset, so it grows as the scan continues.
            while (stream.GoToPreviousToken())
            {
                try
                {
                    identifier = db2IntellisenseEditorWidget.Document.GetSubstring(stream.Offset, offset - stream.Offset + 1).Trim();

                    // temp covers only the text between the current token and the part already
                    // scanned, so each test looks at the newest token alone.
                    string temp = db2IntellisenseEditorWidget.Document.GetSubstring(stream.Offset, offsetForInput - stream.Offset + 1).Trim();

                    // A quoted name ending in a double quote is walked back token by token until
                    // the string-start token or text beginning with a quote, so spaces inside the
                    // quotes do not end the scan.
                    if (temp.EndsWith('\"'.ToString()))
                    {
                        while (stream.GoToPreviousToken())
                        {
                            string key = stream.Token.Key;
                            if (key.Equals("StringStartToken"))
                            {
                              break;
                            }
                            temp = db2IntellisenseEditorWidget.Document.GetSubstring(stream.Offset, offsetForInput - stream.Offset + 1).Trim();
                            if (temp.StartsWith('\"'.ToString())) break;
                            offsetForInput = stream.Offset;
                        }
                        
                        identifier = db2IntellisenseEditorWidget.Document.GetSubstring(stream.Offset, offset - stream.Offset + 1).Trim();

                        // The outer scan ends if the inner loop's last step left offsetForInput at
                        // the current token start, that is, without reaching the string-start
                        // token or an opening quote.
                        if (offsetForInput == stream.Offset) break;


                    }
                    // Moving one character before this token makes the next temp hold only the
                    // next token back.
                    offsetForInput = stream.Offset - 1;

                    // A dot means a qualified name, so the scan goes on; for "SCH.TAB" the result
                    // is the whole "SCH.TAB" rather than just "TAB".
                    if (temp.Equals(".") || temp.StartsWith("."))
                        continue;

                    // A peeked value of 0 is treated as no character, that is, the edge of the
                    // document.
                    bool  isEmptySpaceBefore = (stream.PeekCharacterReverse() == 0);
                    bool  isEmptySpaceAfter = (stream.PeekCharacter() == 0);

                    // The name ends at the first token that touches a space or the document edge
                    // on either side.
                    if (isEmptySpaceBefore || isEmptySpaceAfter || stream.PeekCharacter() == ' ' || stream.PeekCharacterReverse() == ' ')
                    {
                        identifier = db2IntellisenseEditorWidget.Document.GetSubstring(stream.Offset, offset - stream.Offset + 1).Trim();
                        break;
                    }
                }
                catch (System.Exception e)
                {
                    // On any error the text scanned so far is taken as the name and the scan
                    // stops.
                    VSTrace.WriteLine(e.ToString());

                    identifier = db2IntellisenseEditorWidget.Document.GetSubstring(stream.Offset, offset - stream.Offset + 1).Trim();
                    break;
                }
            }
            if (identifier == null)
                return null;

            result = identifier;
            // The out offset becomes the start of the last token reached, which is where the
            // returned name begins.
            offset = stream.Offset;
            return result;
        }
        #endregion

        /************************************************
         *  Event handler
         ***********************************************/
        #region MemberListTrigger
        private void db2IntellisenseEditorWidget_Trigger(object sender, TriggerEventArgs e)
        {
            // Each firing of the language's MemberListTrigger starts a new worker thread, so
            // analyzer lookups do not block typing.
            if (e.Trigger.Key.Equals("MemberListTrigger"))
                new Thread(new ThreadStart(ShowMemberListSafe)).Start();
        }


        private void ShowMemberList()
        {
            // Reading the caret and document goes through Invoke so it runs on the UI thread that
            // owns the widget.
            string identifier = (string)this.Invoke(new StringOperation(GetMemberListIdentifier));

            if (identifier == null)
                return;


            // With no analyzer there is nothing to look up, so the prompt is left unchanged.
            if (this.IBMSQLAnalyzer == null)
                return;


            #region initialize model explorer for sql analyzer
            // The analyzer's parent is set to the fourth ancestor control, or to the fifth when
            // the fourth is not an IBMVSDesignerView; with a shorter chain the parent is left
            // unchanged.
            if (this.Parent != null)
            {
                if (this.Parent.Parent != null)
                {
                    if (this.Parent.Parent.Parent != null)
                    {
                        if (this.Parent.Parent.Parent.Parent != null)
                        {
                            this.IBMSQLAnalyzer.Parent = this.Parent.Parent.Parent.Parent;

                            IBMVSDesignerView tmpView = null;
                            try
                            {
                                    tmpView = this.IBMSQLAnalyzer.Parent as IBMVSDesignerView;
                            }
                            catch (System.Exception)
                            {
                            }
                            if (tmpView == null)
                            {
                                if (this.Parent.Parent.Parent.Parent.Parent != null)
                                    this.IBMSQLAnalyzer.Parent = this.Parent.Parent.Parent.Parent.Parent ;
                            }
                        }
                    }
                }
            }
            #endregion

            // The format flags stay 0 when no connection can be found; any exception while looking
            // for it is ignored.
            FormatFlags formatFlags = 0;
            try
            {
                IBM.Data.Tools.BravoZa.DataConn parentConnection = null;
				IBMVSDesignerView parentView = null;

				if (this.IBMSQLAnalyzer.Parent != null)
					parentView = this.IBMSQLAnalyzer.Parent as IBMVSDesignerView;

				if (parentView != null)
					parentConnection = parentView.ParentDesigner.InputObject.Parent as IBM.Data.Tools.BravoZa.DataConn;

				if (parentConnection != null && parentConnection.VsConnInst != null)
					formatFlags = parentConnection.VsConnInst.GetFormatFlags();

            }
            catch { }

			// If ObjectFinder returns null, this returns before the clear below, so any earlier
			// list contents stay in place.
			ArrayList objects = this.IBMSQLAnalyzer.ObjectFinder(identifier);

            if (objects == null)
                return;

            int imgIndex = 0;

            // The prompt is cleared only after a result list exists, then filled one item at a
            // time.
            this.Invoke(new VoidOperation(ClearMemberList));

            string typeText2Show = null;
            string comment2Show = null;

			// The XML node name picks the kind; TABNAME, COLNAME, PROCNAME or FUNCNAME supplies
			// the displayed name, formatted with the connection's flags, and REMARKS supplies the
			// description. Nodes of any other kind are skipped.
			foreach (DbObject dbObject in objects)
            {
				XmlNode node = dbObject.Node;
                if (node.Name.Equals(DbObjectType.TABLE.ToString()))
                {
                    typeText2Show = SQLIdentifierFormatter.FormatModelIdentifier(Utilities.GetChildNodeToString(node, "TABNAME"), formatFlags);
                    comment2Show = Utilities.GetChildNodeToString(node, "REMARKS");
                    imgIndex = 0;
                }
                else if (node.Name.Equals(DbObjectType.VIEW.ToString()))
                {
                    typeText2Show = SQLIdentifierFormatter.FormatModelIdentifier(Utilities.GetChildNodeToString(node, "TABNAME"), formatFlags);
                    comment2Show = Utilities.GetChildNodeToString(node, "REMARKS");
                    imgIndex = 1;
                }
                else if (node.Name.Equals(DbObjectType.COLUMN.ToString()))
                {
                    typeText2Show = SQLIdentifierFormatter.FormatModelIdentifier(Utilities.GetChildNodeToString(node, "COLNAME"), formatFlags);
                    comment2Show = Utilities.GetChildNodeToString(node, "REMARKS");
                    imgIndex = 2;
                }
                else if (node.Name.Equals(DbObjectType.SP.ToString()))
                {
                    typeText2Show = SQLIdentifierFormatter.FormatModelIdentifier(Utilities.GetChildNodeToString(node, "PROCNAME"), formatFlags);
                    comment2Show = Utilities.GetChildNodeToString(node, "REMARKS");
                    imgIndex = 3;
                }
                else if (node.Name.Equals(DbObjectType.UDF.ToString()))
                {
                    typeText2Show = SQLIdentifierFormatter.FormatModelIdentifier(Utilities.GetChildNodeToString(node, "FUNCNAME"), formatFlags);
                    comment2Show = Utilities.GetChildNodeToString(node, "REMARKS");
                    imgIndex = 4;
                }
                else
                {
                    continue;
                }

                IntelliPromptMemberListItem member = new IntelliPromptMemberListItem(typeText2Show, imgIndex, comment2Show);

                // Each item is added through its own Invoke because the member list belongs to the
                // UI thread.
                this.Invoke(new OneParamOperation<ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem>(AddMemberListItem), new object[] { member });
            }
            
            // ShowMemberPrompt shows the list only when at least one item was added.
            this.Invoke(new VoidOperation(ShowMemberPrompt));
        }

        /// <summary>
        /// Runs on the UI thread through Invoke; a null member list means the item is silently
        /// dropped.
        /// </summary>
        private void AddMemberListItem(ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem iObject)
        {
            IntelliPromptMemberList memberList = null;
            // lock(this) serializes this with the other prompt helpers that lock the same object.
            lock (this)
            {
                memberList = this.db2IntellisenseEditorWidget.IntelliPrompt.MemberList;
                if (memberList != null)
                {
                    memberList.Add(iObject);
                }
            }
        }

        private void ShowMemberPrompt()
        {
            IntelliPromptMemberList memberList = null;
            lock (this)
            {
                memberList = this.db2IntellisenseEditorWidget.IntelliPrompt.MemberList;
            }
            if (memberList != null)
            {
                // An empty list is not shown, so an identifier with no known objects produces no
                // popup.
                if (memberList.Count != 0)
                {
                    memberList.ImageList = this.intelliPromptImageList;

                    string designateFont;
                    UserSettingsUtil.getFontName(out designateFont);


                    float designateSize;
                    UserSettingsUtil.getFontSize(out designateSize);

                    // The user's configured font name and size are applied, keeping the list's
                    // current font style.
                    Font orgFont = new Font(designateFont, designateSize, memberList.Font.Style);

                    memberList.Font = orgFont;

                    memberList.Show();
                }
            }
        }

        /// <summary>
        /// Wraps GetTheSQLIdentifier in a StringOperation delegate so the worker thread can run it
        /// on the UI thread and get the result back.
        /// </summary>
        private string GetMemberListIdentifier()
        {
            int offset;
            return this.GetTheSQLIdentifier(out offset);
        }

        /// <summary>
        /// Entry point of the member-list thread; every exception is logged, because an unhandled
        /// exception on a worker thread would end the process.
        /// </summary>
        private void ShowMemberListSafe()
        {
            try
            {
                ShowMemberList();
            }
            catch (System.Exception e)
            {
                VSTrace.WriteLine(e.ToString());
            }
        }

        private void ClearMemberList()
        {
            IntelliPromptMemberList memberList = null;
            lock (this)
            {
                memberList = this.db2IntellisenseEditorWidget.IntelliPrompt.MemberList;
                if (memberList != null)
                {
                    // Clearing happens under the same lock as adding, so a clear and an add do not
                    // interleave.
                    memberList.Clear();
                }
            }
        }
        #endregion

        #region TextChanged
        /// <summary>
        /// Mirrors the widget into Text with m_ignoreEvent set, raises OnDB2EditorTextChanged, then
        /// enables the validate button only for non-blank text.
        /// </summary>
        private void db2IntellisenseEditorWidget_TextChanged(object sender, DocumentModificationEventArgs e)
        {
            try
            {
                this.m_ignoreEvent = true;
                // Because m_ignoreEvent is true here, this assignment returns at once inside the
                // setter and does not feed back into the widget.
                this.Text = this.db2IntellisenseEditorWidget.Text;
                if (OnDB2EditorTextChanged != null)
                {
                    OnDB2EditorTextChanged(this, db2IntellisenseEditorWidget.Text);
                }
                if (m_sqlValidateButton != null)
                {
                    if (db2IntellisenseEditorWidget.Text == null || db2IntellisenseEditorWidget.Text.Trim().Length == 0)
                    {
                        m_sqlValidateButton.Enabled = false;
                    }
                    else
                    {
                        m_sqlValidateButton.Enabled = true;
                    }
                }

                this.m_ignoreEvent = false;

            }
            catch (System.Exception ex)
            {
                // The flag is also reset on failure, so a subscriber's exception does not leave
                // later Text assignments permanently ignored.
                this.m_ignoreEvent = false;
                VSTrace.WriteLine(ex.ToString());
            }            

        }
        #endregion TextChanged

        #region StatementComplete
        private void db2IntellisenseEditorWidget_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each '(' starts a new thread that looks up the function name before it and fills the
            // parameter tip.
            if (e.KeyChar == '(')
                new Thread(new ThreadStart(ShowStatementTip)).Start();
            else if (e.KeyChar == ')')
            {
                bool beginTip;
                lock (this)
                {
                    // The flag is read under lock because the tip thread may be setting it at the
                    // same time.
                    beginTip = this.m_beginInfoTip;
                }
                if (beginTip)
                {
                    // ')' hides the tip and clears the flag, so a later ',' no longer brings it
                    // back.
                    this.db2IntellisenseEditorWidget.IntelliPrompt.ParameterInfo.Hide();
                    lock (this)
                    {
                        this.m_beginInfoTip = false;
                    }
                }
            }
            else if (e.KeyChar == ',')
            {
                bool beginTip;
                int offset;
                lock (this)
                {
                    beginTip = this.m_beginInfoTip;
                    offset = this.m_offset;
                }
                if (beginTip)
                {
                    // ',' shows the tip again at the stored name start, so it stays visible while
                    // arguments are typed.
                    this.db2IntellisenseEditorWidget.IntelliPrompt.ParameterInfo.Show(offset);
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread: clears old tips, finds the name before '(', asks the analyzer
        /// for matching functions, adds one tip per match, then shows the tip at the name start.
        /// </summary>
        private void ShowStatementTip()
        {
            if (this.IBMSQLAnalyzer == null)
                return;

            this.Invoke(new VoidOperation(ClearInfoTip));
            int offset;
            // A shift of 1 starts the scan one character later than the member-list scan.
            string identifier = this.GetTheSQLIdentifier(out offset, 1);

            if (identifier == null)
                return;
            identifier = identifier.Trim();
            // A trailing '(' and any spaces before it are removed: "MAX (" becomes "MAX"; a bare
            // "(" becomes empty and ends the lookup.
            if (identifier.EndsWith("("))
            {
                identifier = identifier.Substring(0, identifier.Length - 1).TrimEnd();
            }
            if (identifier.Length == 0)
            {
                return;
            }

            lock (this)
            {
                // The scan already returns where the name starts, which is the anchor for the tip.
                this.m_offset = offset;
            }

            ArrayList functions = this.IBMSQLAnalyzer.FunctionFinder(identifier);

            // With no matching function, the tip stays cleared and the flag stays false, so ','
            // and ')' have nothing to act on.
            if (functions == null || functions.Count == 0)
                return;

            lock (this)
            {
                // The flag is set before the tips are filled, so a ',' or ')' typed meanwhile
                // already applies to this tip.
                this.m_beginInfoTip = true;
            }

            IBMSPObject function;
            string paramDecl = "";

            for (int i = 0; i < functions.Count; i++)
            {
                function = (IBMSPObject)functions[i];
                // Each overload is its function name and parentheses in bold around the parameter
                // declaration, with a non-blank comment appended on a new line.
                paramDecl = "<b>" + function.SPName + "(</b>" + function.ParamDecl + "<b>)</b>";

                if (function.Comment != null && function.Comment.Trim().Length != 0)
                {
                    paramDecl = paramDecl + "<br/>" + function.Comment;
                }

                this.Invoke(new OneParamOperation<string>(AddInfoTipString), new object[] { paramDecl });
            }
            lock (this)
            {
                // The anchor is set again to the name start just before the tip is shown.
                this.m_offset = offset;
            }
            this.Invoke(new VoidOperation(ShowInfoTip));
        }

        private void ShowInfoTip()
        {
            int offset = 0;
            IntelliPromptParameterInfo parameterInfo = null;
            lock (this)
            {
                offset = this.m_offset;
                parameterInfo = this.db2IntellisenseEditorWidget.IntelliPrompt.ParameterInfo;
            }
            // The widget shows the tip at the stored name start; this runs on the UI thread
            // through Invoke.
            parameterInfo.Show(offset);
        }

        private void ClearInfoTip()
        {
            StringCollection infos = null;
            lock (this)
            {
                infos = this.db2IntellisenseEditorWidget.IntelliPrompt.ParameterInfo.Info;
                // The info strings are cleared under the lock that AddInfoTipString also takes.
                infos.Clear();
            }
        }

        private void AddInfoTipString(string tip)
        {
            StringCollection infos = null;
            lock (this)
            {
                infos = this.db2IntellisenseEditorWidget.IntelliPrompt.ParameterInfo.Info;
                // Strings are added in the order the analyzer returned the functions.
                infos.Add(tip);
            }
        }

        #endregion StatementComplete
        private void db2IntellisenseEditorWidget_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.OnDB2EditorKeyUp != null)
            {
                // Subscribers get the widget as sender, not this control.
                this.OnDB2EditorKeyUp(sender, e);
            }
        }

        private void db2IntellisenseEditorWidget_LostFocus(object sender, EventArgs e)
        {
            try
            {
                // Any exception from a subscriber is caught and discarded, so a failing handler
                // does not disturb focus changes.
                if (this.OnDB2EditorLostFocus != null)
                {
                    this.OnDB2EditorLostFocus(sender, e);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Signatures used with Control.Invoke to run the prompt helpers on the UI thread.
        /// </summary>
        private delegate void VoidOperation();
        private delegate void OneParamOperation<T>(T foo);
        private delegate string StringOperation();

        private void db2IntellisenseEditorWidget_IntelliPromptMemberListSelectedItemChanged(object sender, EventArgs e)
        {
        }

        private void db2IntellisenseEditorWidget_Enter(object sender, EventArgs e)
        {
            // Focus appends the current SQL to the stored base text: base "Query" and text "SELECT
            // 1" give "Query. SELECT 1"; a null base gives ". SELECT 1".
            _setAccessibility(m_originalAccessibilityValue + ". " + this.db2IntellisenseEditorWidget.Text);
        }

        /************************************************
		 *  Delegates
		 ***********************************************/


        /// <summary>
        /// App Action codes used for toolbar buttons and menu items
        /// </summary>
        internal enum AppAction
        {
            /// <summary>
            /// Editing actions that ExecuteAppAction carries out on the widget.
            /// </summary>
            EditCut,
            EditCopy,
            EditPaste,
            EditDelete,
            EditUndo,
            EditRedo
        }

        /// <summary>
        /// Event signatures: text changes carry the whole editor text; the two general handlers
        /// carry key or plain event arguments.
        /// </summary>
        public delegate void IBMEditorTextChangedEventHandler(object sender, string text);
        public delegate void IBMEditorGeneralEventHandler(object sender, KeyEventArgs e);
        public delegate void IBMEditorGeneral1EventHandler(object sender, EventArgs e);

  
        /************************************************
         *  Helper methods
         ***********************************************/
        #region AppAction Methods
        //****
        // Right-click context menu action handlers
        //****
        #region context handlers
        internal void contextCopyMenuItem_Click(object sender, System.EventArgs e)
        {
            // The context-menu items route through ExecuteAppAction, so they share the same switch
            // as the edit-menu handlers below.
            ExecuteAppAction(AppAction.EditCopy);
        }
        internal void contextCutMenuItem_Click(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCut);
        }
        internal void contextPasteMenuItem_Click(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditPaste);
        }
        internal void contextRedoMenuItem_Click(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditRedo);
        }

        /// <summary>
        /// Opens the Query Designer with the SQL in its SQL pane; when the Query Designer's document
        /// closes, its SQL comes back into the editor (DocumentEvents_DocumentClosing).
        /// </summary>
        internal string runQBuilder(string sql)
        {
            // The DTE comes from IBMVSDesignerImp, or from the package instance as a fallback;
            // without one nothing opens and the SQL comes back unchanged.
            EnvDTE._DTE dte = IBMVSDesignerImp.m_applicationObject;
            if (dte == null && IBMDesFMPkg.Instance != null)
                dte = IBMDesFMPkg.Instance.m_dteObject;
            if (dte == null)
                return sql;
            // The "Data.NewQuery" command opens a new query document, which is then read back as
            // the active document.
            dte.ExecuteCommand("Data.NewQuery", "");
            xd = dte.ActiveDocument;
            if (xd == null)
                return sql;
            // Subscribing to the closing of that document is how the edited SQL gets back into
            // this editor.
            _documentEvents = dte.Events.get_DocumentEvents(xd);
            _documentEvents.DocumentClosing += new EnvDTE._dispDocumentEvents_DocumentClosingEventHandler(DocumentEvents_DocumentClosing);
            int mainWindow = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle.ToInt32();
            int sqlEditHandle;
            // The window is found by the document's caption under the process main window; the SQL
            // is passed in, with an empty string for null, and the handle is kept for the closing
            // handler.
            Win32Window.HwndGet(xd.ActiveWindow.Caption, mainWindow, out sqlEditHandle, sql == null ? "" : sql);
            validHandle = sqlEditHandle;
            return sql;
        }

        /// <summary>
        /// Reads the text of the stored window when the query document closes; non-blank text
        /// replaces the current selection, while whitespace-only text leaves the editor unchanged.
        /// The handle is reset to 0 afterwards.
        /// </summary>
        private void DocumentEvents_DocumentClosing(EnvDTE.Document Document)
        {

                string theText = null;
                theText = Win32Window.GetWindowsText (validHandle);

                if (theText != null && theText.Trim().Length > 0)
                {
                    this.db2IntellisenseEditorWidget.SelectedView.Selection.View.SelectedText = theText;
                }
                validHandle = 0;
        }

        internal void contextQueryBuilderMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only the selected text goes to the query builder; with nothing selected it gets
                // an empty string. Any exception is swallowed.
                string theText = this.db2IntellisenseEditorWidget.SelectedView.Selection.View.SelectedText;
                this.runQBuilder(theText);
            }
            catch ( System.Exception )
            {
            }
        }
        internal void contextValidateMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                 // Only the selection is checked, and an empty selection returns with no message.
                 string theText = this.db2IntellisenseEditorWidget.SelectedView.Selection.View.SelectedText;

                 if (theText.Length == 0)
                     return;

                IBM.Data.Tools.BravoZa.DataConn dataConn;
                // The connection comes from the current active designer, not from IBMSQLAnalyzer;
                // any failure on the way ends up in the error message below.
                dataConn = IBMVSDesignerManager.CurrentActiveDesigner.getDataConnectionFromHierarchy();

                VSConnection vsConn = null;

                vsConn = dataConn.VsConnInst;

                VSCommand vsCmd = vsConn.CreateCommand (theText);

                // Preparing the command makes the data source parse the statement, so a syntax
                // error surfaces as an exception without running the SQL.
                vsCmd.DbCommandInst.Prepare();

                System.Windows.Forms.MessageBox.Show ("Command passed the syntax check.", "Validate SQL");
            }
            catch ( System.Exception ex )
            {
                // Every exception, whether a syntax error or a missing connection, is shown with
                // its message in the same box.
                System.Windows.Forms.MessageBox.Show ("Error in SQL \r\n" +  ex.Message, "Validate SQL");
            }
        }

        internal void contextUndoMenuItem_Click(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditUndo);
        }
        /// <summary>
        /// The edit-menu handlers map to the same actions as the context-menu ones; EditDelete is
        /// reachable only through editDeleteMenuItem_Click.
        /// </summary>
        internal void editCopyMenuItem_Click(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCopy);
        }
        internal void editCutMenuItem_Click(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCut);
        }
        internal void editDeleteMenuItem_Click(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditDelete);
        }
        internal void editRedoMenuItem_Click(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditRedo);
        }
        internal void editPasteMenuItem_Click(object sender, System.EventArgs e)
        {
            ExecuteAppAction(AppAction.EditPaste);
        }
        #endregion context handlers

        /// <summary>
        /// Executes an AppAction
        /// </summary>
        /// <param name="action">Action to execute</param>
        internal void ExecuteAppAction(AppAction action)
        {
            // Clipboard and delete actions work on the selected view; undo and redo go through the
            // document's UndoRedo history; any other value does nothing.
            switch (action)
            {
                case AppAction.EditCopy:
                    this.db2IntellisenseEditorWidget.SelectedView.CopyToClipboard();
                    break;

                case AppAction.EditCut:
                    this.db2IntellisenseEditorWidget.SelectedView.CutToClipboard();
                    break;

                case AppAction.EditDelete:
                    this.db2IntellisenseEditorWidget.SelectedView.Delete();
                    break;

                case AppAction.EditPaste:
                    this.db2IntellisenseEditorWidget.SelectedView.PasteFromClipboard();
                    break;

                case AppAction.EditRedo:
                    this.db2IntellisenseEditorWidget.Document.UndoRedo.Redo();
                    break;

                case AppAction.EditUndo:
                    this.db2IntellisenseEditorWidget.Document.UndoRedo.Undo();
                    break;

                default:
                    break;
            }
        }
        #endregion AppAction Methods
        #endregion
    }
}
