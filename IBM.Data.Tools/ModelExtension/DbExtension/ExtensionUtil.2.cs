/*
 * Runs each object-creation wizard against a connection and turns its result into a created
 * database object. Each create..._WithWizard method shows a form and, while it closes with OK,
 * passes the form's getSQL text, its getFcn string and its XML document to processWizard. A
 * non-empty error string is logged, shown in a message box, and the form is reopened for another
 * try. processWizard calls processCreateWizard, which reads the form's XML, may run a script, and
 * builds a CONFIG/CREATEINFO description of the object when the incVersion flag is TRUE. That
 * description goes to addObjectToLocalDb, which executes the SQL on the connection and, when no
 * error text comes back, adds a node under the matching folder of the connection's tree.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcnui.editors;
using IBM.Data.Tools.db2vcmui.mgr;
using XMLProcessor = IBM.Data.Tools.GUI.Designers.XmlProcessor ;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Provider.Common;
using System.Xml;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	/// <summary>
	/// Holds only static methods and no fields; every call works from the connection passed in.
	/// </summary>
	public class  ExtensionUtil
    {
        /// <summary>
        /// Shows the table form and creates the object it describes; a null connection is ignored.
        /// Returns once the form is dismissed with anything but OK, or once a pass through
        /// processWizard yields no error text.
        /// </summary>
        public static void createTable_WithWizard(VSConnection vsConn)
        {
            if (vsConn == null)
                return;

            // GetXml supplies the string the form's constructor takes as its first argument.
            string xsltDirectory = vsConn.GetXml();

            string fcnName = null, errMsg = "";

            IBM.Data.Tools.db2vwiz.ctable.gui.c tableWizardForm;

            CNLS.loadString("TABLE_WIZ_TITLEBAR");
            tableWizardForm = new IBM.Data.Tools.db2vwiz.ctable.gui.c(xsltDirectory, false);
            try
            {
            tableWizardForm.showWizard();

            // Loop trace: the first dialog ends with OK, processWizard returns error text, the
            // message is shown and the form reopens; OK there restarts the loop and reprocesses
            // the form's current values, anything else breaks. If the first result is not OK,
            // errMsg stays empty and the loop exits at once.
            while (true)
            {
                if (tableWizardForm.DialogResult == DialogResult.OK)
                {
                    string sql = tableWizardForm.getSQL();
                    fcnName = tableWizardForm.getFcn();

                    XmlDocument xmlFromWizard = tableWizardForm.getxmlFromWizard();

                    // The getFcn string goes into processWizard's second parameter and the form's
                    // XmlDocument into its masterDom parameter; TABLE is the invocation type,
                    // which is written out only when the XML's own type is INDEX or TRIGGER.
                    errMsg = processWizard(sql, fcnName, xmlFromWizard, ObjectType.TABLE, vsConn);
                }

                // errMsg is the text returned by the connection's ExecuteScript; null or empty
                // means the object was created.
                if (errMsg != null && errMsg.Length != 0)
                {
                    string[] saMsg = { errMsg };
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", saMsg));
                    System.Windows.Forms.MessageBox.Show(saMsg[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);

                    errMsg = "";
                    tableWizardForm.ShowDialog();
                    if (tableWizardForm.DialogResult == DialogResult.OK)
                        continue;
                }

                break;
            }

            // Reached on every exit from the loop, whether the user cancelled or creation
            // succeeded.
            tableWizardForm.Close();
            }
            finally
            {
                tableWizardForm.Dispose();
            }
        }

        /// <summary>
        /// Runs the create flow for one wizard result and returns the connection's error text, or
        /// an empty string when nothing was executed or execution reported no error.
        /// addObjectToLocalDb runs only when processCreateWizard returns a non-empty description.
        /// </summary>
        public static string processWizard(string sql, string xmlFromWizard, XmlDocument masterDom, ObjectType invocationObjType, VSConnection vsConn)
        {
            // A NullReferenceException while bringing the output pane forward is swallowed so
            // creation still proceeds.
            try
            { VSServiceProvider.OutputManagerInst.Activate(); }
            catch (System.NullReferenceException) { }

            string errMsg = "";
            string callbackFunction = null;

            if ((callbackFunction = processCreateWizard(sql, xmlFromWizard, masterDom, invocationObjType, vsConn)) != null)
            {
                if (callbackFunction.Length != 0)
                {
                    errMsg = addObjectToLocalDb(callbackFunction, vsConn, sql);
                }
            }

            return errMsg;
        }

        /// <summary>
        /// Reads masterDom and returns a serialized CONFIG element describing the new object, or an
        /// empty string when the document has no cache element or incVersion is not TRUE. Unless
        /// the project state is NO_PROJECT it also runs the processor's script with the sql, and a
        /// non-zero return code is only logged.
        /// </summary>
        public static string processCreateWizard(string sql, string xmlFromWizard, XmlDocument masterDom,
            ObjectType invocationObjType, VSConnection vsConn)
        {
            string resultXml = "";

            // Without the cache element the method returns before any script runs, so
            // processWizard does nothing further and reports no error.
            XmlNode cache = masterDom.DocumentElement.SelectSingleNode(CacheElem.CACHE.ToString());
            if (cache == null)
                return resultXml;

            string objTypeName = masterDom.DocumentElement.GetAttribute("TYPE");
            // The comparison ignores case, so TYPE="clr" is also handled as PROC from here on.
            if (String.Compare(objTypeName, "CLR", true) == 0)
                objTypeName = ObjectType.PROC.ToString();

            ObjectType objType;
            string projectState, incVersion, schema, objName, specificName;
            string invObjSchema, invObjName;

            objType = ConversionUtil.toObjectType(objTypeName);

            // Besides the returned script text, the processor fills in the project state, the
            // incVersion flag, the object's schema, name and specific name, and the invocation
            // object's schema and name, which are written out only for indexes and triggers.
            string sProcesserResult = XMLProcessor.processXmlFromWizard(masterDom, objType, cache, out projectState, out incVersion, out schema, out objName, out specificName, out invObjSchema, out invObjName);
            if (String.Compare(projectState, "NO_PROJECT", true) == 0)
            {
                ;
            }
            else
            {
                int rc = -1;
                string errmc = "";
                // rc and errmc are filled by the call; a non-zero rc is reported with errmc to the
                // output pane without stopping the description from being built.
                db2vutlx.Core.ExecuteScript(sProcesserResult, sql, out rc, out errmc);

                if (rc != 0) // something wrong! - just tell user
                {
                    string[] saMsg = { errmc };
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", saMsg));
                }
            }

            // Connection name and platform go into the description and decide the routine naming
            // rule below.
            string dbConnName = vsConn.DataConn.Name;
            string platform = vsConn.DataConn.ServerPlatform;

            // Shape built below: CONFIG > CREATEINFO > one element named after the object type,
            // e.g. <CONFIG><CREATEINFO><TABLE name="T1" schema="S1" DBCONNNAME=".."
            // DBPLATFORMNAME=".."/></CREATEINFO></CONFIG>. addObjectToLocalDb relies on this shape
            // to find the type, name and schema.
            if (String.Compare(incVersion, "TRUE", true) == 0)
            {
                XmlDocument xmlCache = new XmlDocument();
                XmlNode xmlCacheNode = xmlCache.CreateElement("CONFIG");

                XmlNode xmlParmsNode = xmlCache.CreateElement("CREATEINFO");

                XmlNode xmlInfoNode = xmlCache.CreateElement(objType.ToString());

                XmlAttribute attribute = xmlCache.CreateAttribute("name");
                // Name rule for routines, with case-sensitive platform comparison: on ISERIES or
                // LUW the plain name is used; elsewhere the specific name wins if set. Example:
                // objName P1, specificName SQL1 gives name="P1" on LUW and name="SQL1" on any
                // other platform. If the chosen value is blank, the attribute is still appended
                // with no value set.
                if (objType == ObjectType.PROC || objType == ObjectType.FUNC)
                {
                    if (String.Compare(platform, DbPlatformName.ISERIES.ToString(), false) == 0 ||
                        String.Compare(platform, DbPlatformName.LUW.ToString(), false) == 0)
                    {
                        if (StringUtil.isNotBlank(objName))
                            attribute.Value = objName;
                    }
                    else
                    {
                        if (StringUtil.isNotBlank(specificName))
                            attribute.Value = specificName;
                        else if (StringUtil.isNotBlank(objName))
                            attribute.Value = objName;
                    }
                }
                else
                {
                    attribute.Value = objName;
                }
                xmlInfoNode.Attributes.Append(attribute);

                attribute = xmlCache.CreateAttribute("schema");
                attribute.Value = schema;
                xmlInfoNode.Attributes.Append(attribute);

                attribute = xmlCache.CreateAttribute("DBCONNNAME");
                attribute.Value = dbConnName;
                xmlInfoNode.Attributes.Append(attribute);

                attribute = xmlCache.CreateAttribute("DBPLATFORMNAME");
                attribute.Value = platform;
                xmlInfoNode.Attributes.Append(attribute);

                xmlParmsNode.AppendChild(xmlInfoNode);

                xmlCacheNode.AppendChild(xmlParmsNode);

                xmlCache.AppendChild(xmlCacheNode);

                // Indexes and triggers also record the caller's invocation type and the invocation
                // object's schema and name; appending after the tree is assembled works because
                // the node already belongs to xmlCache.
                if (objType == ObjectType.INDEX || objType == ObjectType.TRIGGER)
                {
                    attribute = xmlCache.CreateAttribute("INV_OBJTYPE");
                    attribute.Value = invocationObjType.ToString();
                    xmlInfoNode.Attributes.Append(attribute);

                    attribute = xmlCache.CreateAttribute("INV_OBJSCHEMA");
                    attribute.Value = invObjSchema;
                    xmlInfoNode.Attributes.Append(attribute);

                    attribute = xmlCache.CreateAttribute("INV_OBJNAME");
                    attribute.Value = invObjName;
                    xmlInfoNode.Attributes.Append(attribute);
                }

                // For procedures on ISERIES, the SP_SPECIFIC_DESCRIPTION options element from
                // masterDom is deep-copied and added under CONFIG beside CREATEINFO; ImportNode is
                // needed because a node cannot be appended to a different document.
                if (objType == ObjectType.PROC &&
                    String.Compare(platform, DbPlatformName.ISERIES.ToString(), false) == 0)
                {
                    String addlSchemaInElement = "SP_SPECIFIC_DESCRIPTION/" + Options390.OPTIONS390.ToString();

                    XmlNode xmlFuncNode = masterDom.DocumentElement.SelectSingleNode(addlSchemaInElement);
                    if (xmlFuncNode != null)
                    {
                        XmlNode importNode = xmlCache.ImportNode(xmlFuncNode, true);
                        if (importNode != null)
                            xmlCacheNode.AppendChild(importNode);
                    }
                }

                // OuterXml serializes the whole CONFIG tree; this string is what processWizard
                // hands on to addObjectToLocalDb.
                resultXml = xmlCache.OuterXml;
            } // incversion

            return resultXml;
        }

        /// <summary>
        /// Parses the description from processCreateWizard, takes the first CREATEINFO child whose
        /// element name converts to a known object type, executes sql on vsConn and, when
        /// ExecuteScript returns null or empty text, adds the object to the matching folder.
        /// Returns ExecuteScript's text, or an empty string when the description is blank, lacks
        /// CREATEINFO, or names no known type. Malformed XML makes LoadXml throw.
        /// </summary>
        internal static string addObjectToLocalDb(string callbackFunctionName, VSConnection vsConn, string sql)
        {
            string schema = "";
            string objName = "";
            string createScriptFilter = "";
            XmlNode createInfoNode = null;
            ObjectType objectType = ObjectType.UNDEF;
            XmlDocument myDoc = new XmlDocument();
            if (StringUtil.isNotBlank(callbackFunctionName))
            {
                myDoc.LoadXml(callbackFunctionName);
                XmlNode commandNode = myDoc.DocumentElement.SelectSingleNode("CREATEINFO");
                if (commandNode != null)
                {
                    XmlNode child = commandNode.FirstChild;
                    // Children converting to UNDEF are skipped and the loop stops at the first
                    // match; if the first child converts to UNDEF and the second to VIEW, the
                    // second supplies the attributes.
                    while (child != null && objectType == ObjectType.UNDEF)
                    {
                        objectType = ConversionUtil.toObjectType(child.Name);
                        if (objectType == ObjectType.UNDEF)
                            child = child.NextSibling;
                        else
                            createInfoNode = child;
                    }

                    if (createInfoNode == null)
                        return createScriptFilter;

                    // Attributes are read back from the element's serialized XML under the names
                    // processCreateWizard wrote.
                    schema = XMLSupport.getAttributeValue(createInfoNode.OuterXml, "schema");
                    objName = XMLSupport.getAttributeValue(createInfoNode.OuterXml, "name");
                    string connName = XMLSupport.getAttributeValue(createInfoNode.OuterXml, "DBCONNNAME");
                    string dbPlatformName = XMLSupport.getAttributeValue(createInfoNode.OuterXml, "DBPLATFORMNAME");

                    // Every branch runs the same sql; they differ only in which folder provider
                    // receives the node and whether schema and name are passed.
                    if (objectType == ObjectType.VIEW)
                    {
                        createScriptFilter = vsConn.ExecuteScript(sql);
                        if (createScriptFilter == null || createScriptFilter.Length == 0) // when no error then do view insertion to tree
                        {
                            VSView viewFolderProvider = vsConn.DataConn.VsConnInst.ViewsFolderProvider;

                            // A blank schema, including one of only whitespace, falls back to the
                            // connection's current schema before the view node is added.
                            if (schema.Trim().Length == 0) // oops!
                                schema = vsConn.CurrentSchema;
                            viewFolderProvider.AddNodeToTree(schema, objName);
                        }
                    }
                    else if (objectType == ObjectType.PROC)
                    {
                        createScriptFilter = vsConn.ExecuteScript(sql);
                        if (createScriptFilter == null || createScriptFilter.Length == 0)
                        {
                            VSProc procFolderProvider = vsConn.DataConn.VsConnInst.ProceduresFolderProvider;

                            // Procedure, function, index and trigger providers are called without
                            // schema or name.
                            procFolderProvider.AddNodeToTree();
                        }
                    }
                    else if (objectType == ObjectType.FUNC)
                    {
                        createScriptFilter = vsConn.ExecuteScript(sql);
                        if (createScriptFilter == null || createScriptFilter.Length == 0)
                        {
                            VSFunc funcFolderProvider = vsConn.DataConn.VsConnInst.FuncFolderProvider;

                            funcFolderProvider.AddNodeToTree();
                        }
                    }
                    else if (objectType == ObjectType.TABLE)
                    {
                        createScriptFilter = vsConn.ExecuteScript(sql);
                        if (createScriptFilter == null || createScriptFilter.Length == 0)
                        {
                            VSTable tablesFolderProvider = vsConn.DataConn.VsConnInst.TablesFolderProvider;
                            if (schema.Trim().Length == 0)
                                schema = vsConn.CurrentSchema;
                            tablesFolderProvider.AddNodeToTree(schema, objName);
                        }
                    }
                    else if (objectType == ObjectType.INDEX)
                    {
                        createScriptFilter = vsConn.ExecuteScript(sql);
                        if (createScriptFilter == null || createScriptFilter.Length == 0)
                        {
                            VSIndex indexFolderProvider = vsConn.DataConn.VsConnInst.IndexObjectProvider;
                            indexFolderProvider.AddNodeToTree();
                        }
                    }
                    else if (objectType == ObjectType.TRIGGER)
                    {
                        createScriptFilter = vsConn.ExecuteScript(sql);
                        if (createScriptFilter == null || createScriptFilter.Length == 0)
                        {
                            VSTrigger triggerFolderProvider = vsConn.DataConn.VsConnInst.TriggerObjectProvider;
                            triggerFolderProvider.AddNodeToTree();
                        }
                    }
                }

            }

            // Callers treat a non-empty return as an error message to display and reopen the form.
            return createScriptFilter;
        }

		/// <summary>
		/// Same retry loop as the table flow, with the view form and VIEW as the invocation type; a
		/// description without a schema gets the connection's current schema when the node is
		/// added.
		/// </summary>
		public static void createView_WithWizard(VSConnection vsConn)
		{
			if (vsConn == null)
				return;

			string xsltDirectory = vsConn.GetXml();

			string fcnName = null, errMsg = "";

            IBM.Data.Tools.db2vwiz.view.gui.b viewWizardForm;
			viewWizardForm = new IBM.Data.Tools.db2vwiz.view.gui.b(xsltDirectory, false);
			viewWizardForm.showWizard();

			while (true)
			{
				if (viewWizardForm.DialogResult == DialogResult.OK)
				{
					string sql = viewWizardForm.getSQL();
					fcnName = viewWizardForm.getFcn();

					XmlDocument xmlFromWizard = viewWizardForm.getxmlFromWizard();

					errMsg = processWizard(sql, fcnName, xmlFromWizard, ObjectType.VIEW, vsConn);
				}

				if (errMsg != null && errMsg.Length != 0)
				{
					string[] saMsg = { errMsg };
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", saMsg));
					System.Windows.Forms.MessageBox.Show(saMsg[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);

					errMsg = "";
					viewWizardForm.ShowDialog();
					if (viewWizardForm.DialogResult == DialogResult.OK)
						continue;
				}

				break;
			}

			viewWizardForm.Close();
		}

		/// <summary>
		/// Same retry loop for functions, passing FUNC; the description's name then follows the
		/// platform rule in processCreateWizard.
		/// </summary>
		public static void createUDF_WithWizard(VSConnection vsConn)
		{
			if (vsConn == null)
				return;

			string xsltDirectory = vsConn.GetXml();

			string fcnName = null, errMsg = "";

            IBM.Data.Tools.db2vwiz.udf.gui.b udfWizardForm;
            udfWizardForm = new IBM.Data.Tools.db2vwiz.udf.gui.b(xsltDirectory, false);
            udfWizardForm.showWizard();

			while (true)
			{
				if (udfWizardForm.DialogResult == DialogResult.OK)
				{
					string sql = udfWizardForm.getSQL();
					fcnName = udfWizardForm.getFcn();

					XmlDocument xmlFromWizard = udfWizardForm.getxmlFromWizard();

					errMsg = processWizard(sql, fcnName, xmlFromWizard, ObjectType.FUNC, vsConn);
				}

				if (errMsg != null && errMsg.Length != 0)
				{
					string[] saMsg = { errMsg };
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", saMsg));
					System.Windows.Forms.MessageBox.Show(saMsg[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);

					errMsg = "";
					udfWizardForm.ShowDialog();
					if (udfWizardForm.DialogResult == DialogResult.OK)
						continue;
				}

				break;
			}

			udfWizardForm.Close();
		}

		/// <summary>
		/// Same retry loop for procedures, passing PROC; on ISERIES the description also carries
		/// the options element copied from the form's XML.
		/// </summary>
		public static void createSP_WithWizard(VSConnection vsConn)
		{
			if (vsConn == null)
				return;

			string xsltDirectory = vsConn.GetXml();

			string fcnName = null, errMsg = "";

            IBM.Data.Tools.db2vwiz.sp.gui.b spWizardForm;
			spWizardForm = new IBM.Data.Tools.db2vwiz.sp.gui.b(xsltDirectory, false);
			spWizardForm.showWizard();

			while (true)
			{
				if (spWizardForm.DialogResult == DialogResult.OK)
				{
					string sql = spWizardForm.getSQL();
					fcnName = spWizardForm.getFcn();

					XmlDocument xmlFromWizard = spWizardForm.getxmlFromWizard();

					errMsg = processWizard(sql, fcnName, xmlFromWizard, ObjectType.PROC, vsConn);
				}

				if (errMsg != null && errMsg.Length != 0)
				{
					string[] saMsg = { errMsg };
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", saMsg));
					System.Windows.Forms.MessageBox.Show(saMsg[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);

					errMsg = "";
					spWizardForm.ShowDialog();
					if (spWizardForm.DialogResult == DialogResult.OK)
						continue;
				}

				break;
			}

			spWizardForm.Close();
		}

        /// <summary>
        /// Invoke the CLR SP wizard 
        /// </summary>
        public static void createCLRSP_WithWizard(VSConnection vsConn)
        {
            // Unlike the other flows, this form is opened with ShowDialog rather than showWizard,
            // and its constructor takes the flag before the string. Its result is passed with
            // PROC, and processCreateWizard turns a TYPE of CLR into PROC as well.
            if (vsConn == null)
                return;

            string xsltDirectory = vsConn.GetXml();

            string fcnName = null, errMsg = "";

            IBM.Data.Tools.db2vwiz.clrsp.gui.d spWizardForm;
            spWizardForm = new IBM.Data.Tools.db2vwiz.clrsp.gui.d(false, xsltDirectory);
            spWizardForm.ShowDialog();

            while (true)
            {
                if (spWizardForm.DialogResult == DialogResult.OK)
                {
                    string sql = spWizardForm.getSQL();
                    fcnName = spWizardForm.getFcn();

                    XmlDocument xmlFromWizard = spWizardForm.getxmlFromWizard();

                    errMsg = processWizard(sql, fcnName, xmlFromWizard, ObjectType.PROC, vsConn);
                }

                if (errMsg != null && errMsg.Length != 0)
                {
                    string[] saMsg = { errMsg };
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", saMsg));
                    System.Windows.Forms.MessageBox.Show(saMsg[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);

                    errMsg = "";
                    spWizardForm.ShowDialog();
                    if (spWizardForm.DialogResult == DialogResult.OK)
                        continue;
                }

                break;
            }

            spWizardForm.Close();
        }

        /// <summary>
        /// The table and schema arguments go to the form's constructor, and
        /// Data.initCreateIndexData2 runs with the connection before the form is shown. INDEX is
        /// the invocation type written to INV_OBJTYPE when the XML's own type is INDEX or TRIGGER.
        /// </summary>
        public static void createIndex_WithWizard(VSConnection vsConn, string preSelectedTableName, string preSelectedSchemaName)
        {
            if (vsConn == null)
                return;

            string xsltDirectory = vsConn.GetXml();

            string fcnName = null, errMsg = "";

            IBM.Data.Tools.db2vwiz.cindx.gui.b indexWizardForm;
            indexWizardForm = new IBM.Data.Tools.db2vwiz.cindx.gui.b(xsltDirectory, false, preSelectedTableName, preSelectedSchemaName);
            indexWizardForm.Data.initCreateIndexData2(vsConn);
            indexWizardForm.showWizard();

            while (true)
            {
                if (indexWizardForm.DialogResult == DialogResult.OK)
                {
                    string sql = indexWizardForm.getSQL();
                    fcnName = indexWizardForm.getFcn();

                    XmlDocument xmlFromWizard = indexWizardForm.getxmlFromWizard();

                    errMsg = processWizard(sql, fcnName, xmlFromWizard, ObjectType.INDEX, vsConn);
                }

                if (errMsg != null && errMsg.Length != 0)
                {
                    string[] saMsg = { errMsg };
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", saMsg));
                    System.Windows.Forms.MessageBox.Show(saMsg[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);

                    errMsg = "";
                    indexWizardForm.ShowDialog();
                    if (indexWizardForm.DialogResult == DialogResult.OK)
                        continue;
                }

                break;
            }

            indexWizardForm.Close();
        }

        /// <summary>
        /// Mirrors the index flow: the table and schema arguments go to the constructor,
        /// Data.initTriggerCreateData runs with the connection first, and TRIGGER is the invocation
        /// type.
        /// </summary>
        public static void createTrigger_WithWizard(VSConnection vsConn, string preSelectedTableName, string preSelectedSchemaName)
        {
            if (vsConn == null)
                return;

            string xsltDirectory = vsConn.GetXml();

            string fcnName = null, errMsg = "";

            IBM.Data.Tools.db2vwiz.trigger.gui.a triggerWizardForm;
            triggerWizardForm = new IBM.Data.Tools.db2vwiz.trigger.gui.a(xsltDirectory, false, preSelectedTableName, preSelectedSchemaName);
            triggerWizardForm.Data.initTriggerCreateData(vsConn);
            triggerWizardForm.showWizard();

            while (true)
            {
                if (triggerWizardForm.DialogResult == DialogResult.OK)
                {
                    string sql = triggerWizardForm.getSQL();
                    fcnName = triggerWizardForm.getFcn();

                    XmlDocument xmlFromWizard = triggerWizardForm.getxmlFromWizard();

                    errMsg = processWizard(sql, fcnName, xmlFromWizard, ObjectType.TRIGGER, vsConn);
                }

                if (errMsg != null && errMsg.Length != 0)
                {
                    string[] saMsg = { errMsg };
                    VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("DB2_GENERAL_ERROR", saMsg));
                    System.Windows.Forms.MessageBox.Show(saMsg[0].ToString(), CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK);

                    errMsg = "";
                    triggerWizardForm.ShowDialog();
                    if (triggerWizardForm.DialogResult == DialogResult.OK)
                        continue;
                }

                break;
            }

            // Closed on every exit from the retry loop, as in the other flows.
            triggerWizardForm.Close();
        }
    }
}
