/*
 * Shows an XML document as a tree and turns the selected tree node into an XPath-style pattern in
 * txtQuery. The document can come from a file, from a sample generated out of an XSD, from the
 * first non-null value of a table column, or from a schema registered in the database catalog.
 * Each load sets _xmlFileName and goes through LoadXmlFile and FillXmlDocument into Xml2Tree.
 * Xml2Tree builds the tree and records namespace declarations into _nsMgr, _hasNS, _hasDefNS and
 * the prefix lists. ClickAction, the context menu and query execution then read that shared state,
 * so a document has to be loaded before patterns or queries make sense. Edits to txtQuery raise
 * XMLPatternChanged unless chkLock is checked.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Resources;
using System.Text.RegularExpressions;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.GUI.Designers;
using Microsoft.Xml.XMLGen;
using System.Diagnostics;
using C1.Win.C1FlexGrid;
using System.Web;
using RenbeVio.XML;
using XmlSchema = System.Xml.Schema.XmlSchema;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// Control that builds XML patterns from a sample XML document or XML schema.
	/// </summary>
	public class XMLPatternGen : IBMVSWidgetManager
	{
		public VSCommand vsCmd;
		public VSConnection vsConn;
		/// <summary>
		/// openToolStripButton1_Click reads Table and keyWidget to fill TableName, SchemaName and
		/// ColumnName before the source dialog opens; when keyWidget is null that handler returns
		/// without showing anything.
		/// </summary>
		public IBM.Data.Tools.BravoZa.Table Table;
		public KeysListWidget keyWidget;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.CheckBox chkLock;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.CheckBox chkVrbose;
		private System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// Holds the attribute name/value pairs of the last selected node, keyed by attribute name,
		/// with each value still wrapped in its quotes; GetAttributes rebuilds it on each
		/// ClickAction and leaves out xmlns declarations.
		/// </summary>
		private Hashtable _attributes;
		/// <summary>
		/// Xml2Tree sets this when an element declares a default namespace; ClickAction then
		/// prefixes unprefixed element names with "def:".
		/// </summary>
		private bool _hasDefNS;
		private bool _hasNS;
		/// <summary>
		/// GetNodeLevel writes this and ClickAction reads it right after, so it only describes the
		/// node most recently measured.
		/// </summary>
		private bool _hasSiblings;
		/// <summary>
		/// One-based position of a node among earlier siblings with the same name, as counted by
		/// GetNodeLevel.
		/// </summary>
		private int _level;
		private string _nsDefPrefix;
		/// <summary>
		/// FillXmlDocument recreates this for each load, Xml2Tree adds prefix and URI pairs to it,
		/// and btnExecuteQuery_Click passes it to SelectNodes whenever _hasNS is set.
		/// </summary>
		private XmlNamespaceManager _nsMgr;
		private string _nsPrefix;
		private string _nsValue;
		private TreeNode _selectedNode;
		/// <summary>
		/// Lines of "Prefix = p : Uri = u" that btnShowNamespaces_Click displays; an empty string
		/// means no declaration was seen.
		/// </summary>
		private string _strNamespaces;
		private XmlDocument _xmlDoc;
		private string _xmlFileName;
		private string _xmlSchemaFileName;
		/// <summary>
		/// Text of the root node placed at the top of both the document tree and the query result
		/// tree.
		/// </summary>
		private string _xmlString;
		/// <summary>
		/// The pattern built by ClickAction; ctxAttr_Click appends attribute steps to it, so
		/// repeated attribute clicks keep lengthening it until the next node selection rebuilds it.
		/// </summary>
		private string _xPathExp;
		private BooleanOp boolOperation;
		private System.Windows.Forms.Button btnCSCode;
		private System.Windows.Forms.Button btnExecuteQuery;
		private System.Windows.Forms.Button btnLoadXmlFile;
		private System.Windows.Forms.Button btnNotepad;
		private System.Windows.Forms.Button btnOpenFile;
		private System.Windows.Forms.Button btnSelXPath;
		private System.Windows.Forms.Button btnShowHelp;
		private System.Windows.Forms.Button btnShowNamespaces;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu ctxAttr;
		/// <summary>
		/// While false, clicks, key releases and the context menu rebuild the pattern; every load
		/// and every failed query sets it back to false.
		/// </summary>
		private bool isContextNode;
		private bool isVerbose;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// FillXmlDocument replaces these three lists with new ListBox objects on every load, so a
		/// reference kept from an earlier load still shows the old entries.
		/// </summary>
		public System.Windows.Forms.ListBox Namespaces;
		public System.Windows.Forms.ListBox XmlIndexNameSpaces;
		/// <summary>
		/// Entries are added here and to XmlIndexNameSpaces in the same step, so index i in this
		/// list names the prefix of entry i in the other, which LookupNameSpacebyPrefix depends on.
		/// </summary>
		public System.Windows.Forms.ListBox XmlIndexNamePrefix;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem mnuAbbreviate;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.MenuItem mnuGenCode;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuLoad;
		private System.Windows.Forms.MenuItem mnuNotepad;
		private System.Windows.Forms.MenuItem mnuOpen;
		private System.Windows.Forms.MenuItem mnuShowHelp;
		private System.Windows.Forms.MenuItem mnuVerbose;
		private System.Windows.Forms.OpenFileDialog openXmlFile;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Button btnGenSample;
		/// <summary>
		/// ClickAction clears this on each run and sets it only when it adds the default-namespace
		/// prefix to an element name.
		/// </summary>
		public bool XMLPatternHasNameSpace;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TreeView _treeResult;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TreeView tvwResult;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RichTextBox rtSource;
		public System.Windows.Forms.RichTextBox txtQuery;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton openToolStripButton1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripTextBox xmlFileButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripDropDownButton helpToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem useSekectedPathToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripButton printToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
		private System.Windows.Forms.ToolStripButton cutToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.TextBox txtXmlFileName;

		public string ColumnName = "";
		public string TableName = "";
		public string SchemaName = "";
		/// <summary>
		/// getXMLFromColumn writes Sample.xml into this folder and creates the folder if needed;
		/// the other loaders use GetTempDir instead.
		/// </summary>
		private string XSDDIR = @"C:\VSNETTEMPDIR";
		/// <summary>
		/// Set by ClickAction to the XmlIndexNameSpaces entry for the default prefix, which has the
		/// form def="uri" rather than the bare URI.
		/// </summary>
		public string XMLPatternSelectedNameSpace = "";
		public XMLPatternGen()
		{
			//
			// Required for Win Form Designer support
			//
			_xmlDoc = new XmlDocument();
			// With no resolver, loading does not fetch DTDs or other external resources named in
			// the document.
			_xmlDoc.XmlResolver = null;
            _xmlString = "<?xml version=\"1.0\"?>";			 
      		_attributes = new Hashtable();
			isContextNode = false;
			isVerbose = false;
			boolOperation = new BooleanOp();

			components = null;
			// InitializeComponent has to run before txtXmlFileName is read below; the designer
			// gives that box no text, so _xmlFileName starts empty and MainForm_Load loads
			// nothing.
			InitializeComponent();
			_xmlFileName = txtXmlFileName.Text;
			//
			//Select MenuItem radio button
			//
			mnuVerbose.RadioCheck = true;
			mnuAbbreviate.RadioCheck = true;
			mnuAbbreviate.Checked = true;
			_treeResult.Dock = DockStyle.Fill;
			tvwResult.Dock = DockStyle.Fill;
			txtQuery.Width = txtQuery.Width - 6;
			// The attribute context menu is attached here; _treeResult_AfterSelect later swaps it
			// out for text, CDATA and comment nodes and back for the others.
			_treeResult.ContextMenu = ctxAttr;
			_treeResult.ShowNodeToolTips = false;
			button1.Text = CNLS.loadString("BROWSE");
			tabPage1.Text = CNLS.loadString("XML_TREE");
			tabPage2.Text = CNLS.loadString("QUERY_RESULT");
			tabPage3.Text = CNLS.loadString("VIEW_SRC");
			chkVrbose.Text= CNLS.loadString("XML_VERBOSE");
			chkLock.Text= CNLS.loadString("XML_LC");
			label2.Text=CNLS.loadString("XPATH_PATTERN");
		}

		/// <summary>
		/// Static prefix that RecurseExternals joins to each include's file name; with the default
		/// empty value the file name alone is passed to the reader.
		/// </summary>
		public static string CurrentDirectoryPath = "";

		#region Event Handler
		/// <summary>
		/// XMLPatternChanged is raised from txtQuery_TextChanged unless chkLock is checked;
		/// XMLDocumentLoaded is raised once a new tree has been built by FillXmlDocument.
		/// </summary>
		public event XMLPatternChangedEventHandler XMLPatternChanged;
		public event XMLDocumentLoadedEventHandler XMLDocumentLoaded;
		public delegate void XMLPatternChangedEventHandler(object sender, System.EventArgs e);
		public delegate void XMLDocumentLoadedEventHandler(object sender, System.EventArgs e);
		#endregion
		#region Event Handler Functions
		/// <summary>
		/// Rebuilds the pattern after keyboard navigation, matching what a mouse click does; any
		/// exception is swallowed so a key press never surfaces an error.
		/// </summary>
		private void _treeResult_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				if (isContextNode == false)
				{
					ClickAction();
				}
			}
			catch
			{
				// Ignore
			}
		}

		/// <summary>
		/// Adds a separator and a "Select All &lt;name&gt; elements" submenu whose single item
		/// reads "//" plus the element name, for example "//def:book" for "&lt;book id=\"1\"&gt;"
		/// when a default namespace exists. Clicking it copies that text into txtQuery. The text
		/// items are added in a second try, so a failure in the first block still leaves them in
		/// the menu.
		/// </summary>
		private void AddAllElementsMenu()
		{
			try
			{
				ctxAttr.MenuItems.Add(new MenuItem("-"));
				MenuItem allElementsItem = new MenuItem("Select All <" + MatchRegex(_treeResult.SelectedNode.Text) + "> elements");

				if (_hasDefNS)
					allElementsItem.MenuItems.Add(new MenuItem("//" + DisplayForm.GetElementName(_nsDefPrefix + ":", MatchRegex(_treeResult.SelectedNode.Text)), new EventHandler(mnuSelectElements_Click)));
				else
					allElementsItem.MenuItems.Add(new MenuItem("//" + DisplayForm.GetElementName("", MatchRegex(_treeResult.SelectedNode.Text)), new EventHandler(mnuSelectElements_Click)));
				ctxAttr.MenuItems.Add(allElementsItem);
			}
			catch
			{
				//ignore
			}
			try
			{
				AddTextELement();
			}
			catch (Exception)
			{

			}
		}
		/// <summary>
		/// Adds one item per key of _attributes, labelled with the attribute name alone; Hashtable
		/// enumeration order is unspecified, so items need not follow document order.
		/// </summary>
		private void AddAttributesMenu(Menu.MenuItemCollection mnuColl, EventHandler e)
		{
			IDictionaryEnumerator myEnumerator = _attributes.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				string itemValue = "";
				MenuItem mitem = new MenuItem(myEnumerator.Key.ToString() + itemValue, e);
				mnuColl.Add(mitem);
			}
		}
		/// <summary>
		/// Serializes the connection's DataConn to XML for the source dialog's schema drop-down; it
		/// returns an empty string when there is no connection, no DataConn or any exception.
		/// </summary>
		private string getDataConnXML()
		{
			if (vsConn == null)
			{
				return "";
			}
			string strXML = "";

			try
			{
				DataConn dconn = vsConn.DataConn;
				if (dconn != null)
				{
					XmlDocument doc = XmlObjectUtil.CreateXmlDocument(dconn);
					if (doc != null)
						strXML = doc.InnerXml;
				}
			}
			catch
			{
			}
			return  strXML; 
		}
		/// <summary>
		/// Runs two catalog queries: the first finds the object id by name, and also by schema
		/// except on OS390, whose catalog tables have different names. The second returns the
		/// components of that id that have hierarchy type 'P' and status 'C'. Quotes are doubled so
		/// a name such as O'Neil becomes O''Neil inside the literal. When the first query finds no
		/// row, Rows[0] throws and the catch shows the message and returns null.
		/// </summary>
		private System.Data.DataTable getXSRDataTable(string objectschema,string objectname,VSConnection vsConn, out string id)
		{
			DataTable dt = null;
			id="";
			if (vsConn == null)
			{
				MessageBox.Show("Connection is null");
				return null;
			}
			string strselect = "";
			try
			{
				string safeName = (objectname ?? "").Replace("'", "''");
				string safeSchema = (objectschema ?? "").Replace("'", "''");
				string impPlatform = vsConn.DataConn.DbPlatformName;
                if (impPlatform.ToUpperInvariant() == "OS390")
                {
                    strselect = "select XSROBJECTID from sysibm.xsrobjects where XSROBJECTNAME='" + safeName+"'";
                }
                else
                {
                    strselect = "select XSROBJECTID from sysibm.sysxsrobjects where XSROBJECTNAME='" + safeName+"'"+" and  XSROBJECTSCHEMA ='"+ safeSchema + "'";
                }
				VSCommand cmd = vsConn.CreateCommand(strselect,CommandType.Text);
				dt = cmd.GetDataTable(VSTransactionOption.None);
				// The id comes from the first row; on OS390 the schema is not part of the filter,
				// so the first object with that name is the one used.
				id = dt.Rows[0][0].ToString();
                if (impPlatform.ToUpperInvariant() == "OS390")
                {
                    strselect = "SELECT SYSIBM.XSROBJECTCOMPONENTS.COMPONENT FROM  SYSIBM.XSROBJECTCOMPONENTS, SYSIBM.XSROBJECTHIERARCHIES, SYSIBM.XSROBJECTS WHERE " + 
                        "       SYSIBM.XSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND " + 
                        "                         SYSIBM.XSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.XSROBJECTS.XSROBJECTID AND " + 
                        "                         (SYSIBM.XSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.XSROBJECTS.STATUS = 'C') AND " + 
                    " SYSIBM.XSROBJECTS.XSROBJECTID ="+id;
                }
                else
                {
                    strselect = "SELECT SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT FROM  SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS WHERE " +
                        "       SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND " +
                        "                         SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND " +
                        "                         (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S') and " +
                    " SYSIBM.SYSXSROBJECTS.XSROBJECTID =" + id;
                } 
				cmd = vsConn.CreateCommand(strselect,CommandType.Text);
				dt = cmd.GetDataTable(VSTransactionOption.None);
			}
			catch (Exception e)
			{
				// The inner exception's message is preferred because it usually carries the
				// provider's own error text.
				string msg = "";
				if (e.InnerException != null)
				{
					msg = e.InnerException.Message;
				}
				else
				{
					msg = e.Message;
				}
				
				MessageBox.Show(msg,CNLS.loadString("DATA_VIEW_ERROR")); 
				return null;
			}
			return dt;
		}
		/// <summary>
		/// Builds a query for one non-null value of the column, schema-qualified when SchemaName is
		/// set. For example, SchemaName S, TableName T and ColumnName C give "Select C from S.T
		/// where C is not null  FETCH FIRST 1 ROW ONLY". No matching row yields a table with zero
		/// rows, and any failure shows a message and returns null.
		/// </summary>
		private DataTable getDataTable()
		{
			DataTable dt = null;
			if (vsConn == null)
			{
				MessageBox.Show("Connection is null");
				return null;
			}	
			string strselect = "";
			try
			{		
				if (SchemaName.Length > 0)
				{// fixed for DB2 for 390
					strselect = "Select " + ColumnName + " from " + SchemaName + "." + TableName + " where " + ColumnName +
						" is not null " + " FETCH FIRST 1 ROW ONLY";
				}
				else
				{
					strselect = "Select " + ColumnName + " from " + TableName + " where " + ColumnName + 
						" is not null " + " FETCH FIRST 1 ROW ONLY";
				}
			
                
				VSCommand cmd = vsConn.CreateCommand(strselect, System.Data.CommandType.Text);
                DataSet ds = new DataSet();

                // Constraint checking is switched off on the DataSet before the reader's rows are
                // loaded into the new table.
                ds.EnforceConstraints = false;
                System.Data.Common.DbDataReader rdr = null;
                rdr = cmd.ExecuteReader().DbDataReaderInst;
                dt = ds.Tables.Add();

                dt.Load(rdr);
			}
			catch (VSCommandException cmdEx)
			{
				if (cmdEx.InnerException != null && cmdEx.InnerException.Message != null)
				{
					MessageBox.Show(cmdEx.InnerException.Message,CNLS.loadString("DATA_VIEW_ERROR")); 
					return null;
				}
				else
				{
					MessageBox.Show(cmdEx.Message,CNLS.loadString("DATA_VIEW_ERROR")); 
					return null;
				}
			}
			catch (Exception e)
			{
				if (e.InnerException != null && e.InnerException.Message != null)
				{
					MessageBox.Show(e.InnerException.Message,CNLS.loadString("DATA_VIEW_ERROR")); 
					return null;
				}
				else
				{
					MessageBox.Show(e.Message,CNLS.loadString("DATA_VIEW_ERROR")); 
					return null;
				}
			}
			return dt;
		}
		/// <summary>
		/// Loads a registered schema. It takes the first component row, writes it to Sample.xsd in
		/// the temp directory, writes any included components beside it, then builds the tree from
		/// a sample generated from the schema. Any failure, including no rows, shows the error and
		/// leaves the tree unchanged.
		/// </summary>
		private void getXMLFromXSR(string objectschema,string objectname)
		{
			try
			{
				byte[] b = new byte[0];
				string xsroid="";
				DataTable dt = getXSRDataTable(objectschema,objectname, vsConn, out xsroid);
				if (dt == null)
				{
					return;
				}
				// Only the first component row is used, and its value is cast to a byte array.
				b = dt.Rows[0][0] as Byte[];
				
				int intDataSize = b.GetUpperBound(0);
				string tmpFile = GetTempDir() + "Sample.xsd";

				string strdocDBID = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";	

				string strxsd;
				System.Text.UTF8Encoding txt = new System.Text.UTF8Encoding();
				// Decoded as UTF-8, without a leading byte order mark.
				strxsd = txt.GetString(b).TrimStart('\uFEFF');
				
				// A blank schema returns quietly and leaves the current tree as it is.
				if (strxsd.Trim().Length==0)
				{
					return;
				}
				// A declaration is added in front when the text has none, so the saved file always
				// starts with one.
				if (strxsd.IndexOf("<?xml version=") < 0)
				{
					strxsd = strdocDBID + strxsd;
				}
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;

				doc.LoadXml(strxsd);
				doc.Save(tmpFile);
				// The saved file is read back only to learn whether the schema has includes.
				XmlSchema xsdSchema = ReadSchema(tmpFile, null);
				if (xsdSchema.Includes.Count > 0)
				{
					// The included components are written into the temp folder before
					// LoadXmlSchema runs, so the files they name exist beside Sample.xsd when the
					// schema is processed.
					generateDependentXsdFiles(xsroid );
				}
				this.LoadXmlSchema(tmpFile);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,"XML Pattern");
			}
		}
		/// <summary>
		/// Does nothing on OS390. Otherwise it reads the OBJECTINFO XML of the object and, for each
		/// schemaLocation element whose parent has a docID attribute, fetches that component. Each
		/// component is written by getVisualizer under the schemaLocation text as the file name in
		/// the temp folder. "//schemaLocation" matches only elements that are in no namespace, as
		/// XPath 1.0 names without a prefix do.
		/// </summary>
		private void generateDependentXsdFiles(string id)
		{
			string fname="";

			string compid;
			string sql1="";
			
			string impPlatform = vsConn.DataConn.DbPlatformName;
            if (impPlatform.ToUpperInvariant() == "OS390")
            {
                return;
            }
            sql1= "SELECT   XSROBJECTID, OBJECTINFO FROM SYSIBM.SYSXSROBJECTS WHERE (XSROBJECTID =" + id + ")";
			VSCommand cmd1 = vsConn.CreateCommand(sql1);
			DataTable dt2=cmd1.GetDataTable();
			// The second column is OBJECTINFO; a null or empty value means there is nothing to
			// write.
			string xmlschemacol = dt2.Rows[0][1] as string;
			
			if (xmlschemacol == null || xmlschemacol.Length==0)
				return;
			byte[] b1 = new byte[0];
			
			XmlDocument dd = new XmlDocument();
			dd.XmlResolver = null;
			dd.LoadXml(xmlschemacol);
			string schLoc="";
			
			// The node list is evaluated again on every use inside this loop; each evaluation
			// returns the same nodes in the same order.
			for (int i=0;i<dd.SelectNodes("//schemaLocation").Count;i++)
			{
					if (dd.SelectNodes("//schemaLocation")[i].ParentNode.SelectSingleNode("@docID") != null)
					{
						schLoc= dd.SelectNodes("//schemaLocation")[i].InnerText;
						compid = dd.SelectNodes("//schemaLocation")[i].ParentNode.SelectSingleNode("@docID").InnerText;
						// A location with empty text is skipped even when it has a docID.
						if (schLoc.Length > 0)
						{
							sql1= "SELECT  COMPONENT FROM  SYSIBM.SYSXSROBJECTCOMPONENTS  WHERE  (XSRCOMPONENTID = " + compid + ")";
							VSCommand cmd3 = vsConn.CreateCommand(sql1);
							DataTable dt3=cmd3.GetDataTable();
							b1 = new byte[0];
							b1 = dt3.Rows[0][0] as Byte[];
							getVisualizer(out fname,b1,schLoc );
							schLoc="";
							compid = "";
						}
					}
			}

		}
		/// <summary>
		/// Decodes the bytes as UTF-8, adds a declaration if missing, and loads them with
		/// whitespace preserved. Any existing file of that name in the temp folder is removed, and
		/// the document is saved there. It returns the document in all cases; srcfilename is set
		/// only when the save succeeded.
		/// </summary>
		private XmlDocument getVisualizer(out string srcfilename, byte[] byteData, string name) 
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			srcfilename = "";
			try 
			{

				int intDataSize = byteData.GetUpperBound(0);

				string strdocDBID = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";	

						string str;
						System.Text.UTF8Encoding txt = new System.Text.UTF8Encoding();
						str = txt.GetString(byteData).TrimStart('\uFEFF');
						// Decoded as UTF-8, without a leading byte order mark. A string shorter
						// than three characters throws here and ends in the catch with
						// srcfilename left empty.
						if(str.Substring(0,3)=="???")
						{
							// The three leading question marks are cut off, so "???<a/>" becomes
							// "<a/>".
							str = str.Substring(3,str.Length-3);
						}
	                    if (str.IndexOf("<?xml version=") < 0)
	                    {
	                        str = strdocDBID  + str;
	                    }
						doc.PreserveWhitespace =true;
						doc.LoadXml(str);
						string file1 = GetTempDir() + "\\" + name;


						try
						{
							// The read-only flag is cleared first so that Delete can remove the
							// file; if clearing or deleting fails the error is ignored and the
							// Save below decides the outcome.
							System.IO.FileInfo file2 = new FileInfo(file1);
                            file2.IsReadOnly = false;
                            System.IO.File.Delete(file1);
						}
						catch
						{
						}
						doc.Save( file1);
						srcfilename = file1;
			}
			catch 
			{
				return doc;
			}
			return doc;
		}
		/// <summary>
		/// Writes the first non-null column value to Sample.xml in XSDDIR and returns that path. It
		/// returns an empty string for a blank value and for any failure. A null table and a value
		/// that is not a string both throw inside the try: the cast with as gives null, and the
		/// Trim call then fails.
		/// </summary>
		private string getXMLFromColumn()
		{
			string filename="";
			try
			{
				string xmlData="";
				
				DataTable dt = getDataTable();
				xmlData = dt.Rows[0][0] as string;
				try
				{
					if (!Directory.Exists(XSDDIR))
					{
						Directory.CreateDirectory(XSDDIR);
					}
				}
				catch
				{
				}
				string filename1 = XSDDIR + "\\" + "Sample.xml";

				// you must have an xml processing instruction for the XmlDocument to 
				// load the string without exception
				string strdocID = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";			

				if (xmlData.Trim().Length==0)
				{
					return "";
				}
				// cross platform compitable format 
				if (xmlData.IndexOf("<?xml version=") < 0)
				{
					xmlData = strdocID + xmlData;
				}

				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				
				doc.LoadXml(xmlData);
				doc.Save(filename1);
				filename = filename1;
				return filename;
			}
			catch
			{
			}
			return filename;
		}
		/// <summary>
		/// Path.GetTempPath ends with a directory separator, so callers append file names straight
		/// to it.
		/// </summary>
		public static string GetTempDir()
		{
			return  Path.GetTempPath();
		}
		/// <summary>
		/// Builds the text of a C# method that loads the current file and runs txtQuery through
		/// SelectNodes. When the document declared namespaces, each prefix in _nsMgr that has a
		/// namespace becomes an AddNamespace line; for example, prefix def with URI u gives
		/// nsMgr.AddNamespace("def","u");. Without namespaces the whole text is rebuilt in the
		/// shorter form.
		/// </summary>
		private void btnCSCode_Click(object sender, System.EventArgs e)
		{
			string strpath = _xmlFileName;
			string strQuery = txtQuery.Text;
			string lineSep = "\r\n"; 

			string csharpString =
				"using System;" + lineSep +
				"using System.Xml;" + lineSep +
				"using System.Xml.XPath;"  + lineSep +
				"public static void RunXPath()" + lineSep +
				"{" + lineSep +
				"XmlDocument xmlDoc = new XmlDocument();" + lineSep +
				"xmlDoc.Load(@\"" + strpath + "\");" + lineSep + "" ;
			if (_hasNS)
			{
				csharpString += "XmlNamespaceManager nsMgr= new XmlNamespaceManager(xmlDoc.NameTable);" + lineSep;
				foreach (string pre in _nsMgr)
				{
					if (_nsMgr.HasNamespace(pre))
					{
						String uri = _nsMgr.LookupNamespace(pre);
						csharpString = csharpString + "nsMgr.AddNamespace(\"" + pre + "\",\"" + uri + "\");" + lineSep + "";
					}
				}
				csharpString = csharpString +
					"XmlNodeList nodes = xmlDoc.SelectNodes(\"" +
					strQuery + "\",nsMgr);" + lineSep +
					"foreach(XmlNode node in nodes)" + lineSep +
					"{" + lineSep +
					"// Do anything with node" + lineSep +
					"Console.WriteLine(node.OuterXml);" + lineSep +
					"}" + lineSep +
					"}";
			}
			else
			{
				csharpString = 
					"using System;" + lineSep +
					"using System.Xml;" + lineSep +
					"using System.Xml.XPath;"  + lineSep +
					"public static void RunXPath()" + lineSep +
					"{" + lineSep +
					"XmlDocument xmlDoc = new XmlDocument();" + lineSep +
					"xmlDoc.Load(@\"" + strpath + "\");" + lineSep +
					"XmlNodeList nodes = xmlDoc.SelectNodes(\"" +
					strQuery + "\");" + lineSep +
					"foreach(XmlNode node in nodes)" + lineSep +
					"{" + lineSep +
					"// Do anything with node" + lineSep +
					"Console.WriteLine(node.OuterXml);" + lineSep +
					"}" + lineSep +
					"}";
			}
		}
		/// <summary>
		/// Runs txtQuery against the document element, with _nsMgr when namespaces were declared,
		/// and copies each match into tvwResult through Xml2Tree. Because Xml2Tree is shared with
		/// the main tree, xmlns attributes on matched elements are recorded again into _nsMgr and
		/// the namespace lists. An empty query returns with nothing changed. When no document is
		/// loaded, the null document element fails inside the try and is reported as a query error.
		/// </summary>
		private void btnExecuteQuery_Click(object sender, System.EventArgs e)
		{
			if (txtQuery.Text.Trim().Length == 0)
			{
				return;
			}
			btnSelXPath.Enabled = false;
			tvwResult.BeginUpdate();
			tvwResult.Nodes.Clear();
			XmlNode node = _xmlDoc.DocumentElement;
			TreeNode tNode = new TreeNode(_xmlString);
			tvwResult.Nodes.Add(tNode);
			XmlNodeList nodelist = null;
			try
			{
				if (_hasNS)
				{
					// The namespace manager is required here because XPath has no default
					// namespace: elements in one can only be matched through a prefix such as def.
					nodelist = node.SelectNodes(txtQuery.Text, _nsMgr);
				}
				else
				{
					nodelist = node.SelectNodes(txtQuery.Text);
				}
				statusBar.Text = "XPath Query -- Elapsed time: ";
				for (int intKey = 0; intKey < nodelist.Count; intKey++)
				{
					Xml2Tree(tNode, nodelist[intKey]);
				}
			}
			catch( Exception query )
			{
				tvwResult.EndUpdate();
				MessageBox.Show("Error in XPath Query:" + query.Message,"XML Pattern");
				btnSelXPath.Enabled = true;
				isContextNode = false;
	    	    return;
		    }
			tvwResult.EndUpdate();
			tNode.Expand();
			tabControl1.TabPages[1].Select();
			// When this runs while another tab is shown, SelectTab(1) raises SelectedIndexChanged,
			// whose handler calls this method again; the inner call finds tab 1 already selected,
			// so the repetition stops there.
			TabControlEventArgs evn = new TabControlEventArgs(tabControl1.TabPages[1], 1, TabControlAction.Selected);
			tabControl1_Selected(this, evn);
			tabControl1.TabIndex = 1;
			tabControl1.SelectTab(1);
		}
		private void btnLoadXmlFile_Click(object sender, System.EventArgs e)
		{
			OpenXmlFile(false);
		}
		private void btnNotepad_Click(object sender, System.EventArgs e)
		{
			OpenNotePad(_xmlFileName);
		}
		private void btnOpenFile_Click(object sender, System.EventArgs e)
		{
			OpenXmlFile(true);
		}
		private void btnShowHelp_Click(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Copies whatever text statusBar holds into the pattern box; the load and query paths
		/// overwrite that text with their own messages.
		/// </summary>
		private void btnSelXPath_Click(object sender, System.EventArgs e)
		{
			txtQuery.Text = statusBar.Text;
		}
		private void btnShowNamespaces_Click(object sender, System.EventArgs e)
		{
			string strMsg;
			if (_strNamespaces != "")
			{
				strMsg = _strNamespaces + "\n" + "'def' is the prefix of Default Namespace";
			}
			else
			{
				strMsg = "No namespaces";
			}
			MessageBox.Show(strMsg,"XML Pattern");
		}
		/// <summary>
		/// Expands or collapses the whole document tree to follow the check box.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBox1.Checked)
			{
				_treeResult.ExpandAll();
			}
			else
			{
				_treeResult.CollapseAll();
			}
		}
		/// <summary>
		/// Walks from the selected node up to, but not including, the root node, building _xPathExp
		/// from the end toward the front. Element nodes, whose text starts with "&lt;" and ends
		/// with "&gt;", are prepended with a position step when same-named siblings exist. Other
		/// nodes add DisplayForm.GetTextName(). For the second &lt;b&gt; under &lt;a&gt;, the steps
		/// give "b[...]/", then "a/b[...]/", and finally "/a/b[...]" once the leading slash is
		/// added and the trailing one removed.
		/// </summary>
		private void ClickAction()
		{
			if (_treeResult.Nodes.Count == 0)
			{
				return;
			}
			XMLPatternHasNameSpace = false;
	        if (isContextNode == false) 
		    {
				TreeNode tNode = _treeResult.SelectedNode;
				if (tNode != null)
				{
					_xPathExp = "";
					// The loop stops at the node with no parent, which is the root node labelled
					// with _xmlString, so that label never enters the pattern.
					while (tNode.Parent != null)
					{
						if ( tNode.Text.StartsWith("<") && tNode.Text.EndsWith(">"))
						{
							// GetNodeLevel is called for every ancestor and resets _hasSiblings
							// each time, so each step's predicate depends only on that node's own
							// siblings.
							_level = GetNodeLevel(tNode);
							string strNamespace = "";
							string nodeName = MatchRegex(tNode.Text);
							// Only names without a colon get the default prefix; names such as
							// "x:item" keep the prefix they already have.
							if (_hasDefNS && nodeName.IndexOf(":",0,nodeName.Length) == -1)
							{
								strNamespace = _nsDefPrefix + ":";
								XMLPatternHasNameSpace = true;
								XMLPatternSelectedNameSpace = LookupNameSpacebyPrefix(_nsDefPrefix);
							}

							if (_hasSiblings)
							{
								_xPathExp = DisplayForm.GetElementName(strNamespace,nodeName) + "[" + DisplayForm.GetPositionName(_level) + "]/" + _xPathExp;
							}
							else
							{
								_xPathExp = DisplayForm.GetElementName(strNamespace,nodeName) + "/" + _xPathExp;
							}
						} 
						else
						{
							_xPathExp += DisplayForm.GetTextName();
						}
						tNode = tNode.Parent;
					}
					_xPathExp = "/" + _xPathExp;
					if (_xPathExp.EndsWith("/"))
						_xPathExp = _xPathExp.Remove(_xPathExp.Length-1,1);
					// _attributes is taken from the selected node, not from the ancestors, because
					// attribute steps are always appended at the end of the pattern.
					_attributes = GetAttributes(_treeResult.SelectedNode.Text);
					txtQuery.Text = _xPathExp;
				}
			}
		}
		/// <summary>
		/// Returns the XmlIndexNameSpaces entry at the same index as the first matching prefix, in
		/// the form def="uri", or an empty string for a blank or unknown prefix.
		/// </summary>
		public string LookupNameSpacebyPrefix(string prefix)
		{
			if (prefix.Trim().Length == 0)
			{
				return "";
			}
			for (int intkey=0;intkey < XmlIndexNamePrefix.Items.Count; intkey++)
			{
				if (XmlIndexNamePrefix.Items[intkey].ToString()==prefix)
				{
					return XmlIndexNameSpaces.Items[intkey].ToString();
				}
			}
			return "";
		}
		/// <summary>
		/// Colours every descendant of the node, but not the node itself.
		/// </summary>
		private void ColorizeChildNodes(TreeNode tNode, Color c )
		{
			foreach( TreeNode tn in tNode.Nodes )
			{
				ColorRecursive( tn, c );
			}
		}
		private void ColorRecursive( TreeNode treeNode, Color c ) 
		{
			treeNode.BackColor = c;
			
			foreach( TreeNode childNode in treeNode.Nodes )
			{
				ColorRecursive( childNode, c );
			}
		}

		/// <summary>
		/// The menu item's text is the attribute name, so clicking "id" appends "/" plus
		/// DisplayForm's form of that name to the current pattern.
		/// </summary>
		private void ctxAttr_Click(object sender, System.EventArgs e)
		{
			_xPathExp = _xPathExp + "/" + DisplayForm.GetAttrName(((MenuItem)sender).Text);
			txtQuery.Text = _xPathExp;
		}
		/// <summary>
		/// Rebuilds the menu on every popup. The root node gets an empty menu, and a missing
		/// selection throws, is swallowed and leaves the menu empty. The order is attributes, the
		/// select-all-elements submenu, the text submenu, and finally the attribute-value submenu.
		/// GetNodeLevel is called only for its effect on _hasSiblings; its return value is not
		/// used.
		/// </summary>
		private void ctxAttr_Popup(object sender, System.EventArgs e)
		{
			try
			{
				ctxAttr.MenuItems.Clear();
				if (!isContextNode)
				{
					if (_treeResult.SelectedNode.Parent != null)
					{
						AddAttributesMenu(ctxAttr.MenuItems, new EventHandler(ctxAttr_Click));
						AddAllElementsMenu();
						GetNodeLevel(_treeResult.SelectedNode);
						if (_attributes.Count > 0)
						{
							MenuItem selectAttrValueItem = new MenuItem("Select All " + MatchRegex(_treeResult.SelectedNode.Text) + "(s) for");
							AddAttributesMenu(selectAttrValueItem.MenuItems, new EventHandler(mnuSelectAttributeValue_Click));
							ctxAttr.MenuItems.Add(selectAttrValueItem);
						}
					}
				}
			}
			catch
			{
				//ignore
			}
		}
		/// <summary>
		/// Adds a separator and a "Select Text" submenu whose two items append their own text to
		/// txtQuery.
		/// </summary>
		private void AddTextELement()
		{
			try
			{
				ctxAttr.MenuItems.Add(new MenuItem("-"));
				MenuItem allElementsItem = new MenuItem("Select Text");

				allElementsItem.MenuItems.Add(new MenuItem("//text()", new EventHandler(text_Click)));
				allElementsItem.MenuItems.Add(new MenuItem("/text()", new EventHandler(text_Click)));
				ctxAttr.MenuItems.Add(allElementsItem);
			}
			catch
			{
				//ignore
			}
		}
		/// <summary>
		/// Appends rather than replaces, so "/a/b" plus "/text()" gives "/a/b/text()".
		/// </summary>
		private void text_Click(object sender, System.EventArgs e)
		{
			txtQuery.Text = txtQuery.Text + ((MenuItem)sender).Text;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Resets the namespace state and lists, replaces the tree with a fresh root node, fills it
		/// from the document element, and only then raises XMLDocumentLoaded, so handlers see the
		/// finished tree and lists. The parameter has the same name as the field; LoadXmlFile
		/// passes the field.
		/// </summary>
		private void FillXmlDocument(XmlDocument _xmlDoc)
		{
			_strNamespaces = "";
			Namespaces = new ListBox();
            XmlIndexNameSpaces = new ListBox();
            XmlIndexNamePrefix = new ListBox();
			_hasDefNS = false;
			_hasNS = false;
			isContextNode = false;
			_treeResult.BeginUpdate();
			_treeResult.Nodes.Clear();
			XmlNode node = _xmlDoc.DocumentElement;
			_nsMgr = new XmlNamespaceManager(_xmlDoc.NameTable);
			TreeNode tNode = new TreeNode(_xmlString);
			_treeResult.Nodes.Add(tNode);
			Xml2Tree(tNode, node);
			_treeResult.EndUpdate();
			tNode.Expand();
			if (XMLDocumentLoaded != null)
			{
				XMLDocumentLoaded(this, new EventArgs());
			}
		}

		/// <summary>
		/// Finds name="value" pairs in a node label and skips those whose match starts with xmlns.
		/// Names may hold word characters and colons; values may hold word characters, dots,
		/// whitespace and - : ? / = @ #. For &lt;book id="b1" xmlns:x="u"&gt; the result is id
		/// mapped to "b1" with its quotes. A value with other characters, such as a comma, does not
		/// match and is left out. A value containing '=' is cut at the first one, so q="a=b" gives
		/// a quote followed by a.
		/// </summary>
		private Hashtable GetAttributes(string input)
		{
			Hashtable hsh = new Hashtable();
			if ( input.StartsWith("<") && input.EndsWith(">"))
			{
				hsh.Clear();
				RegexOptions options = RegexOptions.None;
				string forQName = "\\w" + ":";
				string forAttValue = "\\w." +  @"\s-:?/=@#";
				string strPatt;
				strPatt = "([" + forQName + "]*" + "=" + "\"" + "[" + forAttValue + "]*"+"\")";
				Regex reg = new Regex(strPatt,options);
				if (reg.IsMatch(input) == false)
					return hsh;
				MatchCollection matches = reg.Matches(input);
				
				for(int i = 0; i != matches.Count; i++)
				{
					string v = matches[i].Groups[0].Value;
					if (!v.StartsWith("xmlns"))
					{
						char[] ch = {'='};
						string[] ch1 = v.Split(ch);
						hsh.Add(ch1[0],ch1[1]);
					}
				}
			}
			return hsh;
		}
		/// <summary>
		/// Steps two nodes forward because Xml2Tree places each element's closing node right after
		/// it, so the stride moves from one start node to the next when all siblings are elements.
		/// </summary>
		private TreeNode GetNextTreeNode( TreeNode node )
		{
			if (node.NextNode != null)
				return node.NextNode.NextNode;
			return ( null );
		}
		/// <summary>
		/// Returns one plus the number of earlier siblings with the same name, and sets
		/// _hasSiblings when such a sibling exists either before or after the node. For
		/// &lt;b&gt;,&lt;/b&gt;,&lt;b&gt;,&lt;/b&gt;, the first &lt;b&gt; returns 1 and the second
		/// returns 2, and _hasSiblings is true for both. Closing nodes also yield the bare name
		/// through MatchRegex, so text nodes that break the stride can still be counted.
		/// </summary>
		private int GetNodeLevel(TreeNode node)
		{
			int nodeCount = 1;
			int nodeNextCount = 1;
			_hasSiblings = false;
			string tnodeText = MatchRegex(node.Text);
			TreeNode nextNode = GetPrevTreeNode(node);
			string prevNodeText="";
			while (nextNode != null)
			{
				prevNodeText = MatchRegex(nextNode.Text);
				if(tnodeText.Equals(prevNodeText))
				{
					nodeCount ++;
				}
				nextNode = GetPrevTreeNode(nextNode);
			}
			if(nodeCount > 1)
				_hasSiblings = true;

			TreeNode nextNodeNext = GetNextTreeNode(node);
			string nextNodeText ="";
			while (nextNodeNext != null)
			{
				nextNodeText = MatchRegex(nextNodeNext.Text);
				if(tnodeText.Equals(nextNodeText))
				{
					nodeNextCount ++;
				}
				nextNodeNext = GetNextTreeNode(nextNodeNext);
			}
			if (nodeNextCount > 1)
				_hasSiblings = true;
			return nodeCount;
		}
		/// <summary>
		/// Steps two nodes back, for the same start-node and closing-node pairing that
		/// GetNextTreeNode relies on.
		/// </summary>
		private TreeNode GetPrevTreeNode( TreeNode node )
		{
			if (node.PrevNode != null)
				return node.PrevNode.PrevNode;
			return ( null );
		}
		/// <summary>
		/// Designer layout. The visible parts are textBox1, button1, chkVrbose, chkLock, the
		/// three-tab tabControl1, label2 and txtQuery. Most other buttons, the menus, the status
		/// bar and the tool strip are hidden or placed off-screen, yet their handlers stay wired
		/// and several are called from code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XMLPatternGen));
			this.label1 = new System.Windows.Forms.Label();
			this.txtXmlFileName = new System.Windows.Forms.TextBox();
			this.btnLoadXmlFile = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.btnExecuteQuery = new System.Windows.Forms.Button();
			this.ctxAttr = new System.Windows.Forms.ContextMenu();
			this.openXmlFile = new System.Windows.Forms.OpenFileDialog();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.btnSelXPath = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.btnShowNamespaces = new System.Windows.Forms.Button();
			this.btnShowHelp = new System.Windows.Forms.Button();
			this.btnCSCode = new System.Windows.Forms.Button();
			this.btnNotepad = new System.Windows.Forms.Button();
			this.btnOpenFile = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuOpen = new System.Windows.Forms.MenuItem();
			this.mnuLoad = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuNotepad = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnuGenCode = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.mnuVerbose = new System.Windows.Forms.MenuItem();
			this.mnuAbbreviate = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuShowHelp = new System.Windows.Forms.MenuItem();
			this.btnGenSample = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this._treeResult = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tvwResult = new System.Windows.Forms.TreeView();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rtSource = new System.Windows.Forms.RichTextBox();
			this.txtQuery = new System.Windows.Forms.RichTextBox();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.openToolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.xmlFileButton = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.helpToolStripButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.useSekectedPathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.cutToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.chkLock = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.chkVrbose = new System.Windows.Forms.CheckBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(-63, -99);
			this.label1.Margin = new System.Windows.Forms.Padding(3, 2, 1, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Xml File:";
			this.label1.Visible = false;
			// 
			// txtXmlFileName
			// 
			this.txtXmlFileName.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.txtXmlFileName.Location = new System.Drawing.Point(-63, -99);
			this.txtXmlFileName.Margin = new System.Windows.Forms.Padding(1, 3, 2, 1);
			this.txtXmlFileName.Name = "txtXmlFileName";
			this.txtXmlFileName.Size = new System.Drawing.Size(536, 20);
			this.txtXmlFileName.TabIndex = 1;
			this.txtXmlFileName.Visible = false;
			// 
			// btnLoadXmlFile
			// 
			this.btnLoadXmlFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLoadXmlFile.Location = new System.Drawing.Point(477, 425);
			this.btnLoadXmlFile.Name = "btnLoadXmlFile";
			this.btnLoadXmlFile.Size = new System.Drawing.Size(80, 23);
			this.btnLoadXmlFile.TabIndex = 2;
			this.btnLoadXmlFile.Text = "&Re Load";
			this.btnLoadXmlFile.Visible = false;
			this.btnLoadXmlFile.Click += new System.EventHandler(this.btnLoadXmlFile_Click);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(0, 327);
			this.label2.Margin = new System.Windows.Forms.Padding(3, 0, 1, 1);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(69, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "XML Pattern";
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// txtQuery
			// 
			this.txtQuery.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtQuery.Location = new System.Drawing.Point(90, 311);
			this.txtQuery.Name = "txtQuery";
			this.txtQuery.Size = new System.Drawing.Size(601, 36);
			this.txtQuery.TabIndex = 4;
			this.txtQuery.Text = "";
			this.txtQuery.Validating += new System.ComponentModel.CancelEventHandler(this.txtQuery_Validating);
			this.txtQuery.TextChanged += new System.EventHandler(this.txtQuery_TextChanged);
			// 
			// btnExecuteQuery
			// 
			this.btnExecuteQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExecuteQuery.Location = new System.Drawing.Point(477, 363);
			this.btnExecuteQuery.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
			this.btnExecuteQuery.Name = "btnExecuteQuery";
			this.btnExecuteQuery.Size = new System.Drawing.Size(80, 23);
			this.btnExecuteQuery.TabIndex = 5;
			this.btnExecuteQuery.Text = "&Execute";
			this.btnExecuteQuery.Visible = false;
			this.btnExecuteQuery.Click += new System.EventHandler(this.btnExecuteQuery_Click);
			// 
			// ctxAttr
			// 
			this.ctxAttr.Popup += new System.EventHandler(this.ctxAttr_Popup);
			// 
			// openXmlFile
			// 
			this.openXmlFile.Filter = "XML files|*.xml|XML Schema file|*.xsd|All files|*.*";
			this.openXmlFile.Title = "Open XML File";
			// 
			// statusBar
			// 
			this.statusBar.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.statusBar.Dock = System.Windows.Forms.DockStyle.None;
			this.statusBar.Location = new System.Drawing.Point(-100, -99);
			this.statusBar.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(695, 21);
			this.statusBar.TabIndex = 8;
			this.statusBar.Text = "Ready";
			this.statusBar.Visible = false;
			// 
			// btnSelXPath
			// 
			this.btnSelXPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelXPath.Enabled = false;
			this.btnSelXPath.Location = new System.Drawing.Point(-25, -99);
			this.btnSelXPath.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.btnSelXPath.Name = "btnSelXPath";
			this.btnSelXPath.Size = new System.Drawing.Size(152, 22);
			this.btnSelXPath.TabIndex = 9;
			this.btnSelXPath.Text = "&Use Selected XPath";
			this.btnSelXPath.Visible = false;
			this.btnSelXPath.Click += new System.EventHandler(this.btnSelXPath_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBox1.Location = new System.Drawing.Point(-100, -99);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(184, 23);
			this.checkBox1.TabIndex = 10;
			this.checkBox1.Text = "Expand All/Collapse All";
			this.checkBox1.Visible = false;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// btnShowNamespaces
			// 
			this.btnShowNamespaces.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnShowNamespaces.Location = new System.Drawing.Point(-25, -99);
			this.btnShowNamespaces.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.btnShowNamespaces.Name = "btnShowNamespaces";
			this.btnShowNamespaces.Size = new System.Drawing.Size(152, 22);
			this.btnShowNamespaces.TabIndex = 11;
			this.btnShowNamespaces.Text = "&Show Namespaces";
			this.btnShowNamespaces.Visible = false;
			this.btnShowNamespaces.Click += new System.EventHandler(this.btnShowNamespaces_Click);
			// 
			// btnShowHelp
			// 
			this.btnShowHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnShowHelp.Location = new System.Drawing.Point(-100, -99);
			this.btnShowHelp.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.btnShowHelp.Name = "btnShowHelp";
			this.btnShowHelp.Size = new System.Drawing.Size(24, 22);
			this.btnShowHelp.TabIndex = 12;
			this.btnShowHelp.Text = "?";
			this.btnShowHelp.Visible = false;
			this.btnShowHelp.Click += new System.EventHandler(this.btnShowHelp_Click);
			// 
			// btnCSCode
			// 
			this.btnCSCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCSCode.Location = new System.Drawing.Point(-25, -99);
			this.btnCSCode.Name = "btnCSCode";
			this.btnCSCode.Size = new System.Drawing.Size(80, 22);
			this.btnCSCode.TabIndex = 13;
			this.btnCSCode.Text = "&C# Code";
			this.btnCSCode.Visible = false;
			this.btnCSCode.Click += new System.EventHandler(this.btnCSCode_Click);
			// 
			// btnNotepad
			// 
			this.btnNotepad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNotepad.Location = new System.Drawing.Point(477, 395);
			this.btnNotepad.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
			this.btnNotepad.Name = "btnNotepad";
			this.btnNotepad.Size = new System.Drawing.Size(80, 23);
			this.btnNotepad.TabIndex = 14;
			this.btnNotepad.Text = "&Notepad";
			this.btnNotepad.Visible = false;
			this.btnNotepad.Click += new System.EventHandler(this.btnNotepad_Click);
			// 
			// btnOpenFile
			// 
			this.btnOpenFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOpenFile.Location = new System.Drawing.Point(-25, -100);
			this.btnOpenFile.Name = "btnOpenFile";
			this.btnOpenFile.Size = new System.Drawing.Size(80, 22);
			this.btnOpenFile.TabIndex = 15;
			this.btnOpenFile.Text = "&Open File...";
			this.btnOpenFile.Visible = false;
			this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem10,
            this.mnuHelp});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOpen,
            this.mnuLoad,
            this.menuItem4,
            this.mnuNotepad,
            this.menuItem6,
            this.mnuGenCode,
            this.menuItem8,
            this.mnuExit});
			this.menuItem1.Text = "&File";
			this.menuItem1.Visible = false;
			// 
			// mnuOpen
			// 
			this.mnuOpen.Index = 0;
			this.mnuOpen.Text = "&Open";
			this.mnuOpen.Click += new System.EventHandler(this.btnOpenFile_Click);
			// 
			// mnuLoad
			// 
			this.mnuLoad.Index = 1;
			this.mnuLoad.Text = "&Load";
			this.mnuLoad.Click += new System.EventHandler(this.btnLoadXmlFile_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "-";
			// 
			// mnuNotepad
			// 
			this.mnuNotepad.Index = 3;
			this.mnuNotepad.Text = "&Notepad";
			this.mnuNotepad.Click += new System.EventHandler(this.btnNotepad_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 4;
			this.menuItem6.Text = "-";
			// 
			// mnuGenCode
			// 
			this.mnuGenCode.Index = 5;
			this.mnuGenCode.Text = "&Generate Code";
			this.mnuGenCode.Click += new System.EventHandler(this.btnCSCode_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 6;
			this.menuItem8.Text = "-";
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 7;
			this.mnuExit.Text = "E&xit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 1;
			this.menuItem10.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuVerbose,
            this.mnuAbbreviate});
			this.menuItem10.Text = "&Options";
			this.menuItem10.Visible = false;
			// 
			// mnuVerbose
			// 
			this.mnuVerbose.Index = 0;
			this.mnuVerbose.Text = "Verbose";
			this.mnuVerbose.Click += new System.EventHandler(this.mnuDisplayform_Click);
			// 
			// mnuAbbreviate
			// 
			this.mnuAbbreviate.Index = 1;
			this.mnuAbbreviate.Text = "Abbreviate";
			this.mnuAbbreviate.Click += new System.EventHandler(this.mnuDisplayform_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 2;
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuShowHelp});
			this.mnuHelp.Text = "&Help";
			this.mnuHelp.Visible = false;
			// 
			// mnuShowHelp
			// 
			this.mnuShowHelp.Index = 0;
			this.mnuShowHelp.Text = "&Show";
			this.mnuShowHelp.Click += new System.EventHandler(this.btnShowHelp_Click);
			// 
			// btnGenSample
			// 
			this.btnGenSample.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnGenSample.Location = new System.Drawing.Point(-25, -99);
			this.btnGenSample.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.btnGenSample.Name = "btnGenSample";
			this.btnGenSample.Size = new System.Drawing.Size(163, 22);
			this.btnGenSample.TabIndex = 16;
			this.btnGenSample.Text = "&Gen Sample XML";
			this.btnGenSample.Visible = false;
			this.btnGenSample.Click += new System.EventHandler(this.btnGenSample_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new System.Drawing.Point(0, 29);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(695, 242);
			this.tabControl1.TabIndex = 22;
			this.tabControl1.TabIndexChanged += new System.EventHandler(this.tabControl1_TabIndexChanged);
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this._treeResult);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(687, 216);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "XML Tree";
			// 
			// _treeResult
			// 
			this._treeResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._treeResult.ForeColor = System.Drawing.SystemColors.WindowText;
			this._treeResult.FullRowSelect = true;
			this._treeResult.HideSelection = false;
			this._treeResult.ImageIndex = 0;
			this._treeResult.ImageList = this.imageList1;
			this._treeResult.Location = new System.Drawing.Point(0, 2);
			this._treeResult.Name = "_treeResult";
			this._treeResult.SelectedImageIndex = 0;
			this._treeResult.Size = new System.Drawing.Size(884, 208);
			this._treeResult.TabIndex = 7;
            this._treeResult.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(_treeResult_AfterSelect);
			this._treeResult.KeyUp += new System.Windows.Forms.KeyEventHandler(this._treeResult_KeyUp);
			this._treeResult.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeResult_MouseDown);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "root");
			this.imageList1.Images.SetKeyName(1, "elements");
			this.imageList1.Images.SetKeyName(2, "element");
			this.imageList1.Images.SetKeyName(3, "cdata");
			this.imageList1.Images.SetKeyName(4, "text");
			this.imageList1.Images.SetKeyName(5, "comment");
			this.imageList1.Images.SetKeyName(6, "stop");
			this.imageList1.Images.SetKeyName(7, "attribute");
			this.imageList1.Images.SetKeyName(8, "blank");
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.tvwResult);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(687, 216);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Query Result";
			// 
			// tvwResult
			// 
			this.tvwResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tvwResult.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tvwResult.FullRowSelect = true;
			this.tvwResult.HideSelection = false;
			this.tvwResult.Location = new System.Drawing.Point(0, 2);
			this.tvwResult.Name = "tvwResult";
			this.tvwResult.Size = new System.Drawing.Size(681, 208);
			this.tvwResult.TabIndex = 8;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.panel1);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(687, 216);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "View Source";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rtSource);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(681, 210);
			this.panel1.TabIndex = 9;
			// 
			// rtSource
			// 
			this.rtSource.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtSource.Location = new System.Drawing.Point(0, 0);
			this.rtSource.Name = "rtSource";
			this.rtSource.Size = new System.Drawing.Size(681, 210);
			this.rtSource.TabIndex = 0;
			this.rtSource.Text = "";
			// 
			// toolStrip1
			// 
			this.toolStrip1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripButton1,
            this.toolStripSeparator2,
            this.xmlFileButton,
            this.toolStripSeparator3,
            this.helpToolStripButton,
            this.toolStripSeparator5,
            this.printToolStripButton,
            this.toolStripSeparator,
            this.cutToolStripButton,
            this.toolStripSeparator1,
            this.toolStripDropDownButton1});
			this.toolStrip1.Location = new System.Drawing.Point(-10000, -10000);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(558, 25);
			this.toolStrip1.TabIndex = 32;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// openToolStripButton1
			// 
			this.openToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.openToolStripButton1.Name = "openToolStripButton1";
			this.openToolStripButton1.Size = new System.Drawing.Size(105, 22);
			this.openToolStripButton1.Text = "&XML Pattern Source";
			this.openToolStripButton1.Click += new System.EventHandler(this.openToolStripButton1_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// xmlFileButton
			// 
			this.xmlFileButton.AcceptsReturn = true;
			this.xmlFileButton.Name = "xmlFileButton";
			this.xmlFileButton.ShortcutsEnabled = false;
			this.xmlFileButton.Size = new System.Drawing.Size(200, 25);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// helpToolStripButton
			// 
			this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.helpToolStripButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.useSekectedPathToolStripMenuItem});
			this.helpToolStripButton.Name = "helpToolStripButton";
			this.helpToolStripButton.Size = new System.Drawing.Size(110, 22);
			this.helpToolStripButton.Text = "&Select XML pattern";
			// 
			// useSekectedPathToolStripMenuItem
			// 
			this.useSekectedPathToolStripMenuItem.Name = "useSekectedPathToolStripMenuItem";
			this.useSekectedPathToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.useSekectedPathToolStripMenuItem.Text = "Use Sekected Path";
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			// 
			// printToolStripButton
			// 
			this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.printToolStripButton.Name = "printToolStripButton";
			this.printToolStripButton.Size = new System.Drawing.Size(50, 22);
			this.printToolStripButton.Text = "&Execute";
			this.printToolStripButton.Click += new System.EventHandler(this.printToolStripButton_Click);
			// 
			// toolStripSeparator
			// 
			this.toolStripSeparator.Name = "toolStripSeparator";
			this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
			this.toolStripSeparator.Visible = false;
			// 
			// cutToolStripButton
			// 
			this.cutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.cutToolStripButton.Name = "cutToolStripButton";
			this.cutToolStripButton.Size = new System.Drawing.Size(95, 22);
			this.cutToolStripButton.Text = "Show Namespace";
			this.cutToolStripButton.Visible = false;
			this.cutToolStripButton.Click += new System.EventHandler(this.cutToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripDropDownButton1
			// 
			this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripSeparator4,
            this.toolStripMenuItem2});
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			this.toolStripDropDownButton1.Size = new System.Drawing.Size(57, 22);
			this.toolStripDropDownButton1.Text = "Options";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(127, 22);
			this.toolStripMenuItem1.Text = "Verbose";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(124, 6);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(127, 22);
			this.toolStripMenuItem2.Text = "Abbrivated";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
			// 
			// chkLock
			// 
			this.chkLock.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chkLock.AutoSize = true;
			this.chkLock.Location = new System.Drawing.Point(442, 288);
			this.chkLock.Name = "chkLock";
			this.chkLock.Size = new System.Drawing.Size(95, 17);
			this.chkLock.TabIndex = 8;
			this.chkLock.Text = "&Lock selection";
			this.chkLock.UseVisualStyleBackColor = true;
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.Location = new System.Drawing.Point(590, 2);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(101, 24);
			this.button1.TabIndex = 33;
			this.button1.Text = "&Select...";
			System.Windows.Forms.ToolTip t = new ToolTip();
			t.IsBalloon = true;
			t.ShowAlways = true;
			t.SetToolTip(button1, "Select XML Pattern Source");
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// chkVrbose
			// 
			this.chkVrbose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chkVrbose.AutoSize = true;
			this.chkVrbose.Location = new System.Drawing.Point(90, 288);
			this.chkVrbose.Name = "chkVrbose";
			this.chkVrbose.Size = new System.Drawing.Size(147, 17);
			this.chkVrbose.TabIndex = 34;
			this.chkVrbose.Text = "&Verbose form pattern type";
			this.chkVrbose.UseVisualStyleBackColor = true;
			this.chkVrbose.CheckedChanged += new System.EventHandler(this.chkVrbose_CheckedChanged);
			// 
			// textBox1
			// 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.textBox1.Location = new System.Drawing.Point(4, 3);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(580, 20);
			this.textBox1.TabIndex = 35;
			// 
			// XMLPatternGen
			// 
			this.AllowDrop = true;
			this.Controls.Add(this.textBox1);
			
			this.Controls.Add(this.chkVrbose);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.chkLock);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.txtQuery);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnGenSample);
			this.Controls.Add(this.btnOpenFile);
			this.Controls.Add(this.btnNotepad);
			this.Controls.Add(this.btnCSCode);
			this.Controls.Add(this.btnShowHelp);
			this.Controls.Add(this.btnShowNamespaces);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.btnSelXPath);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.btnExecuteQuery);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnLoadXmlFile);
			this.Controls.Add(this.txtXmlFileName);
            this.Name = "XMLPatternGen";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Size = new System.Drawing.Size(695, 350);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		/// <summary>
		/// Returns false after showing the parser message when the text is not well-formed XML;
		/// exceptions other than XmlException pass on to the caller.
		/// </summary>
		private bool LoadXmlAndVerify(string strXml)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			try
			{
				xmlDoc.LoadXml(strXml);
			}
			catch (XmlException e)
			{
				MessageBox.Show("Please double check the Xml Nodes you changed.\n" + e.Message);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Loads _xmlFileName into _xmlDoc and rebuilds the tree. The callers that restore the
		/// previous file name catch only XmlException, so I/O errors such as a missing file pass on
		/// to their own callers.
		/// </summary>
		private void LoadXmlFile()
		{
			_xmlDoc.Load(this._xmlFileName);
			this.statusBar.Text = "Xml Document Load Time: ";
			btnExecuteQuery.Enabled = true;
			this.FillXmlDocument(_xmlDoc);
		}
		/// <summary>
		/// Static list of schema locations already recorded by RecurseExternals; each
		/// DependentDocument call creates it anew before recursing, and it is shared by every
		/// instance of the control.
		/// </summary>
		static ArrayList includedFileName = null;

		/// <summary>
		/// Setting the resolver to null stops the reader from fetching DTDs or external entities
		/// named in the schema file.
		/// </summary>
		private static XmlTextReader CreateSafeReader(string url)
		{
			XmlTextReader reader = new XmlTextReader(url);
			reader.XmlResolver = null;
			return reader;
		}
		/// <summary>
		/// Reads the schema through a safe reader and closes it, so the file is not left open.
		/// </summary>
		private static XmlSchema ReadSchema(string url, ValidationEventHandler validationEventHandler)
		{
			using (XmlTextReader reader = CreateSafeReader(url))
			{
				return XmlSchema.Read(reader, validationEventHandler);
			}
		}
		/// <summary>
		/// Shows each schema warning or error in a message box; XmlSchema.Read continues after the
		/// handler returns.
		/// </summary>
		private static void ValidationCallBack(object sender, ValidationEventArgs args)
		{
			MessageBox.Show("Error in Schema - " + args.Message, "XML Schema Error"); 
		}
		/// <summary>
		/// Returns the schema's target namespace, which is null for a schema that declares none;
		/// after a read error it shows the message and returns an empty string.
		/// </summary>
		public static string TargetNameSpace(string xsdFile)
		{
			XmlSchema schema;
			try 
			{
				schema = ReadSchema(xsdFile, 
					new ValidationEventHandler(ValidationCallBack));
				XmlSchemas schemas = new XmlSchemas();
				schemas.Add(schema);
			} 
			catch (Exception ex) 
			{
				MessageBox.Show(ex.Message,"XML Schema Error"); 
				return "";
			}
			return schema.TargetNamespace;
		}
		///====> Populates the DataTable with Dependent XsdFiles.
		public static DataTable DependentDocument(string xsdFile)
		{
			XmlSchema schema;
			DataTable dt = null;

			try 
			{
				schema = ReadSchema(xsdFile, 
					new ValidationEventHandler(ValidationCallBack));
				XmlSchemas schemas = new XmlSchemas();
				schemas.Add(schema);

				if (schema.Includes.Count == 0)
				{
					return null;
				}

				dt = new DataTable();
				dt.Columns.Add(CNLS.loadString("XSR_SCHLOC"), typeof(String));
				dt.Columns.Add( CNLS.loadString("XSR_FILLOC"), typeof(String));
				dt.Columns[CNLS.loadString("XSR_FILLOC")].ExtendedProperties.Add("Edit", "Edit");

				                       
				includedFileName = new ArrayList();
				RecurseExternals(schema,dt);
			} 
			catch (Exception ex) 
			{
				MessageBox.Show(ex.Message,"XML Schema Error"); 
				return null;
			}

			return dt;
		}

		/// <summary>
		/// Same as the file overload, but the first column is unique. Adding the same schema
		/// location twice therefore throws, ends in the catch below and returns null.
		/// </summary>
		public static DataTable DependentDocument(XmlSchema xsd)
		{
			DataTable dt = null;

			try 
			{
				XmlSchemas schemas = new XmlSchemas();
				schemas.Add(xsd);

				if (xsd.Includes.Count == 0)
				{
					return null;
				}

				dt = new DataTable();
				dt.Columns.Add(CNLS.loadString("XSR_SCHLOC"), typeof(String));
				dt.Columns.Add( CNLS.loadString("XSR_FILLOC"), typeof(String));
				dt.Columns[CNLS.loadString("XSR_FILLOC")].ExtendedProperties.Add("Edit", "Edit");
				dt.Columns[0].Unique = true;


				includedFileName = new ArrayList();
				RecurseExternals(xsd,dt);
			} 
			catch (Exception ex) 
			{
				MessageBox.Show(ex.Message,"XML Schema Error"); 
				return null;
			}

			return dt;
		}

		private static string getFileLocationFromSchemaLocation(string schemaloc, string currpath)
		{
            char[] on;
            string[] files;
            string filename;
            string rtnStr;
			// we will assume  that the schemalocation is a fully qualified path
			// because we have the complete directory path information.

			// here, we will attempt to find exactly where the file its

			// if the schema location does not have any file separtors, use the current path
			if (schemaloc.ToLowerInvariant().IndexOf("/") >= 0)
			{
				char[] sep = {'/'};
				on = sep ;
			}
			else if (schemaloc.ToLowerInvariant().IndexOf("\\") >= 0)
			{
				char[] sep = {Path.DirectorySeparatorChar};
				on = sep ;
			}
			else
			{
				// assume currpath is a file or file:/// URL
				return (currpath + schemaloc);
			}

			files = null;
            try
            {
                files = schemaloc.Split(on);

                filename = files[files.Length - 1];

                // finally, construct the url
                rtnStr = currpath + filename;
            }
            catch
            {
                return currpath;
            }
            return rtnStr;
        }

		/// <summary>
		/// For each include, import or redefine with a location, it reads the child schema and
		/// records a row of the location and the resolved path. A location already in
		/// includedFileName is not read or added again. A failed read is written to the console,
		/// and the row is still added and marked as seen. It then recurses into the child schema's
		/// own externals.
		/// </summary>
		public static void RecurseExternals(XmlSchema schema, DataTable dt)
		{
			XmlSchema childschema=null;
			XmlSchemaExternal extObj;

			foreach (XmlSchemaObject o in schema.Includes)
			{
				extObj = (XmlSchemaExternal) o;
				if (extObj.SchemaLocation != null)
				{
					object[] foundData = new object[2];
					try
					{
						foundData[0] = extObj.SchemaLocation;
						foundData[1] = getFileLocationFromSchemaLocation(extObj.SchemaLocation,CurrentDirectoryPath);

						if (!includedFileName.Contains(extObj.SchemaLocation))
						{
							childschema = ReadSchema((string)foundData[1], 
								new ValidationEventHandler(ValidationCallBack));
							dt.Rows.Add(foundData);
							includedFileName.Add(extObj.SchemaLocation);
						}
						// Processes pending window messages between reads so the interface keeps
						// repainting during a long recursion.
						Application.DoEvents();
					}
					catch (Exception exp)
					{
						Console.WriteLine(exp.Message);
						dt.Rows.Add(foundData);
						includedFileName.Add(extObj.SchemaLocation);
					}
				}
				// Imports only have their namespace written to the console; they are otherwise
				// handled like includes.
				if (extObj is XmlSchemaImport) 
				{
					XmlSchemaImport import = (XmlSchemaImport) extObj;
					Console.WriteLine("Imported Namespace: " + import.Namespace);
				}

				// loop recursively
				if ( (childschema != null ) && (childschema.Includes.Count > 0) )
				{
					RecurseExternals (childschema, dt);
				}
			}
		}
		/// <summary>
		/// Offers each top-level element, qualified by the target namespace, as a root. Exactly one
		/// root is used directly; with none or several, the root selection dialog decides, and -1
		/// there returns an empty string. A sample with one instance per repeated item is written,
		/// indented, to Sample.xml in the temp folder, and its path is returned. Any error shows a
		/// message and returns an empty string.
		/// </summary>
		public static string GenerateSampleXml(string xsdFile)
		{
			XmlSchema schema;
			ArrayList alRoots;
			XmlQualifiedName firstRoot=null;

			try 
			{
				alRoots = new ArrayList();
				schema = ReadSchema(xsdFile, 
					new ValidationEventHandler(ValidationCallBack));
				XmlSchemas schemas = new XmlSchemas();
				schemas.Add(schema);
				XmlSchemaImporter importer = new XmlSchemaImporter(schemas);
				RootSelectionForm rsform = new RootSelectionForm();
				foreach (XmlSchemaObject o in schema.Items) 
				{
					if (o is XmlSchemaElement) 
					{
						firstRoot = new XmlQualifiedName(((XmlSchemaElement) o).Name, schema.TargetNamespace);
						alRoots.Add(firstRoot);
						rsform.PopulateRoots(firstRoot.Name);
					}
				}

				if ( alRoots.Count == 1)
				{
					firstRoot = alRoots[0] as XmlQualifiedName;
				}
				else
				{
					rsform.StartPosition = FormStartPosition.CenterParent;
					rsform.ShowDialog();
					if (rsform.SelectedRootIndex != -1)
					{
						firstRoot = alRoots[rsform.SelectedRootIndex] as XmlQualifiedName;
						// The selection is reset to -1 once used.
						rsform.SelectedRootIndex = -1;
					}
					else
					{
						return "";
					}
				}

				XmlTextWriter tw = new XmlTextWriter(GetTempDir() + "Sample.xml",null);
				tw.Formatting = Formatting.Indented;

				XmlSampleGenerator generator = new XmlSampleGenerator(schema,firstRoot);
				generator.MaxThreshold = 1;
				generator.ListLength = 1;
				generator.WriteXml(tw);
				tw.Close();
				return GetTempDir() + "Sample.xml";
			} 
			catch (Exception ex) 
			{
				MessageBox.Show(ex.Message,"XML Pattern"); 
				return "";
			}
		}
		/// <summary>
		/// Follows the same root choice and sample generation as GenerateSampleXml, then makes the
		/// sample the current file and loads it. Every exception, XML errors included, is caught
		/// here and shown with the "XML Pattern" title.
		/// </summary>
		private void LoadXmlSchemaFile()
		{
			try
			{
				XmlSchema schema;
				ArrayList alRoots;

			
				alRoots = new ArrayList();
				schema = ReadSchema(_xmlSchemaFileName, 
					new ValidationEventHandler(ValidationCallBack));
				XmlQualifiedName firstRoot = null;
				XmlSchemas schemas = new XmlSchemas();
				schemas.Add(schema);
				XmlSchemaImporter importer = new XmlSchemaImporter(schemas);
				RootSelectionForm rsform = new RootSelectionForm();
				foreach (XmlSchemaObject o in schema.Items) 
				{
					if (o is XmlSchemaElement) 
					{
						firstRoot = new XmlQualifiedName(((XmlSchemaElement) o).Name, schema.TargetNamespace);
						alRoots.Add(firstRoot);
						rsform.PopulateRoots(firstRoot.Name);
					}
				}

				if ( alRoots.Count == 1)
				{
					firstRoot = alRoots[0] as XmlQualifiedName;
				}
				else
				{
					rsform.StartPosition = FormStartPosition.CenterParent;
					rsform.ShowDialog();
					if (rsform.SelectedRootIndex != -1)
					{
						firstRoot = alRoots[rsform.SelectedRootIndex] as XmlQualifiedName;
						rsform.SelectedRootIndex = -1;
					}
					else
					{
						return ;
					}
				}
				
				XmlTextWriter tw = new XmlTextWriter(GetTempDir() + "Sample.xml",null);
				tw.Formatting = Formatting.Indented;

				XmlSampleGenerator generator = new XmlSampleGenerator(schema,firstRoot);
				generator.MaxThreshold = 1;
				generator.ListLength = 1;
				generator.WriteXml(tw);
				tw.Close();
				//
				//xsd file does not contain a sample xml, so generate sample xml and load it to the page 
				//
				this._xmlFileName =  this.txtXmlFileName.Text = GetTempDir() + "Sample.xml";
				LoadXmlFile();
			} 
			catch (Exception ex) 
			{
				MessageBox.Show(ex.Message,"XML Pattern"); 
			}
		}

		/// <summary>
		/// Only the first dropped file is loaded, and it is always treated as an XML document; on
		/// XmlException the previous file name is put back.
		/// </summary>
		private void MainForm_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) 
			{
				string[] files = (string[]) e.Data.GetData(DataFormats.FileDrop);
				string backupFileName = txtXmlFileName.Text;
				this._xmlFileName = this.txtXmlFileName.Text = files[0];
				try
				{
					LoadXmlFile();
				}
				catch (XmlException ex)
				{
					txtXmlFileName.Text = _xmlFileName = backupFileName;
					MessageBox.Show("Error loading Xml File\n" + ex.Message);
				}
			}
		}
		/// <summary>
		/// Offers a copy effect only when files are dragged, so other drag data is refused.
		/// </summary>
		private void MainForm_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) 
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}
		/// <summary>
		/// Loads at startup only when a file name was set before the control's Load event.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			if (!_xmlFileName.Equals(""))
			{
				this.txtXmlFileName.Text = _xmlFileName;
				LoadXmlFile();
			}
		}
		/// <summary>
		/// Returns the first name made of word characters and colons, skipping a leading "&lt;" or
		/// "&lt;/". For example "&lt;book id=\"1\"&gt;" gives "book", "&lt;/x:item&gt;" gives
		/// "x:item", and the text "hello world" gives "hello". A label with no such characters
		/// gives an empty string.
		/// </summary>
		private string MatchRegex(string matchStr)
		{
			Regex regex = new Regex(@"(<|</)?([\w:]+)(\s|>)?" );
			string strToCheck = matchStr;
			Match match = regex.Match(strToCheck);
			Group g = match.Groups[2];
			return g.Value;
		}
		/// <summary>
		/// Flips both check marks and the verbose flag, whichever item was clicked, so choosing
		/// Verbose while already verbose switches to abbreviated. The pattern for the selected node
		/// is then rebuilt in the new form.
		/// </summary>
		private void mnuDisplayform_Click(object sender, System.EventArgs e)
		{
			mnuAbbreviate.Checked = !mnuAbbreviate.Checked;
			mnuVerbose.Checked = !mnuVerbose.Checked;
			DisplayForm.isVerbose = isVerbose = !isVerbose;
			ClickAction();
		}
		/// <summary>
		/// Application.Exit closes every window of the application, not only this control.
		/// </summary>
		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}
		private void mnuSelectAttributeValue_Click(object sender, System.EventArgs e)
		{
			string str = ((MenuItem) sender).Text;
			txtQuery.Text = "//@" + str;
		}
		private void mnuSelectElements_Click(object sender, System.EventArgs e)
		{
			txtQuery.Text = ((MenuItem) sender).Text;
		}
		/// <summary>
		/// The Notepad button is disabled for http paths, and the file dialog is shown unless the
		/// name ends with ".xml".
		/// </summary>
		private void OpenFile()
		{
			btnNotepad.Enabled = !txtXmlFileName.Text.StartsWith("http://");
			this.OpenXmlFile(!txtXmlFileName.Text.EndsWith(".xml"));
		}
		/// <summary>
		/// Opens the file in notepad.exe, passing the path as the argument.
		/// </summary>
		private void OpenNotePad(string filename)
		{
			System.Diagnostics.Process.Start("notepad.exe",filename);
		}
		/// <summary>
		/// A filterIndex of 2 loads the file as a schema; any other value loads it as XML and puts
		/// the previous name back on XmlException.
		/// </summary>
		private void OpenFile(string fileName, int filterIndex)
		{
			string backupFileName;
			backupFileName = txtXmlFileName.Text;
			if (filterIndex == 2)
			{
				LoadXmlSchema(fileName);
				return;
			}
            txtXmlFileName.Text = this._xmlFileName = fileName;
			try
			{
				LoadXmlFile();
			}
			catch (XmlException e)
			{
				txtXmlFileName.Text = _xmlFileName = backupFileName;	
				MessageBox.Show("Error loading Xml File\n" + e.Message);
			}
		}
		/// <summary>
		/// With the dialog, filter 2 (XML Schema file) loads a schema, any other filter loads XML,
		/// and Cancel changes nothing. An .xsd picked under "All files" is loaded as XML. Without
		/// the dialog, the current file is reloaded and every exception passes on to the caller.
		/// </summary>
		private void OpenXmlFile(bool openDialog)
		{
			string backupFileName;
			backupFileName = txtXmlFileName.Text;
			if(openDialog)
			{
				// The folder of the previous path is reused as the starting location of the picker.
				if (this.txtXmlFileName.Text.Trim().Length > 0)
					this.openXmlFile.InitialDirectory = Path.GetDirectoryName(this.txtXmlFileName.Text.Trim());
				DialogResult dr = openXmlFile.ShowDialog();
				if (dr == DialogResult.OK)
				{
					if (openXmlFile.FilterIndex == 2)
					{
						LoadXmlSchema(openXmlFile.FileName);
						return;
					}
					txtXmlFileName.Text = _xmlFileName = openXmlFile.FileName;
					try
					{
						LoadXmlFile();
					}
					catch (XmlException e)
					{
						txtXmlFileName.Text = _xmlFileName = backupFileName;	
						MessageBox.Show("Error loading Xml File\n" + e.Message);
					}
				}
			}
			else
			{
				LoadXmlFile();
			} 
		}
		/// <summary>
		/// Selects the node under the pointer before calling ClickAction, because ClickAction reads
		/// SelectedNode. Clicks on blank space or on the root node do nothing. Closing nodes and
		/// processing instructions have no Tag, so the image lookup throws and is swallowed for
		/// them.
		/// </summary>
		private void treeResult_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				this._selectedNode = _treeResult.GetNodeAt(e.X,e.Y);
				if (_selectedNode == null)
				{
					return;
				}
				if (_selectedNode.Parent == null)
				{
					return;
				}
				if ( (_selectedNode != null) && (_selectedNode.Parent != null))
				{
					_treeResult.SelectedNode = _selectedNode;
					ClickAction();

					TreeNode tn = _treeResult.SelectedNode;
				    
					if (tn.Tag.ToString().Equals("root"))
						tn.SelectedImageIndex = 0;
					else if (tn.Tag.ToString().Equals("elements"))
						tn.SelectedImageIndex = 1;
					else if (tn.Tag.ToString().Equals("element"))
						tn.SelectedImageIndex = 2;
					else if (tn.Tag.ToString().Equals("text"))
						tn.SelectedImageIndex = 4;
					else if (tn.Tag.ToString().Equals("attribute"))
						tn.SelectedImageIndex = 6;
					else if (tn.Tag.ToString().Equals("cdata"))
						tn.SelectedImageIndex = 3;
					else if (tn.Tag.ToString().Equals("comment"))
						tn.SelectedImageIndex = 5;
					
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Builds the tree recursively. An element becomes "&lt;name a=\"v\" ...&gt;" with its
		/// children below it, followed by a separate "&lt;/name&gt;" node added to the same parent;
		/// this is the pairing GetNodeLevel and its stepping helpers rely on. Other node types
		/// become leaf nodes showing their value. A Document node reloads the file instead of
		/// adding a node, which is what happens when a query selects "/". Entities and entity
		/// references add nothing.
		/// </summary>
		private void Xml2Tree(TreeNode tNode, XmlNode xNode)
		{
			TreeNode newTreeNode = null;
			switch (xNode.NodeType)
			{
				case  XmlNodeType.Element:
					newTreeNode = new TreeNode("<" + xNode.Name);
					if (xNode.HasChildNodes)
					{
						// An element counts as a leaf ("element") when it is empty or has only one
						// text or CDATA child; any other content makes it "elements".
						if ( (xNode.ChildNodes.Count == 1) && (xNode.ChildNodes[0].NodeType == XmlNodeType.Text) ||
                            (xNode.ChildNodes.Count == 1) && (xNode.ChildNodes[0].NodeType == XmlNodeType.CDATA) )
						{							
							newTreeNode.ImageIndex = 2;
							newTreeNode.Tag="element";
						}
						else
						{	
							newTreeNode.Tag="elements";
							newTreeNode.ImageIndex = 1;
						}
					}
					else
					{
						newTreeNode.ImageIndex = 2;
						newTreeNode.Tag="element";
					}
					newTreeNode.ForeColor = Color.RoyalBlue;
					tNode.Nodes.Add(newTreeNode);
					if (xNode.Attributes.Count > 0)
					{
						for (int i = 0; i < xNode.Attributes.Count; i++)
						{
							// A declaration such as xmlns:bk="urn:b" records prefix bk, while a
							// plain xmlns records the prefix "def" and sets _hasDefNS. Only a
							// non-blank URI is added to _nsMgr and the lists, but _strNamespaces
							// records every declaration.
							if (xNode.Attributes[i].Name.StartsWith("xmlns"))
							{
								_hasNS = true;
								char[] ch = {'='};
								string[] ch1 = xNode.Attributes[i].Name.Split(ch);
								if (!ch1[0].Equals("xmlns"))
								{
									char[] ch2 = {':'};
									string[] ch3 = ch1[0].Split(ch2);
									_nsPrefix = ch3[1];
									_nsValue = xNode.Attributes[i].Value;
								}
								else
								{
									_nsPrefix = "def";
									_nsDefPrefix = "def";
									_hasDefNS = true; // flag for default namespace
									_nsValue = xNode.Attributes[i].Value;
								}
								if (_nsValue.Trim().Length > 0)
								{
									_nsMgr.AddNamespace(_nsPrefix,_nsValue);
									Namespaces.Items.Add(_nsValue);
									XmlIndexNameSpaces.Items.Add(_nsPrefix + "=\"" + _nsValue + "\"");
									XmlIndexNamePrefix.Items.Add(_nsPrefix);
								}
								string strNS;
								strNS = _strNamespaces;
								_strNamespaces = strNS + "Prefix = " + _nsPrefix + " : Uri = " + _nsValue +"\n";
							}
							string strOld;
							strOld = newTreeNode.Text;
							newTreeNode.Text = strOld + " " + xNode.Attributes[i].Name + "=" + "\"" + xNode.Attributes[i].Value + "\"";
						}
					}
					break;

				// Attribute nodes arrive here only from query results such as //@id, and only the
				// attribute's value is shown.
				case XmlNodeType.Attribute:
					TreeNode newTreeNode4 = new TreeNode(xNode.Value);
					newTreeNode4.ImageIndex = 7;
					newTreeNode4.Tag = "attribute";
					tNode.Nodes.Add(newTreeNode4);
					break;

				case XmlNodeType.Text:
					TreeNode newTreeNode1 = new TreeNode(xNode.Value);
					newTreeNode1.ForeColor = System.Drawing.Color.Red;
					System.Drawing.Font newFont1 = new System.Drawing.Font("Tahoma",12);
					newTreeNode1.Tag="text";
					newTreeNode1.ImageIndex = 4;
					tNode.Nodes.Add(newTreeNode1);
					break;

				case XmlNodeType.CDATA:
					TreeNode newTreeNode6 = new TreeNode(xNode.Value);
					newTreeNode6.ForeColor = System.Drawing.Color.Blue;
					System.Drawing.Font newFont6 = new System.Drawing.Font("Tahoma",12);
					newTreeNode6.Tag="cdata";
					newTreeNode6.ImageIndex = 3;
					tNode.Nodes.Add(newTreeNode6);
					break;

				case XmlNodeType.ProcessingInstruction:
					TreeNode newTreeNode3 = new TreeNode(xNode.Value);
					newTreeNode3.ForeColor = System.Drawing.Color.Brown;
					System.Drawing.Font newFont3 = new System.Drawing.Font("Tahoma",12);
					tNode.Nodes.Add(newTreeNode3);
					break;

				case XmlNodeType.Comment:
					TreeNode newTreeNode5 = new TreeNode(xNode.Value);
					newTreeNode5.ForeColor = System.Drawing.Color.Green;
					System.Drawing.Font newFont5 = new System.Drawing.Font("Tahoma",12);
					tNode.Nodes.Add(newTreeNode5);
					newTreeNode5.Tag="comment";
					newTreeNode5.ImageIndex = 5;
					break;

				case XmlNodeType.Document:
					LoadXmlFile();
					break;

				case XmlNodeType.EntityReference:
					break;
				
				case XmlNodeType.Entity:
					break;
			}
			//
			// not elements
			//
			if (xNode.NodeType != XmlNodeType.Element)
			{
				return;
			}
			// The closing ">" is added only after all attributes are in the label, which is why
			// GetAttributes and ClickAction can rely on it.
			newTreeNode.Text = newTreeNode.Text + ">";
			if (xNode.HasChildNodes)
			{
				for (int intKey =0; intKey < xNode.ChildNodes.Count; intKey++)
				{
					Xml2Tree(newTreeNode, xNode.ChildNodes[intKey]);
				}
			}
			TreeNode newTreeNode2 = new TreeNode("</" + xNode.Name + ">");
			newTreeNode2.ImageIndex = 8;
			tNode.Nodes.Add(newTreeNode2);
		}
		/// <summary>
		/// Stores the schema path that LoadXmlSchemaFile reads, then runs it.
		/// </summary>
		private void LoadXmlSchema(string filename)
		{
			_xmlSchemaFileName = filename;
			try
			{
				LoadXmlSchemaFile();
			}
			catch (XmlException e)
			{
				MessageBox.Show("Error loading Xml File\n" + e.Message);
			}
		}
		/// <summary>
		/// The dialog is always shown here, and the chosen file is treated as a schema whatever
		/// filter was used.
		/// </summary>
		private void btnGenSample_Click(object sender, System.EventArgs e)
		{
			bool openDialog;
			openDialog = true;
			if(openDialog)
			{
				// The folder of the previous path is reused as the starting location of the picker.
				if (this.txtXmlFileName.Text.Trim().Length > 0)
					this.openXmlFile.InitialDirectory = Path.GetDirectoryName(this.txtXmlFileName.Text.Trim());
				DialogResult dr = openXmlFile.ShowDialog();
				if (dr == DialogResult.OK)
				{
					_xmlSchemaFileName = openXmlFile.FileName;
					try
					{
						LoadXmlSchemaFile();
					}
					catch (XmlException ex)
					{
						MessageBox.Show("Error loading Xml File\n" + ex.Message);
					}
				}
			}
		}
		private void tabControl1_Selected(object sender, System.Windows.Forms.TabControlEventArgs e)
		{
		}
		private void tabControl1_Click(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// The tool strip Execute button runs the same query path as the Execute button.
		/// </summary>
		private void printToolStripButton_Click(object sender, System.EventArgs e)
		{
			btnExecuteQuery_Click(this, new System.EventArgs());
		}
		private void label2_Click(object sender, System.EventArgs e)
		{
		}
		private void cutToolStripButton_Click(object sender, System.EventArgs e)
		{
			btnShowNamespaces_Click(this, new System.EventArgs());
		}
		/// <summary>
		/// Toggles the form through mnuDisplayform_Click and then checks this item;
		/// toolStripMenuItem2_Click does the same for the other item.
		/// </summary>
		private void toolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			mnuDisplayform_Click(this, new System.EventArgs());
			toolStripMenuItem1.Checked = true;
		}
		private void toolStripMenuItem2_Click(object sender, System.EventArgs e)
		{
			mnuDisplayform_Click(this, new System.EventArgs());
			toolStripMenuItem2.Checked = true;
		}
		private void tabControl1_TabIndexChanged(object sender, System.EventArgs e)
		{

		}
		/// <summary>
		/// Every pattern rebuilt by ClickAction sets txtQuery.Text, so a selection raises
		/// XMLPatternChanged unless chkLock is checked.
		/// </summary>
		private void txtQuery_TextChanged(object sender, System.EventArgs e)
		{
            if (chkLock.Checked)
                return;
			if (XMLPatternChanged != null)
			{
				XMLPatternChanged(this, e);
			}
		}
		private void txtQuery_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
        }
        /// <summary>
        /// Text, CDATA and comment nodes get no context menu, because no pattern steps are offered
        /// for them; every other node gets ctxAttr back. A node with no Tag keeps its normal image
        /// when selected.
        /// </summary>
        private void _treeResult_AfterSelect(object sender, TreeViewEventArgs e)
        {
			try
			{
				_treeResult.ContextMenu = ctxAttr;
				if (e.Node.Tag == null)
					e.Node.SelectedImageIndex = e.Node.ImageIndex;
				else if (e.Node.Tag.ToString().Equals("root"))
					e.Node.SelectedImageIndex = 0;
				else if (e.Node.Tag.ToString().Equals("elements"))
					e.Node.SelectedImageIndex = 1;
				else if (e.Node.Tag.ToString().Equals("element"))
					e.Node.SelectedImageIndex = 2;
				else if (e.Node.Tag.ToString().Equals("text"))
				{
					_treeResult.ContextMenu = null;
					e.Node.SelectedImageIndex = 4;
				}
				else if (e.Node.Tag.ToString().Equals("attribute"))
					e.Node.SelectedImageIndex = 6;
				else if (e.Node.Tag.ToString().Equals("cdata"))
				{
					_treeResult.ContextMenu = null;
					e.Node.SelectedImageIndex = 3;
				}
				else if (e.Node.Tag.ToString().Equals("comment"))
				{
					_treeResult.ContextMenu = null;
					e.Node.SelectedImageIndex = 5;
				}
            }
			catch
			{
				// Make sure thet e.Node.Tag is nt null
			}

        }

		/// <summary>
		/// Works only when keyWidget holds TableXMLIndexProperties, which supplies the column name;
		/// the table supplies its name and schema. After the modal dialog there are three routes. A
		/// registered schema goes through getXMLFromXSR, and textBox1 shows "SYSXSR.name" on OS390
		/// or "schema.name" elsewhere, for example "S.PO". A column value is saved through
		/// getXMLFromColumn. A file is opened by name, as a schema when openFileType is 2.
		/// </summary>
		private void openToolStripButton1_Click(object sender, System.EventArgs e)
		{
			OpenSourceForm openSourceForm = null;
			IBM.Data.Tools.GUI.Designers.TableXMLIndexProperties  ce=null;
			if (this.keyWidget != null)
			{
				ce = this.keyWidget.propertyKeys.PropertyClass as TableXMLIndexProperties ;
				if (ce == null)
					return;
				openSourceForm = new OpenSourceForm();
				openSourceForm.StartPosition = FormStartPosition.CenterParent;
				ColumnName = ce.Column;
                if (this.Table != null)
                {
                    TableName = this.Table.Name;
                    SchemaName = this.Table.SchemaName;
                }
			}
            if (openSourceForm == null)
                return;
            openSourceForm.Init(TableName,ColumnName,"");
            openSourceForm.LoadSchemaDropDown(getDataConnXML());
            openSourceForm.vsConn = this.vsConn;
            openSourceForm.ShowDialog();
			OpenSourceForm._userSelection rtn = openSourceForm.UserSelection;
			if (rtn.isNoAction) 
				return;

			// XML takes precedence when both flags are set, because it is checked last.
			int openFileType = 1;
			if (rtn.isDocumentXMLSchema)
				openFileType = 2;
			if (rtn.isDocumentXML)
				openFileType = 1;



            if (rtn.selectedFromXSR == true)
            {
                if (rtn.userXmlSchemaName.ToString().Trim().Length > 0)
                {
                    this.getXMLFromXSR(rtn.userXmlSchemaSchema, rtn.userXmlSchemaName);
                    if (vsConn != null && vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "OS390")
                    {
                        this.textBox1.Text = "SYSXSR." + rtn.userXmlSchemaName;
                    }
                    else
                    {
                        this.textBox1.Text = rtn.userXmlSchemaSchema + "." + rtn.userXmlSchemaName;
                    }
                }
                return;
            }
			if (rtn.selectedDocumentFromColumn == true)
			{
				rtn.fileName = getXMLFromColumn();
			}
			if (rtn.fileName == null || rtn.fileName.Trim().Length == 0)
				return;
			OpenFile( rtn.fileName, openFileType);
			this.xmlFileButton.Text = txtXmlFileName.Text;  

			this.textBox1.Text= txtXmlFileName.Text;  
			this.xmlFileButton.ToolTipText = txtXmlFileName.Text;  
		}

		/// <summary>
		/// Refreshes the source view from the current document on every tab change, and switching
		/// to the result tab runs the query again.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			rtSource.Text = _xmlDoc.InnerXml;
			if (tabControl1.SelectedIndex == 1)
				btnExecuteQuery_Click(this, new EventArgs());
		}
		/// <summary>
		/// The visible Select button opens the same source dialog as the tool strip button.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			openToolStripButton1_Click(this,new EventArgs());
		}

		/// <summary>
		/// The check box only toggles the form, so its check mark and the menu check marks are
		/// updated separately.
		/// </summary>
		private void chkVrbose_CheckedChanged(object sender, System.EventArgs e)
		{
			mnuDisplayform_Click(this,new EventArgs());
		}
		#endregion
	}
}
