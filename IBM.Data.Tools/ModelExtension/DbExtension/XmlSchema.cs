/*
 * Handles data view commands for registered XML schema objects in a DB2 catalog. The public Click_
 * handlers read the selected node's Status, RelationalSchemaName and SqlIdentifier properties from
 * the hierarchy accessor, and most of them stop early unless the status is COMPLETE. openXMLSchmea
 * uses getXSRDataTable to look up the object's id and primary document, then writes that document
 * as a .xsd file in XSDDIR. If the document has includes, generateDependentXsdFiles saves each
 * included document beside it through getVisualizer. The handlers then open that file, launch a
 * designer on it, generate sample XML from it, or pass a temp-folder copy to the compare dialog.
 * Catalog queries branch on the platform name: OS390, AS400, or anything else.
 */
using System;
using System.Data;

using System.Data.Common;
using System.Resources;
using Microsoft.Win32;


using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.ModelExtension.DbExtension;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using RenbeVio.XML;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;



namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    /// <summary>
    /// Besides the two encoding markers and the schema folder path, the class keeps no state
    /// between commands, so each handler works only from its arguments and fresh catalog queries.
    /// </summary>
    public class XmlSchema : MExtensionBase
    {
        /// <summary>
        /// Returns the user's temporary folder. The compare and clone handlers write directly into
        /// it, and XSDDIR is a subfolder of it.
        /// </summary>
        private static string GetTempDir()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// Both paths go through Path.GetFullPath, so ".." segments are collapsed before the
        /// comparison. The base gets exactly one trailing separator so that a sibling folder does
        /// not count as inside. For example, base "C:\Temp" and path "C:\Temp\..\a.xsd" resolve to
        /// root "C:\Temp\" and "C:\a.xsd", so the result is false. "C:\TempX\a.xsd" is also false.
        /// Case is ignored. Every caller skips the write when this returns false.
        /// </summary>
        private static bool isInsideDirectory(string baseDir, string path)
        {
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        //Defect 36107
        private string sutf16 = "encoding=" + Convert.ToChar(34).ToString() + "utf-16" + Convert.ToChar(34).ToString();
        /// <summary>
        /// Convert.ToChar(34) is a double quote, so these fields hold the encoding attribute text
        /// exactly as it appears in an XML declaration. openXMLSchmea swaps the utf-16 form for the
        /// utf-8 form, because StringWriter output declares UTF-16.
        /// </summary>
        private string sutf8 = "encoding=" + Convert.ToChar(34).ToString() + "utf-8" + Convert.ToChar(34).ToString();


        /// <summary>
        /// The primary schema file is written here. Each included document is written here too,
        /// under its schemaLocation name, so all of them sit side by side in one folder.
        /// </summary>
        private string XSDDIR = Path.Combine(GetTempDir(), "VSNETTEMPDIR");

        /// <summary>
        /// Nothing to set up; the fields are initialised by their declarations.
        /// </summary>
        public XmlSchema()
        {
            return;
        }

        #region xsr object operations

        /// <summary>
        /// use transform to open xsd in the designer
        /// </summary>
        /// <param name="vsConn"></param>
        /// <param name="nodeID"></param>
        /// <param name="nodeName"></param>
        /// <param name="uiHier"></param>
        /// <param name="schemaName"></param>
        /// <param name="hier"></param>
        /// <param name="itemId"></param>
        public void Click_OpenXSRDefn(VSConnection vsConn, string nodeID, string nodeName,
            IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Only a non-null status other than COMPLETE (compared case-insensitively) stops the
            // command; a node with no Status property goes ahead.
            string status = (string)hier.GetObjectProperty(itemId, "Status");
            if (status != null && status.ToUpperInvariant().Equals("COMPLETE") == false)
            {
                MessageBox.Show(CNLS.loadString("XSRM1"), CNLS.loadString("DATA_VIEW_ERROR"));
                return;
            }


            // The SqlIdentifier read into objId is replaced by openXMLSchmea's out value. That
            // value is the catalog object id, or "" when the lookup fails.
            string objSchemaName = (string)hier.GetObjectProperty(itemId, "RelationalSchemaName");
            string objId = (string)hier.GetObjectProperty(itemId, "SqlIdentifier");
            string xsdfilename = openXMLSchmea(nodeID, nodeName, objSchemaName, vsConn, out objId);

            System.Data.DataTable dt = null;
            try
            {
                // OS390 and AS400 read the QSYS2 catalog view, and every other platform reads
                // SYSCAT. A failing query is swallowed and leaves dt null, so the defaults below
                // (empty comment, empty location, "False") are used.
                string platform = vsConn.DataConn.DbPlatformName;
                if ((platform.ToUpperInvariant() == "OS390") || (platform.ToUpperInvariant() == "AS400"))
                {
                    dt = vsConn.CreateCommand("Select Remarks,schemalocation,DECOMPOSITION from QSYS2.XSROBJECTS where objectid =" + objId).GetDataTable();
                }
                else
                dt = vsConn.CreateCommand("Select Remarks,schemalocation,DECOMPOSITION from SYSCAT.XSROBJECTS where objectid =" + objId).GetDataTable();

            }
            catch { }

            // The designer receives the same catalog id twice: once inside the options path and
            // once as the bound document id.
            string boundDocumentID = objId;

            string options = "";
            // Builds a path-like key for the designer. For connection "C", database "D", node "N",
            // user "U" and id 5, it gives "//C/D/N/U/5".
            options = "//" + vsConn.DataConn.ConnectionName + "/" + vsConn.DbConnectionInst.Database +
                "/" + nodeName + "/" + vsConn.DefaultUserID + "/" + objId;
            // The model object is parented to the connection before its Comment, Name and
            // SchemaName are filled from the catalog rows and node values.
            BravoZa.XmlSchema xmlSchema = new BravoZa.XmlSchema();
            xmlSchema.Parent = vsConn.DataConn;
            string Comment = "";
            string schemalocation = "";
            string decomposition = "False";
            if (dt != null)
            {
                // Across all returned rows, Remarks are appended in row order, so "a" then "b"
                // gives "ab". The last non-null SCHEMALOCATION wins. DECOMPOSITION becomes "True"
                // as soon as any row holds "Y" in any case, and never resets.
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    if (dt.Rows[j]["Remarks"] != System.DBNull.Value)
                    {
                        Comment = Comment + dt.Rows[j]["Remarks"];
                    }
                    if (dt.Rows[j]["SCHEMALOCATION"] != System.DBNull.Value)
                    {
                        schemalocation = dt.Rows[j]["SCHEMALOCATION"].ToString();
                    }
                    if (dt.Rows[j]["DECOMPOSITION"] != System.DBNull.Value)
                    {
                        if (dt.Rows[j]["DECOMPOSITION"].ToString().ToUpperInvariant().Equals("Y"))
                        {
                            decomposition = "True";
                        }
                    }
                }

            }
            xmlSchema.Comment = Comment;
            xmlSchema.Name = nodeID;
            xmlSchema.SchemaName = objSchemaName;
            string text = "";
            // The connection's XML text is passed to the designer alongside the model object.
            text = vsConn.GetXml();
            try
            {
                // do not remove the first argument for now
                object[] options_args = { xsdfilename, vsConn, nodeID, objSchemaName, Comment, "false", boundDocumentID, schemalocation, decomposition };
                string title = "XML Schema " + nodeID;
                // Opens the designer in ALTER mode, with the options key, the model and the
                // positional argument array. Any failure is shown to the user, preferring the
                // inner exception's message.
                IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("B555C92E-3889-4182-AFA3-C41821E8E356", options, xmlSchema, text, options_args, null, IBMVSCodeGenerator.CodeGeneratorMode.ALTER);
                // Attached after launch so the designer can work with the same data view tree
                // node.
                designer.DataViewHierarchy = hier;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.InnerException != null ? ex.InnerException.Message : ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));
            }
            return;

        }

        /// <summary>
        /// Throws before any prompt if the connection, the node's schema or the node id is missing
        /// or empty.
        /// </summary>
        public void Click_UnRegisterXSR(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            string objSchema = (string)hier.GetObjectProperty(itemId, "RelationalSchemaName");
            if (vsConn == null || objSchema == null || objSchema.Length == 0 || nodeID == null || nodeID.Length == 0)
            {
                throw new ArgumentException("Click_XMLSchemaDelete");
            }

            // The confirmation text names the object as SCHEMA.NAME, with both parts trimmed.
            string[] args = { objSchema.Trim() + "." + nodeID.Trim() };

            System.Windows.Forms.DialogResult result =
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("DeleteWindowMessage", args),
                    CNLS.loadString("Warning"),
                    System.Windows.Forms.MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                VSCommand cmd = null;
                // The DROP statement uses each part formatted by SQLIdentifierFormatter. The
                // procedure call below passes the raw, unformatted values.
                string _objSchema = (string)hier.GetObjectProperty(itemId, "RelationalSchemaName");
                string fullName = SQLIdentifierFormatter.FormatModelIdentifier(_objSchema) + "." + SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
                string platformName = vsConn.DataConn.DbPlatformName;
                // OS390 and AS400 remove the object through SYSPROC.XSR_REMOVE. Its first
                // parameter is the schemaName argument when that is non-empty, otherwise the
                // node's own schema, and its second is the node id. Other platforms issue DROP
                // XSROBJECT.
                if (platformName.ToUpperInvariant() == "OS390" || platformName.ToUpperInvariant() == "AS400")
                {
                    cmd = vsConn.ProceduresFolderProvider.GetDeriveResultSetRoutineCmd
                        ("SYSPROC", "XSR_REMOVE", "XSR_REMOVE");
                    if (schemaName == null || schemaName.Length == 0)
                    {
                        cmd.DbCommandInst.Parameters[0].Value = objSchema;
                    }
                    else
                    {
                        cmd.DbCommandInst.Parameters[0].Value = schemaName;
                    }
                    cmd.DbCommandInst.Parameters[1].Value = nodeID;
                }
                else
                {
                    cmd = vsConn.CreateCommand("Drop XSROBJECT " + fullName);
                }
                // The tree node is removed only after the command succeeds. On failure the error
                // is shown and the node stays.
                try
                {
                    cmd.ExecuteCommand();
                    hier.DropObjectNode(itemId);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.InnerException != null ? ex.InnerException.Message : ex.Message, "Error");
                }
            }

        }


        /// <summary>
        /// Lists every complete object (STATUS 'C') with its primary document (HTYPE 'P'). AS400
        /// reads QSYS2; every other platform, including OS390, reads the SYSIBM.SYS tables filtered
        /// to OBJECTTYPE 'S'. The aliased columns give the compare dialog its list of candidate
        /// schemas.
        /// </summary>
        private DataTable getXsrTable(VSConnection vsConn)
        {
            VSCommand cmd = null;
            string platform = vsConn.DataConn.DbPlatformName;
            string cmdText = null;
            if (platform.ToUpperInvariant() == "AS400")
            {
                cmdText = "SELECT QSYS2.XSROBJECTS.XSROBJECTID as XSRObjectId,QSYS2.XSROBJECTS.XSROBJECTNAME xsrobjectname, QSYS2.XSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, QSYS2.XSROBJECTCOMPONENTS.COMPONENT FROM            QSYS2.XSROBJECTCOMPONENTS, QSYS2.XSROBJECTHIERARCHIES, QSYS2.XSROBJECTS WHERE        QSYS2.XSROBJECTCOMPONENTS.XSRCOMPONENTID = QSYS2.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          QSYS2.XSROBJECTHIERARCHIES.XSROBJECTID = QSYS2.XSROBJECTS.XSROBJECTID AND                          (QSYS2.XSROBJECTHIERARCHIES.HTYPE = 'P') AND (QSYS2.XSROBJECTS.STATUS = 'C')";
            }
            else
            {
                cmdText = "SELECT SYSIBM.SYSXSROBJECTS.XSROBJECTID as XSRObjectId,SYSIBM.SYSXSROBJECTS.XSROBJECTNAME xsrobjectname, SYSIBM.SYSXSROBJECTS.XSROBJECTSCHEMA as xsrobjectschema, SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT FROM            SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS WHERE        SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND                          (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S')";
            }
            cmd = vsConn.CreateCommand(cmdText, System.Data.CommandType.Text);
            return cmd.GetDataTable();

        }
        /// <summary>
        /// generate a sample xml document from the xsr object and open it
        /// </summary>
        /// <param name="vsConn"></param>
        /// <param name="nodeID"></param>
        /// <param name="nodeName"></param>
        /// <param name="uiHier"></param>
        /// <param name="schemaName"></param>
        /// <param name="hier"></param>
        /// <param name="itemId"></param>
        /// 
        public void Click_GenSample(VSConnection vsConn, string nodeID, string nodeName,
            IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Same gate as the other handlers: a null status passes here and is caught by the
            // stricter check below.
            string status = (string)hier.GetObjectProperty(itemId, "Status");

            if (status != null && status.ToUpperInvariant().Equals("COMPLETE") == false)
            {
                MessageBox.Show(CNLS.loadString("XSRErrorMessage"), CNLS.loadString("XSRError"));
                return;
            }

            string objSchemaName = (string)hier.GetObjectProperty(itemId, "RelationalSchemaName");
            string objId = (string)hier.GetObjectProperty(itemId, "SqlIdentifier");

            string xmlstatus = (string)hier.GetObjectProperty(itemId, "Status");


            // Unlike the check above, this one treats a null status as an error and shows the
            // message.
            if (xmlstatus == null || xmlstatus.ToUpperInvariant().Equals("COMPLETE") == false)
            {
                MessageBox.Show(CNLS.loadString("XSRGenXMLInCompleteSchemas"));
                return;
            }

            // Writes the primary document and any included documents to XSDDIR, and returns the
            // primary file's path.
            string xsdfilename = openXMLSchmea(nodeID, nodeName, objSchemaName, vsConn, out objId);

            string boundDocumentID = (string)hier.GetObjectProperty(itemId, "RelationalSchemaName");



            // A null path means no catalog row was found or the path check failed; the command
            // then ends silently.
            if (xsdfilename == null)
            {
                return;
            }
            // The sample is generated from the written .xsd file path, and the returned file is
            // opened in the IDE. A failure to open is ignored.
            string xmlFile = IBM.Data.Tools.db2vcmui.gui.XMLPatternGen.GenerateSampleXml(xsdfilename);
            try
            {

                EnvDTE._DTE dteobj = VSServiceProvider.DteInst;

                dteobj.ItemOperations.OpenFile(xmlFile, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
            }
            catch { }
            return;

        }


        /// <summary>
        /// compare the xsr object with another registered xml schema
        /// </summary>
        /// <param name="vsConn"></param>
        /// <param name="nodeID"></param>
        /// <param name="nodeName"></param>
        /// <param name="uiHier"></param>
        /// <param name="schemaName"></param>
        /// <param name="hier"></param>
        /// <param name="itemId"></param>
        public void Click_CompareXMLSchemas(VSConnection vsConn, string nodeID, string nodeName,
            IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            string platform = vsConn.DataConn.DbPlatformName;
            // Only OS390 is turned away here; AS400 and other platforms continue.
            if (platform.ToUpperInvariant() == "OS390")
            {
                MessageBox.Show("Compare XML schema is only supported in IBM DB2 (LUW).", "Compare XML Schema");
                return;
            }
            string status = (string)hier.GetObjectProperty(itemId, "Status");
            if (status != null && status.ToUpperInvariant().Equals("COMPLETE") == false)
            {
                MessageBox.Show(CNLS.loadString("XSRErrorMessage"), CNLS.loadString("XSRError"));
                return;
            }


            string objSchema = (string)hier.GetObjectProperty(itemId, "RelationalSchemaName");
            // The dialog is told which object is the original side, both as a qualified name and
            // as separate name and schema.
            IBM.Data.Tools.Widgets.Xml.XmlCompare cmp = new IBM.Data.Tools.Widgets.Xml.XmlCompare();
            cmp.OriginalXsrObjectName = objSchema + "." + nodeID;
            cmp.OriginalName = nodeID;
            cmp.OriginalSchemaName = objSchema;

            DataTable dt = getXsrTable(vsConn);
            cmp.XsrTable = dt;

            // Compare works on a copy of the primary document saved in the temporary folder as
            // <name>.xsd; that file is handed to the dialog as the original side.
            byte[] byteData = new byte[0];
            string id = "";
            // getXSRDataTable already reports its own errors, so a null or empty table just ends
            // the command.
            DataTable dt2 = getXSRDataTable(objSchema, nodeID, vsConn, out id);
            if (dt2 == null || dt2.Rows.Count <= 0)
            {
                return;
            }
            // Column 0 of the first row is the COMPONENT value, which holds the document bytes.
            byteData = dt2.Rows[0][0] as System.Byte[];
            byteData.GetUpperBound(0);
            try
            {
                // Failure to create the folder is ignored; a real problem surfaces later at Save.
                if (!System.IO.Directory.Exists(GetTempDir()))
                {
                    System.IO.Directory.CreateDirectory(GetTempDir());
                }
            }
            catch { }

            // The copy goes straight into the temporary folder, not XSDDIR. A node id that would
            // resolve outside that folder ends the command without writing anything.
            string name = Path.Combine(GetTempDir(), nodeID + ".xsd");
            if (!isInsideDirectory(GetTempDir(), name))
            {
                return;
            }

            string str;
            // The stored schema is decoded as UTF-8 and a leading byte-order mark is dropped, so
            // non-ASCII characters are kept in the saved copy.
            System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();
            str = utf8.GetString(byteData).TrimStart('\uFEFF');
            // Defect 34243
            XmlDocument doc = new XmlDocument();
            // A leading "???" is dropped before parsing, because LoadXml rejects text that does
            // not start with markup.
            if (str.IndexOf("???") == 0)
            {
                str = str.Substring(3, str.Length - 3);
            }

            // The text is parsed, then written back with XmlDocument.Save, which replaces any
            // existing file with the same name.
            doc.LoadXml(str);
            doc.Save(name);

            cmp.vsConn = vsConn;
            cmp.XdiffOrigFileName = name;
            cmp.XdiffFileName = "";
            // The dialog runs modally and is expected to set XdiffFileName to its result file. A
            // null or empty name means there is nothing to display.
            cmp.ShowDialog();
            if (cmp == null)
            {
                return;
            }
            if (cmp.XdiffFileName == null)
            {
                return;
            }
            object obj = "";
            if (cmp.XdiffFileName.Length == 0)
            {
                return;
            }
            obj = cmp.XdiffFileName;
            EnvDTE._DTE dteobj = VSServiceProvider.DteInst;

            object argIn = null;
            // Opens the IDE's web browser view, then raises an IDE command with the result file
            // name as its input argument.
            dteobj.ExecuteCommand("View.WebBrowser", "");
            dteobj.Commands.Raise("{E8B06F44-6D01-11D2-AA7D-00C04F990343}", 207, ref obj, ref argIn);

            return;
        }
        /// <summary>
        /// Writes the text of a CodeTemplate's richTextBox1 to a fixed path, then opens that file
        /// in the IDE. Any earlier file is deleted first, and a failed delete is ignored.
        /// </summary>
        private void generateCode()
        {
            string xmlutil = "C:\\XMLUtil.cs";
            CodeTemplate Template1 = new CodeTemplate();
            try
            {
                System.IO.File.Delete(xmlutil);
            }
            catch { }

            StreamWriter writer = new StreamWriter(xmlutil);
            writer.Write(Template1.richTextBox1.Text);
            writer.Close();
            // Pending window messages are processed before the IDE is asked to open the file.
            Application.DoEvents();
            EnvDTE._DTE dteobj = VSServiceProvider.DteInst;
            dteobj.ItemOperations.OpenFile(xmlutil, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
        }
        #endregion
        #region XmlSchema operations
        /// <summary>
        /// Copies in 256-byte chunks until Read returns 0. For example, 600 bytes are copied as
        /// 256, 256 and 88. Both streams are closed at the end, so the caller must not use them
        /// afterwards.
        /// </summary>
        private void ReadWriteStream(Stream readStream, Stream writeStream)
        {
            int Length = 256;
            Byte[] buffer = new Byte[Length];
            int bytesRead = readStream.Read(buffer, 0, Length);
            // write the required bytes
            while (bytesRead > 0)
            {
                writeStream.Write(buffer, 0, bytesRead);
                bytesRead = readStream.Read(buffer, 0, Length);
            }
            readStream.Close();
            writeStream.Close();
        }

        public void Click_GenerateWebMethod(VSConnection vsConn, string nodeID, string nodeName,
            IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // A missing connection throws rather than showing a message.
            if (vsConn == null)
            {
                throw new ArgumentException("Click_ProcMSWS");
            }
            string status = (string)hier.GetObjectProperty(itemId, "Status");
            if (status != null && status.ToUpperInvariant().Equals("COMPLETE") == false)
            {
                MessageBox.Show(CNLS.loadString("XSRErrorMessage"), CNLS.loadString("XSRError"));
                return;
            }
            try
            {

                string objSchemaName = (string)hier.GetObjectProperty(itemId, "RelationalSchemaName");
                string id = "";
                // Called for its side effects (the schema files are written to XSDDIR) and for the
                // catalog id, which it returns through the out parameter.
                openXMLSchmea(nodeID, nodeName, objSchemaName, vsConn, out id);
                // Schema and id travel as one argument joined by '^'; schema "S" with id 42 gives
                // "S^42".
                objSchemaName = objSchemaName + "^" + id;
                vsConn.ProceduresFolderProvider.DeployXSRWebService("SYSPROC", "XDBDECOMPXML", objSchemaName, nodeID);
            }
            catch
            {
                // Any failure, including file or catalog errors from the step above, is reported
                // only as a line in the output window.
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
            }

        }

        /// <summary>
        /// This funcion will Clone an XSR Object from an existing XSR Object
        /// </summary>
        /// <param name="vsConn"></param>
        /// <param name="nodeID"></param>
        /// <param name="nodeName"></param>
        /// <param name="uiHier"></param>
        /// <param name="schemaName"></param>
        /// <param name="hier"></param>
        /// <param name="itemId"></param>
        public void Click_XSRClone(VSConnection vsConn, string nodeID, string nodeName,
            IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Follows the compare handler's steps, except that there is no platform check and the
            // dialog is built with its one-argument constructor.
            string status = (string)hier.GetObjectProperty(itemId, "Status");
            if (status != null && status.ToUpperInvariant().Equals("COMPLETE") == false)
            {
                MessageBox.Show(CNLS.loadString("XSRErrorMessage"), CNLS.loadString("XSRError"));
                return;
            }


            string objSchema = (string)hier.GetObjectProperty(itemId, "RelationalSchemaName");

            IBM.Data.Tools.Widgets.Xml.XmlCompare cmp = new IBM.Data.Tools.Widgets.Xml.XmlCompare("");
            // Only the qualified original name is set; the separate name and schema fields are not
            // filled here.
            cmp.OriginalXsrObjectName = objSchema + "." + nodeID;

            DataTable dt = getXsrTable(vsConn);
            cmp.XsrTable = dt;

            byte[] byteData = new byte[0];
            string id = "";
            DataTable dt2 = getXSRDataTable(objSchema, nodeID, vsConn, out id);
            if (dt2 == null || dt2.Rows.Count <= 0)
            {
                return;
            }
            byteData = dt2.Rows[0][0] as System.Byte[];
            byteData.GetUpperBound(0);
            try
            {
                if (!System.IO.Directory.Exists(GetTempDir()))
                {
                    System.IO.Directory.CreateDirectory(GetTempDir());
                }
            }
            catch { }
            // Like the compare copy, this file goes into the temporary folder root and is skipped
            // if the node id resolves outside it.
            string name = Path.Combine(GetTempDir(), nodeID + ".xsd");
            if (!isInsideDirectory(GetTempDir(), name))
            {
                return;
            }

            string str;
            System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();

            str = utf8.GetString(byteData).TrimStart('\uFEFF');
            XmlDocument doc = new XmlDocument();
            // A leading "???" is removed so that LoadXml receives text that starts with markup.
            if (str.IndexOf("???") == 0)
            {
                str = str.Substring(3, str.Length - 3);
            }

            doc.LoadXml(str);

            doc.Save(name);

            cmp.vsConn = vsConn;
            cmp.XdiffOrigFileName = name;
            cmp.XdiffFileName = "";
            // A non-empty XdiffFileName after the dialog closes is shown in the IDE browser, the
            // same way as in compare.
            cmp.ShowDialog();
            if (cmp == null)
            {
                return;
            }
            if (cmp.XdiffFileName == null)
            {
                return;
            }
            object obj = "";
            if (cmp.XdiffFileName.Length == 0)
            {
                return;
            }
            obj = cmp.XdiffFileName;
            EnvDTE._DTE dteobj = VSServiceProvider.DteInst;

            object argIn = null;
            dteobj.ExecuteCommand("View.WebBrowser", "");
            dteobj.Commands.Raise("{E8B06F44-6D01-11D2-AA7D-00C04F990343}", 207, ref obj, ref argIn);

            return;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a SQL string literal: "A'B" becomes
        /// "A''B". Null stays null.
        /// </summary>
        private static string escapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// This function reads the id and the primary schema document
        /// of an XSR object from the catalog
        /// </summary>
        /// <param name="objectschema"></param>
        /// <param name="objectname"></param>
        /// <param name="vsConn"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private DataTable getXSRDataTable(string objectschema, string objectname, VSConnection vsConn, out string id)
        {
            DataTable dt = null;

            // Retrieve a list of XMLSchema Names and Id's
            id = "";

            // A missing connection is reported in a message box and gives null, with id left as
            // "".
            if (vsConn == null)
            {
                System.Windows.Forms.MessageBox.Show("Connection is null");
                return null;
            }

            string cmdText = "";
            try
            {
                string platform = vsConn.DataConn.DbPlatformName;
                if (platform.ToUpperInvariant() == "OS390")
                {
                    // OS390 reads sysibm.xsrobjects, AS400 reads QSYS2.xsrobjects, and other
                    // platforms read sysibm.sysxsrobjects. Name and schema are escaped before
                    // being placed in quotes.
                    cmdText = "select XSROBJECTID from sysibm.xsrobjects where XSROBJECTNAME='"
                        + escapeLiteral(objectname) + "' and  XSROBJECTSCHEMA ='" + escapeLiteral(objectschema) + "'";
                }
                else if (platform.ToUpperInvariant() == "AS400")
                {
                    cmdText = "select XSROBJECTID from QSYS2.xsrobjects where XSROBJECTNAME='"
                        + escapeLiteral(objectname) + "' and  XSROBJECTSCHEMA ='" + escapeLiteral(objectschema) + "'";
                }
                else
                {
                    cmdText = "select XSROBJECTID from sysibm.sysxsrobjects where XSROBJECTNAME='"
                        + escapeLiteral(objectname) + "' and  XSROBJECTSCHEMA ='" + escapeLiteral(objectschema) + "'";
                }
                VSCommand cmd = vsConn.CreateCommand(cmdText, System.Data.CommandType.Text);
                dt = cmd.GetDataTable(VSTransactionOption.Commit);
                // If no object matches, indexing row 0 throws. The catch below then shows the
                // message and returns null, and id stays "".
                id = dt.Rows[0][0].ToString();

                // The second query is restricted to complete objects and to the primary document
                // (HTYPE 'P'), so an object in another status gives a table with zero rows rather
                // than null.
                if (platform.ToUpperInvariant() == "OS390")
                {
                    cmdText = "SELECT SYSIBM.XSROBJECTCOMPONENTS.COMPONENT FROM "
                        + " SYSIBM.XSROBJECTCOMPONENTS, SYSIBM.XSROBJECTHIERARCHIES, SYSIBM.XSROBJECTS WHERE        SYSIBM.XSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          SYSIBM.XSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.XSROBJECTS.XSROBJECTID AND                          (SYSIBM.XSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.XSROBJECTS.STATUS = 'C') AND " +
                        " SYSIBM.XSROBJECTS.XSROBJECTID =" + id;
                }
                else if (platform.ToUpperInvariant() == "AS400")
                {
                    cmdText = "SELECT QSYS2.XSROBJECTCOMPONENTS.COMPONENT FROM "
                        + " QSYS2.XSROBJECTCOMPONENTS, QSYS2.XSROBJECTHIERARCHIES, QSYS2.XSROBJECTS WHERE        QSYS2.XSROBJECTCOMPONENTS.XSRCOMPONENTID = QSYS2.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          QSYS2.XSROBJECTHIERARCHIES.XSROBJECTID = QSYS2.XSROBJECTS.XSROBJECTID AND                          (QSYS2.XSROBJECTHIERARCHIES.HTYPE = 'P') AND (QSYS2.XSROBJECTS.STATUS = 'C') AND " +
                       " QSYS2.XSROBJECTS.XSROBJECTID =" + id;
                }
                else
                {
                    cmdText = "SELECT SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT FROM "
                        + " SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS WHERE        SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND                          (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S') and " +
                        " SYSIBM.SYSXSROBJECTS.XSROBJECTID =" + id;
                }
                cmd = vsConn.CreateCommand(cmdText, System.Data.CommandType.Text);
                dt = cmd.GetDataTable(VSTransactionOption.Commit);
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred because it usually carries the
                // database error text.
                string str = "";
                if (ex.InnerException != null)
                {
                    str = ex.InnerException.Message;
                }
                else
                {
                    str = ex.Message;
                }

                System.Windows.Forms.MessageBox.Show(str, CNLS.loadString("DATA_VIEW_ERROR"));
                return null;
            }
            return dt;

        }

        /// <summary>
        /// Returns the path of the written primary .xsd file. It returns null when no row is found
        /// or the path check fails. id is filled with the catalog object id.
        /// </summary>
        private string openXMLSchmea(string objectID, string objectName, string objectSchema, VSConnection vsConn, out string id)
        {
            byte[] byteData = new byte[0];
            DataTable dt = getXSRDataTable(objectSchema, objectID, vsConn, out id);

            string result = null;

            if (dt != null && dt.Rows.Count > 0)
            {
                byteData = dt.Rows[0][0] as System.Byte[];
                byteData.GetUpperBound(0);
                try
                {
                    // Folder creation errors are ignored here; Save fails later if the folder is
                    // truly unusable.
                    if (!System.IO.Directory.Exists(XSDDIR))
                    {
                        System.IO.Directory.CreateDirectory(XSDDIR);
                    }
                }
                catch { }
                // The file is named after the object id, so viewing the same object again
                // overwrites the same file.
                result = Path.Combine(XSDDIR, objectID + ".xsd");
                if (!isInsideDirectory(XSDDIR, result))
                {
                    return null;
                }
                System.IO.FileInfo fi = new System.IO.FileInfo(result);
                // 34243 - Clear the read-only flag
                if (System.IO.File.Exists(result))
                {
                    // Click_ViewXMLSchema marks this file read-only after writing it. Without
                    // clearing the flag, the Save below would fail the next time the same object
                    // is opened.
                    fi.IsReadOnly = false;
                }

                string str;
                System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();
                // Decoded as UTF-8 with a leading byte-order mark removed, matching the other
                // readers in this class.
                str = utf8.GetString(byteData).TrimStart('\uFEFF');
                XmlDocument doc = new XmlDocument();
                // Defect 34243
                if (str.IndexOf("???") == 0)
                {
                    str = str.Substring(3, str.Length - 3);
                }

                doc.LoadXml(str);

                /*** Namespace fix - if it is a generte sample do*/
                System.Xml.Schema.XmlSchema dxsd;
                try
                {
                    // Only a schema whose targetNamespace equals one particular value is
                    // rewritten. If the attribute is absent, SelectSingleNode gives null, the
                    // resulting exception is swallowed, and the document is saved as loaded.
                    string namespace_xml = doc.DocumentElement.SelectSingleNode("@targetNamespace").InnerText;
                    if (namespace_xml == "http://posample.org")
                    {
                        MemoryStream msr = new MemoryStream();
                        // The document is written as UTF-16 (Encoding.Unicode) into memory and
                        // rewound to position 0, so StreamReader reads it from the start.
                        XmlTextWriter myws = new XmlTextWriter(msr, System.Text.Encoding.Unicode);
                        doc.WriteContentTo(myws);
                        myws.Flush();
                        msr.Flush();
                        msr.Position = 0;
                        StreamReader reader = new StreamReader(msr);
                        dxsd = System.Xml.Schema.XmlSchema.Read(reader, new ValidationEventHandler(this.SchemaValidationHandler));
                        // Adds a "foo" prefix declaration for that namespace before the schema is
                        // serialised back to text.
                        dxsd.Namespaces.Add("foo", "http://posample.org");
                        StringWriter myString = new StringWriter();
                        dxsd.Write(myString);
                        string schemaText = myString.ToString();
                        XmlDocument doct = new XmlDocument();
                        // StringWriter output declares UTF-16. It is swapped to UTF-8 so the saved
                        // file's declaration agrees with the UTF-8 encoding used when it is saved.
                        schemaText = schemaText.Replace(sutf16, sutf8);
                        doct.LoadXml(schemaText);
                        doc.LoadXml(doct.InnerXml);
                    }
                }
                catch
                {
                }
                doc.Save(result);
                // The saved file is read back as a schema object only to inspect its Includes. The
                // reader is closed in finally so the file is not left open.
                XmlTextReader xsdReader = new XmlTextReader(result);
                try
                {
                    dxsd = System.Xml.Schema.XmlSchema.Read(xsdReader, null);
                }
                finally
                {
                    xsdReader.Close();
                }
                // XmlSchema.Includes holds include, import and redefine entries, so any of these
                // triggers writing the dependent documents.
                if (dxsd.Includes.Count > 0)
                {
                    generateDependentXsdFiles(id, vsConn);
                }
            }
            return result;

        }

        /// <summary>
        /// Messages are only written to the console; the schema read continues despite them.
        /// </summary>
        private void SchemaValidationHandler(object sender, ValidationEventArgs args)
        {
            Console.WriteLine(args.Message);
        }
        /**
         * function generateDependentXsdFiles
         * 
         * objectId - ObjecTid of the Parent Xsd 
         * vsConn - connection to get the data
         * 
         * This function writes the dependent include files to the xsd directory
         */
        private void generateDependentXsdFiles(string objectId, VSConnection vsConn)
        {
            string dependentxmlnsfilename;
            string cmdText = "";
            string platform = vsConn.DataConn.DbPlatformName;
            // These two platforms return at once, so only other platforms get dependent files
            // written.
            if (platform.ToUpperInvariant() == "OS390" || platform.ToUpperInvariant() == "AS400")
            {
                // There is no DOMAIN supported on DB2 for z/OS, and DB2 for i
                return;
            }
            cmdText = "SELECT   XSROBJECTID, OBJECTINFO FROM SYSIBM.SYSXSROBJECTS WHERE (XSROBJECTID =" + objectId + ")";
            VSCommand cmd = vsConn.CreateCommand(cmdText);
            DataTable dt = cmd.GetDataTable();
            // OBJECTINFO is read as a string. A non-string value, null or empty text means there
            // is nothing to write.
            string objectinfo = dt.Rows[0][1] as System.String;
            if (objectinfo == null || objectinfo.Length == 0)
            {
                return;
            }
            byte[] byteData = new byte[0];

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(objectinfo);
            string schemalocation = "";
            // Every schemaLocation element whose parent carries a docID attribute names one stored
            // document. For example, a parent with docID="17" and location "addr.xsd" writes
            // XSDDIR\addr.xsd from component 17.
            for (int i = 0; i < xml.SelectNodes("//schemaLocation").Count; i++)
            {
                if (xml.SelectNodes("//schemaLocation")[i].ParentNode.SelectSingleNode("@docID") != null)
                {
                    schemalocation = xml.SelectNodes("//schemaLocation")[i].InnerText;
                    string docID = xml.SelectNodes("//schemaLocation")[i].ParentNode.SelectSingleNode("@docID").InnerText;
                    if (schemalocation.Length > 0)
                    {
                        // Each dependent document is fetched by its component id and saved under
                        // its schemaLocation text as the file name.
                        cmd = vsConn.CreateCommand("SELECT  COMPONENT FROM  SYSIBM.SYSXSROBJECTCOMPONENTS  WHERE  (XSRCOMPONENTID = " + docID + ")");
                        DataTable dt1 = cmd.GetDataTable();
                        byteData = new byte[0];
                        byteData = dt1.Rows[0][0] as System.Byte[];
                        XmlDocument doc = getVisualizer(out dependentxmlnsfilename, byteData, schemalocation);
                        // getVisualizer leaves the name empty when it did not save, so only files
                        // actually written are marked read-only.
                        if (dependentxmlnsfilename.Length > 0)
                        {
                        FileInfo fi = new FileInfo(dependentxmlnsfilename);
                        fi.IsReadOnly = true;
                        }
                        schemalocation = "";
                        docID = "";
                    }
                }
            }
        }
        /// <summary>
        /// This function converts the byte array to an XmlDocument and saves it
        /// under the given name in the xsd directory
        /// </summary>
        /// <param name="srcfilename"></param>
        /// <param name="byteData"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private XmlDocument getVisualizer(out string srcfilename, byte[] byteData, string name)
        {
            XmlDocument doc = new XmlDocument();
            srcfilename = "";
            try
            {
                byteData.GetUpperBound(0);

                string xmldesc = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                string tempsrc;
                System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();

                // Defect 34203
                tempsrc = utf8.GetString(byteData).TrimStart('\uFEFF');
                // Text shorter than three characters makes Substring throw. The outer catch then
                // returns the empty document and leaves srcfilename as "".
                if (tempsrc.Substring(0, 3) == "???")
                {
                    tempsrc = tempsrc.Substring(3, tempsrc.Length - 3);
                }

                // Text with no XML declaration gets a UTF-8 declaration prepended before parsing.
                if (tempsrc.IndexOf("<?xml version=") < 0)
                {
                    tempsrc = xmldesc + tempsrc;
                }
                // Whitespace is kept as stored, so the saved file keeps its original layout.
                doc.PreserveWhitespace = true; // Defect 34243
                doc.LoadXml(tempsrc);

                string sqlFromsrcfilename = Path.Combine(XSDDIR, name);
                // A schemaLocation that resolves outside XSDDIR is parsed but not saved.
                if (!isInsideDirectory(XSDDIR, sqlFromsrcfilename))
                {
                    return doc;
                }
                try
                {
                    FileInfo fi = new System.IO.FileInfo(sqlFromsrcfilename);
                    // Files written by an earlier run were marked read-only, so the flag is
                    // cleared and the file deleted before saving. Failures here are ignored, and
                    // Save then decides the outcome.
                    fi.IsReadOnly = false;
                    System.IO.File.Delete(sqlFromsrcfilename);
                }
                catch { }
                doc.Save(sqlFromsrcfilename);
                srcfilename = sqlFromsrcfilename;
            }
            catch
            {
                return doc;
            }

            // Return the XmlDocument.
            return doc;
        }

        /// <summary>
        /// This funcion will view the XSR Object As an XSD Document
        /// </summary>
        /// <param name="vsConn"></param>
        /// <param name="nodeID"></param>
        /// <param name="nodeName"></param>
        /// <param name="uiHier"></param>
        /// <param name="schemaName"></param>
        /// <param name="hier"></param>
        /// <param name="itemId"></param>
        public void Click_ViewXMLSchema(VSConnection vsConn, string nodeID, string nodeName,
            IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Same status gate as the other handlers; a node with no status goes ahead.
            string status = (string)hier.GetObjectProperty(itemId, "Status");
            if (status != null && status.ToUpperInvariant().Equals("COMPLETE") == false)
            {
                MessageBox.Show(CNLS.loadString("XSRErrorMessage"), CNLS.loadString("XSRError"));
                return;
            }
            string objSchema = (string)hier.GetObjectProperty(itemId, "RelationalSchemaName");
            string objId = (string)hier.GetObjectProperty(itemId, "SqlIdentifier");
            // Writes the primary document, and any included documents, to XSDDIR.
            string result = openXMLSchmea(nodeID, nodeName, objSchema, vsConn, out objId);
            try
            {
                if (result != null)
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(result);
                    if (System.IO.File.Exists(result))
                    {
                        // The file is marked read-only before it is opened, so it opens read-only
                        // in the editor. openXMLSchmea clears the flag the next time this object
                        // is written.
                        fi.IsReadOnly = true;
                    }

                    EnvDTE._DTE dteobj = VSServiceProvider.DteInst;

                    // A null path skips the open; any error while opening is ignored.
                    dteobj.ItemOperations.OpenFile(result, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}");
                }
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// The base features are registered first. Then seven commands, whose names parallel the
        /// Click_ handlers in this class, are marked Supported.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMViewXMLSchema, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMOpenXSRDefn, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMCompareXMLSchemas, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMGenerateWebMethod, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMXSRClone, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMUnRegisterXSR, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMGenSample, SupportEnum.Supported);
        }


    }
}
