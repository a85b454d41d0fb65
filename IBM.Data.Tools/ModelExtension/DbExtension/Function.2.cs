/*
 * Handles the context-menu commands of a user-defined function node in the database explorer tree.
 * Each Click_ handler receives the connection, the node's name, schema and unique name, and the
 * hierarchy accessor. It reads further node properties such as SIGNATURE, FunctionType and
 * LANGUAGE through GetObjectProperty, and asks the connection's function folder provider for
 * object XML, generated DDL or a drop. Results are wrapped in a model object and handed, with a
 * positional userData array, to a designer opened through the designer manager, and the hierarchy
 * is attached to that designer afterwards. Whether the connection supports the UDT provider
 * feature decides throughout whether a function is identified by its full signature or by its
 * specific or node name.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Data;
using System.Windows.Forms;
using EnvDTE;

using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Extension;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    /// <summary>
    /// Menu handlers for one function node; each public handler takes the node context as
    /// parameters, the Visible_ methods decide whether an action is offered, and SignUpFeatureList
    /// declares which model features the node supports.
    /// </summary>
    public class Function : MExtensionBase
    {
        /// <summary>
        /// Shared by every instance and incremented before each open, clone or data web service
        /// launch, so the tags and default names built from it differ between launches in the same
        /// process.
        /// </summary>
        static int counter = 0;

        public Function()
        {
        }

        public void Click_FuncDelete(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, 
            string schemaName, DataViewHierarchyAccessor hier, int itemId, string uniqueName)
        {
            // Rejects the call before any prompt is shown when the connection is null or the
            // schema or node name is null or empty.
            if (vsConn == null || schemaName == null || nodeID == null || schemaName.Length == 0 || nodeID.Length == 0)
            {
                throw new ArgumentException("Click_FunctionDelete");
            }
            // The prompt names the function as trimmed schema and node name joined by a dot, e.g.
            // " S1 " and "F1" give "S1.F1"; any answer other than Yes returns without touching the
            // database or the tree.
            if (DialogResult.Yes != MessageBox.Show(
            CNLS.loadString("DeleteWindowMessage", new string[] { schemaName.Trim() + 
                            "." + nodeID.Trim() }), 
                            CNLS.loadString("Warning"), MessageBoxButtons.YesNo))
            {
                return;
            }
            // We offer specific name support when dropping
            VSFunc funcFolder = vsConn.FuncFolderProvider;
            // The drop target is chosen by provider capability: the specific name when the
            // provider supports it, otherwise the types-only signature when UDT is supported,
            // otherwise the plain node name.
            if (funcFolder.SupportsSpecificName())
            {
                funcFolder.ExecuteDropObject(schemaName, uniqueName);
            }
            else
            {
                bool isEtdssupported;
                // UDT support counts as absent whenever the connection, its data connection or its
                // feature list is missing.
                if (vsConn != null && vsConn.DataConn != null && vsConn.DataConn.VsConnInst.ListOfFeatures != null)
                    isEtdssupported = vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.UDT);
                else
                    isEtdssupported = false;

                if (isEtdssupported)
                {
                    // getSignature strips parameter names, so the drop receives the function name
                    // followed by parameter types only.
                    funcFolder.ExecuteDropObject(schemaName, getSignature(hier, itemId));
                }
                else
                {
                    funcFolder.ExecuteDropObject(schemaName, nodeID);
                }
            }
            // Runs only after ExecuteDropObject returns; if the drop throws, the exception leaves
            // this method and the node stays in the tree.
            hier.DropObjectNode(itemId);
        }

        /// <summary>
        /// Collects parameter values in a run-options dialog, then shows the function's result in a
        /// result designer, reusing an already open designer for the same function instead of
        /// opening a second one. Any exception inside is turned into a message box rather than
        /// propagated.
        /// </summary>
        public void Click_ShowFuncData(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, 
            string schemaName, DataViewHierarchyAccessor hier, int itemId, string uniqueName)
        {

            try
            {
                schemaName = schemaName.Trim();
                nodeID = nodeID.Trim();

                // The trimmed node name is reformatted as a model identifier before it is used as
                // the function name in the dialog and in the designer data.
                nodeID = SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
                string functionType = (string)hier.GetObjectProperty(itemId, "FunctionType");
                
                ProcedureRunOptionsDlg procRunOpd = null;
                // For the AS400 platform name the node name replaces the unique name, so the
                // dialog and the designer key use the function name.
                if (vsConn.DataConn.DbPlatformName.ToUpper() == "AS400")
                {
                    uniqueName = nodeID;
                }

                bool isEtdssupported;
                if (vsConn != null && vsConn.DataConn != null)
                    isEtdssupported = vsConn.DataConn.VsConnInst.ListOfFeatures != null &&
                                              vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.UDT);
                else
                    isEtdssupported = false;
                
                // With UDT support the SIGNATURE property replaces both the incoming unique name
                // and the platform substitution above.
                if (isEtdssupported)
                {
                    // We offer overloaded function since we get the actual signature
                    uniqueName = (string)hier.GetObjectProperty(itemId, "SIGNATURE");
                }

                // The display name shows the node name in parentheses only when it differs from
                // the unique name; for example unique name "S1" and node name "F1" give "S1(F1)",
                // while "F1" and "F1" give just "F1".
                string tableName = uniqueName;
                if (!uniqueName.Equals(nodeID))
                    tableName = tableName + "(" + nodeID + ")";

                object[] userData = null;
                VSCommand cmd = null;

                //Add Parameter Metadata information to the procedure runoptionsdlg.
                if (string.Compare(functionType, "T") != 0)
                {
                    // The two constructor calls differ only in their two boolean flags, which are
                    // swapped when FunctionType equals "T"; any other value, including null, takes
                    // this first form.
                    procRunOpd = new IBM.Data.Tools.Widgets.ProcedureRunOptionsDlg(ProcParamDataView.MODE.INPUT,
                                                    vsConn, schemaName, uniqueName, true, false, nodeID);
                }
                else
                {
                    procRunOpd = new IBM.Data.Tools.Widgets.ProcedureRunOptionsDlg(ProcParamDataView.MODE.INPUT,
                                                  vsConn, schemaName, uniqueName, false, true, nodeID);
                }
                ProcParamDataView procParamView = procRunOpd.ProcedureRuntOptionWidget;
                // Modal; the parameter widget taken from the dialog before this call still holds
                // its Result table and command once the dialog closes.
                procRunOpd.ShowDialog();

                // Cancel ends the action without opening or refreshing any designer.
                if (procRunOpd.DialogResult == DialogResult.Cancel)
                {
                    procRunOpd.Dispose();
                    return;
                }

                // Execute the function seamlesslly with the Launch Designer 
                DataTable dummyDatatable = procParamView.Result;
                cmd = procParamView.vsCmd;
                procRunOpd.Dispose();
                // A missing result becomes an empty table, so the designer always receives a
                // DataTable in the first userData slot.
                if ((dummyDatatable == null))
                {
                    dummyDatatable = new DataTable();
                }

                    // Payload for the result designer, in this order: the table, the "PROC" tag,
                    // schema, display name, the executed command, connection name, connection,
                    // unique name and node name.
                    userData = new object[] {dummyDatatable, "PROC", schemaName, tableName, cmd,
						                        vsConn.DataConn.Name, vsConn, uniqueName, nodeID};

                    IBMVSDesigner designer = null;

                    // Open designers are looked up with the same identifier and
                    // "schema.uniqueName" key that LaunchDesigner uses below, which is what lets a
                    // second run land in the existing designer.
                    designer = IBMVSDesignerManager.FindDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D",
                                        schemaName + "." + uniqueName);

                    if (designer != null)
                    {
                        // The existing designer gets the new payload and hierarchy, and its first
                        // view is refreshed so it shows the latest result rather than the one it
                        // was opened with.
                        designer.UserData = userData;
                        designer.DataViewHierarchy = hier;
                        IBMVSDesignerView iview = null;
                        iview = designer.ListOfDesignerViews[0] as IBMVSDesignerView;
                        iview.RefreshViewData();
                        iview.Activate();
                        designer.Activate();
                        // A focus failure is ignored; the designer has already been activated and
                        // refreshed by then.
                        try
                        {
                            iview.Focus();
                        }
                        catch (Exception)
                        {
                            //Do nothing
                        }
                        return;
                    }

                         // Reached only when no designer with this key is open.
                         designer = IBMVSDesignerManager.LaunchDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D",
                                                schemaName + "." + uniqueName, null, "", userData, "");
                        designer.DataViewHierarchy = hier;
            }
            catch (Exception ex)
            {
                // Exceptions whose message starts with "Proc" get the not-supported message; every
                // other failure gets the general execution error.
                if(ex.Message.StartsWith("Proc"))
                MessageBox.Show(CNLS.loadString("RoutineExecNotSupp"));
                else
                MessageBox.Show(CNLS.loadString("RoutineExecError"));
            }
        }

        /// <summary>
        /// Offered only when the DTE automation instance is available and the routine's language is
        /// SQL or unrecorded.
        /// </summary>
        public bool Visible_FuncOpenDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
            string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            if (VSServiceProvider.DteInst != null)
                return IsRoutineSqlLanguage(hier, itemId);
            return false;
        }

        /// <summary>
        /// Opens the function's definition in the routine designer in ALTER mode. The connection
        /// name is first reconciled with the cached one, then the object XML is read by specific
        /// name and loaded into a Functions model.
        /// </summary>
        public void Click_FuncOpenDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, 
            DataViewHierarchyAccessor hier, int itemId, string specificName)
        {
            string connName = vsConn.DataConn.ConnectionName;
            // When FixConnNameInVSCache returns true, the name it outputs replaces the
            // connection's name, and the designer key built below uses that name.
            if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connName))
                vsConn.DataConn.ConnectionName = connName;

            VSFunc funcFolder = vsConn.FuncFolderProvider;
            object proceduresXmlObj = hier.GetObjectProperty(itemId, "SIGNATURE");
            // A missing SIGNATURE property becomes an empty string before it is passed to
            // GenerateShowScript.
            string signature = (proceduresXmlObj == null) ? "" : (string)proceduresXmlObj;
            bool IsEtdssupported;
            if (vsConn != null && vsConn.DataConn != null)
                IsEtdssupported = vsConn.DataConn.VsConnInst.ListOfFeatures != null && vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(
                                ProviderFeature.UDT);
            else
                IsEtdssupported = false;

            string xml = funcFolder.GetXmlDbObjectDetailsDeep(schemaName, specificName);
            Functions inst = new Functions();
            inst.Parent = vsConn.DataConn;
            // With UDT support the XML is loaded as signature XML in alter mode, otherwise through
            // plain SetXML.
            if (IsEtdssupported)
            {
                inst.SetSignatureXML(xml, Core.DesignerOpenMode.alter);
            }
            else
            {
                inst.SetXML(xml);
            }
            // With UDT support the editor text is regenerated from the model: text before the "--
            // User Defined Function" marker is cut off, ReplaceSpecificName drops everything
            // through the SPECIFIC clause, and "END FUNCTION" and every "@" are deleted.
            if (IsEtdssupported)
            {
                string funcName = "";
                string funcSchema = "";
                string spname = "";
                // Name, schema and specific name are captured before ScriptText is assigned and
                // written back afterwards, so the model ends with the values read from the XML.
                funcName = inst.Name;
                funcSchema = inst.Schema;
                spname = inst.Specificname;
                string showscript = "";
                showscript = vsConn.FuncFolderProvider.GenerateShowScript(inst, schemaName, signature);
                int index = showscript.IndexOf("-- User Defined Function");
                showscript = showscript.Substring(index, showscript.Length - index);
                showscript = ReplaceSpecificName(inst, showscript);
                showscript = showscript.Replace("END FUNCTION", "");
                showscript = showscript.Replace("@", "");
                inst.ScriptText = showscript;
                inst.Name = funcName;
                inst.Schema = funcSchema;
                inst.Specificname = spname;
            }

            if (vsConn == null || vsConn.DataConn == null || vsConn.DataConn.ConnectionName == null)
            {
                return;
            }
            string dsgnrName = "";
            // The designer key is "connection.schema.nodeName" when a schema is given, e.g.
            // "C1.S1.F1", and just the node name otherwise.
            if (StringUtil.HasValue(schemaName))
                dsgnrName = vsConn.DataConn.ConnectionName + "." + schemaName + ".";
            if (StringUtil.HasValue(nodeID))
                dsgnrName += nodeID;

            // The tag comes from the shared counter, e.g. "OPEN FUNCTION3" when two earlier opens,
            // clones or web service launches have run in this process.
            counter++;
            object[] userData = new object[] { "OPEN FUNCTION" + counter, vsConn };
            string guid = "";
            // The connection's XML is what is passed in the designer's guid argument.
            guid = vsConn.GetXml();
            IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("B6C55FCB-23E8-4a26-9B7E-C65459C0DE91",
                            dsgnrName, inst, guid, userData, inst.Name, IBMVSCodeGenerator.CodeGeneratorMode.ALTER);
            designer.DataViewHierarchy = hier;
        }
        /// <summary>
        /// Same visibility rule as opening the definition.
        /// </summary>
        public bool Visible_FuncClone(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName,
            DataViewHierarchyAccessor hier, int itemId)
        {
            if (VSServiceProvider.DteInst != null)
                return IsRoutineSqlLanguage(hier, itemId);
            return false;
        }
        /// <summary>
        /// Trims a generated function script so it starts right after the SPECIFIC clause naming
        /// this function. Five spellings are tried in turn, each on the result of the previous cut:
        /// upper-case unquoted name, upper-case unquoted schema.name, stored schema.name, stored
        /// schema with unquoted name, and unquoted schema with stored name. The first and third
        /// search case-sensitively; the others compare upper-cased text.
        /// </summary>
        private string ReplaceSpecificName(Functions function, string script)
        {
            string fnscript = script;
            int pendaddr = 0;
            string funcName = function.Name.Replace("\"", "");
            funcName = funcName.ToUpper();
            string funcSchema = function.Schema.Replace("\"", "");
            funcSchema = funcSchema.ToUpper();

            pendaddr = fnscript.IndexOf("SPECIFIC " + funcName);
            // Only a positive index cuts the script, so a clause found at index 0 leaves it
            // unchanged.
            if (pendaddr > 0)
            {
                // 9 is the length of "SPECIFIC " including its space; for name "F1" found at index
                // 40, the text from index 51 on is kept, dropping the clause itself.
                pendaddr = pendaddr + 9 + funcName.Length;
                fnscript = fnscript.Substring(pendaddr, fnscript.Length - pendaddr);
            }

            pendaddr = 0;
            string qualifiedName = funcSchema + "." + funcName;
            pendaddr = fnscript.ToUpper().IndexOf("SPECIFIC " + qualifiedName);
            if (pendaddr > 0)
            {
                pendaddr = pendaddr + 9 + qualifiedName.Length;
                fnscript = fnscript.Substring(pendaddr, fnscript.Length - pendaddr);
            }

            pendaddr = 0;
            // Uses schema and name exactly as stored, quotes included, for scripts that keep
            // quoted identifiers.
            qualifiedName = function.Schema + "." + function.Name;
            pendaddr = fnscript.IndexOf("SPECIFIC " + qualifiedName);
            if (pendaddr > 0)
            {
                pendaddr = pendaddr + 9 + qualifiedName.Length;
                fnscript = fnscript.Substring(pendaddr, fnscript.Length - pendaddr);
            }

            pendaddr = 0;
            qualifiedName = function.Schema + "." + function.Name.Replace("\"", "");
            pendaddr = fnscript.ToUpper().IndexOf("SPECIFIC " + qualifiedName.ToUpper());
            if (pendaddr > 0)
            {
                pendaddr = pendaddr + 9 + qualifiedName.Length;
                fnscript = fnscript.Substring(pendaddr, fnscript.Length - pendaddr);
            }

            pendaddr = 0;
            qualifiedName = function.Schema.Replace("\"", "") + "." + function.Name;
            pendaddr = fnscript.ToUpper().IndexOf("SPECIFIC " + qualifiedName.ToUpper());
            if (pendaddr > 0)
            {
                pendaddr = pendaddr + 9 + qualifiedName.Length;
                fnscript = fnscript.Substring(pendaddr, fnscript.Length - pendaddr);
            }
            // When no spelling is found, the script comes back unchanged.
            return fnscript;
        }

        /// <summary>
        /// Clone the functions in the tree nodes as well as the Model root tree nodes
        /// </summary>  
        /// <param name="vsConn">The parent connection instance</param>
        /// <param name="nodeID">The name of the node in the tree</param>
        /// <param name="nodeName">The type of the node in the tree</param>
        /// <param name="uiHier">The IVsUIHierarchy instance in the tree</param>
        /// <param name="schemaName">The name of the schema for this node</param>
        /// <param name="hier">The IDataViewHierarchyAccessor instance in the tree</param>
        /// <param name="itemId">The object ID of the node where the right-click was made</param>
        /// <param name="specificName">The unique name of the node in the tree. Here the specific name</param>
        /// <returns>Void</returns>
        public void Click_FuncClone(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName,
            DataViewHierarchyAccessor hier, int itemId, string specificName)
        {
            // Differs from opening the definition in three ways: the XML is loaded in clone mode
            // on both paths, the designer key and caption use the model name rather than the node
            // name, and the designer generates in CREATE mode instead of ALTER.
            string connName = vsConn.DataConn.ConnectionName;
            if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connName))
                vsConn.DataConn.ConnectionName = connName;

            VSFunc funcFolder = vsConn.FuncFolderProvider;
            object proceduresXmlObj = hier.GetObjectProperty(itemId, "SIGNATURE");
            string signature = (proceduresXmlObj == null) ? "" : (string)proceduresXmlObj;
            bool IsEtdssupported;
            if (vsConn != null && vsConn.DataConn != null)
                IsEtdssupported = vsConn.DataConn.VsConnInst.ListOfFeatures != null && vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(
                                ProviderFeature.UDT);
            else
                IsEtdssupported = false;

            string xml = funcFolder.GetXmlDbObjectDetailsDeep(schemaName, specificName);
            Functions inst = new Functions();
            inst.Parent = vsConn.DataConn;
            if (IsEtdssupported)
            {
                // Clone mode is passed in both branches; in the open action only the signature
                // path names a mode.
                inst.SetSignatureXML(xml, Core.DesignerOpenMode.clone);
            }
            else
            {
                inst.SetXML(xml, Core.DesignerOpenMode.clone);
            }
            if (IsEtdssupported)
            {
                string funcName = "";
                string funcSchema = "";
                string spname = "";
                funcName = inst.Name;
                funcSchema = inst.Schema;
                spname = inst.Specificname;
                string showscript = "";
                showscript = vsConn.FuncFolderProvider.GenerateShowScript(inst, schemaName, signature);
                int index = showscript.IndexOf("-- User Defined Function");
                showscript = showscript.Substring(index, showscript.Length - index);
                showscript = ReplaceSpecificName(inst, showscript);
                showscript = showscript.Replace("END FUNCTION", "");
                showscript = showscript.Replace("@", "");
                inst.ScriptText = showscript;
                inst.Name = funcName;
                inst.Schema = funcSchema;
                inst.Specificname = spname;
            }

            if (vsConn == null || vsConn.DataConn == null || vsConn.DataConn.ConnectionName == null)
            {
                return;
            }
            string dsgnrName = "";
            if (StringUtil.HasValue(schemaName))
                dsgnrName = vsConn.DataConn.ConnectionName + "." + schemaName + ".";
            // The key ends with the name from the model loaded in clone mode, not with the node
            // name.
            if (StringUtil.HasValue(inst.Name))
                dsgnrName += inst.Name;

            counter++;
            object[] userData = new object[] { "OPEN FUNCTION" + counter, vsConn };
            string guid = "";
            guid = vsConn.GetXml();
            IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("B6C55FCB-23E8-4a26-9B7E-C65459C0DE91",
                            dsgnrName, inst, guid, userData, inst.Name, IBMVSCodeGenerator.CodeGeneratorMode.CREATE);
            designer.DataViewHierarchy = hier;
        }

        /// <summary>
        /// Visible whenever the routine language is SQL or unrecorded; unlike the open and clone
        /// rules, no DTE instance is required.
        /// </summary>
        public bool Visible_ShowFuncScript(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
            string schemaName, DataViewHierarchyAccessor hier, int itemId, string uniqueName)
        {
            return IsRoutineSqlLanguage(hier, itemId);
        }
        /// <summary>
        /// Builds the function's DDL text and opens it in a script designer; any failure is
        /// reported in the output window instead of propagating.
        /// </summary>
        public void Click_ShowFuncScript(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, 
            DataViewHierarchyAccessor hier, int itemId, string uniqueName)
        {
            try
            {
                string connName = vsConn.DataConn.ConnectionName;
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connName))
                    vsConn.DataConn.ConnectionName = connName;

                String showscript = "";
                bool IsEtdssupported;
                if (vsConn != null && vsConn.DataConn != null)
                    IsEtdssupported = vsConn.DataConn.VsConnInst.ListOfFeatures != null && vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(
                                ProviderFeature.UDT);
                else
                    IsEtdssupported = false;

                object oSignature = hier.GetObjectProperty(itemId, "SIGNATURE");
                string signature = (oSignature == null) ? "" : (string)oSignature;

                // With UDT support the object XML is requested by signature rather than by unique
                // name, and the show script is generated with the schema and signature.
                if (IsEtdssupported)
                {
                    Functions inst = new Functions();
                    string xml = ((VSFunc)vsConn.FuncFolderProvider).GetXmlDbObjectDetailsDeep(schemaName, signature);
                    inst.Parent = vsConn.DataConn;
                    inst.SetXML(xml);
                    showscript = vsConn.FuncFolderProvider.GenerateShowScript(inst, schemaName, signature);
                }
                else
                {
                    OleDbFunctions oledbInst = new OleDbFunctions();
                    string xml = ((VSFunc)vsConn.FuncFolderProvider).GetXmlDbObjectDetailsDeep(schemaName, uniqueName);
                    // For the AS400 platform name the final script comes from GenerateShowScript
                    // on a Functions model loaded from the XML.
                    if (vsConn.DataConn.DbPlatformName.ToUpper() == "AS400")
                    {
                        showscript = VSProviderUtil.GenerateSeparatorStatement();
                        showscript += VSProviderUtil.GenerateDrop("-- DROP SPECIFIC FUNCTION " + schemaName.Trim() + "." + uniqueName);
                        Functions inst = new Functions();
                        inst.Parent = vsConn.DataConn;
                        inst.SetXML(xml);
                        showscript = vsConn.FuncFolderProvider.GenerateShowScript(inst);
                    }
                    else
                    {
                        // Reads the LANGUAGE element text by position: adding 9 skips "LANGUAGE>",
                        // so for "<LANGUAGE>OLEDB</LANGUAGE>" at the start of the XML, the value
                        // starts at index 9 with length 14 - 9 = 5, giving "OLEDB".
                        int langStart = xml.IndexOf("LANGUAGE");
                        langStart = langStart + 9;
                        int langLength = xml.IndexOf("</LANGUAGE");
                        langLength -= langStart;
                        // OLEDB functions get their script from an OleDbFunctions model; every
                        // other language is shown as a separator, a commented-out drop line and
                        // the routine source.
                        if (xml.Substring(langStart, langLength).Trim().Equals("OLEDB"))
                        {
                            oledbInst.Parent = vsConn.DataConn;
                            oledbInst.SetXML(xml);
                            oledbInst.Parent = vsConn.DataConn;
                            showscript = vsConn.FuncFolderProvider.GenerateShowScript(oledbInst);
                        }
                        else
                        {
                            showscript = VSProviderUtil.GenerateSeparatorStatement();
                            showscript += VSProviderUtil.GenerateDrop("-- DROP SPECIFIC FUNCTION " + schemaName.Trim() + "." + uniqueName);
                            string sourcefilepath = "";
                            // GetRoutineSource returns a path whose file contents are appended;
                            // for the OS390 platform name it is called with an extra true
                            // argument.
                            if (vsConn.DataConn.DbPlatformName.ToUpper() == "OS390")
                                sourcefilepath = vsConn.FuncFolderProvider.GetRoutineSource(schemaName, uniqueName, nodeID, true);
                            else
                                sourcefilepath = vsConn.FuncFolderProvider.GetRoutineSource(schemaName, uniqueName, nodeID);
                            // If the file cannot be read, the script is rebuilt as separator and
                            // drop line followed by the returned string itself; a null return
                            // keeps just the separator and drop line built before.
                            try
                            {
                                showscript += System.IO.File.ReadAllText(sourcefilepath);
                            }
                            catch
                            {
                                if (sourcefilepath != null)
                                {
                                    showscript = VSProviderUtil.GenerateSeparatorStatement();
                                    showscript += VSProviderUtil.GenerateDrop("-- DROP SPECIFIC FUNCTION " + schemaName.Trim() + "." + uniqueName);
                                    showscript += sourcefilepath;
                                }
                            }
                        }
                    }
                }
                ScriptObj script = new ScriptObj();
                script.ScriptText = showscript;
                script.Parent = vsConn.DataConn;
                // The tag ends in a fixed 0, so unlike the open and clone tags it is the same on
                // every call.
                object[] userData = new object[] { "ScriptView Designer " + 0 };
                // A path-like key from connection, node type, schema and node name; the counter
                // suffix added below keeps repeated script views of the same function apart.
                string guid = ("//FunctionScriptView" + vsConn.DataConn.ConnectionName + "/" + nodeName +
                                    "/" + schemaName + "/" + nodeID);
                String sVsConnGuid = vsConn.GetXml();
                // The counter symbol combines the script designer identifier with the connection
                // GUID, so numbering runs separately per connection; the key gets the incremented
                // value and the caption shows the designer counter, a "-" and the connection name.
                string symbol = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70" + vsConn.GetConnGuid();
                MExtensionFactory.AddCounter(symbol);
                IBMVSDesigner scriptdesigner = IBMVSDesignerManager.LaunchDesigner("5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70",
                    (guid + MExtensionFactory.IncrementCounter(symbol).ToString()), script, sVsConnGuid, userData,
                        CNLS.loadString("ScriptDesignerTitle") + MExtensionFactory.GetDesignerCounter(symbol) + "-" + vsConn.DataConn.ConnectionName);
                scriptdesigner.DataViewHierarchy = hier;
            }
            catch (Exception)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorScriptDDL"));
            }
        }
        #region "Signup feature list"
        /// <summary>
        /// Update the feature support list for this node. This is objects specific.
        /// </summary>
        public override void SignUpFeatureList()
        {
            // The base list is set up first, and the settings below are applied after it.
            base.SignUpFeatureList();

            this.ListOfFeatures.SetFeature(ModelFeature.CLONE, SupportEnum.Supported);
            this.ListOfFeatures.SetFeature(ModelFeature.CLONE_AS_WIZARD, SupportEnum.Supported);
            this.ListOfFeatures.SetFeature(ModelFeature.SHOW_DEFN, SupportEnum.Supported);
            this.ListOfFeatures.SetFeature(ModelFeature.OPEN_IN_EDITOR, SupportEnum.Supported);
            this.ListOfFeatures.SetFeature(ModelFeature.BENCHMARK, SupportEnum.Supported);
            this.ListOfFeatures.SetFeature(ModelFeature.GENERATE_MSWS, SupportEnum.Supported);
            this.ListOfFeatures.SetFeature(ModelFeature.EXPORT_FUNCTION, SupportEnum.Supported);
            this.ListOfFeatures.SetFeature(ModelFeature.DROP, SupportEnum.Supported);
            this.ListOfFeatures.SetFeature(ModelFeature.SHOW_SPECIFIC_NAME, SupportEnum.Supported);
            this.ListOfFeatures.SetFeature(ModelFeature.GENERATE_DWS, SupportEnum.Supported);

        }

        #endregion
        /// <summary>
        /// Deploys a web service for the function through the provider, passing the formatted
        /// function name plus the specific name and function type read from the node; failures are
        /// logged to the output window.
        /// </summary>
        public void Click_FuncMSWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName,
            DataViewHierarchyAccessor hier, int itemId, string uniqueName)
        {
            try
            {
                string functionType = (String)hier.GetObjectProperty(itemId, "FunctionType");
                string specname = (string)hier.GetObjectProperty(itemId, "Specificname");
                nodeID = SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
                vsConn.FuncFolderProvider.DeployMSWebService(schemaName, nodeID, specname, functionType);
            }
            catch (Exception)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
            }
        }
        /// <summary>
        /// Unlike the previous deploy action, passes the node name unformatted and no specific
        /// name; failures are logged with the same message resource.
        /// </summary>
        public void Click_FuncIBMWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName,
            DataViewHierarchyAccessor hier, int itemId, string uniqueName)
        {
            try
            {
                string functionType = (string)hier.GetObjectProperty(itemId, "FunctionType");
                vsConn.FuncFolderProvider.DeployIBMWebService(schemaName, nodeID, functionType);
            }
            catch (Exception)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
            }
        }
        /// <summary>
        /// Returns true when the node has no LANGUAGE value or only a blank one; otherwise true
        /// only when the trimmed value equals "SQL" ignoring case, so "sql " counts while "C" does
        /// not.
        /// </summary>
        private bool IsRoutineSqlLanguage(DataViewHierarchyAccessor hier, int itemId)
        {
            bool result = true;
            object oLanguage = hier.GetObjectProperty(itemId, "LANGUAGE");
            if (oLanguage == null || oLanguage.ToString().Trim().Length == 0)
                return result;
            string language = oLanguage.ToString().Trim();
            if (string.Compare(language.Trim(), "SQL", true) != 0)
                result = false;
            return result;

        }
        /// <summary>
        /// Turns the node's SIGNATURE into a types-only signature. The text through "(" is kept,
        /// the rest is split at commas, and each part loses everything up to its first space; a
        /// part containing "references" loses it only when that space comes before "references".
        /// For "F(A INTEGER,B CHAR(5))" the parts become "INTEGER" and "CHAR(5))", giving
        /// "F(INTEGER,CHAR(5))". Without "(" the signature is returned as is; a missing SIGNATURE
        /// yields null.
        /// </summary>
        public string getSignature(DataViewHierarchyAccessor hier, int itemId)
        {
            object oSignature = hier.GetObjectProperty(itemId, "SIGNATURE");

            if (oSignature != null)
            {
                string signature = (string)oSignature;
                
                string paramSign = "";
                int index = 0;
                index = signature.IndexOf("(");
                if (index == -1)
                    return signature;
                else
                {
                    string temp = signature.Substring(0, index + 1);
                    paramSign += temp;
                    signature = signature.Substring(temp.Length);
                    string[] paramList = signature.Split(',');
                    for (int i = 0; i < paramList.Length; i++)
                    {
                        int tmpIndex = 0;
                        paramList[i] = paramList[i].TrimStart();
                        tmpIndex = paramList[i].IndexOf("references");
                        int paramTypeIndex = paramList[i].IndexOf(" ");
                        if (paramTypeIndex > -1)
                        {
                            if (tmpIndex == -1)
                                paramList[i] = paramList[i].Substring(paramTypeIndex + 1);
                            else if (paramTypeIndex < tmpIndex)
                                paramList[i] = paramList[i].Substring(paramTypeIndex + 1);
                        }
                        paramSign = paramSign + paramList[i] + ",";
                    }

                    // Removes the comma appended after the last part.
                    paramSign = paramSign.Remove(paramSign.Length - 1);
                    return paramSign;
                }
            }
            return null;
        }
        /// <summary>
        /// Opens the data web service designer for the function with a new WebServices model bound
        /// to the connection. Its userData carries two null parameter-list entries, the default
        /// service name, node type, schema, node name, specific name and function type. Errors
        /// raised while launching are shown in a message box.
        /// </summary>
        public void Click_FuncDWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier,
                                        string schemaName, DataViewHierarchyAccessor hier, int itemID, string specificName)
        {
            try
            {
                String type = (String)hier.GetObjectProperty(itemID, "FunctionType");
                string connName = vsConn.DataConn.ConnectionName;
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out connName))
                    vsConn.DataConn.ConnectionName = connName;
                WebServices webService = new WebServices((IBM.Data.Tools.BravoZa.Core)vsConn.DataConn);

                webService.Parent = vsConn.DataConn;
                counter++;
                string paramListName = null;
                string paramListType = null;
                string str = "";
                str = vsConn.GetXml();
                // The default name is a resource string followed by the shared counter, e.g.
                // suffix 4 after three earlier increments, and the same value ends the designer
                // key.
                string webServiceName = CNLS.loadString("DEFAULT_WEBSVCE_NAME") + counter.ToString();
                object[] userData = new object[] { paramListName, paramListType, webServiceName, nodeName, schemaName, nodeID, specificName, type };
                IBMVSDesigner designer = IBMVSDesignerManager.LaunchDesigner("18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC",
                                            "Data Web Service Designer" + nodeName + counter, webService, str, userData,
                                            webServiceName, IBMVSCodeGenerator.CodeGeneratorMode.CREATE);
                designer.DataViewHierarchy = hier;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Click_CreateDeployDWS : Error launching data web services designer. - " + e.Message);
            }
            if (vsConn == null || nodeID == null || nodeID.Length == 0)
            {
                throw new ArgumentException("Click_Table_Add_As_Web_Service");
            }
        }
    }
}
