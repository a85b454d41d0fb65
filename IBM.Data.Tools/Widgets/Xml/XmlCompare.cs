/*
 * Lets the user pick a second XML document, either one of the repository rows passed in through
 * XsrTable or a file on disk, and compares it with the original document read from
 * XdiffOrigFileName. The caller sets the properties before showing the form. Setting
 * OriginalXsrObjectName or XsrTable refills the list and leaves out the row whose qualified name
 * matches the original. Compare loads both documents, has XmlDiffReport walk them element by
 * element into an HTML page, writes that page next to the original file and closes with OK.
 * XmlDiffReport marks each element line as same, changed, removed or added and puts the totals
 * above the tree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Net;
using System.Windows.Forms;
using System.Xml;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Widgets.Xml
{
    /// <summary>
    /// Compares an XML schema of the XML schema repository (saved by the caller in
    /// XdiffOrigFileName) with another: one of the repository's (XsrTable: XSRObjectId,
    /// xsrobjectname, xsrobjectschema and the primary document in COMPONENT) or a file. Compare
    /// writes the differences as an HTML page and leaves its path in XdiffFileName (the caller
    /// shows it in the web browser); Cancel leaves XdiffFileName empty.
    /// </summary>
    public class XmlCompare : Form
    {
        /// <summary>The connection of the repository.</summary>
        public VSConnection vsConn;

        /// <summary>
        /// Qualified name of the original (schema and name joined by a dot), never null. It heads
        /// the form, is left out of the list and names the first side of the report; when it is
        /// empty the original's file path names that side instead.
        /// </summary>
        private string m_originalXsrObjectName = "";
        private string m_originalName = "";
        private string m_originalSchemaName = "";
        /// <summary>
        /// Rows of the repository. Null leaves the list empty, which disables the repository
        /// choice.
        /// </summary>
        private DataTable m_xsrTable;
        /// <summary>
        /// Path of the original document. Compare loads it and writes the report beside it, so it
        /// has to be set before Compare is clicked.
        /// </summary>
        private string m_xdiffOrigFileName = "";
        private string m_xdiffFileName = "";

        private TableLayoutPanel layout;
        private Label originalLabel;
        private RadioButton repositoryRadio;
        private ComboBox repositoryCombo;
        private RadioButton fileRadio;
        private TextBox fileText;
        private Button browseButton;
        private Label statusLabel;
        private FlowLayoutPanel buttons;
        private Button compareButton;
        private Button cancelButton;

        public XmlCompare()
            : this("")
        {
        }

        /// <summary>
        /// fileToCompare, when not empty, is the file offered as the other side.
        /// </summary>
        public XmlCompare(string fileToCompare)
        {
            // The controls are created first because updateControls and the property setters read
            // them.
            InitializeComponent();
            if (fileToCompare != null && fileToCompare.Length > 0)
            {
                fileText.Text = fileToCompare;
                // Checking the file button unchecks the repository one, and both raise
                // CheckedChanged, which runs updateControls.
                fileRadio.Checked = true;
            }
            updateControls();
        }

        #region Properties

        /// <summary>SCHEMA.NAME of the repository's schema compared.</summary>
        public string OriginalXsrObjectName
        {
            get { return m_originalXsrObjectName; }
            set
            {
                m_originalXsrObjectName = value == null ? "" : value;
                originalLabel.Text = CNLS.loadString("XMLCOMPARE_ORIGINAL", new string[] { m_originalXsrObjectName });
                // The list is refilled here as well as in XsrTable, so the original is left out
                // whichever of the two the caller sets last.
                fillRepositoryCombo();
            }
        }

        public string OriginalName
        {
            get { return m_originalName; }
            set { m_originalName = value == null ? "" : value; }
        }

        public string OriginalSchemaName
        {
            get { return m_originalSchemaName; }
            set { m_originalSchemaName = value == null ? "" : value; }
        }

        /// <summary>The repository's schemas the original can be compared with.</summary>
        public DataTable XsrTable
        {
            get { return m_xsrTable; }
            set
            {
                m_xsrTable = value;
                fillRepositoryCombo();
            }
        }

        /// <summary>The file holding the original document.</summary>
        public string XdiffOrigFileName
        {
            get { return m_xdiffOrigFileName; }
            set { m_xdiffOrigFileName = value; }
        }

        /// <summary>The HTML page of the differences (empty until Compare).</summary>
        public string XdiffFileName
        {
            get { return m_xdiffFileName; }
            set { m_xdiffFileName = value; }
        }

        #endregion

        /// <summary>
        /// One entry of the repository list: the combo shows Name through ToString, and Compare
        /// parses Document.
        /// </summary>
        private class XsrItem
        {
            public string Name;
            public byte[] Document;
            public override string ToString() { return Name; }
        }

        private void fillRepositoryCombo()
        {
            repositoryCombo.Items.Clear();
            if (m_xsrTable == null)
            {
                updateControls();
                return;
            }
            // Columns are looked up ignoring case. A table without a name or COMPONENT column
            // gives an empty list, while a missing schema column only leaves the names
            // unqualified.
            DataColumn nameCol = findColumn("XSROBJECTNAME");
            DataColumn schemaCol = findColumn("XSROBJECTSCHEMA");
            DataColumn docCol = findColumn("COMPONENT");
            if (nameCol != null && docCol != null)
            {
                foreach (DataRow row in m_xsrTable.Rows)
                {
                    string name = Convert.ToString(row[nameCol]).Trim();
                    string schema = schemaCol == null ? "" : Convert.ToString(row[schemaCol]).Trim();
                    // For schema "S1 " and name "ORDER" the trimmed parts give "S1.ORDER". This is
                    // compared with the original's name ignoring case, so the original is not
                    // offered against itself.
                    string full = schema.Length > 0 ? schema + "." + name : name;
                    if (full.Equals(m_originalXsrObjectName, StringComparison.OrdinalIgnoreCase))
                        continue;
                    XsrItem item = new XsrItem();
                    item.Name = full;
                    // COMPONENT may arrive as bytes or as a string, which is turned into UTF-8
                    // bytes. Any other value, such as a database null, leaves Document null and
                    // the row is not listed.
                    item.Document = row[docCol] as byte[];
                    if (item.Document == null && row[docCol] is string)
                        item.Document = Encoding.UTF8.GetBytes((string)row[docCol]);
                    if (item.Document != null)
                        repositoryCombo.Items.Add(item);
                }
            }
            // Selecting the first entry raises SelectedIndexChanged; the updateControls call after
            // it covers a list that stays empty.
            if (repositoryCombo.Items.Count > 0)
                repositoryCombo.SelectedIndex = 0;
            updateControls();
        }

        /// <summary>
        /// Returns the first column whose name matches ignoring case, or null when none does.
        /// </summary>
        private DataColumn findColumn(string name)
        {
            foreach (DataColumn col in m_xsrTable.Columns)
            {
                if (col.ColumnName.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return col;
            }
            return null;
        }

        /// <summary>
        /// Enables only the chosen side's inputs, and enables Compare only for a selected entry or
        /// a non-blank path.
        /// </summary>
        private void updateControls()
        {
            repositoryRadio.Enabled = repositoryCombo.Items.Count > 0;
            // With an empty list the repository choice cannot stay checked, so the file choice is
            // taken. This fires CheckedChanged, which calls this method again with the new state.
            if (!repositoryRadio.Enabled && repositoryRadio.Checked)
                fileRadio.Checked = true;
            repositoryCombo.Enabled = repositoryRadio.Checked;
            fileText.Enabled = fileRadio.Checked;
            browseButton.Enabled = fileRadio.Checked;
            compareButton.Enabled = repositoryRadio.Checked ? repositoryCombo.SelectedItem != null
                                                            : fileText.Text.Trim().Length > 0;
        }

        /// <summary>
        /// A document of the repository: its bytes as text (UTF-8, a byte order mark or the
        /// question marks it becomes in ASCII dropped).
        /// </summary>
        internal static XmlDocument LoadDocument(byte[] bytes)
        {
            string text = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
            if (text.StartsWith("???"))
                text = text.Substring(3);
            return LoadDocument(text);
        }

        internal static XmlDocument LoadDocument(string text)
        {
            // The resolver is cleared so external references such as DTDs are not fetched, and
            // insignificant whitespace is dropped while loading.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.PreserveWhitespace = false;
            doc.LoadXml(text);
            return doc;
        }

        private void compareButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The original is always read from its file, even when it belongs to the
                // repository.
                XmlDocument original = new XmlDocument();
                original.XmlResolver = null;
                original.Load(m_xdiffOrigFileName);

                XmlDocument other;
                string otherName;
                if (repositoryRadio.Checked)
                {
                    // The cast holds because Compare is enabled on this side only when an entry is
                    // selected.
                    XsrItem item = (XsrItem)repositoryCombo.SelectedItem;
                    other = LoadDocument(item.Document);
                    otherName = item.Name;
                }
                else
                {
                    other = new XmlDocument();
                    other.XmlResolver = null;
                    // A missing or malformed file throws here, and its message lands in the status
                    // label.
                    other.Load(fileText.Text.Trim());
                    otherName = fileText.Text.Trim();
                }

                string originalName = m_originalXsrObjectName.Length > 0 ? m_originalXsrObjectName : m_xdiffOrigFileName;
                string page = XmlDiffReport.ToHtml(original, originalName, other, otherName);
                // For an original of C:\tmp\orig.xsd the report becomes C:\tmp\orig_compare.htm,
                // replacing the report of an earlier comparison of the same original.
                string dir = Path.GetDirectoryName(Path.GetFullPath(m_xdiffOrigFileName));
                string baseName = Path.GetFileNameWithoutExtension(m_xdiffOrigFileName);
                string path = Path.Combine(dir, baseName + "_compare.htm");
                File.WriteAllText(path, page, Encoding.UTF8);
                m_xdiffFileName = path;
                // Setting DialogResult before Close lets the caller tell Compare from Cancel and
                // then read XdiffFileName.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // A failure in loading, comparing or writing keeps the form open with the message,
                // and leaves XdiffFileName unchanged.
                statusLabel.Text = ex.Message;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Cleared so a caller that reads XdiffFileName after Cancel finds nothing to show.
            m_xdiffFileName = "";
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = CNLS.loadString("XMLCOMPARE_FILTER");
                dlg.CheckFileExists = true;
                // The chosen path goes to the text box, whose TextChanged handler re-enables
                // Compare.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    fileText.Text = dlg.FileName;
            }
        }

        private void InitializeComponent()
        {
            this.layout = new TableLayoutPanel();
            this.originalLabel = new Label();
            this.repositoryRadio = new RadioButton();
            this.repositoryCombo = new ComboBox();
            this.fileRadio = new RadioButton();
            this.fileText = new TextBox();
            this.browseButton = new Button();
            this.statusLabel = new Label();
            this.buttons = new FlowLayoutPanel();
            this.compareButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            this.originalLabel.AutoSize = true;
            this.originalLabel.Name = "originalLabel";
            this.repositoryRadio.Text = CNLS.loadString("XMLCOMPARE_WITH_XSR");
            this.repositoryRadio.AutoSize = true;
            this.repositoryRadio.Checked = true;
            this.repositoryRadio.Name = "repositoryRadio";
            this.repositoryRadio.CheckedChanged += delegate(object s, EventArgs a) { updateControls(); };
            this.repositoryCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.repositoryCombo.Dock = DockStyle.Fill;
            this.repositoryCombo.Name = "repositoryCombo";
            this.repositoryCombo.SelectedIndexChanged += delegate(object s, EventArgs a) { updateControls(); };
            this.fileRadio.Text = CNLS.loadString("XMLCOMPARE_WITH_FILE");
            this.fileRadio.AutoSize = true;
            this.fileRadio.Name = "fileRadio";
            this.fileRadio.CheckedChanged += delegate(object s, EventArgs a) { updateControls(); };
            this.fileText.Dock = DockStyle.Fill;
            this.fileText.Name = "fileText";
            this.fileText.TextChanged += delegate(object s, EventArgs a) { updateControls(); };
            this.browseButton.Text = "...";
            this.browseButton.AutoSize = true;
            this.browseButton.Name = "browseButton";
            this.browseButton.Click += new EventHandler(this.browseButton_Click);
            this.statusLabel.AutoSize = true;
            this.statusLabel.ForeColor = Color.DarkRed;
            this.statusLabel.Name = "statusLabel";

            this.layout.Dock = DockStyle.Fill;
            this.layout.Padding = new Padding(8);
            this.layout.ColumnCount = 2;
            this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.layout.RowCount = 7;
            for (int i = 0; i < 6; i++)
                this.layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.layout.Controls.Add(this.originalLabel, 0, 0);
            this.layout.SetColumnSpan(this.originalLabel, 2);
            this.layout.Controls.Add(this.repositoryRadio, 0, 1);
            this.layout.SetColumnSpan(this.repositoryRadio, 2);
            this.layout.Controls.Add(this.repositoryCombo, 0, 2);
            this.layout.SetColumnSpan(this.repositoryCombo, 2);
            this.layout.Controls.Add(this.fileRadio, 0, 3);
            this.layout.SetColumnSpan(this.fileRadio, 2);
            this.layout.Controls.Add(this.fileText, 0, 4);
            this.layout.Controls.Add(this.browseButton, 1, 4);
            this.layout.Controls.Add(this.statusLabel, 0, 5);
            this.layout.SetColumnSpan(this.statusLabel, 2);

            this.compareButton.Text = CNLS.loadString("XMLCOMPARE_COMPARE");
            this.compareButton.AutoSize = true;
            this.compareButton.Name = "compareButton";
            this.compareButton.Click += new EventHandler(this.compareButton_Click);
            this.cancelButton.Text = CNLS.loadString("CancelButton");
            this.cancelButton.AutoSize = true;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.buttons.Dock = DockStyle.Bottom;
            this.buttons.AutoSize = true;
            this.buttons.FlowDirection = FlowDirection.RightToLeft;
            this.buttons.Padding = new Padding(4);
            this.buttons.Controls.Add(this.cancelButton);
            this.buttons.Controls.Add(this.compareButton);

            this.Controls.Add(this.layout);
            this.Controls.Add(this.buttons);
            this.AcceptButton = this.compareButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(460, 250);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "XmlCompare";
            this.Text = CNLS.loadString("XMLCOMPARE_TITLE");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// The differences of two XML documents as an HTML page: the first document's tree, its
    /// elements matched with the second's (child elements in order, by name and name attribute),
    /// each line marked same, changed (attributes or text differ; the other values shown),
    /// removed (only in the first) or added (only in the second).
    /// </summary>
    internal static class XmlDiffReport
    {
        /// <summary>
        /// The counts arrays use the enum value as their index, and the member name becomes the CSS
        /// class of the line, so the styles in ToHtml must use the same names.
        /// </summary>
        private enum Mark { Same, Changed, Removed, Added }

        /// <summary>
        /// The body is built first so that the counts it fills can go into the summary above it.
        /// Both names are HTML-encoded in the title, heading and legend.
        /// </summary>
        internal static string ToHtml(XmlDocument first, string firstName, XmlDocument second, string secondName)
        {
            StringBuilder body = new StringBuilder();
            int[] counts = new int[4];
            compareElements(first.DocumentElement, second.DocumentElement, 0, body, counts);

            StringBuilder page = new StringBuilder();
            page.Append("<html><head><meta charset=\"utf-8\"/><title>");
            page.Append(enc(firstName)).Append(" - ").Append(enc(secondName));
            page.Append("</title><style>body{font-family:sans-serif;font-size:10pt}");
            page.Append("pre{font-family:monospace;margin:0}.Same{color:#000}.Changed{color:#00c;background:#eef}");
            page.Append(".Removed{color:#c00;background:#fee;text-decoration:line-through}.Added{color:#080;background:#efe}");
            page.Append(".old{color:#888}</style></head><body>");
            page.Append("<h3>").Append(enc(firstName)).Append(" &#8596; ").Append(enc(secondName)).Append("</h3>");
            page.Append("<p>").Append(counts[(int)Mark.Changed]).Append(" changed, ")
                .Append(counts[(int)Mark.Removed]).Append(" removed, ")
                .Append(counts[(int)Mark.Added]).Append(" added, ")
                .Append(counts[(int)Mark.Same]).Append(" the same.</p>");
            page.Append("<p><span class=\"Changed\">changed</span> <span class=\"Removed\">only in ")
                .Append(enc(firstName)).Append("</span> <span class=\"Added\">only in ")
                .Append(enc(secondName)).Append("</span></p><pre>");
            page.Append(body.ToString());
            page.Append("</pre></body></html>");
            return page.ToString();
        }

        /// <summary>Counts of a comparison, for tests: same, changed, removed, added.</summary>
        internal static int[] Count(XmlDocument first, XmlDocument second)
        {
            int[] counts = new int[4];
            // Runs the same walk as ToHtml into a throwaway buffer, so these counts match the
            // page's summary.
            compareElements(first.DocumentElement, second.DocumentElement, 0, new StringBuilder(), counts);
            return counts;
        }

        private static string enc(string s)
        {
            return WebUtility.HtmlEncode(s == null ? "" : s);
        }

        /// <summary>
        /// Elements match when namespace, local name and the name attribute agree. GetAttribute
        /// gives an empty string for a missing attribute, so two unnamed elements of one kind
        /// match, while name="a" and name="b" do not.
        /// </summary>
        private static string key(XmlElement e)
        {
            string name = e.GetAttribute("name");
            return e.NamespaceURI + "|" + e.LocalName + "|" + name;
        }

        /// <summary>
        /// Joins the trimmed direct text and CDATA children. Indentation and other surrounding
        /// whitespace are ignored, and text of descendants is left to their own lines.
        /// </summary>
        private static string ownText(XmlElement e)
        {
            StringBuilder sb = new StringBuilder();
            foreach (XmlNode n in e.ChildNodes)
            {
                if (n.NodeType == XmlNodeType.Text || n.NodeType == XmlNodeType.CDATA)
                    sb.Append(n.Value.Trim());
            }
            return sb.ToString();
        }

        private static List<XmlElement> childElements(XmlElement e)
        {
            List<XmlElement> list = new List<XmlElement>();
            foreach (XmlNode n in e.ChildNodes)
            {
                XmlElement c = n as XmlElement;
                if (c != null)
                    list.Add(c);
            }
            return list;
        }

        /// <summary>
        /// Renders e's start tag as escaped text. When other is given, each attribute carries a
        /// note if other lacks it or holds another value, and other's extra attributes follow.
        /// </summary>
        private static string startTag(XmlElement e, XmlElement other)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("&lt;").Append(enc(e.Name));
            foreach (XmlAttribute a in e.Attributes)
            {
                sb.Append(' ').Append(enc(a.Name)).Append("=\"").Append(enc(a.Value)).Append('"');
                if (other != null)
                {
                    XmlAttribute o = other.Attributes[a.Name];
                    if (o == null)
                        sb.Append("<span class=\"old\">(not in the other)</span>");
                    else if (o.Value != a.Value)
                        sb.Append("<span class=\"old\">(was \"").Append(enc(o.Value)).Append("\")</span>");
                }
            }
            if (other != null)
            {
                foreach (XmlAttribute o in other.Attributes)
                {
                    if (e.Attributes[o.Name] == null)
                        sb.Append(" <span class=\"old\">(other: ").Append(enc(o.Name)).Append("=\"").Append(enc(o.Value)).Append("\")</span>");
                }
            }
            sb.Append("&gt;");
            return sb.ToString();
        }

        /// <summary>
        /// True when both elements have the same attributes by name and value, in any order, and
        /// the same own text; child elements are not looked at.
        /// </summary>
        private static bool sameOwn(XmlElement a, XmlElement b)
        {
            // Equal counts plus every attribute of a being found in b means the two sets are equal
            // by name.
            if (a.Attributes.Count != b.Attributes.Count)
                return false;
            foreach (XmlAttribute x in a.Attributes)
            {
                XmlAttribute y = b.Attributes[x.Name];
                if (y == null || y.Value != x.Value)
                    return false;
            }
            return ownText(a) == ownText(b);
        }

        /// <summary>
        /// Each call counts one element, so the summary counts elements, and a removed subtree adds
        /// one per element in it.
        /// </summary>
        private static void line(StringBuilder body, int depth, Mark mark, string html, int[] counts)
        {
            counts[(int)mark]++;
            body.Append("<span class=\"").Append(mark.ToString()).Append("\">");
            body.Append(new string(' ', depth * 2)).Append(html).Append("</span>\n");
        }

        private static void compareElements(XmlElement a, XmlElement b, int depth, StringBuilder body, int[] counts)
        {
            // && binds tighter than ||, so the pair is replaced wholesale only when there is no
            // counterpart or when both the key and the qualified name differ. Elements of one name
            // with different name attributes are still compared.
            if (b == null || key(a) != key(b) && a.Name != b.Name)
            {
                whole(a, depth, Mark.Removed, body, counts);
                if (b != null)
                    whole(b, depth, Mark.Added, body, counts);
                return;
            }
            // Notes appear only when the element itself differs; a line marked same carries none
            // even when its children differ.
            bool same = sameOwn(a, b);
            string text = ownText(a);
            string html = startTag(a, same ? null : b);
            if (text.Length > 0)
                html += enc(text);
            if (!same && ownText(b) != text)
                html += "<span class=\"old\">(other text: " + enc(ownText(b)) + ")</span>";
            line(body, depth, same ? Mark.Same : Mark.Changed, html, counts);

            List<XmlElement> ca = childElements(a);
            List<XmlElement> cb = childElements(b);
            // Children matched in order by key (longest common subsequence); what is left between
            // two matches is paired by position when the names agree, else removed and added.
            int[,] lcs = new int[ca.Count + 1, cb.Count + 1];
            // lcs[i, j] is the number of matching keys in the longest common subsequence of ca
            // from i and cb from j. The extra row and column stay zero for the empty tails.
            for (int i = ca.Count - 1; i >= 0; i--)
                for (int j = cb.Count - 1; j >= 0; j--)
                    lcs[i, j] = key(ca[i]) == key(cb[j]) ? lcs[i + 1, j + 1] + 1 : Math.Max(lcs[i + 1, j], lcs[i, j + 1]);
            int x = 0, y = 0;
            while (x < ca.Count || y < cb.Count)
            {
                // With child keys A, B, C against A, C, where B and C have different names: A
                // pairs with A; then B is removed because lcs[2,1]=1 is at least lcs[1,2]=0; then
                // C pairs with C.
                if (x < ca.Count && y < cb.Count && key(ca[x]) == key(cb[y]))
                {
                    compareElements(ca[x++], cb[y++], depth + 1, body, counts);
                }
                else if (x < ca.Count && y < cb.Count && ca[x].Name == cb[y].Name
                         && lcs[x + 1, y + 1] == lcs[x, y])
                {
                    // Elements are paired by position only when this loses no key match. For <a
                    // name="x"/> against <a name="y"/> both lcs values are 0, so the two are
                    // compared and marked changed rather than removed and added.
                    compareElements(ca[x++], cb[y++], depth + 1, body, counts);
                }
                else if (y >= cb.Count || (x < ca.Count && lcs[x + 1, y] >= lcs[x, y + 1]))
                {
                    // Ties favor removing from the first list, so removed lines come before the
                    // added ones beside them.
                    whole(ca[x++], depth + 1, Mark.Removed, body, counts);
                }
                else
                {
                    whole(cb[y++], depth + 1, Mark.Added, body, counts);
                }
            }
        }

        /// <summary>
        /// Writes e and all its descendants with one mark and without notes, counting each line
        /// once.
        /// </summary>
        private static void whole(XmlElement e, int depth, Mark mark, StringBuilder body, int[] counts)
        {
            string text = ownText(e);
            line(body, depth, mark, startTag(e, null) + enc(text), counts);
            foreach (XmlElement c in childElements(e))
                whole(c, depth + 1, mark, body, counts);
        }
    }
}
