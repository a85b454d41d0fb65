/*
 * Builds a page laid out as a three-column grid. Each edit to a connection field is written into
 * the dialog's connection properties. After each edit, a fresh FilterInfo is published into the
 * shared static ProviderCommon.AddConnfilterOptions. Initialize copies the properties into the
 * fields while loading is set, so the change handlers skip those writes, and then publishes the
 * filter once. Server and database lists come from discovery tasks run asynchronously. The public
 * populate methods and setRefreshButtonLabel re-post themselves onto the window's thread when they
 * are called from another thread.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data;
using Microsoft.Data.ConnectionUI;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// The provider's page of the Add Connection dialog: the server (discovered with Refresh),
    /// the database (discovered on the chosen server), user ID and password, and the filter of
    /// the connection (system schemas, schemas), which is handed to the connection the dialog
    /// makes through ProviderCommon.AddConnfilterOptions.
    /// </summary>
    public class VSAddConnUIDefault : DataConnectionUIControl
    {
        private VSProvider vsProvider;
        private VSConnection vsConn;
        // Set while the servers are being discovered; the listener clears it when done.
        public bool bServersBeingRefreshed;
        /// <summary>
        /// True only while Initialize copies properties into the fields. This stops the TextChanged
        /// events it raises from writing the values back or publishing a filter.
        /// </summary>
        private bool loading;

        private ComboBox serverCombo = new ComboBox();
        private Button refreshButton = new Button();
        private ComboBox dbCombo = new ComboBox();
        private TextBox userText = new TextBox();
        private TextBox passwordText = new TextBox();
        private CheckBox excludeSystemSchemasCheck = new CheckBox();
        private TextBox schemaFilterText = new TextBox();

        public VSAddConnUIDefault(VSProvider vsProvider, VSConnection vsConn)
        {
            this.vsProvider = vsProvider;
            this.vsConn = vsConn;

            // Column 0 holds the labels and column 2 holds optional extras such as the Refresh
            // button; both are sized to their content. Column 1 takes all the remaining width.
            TableLayoutPanel layout = new TableLayoutPanel();
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 3;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            serverCombo.Dock = DockStyle.Fill;
            refreshButton.Text = CNLS.loadString("RefreshButtonAddConn");
            refreshButton.AutoSize = true;
            dbCombo.Dock = DockStyle.Fill;
            userText.Dock = DockStyle.Fill;
            passwordText.Dock = DockStyle.Fill;
            passwordText.UseSystemPasswordChar = true;
            excludeSystemSchemasCheck.Text = CNLS.loadString("AddConnExcludeSystemSchemas");
            excludeSystemSchemasCheck.AutoSize = true;
            // Checked by default, so a new connection excludes system schemas unless the user
            // clears the box.
            excludeSystemSchemasCheck.Checked = true;
            schemaFilterText.Dock = DockStyle.Fill;

            addRow(layout, "AddConnServer", serverCombo, refreshButton);
            addRow(layout, "AddConnDatabase", dbCombo, null);
            addRow(layout, "AddConnUserID", userText, null);
            addRow(layout, "AddConnPassword", passwordText, null);
            // The check box has no label, so it goes straight into column 1 of the next row, and
            // the row count is advanced by hand as addRow would do.
            layout.Controls.Add(excludeSystemSchemasCheck, 1, layout.RowCount);
            layout.RowCount++;
            addRow(layout, "AddConnSchemaFilter", schemaFilterText, null);

            Controls.Add(layout);
            Size = new Size(420, 220);

            // The connection fields go through property_Changed, which also republishes the
            // filter. The two filter controls change only the filter and never the connection
            // properties.
            refreshButton.Click += new EventHandler(refreshButton_Click);
            dbCombo.DropDown += new EventHandler(dbCombo_DropDown);
            serverCombo.TextChanged += new EventHandler(property_Changed);
            dbCombo.TextChanged += new EventHandler(property_Changed);
            userText.TextChanged += new EventHandler(property_Changed);
            passwordText.TextChanged += new EventHandler(property_Changed);
            excludeSystemSchemasCheck.CheckedChanged += new EventHandler(filter_Changed);
            schemaFilterText.TextChanged += new EventHandler(filter_Changed);
        }

        /// <summary>
        /// Places a localized label in column 0 of the row at RowCount, the control in column 1 and
        /// the optional extra in column 2. It then advances RowCount, so rows appear in call order.
        /// </summary>
        private static void addRow(TableLayoutPanel layout, string labelId, Control control, Control extra)
        {
            Label label = new Label();
            label.Text = CNLS.loadString(labelId);
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            layout.Controls.Add(label, 0, layout.RowCount);
            layout.Controls.Add(control, 1, layout.RowCount);
            if (extra != null)
            {
                layout.Controls.Add(extra, 2, layout.RowCount);
            }
            layout.RowCount++;
        }

        /// <summary>
        /// Shows the properties of the connection being added or modified.
        /// </summary>
        public override void Initialize(IDataConnectionProperties connectionProperties)
        {
            base.Initialize(connectionProperties);
            // When no properties are set, the fields keep what they show and no filter is
            // published.
            if (ConnectionProperties == null)
            {
                return;
            }
            // With loading set, the four assignments below raise TextChanged without writing back
            // into the properties they were just read from.
            loading = true;
            serverCombo.Text = propertyText("Server");
            dbCombo.Text = propertyText(vsProvider.DatabaseProperty);
            userText.Text = propertyText(vsProvider.UserIDProperty);
            passwordText.Text = propertyText(vsProvider.PasswordProperty);
            loading = false;
            // Called explicitly because loading suppressed it during the copy. It publishes the
            // first filter, including the loaded password and the full connection string.
            filter_Changed(this, EventArgs.Empty);
        }

        private string propertyText(string name)
        {
            object value = ConnectionProperties[name];
            // A null value shows as an empty string instead of failing on ToString.
            return value == null ? "" : value.ToString();
        }

        private void property_Changed(object sender, EventArgs e)
        {
            if (loading || ConnectionProperties == null)
            {
                return;
            }
            // All four fields are written on any single edit, so the properties mirror the whole
            // form and not just the control that changed.
            ConnectionProperties["Server"] = serverCombo.Text;
            ConnectionProperties[vsProvider.DatabaseProperty] = dbCombo.Text;
            ConnectionProperties[vsProvider.UserIDProperty] = userText.Text;
            ConnectionProperties[vsProvider.PasswordProperty] = passwordText.Text;
            // Republished because the filter carries the password and the full connection string,
            // and either may have just changed.
            filter_Changed(sender, e);
        }

        /// <summary>
        /// The filter the connection the dialog makes starts with.
        /// </summary>
        private void filter_Changed(object sender, EventArgs e)
        {
            if (loading)
            {
                return;
            }
            // A new FilterInfo is built on every call and replaces the shared one. The last edit
            // made before the connection reads it decides what it gets.
            FilterInfo filterInfo = new FilterInfo();
            filterInfo.ExcludeSystemSchemas = excludeSystemSchemasCheck.Checked;
            filterInfo.SchemaFilter = schemaFilterText.Text;
            // BIsModify follows whether a VSConnection was passed to the constructor.
            filterInfo.BIsModify = vsConn != null;
            filterInfo.PasswordHack = passwordText.Text;
            if (ConnectionProperties != null)
            {
                filterInfo.ConnStr = ConnectionProperties.ToFullString();
            }
            ProviderCommon.AddConnfilterOptions = filterInfo;
        }

        /// <summary>
        /// Starts discovering the servers; the listener fills the server list.
        /// </summary>
        private void refreshButton_Click(object sender, EventArgs e)
        {
            // Clicks are ignored while a discovery runs. The flag is set here and, once the task
            // starts, it is left for the listener to clear.
            if (bServersBeingRefreshed)
            {
                return;
            }
            try
            {
                // The flag and label are set before the task is created, so a second click during
                // startup is ignored.
                bServersBeingRefreshed = true;
                setRefreshButtonLabel(CNLS.loadString("RefreshingButtonAddConn"));
                TaskServerDataAccess taskServer = new TaskServerDataAccess();
                TaskDiscoverServers task = taskServer.createTaskDiscoverServers(vsProvider.GetDiscoveryServers(),
                    new AddConnTaskListener(this), VSServiceProvider.TaskManagerInst);
                task.RunAsync();
            }
            catch (Exception ex)
            {
                // If the task cannot be started, the flag and label are restored so that a later
                // click can retry.
                bServersBeingRefreshed = false;
                setRefreshButtonLabel(CNLS.loadString("RefreshButtonAddConn"));
                MessageBox.Show(ex.Message, CNLS.loadString("GeneralError"));
            }
        }

        /// <summary>
        /// Discovers the databases of the server given (host:port, as the server list gives it)
        /// when the list opens, as the user and password given see them.
        /// </summary>
        private void dbCombo_DropDown(object sender, EventArgs e)
        {
            // With no server typed, opening the list does nothing and the list keeps its previous
            // items.
            if (serverCombo.Text.Length == 0)
            {
                return;
            }
            try
            {
                // "dbhost:50000" gives host "dbhost" and port "50000", while "dbhost" alone gives
                // a null port. Any parts after the second are ignored.
                string[] server = serverCombo.Text.Split(':');
                TaskServerDataAccess taskServer = new TaskServerDataAccess();
                TaskDiscoverDatabases task = taskServer.createTaskDiscoverDatabases(vsProvider.GetDiscoveryDatabases(),
                    server[0], server.Length > 1 ? server[1] : null, userText.Text, passwordText.Text, new AddConnTaskListener(this), VSServiceProvider.TaskManagerInst);
                task.RunAsync();
            }
            catch (Exception ex)
            {
                // No guard flag exists here, so each opening of the list starts another discovery,
                // even if one is still running.
                MessageBox.Show(ex.Message, CNLS.loadString("GeneralError"));
            }
        }

        /// <summary>The servers found: the ServerName column of the first table.</summary>
        public void populateServerCombo(DataSet ds)
        {
            fill(serverCombo, ds, "ServerName");
        }

        /// <summary>The databases found: the DbName column of the first table.</summary>
        public void populateDbCombo(DataSet ds)
        {
            fill(dbCombo, ds, "DbName");
        }

        public void setRefreshButtonLabel(string label)
        {
            // From another thread, it re-posts itself to the button's thread with BeginInvoke and
            // returns without waiting.
            if (refreshButton.InvokeRequired)
            {
                refreshButton.BeginInvoke(new Action<string>(setRefreshButtonLabel), label);
                return;
            }
            refreshButton.Text = label;
        }

        /// <summary>
        /// Lists the column's values in the combo box (on the window's thread, as the tasks
        /// report from their own), keeping what was typed.
        /// </summary>
        private void fill(ComboBox combo, DataSet ds, string column)
        {
            // Called from a task's thread, it re-posts itself with the same arguments and returns
            // at once; the refill happens later on the window's thread.
            if (combo.InvokeRequired)
            {
                combo.BeginInvoke(new Action<ComboBox, DataSet, string>(fill), combo, ds, column);
                return;
            }
            // The typed text is saved because clearing Items can change Text. Restoring it after
            // the refill keeps a value that is not in the new list.
            string text = combo.Text;
            combo.Items.Clear();
            // A null set, a set with no tables, or a first table without the column leaves the
            // list empty. Only the first table is read.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Columns.Contains(column))
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Every row is added as text, duplicates included; a DBNull value becomes an
                    // empty entry.
                    combo.Items.Add(row[column].ToString());
                }
            }
            combo.Text = text;
        }
    }
}
