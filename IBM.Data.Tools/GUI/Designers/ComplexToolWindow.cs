/*
 * Hosts a Visual Studio tool window around a CompositeControl that combines a text editor, a grid
 * view, a sample-file tab and an XSR object grid. The constructor creates the control, and Init
 * then resets it, localizes its labels, wires the XSR dialog buttons, loads the XSR object table
 * and applies the user's font. Key messages and OLE commands go to whichever text view last
 * reported focus through IVsTextViewEvents. When no view holds focus, commands report
 * not-supported and messages fall through to the base pane. The activeTextView field is the state
 * that links those focus events to the routing.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Runtime.InteropServices;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;
using System.Xml.Schema;
using System.Data.SqlTypes;
using IBM.Data.Tools.Utilities;
using System.Drawing;
using System.Windows.Forms.Design;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Provider.Common;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vdbx;
using IBM.Data.DB2;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// The Guid attribute gives this tool window type a fixed identity for registering and creating
    /// it.
    /// </summary>
    [Guid("5e9d18dc-70b0-41cc-883f-0411840498ba")]
    public class ComplexToolWindow : ToolWindowPane, IOleCommandTarget, Microsoft.VisualStudio.TextManager.Interop.IVsTextViewEvents
    {
        /// <summary>
        /// Created in the constructor and returned by Window, so it is the pane's whole content and
        /// is non-null before Init can run.
        /// </summary>
        private CompositeControl control;
        /// <summary>
        /// Set by OnSetFocus and cleared by OnKillFocus; null means PreProcessMessage, Exec and
        /// QueryStatus skip forwarding.
        /// </summary>
        private IVsTextView activeTextView;
        private int m_row;
        /// <summary>
        /// Holds the font built by the last Init so the next Init can dispose it after the controls
        /// switch to a new one.
        /// </summary>
        private Font m_font;

        /// <summary>
        /// Reads and writes the editor text directly with no cached copy, so it behaves the same as
        /// SourceDocumentString.
        /// </summary>
        public string SourceDocument
        {
            get
            {
                return control.coreEditorControl.GetText();
            }
            set
            {
                control.coreEditorControl.SetText(value);
            }
        }
        /// <summary>
        /// Resets the grid, sample text and XSR label before loading the new column's data, so
        /// reusing the window does not show the previous column's results.
        /// </summary>
        public void Init(string xmlcolName, string tableName, string schemaName, int rowNum, DataTable xsrObjects, VSConnection vsConn)
        {
            nlsize();
            control.ds = null;
            control.dataGrid1.DataSource = new DataTable();
            Caption = CNLS.loadString("DB2_XMLDES");
            control.dB2XSRControl1.lbl.Text = "";
            control.rtSample.Text = "";
            try
            {
                // Failures while selecting the first tab are swallowed so the rest of the setup
                // still runs.
                control.tabControl1.TabIndex = 0;
                control.tabControl1.SelectedIndex = 0;
            }
            catch { }
            // Shows the qualified column name; for schema S, table T and column C the box reads
            // "S.T.C".
            control.textBox1.Text = schemaName + "." + tableName + "." + xmlcolName;
            // These handlers are removed before being added, so calling Init twice on one window
            // leaves each handler attached once.
            control.dB2XSRControl1.btnOK.Click -= new System.EventHandler(control.button2_Click);
            control.dB2XSRControl1.btnCancel.Click -= new EventHandler(control.btnCancel_Click);
            control.dB2XSRControl1.btnhelp.Click -= new EventHandler(control.btnhelp_Click);
            control.dB2XSRControl1.btnOK.Click += new System.EventHandler(control.button2_Click);
            control.dB2XSRControl1.btnCancel.Click += new EventHandler(control.btnCancel_Click);
            control.dB2XSRControl1.btnhelp.Click += new EventHandler(control.btnhelp_Click);
            control.dB2XSRControl1.c1FlexGrid1.DataSource = xsrObjects;
            // Row number and names are only stored here for callers to read back through the
            // properties below.
            RowNumber = rowNum;

            XMLColumn = xmlcolName;
            Table = tableName;
            Schema = schemaName;

            string s;
            IBM.Data.Tools.db2vcxml.UserSettingsUtil.getFontName(out s);
            float size;
            IBM.Data.Tools.db2vcxml.UserSettingsUtil.getFontSize(out size);
            // Name and size come from user settings, while the style is taken from the control's
            // current font.
            Font f = new Font(s, size, control.Font.Style);
            control.tabControl1.Font = f;
            control.tabControl1.TabPages[0].Font = f;
            control.tabControl1.TabPages[1].Font = f;
            control.tabControl1.TabPages[2].Font = f;
            control.dataGrid1.Font = f;
            control.label1.Font = f;
            control.textBox1.Font = f;
            control.dB2XSRControl1.c1FlexGrid1.Font = f;
            control.rtSample.Font = f;
            // Only direct children of the XSR control get the font; controls nested inside those
            // children keep theirs.
            for (int i = 0; i < control.dB2XSRControl1.Controls.Count; i++)
            {
                control.dB2XSRControl1.Controls[i].Font = f;
            }
            // The old font is disposed only once every control above has been given the new one.
            if (m_font != null && m_font != f)
            {
                m_font.Dispose();
            }
            m_font = f;
            control.dB2XSRControl1.c1FlexGrid1.ShowCursor = true;
            // A column count of at most one means the data source supplied no data columns, so two
            // empty columns are added just to carry the name and schema captions; "&" is stripped
            // because it marks a mnemonic in the resource strings.
            if (control.dB2XSRControl1.c1FlexGrid1.Cols.Count <= 1)
            {
                try
                {
                    control.dB2XSRControl1.c1FlexGrid1.Cols.Add();
                    control.dB2XSRControl1.c1FlexGrid1.Cols.Add();
                    control.dB2XSRControl1.c1FlexGrid1.Cols[1].Caption = CNLS.loadString("XSR_NAME").Replace("&", "");
                    control.dB2XSRControl1.c1FlexGrid1.Cols[2].Caption = CNLS.loadString("XSR_SCHEMA").Replace("&", "");
                }
                catch
                {
                }
            }
            else
            {
                // Columns are addressed by fixed positions and names, so a source missing any of
                // them throws, and the catch silently skips every remaining step in this block.
                try
                {
                    // Tag doubles as a marker that the filter row is already attached, so repeated
                    // Init calls create it once per grid.
                    if (control.dB2XSRControl1.c1FlexGrid1.Tag == null)
                    {
                        RenbeVio.XML.FilterRow filter = new RenbeVio.XML.FilterRow(control.dB2XSRControl1.c1FlexGrid1);
                        control.dB2XSRControl1.c1FlexGrid1.Tag = filter;
                    }
                    control.dB2XSRControl1.c1FlexGrid1.Cols[3].Visible = false;
                    control.dB2XSRControl1.c1FlexGrid1.Cols["COMPONENT"].Visible = false;
                    control.dB2XSRControl1.c1FlexGrid1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
                    control.dB2XSRControl1.c1FlexGrid1.AutoSizeCol(1);
                    control.dB2XSRControl1.c1FlexGrid1.AutoSizeCol(2);
                    control.dB2XSRControl1.c1FlexGrid1.AutoSizeCol(7);
                    // In this branch column 2 receives the name caption and column 1 the schema
                    // caption, the reverse of the empty-grid branch, and the "(E)" and "(W)"
                    // markers are removed from them.
                    control.dB2XSRControl1.c1FlexGrid1.Cols[2].Caption = CNLS.loadString("XSR_NAME").Replace("&", "");
                    control.dB2XSRControl1.c1FlexGrid1.Cols[1].Caption = CNLS.loadString("XSR_SCHEMA").Replace("&", "");
                    control.dB2XSRControl1.c1FlexGrid1.Cols[2].Caption = control.dB2XSRControl1.c1FlexGrid1.Cols[2].Caption.Replace("(E)", "");
                    control.dB2XSRControl1.c1FlexGrid1.Cols[1].Caption = control.dB2XSRControl1.c1FlexGrid1.Cols[1].Caption.Replace("(W)", "");
                    control.dB2XSRControl1.c1FlexGrid1.Cols["COMPONENT"].Visible = false;
                    control.dB2XSRControl1.c1FlexGrid1.Cols[CNLS.loadString("XSR_VALID")].Visible = false;
                    control.dB2XSRControl1.c1FlexGrid1.Cols["Namespaces"].Visible = false;
                    control.dB2XSRControl1.c1FlexGrid1.Cols[8].Visible = false;
                    if (control.dB2XSRControl1.c1FlexGrid1.Rows.Count > 1)
                    {
                        control.dB2XSRControl1.c1FlexGrid1.Row = 2;
                    }
                }
                catch
                {
                }
            }
            // These settings and the connection apply to both branches, including when their try
            // blocks failed.
            control.dB2XSRControl1.c1FlexGrid1.ExtendLastCol = true;
            control.dB2XSRControl1.c1FlexGrid1.BackColor = System.Drawing.SystemColors.Window;
            control.dB2XSRControl1.vsConn = vsConn;
        }
        /// <summary>
        /// Fills every visible label, tab and button text from localized resources and runs at the
        /// start of each Init.
        /// </summary>
        private void nlsize()
        {
            control.label1.Text = CNLS.loadString("SOURCE");
            control.tabPage1.Text = CNLS.loadString("TEXT_VIEW");
            control.tabPage2.Text = CNLS.loadString("GRID_VIEW");
            control.tabPage3.Text = CNLS.loadString("SAMPLE_FILE");
            control.dB2XSRControl1.btnOpenFile.Text = CNLS.loadString("OPEN_XML_FILE");
            control.dB2XSRControl1.btnOK.Text = CNLS.loadString("OK_BUTTON");
            control.dB2XSRControl1.btnCancel.Text = CNLS.loadString("CANCEL_BUTTON");
            control.dB2XSRControl1.btnhelp.Text = CNLS.loadString("HELP_BUTTON");
            control.tabPage1.Text = CNLS.loadString("TEXT_VIEW");
            control.tabPage2.Text = CNLS.loadString("GRID_VIEW");
            control.tabPage3.Text = CNLS.loadString("SAMPLE_FILE");
        }
        private string m_col = "";
        private string m_table = "";
        private string m_schema = "";
        /// <summary>
        /// No service provider is passed to the base, and the control receives this pane as a back
        /// reference.
        /// </summary>
        public ComplexToolWindow()
            : base(null)
        {
            Caption = CNLS.loadString("DB2_XMLDES");
            base.BitmapResourceID = 301;
            base.BitmapIndex = 0;
            this.control = new CompositeControl(this);
        }

        public int RowNumber
        {
            get
            {
                return m_row;
            }
            set
            {
                m_row = value;
            }
        }

        /// <summary>
        /// Same editor text as SourceDocument; both read and write the core editor without any
        /// conversion.
        /// </summary>
        public string SourceDocumentString
        {
            get
            {
                return this.control.coreEditorControl.GetText();
            }
            set
            {
                this.control.coreEditorControl.SetText(value);
            }
        }

        public string XMLColumn
        {
            get { return m_col; }
            set { m_col = value; }
        }
        public string Table
        {
            get { return m_table; }
            set { m_table = value; }
        }
        public string Schema
        {
            get { return m_schema; }
            set { m_schema = value; }
        }


        public CompositeControl CompositeControl
        {
            get { return this.control; }
        }

        /// <summary>
        /// Returning the composite control makes it the WinForms content that the shell hosts in
        /// the frame.
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window
        {
            get { return this.control; }
        }
        /// <summary>
        /// Inheriting the text editor's key bindings lets editor shortcuts reach the embedded
        /// editor when it is focused in this window.
        /// </summary>
        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
            IVsWindowFrame frame = (IVsWindowFrame)Frame;
            frame.SetGuidProperty((int)__VSFPROPID.VSFPROPID_InheritKeyBindings, ref GuidList.guidCmdUI_TextEditor);
        }
        /// <summary>
        /// When a text view has focus, the message is copied into an OLE MSG and offered to that
        /// view's accelerator table. A zero result (S_OK) means the view handled the key, so true
        /// stops further processing. Any other result returns false without calling the base, so
        /// the base pane only handles messages when no view is focused.
        /// </summary>
        protected override bool PreProcessMessage(ref System.Windows.Forms.Message m)
        {
            if (activeTextView != null)
            {
                MSG[] message = new MSG[1];
                message[0].hwnd = m.HWnd;
                message[0].message = (uint)m.Msg;
                message[0].wParam = m.WParam;
                message[0].lParam = m.LParam;
                IVsWindowPane vsWindowPane = (IVsWindowPane)activeTextView;
                if ((vsWindowPane.TranslateAccelerator(message) == 0))
                {
                    return true;
                }
                else
                    return false;
            }

            return base.PreProcessMessage(ref m);
        }
        /// <summary>
        /// Uses an "as" cast, so the result is null when GetService returns nothing of this
        /// interface.
        /// </summary>
        public IServiceProvider ServiceProvider
        {
            get { return this.GetService(typeof(IServiceProvider)) as IServiceProvider; }
        }
        #region IOleCommandTarget Members
        /// <summary>
        /// Starts from OLECMDERR_E_NOTSUPPORTED, so with no focused view the shell treats the
        /// command as not handled here and looks for another target.
        /// </summary>
        int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            int status = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            if (activeTextView != null)
            {
                IOleCommandTarget t = (IOleCommandTarget)activeTextView;
                status = t.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
            }
            return status;
        }

        /// <summary>
        /// Reports status through the focused view with the same not-supported default as Exec, so
        /// command enablement matches what Exec would do.
        /// </summary>
        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            int status = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            if (activeTextView != null)
            {
                IOleCommandTarget t = (IOleCommandTarget)activeTextView;
                status = t.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
            }
            return status;
        }
        #endregion
        #region IVsTextViewEvents Members

        /// <summary>
        /// Caret, scroll and buffer events are required by the interface but need no handling here.
        /// </summary>
        void IVsTextViewEvents.OnChangeCaretLine(IVsTextView pView, int iNewLine, int iOldLine)
        {
        }

        void IVsTextViewEvents.OnChangeScrollInfo(IVsTextView pView, int iBar, int iMinUnit, int iMaxUnits, int iVisibleUnits, int iFirstVisibleUnit)
        {
        }

        /// <summary>
        /// Clearing the view on focus loss keeps commands and keys from reaching an editor the user
        /// has left.
        /// </summary>
        void IVsTextViewEvents.OnKillFocus(IVsTextView pView)
        {
            activeTextView = null;
        }

        void IVsTextViewEvents.OnSetBuffer(IVsTextView pView, IVsTextLines pBuffer)
        {
        }

        /// <summary>
        /// The focused view becomes the target for accelerators and for both Exec and QueryStatus.
        /// </summary>
        void IVsTextViewEvents.OnSetFocus(IVsTextView pView)
        {
            activeTextView = pView;
        }
        #endregion
    }
}
