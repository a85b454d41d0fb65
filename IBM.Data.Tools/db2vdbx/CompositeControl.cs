/*
 * Edits one XML document in three tabs above a schema list, and closes the window only once the
 * document passes a check. The editor text is the master copy. Entering the grid tab parses it
 * into ds, and leaving the grid writes ds back with GetXml. OK repeats that write-back before
 * reading the text. The schemas ticked in the list feed both the generated sample and the check on
 * OK. Parse, sample and validation errors go into the list control's status label instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.Xml.XMLGen;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using RenbeVio.XML;

namespace IBM.Data.Tools.db2vdbx
{
    /// <summary>
    /// The contents of the XML column editor tool window: the column's XML document as text (a
    /// code editor) and as a grid, a sample document of the chosen registered schema, and the
    /// schema list with the OK, Cancel, Help and Open File buttons. OK checks the document (against
    /// the schemas ticked Referenced, else only that it is well formed) and closes the window.
    /// </summary>
    public class CompositeControl : UserControl
    {
        /// <summary>
        /// These tab indexes hold only because InitializeComponent adds tabPage1, tabPage2 and
        /// tabPage3 in this order.
        /// </summary>
        private const int TextView = 0;
        private const int GridView = 1;
        private const int SampleView = 2;

        private readonly ComplexToolWindow m_window;
        /// <summary>
        /// Zero until Advise succeeds. A nonzero value stops a recreated handle from subscribing
        /// the window a second time.
        /// </summary>
        private uint m_textViewEventsCookie = 0;
        /// <summary>
        /// Records the tab being left. SelectedIndexChanged fires after SelectedIndex already holds
        /// the new tab, so only this field still knows that the grid was showing.
        /// </summary>
        private int m_shownTab = TextView;

        public Label label1;
        public TextBox textBox1;
        public TabControl tabControl1;
        public TabPage tabPage1;
        public TabPage tabPage2;
        public TabPage tabPage3;
        public CodeView coreEditorControl;
        public DataGridView dataGrid1;
        public RichTextBox rtSample;
        public DB2XSRControl dB2XSRControl1;
        /// <summary>
        /// Backs the grid. It is null after the editor text failed to parse, which also stops
        /// anything being written back into the editor.
        /// </summary>
        public DataSet ds;

        public CompositeControl(ComplexToolWindow window)
        {
            m_window = window;
            InitializeComponent();
        }

        /// <summary>
        /// The code editor's text view reports its focus to the tool window, which then routes the
        /// editor's commands and keys to it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Nothing is subscribed when the text view is not a connection point container, or
            // when the window already holds a cookie.
            IConnectionPointContainer container = coreEditorControl.TextView as IConnectionPointContainer;
            if (container == null || m_textViewEventsCookie != 0)
                return;
            Guid events = typeof(IVsTextViewEvents).GUID;
            IConnectionPoint point;
            // FindConnectionPoint can return no point; then nothing is advised and the cookie
            // stays zero.
            container.FindConnectionPoint(ref events, out point);
            if (point != null)
                point.Advise(m_window, out m_textViewEventsCookie);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edits made in the grid go back into the text when the grid is left.
            if (m_shownTab == GridView && ds != null)
                coreEditorControl.SetText(ds.GetXml());
            // This is updated only after the write-back above, which depends on the previous
            // value. Choosing the text tab needs no work, because the editor already holds the
            // text.
            m_shownTab = tabControl1.SelectedIndex;
            if (m_shownTab == GridView)
                showTheGrid();
            else if (m_shownTab == SampleView)
                showTheSample();
        }

        private void showTheGrid()
        {
            // A fresh DataSet each time keeps tables inferred from an earlier parse out of the
            // current one.
            ds = new DataSet();
            try
            {
                ds.ReadXml(new StringReader(coreEditorControl.GetText()));
                // ReadXml infers tables from the document, but only the first is shown. The other
                // tables stay in ds and still go back through GetXml. A document that yields no
                // table shows an empty grid.
                dataGrid1.DataSource = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
            }
            catch (Exception ex)
            {
                // With ds null, leaving the grid keeps the editor text as it is instead of
                // replacing it with an empty document.
                ds = null;
                dataGrid1.DataSource = new DataTable();
                dB2XSRControl1.lbl.Text = ex.Message;
            }
        }

        /// <summary>
        /// The schema documents of the schemas ticked Referenced in the list (their COMPONENT, the
        /// documents' bytes), in the list's order; none when none is ticked.
        /// </summary>
        private List<byte[]> chosenSchemaDocuments()
        {
            List<byte[]> documents = new List<byte[]>();
            C1.Win.C1FlexGrid.C1FlexGrid grid = dB2XSRControl1.c1FlexGrid1;
            // With one column or fewer the list holds no schema data yet, so nothing can be
            // ticked.
            if (grid.Cols.Count <= 1)
                return documents;
            try
            {
                // The Referenced column is found by the name CNLS.loadString returns for XSR_REF.
                int referenced = grid.Cols.IndexOf(grid.Cols[CNLS.loadString("XSR_REF")]);
                for (int row = grid.Rows.Fixed; row < grid.Rows.Count; row++)
                {
                    // true.Equals matches only a boxed true, so empty or non-bool cells read as
                    // unticked without a cast.
                    if (true.Equals(grid[row, referenced]))
                    {
                        byte[] component = grid[row, grid.Cols.IndexOf(grid.Cols["COMPONENT"])] as byte[];
                        if (component != null && component.Length > 0)
                            documents.Add(component);
                    }
                }
                return documents;
            }
            catch (Exception)
            {
                // Any lookup failure, such as a missing column, gives an empty list, which callers
                // treat as no schema ticked.
                return new List<byte[]>();
            }
        }

        private void showTheSample()
        {
            List<byte[]> schemas = chosenSchemaDocuments();
            // Only the first ticked schema drives the sample. With none ticked, the sample pane is
            // cleared.
            byte[] xsd = schemas.Count == 0 ? null : schemas[0];
            if (xsd == null)
            {
                rtSample.Text = "";
                return;
            }
            try
            {
                XmlSchema schema = readSchema(xsd);
                XmlQualifiedName root = null;
                // The first global element declared in the schema becomes the sample's root. A
                // schema with none passes a null root to the generator.
                foreach (XmlSchemaObject item in schema.Items)
                {
                    XmlSchemaElement element = item as XmlSchemaElement;
                    if (element != null)
                    {
                        root = new XmlQualifiedName(element.Name, schema.TargetNamespace);
                        break;
                    }
                }
                StringWriter text = new StringWriter();
                XmlTextWriter writer = new XmlTextWriter(text);
                writer.Formatting = Formatting.Indented;
                XmlSampleGenerator generator = new XmlSampleGenerator(schema, root);
                // Both limits are set to 1 so repeating parts of the sample stay short.
                generator.MaxThreshold = 1;
                generator.ListLength = 1;
                generator.WriteXml(writer);
                // Closing flushes the writer into the StringWriter before its text is read.
                writer.Close();
                rtSample.Text = text.ToString();
            }
            catch (Exception ex)
            {
                rtSample.Text = "";
                dB2XSRControl1.lbl.Text = ex.Message;
            }
        }

        private static XmlSchema readSchema(byte[] xsd)
        {
            XmlTextReader reader = new XmlTextReader(new MemoryStream(xsd));
            // A null resolver keeps includes and imports from being fetched. Because no handler is
            // passed to Read, an invalid schema throws.
            reader.XmlResolver = null;
            return XmlSchema.Read(reader, null);
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "XML (*.xml)|*.xml|*.*|*.*";
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            coreEditorControl.SetText(File.ReadAllText(dialog.FileName));
            tabControl1.SelectedIndex = TextView;
        }

        /// <summary>
        /// Checks the document (against the schemas ticked Referenced together, else only that it is
        /// well formed); a good document closes the window, a bad one is reported in the status line.
        /// </summary>
        public void button2_Click(object sender, EventArgs e)
        {
            if (m_shownTab == GridView && ds != null)
                coreEditorControl.SetText(ds.GetXml());
            string xml = coreEditorControl.GetText();
            List<byte[]> schemas = chosenSchemaDocuments();
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.XmlResolver = null;
                foreach (byte[] xsd in schemas)
                {
                    // All ticked schemas go into one set, so the document may use declarations
                    // from any of them.
                    settings.Schemas.Add(readSchema(xsd));
                    // ValidationType is set only inside the loop. With no schema ticked, the
                    // reader checks well-formedness alone.
                    settings.ValidationType = ValidationType.Schema;
                }
                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    // Reading to the end is what runs the check. With no validation handler
                    // attached, the first error throws.
                    while (reader.Read())
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // The window stays open and shows the reason.
                dB2XSRControl1.lbl.Text = ex.Message;
                return;
            }
            dB2XSRControl1.lbl.Text = "";
            IBMDesFMPkg.CloseXMLWindow();
        }

        public void btnCancel_Click(object sender, EventArgs e)
        {
            IBMDesFMPkg.CloseXMLWindow();
        }

        public void btnhelp_Click(object sender, EventArgs e)
        {
            IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.HelpDisplayHelpFromKeyword("vs.ibmdb.dsgnr.xmlschemareg");
        }

        /// <summary>
        /// The tab pages are added in the order that gives TextView, GridView and SampleView their
        /// indexes. The Open File button of the schema list control is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.coreEditorControl = new CodeView();
            this.dataGrid1 = new DataGridView();
            this.rtSample = new RichTextBox();
            this.dB2XSRControl1 = new DB2XSRControl();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.SuspendLayout();
            this.label1.Location = new Point(3, 6);
            this.label1.Size = new Size(80, 20);
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox1.Location = new Point(86, 3);
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(494, 20);
            this.textBox1.TabIndex = 0;
            this.coreEditorControl.Dock = DockStyle.Fill;
            this.dataGrid1.Dock = DockStyle.Fill;
            this.rtSample.Dock = DockStyle.Fill;
            this.rtSample.ReadOnly = true;
            this.tabPage1.Controls.Add(this.coreEditorControl);
            this.tabPage2.Controls.Add(this.dataGrid1);
            this.tabPage3.Controls.Add(this.rtSample);
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new Point(3, 30);
            this.tabControl1.Size = new Size(577, 360);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            this.dB2XSRControl1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dB2XSRControl1.Location = new Point(3, 394);
            this.dB2XSRControl1.Size = new Size(577, 178);
            this.dB2XSRControl1.TabIndex = 2;
            this.dB2XSRControl1.btnOpenFile.Click += new EventHandler(this.btnOpenFile_Click);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.dB2XSRControl1);
            this.Name = "CompositeControl";
            this.Size = new Size(583, 575);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
