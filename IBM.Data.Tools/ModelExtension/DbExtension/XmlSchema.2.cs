/*
 * Backs the data-view menu commands for registered XML schema objects: viewing, unregistering,
 * sample generation, comparison, cloning, web-method deployment and designer launch. Most commands
 * first call _xmlFileLocation, which uses _getXsrTable to find the object's id and primary
 * component bytes, writes the decoded schema as an .xsd under _defaultXSRExtractDir, and uses
 * _copyXSDs and _selectComponentsText to write any included schema documents beside it. The
 * command then passes that file path to the designer, sample generator, editor or deployment. The
 * compare and clone commands write the primary component to a file under C:\temp and hand it to a
 * dialog; SignUpFeatureList advertises the supported features.
 */
namespace IBM.Data.Tools.ModelExtension.DbExtension {
using System;
using System.IO;
using System.Xml;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.BravoZa;
using System.Data;
using System.Data.OleDb;
using IBM.Data.Tools.Utilities;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using EnvDTE;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Data.Common;
using System.Text;
using RenbeVio.XML;
using RenbeVio;

    /// <summary>
    /// the class exposes various model extensions / features and provider extensions.. it is a common class for all XML Schema registration
    /// </summary>


    public class XmlSchema : MExtensionBase {
        private static String _GetTempPath() {
              return System.IO.Path.GetTempPath();
        }
        /// <summary>
        /// Text of the UTF-16 encoding declaration, built with escaped quote characters;
        /// _xmlFileLocation swaps it for XML_encoding_UTF8 so the rewritten schema is saved as
        /// UTF-8.
        /// </summary>
        private String XML_encoding_UTF16 = "encoding=" + ((Char)'\"') + "utf-16" + ((Char)'\"');

        private String XML_encoding_UTF8 = "encoding=" + ((Char)'\"') + "utf-8" + ((Char)'\"');

        /// <summary>
        /// Fixed extraction directory used by _xmlFileLocation for the main .xsd and by
        /// _selectComponentsText for included documents, so both land under the same root.
        /// </summary>
        private String _defaultXSRExtractDir = "C:\\VSNETTEMPDIR";

        public XmlSchema() {}


        /// <summary>
        /// View the XML Schema for a given XMLSchema object
        /// </summary>
        public void Click_OpenXSRDefn(VSConnection vsConn, String nodeID, String nodeName, IVsUIHierarchy uiHier, String schemaName, DataViewHierarchyAccessor hier, int itemId) {
            // Objects whose hierarchy Status is TEMPORARY (any case) are refused with a localized
            // message before any database work.
            String status = (String)hier.GetObjectProperty(itemId, "Status");
            if (status != null && status.ToUpper().Equals("TEMPORARY")) {
                      MessageBox.Show(CNLS.loadString("XSRM1"), CNLS.loadString("DATA_VIEW_ERROR"));
                      return;
            }
            //Checking for an xml schema being a decomposition table
            string sqlIdentifierStr = (String)hier.GetObjectProperty(itemId, "RelationalSchemaName");
            // This value from the hierarchy is replaced by the out argument on the next line,
            // which receives the XSROBJECTID found by name and schema.
            string obId = (String)hier.GetObjectProperty(itemId, "SqlIdentifier");
            // Returns the extracted .xsd path, or null after _getXsrTable has already shown an
            // error, so returning silently here is enough.
            string genScript = this._xmlFileLocation(nodeID, nodeName, sqlIdentifierStr, vsConn, out obId);
            if (genScript == null)
                      return;
            System.Data.DataTable dt = null;
            try {
                      // Catalog failures are swallowed and leave dt null; the remarks, script
                      // location and decomposition flag then keep their defaults of empty, empty
                      // and False.
                      VSCommand checkInvalidXSRCmd = (VSCommand)vsConn.CreateCommand("Select Remarks,schemalocation,DECOMPOSITION from SYSCAT.XSROBJECTS where objectid =" + obId);
                      dt = (System.Data.DataTable)checkInvalidXSRCmd.GetDataTable();
            }
            catch { }
            String nameStr = (String)obId;
            // Key for the designer instance, e.g. connection MyConn, database SAMPLE, node
            // Schemas, user U1, id 42 gives //MyConn/SAMPLE/Schemas/U1/42.
            String xsrInfoString = "//" + vsConn.DataConn.ConnectionName + "/" + vsConn.DbConnectionInst.Database + "/" + nodeName + "/" + vsConn.DefaultUserID + "/" + obId;
            BravoZa.XmlSchema xsrObject = new BravoZa.XmlSchema();

            xsrObject.Parent = vsConn.DataConn;
            String remarks = "";
            String sriptLocation = "";
            String isDecomposition = "False";
            // Remarks from every row are concatenated, the last non-null schemalocation wins, and
            // a DECOMPOSITION value of Y in any case sets the flag to the string True.
            if (dt != null) {
                      for (int i = 0; i < dt.Rows.Count; i++) {
                                if (dt.Rows[i]["Remarks"] != System.DBNull.Value)
                                          remarks = remarks + dt.Rows[i]["Remarks"];
                                if (dt.Rows[i]["schemalocation"] != System.DBNull.Value)
                                          sriptLocation = dt.Rows[i]["schemalocation"].ToString();
                                if (dt.Rows[i]["DECOMPOSITION"] != System.DBNull.Value) {
                                          if (dt.Rows[i]["DECOMPOSITION"].ToString().ToUpper().Equals("Y")) {
                                                    isDecomposition = "True";
                                          }
                                }
                      }
            }
            xsrObject.Comment = remarks;
            xsrObject.Name = nodeID;
            xsrObject.Schema = sqlIdentifierStr;
            String xsdDoc = "";
            xsdDoc = vsConn.GetXml();
            try {
                      // The designer receives this array in a fixed order: file path, connection,
                      // name, relational schema, remarks, a false flag, object id, schema
                      // location, decomposition flag.
                      object[] paramList1 = new object[] { genScript, vsConn, nodeID, sqlIdentifierStr, remarks, "false", nameStr, sriptLocation, isDecomposition };
                      // obId is reused here only as a display string; the numeric id was captured
                      // in nameStr before this assignment.
                      obId = "XML Schema " + nodeID;
                      IBMVSDesigner iBMVSDesigner1 = IBMVSDesignerManager.LaunchDesigner("B555C92E-3889-4182-AFA3-C41821E8E356", xsrInfoString, xsrObject,
                      xsdDoc, paramList1, null, IBMVSCodeGenerator.CodeGeneratorMode.NONINTERACTIVE);
                      iBMVSDesigner1.DataViewHierarchy = hier;
            }
            catch (Exception error) {
                      MessageBox.Show(error.InnerException != null ? error.InnerException.Message : error.Message, CNLS.loadString("DATA_VIEW_ERROR"));
            }
        }

        /// <summary>
        /// Unregister the given XML Scehma object
        /// </summary>
        public void Click_UnRegisterXSR(VSConnection vsConn, String nodeID, String nodeName, IVsUIHierarchy uiHier, String schemaName, DataViewHierarchyAccessor hier, int itemId) {
            String relationalSchemaStr = (String)hier.GetObjectProperty(itemId, "RelationalSchemaName");
            // A missing connection, schema or name is rejected with an exception before the
            // confirmation dialog is shown.
            if (vsConn == null || relationalSchemaStr == null || relationalSchemaStr.Length == 0 || nodeID == null || nodeID.Length == 0) {
                      throw new ArgumentException("Click_XMLSchemaDelete");
            }
            VSCommand checkInvalidXSRCmd;
            String[] messageParameters = new String[] { relationalSchemaStr.Trim() + "." + nodeID.Trim() };
            DialogResult result = MessageBox.Show(CNLS.loadString("DeleteWindowMessage", messageParameters), CNLS.loadString("Warning"), MessageBoxButtons.YesNo);
            if (result != DialogResult.Yes)
                      return;
            checkInvalidXSRCmd = null;
            String schema = (String)hier.GetObjectProperty(itemId, "RelationalSchemaName");
            // Both parts are formatted separately and joined with a dot, as the DROP statement
            // expects a qualified identifier.
            String otype1 = SQLIdentifierFormatter.FormatModelIdentifier(schema) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
            String dbversion = vsConn.DataConn.DbPlatformName;

            // On the OS390 platform the object is removed through the SYSPROC.XSR_REMOVE routine
            // with the schemaName argument and the name; elsewhere a DROP XSROBJECT statement uses
            // the hierarchy's RelationalSchemaName.
            if (dbversion.ToUpper() == "OS390") {
                      checkInvalidXSRCmd = ((VSProviderObject<IProcedure>)vsConn.ProceduresFolderProvider).GetDeriveResultSetRoutineCmd("SYSPROC", "XSR_REMOVE", "XSR_REMOVE");
                      checkInvalidXSRCmd.DbCommandInst.Parameters[0].Value = (String)schemaName;
                      checkInvalidXSRCmd.DbCommandInst.Parameters[1].Value = (String)nodeID;
            }
            else
                      checkInvalidXSRCmd = (VSCommand)vsConn.CreateCommand("Drop XSROBJECT " + otype1);
            try {
                      checkInvalidXSRCmd.ExecuteCommand();
                      // The tree node is dropped only after the command succeeds, so a failed
                      // removal leaves the node in place and shows the error.
                      hier.DropObjectNode(itemId);
            }
            catch (Exception error) {
                      MessageBox.Show(error.InnerException != null ? error.InnerException.Message : error.Message, "Error");
            }
        }


        /// <summary>
        /// Lists every XSR object that passes the status, object type and hierarchy type filters,
        /// with its id, name, schema and primary component; the compare and clone dialogs use it as
        /// their choice list.
        /// </summary>
        System.Data.DataTable _getXsrTable(VSConnection vsConn) {
            System.Data.DataTable dt = null;
            // This query always uses the SYSIBM.SYS-prefixed catalog tables, with no OS390 branch
            // like the one in the other _getXsrTable overload.
            string strQuery = "SELECT SYSIBM.SYSXSROBJECTS.XSROBJECTID as XSRObjectId,SYSIBM.SYSXSROBJECTS.XSROBJECTNAME xsrobjectname, SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT FROM            SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS WHERE        SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND                          (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S')";
            VSCommand checkInvalidXSRCmd = null;
            checkInvalidXSRCmd = (VSCommand)vsConn.CreateCommand(strQuery, CommandType.Text);
            dt = (System.Data.DataTable)checkInvalidXSRCmd.GetDataTable();
            return dt;
            }


        /// <summary>
        /// Generates the sample XML file for the given XSR object
        /// </summary>
        public void Click_GenSample(VSConnection vsConn, String nodeID, String nodeName, IVsUIHierarchy uiHier, String schemaName, DataViewHierarchyAccessor hier, int itemId) {
            // Same TEMPORARY status guard as the designer command, here with a fixed English
            // message.
            String status = (String)hier.GetObjectProperty(itemId, "Status");
            if (status != null && status.ToUpper().Equals("TEMPORARY")) {
                      System.Windows.Forms.MessageBox.Show("XML schema you are trying to open is not correctly registered. This XSR object can not be viewed.", "XSR Error");
                      return;
            }
            String sqlIdentifier = (String)hier.GetObjectProperty(itemId, "RelationalSchemaName");
            String obId = (String)hier.GetObjectProperty(itemId, "SqlIdentifier");
            // Despite its name, componentTextStr holds the path of the extracted .xsd file, which
            // the sample generator takes as input.
            String componentTextStr = this._xmlFileLocation(nodeID, nodeName, sqlIdentifier, vsConn, out obId);
            if (componentTextStr == null)
                      return;
            String objIdStr = (String)hier.GetObjectProperty(itemId, "RelationalSchemaName");
            // The value returned by the generator is treated as a file path and opened in the
            // editor on the next lines.
            String xsdFileName = DB2XSRControl.GenerateSampleXml(componentTextStr);
            try {
                      _DTE dte = VSServiceProvider.DteInst;
                      // Failures while opening the generated file are ignored and nothing is
                      // reported.
                      dte.ItemOperations.OpenFile(xsdFileName, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
            }
            catch { }
        }


        /// <summary>
        /// Compare the two XML Schemas
        /// </summary>
        public void Click_CompareXMLSchemas(VSConnection vsConn, String nodeID, String nodeName, IVsUIHierarchy uiHier, String schemaName, DataViewHierarchyAccessor hier, int itemId) {
            // Comparison is refused on the OS390 platform; only other platforms reach the dialog.
            String dbversion = vsConn.DataConn.DbPlatformName;
            if (dbversion.ToUpper() == "OS390")
                      MessageBox.Show("Compare XML schema is only supported in IBM DB2 (LUW).", "Compare XML Schema");
            else {
                      String nameStr = (String)hier.GetObjectProperty(itemId, "RelationalSchemaName");
                      IBM.Data.Tools.Widgets.Xml.XmlCompare dlg = new IBM.Data.Tools.Widgets.Xml.XmlCompare();
                      dlg.OriginalXsrObjectName = nameStr + "." + nodeID;
                      dlg.OriginalName = nodeID;
                      dlg.OriginalSchemaName = nameStr;
                      //populate XsrInfoTable
                      System.Data.DataTable dt = _getXsrTable(vsConn);
                      dlg.XsrTable = dt;
                      Byte[] byteResult = new Byte[0];
                      string xsrObjectId = "";
                      // Assumes the lookup succeeded and returned at least one row; the first
                      // column of the first row is the primary component as raw bytes.
                      System.Data.DataTable resultSet = this._getXsrTable(nameStr, nodeID, vsConn, out xsrObjectId);
                      byteResult = (Byte[])resultSet.Rows[0][0];
                      int intUBound = byteResult.GetUpperBound(0);
                      try {
                                // Failure to create C:\temp is ignored here; a missing directory
                                // then surfaces when the document is saved.
                                if (!Directory.Exists("C:\\temp")) Directory.CreateDirectory("C:\\temp");
                      }
                      catch (Exception) {}
                      string tempfile = "C:\\temp\\" + nodeID + ".xsd";
                      UTF8Encoding enc = new System.Text.UTF8Encoding();
                      // Decodes as UTF-8 and drops any leading byte-order mark characters so that
                      // LoadXml sees the XML declaration or root element first.
                      String stringResult = enc.GetString(byteResult).TrimStart('\uFEFF');
                      XmlDocument xmlDoc = new System.Xml.XmlDocument();
                      xmlDoc.XmlResolver = null;
                      //Check if Byte Array has "???"
                      if (stringResult.IndexOf("???") == 0) {
                                stringResult = stringResult.Substring(3, stringResult.Length - 3);
                      }
                      xmlDoc.LoadXml(stringResult);
                      xmlDoc.Save(tempfile);
                      dlg.vsConn = vsConn;
                      dlg.XdiffOrigFileName = tempfile;   // xml individual schema file (xdiff input file 1);
                      dlg.XdiffFileName = "";
                      // The dialog runs modally and reports its output file through XdiffFileName;
                      // an empty or null name means nothing is shown.
                      dlg.ShowDialog();
                      if (dlg != null) {
                                if (dlg.XdiffFileName != null) {
                                          Object b = "";
                                          if (dlg.XdiffFileName.Length > 0) {
                                                    b = dlg.XdiffFileName;
                                                    _DTE dte = VSServiceProvider.DteInst;
                                                    object ptr = null;
                                                    dte.ExecuteCommand("View.WebBrowser", "");
                                                    // Opens the web browser view, then raises the
                                                    // command identified by this GUID and id, passing
                                                    // the result file name as its input argument.
                                                    dte.Commands.Raise("{E8B06F44-6D01-11D2-AA7D-00C04F990343}", 207, ref b, ref ptr);
                                          }
                                }
                      }
            }
        }

        /// <summary>
        /// Overwrites C:\XMLUtil.cs with the text of a CodeTemplate's rich text box and opens it in
        /// the editor.
        /// </summary>
        void _generateCodeTemplateFile() {
            string fileName = "C:\\XMLUtil.cs";
            CodeTemplate codeTemplate = new CodeTemplate();
            try {
                  // Any existing file is deleted first and failures are ignored; StreamWriter
                  // would overwrite it anyway.
                  File.Delete(fileName);
            }
            catch { }
            StreamWriter sw = new StreamWriter(fileName);
            sw.Write(codeTemplate.richTextBox1.Text);
            sw.Close();
            // Lets pending window messages run before the editor is asked to open the new file.
            Application.DoEvents();
            _DTE dte = VSServiceProvider.DteInst;
            dte.ItemOperations.OpenFile(fileName, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
        }

        /// <summary>
        /// Copies input to output in 256-byte chunks until Read returns zero, so an empty input
        /// writes nothing; both streams are closed afterwards, so the caller must not use them
        /// again.
        /// </summary>
        void _copyStream(Stream i, Stream o) {
            int len = 256;
            byte[] b = new byte[len];
            int count = i.Read(b, 0, len);
            while (count > 0) {
                o.Write(b, 0, count);
                count = i.Read(b, 0, len);
            }
            i.Close();
            o.Close();
        }


        /// <summary>
        /// Generate webmehtd
        /// </summary>
        public void Click_GenerateWebMethod(VSConnection vsConn, String nodeID, String nodeName, IVsUIHierarchy uiHier, String schemaName, DataViewHierarchyAccessor hier, int itemId) {
            // A null connection is rejected with an exception; every other failure is caught below
            // and reported only as a generic message in the output pane.
            if (vsConn == null) {
                      throw new ArgumentException("Click_ProcMSWS");
            }
            else {
                      try {
                                String objSchema = (String)hier.GetObjectProperty(itemId, "RelationalSchemaName");
                                String obId = "";
                                // The out argument receives the XSROBJECTID; a null path means
                                // _getXsrTable has already shown its error.
                                String componentTextStr = this._xmlFileLocation(nodeID, nodeName, objSchema, vsConn, out obId);
                                if (componentTextStr == null)
                                          return;
                                // Schema and object id are passed as one caret-separated value,
                                // e.g. ADMIN and 42 become ADMIN^42.
                                objSchema = objSchema + "^" + obId;
                                ((VSProviderObjectBase<IProcedure>)vsConn.ProceduresFolderProvider).DeployXSRWebService("SYSPROC", "XDBDECOMPXML", objSchema, nodeID);
                                return;
                      }
                      catch (Exception e) {
                                // The exception details are discarded; only the localized message
                                // is written.
                                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
                      }
            }
        }

        /// <summary>
        /// Clone a given XSR Object
        /// </summary>
        public void Click_XSRClone(VSConnection vsConn, String nodeID, String nodeName, IVsUIHierarchy uiHier, String schemaName, DataViewHierarchyAccessor hier, int itemId) {
            // Follows the same steps as the compare command, but has no OS390 check and no
            // question-mark stripping before parsing.
            string nameStr = (string)hier.GetObjectProperty(itemId, "RelationalSchemaName");
            // Uses the XmlCompare constructor that takes a string argument, here an empty one.
            IBM.Data.Tools.Widgets.Xml.XmlCompare dlg = new IBM.Data.Tools.Widgets.Xml.XmlCompare("");
            dlg.OriginalXsrObjectName = nameStr + "." + nodeID;
            System.Data.DataTable dt = _getXsrTable(vsConn);
            dlg.XsrTable = dt;
            Byte[] byteResult = new Byte[0];
            string xsrObjectId = "";
            System.Data.DataTable resultSet = this._getXsrTable(nameStr, nodeID, vsConn, out xsrObjectId);
            byteResult = (Byte[])resultSet.Rows[0][0];
            int intUBound = byteResult.GetUpperBound(0);
            try {
                      if (!Directory.Exists("C:\\temp")) Directory.CreateDirectory("C:\\temp");
            }
            catch (Exception) {}
            // The primary component is written to C:\temp under the object's name, overwriting any
            // earlier copy.
            string tempXsrToClone = "C:\\temp\\" + nodeID + ".xsd";
            string xml;
            UTF8Encoding enc = new System.Text.UTF8Encoding();
            xml = enc.GetString(byteResult).TrimStart('\uFEFF');
            XmlDocument xmlResult = new XmlDocument();
            xmlResult.XmlResolver = null;
            // XmlResolver is null, so no external DTDs or entities are fetched while parsing.
            xmlResult.LoadXml(xml);
            xmlResult.Save(tempXsrToClone);
            dlg.vsConn = vsConn;
            dlg.XdiffOrigFileName = tempXsrToClone; // xml individual schema file (xdiff input file 1);
            dlg.XdiffFileName = "";
            dlg.ShowDialog();
            // Cancelling the dialog, or ending it without an output file, ends the command with no
            // browser view.
            if (dlg == null || dlg.XdiffFileName == null || dlg.XdiffFileName.Length <= 0) {
                      return;
            }
            Object objToClone = "";
            objToClone = dlg.XdiffFileName;
            _DTE dteToClone = VSServiceProvider.DteInst;
            object ptxToClone = null;
            dteToClone.ExecuteCommand("View.WebBrowser", "");
            // Same browser command as in the compare flow, with the clone result file as its
            // input.
            dteToClone.Commands.Raise("{E8B06F44-6D01-11D2-AA7D-00C04F990343}", 207, ref objToClone, ref ptxToClone);
        }

        /// <summary>
        /// Doubles single quotes so the value fits inside a single-quoted SQL literal, e.g. a'b
        /// becomes a''b; null is returned as null.
        /// </summary>
        static String _escapeLiteral(String value) {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Two queries: the first finds the XSROBJECTID by name and schema and returns it through
        /// obId, the second fetches the primary component bytes for that id. Any failure shows a
        /// message box and returns null, so callers only need a null check.
        /// </summary>
        System.Data.DataTable _getXsrTable(String schemaName, String nodeToGen, VSConnection vsConn, out String obId) {
          System.Data.DataTable dt = null;
          obId = "";
          if (vsConn != null) {
                try {
                          String dbversion = vsConn.DataConn.DbPlatformName;
                          String strQuery = "";
                          //Decomposition also imports columns into catalog.Hence wk around is qualified name is needed to get the
                          //schema and the componenttext of the real objec(i.e. one that was registered via InfoCenter or registration wizrad)
                          VSCommand checkInvalidXSRCmd = null;
                          // On OS390 the catalog tables have no SYS prefix; the name and schema go
                          // through _escapeLiteral before being placed in the literals.
                          if (dbversion.ToUpper() != "OS390") {
                                strQuery = "select XSROBJECTID from sysibm.sysxsrobjects where XSROBJECTNAME='" + _escapeLiteral(nodeToGen) + "' and  XSROBJECTSCHEMA ='" + _escapeLiteral(schemaName) + "'";
                          }
                          else {
                                strQuery = "select XSROBJECTID from sysibm.xsrobjects where XSROBJECTNAME='" + _escapeLiteral(nodeToGen) + "' and  XSROBJECTSCHEMA ='" + _escapeLiteral(schemaName) + "'";
                          }
                          checkInvalidXSRCmd = (VSCommand)vsConn.CreateCommand(strQuery, CommandType.Text);
                          dt = (System.Data.DataTable)checkInvalidXSRCmd.GetDataTable(VSTransactionOption.NoTransaction);
                          // Takes the first row only; if no object matches, this throws and the
                          // catch below reports it and returns null.
                          obId = dt.Rows[0][0].ToString();
                          //again hit the db to get the right table
                          if (dbversion.ToUpper() != "OS390") {
                                strQuery = "SELECT SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT FROM  SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS WHERE        SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND                          (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S') and  SYSIBM.SYSXSROBJECTS.XSROBJECTID =" + obId;
                          }
                          else {
                                // The OS390 variant filters on hierarchy type and status but not
                                // on object type.
                                strQuery = "SELECT SYSIBM.XSROBJECTCOMPONENTS.COMPONENT FROM  SYSIBM.XSROBJECTCOMPONENTS, SYSIBM.XSROBJECTHIERARCHIES, SYSIBM.XSROBJECTS WHERE        SYSIBM.XSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          SYSIBM.XSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.XSROBJECTS.XSROBJECTID AND                          (SYSIBM.XSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.XSROBJECTS.STATUS = 'C') AND  SYSIBM.XSROBJECTS.XSROBJECTID =" + obId;
                          }
                          checkInvalidXSRCmd = (VSCommand)vsConn.CreateCommand(strQuery, CommandType.Text);
                          dt = (System.Data.DataTable)checkInvalidXSRCmd.GetDataTable(VSTransactionOption.NoTransaction);
                }
                catch (Exception error1) {
                          // The inner exception's message is preferred when there is one, as in
                          // the other handlers of this class.
                          string message1 = "";
                          if (error1.InnerException != null) {
                                message1 = error1.InnerException.Message;
                          }
                          else {
                                message1 = error1.Message;
                          }
                          MessageBox.Show(message1, CNLS.loadString("DATA_VIEW_ERROR"));
                          return null;
                }
          }
          else {
                    // Reached only when no connection was passed; obId stays empty.
                    MessageBox.Show("Connection is null");
                    return null;
          }
          return dt;
        }


        /// <summary>
        /// Decodes one included schema component, saves it under the extraction directory at the
        /// relative path given by name, and returns the parsed document. tempfile is set only after
        /// a successful save, so callers can test its length.
        /// </summary>
        XmlDocument _selectComponentsText(out String tempfile, Byte[] byteResult, String name) {
            XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.XmlResolver = null;
            tempfile = "";
            try {
                      string XMlHeader = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                      String stringResult;
                      UTF8Encoding enc = new System.Text.UTF8Encoding();
                      // A decoded string shorter than three characters makes the next Substring
                      // throw, which the outer catch reports.
                      stringResult = enc.GetString(byteResult).TrimStart('\uFEFF');
                      //Check if Byte Array has "???"
                      if (stringResult.Substring(0, 3) == "???") {
                                stringResult = stringResult.Substring(3, stringResult.Length - 3);
                      }
                      // Prepends a UTF-8 declaration when none is present, so Save writes the file
                      // as UTF-8.
                      if (stringResult.IndexOf("<?xml version=") < 0) {
                                stringResult = XMlHeader + stringResult;
                      }
                      // Whitespace is preserved so the saved include keeps its original layout.
                      xmlDoc.PreserveWhitespace = true;
                      xmlDoc.LoadXml(stringResult);
                      // The directory is normalized to end with exactly one separator, e.g.
                      // C:\VSNETTEMPDIR\, so the prefix test below cannot match a sibling such as
                      // C:\VSNETTEMPDIRX.
                      String extractDir = Path.GetFullPath(_defaultXSRExtractDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                      String fileName = Path.GetFullPath(Path.Combine(extractDir, name));
                      // Names that resolve outside the extraction directory are rejected:
                      // sub\a.xsd becomes C:\VSNETTEMPDIR\sub\a.xsd and passes, while ..\a.xsd
                      // becomes C:\a.xsd and throws.
                      if (!fileName.StartsWith(extractDir, StringComparison.OrdinalIgnoreCase)) {
                                throw new ArgumentException("name");
                      }
                      try {
                                // An earlier extraction marks these files read-only, so the flag
                                // is cleared before deleting; any failure, including a missing
                                // file, is ignored.
                                FileInfo temp = new FileInfo(fileName);
                                temp.IsReadOnly = false;
                                File.Delete(fileName);
                      }
                      catch (Exception) { }
                      // Save writes the file directly, so a subfolder in the relative name must
                      // already exist, otherwise the catch below reports the error.
                      xmlDoc.Save(fileName);
                      tempfile = fileName;
            }
            catch (Exception e) {
                      // Errors show a message box and return the partly loaded document with
                      // tempfile still empty.
                      MessageBox.Show(e.InnerException != null ? e.InnerException.Message : e.Message, CNLS.loadString("DATA_VIEW_ERROR"));
                      return xmlDoc;
            }
            return xmlDoc;
        }


        /// <summary>
        /// View the .xsd file for the given XSR Object
        /// </summary>
        public void Click_ViewXMLSchema(VSConnection vsConn, String nodeID, String nodeName, IVsUIHierarchy uiHier, String schemaName, DataViewHierarchyAccessor hier, int itemId) {
            // Same TEMPORARY status guard as the sample command.
            String status = (String)hier.GetObjectProperty(itemId, "Status");
            if (status != null && status.ToUpper().Equals("TEMPORARY")) {
                      System.Windows.Forms.MessageBox.Show("XML schema you are trying to open is not correctly registered. This XSR object can not be viewed.", "XSR Error");
                      return;
            }
            String sqlIdentifier = (String)hier.GetObjectProperty(itemId, "RelationalSchemaName");
            String obId = (String)hier.GetObjectProperty(itemId, "SqlIdentifier");
            // Extracts a fresh copy of the schema and its includes; null means the error was
            // already reported.
            String filenameStr = this._xmlFileLocation(nodeID, nodeName, sqlIdentifier, vsConn, out obId);
            if (filenameStr == null)
                      return;
            try {
                      // The file is marked read-only before it is opened; _xmlFileLocation clears
                      // the flag the next time it overwrites the file, and open failures are
                      // ignored.
                      System.IO.FileInfo fi = new System.IO.FileInfo(filenameStr);
                      if (System.IO.File.Exists(filenameStr))
                                fi.IsReadOnly = true;
                      _DTE dte = VSServiceProvider.DteInst;
                      dte.ItemOperations.OpenFile(filenameStr, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
            }
            catch {
            }
        }

        //Extracts the main xsd file of the XSR object, adds a namespace prefix
        //for the http://posample.org target namespace and copies included schemas.
        string _xmlFileLocation(String obId, String nameStr, String schemaName, VSConnection vsConn, out String sriptLocation) {
            Byte[] byteResult = new Byte[0];
            // The obId parameter carries the object name here, while the out argument receives the
            // XSROBJECTID from _getXsrTable; that id is later used to find included documents.
            System.Data.DataTable resultSet = this._getXsrTable(schemaName, obId, vsConn, out sriptLocation);
            if (resultSet == null)
                      return null;
            // Assumes the component query returned at least one row; the bytes in its first column
            // are the main schema document.
            byteResult = (Byte[])resultSet.Rows[0][0];
            int intUBound = byteResult.GetUpperBound(0);
            try {
                      // Failure to create the extraction directory is ignored; it then shows up
                      // when the file is saved.
                      if (!Directory.Exists(_defaultXSRExtractDir)) Directory.CreateDirectory(_defaultXSRExtractDir);
            }
            catch (Exception) { }
            // Main file path, e.g. object PO in the default directory gives
            // C:\VSNETTEMPDIR\PO.xsd.
            string tempfile = _defaultXSRExtractDir + @"\" + obId + ".xsd";
            FileInfo temp = new FileInfo(tempfile);
            // A copy left read-only by the view command is made writable so the save below can
            // overwrite it.
            if (File.Exists(tempfile))
                      temp.IsReadOnly = false;
            String stringResult;
            UTF8Encoding enc = new System.Text.UTF8Encoding();
            stringResult = enc.GetString(byteResult).TrimStart('\uFEFF');
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            //Check if Byte Array has "???"
            if (stringResult.IndexOf("???") == 0) {
                      // As in the compare flow, three leading question marks are stripped only
                      // when they start the text.
                      stringResult = stringResult.Substring(3, stringResult.Length - 3);
            }
            xmlDoc.LoadXml(stringResult);
            try {
                      // Only a schema whose targetNamespace matches this value is rewritten; a
                      // missing attribute throws on InnerText, and the empty catch keeps the
                      // document unchanged.
                      if (xmlDoc.DocumentElement.SelectSingleNode("@targetNamespace").InnerText == "http://posample.org") {
                                MemoryStream stream = new MemoryStream();
                                // The document is written as UTF-16 to a memory stream and read
                                // back as a compiled-schema object, so a namespace prefix can be
                                // added.
                                XmlTextWriter tw = new XmlTextWriter(stream, System.Text.Encoding.Unicode);
                                xmlDoc.WriteContentTo(tw);
                                tw.Flush();
                                stream.Flush();
                                stream.Position = 0;
                                StreamReader sr = new StreamReader(stream);

                                //Add namespace
                                XmlTextReader potReader = new XmlTextReader(sr);
                                potReader.XmlResolver = null;
                                System.Xml.Schema.XmlSchema schemaForPOT2 = System.Xml.Schema.XmlSchema.Read(potReader, new ValidationEventHandler(_validationCallbackForPOT));
                                // Declares the prefix foo for the target namespace so that
                                // qualified references in the rewritten schema have a prefix to
                                // use.
                                schemaForPOT2.Namespaces.Add("foo", "http://posample.org");

                                StringWriter sw = new StringWriter();
                                schemaForPOT2.Write(sw);
                                string strFullXSD = sw.ToString();
                                XmlDocument doc = new XmlDocument();
                                // StringWriter output declares UTF-16; after this swap the
                                // reloaded document carries a UTF-8 declaration, so Save writes
                                // the file as UTF-8.
                                strFullXSD = strFullXSD.Replace(XML_encoding_UTF16, XML_encoding_UTF8);

                                doc.LoadXml(strFullXSD);
                                // Replaces the original document with the rewritten one; any
                                // failure in this block leaves the original document as loaded.
                                xmlDoc.LoadXml(doc.InnerXml);
                      }
            }
            catch { }
            // The saved file is read again as a schema only to count its include elements.
            xmlDoc.Save(tempfile);
            XmlTextReader schemaReader = new XmlTextReader(tempfile);
            schemaReader.XmlResolver = null;
            // No validation handler is passed here, so schema errors are thrown to the caller
            // instead of being logged.
            System.Xml.Schema.XmlSchema schemaForPO = System.Xml.Schema.XmlSchema.Read(schemaReader, null);
            schemaReader.Close();
            // Included documents are copied only when the main schema has at least one include.
            if (schemaForPO.Includes.Count > 0) {
                      _copyXSDs(sriptLocation, vsConn);  //copy files from db2 across to client.
            }
            return tempfile;
        }

        /// <summary>
        /// Passed to XmlSchema.Read so that schema problems in the rewrite step are written to the
        /// console instead of being thrown.
        /// </summary>
        void _validationCallbackForPOT(object sender, ValidationEventArgs args) {
            System.Console.WriteLine(args.Message);
        }

        //Copies the schema documents referenced by the XSR object to the client.
        void _copyXSDs(String xdbCompId, VSConnection vsConn) {
            string strQuery;
            string localRelativeLocation = "";
            string dbversion = vsConn.DataConn.DbPlatformName;
            // On OS390 the catalog table has no SYS prefix; xdbCompId is the XSROBJECTID returned
            // by _getXsrTable.
            if (dbversion.ToUpper() == "OS390") {
                strQuery = "SELECT   XSROBJECTID, OBJECTINFO FROM SYSIBM.XSROBJECTS WHERE (XSROBJECTID =" + xdbCompId + ")";
            }
            else {
                strQuery = "SELECT   XSROBJECTID, OBJECTINFO FROM SYSIBM.SYSXSROBJECTS WHERE (XSROBJECTID ="+ xdbCompId + ")";
            }
            VSCommand checkInvalidXSRCmd = (VSCommand)vsConn.CreateCommand(strQuery);
            System.Data.DataTable resultSet = checkInvalidXSRCmd.GetDataTable();
            // OBJECTINFO holds XML that lists the object's documents; a null or empty value means
            // there is nothing to copy.
            String locationOfSchema = resultSet.Rows[0][1] as String;
            if (locationOfSchema == null) {
                      return;
            }
            if (locationOfSchema.Length == 0) {
                      return;
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(locationOfSchema);
            string name = "";
            // Every schemaLocation element in the OBJECTINFO document is visited, and the node
            // list is queried again on each step.
            for (int i = 0; i < xmlDoc.SelectNodes("//schemaLocation").Count; i++) {
                      // Only entries whose parent element has a docID attribute are copied; that
                      // attribute holds the component id looked up below.
                      if (xmlDoc.SelectNodes("//schemaLocation")[i].ParentNode.SelectSingleNode("@docID") != null) {
                                name = xmlDoc.SelectNodes("//schemaLocation")[i].InnerText;
                                String processingInstuctionNodeId = xmlDoc.SelectNodes("//schemaLocation")[i].ParentNode.SelectSingleNode("@docID").InnerText;
                                if (name.Length > 0) {
                                          // query DB for InnerText
                                          VSCommand checkInvalidXSRCmd2 = (VSCommand)vsConn.CreateCommand("SELECT  COMPONENT FROM  " + (dbversion.ToUpper() == "OS390" ? "SYSIBM.XSROBJECTCOMPONENTS" : "SYSIBM.SYSXSROBJECTCOMPONENTS") + "  WHERE  (XSRCOMPONENTID = " + processingInstuctionNodeId + ")");
                                          System.Data.DataTable dt2 = (System.Data.DataTable)checkInvalidXSRCmd2.GetDataTable();
                                          Byte[] byteResult2 = new Byte[0];
                                          byteResult2 = dt2.Rows[0][0] as Byte[];
                                          // Writes the include under the extraction directory; on
                                          // failure localRelativeLocation stays empty and nothing
                                          // is marked read-only.
                                          _selectComponentsText(out localRelativeLocation, byteResult2, name);
                                          // Successfully copied includes are marked read-only,
                                          // which _selectComponentsText clears before it
                                          // overwrites them on a later extraction.
                                          if (localRelativeLocation.Length > 0) {
                                                    FileInfo temp = new FileInfo(localRelativeLocation);
                                                    temp.IsReadOnly = true;
                                          }
                                          name = "";
                                          processingInstuctionNodeId = "";
                                }
                      }
            }
        }

        /// <summary>
        /// Calls the base registration first, then marks each XML schema command as supported on
        /// this extension's feature list.
        /// </summary>
        public override void SignUpFeatureList() {
            base.SignUpFeatureList();
            base.ListOfFeatures.SetFeature(ModelFeature.XmlSchemaView, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.XmlSchemaUnregister, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.XmlSchemaGenerateSample, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.XmlSchemaView, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.XmlSchemaCompare, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.XmlSchemaGenerateWebMethod, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.XmlSchemaClone, SupportEnum.Supported);
        }
    }


}
