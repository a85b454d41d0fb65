/*
 * Finds saved z/OS option sets by reading a whole server table and keeping the rows that carry an
 * OS390OPTIONS document. Callers first call GetTheLastTableAndSchemaNames to choose the table to
 * suggest and to parse the connection XML, then pass its results to the constructor. Look Up
 * connects with the connection document's string, runs SELECT * on the named table and fills
 * m_sets through readSets. Selecting a listed set previews it and enables OK. The public static
 * fields are shared by every instance, so a lookup or OK in one dialog seeds the defaults of the
 * next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.db2vcmui.gui
{
    using Common = IBM.Data.Tools.Utilities.Common;

    /// <summary>
    /// Looks up the z/OS build options saved on the server: a table (by default
    /// SYSTOOLS.ZOSOPTIONS) holds one row per named option set, the set's name in its NAME column
    /// (or its first column) and the OS390OPTIONS document in its OPTIONS column (or the first
    /// other column whose text is XML). The user names the table, lists its sets and picks one;
    /// OK leaves the set's name and document in OptionsName and OptionsXML, and the table in
    /// m_tableSchema and m_tableName, for the z/OS options dialog (OS390Form) to apply.
    /// </summary>
    public class IBMOS390LookUpOptionsForm : Form
    {
        /// <summary>The chosen set's OS390OPTIONS document (after OK).</summary>
        public static string OptionsXML = null;
        /// <summary>The chosen set's name (after OK).</summary>
        public static string OptionsName = null;
        /// <summary>The table last looked in.</summary>
        public static string m_tableSchema = OS390Form.LastSchema;
        /// <summary>
        /// Like m_tableSchema, this is written by each successful lookup and by OK.
        /// GetTheLastTableAndSchemaNames reads it first, but a name saved in the connection
        /// document overrides it.
        /// </summary>
        public static string m_tableName = OS390Form.LastName;

        /// <summary>
        /// Null when no parsed document and no readable connection XML were given; connectionString
        /// then returns null and every lookup stops with the not-open message.
        /// </summary>
        private readonly XmlDocument m_connXmlDoc;
        /// <summary>
        /// Maps each set name from the last lookup to its trimmed OS390OPTIONS text; the list box
        /// shows its keys, and selection and OK look the chosen name up here.
        /// </summary>
        private readonly Dictionary<string, string> m_sets = new Dictionary<string, string>();

        private TableLayoutPanel layout;
        private Label schemaLabel;
        private TextBox schemaText;
        private Label tableLabel;
        private TextBox tableText;
        private Button lookUpButton;
        private ListBox setsList;
        private TextBox previewText;
        private Label statusLabel;
        private FlowLayoutPanel buttons;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// The table last used with the connection: the connection document's
        /// IBM_VS_ZOS_LOOKUP_SCHEMA_NAME and IBM_VS_ZOS_LOOKUP_TABLE_NAME (element or attribute of
        /// DATACONNECTION), else the last table of this session, else SYSTOOLS.ZOSOPTIONS. Also
        /// hands back the parsed connection document (null when there is none) and the server's
        /// platform (DBPLATFORMNAME).
        /// </summary>
        public static void GetTheLastTableAndSchemaNames(string connXML, out string schema, out string name, out XmlDocument connXml, out string dbms)
        {
            // An empty or null static falls back to OS390Form's last names.
            schema = m_tableSchema != null && m_tableSchema.Length > 0 ? m_tableSchema : OS390Form.LastSchema;
            name = m_tableName != null && m_tableName.Length > 0 ? m_tableName : OS390Form.LastName;
            connXml = null;
            dbms = null;
            // With no connection XML, connXml and dbms stay null and only the session defaults
            // come back.
            if (connXML == null || connXML.Trim().Length == 0)
                return;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(connXML);
                // Assigned only after LoadXml succeeds, so malformed XML leaves connXml null.
                connXml = doc;
                XmlElement conn = doc.SelectSingleNode("//DATACONNECTION") as XmlElement;
                if (conn == null)
                    conn = doc.DocumentElement;
                // GetAttribute gives an empty string, not null, when DBPLATFORMNAME is missing.
                dbms = conn.GetAttribute("DBPLATFORMNAME");
                string savedSchema = readSetting(conn, DB2ZOS390LookUpOptionsXML.IBM_VS_ZOS_LOOKUP_SCHEMA_NAME);
                string savedName = readSetting(conn, DB2ZOS390LookUpOptionsXML.IBM_VS_ZOS_LOOKUP_TABLE_NAME);
                // An empty saved value counts as unset and keeps the session default.
                if (savedSchema != null && savedSchema.Length > 0)
                    schema = savedSchema;
                if (savedName != null && savedName.Length > 0)
                    name = savedName;
            }
            catch (XmlException)
            {
            }
        }

        private static string readSetting(XmlElement conn, string key)
        {
            // An attribute wins over a child element of the same name, even when the attribute is
            // empty.
            if (conn.HasAttribute(key))
                return conn.GetAttribute(key);
            XmlNode node = conn.SelectSingleNode(key);
            return node == null ? null : node.InnerText;
        }

        public IBMOS390LookUpOptionsForm(string dbms, XmlDocument connXml, string connXML, string schema, string name)
        {
            // The platform (dbms) is the caller's to check; the parsed document is used when
            // given, else the connection XML is parsed here.
            m_connXmlDoc = connXml;
            // A document the caller has already parsed is used as given.
            if (m_connXmlDoc == null && connXML != null && connXML.Trim().Length > 0)
            {
                try
                {
                    m_connXmlDoc = new XmlDocument();
                    m_connXmlDoc.LoadXml(connXML);
                }
                catch (XmlException)
                {
                    // A malformed document is dropped here; the dialog still opens, and the
                    // problem shows only when Look Up is pressed.
                    m_connXmlDoc = null;
                }
            }
            InitializeComponent();
            schemaText.Text = schema == null ? "" : schema;
            tableText.Text = name == null ? "" : name;
            IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(this);
            // OK stays off until a lookup fills the list and a known set is selected.
            okButton.Enabled = false;
        }

        /// <summary>
        /// The connection string of the connection the document names: its DBCONNSTRING, else the
        /// one the connection named DBCONNNAME has in Server Explorer.
        /// </summary>
        private string connectionString()
        {
            if (m_connXmlDoc == null)
                return null;
            XmlElement conn = m_connXmlDoc.SelectSingleNode("//DATACONNECTION") as XmlElement;
            if (conn == null)
                conn = m_connXmlDoc.DocumentElement;
            string connStr = conn.GetAttribute("DBCONNSTRING");
            if (connStr != null && connStr.Length > 0)
                return connStr;
            string connName = conn.GetAttribute("DBCONNNAME");
            // The name is tried only when DBCONNSTRING is empty; if it can't be resolved, the
            // result is null.
            if (connName != null && connName.Length > 0 &&
                DB2SQLParserAnalyzer.ConnectionStringFromConnectionName(connName, out connStr))
                return connStr;
            return null;
        }

        private static string quoteName(string name)
        {
            name = name.Trim();
            // A name already wrapped in double quotes is passed through with its case kept; the
            // Length check stops a lone quote character from counting as wrapped.
            if (name.StartsWith("\"") && name.EndsWith("\"") && name.Length > 1)
                return name;
            // Any other name is upper-cased and its inner quotes doubled, e.g. a"b becomes "A""B".
            return "\"" + name.ToUpperInvariant().Replace("\"", "\"\"") + "\"";
        }

        private void lookUpButton_Click(object sender, EventArgs e)
        {
            // The previous lookup's results are cleared first, so a failed lookup leaves an empty
            // list and OK disabled.
            m_sets.Clear();
            setsList.Items.Clear();
            previewText.Text = "";
            okButton.Enabled = false;
            string schema = schemaText.Text.Trim();
            string table = tableText.Text.Trim();
            // The schema may be empty; the table name then goes into the query unqualified.
            if (table.Length == 0)
            {
                statusLabel.Text = Common.CNLS.loadString("ZOS_LOOKUP_NO_TABLE");
                return;
            }
            string connStr = connectionString();
            if (connStr == null)
            {
                statusLabel.Text = Common.CNLS.loadString("DB2VCMUI_CONNECTION_NOT_OPEN");
                return;
            }
            Cursor previous = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                DataTable rows = new DataTable();
                using (DB2Connection conn = new DB2Connection(connStr))
                {
                    conn.Open();
                    DB2Command cmd = conn.CreateCommand();
                    // The query reads every column of every row; readSets decides which columns
                    // matter.
                    cmd.CommandText = "SELECT * FROM " +
                        (schema.Length > 0 ? quoteName(schema) + "." : "") + quoteName(table);
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        // Load copies all rows before the using block closes the connection.
                        rows.Load(reader);
                    }
                }
                readSets(rows);
                foreach (string setName in m_sets.Keys)
                    setsList.Items.Add(setName);
                statusLabel.Text = Common.CNLS.loadString("ZOS_LOOKUP_FOUND", new string[] { m_sets.Count.ToString() });
                // The statics change on every successful query, even if the dialog is then
                // cancelled.
                m_tableSchema = schema;
                m_tableName = table;
                // Selecting the first set raises SelectedIndexChanged, which previews that set and
                // enables OK.
                if (setsList.Items.Count > 0)
                    setsList.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // Any failure, from connecting through reading rows, goes to the status label and
                // the dialog stays open.
                statusLabel.Text = ex.Message;
            }
            finally
            {
                this.Cursor = previous;
            }
        }

        /// <summary>
        /// Takes each row's set name and OS390OPTIONS document; rows without a document are
        /// skipped.
        /// </summary>
        private void readSets(DataTable rows)
        {
            // A one-column table can't hold both a name and a document, so it yields no sets.
            if (rows.Columns.Count < 2)
                return;
            // With no NAME column, the first column holds the name. With no OPTIONS column, the
            // row's other columns are tried in order and the first non-null text starting with <
            // is taken.
            DataColumn nameColumn = rows.Columns.Contains("NAME") ? rows.Columns["NAME"] : rows.Columns[0];
            DataColumn optionsColumn = rows.Columns.Contains("OPTIONS") ? rows.Columns["OPTIONS"] : null;
            foreach (DataRow row in rows.Rows)
            {
                string setName = row[nameColumn] == DBNull.Value ? "" : Convert.ToString(row[nameColumn]).Trim();
                string xml = null;
                if (optionsColumn != null)
                {
                    if (row[optionsColumn] != DBNull.Value)
                        xml = Convert.ToString(row[optionsColumn]);
                }
                else
                {
                    foreach (DataColumn col in rows.Columns)
                    {
                        // For example, a row with NAME=A, X=null and Y='<OS390OPTIONS/>' takes Y.
                        if (col == nameColumn || row[col] == DBNull.Value)
                            continue;
                        string text = Convert.ToString(row[col]).Trim();
                        if (text.StartsWith("<"))
                        {
                            xml = text;
                            break;
                        }
                    }
                }
                // Rows with no name, with no document, or whose document root is not OS390OPTIONS
                // are dropped; if a name repeats, the later row's document replaces the earlier
                // one.
                if (setName.Length == 0 || xml == null || !isOptionsDocument(xml))
                    continue;
                m_sets[setName] = xml.Trim();
            }
        }

        private static bool isOptionsDocument(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                // The absolute path matches only when OS390OPTIONS is the root element.
                return doc.SelectSingleNode("/OS390OPTIONS") != null;
            }
            catch (XmlException)
            {
                // Text that is not well-formed XML counts as not an options document instead of
                // failing the lookup.
                return false;
            }
        }

        private void setsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            string setName = setsList.SelectedItem as string;
            string xml;
            // The preview and OK follow the selection; clearing the selection empties the preview
            // and disables OK again.
            if (setName != null && m_sets.TryGetValue(setName, out xml))
            {
                previewText.Text = xml;
                okButton.Enabled = true;
            }
            else
            {
                previewText.Text = "";
                okButton.Enabled = false;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string setName = setsList.SelectedItem as string;
            string xml;
            // Double-clicking the list also reaches this handler; with no known set selected it
            // returns without closing.
            if (setName == null || !m_sets.TryGetValue(setName, out xml))
                return;
            OptionsName = setName;
            OptionsXML = xml;
            // The table is read back from the text boxes at this moment, not taken from the last
            // lookup.
            m_tableSchema = schemaText.Text.Trim();
            m_tableName = tableText.Text.Trim();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The look-up button is the AcceptButton, so Enter runs a lookup rather than OK; the set
        /// list and the preview split the free height 40 to 60.
        /// </summary>
        private void InitializeComponent()
        {
            this.layout = new TableLayoutPanel();
            this.schemaLabel = new Label();
            this.schemaText = new TextBox();
            this.tableLabel = new Label();
            this.tableText = new TextBox();
            this.lookUpButton = new Button();
            this.setsList = new ListBox();
            this.previewText = new TextBox();
            this.statusLabel = new Label();
            this.buttons = new FlowLayoutPanel();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            this.schemaLabel.Text = Common.CNLS.loadString("ZOS_LOOKUP_SCHEMA");
            this.schemaLabel.AutoSize = true;
            this.schemaLabel.Anchor = AnchorStyles.Left;
            this.schemaText.Dock = DockStyle.Fill;
            this.schemaText.Name = "schemaText";
            this.tableLabel.Text = Common.CNLS.loadString("ZOS_LOOKUP_TABLE");
            this.tableLabel.AutoSize = true;
            this.tableLabel.Anchor = AnchorStyles.Left;
            this.tableText.Dock = DockStyle.Fill;
            this.tableText.Name = "tableText";
            this.lookUpButton.Text = Common.CNLS.loadString("ZOS_LOOKUP_LIST");
            this.lookUpButton.AutoSize = true;
            this.lookUpButton.Name = "lookUpButton";
            this.lookUpButton.Click += new EventHandler(this.lookUpButton_Click);

            this.setsList.Dock = DockStyle.Fill;
            this.setsList.Name = "setsList";
            this.setsList.IntegralHeight = false;
            this.setsList.SelectedIndexChanged += new EventHandler(this.setsList_SelectedIndexChanged);
            this.setsList.DoubleClick += new EventHandler(this.okButton_Click);
            this.previewText.Dock = DockStyle.Fill;
            this.previewText.Multiline = true;
            this.previewText.ReadOnly = true;
            this.previewText.ScrollBars = ScrollBars.Both;
            this.previewText.WordWrap = false;
            this.previewText.Name = "previewText";
            this.statusLabel.AutoSize = true;
            this.statusLabel.Name = "statusLabel";

            this.layout.Dock = DockStyle.Fill;
            this.layout.ColumnCount = 3;
            this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.layout.RowCount = 5;
            this.layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.layout.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            this.layout.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            this.layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.layout.Padding = new Padding(6);
            this.layout.Controls.Add(this.schemaLabel, 0, 0);
            this.layout.Controls.Add(this.schemaText, 1, 0);
            this.layout.Controls.Add(this.tableLabel, 0, 1);
            this.layout.Controls.Add(this.tableText, 1, 1);
            this.layout.Controls.Add(this.lookUpButton, 2, 1);
            this.layout.Controls.Add(this.setsList, 0, 2);
            this.layout.SetColumnSpan(this.setsList, 3);
            this.layout.Controls.Add(this.previewText, 0, 3);
            this.layout.SetColumnSpan(this.previewText, 3);
            this.layout.Controls.Add(this.statusLabel, 0, 4);
            this.layout.SetColumnSpan(this.statusLabel, 3);

            this.okButton.Text = Common.CNLS.loadString("OKButton");
            this.okButton.Name = "okButton";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton.Text = Common.CNLS.loadString("CancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.buttons.Dock = DockStyle.Bottom;
            this.buttons.AutoSize = true;
            this.buttons.FlowDirection = FlowDirection.RightToLeft;
            this.buttons.Controls.Add(this.cancelButton);
            this.buttons.Controls.Add(this.okButton);

            this.Controls.Add(this.layout);
            this.Controls.Add(this.buttons);
            this.AcceptButton = this.lookUpButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(480, 400);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "IBMOS390LookUpOptionsForm";
            this.Text = Common.CNLS.loadString("ZOS_LOOKUP_TITLE");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
