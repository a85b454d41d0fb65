/*
 * A Windows Forms user control for choosing a DB2 connection by name and viewing or editing its
 * database alias, user ID, password and server. Entries come from the master cache model as XML
 * nodes, reshaped by ConnectionStringNodeFromCache and kept in two sorted lists keyed by
 * connection name: an edited copy and an untouched clone, which HaveThingsBeenChanged and Reset
 * compare against. Assigning a DB2Connection derives a connection name from its connection string,
 * composes the XML element and passes it through ConnectionStringXML, which selects that entry.
 * Changing the selection first applies the fields to the previous node without validation, then
 * loads the new node into the property setters, which mirror values into the text boxes.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

using EnvDTE;
using ActiproSoftware.SyntaxEditor;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

using IBM.Data.Tools;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vcxml;

using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.gutilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.GUI.Designers;
using System.Xml.Serialization;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace IBM.Data.Tools.db2vcmui.gui
{
	using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

	/// <summary>
	/// Summary description for DB2ConStringEditorWidget.
	/// </summary>
	/// 
	internal class DB2ConStringEditorWidget : System.Windows.Forms.UserControl
	{
		System.Windows.Forms.Button NewConBtn;
		System.Windows.Forms.ComboBox ConnectionComboBox;
		private System.Windows.Forms.Label m_conComboBoxLabel;
		private System.Windows.Forms.Label labelDatabaseAlias;
		private System.Windows.Forms.Label labelUserID;
		private System.Windows.Forms.Button BUTTON_TEST_CONN;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox UserIDField;
		private System.Windows.Forms.TextBox PasswordField;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox ServerTextField;
		private System.Windows.Forms.Label ServerLabelField;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Help keyword that the constructor registers with HelpHelper, so dynamic help for this
		/// control resolves to it.
		/// </summary>
		private static string F1_KEY_WORD = "vs.ibmdb.connectionstringeditor";

		// Delegate declaration.
		public delegate void OnDBAliasConnChangedEvent(object sender, string dbAlias);

		public delegate void OnConnectionAddEvent(object sender, XmlNode node);

		public event OnConnectionAddEvent OnNewConnectionAdd
		{
			add { }
			remove { }
		}

		/// <summary>
		/// Backing delegate for OnDBAliasConnChanged. The DBAlias setter, the selection handler and
		/// DataBaseNameField_TextChanged invoke it, and it is null while no handler is attached.
		/// </summary>
		OnDBAliasConnChangedEvent dBAliasConnectionChangedListener;
		/// <summary>
		/// The accessors combine into and remove from the private field so the class can invoke the
		/// delegate directly.
		/// </summary>
		public event OnDBAliasConnChangedEvent OnDBAliasConnChanged
		{
			add    { dBAliasConnectionChangedListener = (OnDBAliasConnChangedEvent)System.Delegate.Combine(dBAliasConnectionChangedListener, value); }
			remove { dBAliasConnectionChangedListener = (OnDBAliasConnChangedEvent)System.Delegate.Remove(dBAliasConnectionChangedListener, value);}
		}

		/// <summary>
		/// Number of pixels adjustTheYLocation moves a control upward.
		/// </summary>
		private const int UP_OFFSET = 32;
        System.Windows.Forms.TextBox DataBaseNameField;
        /// <summary>
        /// After construction this is never null, because SetTheConnectionInstance puts a new
        /// DB2Connection in place of a null one.
        /// </summary>
        private IBM.Data.DB2.DB2Connection m_db2Connection;
        /// <summary>
        /// The node for the current selection, taken from m_connectionXMLList, or null when nothing
        /// is selected. Apply writes the field values into this node.
        /// </summary>
        private XmlNode m_selectedConnXML = null;
        /// <summary>
        /// Editable connection nodes keyed by trimmed connection name. SortedList.Add throws on a
        /// duplicate key, so _addToTheConnectionList checks the combo items before adding.
        /// </summary>
        private SortedList m_connectionXMLList;
        /// <summary>
        /// Deep clones taken when each entry is first added. They are the baseline for
        /// HaveThingsBeenChanged and the source for Reset.
        /// </summary>
        private SortedList m_connectionXMLListOriginal;
        private string m_connectionString;
        private string m_userID;
        private string m_password;
        private string m_dbAlias;
        private string m_dbVersion;
        private string m_dbPlatform;
        private string m_connectionName;
        /// <summary>
        /// The connection name captured when the connection instance was set. A different current
        /// name counts as a change, and Reset restores this name.
        /// </summary>
        private string m_originalConnectionName;
        private string m_defaultOwner;
        /// <summary>
        /// The raw XML last assigned to ConnectionStringXML, which AllConnectionStrings wraps in a
        /// DATACONNECTIONS element.
        /// </summary>
        private string m_connectionStringXML;
        private string m_server;

        /// <summary>
        /// True only while ConnectionStringXML sets the combo text. It stops the selection handler
        /// from applying and reloading over the node that was just loaded.
        /// </summary>
        private bool m_ignoreSelectedIndexChangedProperty;

        public DB2ConnPropEditorForm m_editorForm = null;

        /// <summary>
        /// Used by the designer and by callers without a connection. It ends up holding a new,
        /// empty DB2Connection.
        /// </summary>
        public DB2ConStringEditorWidget()
		{
            internalInitialization(null);
		}

        public DB2ConStringEditorWidget(DB2Connection conn)
        {
            internalInitialization(conn);
        }

        /// <summary>
        /// The order matters. InitializeComponent must create the text boxes before any property
        /// setter writes to them, and both lists must exist before DB2ConnectionInstance is set,
        /// because that can add an entry through ConnectionStringXML.
        /// </summary>
        private void internalInitialization(DB2Connection conn)
        {
            if (null != conn)
            {
                // The password is hidden on the caller's instance before anything reads its
                // connection string.
                conn.HidePassword();
            }

            // This call is required by the Windows Form Designer.
			InitializeComponent();
            // A null CNLS resource means the localized strings are not loaded yet, so the package
            // is loaded first. Any failure is swallowed so construction still completes.
            if (IBM.Data.Tools.Utilities.Common.CNLS.m_resource == null)
            {
                try
                {
                    LoadSEExtensionPackage();
                }
                catch
                {
                }
            }
			_CNLS.SetControlsImeModeProperty(this);

			m_ignoreSelectedIndexChangedProperty = false;

            this.m_connectionXMLList = new SortedList();
            this.m_connectionXMLListOriginal = new SortedList();
            this.CurrentConnectionXMLNode = null;
            DB2ConnectionInstance = conn;
            putUpAllTheLabels();
            // In design mode AllConnectionStrings returns null, so the combo is only cleared. At
            // run time the entries are rebuilt from the master cache.
            populateTheConnectionComboBox(this.AllConnectionStrings, true);
            
			HelpHelper.RegisterDynamicHelp(this, F1_KEY_WORD);
        }

        /// <summary>
        /// Gets IVsShell from the DTE object, used as an OLE service provider, and asks it to load
        /// the package with the fixed GUID. A failing HRESULT throws through
        /// ErrorHandler.ThrowOnFailure.
        /// </summary>
        private static void LoadSEExtensionPackage()
        {
            // Loading our package
            EnvDTE._DTE _dte = Utilities.GetTheDTEInstanceObject();
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)_dte;
            IntPtr pVsShell;
            object objVsShell;
            // The interface GUID is passed both as the service id and as the requested interface
            // id.
            Guid g = typeof(IVsShell).GUID;
            int hr = sp.QueryService(ref g, ref g, out pVsShell);
            ErrorHandler.ThrowOnFailure(hr);

            objVsShell = Marshal.GetObjectForIUnknown(pVsShell);
            // Releases the raw reference that QueryService returned. The runtime callable wrapper
            // from GetObjectForIUnknown holds its own reference.
            Marshal.Release(pVsShell);
            IVsShell vsShell = (IVsShell)objVsShell;

            // Load package
            IVsPackage ppPackage;
            Guid guidPackage = new Guid("{1a1d2d85-ed10-48c5-83cf-b916629793cd}");

            hr = vsShell.LoadPackage(ref guidPackage, out ppPackage);
            ErrorHandler.ThrowOnFailure(hr);

        }

        /// <summary>
        /// The setter passes a null name, so the connection name is always derived from the
        /// connection string.
        /// </summary>
        public DB2Connection DB2ConnectionInstance
        {
            set { SetTheConnectionInstance(null, value); }
            get { return m_db2Connection; }
        }

        /// <summary>
        /// Returns the instance actually stored, which is a new DB2Connection when conn is null.
        /// The original name is recorded only after the fields are initialized, so it reflects the
        /// name derived from this connection.
        /// </summary>
        public DB2Connection SetTheConnectionInstance(string dbConnName, DB2Connection conn)
        {
            if (null == conn)
            {
                conn = new DB2Connection();
            }
            conn.HidePassword();
            m_db2Connection = conn;
            m_db2Connection.HidePassword();
            this.initFieldsFromDB2ConInstanceObject(dbConnName);
            this.m_originalConnectionName = this.ConnectionName;
            return conn;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
				if(components != null)
				{
					components.Dispose();
				}
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2ConStringEditorWidget));
			this.NewConBtn = new System.Windows.Forms.Button();
			this.ConnectionComboBox = new System.Windows.Forms.ComboBox();
			this.m_conComboBoxLabel = new System.Windows.Forms.Label();
			this.labelDatabaseAlias = new System.Windows.Forms.Label();
			this.labelUserID = new System.Windows.Forms.Label();
			this.UserIDField = new System.Windows.Forms.TextBox();
			this.BUTTON_TEST_CONN = new System.Windows.Forms.Button();
			this.labelPassword = new System.Windows.Forms.Label();
			this.PasswordField = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ServerTextField = new System.Windows.Forms.TextBox();
			this.ServerLabelField = new System.Windows.Forms.Label();
			this.DataBaseNameField = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// NewConBtn
			// 
			resources.ApplyResources(this.NewConBtn, "NewConBtn");
			this.NewConBtn.Name = "NewConBtn";
			this.NewConBtn.Click += new System.EventHandler(this.NewConBtn_Click);
			// 
			// ConnectionComboBox
			// 
			resources.ApplyResources(this.ConnectionComboBox, "ConnectionComboBox");
			this.ConnectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ConnectionComboBox.Name = "ConnectionComboBox";
			this.ConnectionComboBox.SelectedIndexChanged += new System.EventHandler(this.ConnectionComboBox_SelectedIndexChanged);
			// 
			// m_conComboBoxLabel
			// 
			resources.ApplyResources(this.m_conComboBoxLabel, "m_conComboBoxLabel");
			this.m_conComboBoxLabel.Name = "m_conComboBoxLabel";
			// 
			// labelDatabaseAlias
			// 
			resources.ApplyResources(this.labelDatabaseAlias, "labelDatabaseAlias");
			this.labelDatabaseAlias.Name = "labelDatabaseAlias";
			// 
			// labelUserID
			// 
			resources.ApplyResources(this.labelUserID, "labelUserID");
			this.labelUserID.Name = "labelUserID";
			// 
			// UserIDField
			// 
			resources.ApplyResources(this.UserIDField, "UserIDField");
			this.UserIDField.Name = "UserIDField";
			this.UserIDField.TextChanged += new System.EventHandler(this.UserIDField_TextChanged);
			// 
			// BUTTON_TEST_CONN
			// 
			resources.ApplyResources(this.BUTTON_TEST_CONN, "BUTTON_TEST_CONN");
			this.BUTTON_TEST_CONN.Name = "BUTTON_TEST_CONN";
			this.BUTTON_TEST_CONN.Click += new System.EventHandler(this.BUTTON_TEST_CONN_Click);
			// 
			// labelPassword
			// 
			resources.ApplyResources(this.labelPassword, "labelPassword");
			this.labelPassword.Name = "labelPassword";
			// 
			// PasswordField
			// 
			resources.ApplyResources(this.PasswordField, "PasswordField");
			this.PasswordField.Name = "PasswordField";
			this.PasswordField.TextChanged += new System.EventHandler(this.PasswordField_TextChanged);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// ServerTextField
			// 
			resources.ApplyResources(this.ServerTextField, "ServerTextField");
			this.ServerTextField.Name = "ServerTextField";
			this.ServerTextField.ReadOnly = true;
			// 
			// ServerLabelField
			// 
			resources.ApplyResources(this.ServerLabelField, "ServerLabelField");
			this.ServerLabelField.Name = "ServerLabelField";
			// 
			// DataBaseNameField
			// 
			resources.ApplyResources(this.DataBaseNameField, "DataBaseNameField");
			this.DataBaseNameField.Name = "DataBaseNameField";
			this.DataBaseNameField.ReadOnly = true;
			// 
			// DB2ConStringEditorWidget
			// 
			this.Controls.Add(this.DataBaseNameField);
			this.Controls.Add(this.ServerLabelField);
			this.Controls.Add(this.ServerTextField);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.BUTTON_TEST_CONN);
			this.Controls.Add(this.labelPassword);
			this.Controls.Add(this.PasswordField);
			this.Controls.Add(this.UserIDField);
			this.Controls.Add(this.labelUserID);
			this.Controls.Add(this.labelDatabaseAlias);
			this.Controls.Add(this.NewConBtn);
			this.Controls.Add(this.ConnectionComboBox);
			this.Controls.Add(this.m_conComboBoxLabel);
			resources.ApplyResources(this, "$this");
			this.Name = "DB2ConStringEditorWidget";
			this.Load += new System.EventHandler(this.DB2ConStringEditorWidget_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        #endregion
        /// <summary>
        /// Asks the Data Explorer connection manager, obtained as a service from the designer
        /// package, to prompt for and add a connection. A null result means the prompt produced no
        /// connection, and nothing changes.
        /// </summary>
        private void NewConBtn_Click(object sender, System.EventArgs e)
        {
            DataExplorerConnectionManager manager = (DataExplorerConnectionManager)IBM.Data.Tools.GUI.Designers.IBMDesFMPkg.Instance.GetService(typeof(DataExplorerConnectionManager));
            DataExplorerConnection connection = manager.PromptAndAddConnection();
            if (connection == null)
            {
                return;
            }

            // Selects the new name only if the combo already lists it; otherwise the selection
            // stays as it was.
            setSelection(connection.DisplayName);
        }

		/// <summary>
		/// set this selection on the connectionNameCombo 
		/// </summary>
		/// <param name="selection"></param>
		private void setSelection(string selection)
		{
			// Matching ignores case, and if several items match, the last one wins. Setting Text
			// to a listed item on a DropDownList changes the selection and runs
			// ConnectionComboBox_SelectedIndexChanged.
			foreach (string item in ConnectionComboBox.Items)
			{
				if (item.ToString().Equals(selection, StringComparison.InvariantCultureIgnoreCase))
				{
					ConnectionComboBox.Text = item.ToString();
				}
			}
		}


		/// <summary>
		/// populate the connection name combobox with the connInfo fo a particlualer node. these elements could be a
		/// complete datalocation
		/// string in the form server(database), or as 
		/// a connection name, which should be populated from the global setting anyway, unless tese are new ones
		/// //
		/// all objects are to be comefrom from newly defined values only...
		/// 
		/// </summary>
		/// <param name="conXML"></param>
		private void populateTheConnectionComboBox(string conXML, bool clear)
		{
			if (clear)
			{
				ConnectionComboBox.Items.Clear();
			}
			// conXML only decides whether to continue. The entries themselves are always read from
			// the master VSCache model, not from this string.
			if (conXML == null) 
			{
				return;
			}


			IBM.Data.Tools.VSCache.Model model = VSCache.Model.createMaster();
			XmlDocument ndoc = model.DomInstance;

			this.ConnectionComboBox.Items.Clear();
			// Each DATACONNECTION element in the cache becomes a combo entry. Entries with a blank
			// or repeated name are skipped by _addToTheConnectionList.
			XmlNodeList nl = ndoc.DocumentElement.SelectNodes("/DATACONNECTIONS/DATACONNECTION");
			foreach (XmlNode cn in nl)
			{
				_addToTheConnectionList(ConnectionStringNodeFromCache(cn));
			}
		}

		/// <summary>
		/// The cache describes a connection with the provider's attribute names (DBALIAS, DBUSER,
		/// DBPASSWORD, DBCONNSTRING, DBPLATFORMNAME, DBPLATFORMVERSION, SERVER); the widget keeps
		/// each connection as the element ComposeTheConXMLString writes. This gives that element
		/// for a cache entry (the entry itself is left alone).
		/// </summary>
		internal static XmlNode ConnectionStringNodeFromCache(XmlNode cacheNode)
		{
			// The new node belongs to its own XmlDocument, so cacheNode and its document are never
			// modified.
			XmlDocument doc = new XmlDocument();
			XmlElement node = doc.CreateElement(CacheElem.CONNECTIONSTRING_ELEMENT_STRING.ToString());
			doc.AppendChild(node);
			// Column 0 is the attribute name the widget uses and column 1 is the cache attribute
			// it is read from. For example, the cache's DBALIAS value becomes the attribute named
			// by DERIVED_DB_ALIAS.
			string[,] names = {
				{ CacheElem.DERIVED_DB_ALIAS.ToString(), "DBALIAS" },
				{ CacheElem.DBCONNNAME.ToString(), CacheElem.DBCONNNAME.ToString() },
				{ CacheElem.USERID_ATTR.ToString(), CacheElem.DBUSER.ToString() },
				{ CacheElem.PASSWORD_ATTR.ToString(), CacheElem.DBPASSWORD.ToString() },
				{ CacheElem.CONNSTRING.ToString(), CacheElem.DBCONNSTRING.ToString() },
				{ CacheElem.PLATFORMNAME.ToString(), CacheElem.DBPLATFORMNAME.ToString() },
				{ CacheElem.DB_VERSION_STRING.ToString(), CacheElem.DBPLATFORMVERSION.ToString() },
				{ CacheElem.DEFAULT_OWNER.ToString(), CacheElem.DBDEFAULTOWNER.ToString() },
				{ "SERVER", CacheElem.SERVER.ToString() } };
			for (int i = 0; i < names.GetLength(0); i++)
			{
				string value = Utilities.GetXmlAttribute(cacheNode, ".", names[i, 1]);
				// Cache attributes that are missing are left out rather than written as empty
				// values.
				if (value != null)
					node.SetAttribute(names[i, 0], value);
			}
			XmlNode options = cacheNode.SelectSingleNode("OS390OPTIONS");
			// The result always has one OS390OPTIONS child: a deep copy of the cache's element
			// when there is one, otherwise an empty element.
			node.AppendChild(options != null ? doc.ImportNode(options, true) : doc.CreateElement("OS390OPTIONS"));
			return node;
		}

		/// <summary>
		/// Returns true only when the entry is new. Blank names and names already in the combo are
		/// rejected, and the trimmed name is the key in both lists.
		/// </summary>
		private bool _addToTheConnectionList(XmlNode conNode)
		{
			string dbname = Utilities.GetXmlAttribute (conNode, ".", CacheElem.DBCONNNAME.ToString());
			if ((dbname == null) || (dbname.Trim().Length == 0))
			{
				return false;
			}
			dbname = dbname.Trim();
			if (!ConnectionComboBox.Items.Contains(dbname))
			{
				ConnectionComboBox.Items.Add(dbname);
				m_connectionXMLList.Add(dbname, conNode);
				// The baseline is a clone, so later SetXmlAttribute calls on conNode during Apply
				// do not change it.
				m_connectionXMLListOriginal.Add(dbname, conNode.Clone());
				string cAlias = Utilities.GetXmlAttribute(conNode, ".", CacheElem.DERIVED_DB_ALIAS.ToString());
				return true;
			}
			return false;
		}


        /// <summary>
        /// A null value means the string is composed from the current fields. The DB2Connection is
        /// updated only when its string differs, and the password is hidden again afterwards.
        /// </summary>
        public string ConnectionString
        {
            set
            {
                if (value == null)
                {
                    value = this.ComposeTheConnectionString();
                }
                this.m_connectionString = value;
    			// Any exception from assigning the string to the DB2Connection is discarded.
    			// m_connectionString keeps the new value even if the connection keeps its old one.
    			try
    			{
                    if ((m_db2Connection.ConnectionString == null) ||
                        (!m_db2Connection.ConnectionString.Equals(m_connectionString)))
                    {
                        m_db2Connection.ConnectionString = value;
                        m_db2Connection.HidePassword();
                    }
    			}
    			catch (Exception ee)
    			{
    				string emsg = ee.Message;
    			}
			}
			get {return this.m_connectionString;}
        }
        /// <summary>
        /// Null is stored as an empty string, so the getter never returns null once a value has
        /// been set.
        /// </summary>
        public string DefaultOwner
        {
            set
            {
                if (null == value) 
                {
                    value = "";
                }
                this.m_defaultOwner = value;
            }
            get { return this.m_defaultOwner; }
        }

		/// <summary>
		/// m_dbAlias stores an empty string for null, but the text box and the listeners receive
		/// the raw value, which may be null. Listeners are called on every set, even when the value
		/// does not change.
		/// </summary>
		public string DBAlias
		{	
			set
			{
				if (null == value)
				{ 	
					this.m_dbAlias = "";
				}
				else
				{
					this.m_dbAlias = value; 
				}
                this.DataBaseNameField.Text = value;
                if (null != dBAliasConnectionChangedListener)
                {
                    dBAliasConnectionChangedListener(this, value);
                }
			} 
			get { return this.m_dbAlias;}
		}

		/// <summary>
		/// Null is stored as an empty string, so ComposeTheConXMLString and Apply always write a
		/// non-null value.
		/// </summary>
		public string DBVersion
		{	
			set
			{
				if (null == value ) 
				{
					value = "";
				}
				this.m_dbVersion = value; 
			} 
			get { return this.m_dbVersion;}
		}

		public string Platform
		{	
			set
			{
				if (null == value)
				{ value = "";
				}
				this.m_dbPlatform = value; 
			} 
			get { return this.m_dbPlatform;}
		}
        /// <summary>
        /// Writing PasswordField.Text raises TextChanged. PasswordField_TextChanged then sees equal
        /// values and does not set the property again.
        /// </summary>
        public string Password
        {
            set 
            {
                if (null == value ) 
                {
                    value = "";
                }
                this.m_password = value; 
                this.PasswordField.Text = value;
            }
            get {return this.m_password;}
        }
        /// <summary>
        /// This mirrors UserIDField the same way the Password property mirrors PasswordField, with
        /// null stored as an empty string.
        /// </summary>
        public string UserID
        {
            set 
            {
                if (null == value ) 
                {
                    value = "";
                }
                this.m_userID = value; 
                this.UserIDField.Text = value;
            }
            get { return this.m_userID;}
        }

		////new property added to get the xml node of the selected connection, so that i can update the xml attributes with this infomation too.
		///
		//
        public XmlNode CurrentConnectionXMLNode
		{
			set{ m_selectedConnXML = value;}
			get{ return m_selectedConnXML;}
		}


        public string ConnectionName
        {
            set { m_connectionName = value; }
            get { return m_connectionName; }
        }
        /// <summary>
        /// Blank values are ignored. Otherwise setting Text on the DropDownList selects a matching
        /// item, or nothing if none matches, and a change of selection runs the selection handler.
        /// </summary>
        public string ChosenConnection
        {
            set 
            {
				if (value == null || value.Trim().Length == 0)
				{
					return;
				}
				ConnectionComboBox.Text = value;			
            }
            get { return this.ConnectionComboBox.Text; }
        }
		/// <summary>
		/// Returns null in design mode. Otherwise a null m_connectionStringXML gives an empty
		/// DATACONNECTIONS element, because concatenating null adds nothing.
		/// </summary>
		public string AllConnectionStrings
		{
			get 
			{ 
                if (null != this.Site)
                {
                    if (this.Site.DesignMode)
                    {
                        return null;
                    }
                }
                return "<DATACONNECTIONS>" + 
					  m_connectionStringXML + 
					  "</DATACONNECTIONS>";
			}
			set
			{
                if (value != null)
				{
					// A non-null value only triggers a rebuild from the master cache. The string's
					// content is not parsed.
					populateTheConnectionComboBox(value, false);
				}
			}
		}

		/// <summary>
		/// The string is stored even in design mode, but it is parsed only at run time. LoadXml
		/// throws on malformed XML, and a document whose root is not the connection string element
		/// is ignored.
		/// </summary>
		public string ConnectionStringXML
		{
			set 
			{ 
				m_connectionStringXML = value;

                if (null != this.Site)
                {
                    if (this.Site.DesignMode)
                    {
                        return;
                    }
                }

				if (value != null)
				{
					XmlDocument xDoc = new XmlDocument();
					xDoc.LoadXml(value);
					XmlNode node = xDoc.SelectSingleNode("/" + CacheElem.CONNECTIONSTRING_ELEMENT_STRING);
					if (node == null)
					{
						return;
					}
					string conname =  Utilities.GetXmlAttribute (node, ".", CacheElem.DBCONNNAME.ToString());
					string dbalias =  Utilities.GetXmlAttribute (node, ".", CacheElem.DERIVED_DB_ALIAS.ToString());
					string userid =  Utilities.GetXmlAttribute (node, ".", CacheElem.USERID_ATTR.ToString());
					string server = Utilities.GetXmlAttribute(node, ".", CacheElem.SERVERINSTANCE.ToString());
					// The server comes from the SERVERINSTANCE attribute, else from the server key
					// of the stored connection string, else localhost.
					if ((server == null) || (server.Trim().Length == 0))
					{
						string overConString = Utilities.GetXmlAttribute (node, ".", CacheElem.CONNSTRING.ToString());
						if ((overConString != null))
						{
							DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
							builder.ConnectionString = overConString;
							server = "localhost";
							object otemp = null;
							if (builder.TryGetValue("server", out otemp))
							{
								server = otemp.ToString();
							}
						}
						else
						{
							server = "localhost";
						}
					}
					string cname = conname;
					// A name is built only when the node has none: alias:user(server) when a user
					// is set, otherwise alias(server). For example, alias SAMPLE, user u1 and
					// server host1 give SAMPLE:u1(host1).
					if ((conname == null) || (conname.Trim().Length == 0))
					{
						if ((userid == null) || (userid.Trim().Length == 0))
						{
                            if (null != dbalias)
							{
								cname = dbalias + "(" + server + ")";
							}
							else
							{
								cname = conname;
							}
						}
						else
						{
                            if (null != dbalias)
							{
                                cname = dbalias + ":" + userid + "(" + server + ")";
							}
							else
							{
								cname = conname;
							}
						}

						if ((conname == null) || (conname.Trim().Length == 0))
						{
							// The built name is written back to the node so that it becomes the
							// node's key in both lists.
							Utilities.SetXmlAttribute (node, ".", CacheElem.DBCONNNAME.ToString(), cname);
						}
						else if (!conname.ToUpperInvariant().Equals(cname.ToUpperInvariant()))
						{
							if (ConnectionComboBox.Items.Count != 0 && ConnectionComboBox.Items.Contains(conname))
							{
							    Utilities.SetXmlAttribute (node, ".", CacheElem.DBCONNNAME.ToString(), cname);
							}
							else
							{
								cname = conname;
							}
						}


					}
					// The node is added (no-op if the name is already listed) and loaded into the
					// fields. Then the combo text is set with the guard flag raised, so the
					// selection handler does not overwrite what was just loaded.
					_addToTheConnectionList(node);

					this._setTheConProperties(node);
					m_ignoreSelectedIndexChangedProperty = true;
					this.ConnectionComboBox.Text = cname;
					m_ignoreSelectedIndexChangedProperty = false;
				}
			}
			get { return m_connectionStringXML; }
		}

		/// <summary>
		/// compose the XML string for this element.
		/// </summary>
		/// <returns></returns>
		public string ComposeTheConXMLString()
		{
            // The element is built by string concatenation. Its attributes mirror the ones
            // _setTheConProperties reads, plus the SERVER attribute.
            string cstr = "<" + CacheElem.CONNECTIONSTRING_ELEMENT_STRING;
			string server = this.Server;
			// A server of exactly localhost is written as an empty SERVER attribute.
			// _setTheConProperties reads an empty SERVER as localhost again.
			if ((server != null) && (server.Trim().Length != 0) && server.Equals("localhost"))
			{
				server = null;
			}
			DbPlatformName name = default(DbPlatformName);
			DbPlatformVersion version = default(DbPlatformVersion);
			ModelConn fconn = null;
			// If the model lookup throws, the typed values are kept. Platform and version then
			// stay at their enum defaults.
			try
			{
				IBM.Data.Tools.db2vmdlx.Model model = IBM.Data.Tools.db2vmdlx.Model.createMaster(null);
				 fconn = model.getConnectionInfo(this.ConnectionName);
			}
			catch (Exception)
			{
				fconn = null;
			}
			// When the model knows the connection, its password, server and user replace the
			// values typed in the fields. Those fields are updated through the property setters.
			// The cache is saved without passwords (and users, unless the options save them): a
			// model that has none keeps the typed one.
			if (fconn != null)
			{
				if (fconn.Password != null && fconn.Password.Length != 0)
					this.Password = fconn.Password;
				// The model's server replaces the field without a null check. A null server then
				// shows localhost through the Server setter.
				this.Server = fconn.ServerName;
				if (fconn.UserName != null && fconn.UserName.Length != 0)
					this.UserID = fconn.UserName;
				server = this.Server;
				name = fconn.PlatformName;				
				version = fconn.PlatformVersion; 
			}
			// These setters and the ones above change the widget's own state, so composing the XML
			// also updates what the fields show.
			this.Platform = name.ToString();
			this.DBVersion = version.ToString();
			cstr += " " + CacheElem.DERIVED_DB_ALIAS.ToString() + "=\"" + this.DBAlias + "\" " +  
				CacheElem.DBCONNNAME.ToString() + "=\"" + this.ConnectionName + "\" " +  
                CacheElem.USERID_ATTR.ToString() + "=\"" + this.UserID  + "\" " +  
                CacheElem.PASSWORD_ATTR.ToString() + "=\"" + this.Password  + "\" " +  
                CacheElem.CONNSTRING.ToString() + "=\"" + this.ComposeTheConnectionString() + "\" " +  
				CacheElem.PLATFORMNAME.ToString() + "=\"" + this.Platform  + "\" " +  
				CacheElem.DB_VERSION_STRING.ToString() + "=\"" + this.DBVersion + "\" " +
				"SERVER=\"" + server + "\"" +
				"> <OS390OPTIONS/></" + CacheElem.CONNECTIONSTRING_ELEMENT_STRING + ">";

			return cstr;
		}

		/// <summary>
		/// this would be populated with the current connectionIdentifier. this could be the string that is composed
		/// of dbname:userId(server), or just the connection name. 
		/// </summary>
		private void ProcessSelectedText ()
		{
			// The combo text is the key into m_connectionXMLList. The SortedList indexer returns
			// null for an unknown name, and a blank name skips the lookup, so either case clears
			// the fields.
			this.ConnectionName = ConnectionComboBox.Text;
			XmlNode node = null;
			try
			{
				if ((ConnectionName == null) || (ConnectionName.Trim().Length == 0) )
				{
					node = null;
				}
				else
				{
					node = (XmlNode)m_connectionXMLList[ConnectionName];
				}
			}
			catch (Exception)
			{
				node = null;
			}
			_setTheConProperties(node);
		}

		/// <summary>
		/// CurrentConnectionXMLNode is set first, so Apply and HaveThingsBeenChanged always refer
		/// to the node being shown. A null node clears the identity fields but leaves version,
		/// platform, default owner and connection string as they were.
		/// </summary>
		private void _setTheConProperties(XmlNode node)
		{
			this.CurrentConnectionXMLNode = node;
			if (node == null)
			{
				this.ConnectionName = null;
				this.DBAlias = null;
				this.UserID = null;
				this.Password = null;
				this.Server = null;
				return;
			}

			this.ConnectionName =  Utilities.GetXmlAttribute (node, ".", CacheElem.DBCONNNAME.ToString());
			this.DBAlias =  Utilities.GetXmlAttribute (node, ".", CacheElem.DERIVED_DB_ALIAS.ToString());
			this.UserID =  Utilities.GetXmlAttribute (node, ".", CacheElem.USERID_ATTR.ToString());
			this.Password =  Utilities.GetXmlAttribute (node, ".", CacheElem.PASSWORD_ATTR.ToString());
			this.DBVersion =  Utilities.GetXmlAttribute (node, ".", CacheElem.DB_VERSION_STRING.ToString());
			this.Platform =  Utilities.GetXmlAttribute (node, ".", CacheElem.PLATFORMNAME.ToString());
			this.DefaultOwner =  Utilities.GetXmlAttribute (node, ".", CacheElem.DEFAULT_OWNER.ToString());
			this.Server = Utilities.GetXmlAttribute (node, ".", "SERVER");
			// Uses the same fallback order as ConnectionStringXML: the server key of the stored
			// connection string, otherwise localhost.
			if ((this.Server == null) || (this.Server.Trim().Length == 0))
			{
				string overConString = Utilities.GetXmlAttribute(node, ".", CacheElem.CONNSTRING.ToString());
				if ((overConString != null))
				{
					DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
					builder.ConnectionString = overConString;
					object otemp = "localhost";
					if (builder.TryGetValue("server", out otemp))
					{
						this.Server = otemp.ToString();
					}
					else
					{
						this.Server = "localhost";
					}
				}
				else
				{
					this.Server = "localhost";
				}
			}
			// This runs last because composing the connection string reads DBAlias, UserID,
			// Password and Server, which must already be loaded.
			this.ConnectionString = null;
		}

		/// <summary>
		/// Blank values are stored as null. The getter then returns null while the text box shows
		/// localhost, so callers treat null and localhost alike.
		/// </summary>
		public string Server
		{
			set 
			{ 
				if ((value != null) && (value.Trim().Length == 0))
				{
					value = null;
				}
				this.m_server = value;
				if ((value == null) || (value.Trim().Length == 0))
				{
					this.ServerTextField.Text = "localhost";
					return;
				}
				else
				{
					this.ServerTextField.Text = value;
				}

			}
			get { return this.m_server; }
		}
        /// <summary>
        /// When the model knows the connection and has a non-empty password, its stored string is
        /// used as it is. Otherwise the string is built from the fields, and a blank alias yields
        /// an empty string.
        /// </summary>
        public string ComposeTheConnectionString()
        {
            string cstring = null;
            ModelConn conn = null;
            try
            {
                Model model = Model.createMaster(null);
                conn = model.getConnectionInfo(ConnectionName);				
            }
            catch (Exception)
            {
                conn = null;
            }
            // The cache is saved without passwords: when the model has none, the fields (with the
            // typed password) make the string.
            if (conn != null && conn.Password != null && conn.Password.Length != 0)
            {
                cstring = conn.ConnString;
            }
            else
            {
                if (null == DBAlias || DBAlias.Trim().Length == 0)
                {
                    return "";
                }
                // For example, alias SAMPLE, user u1, password p and server host1 give
                // database=SAMPLE;user Id=u1;password=p;server=host1. The server part is left out
                // for localhost, in any case.
                cstring = "database=" + DBAlias + ";user Id=" + UserID + ";password=" + Password;
                if ((this.Server == null) || (this.Server.Trim().Length == 0))
                {
                }
                else
                {
                    if (!this.Server.ToLowerInvariant().Trim().Equals("localhost"))
                    {
                        cstring = cstring + ";server=" + Server;
                    }
                }
            }

            return cstring;
        }

        /// <summary>
        /// Returns null for a blank string or a string without an alias. On a cache match it
        /// returns the cached name and replaces dbAlias with the cached alias. Otherwise it builds
        /// alias:user(server) or alias(server), so database=SAMPLE;user Id=u1 gives
        /// SAMPLE:u1(localhost).
        /// </summary>
        public static string GetTheConnectionNameFromConnString(string connString, out string dbAlias, out string userID, out string userPassword, out string server)
        {
            dbAlias = null;
            userID = null;
            userPassword = null;
            server = null;

            string connName;
            if ((connString == null) || (connString.Trim().Length == 0))
            {
                return null;
            }
            Utilities.ParseTheConnectionString(connString, out dbAlias, out userID, out userPassword, out server);

			if ((dbAlias == null) || (dbAlias.Trim().Length == 0))
			{
				return null;
			}
			if ((server == null) || (server.Trim().Length == 0))
			{
				server = "localhost";
			}
			VSCache.Model model = VSCache.Model.createMaster();
			ModelConn conn;
			string matchStr;
			// The cache match receives an empty server for localhost, while the name built below
			// still shows localhost.
			string serverParam = server;
			if ((serverParam != null) && (serverParam.Trim().ToLowerInvariant().Equals("localhost")))
			{
				serverParam = "";
			}
			bool match = model.getConnectionMatch(serverParam, dbAlias, userID, out conn, out matchStr);
            if (!match)
            {
                connName = null;
            }
            else
            {
                connName = conn.ConnName.Trim();
                dbAlias = conn.DatabaseAliasName;
            }

			if ((connName == null) || (connName.Trim().Length == 0))
			{
				connName = dbAlias;
				if ((userID != null) && (userID.Trim().Length != 0))
				{
					connName = connName + ":" + userID + "(" + server + ")";
				}
				else
				{
					connName = connName + "(" + server + ")";
				}
			}
            return connName.Trim();
        }

        /// <summary>
        /// derive the connection name from the connection string of the current connection instance
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        private bool connectionStringParser(string connName)
        {
            // Returns false when there is no connection string or no name can be derived. When the
            // caller supplies connName, dbAlias stays null, so DBAlias is set to an empty string
            // and listeners receive null.
            DB2Connection db2con = this.DB2ConnectionInstance;
            if (null == db2con)
            {
                return false;
            }
            string connString = db2con.ConnectionString;
            if ((connString == null) || (connString.Trim().Length == 0))
            {
                return false;
            }

            string dbAlias = null;
            if ((connName == null) || (connName.Trim().Length == 0))
            {
                string userID, userPassword, server;
                connName = GetTheConnectionNameFromConnString(connString, out dbAlias, out userID, out userPassword, out server);
                if ((connName == null) || (connName.Trim().Length == 0))
                {
                    return false;
                }
            };
			this.ConnectionName = connName.Trim();
			// change the dbAliase to match the one that they have typed in..
			this.DBAlias = dbAlias;
			return true;
        }
        /// <summary>
        /// On success the XML is composed from the parsed fields and passed through
        /// ConnectionStringXML, which adds and selects the entry. On failure the fields are
        /// cleared, and SelectedIndex -1 makes the selection handler drop the current node.
        /// </summary>
        private void initFieldsFromDB2ConInstanceObject(string connName)
        {
			if (this.connectionStringParser(connName))
			{
				// update the connection XML part also...
				this.ConnectionStringXML = this.ComposeTheConXMLString();				
			}
			else
			{
				this.DBAlias = null;
				this.UserID = null;
				this.Password = null;
				this.ConnectionName = null;
				this.ConnectionComboBox.SelectedIndex = -1;

			}
        }
        /// <summary>
        /// set the attributes on the node
        /// </summary>
        /// <returns></returns>
        public bool Apply()
        {
			// Validates before writing, by delegating to Apply(true).
			return this.Apply(true);
        }

		/// <summary>
		/// this apply method is just a public method so that the wizard can call this
		/// </summary>
		/// <param name="validate"></param>
		/// <returns></returns>
		public bool Apply(bool validate)
		{

			// Returns false only when validation was requested, something changed and the
			// connection test failed. Otherwise the node is updated and true is returned.
			if (validate)
			{
				bool modified = this.HaveThingsBeenChanged();
				if (modified&&(!this.ValidateTheConnection(true)))
				{
					return false;
				}
			}
			// The string is recomposed from the current fields before it is written back to the
			// node.
			this.ConnectionString = this.ComposeTheConnectionString();
			try
			{
				IBM.Data.Tools.db2vmdlx.Model model = IBM.Data.Tools.db2vmdlx.Model.createMaster(null);

				ModelConn fconn = model.getConnectionInfo(this.ConnectionName);
				// If the model does not know the name, fconn is null and this throws. The catch
				// then keeps the field values as they are.
				DbPlatformVersion ver = fconn.PlatformVersion;
				DbPlatformName name = fconn.PlatformName;
				this.Platform = name.ToString();
				this.DBVersion = ver.ToString();
				if (fconn.Password != null && fconn.Password.Length != 0)
					this.Password = fconn.Password;
				this.ConnectionName = fconn.ConnName;
				
			}
			catch (Exception)
			{
			}

            // Without a selected node nothing is written, but Apply still returns true.
            if (this.CurrentConnectionXMLNode != null)
            {
                Utilities.SetXmlAttribute(this.CurrentConnectionXMLNode, ".", CacheElem.CONNSTRING.ToString(), this.ConnectionString);
                Utilities.SetXmlAttribute(this.CurrentConnectionXMLNode, ".", CacheElem.DBCONNNAME.ToString(), this.ConnectionName);
                Utilities.SetXmlAttribute(this.CurrentConnectionXMLNode, ".", CacheElem.DERIVED_DB_ALIAS.ToString(), this.DBAlias);
                Utilities.SetXmlAttribute(this.CurrentConnectionXMLNode, ".", CacheElem.USERID_ATTR.ToString(), this.UserID);
                Utilities.SetXmlAttribute(this.CurrentConnectionXMLNode, ".", CacheElem.PASSWORD_ATTR.ToString(), this.Password);

                Utilities.SetXmlAttribute(this.CurrentConnectionXMLNode, ".", CacheElem.PLATFORMNAME.ToString(), this.Platform);
                Utilities.SetXmlAttribute(this.CurrentConnectionXMLNode, ".", CacheElem.DB_VERSION_STRING.ToString(), this.DBVersion);
            }
            return true;
        }

		/// <summary>
		/// check if all the relevant attributes have been changed... to take care of the apply..
		/// 
		/// </summary>
		/// <returns></returns>
		public bool HaveThingsBeenChanged()
		{
			// Compares the current fields with the original clone of the same name. The !=
			// operator on strings compares values, and a missing original server is treated as
			// localhost.
			if (this.CurrentConnectionXMLNode == null)
			{
				return false;
			}
			// With no node or a blank name there is nothing to compare, so this reports no change.
			if ((this.ConnectionName == null) || (this.ConnectionName.Trim().Length == 0))
			{
				return false;
			}
			// Switching to another connection counts as a change, whatever the attributes hold.
			if (ConnectionName != m_originalConnectionName)
			{
				return true;
			}
			XmlNode orignode = (XmlNode)m_connectionXMLListOriginal[ConnectionName];
			if (ConnectionName != Utilities.GetXmlAttribute (orignode, ".", CacheElem.DBCONNNAME.ToString()))
			{
				return true;
			}
			if (DBAlias != Utilities.GetXmlAttribute (orignode, ".", CacheElem.DERIVED_DB_ALIAS.ToString()))
			{
				return true;
			}
			if (UserID != Utilities.GetXmlAttribute (orignode, ".", CacheElem.USERID_ATTR.ToString()))
			{
				return true;
			}

			if (Password != Utilities.GetXmlAttribute (orignode, ".", CacheElem.PASSWORD_ATTR.ToString()))
			{
				return true;
			}
            string orignodeserver = Utilities.GetXmlAttribute(orignode, ".", "SERVER");
			if ((orignodeserver == null) || (orignodeserver.Trim().Length == 0))
			{
				orignodeserver = "localhost";
			}		
			if (this.Server != orignodeserver)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// reset all the connection objects to the ones that we got at the start of the edit time
		/// if nothing has changed, nothing needs to be done
		/// </summary>
        public void Reset()
		{
			// undo the changes for this name
			if (this.CurrentConnectionXMLNode == null)
			{
				return;
			}
			// The original name is restored only when it is not blank. Setting the combo text
			// below may change the selection and let the selection handler apply the fields to the
			// node being left.
			if ((m_originalConnectionName != null) && (m_originalConnectionName.Trim().Length != 0))
			{
				this.ConnectionName = m_originalConnectionName;
			}
			this.ConnectionComboBox.Text = m_originalConnectionName;

			XmlNode orignode = (XmlNode)m_connectionXMLListOriginal[ConnectionName];
			// The edited node is replaced with a fresh clone of the original. Edits written by
			// that handler are discarded, and later Resets still have an untouched baseline.
			this.m_connectionXMLList.Remove(ConnectionName);
			this.m_connectionXMLList.Add(ConnectionName, orignode.Clone());

			// Reloads the fields from the restored node.
			this.ProcessSelectedText();
		}

			

		// this is just a temp connection Name..
		public string GenerateTheConnectionName()
		{
			// Prefers the DBCONNNAME attribute of the selected node. Otherwise the name is the
			// alias alone, or alias:user(server): alias SAMPLE, user u1 and server host1 give
			// SAMPLE:u1(host1), and a null server leaves empty parentheses.
			if (this.CurrentConnectionXMLNode != null)
			{
				this.ConnectionName = Utilities.GetXmlAttribute (this.CurrentConnectionXMLNode, ".", "DBCONNNAME");
				if ((this.ConnectionName != null) && (this.ConnectionName.Trim().Length != 0))
				{
					return ConnectionName;
				}
			}
			if ((this.UserID == null) || (this.UserID.Trim().Length == 0))
			{
				return this.DBAlias;
			}
			return this.DBAlias + ":" + this.UserID + "(" + this.Server + ")";

		}
        /// <summary>
        /// Apply(false) runs while CurrentConnectionXMLNode still points to the previous
        /// connection, so the fields being left are saved into that node before ProcessSelectedText
        /// switches to the new one.
        /// </summary>
        private void ConnectionComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.m_ignoreSelectedIndexChangedProperty)
            {
                return;
            }

            if (this.ConnectionComboBox.SelectedIndex == -1)
            {
                this.CurrentConnectionXMLNode = null;
                return;
            }

            this.Apply(false);
            ProcessSelectedText();

			// The DBAlias setter has already notified listeners during loading, so they hear the
			// new alias twice.
			if (this.dBAliasConnectionChangedListener != null)
			{
				dBAliasConnectionChangedListener(this, this.DBAlias);
			}
		}

		private void putUpAllTheLabels()
		{
			NewConBtn.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DAWIZARD_CONPAGE_NEWCON_BTN_LBL");
			// GUtilities.DBOperationInProgress is read only once, when the labels are set up, so
			// the button's enabled state is not updated later.
			NewConBtn.Enabled = GUtilities.DBOperationInProgress?false:true;
			
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("ConnectionName", m_conComboBoxLabel);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("DATABASE_NAME", labelDatabaseAlias);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("UserID", labelUserID);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("Password", labelPassword);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("TestConnection", BUTTON_TEST_CONN);
			IBM.Data.Tools.Utilities.Common.CNLS.loadStringControlText("SERVER_NAME", ServerLabelField);

			this.ConnectionComboBox.AccessibleName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("ConnectionName");
            this.ConnectionComboBox.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("ConnectionName");
			this.ServerTextField.AccessibleName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("SERVER_NAME");
            this.ServerTextField.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("SERVER_NAME");
			this.DataBaseNameField.AccessibleName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("DATABASE_NAME");
            this.DataBaseNameField.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("DATABASE_NAME");
			this.UserIDField.AccessibleName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("UserID");
            this.UserIDField.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("UserID");
			this.PasswordField.AccessibleName = IBM.Data.Tools.Utilities.Common.CNLS.loadString("Password");
            this.PasswordField.AccessibleDescription = IBM.Data.Tools.Utilities.Common.CNLS.loadString("Password");
		}

		// more about the y location..
		private void adjustTheYLocation(Control ctl)
		{
			ctl.Location = new Point(ctl.Location.X, ctl.Location.Y - UP_OFFSET);
		}

		#region TestConnection Section

		private void BUTTON_TEST_CONN_Click(object sender, System.EventArgs e)
		{
			ValidateTheConnection(true);
		}

		/// <summary>
		/// Builds a ModelConn from the current fields, passing a null server for blank or
		/// localhost, and tests it through DbUtil. A successful test also updates Platform and
		/// DBVersion, and the previous cursor is restored before any message box appears.
		/// </summary>
		public bool ValidateTheConnection(bool display)
		{
			DbPlatformName platformName = default(DbPlatformName);
			DbPlatformVersion version = default(DbPlatformVersion);
			string content = null;
			bool retVal = true;

			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			ModelConn connection = null;
			string errstr = null;
			try
			{
				string serverstr = this.Server;
				if ((serverstr==null)||(serverstr.Trim().Length == 0)||(serverstr.Trim().ToLowerInvariant().Equals ("localhost")))
				{
					serverstr = null;
				}
				connection = new ModelConn(this.ConnectionName, this.DBAlias, this.UserID, this.Password, this.DefaultOwner);
				connection.ServerName = serverstr;
				retVal = DbUtil.testConnection(connection, out platformName, out version, out content, out errstr);
				if (retVal)
				{
					this.Platform = platformName.ToString();
					this.DBVersion = version.ToString();
				}
			}
			catch (Exception)
			{
				retVal = false;
			}
			Cursor.Current = cursor;

			// errstr is shown only when the test returned false and produced error text. With
			// display false, no message box appears and only the return value reports the result.
			if (retVal || (String.IsNullOrEmpty(errstr)))
			{
				if (display)
				{
					System.Windows.Forms.MessageBox.Show(
						IBM.Data.Tools.Utilities.Common.CNLS.loadString("TestConnectionSucceeded"), 
						IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DAWIZARD_CONPAGE_CAPTION"));
				}
			}
			else
			{
				if (display)
				{
                    System.Windows.Forms.MessageBox.Show(
                        errstr,
						IBM.Data.Tools.Utilities.Common.CNLS.loadString("NMP_DAWIZARD_CONPAGE_CAPTION"));
				}
			}
			return retVal;
		}

		#endregion

		/// <summary>
		/// Copies typed text into UserID only when it differs, which keeps the setter's write-back
		/// to the text box from repeating.
		/// </summary>
		private void UserIDField_TextChanged(object sender, System.EventArgs e)
		{
			if ((this.UserID == null) || (!this.UserID.Equals(this.UserIDField.Text)))
			{
				this.UserID = this.UserIDField.Text;
			}
		}

		/// <summary>
		/// Copies typed text into Password only when it differs, for the same reason as the user ID
		/// handler.
		/// </summary>
		private void PasswordField_TextChanged(object sender, System.EventArgs e)
		{
			if ((this.Password == null) || (!this.Password.Equals(this.PasswordField.Text)))
			{
				this.Password = this.PasswordField.Text;
			}
		}

		/// <summary>
		/// Returns early when the text already equals DBAlias. Otherwise the alias is set and
		/// listeners are notified twice, once by the setter and once here.
		/// </summary>
		private void DataBaseNameField_TextChanged(object sender, System.EventArgs e)
		{
            if ((this.DBAlias != null) && (null != this.DataBaseNameField.Text))
            {
                if (this.DBAlias.Equals(DataBaseNameField.Text))
                {
                    return;
                }
            }
            this.DBAlias = this.DataBaseNameField.Text;
			if (dBAliasConnectionChangedListener != null)
			{
                dBAliasConnectionChangedListener(this, this.DBAlias);
			}
				
		}

		private void DB2ConStringEditorWidget_Load(object sender, EventArgs e)
		{
		}


	}
}
