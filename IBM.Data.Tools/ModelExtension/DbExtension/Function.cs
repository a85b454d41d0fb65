using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class Function : MExtensionBase
    {
        #region private members
        /// <summary>
        /// counter for keeping track of designer with the same runSQL type
        /// </summary>
        private static int m_int = 0;
        #endregion

        #region constructors

        /// <summary>
        /// default constructor 
        /// </summary>
        public Function()
            : base()
        {
        }
        #endregion

        #region command prototypes
        public void Click_FuncDelete(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string uniqueName)
        {
            // When the node belongs to a module, the module is appended as "schema.module". Later
            // checks and the drop call use this combined name.
            schemaName = processSchemaModuleName(schemaName.Trim(),hier,itemId);
            // Validation runs after processSchemaModuleName, so a null schemaName throws
            // NullReferenceException at Trim instead of ArgumentException.
            if (vsConn == null || schemaName == null || schemaName.Length == 0 || nodeID == null || nodeID.Length == 0)
            {
                throw new System.ArgumentException("Click_FunctionDelete");
            }

            string[] strArray = { schemaName.Trim() + "." + nodeID.Trim() };

            DialogResult ans = MessageBox.Show(IBM.Data.Tools.Utilities.Common.CNLS.loadString("DeleteWindowMessage", strArray), IBM.Data.Tools.Utilities.Common.CNLS.loadString("Warning"), MessageBoxButtons.YesNo);

            if (ans == DialogResult.Yes)
            {
                VSFunc provider = vsConn.FuncFolderProvider;

                // call the caller's method directly if not support specific name
                if (!provider.SupportsSpecificName())
                {
                    bool IsAS400 = false;
                    if (vsConn.DataConn != null && vsConn != null && vsConn.DataConn.VsConnInst.ListOfFeatures != null)
                    {
                        IsAS400 = vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix);
                    }
                    if (IsAS400)
                    {
                        // getSignature returns null when the node has no SIGNATURE property.
                        provider.ExecuteDropObject(schemaName, getSignature(hier, itemId));
                    }
                    else
                    {
                        provider.ExecuteDropObject(schemaName, nodeID);
                    }
                }
                else
                {
                    DataConn dataConn = vsConn.DataConn.VsConnInst.DataConn;



                    /* RTC RTC106195 - VSExpress/VS2008: RDBMS: DB2: PACKAGED MODULES: When 2K+ objects are added in modules, UI hangs and the modules are not displayed.
                       So check if connection supports packages and get property MODULE as required. Don't get it for connections not supporting the feature */
                    if(dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
                    {
                        string module = null;
                        try
                        {
                            // A failed read of the Module property is treated the same as no
                            // module.
                            module = (string)hier.GetObjectProperty(itemId, "Module");
                        }
                        catch
                        {
                        }
                        // A function inside a module is dropped by its node name. A function
                        // outside a module is dropped by its specific name.
                        if (module != null && module.Trim().Length > 0)
                        {
                            provider.ExecuteDropObject(schemaName, nodeID);
                        }
                        else
                        {
                            provider.ExecuteDropObject(schemaName, uniqueName);
                        }
                    }
                    else
                    {
                        provider.ExecuteDropObject(schemaName, uniqueName);
                    }
                }
                // The tree node is removed only after the drop call returns. An exception from the
                // drop leaves the node in place.
                hier.DropObjectNode(itemId);
            }
        }
        public void Click_ShowFuncData(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string uniqueName)
        {
            try
            {
                schemaName = schemaName.Trim();
                nodeID = nodeID.Trim();
                // The first Trim is repeated here on purpose: processSchemaModuleName already
                // trims, and the module suffix must be added before any identifier formatting.
                schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
                string module = null;
                try
                {
                    module = (string)hier.GetObjectProperty(itemId, "Module");
                }
                catch
                {
                }
                // Identifiers are formatted only outside modules, because a "schema.module" value
                // would be formatted as one identifier.
                if (module == null || module.Trim().Length <= 0)
                {
                    nodeID = SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
                    schemaName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
                }

                string nodeType = (string)hier.GetObjectProperty(itemId, "FunctionType");
                ProcedureRunOptionsDlg proc = null;

                bool IsAS400 = false;
                if (vsConn.DataConn != null && vsConn != null && vsConn.DataConn.VsConnInst.ListOfFeatures != null)
                {
                    IsAS400 = vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix);
                }
                // On signature-column connections the designer identifies the function by its
                // signature, not by the specific name that was passed in.
                if (IsAS400)
                {
                    // for zos for specificname
                    object obj = hier.GetObjectProperty(itemId, "SIGNATURE");
                    uniqueName = (string)obj;
                }
                    
                // This is the designer title. It shows "specific(name)" only when the specific
                // name differs from the node name.
                string t1 = uniqueName;
                if (!uniqueName.Equals(nodeID))
                    t1 = t1 + "(" + nodeID + ")";

                // The type "T" marks a table function. Any other value, including null, opens the
                // dialog in scalar mode.
                if (string.Compare(nodeType,"T") == 0) // function returns table
                {
                    proc = new ProcedureRunOptionsDlg(ProcParamDataView.MODE.Execute, vsConn, schemaName, uniqueName, false, true, nodeID);
                }
                else             // function returns scalar
                {
                    proc = new ProcedureRunOptionsDlg(ProcParamDataView.MODE.Execute, vsConn, schemaName, uniqueName, true, false, nodeID);
                }

                ProcParamDataView provider = proc.ProcedureRuntOptionWidget;

                proc.ShowDialog();
                if (proc.DialogResult == DialogResult.Cancel)
                {
                    proc.Dispose();
                    return;
                }
                object result = provider.Result;
                VSCommand cmd = provider.vsCmd;
                proc.Dispose();

                // A run that returns no result still opens the designer, using an empty table.
                if (result == null)
                {
                    result = new DataTable();
                }

                object[] Params = null;

                Params = new object[] { result, "PROC", schemaName, t1, cmd, vsConn.DataConn.Name, vsConn, uniqueName, nodeID };
                
                IBMVSDesigner myDesigner = null;
                // There is one results designer per schema.specificName. A second run reuses the
                // open designer and refreshes it with the new parameters instead of opening
                // another one.
                myDesigner = IBMVSDesignerManager.FindDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D",
                                                              schemaName + "." + uniqueName);
                if (myDesigner != null)
                {
                    //designer is open
                    myDesigner.UserData = Params;
                    myDesigner.DataViewHierarchy = hier;
                    IBMVSDesignerView designView = null;

                    //find view
                    designView = myDesigner.ListOfDesignerViews[0] as IBMVSDesignerView;
                    designView.RefreshViewData();
                    designView.Activate();
                    myDesigner.Activate();

                    try
                    {
                        designView.Focus();


                    }
                    catch (Exception)
                    {
                        //background treads
                    }
                    return;
                }

                myDesigner = IBMVSDesignerManager.LaunchDesigner("68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D",
                    schemaName + "." + uniqueName,
                    null,
                    "",
                    Params,
                    "");


                //for context switching when quick opening the canvas and for show data results
                myDesigner.DataViewHierarchy = hier;
            }
            catch (Exception e)
            {
                // Errors whose message begins with "Proc" are reported as execution not supported.
                // All other errors are reported as a generic execution error. Neither case is
                // rethrown.
                if (e.Message.StartsWith("Proc"))
                {
                    MessageBox.Show(IBM.Data.Tools.Utilities.Common.CNLS.loadString("RoutineExecNotSupp"));
                    return;
                }
                else
                {
                    MessageBox.Show(IBM.Data.Tools.Utilities.Common.CNLS.loadString("RoutineExecError"));
                    return;
                }
            }
        }
        public bool Visible_FuncOpenDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            // Open Definition is offered only inside the IDE automation host and only for
            // SQL-language functions.
            if (VSServiceProvider.DteInst == null || ! isLanguageSQL(hier, itemId))
                return false;
            return true;
        }
        public void Click_FuncOpenDefn(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
        {
            string orgConnName = vsConn.DataConn.ConnectionName;
            // When the cache knows this connection under another name, the connection takes that
            // name before its name is used in designer keys.
            if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out orgConnName))
            {
                vsConn.DataConn.ConnectionName = orgConnName;
            }
            string xmlstring = String.Empty;
            VSFunc provider = vsConn.FuncFolderProvider;

            object obj = hier.GetObjectProperty(itemId, "SIGNATURE");
            string t1 = "";
            string currentNodeName = null;
            if (obj != null)
            {
                string objString = (string)obj;
                if ((objString != null) && (objString.Length != 0))
                {
                    t1 = objString.ToString();
                }
            }

            bool IsAS400 = false;
            if (vsConn.DataConn != null && vsConn != null && vsConn.DataConn.VsConnInst.ListOfFeatures != null)
            {
                IsAS400 = vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix);
            } 

            schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);

            BravoZa.Function func = new BravoZa.Function();
            func.Parent = vsConn.DataConn;
            // 1. get xml definition for the function
            String serverString;

            // Signature-column connections load the definition by signature and rebuild the SQL
            // body from the generated show script. The original name, schema and specific name are
            // saved first and written back afterwards.
            if (IsAS400)
            {
                string funName = "";
                string swSchema = "";

                string swID = "";
                currentNodeName = "";
                xmlstring  = provider.GetXmlDbObjectDetailsDeep(schemaName, t1);
                func.SetIDSFunctionXML(xmlstring, BravoZa.Core.DesignerOpenMode.DESIGN_OPEN);
                funName = func.Name;
                swSchema = func.SchemaName;

                swID = func.SpecificName;
                //   OPEN FUNCTION  return type is null in CustomFunction Class 
                 currentNodeName = func.GetFunctionHeader();

                string sqlBody = "";
                sqlBody = vsConn.FuncFolderProvider.GenerateShowScript(func, SQLIdentifierFormatter.FormatModelIdentifier(schemaName), SQLIdentifierFormatter.FormatModelIdentifier(t1));
                // The text before the first CREATE is cut off, so the body search starts at the
                // CREATE statement. If the generated script has no CREATE, IndexOf returns -1 and
                // Substring throws.
                sqlBody = sqlBody.Substring(sqlBody.IndexOf("CREATE", StringComparison.CurrentCultureIgnoreCase));
                // getIfxFnBody returns the index where the routine body starts, or -1. On -1 the
                // body stays empty, so the designer opens with no SQL text instead of failing.
                int bodyStart = getIfxFnBody(sqlBody);
                if (bodyStart > -1)
                {
                    sqlBody = sqlBody.Substring(bodyStart, sqlBody.Length - bodyStart);
                    sqlBody = cleanupIfxSrc(func, sqlBody);
                    // Only the exact upper-case and lower-case forms of the END markers are
                    // removed. Mixed case such as "End Function" stays in the body.
                    sqlBody = sqlBody.Replace("END FUNCTION", "");
                    sqlBody = sqlBody.Replace("END PROCEDURE", "");
                    sqlBody = sqlBody.Replace("end function", "");
                    sqlBody = sqlBody.Replace("end procedure", "");
                    // Every '@' in the body is removed, including any inside string literals or
                    // comments.
                    sqlBody = sqlBody.Replace("@", "");
                }
                else
                {
                    sqlBody = "";
                }
                func.SQLBody = sqlBody;

                func.Name = funName;
                func.SchemaName = swSchema;
             
                func.SpecificName = swID;
                // The returns clause is rebuilt from the parsed column types with a RETURNING
                // prefix. Example: "A INTEGER, B CHAR(10)" becomes "RETURNING INTEGER, CHAR(10)".
                func.m_returnsClause = "RETURNING " + getParsedRtnClause(func.GetReturnType(vsConn, out serverString)).Trim();
                object sigObject = hier.GetObjectProperty(itemId, "SIGNATURE");
                if (sigObject != null)
                {
                    func.SignatureForIDS = (string)sigObject;
                }

            }
            else
            {
                xmlstring = provider.GetXmlDbObjectDetailsDeep(schemaName, specificName);
                func.SetXML(xmlstring);
            }


            // This null check runs after vsConn.DataConn has already been used above, so it only
            // guards a ConnectionName that became null.
            if (vsConn == null || vsConn.DataConn == null || vsConn.DataConn.ConnectionName == null)
                return;

            string schValues = "";
            if (StringUtil.bIsStringValid(schemaName))
                schValues = vsConn.DataConn.ConnectionName + "." + schemaName + ".";
            if (StringUtil.bIsStringValid(nodeID))
                schValues += nodeID;
            // 2. launch designer
            m_int++;

            object[] Params = null;
            Params = new object[] { "OPEN FUNCTION" + m_int.ToString(), vsConn };
            string cmdString = "";

            cmdString = vsConn.GetXml();
            //fix defect 82575
            IBMVSDesigner myDesigner = IBMVSDesignerManager.LaunchDesigner(
                "B6C55FCB-23E8-4a26-9B7E-C65459C0DE91",
                schValues, func, cmdString, Params, func.Name, IBMVSCodeGenerator.CodeGeneratorMode.ALTER);

                myDesigner.DataViewHierarchy = hier;

        }
        private int getIfxFnBody(string source)
        {
            int retVal = -1;
            int tempInd = source.IndexOf("(");
            int bInd = source.IndexOf(")");
            int blInd = tempInd;
            int eInd = bInd;
            bool fnStFound = false;

            // This walks the bracket pairs after CREATE. A pair is skipped while its ')' lies
            // before one of the body keywords, so bInd ends on the last ')' of the header. When
            // the source has no '(' at all, or its first '(' is at index 0, the loop never runs
            // and bInd stays at the first ')'.
            while ((tempInd> 0) && (! fnStFound))
            {
                // body contains (
                if (blInd > -1 && eInd > tempInd && eInd > blInd)
                {
                    // IndexOf returns -1 when a keyword is missing, and eInd is never below -1. So
                    // an absent keyword never causes a skip, and only keywords that are present
                    // count.
                    if ((eInd < source.IndexOf("DEFINE ", StringComparison.CurrentCultureIgnoreCase)) ||
                         (eInd < source.IndexOf("ON EXCEPTION", StringComparison.CurrentCultureIgnoreCase)) ||
                        (eInd < source.IndexOf("EXECUTE ", StringComparison.CurrentCultureIgnoreCase)) || 
                        (eInd < source.IndexOf("BEGIN ", StringComparison.CurrentCultureIgnoreCase)))
                    {
                        // next ( found
                        bInd = eInd;
                        // This moves to the next bracket pair. When no more '(' exists, blInd
                        // becomes -1, which fails the guard above and ends the loop.
                        blInd = source.IndexOf("(", blInd + 1);
                        eInd = source.IndexOf(")", blInd + 1);
                        continue;
                    }
                 
                }
                fnStFound = true;
            }

            // The body starts at whichever comes first: a "--" comment after the header's closing
            // bracket, DEFINE, ON EXCEPTION, EXECUTE or BEGIN. If none of these is found the
            // result is -1.
            int nextDash = source.IndexOf("--",bInd);
            retVal = source.IndexOf("DEFINE ", StringComparison.CurrentCultureIgnoreCase);
            if (retVal > -1)
            {
                if(nextDash == -1 || nextDash > retVal)
                    nextDash = retVal;
            }
            retVal = source.IndexOf("ON EXCEPTION", StringComparison.CurrentCultureIgnoreCase);
            if (retVal > -1)
            {
                if (nextDash == -1 || nextDash > retVal)
                    nextDash = retVal;
            }
            retVal = source.IndexOf("EXECUTE ", StringComparison.CurrentCultureIgnoreCase);
            if (retVal > -1)
            {
                if (nextDash == -1 || nextDash > retVal)
                    nextDash = retVal;
            }
            retVal = source.IndexOf ("BEGIN", StringComparison.CurrentCultureIgnoreCase);
            if (retVal > -1)
            {
                if (nextDash == -1 || nextDash > retVal)
                    nextDash = retVal;
            }
            return nextDash;
        }
        /// <summary>
        /// Drops the first word (the column name) from each comma-separated entry and keeps the
        /// rest. Example: "A INTEGER, B CHAR(10)" gives " INTEGER, CHAR(10)". The result starts
        /// with a space, and each entry except the last keeps its trailing comma. A null input
        /// gives "".
        /// </summary>
        public string getParsedRtnClause(string retCl)
        {
            string rtnStr = "";

            if (retCl != null)
            {
                int start = 0;
                string strDefn = "";
                int end = 0;
                // The loop ends after it processes the text following the last comma. An empty
                // input still yields one empty entry.
                while (end != -1)
                {
                    end = retCl.IndexOf(",", start);
                    if (end == -1)
                    {
                        strDefn = retCl.Substring(start).Trim();
                    }
                    else
                    {
                        // The slice includes the comma, so the comma stays attached to each entry
                        // except the last.
                        strDefn = retCl.Substring(start, end + 1 - start).Trim();
                    }
                    // If an entry has no space, IndexOf returns -1 and Remove(0, 0) keeps the
                    // whole entry.
                    strDefn = strDefn.Remove(0, strDefn.IndexOf(" ") + 1);
                    rtnStr = rtnStr + " " + strDefn;
                    start = end + 1;
                }
            }
            return rtnStr;
        }



        public bool Visible_FuncClone(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            if (VSServiceProvider.DteInst == null || ! isLanguageSQL(hier, itemId))
                return false;
            return true;
        }

        /// <summary>
        /// Strips everything up to and including a "SPECIFIC &lt;name&gt;" clause, so that the body
        /// no longer carries the specific-name declaration. The checks run one after another, each
        /// on the text left by the one before. They cover the name bare, with the schema, quoted
        /// and unquoted, and in upper case.
        /// </summary>
        private string cleanupIfxSrc(BravoZa.Function fn, string source)
        {
            string returnString= source;
            int tempInd = 0;
           

            // cleanup function name space name and "speacific"
            string tempName = fn.Name.Replace("\"", "");
            tempName = tempName.ToUpperInvariant();
            string tempSchema = fn.SchemaName.Replace("\"", "");
            tempSchema = tempSchema.ToUpperInvariant();


            // This first check is case-sensitive against the upper-cased, unquoted name. A match
            // at index 0 is ignored because the test is tempInd > 0.
            tempInd = returnString.IndexOf("SPECIFIC " + tempName);
            if (tempInd > 0)
            {
                tempInd = tempInd + ("SPECIFIC ").Length + tempName.Length;
                returnString = returnString.Substring(tempInd, returnString.Length- tempInd);
            }
            
            //schema name ?
            tempInd = 0;
            string spName = tempSchema + "." + tempName;
            tempInd = returnString.ToUpperInvariant().IndexOf("SPECIFIC " + spName);
            if (tempInd > 0)
            {
                tempInd = tempInd + ("SPECIFIC ").Length + spName.Length;
                returnString = returnString.Substring(tempInd, returnString.Length- tempInd);
            }
            
            //schema name ?
            tempInd = 0;
            spName = fn.SchemaName + "." + fn.Name;
            tempInd = returnString.IndexOf("SPECIFIC " + spName);
            if (tempInd > 0)
            {
                tempInd = tempInd + ("SPECIFIC ").Length + spName.Length;
                returnString = returnString.Substring(tempInd, returnString.Length - tempInd);
            }

            //schema name ?
            tempInd = 0;
            spName = fn.SchemaName + "." + fn.Name.Replace("\"", "");
            tempInd = returnString.ToUpperInvariant().IndexOf("SPECIFIC " + spName.ToUpperInvariant());
            if (tempInd > 0)
            {
                // The offset uses spName.Length before the name was upper-cased, so the cut lands
                // right after the matched text only while upper-casing keeps the length.
                tempInd = tempInd + ("SPECIFIC ").Length + spName.Length;
                returnString = returnString.Substring(tempInd, returnString.Length - tempInd);
            }
            
            tempInd = 0;
            spName = fn.SchemaName.Replace("\"", "") + "." + fn.Name;
            tempInd = returnString.ToUpperInvariant().IndexOf("SPECIFIC " + spName.ToUpperInvariant());
            if (tempInd > 0)
            {
                tempInd = tempInd + ("SPECIFIC ").Length + spName.Length;
                returnString = returnString.Substring(tempInd, returnString.Length - tempInd);
            }

                 
            return returnString;
        }
        /// <summary>
        /// The same flow as Click_FuncOpenDefn, but loaded in DUPLICATE mode and launched in CREATE
        /// mode.
        /// </summary>
        public void Click_FuncClone(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string specificName)
        {
            string orgConnName = vsConn.DataConn.ConnectionName;
            if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out orgConnName))
            {
                vsConn.DataConn.ConnectionName = orgConnName;
            }
            string xmlstring = String.Empty;
            VSFunc provider = vsConn.FuncFolderProvider;

            object obj = hier.GetObjectProperty(itemId, "SIGNATURE");
            string t1 = "";
            string currentNodeName = null;
            if (obj != null)
            {
                string objString = (string)obj;
                if ((objString != null) && (objString.Length != 0))
                {
                    t1 = objString.ToString();
                }
            }

            bool IsAS400 = false;
            if (vsConn.DataConn != null && vsConn != null && vsConn.DataConn.VsConnInst.ListOfFeatures != null)
            {
                IsAS400 = vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix);
            } 


            BravoZa.Function func = new BravoZa.Function();
            func.Parent = vsConn.DataConn;
            // 1. get xml definition for the function
            if (IsAS400)
            {

                string funName = "";
                string swSchema = "";
                string swID = "";

                currentNodeName = "";
                xmlstring = provider.GetXmlDbObjectDetailsDeep(schemaName, t1);

                func.SetIDSFunctionXML(xmlstring, BravoZa.Core.DesignerOpenMode.DUPLICATE);
                funName = func.Name;
                swSchema = func.SchemaName;

                swID = func.SpecificName;

                string sqlBody = "";
                sqlBody = vsConn.FuncFolderProvider.GenerateShowScript(func, SQLIdentifierFormatter.FormatModelIdentifier(schemaName), SQLIdentifierFormatter.FormatModelIdentifier(t1));
                sqlBody = sqlBody.Substring(sqlBody.IndexOf("CREATE", StringComparison.CurrentCultureIgnoreCase));
                int bodyStart = getIfxFnBody(sqlBody);
                if (bodyStart > -1)
                {
                    sqlBody = sqlBody.Substring(bodyStart, sqlBody.Length - bodyStart);
                    sqlBody = cleanupIfxSrc(func, sqlBody);
                    sqlBody = sqlBody.Replace("END FUNCTION", "");
                    sqlBody = sqlBody.Replace("END PROCEDURE", "");
                    sqlBody = sqlBody.Replace("end function", "");
                    sqlBody = sqlBody.Replace("end procedure", "");
                    sqlBody = sqlBody.Replace("@", "");
                }
                else
                {
                    sqlBody = "";
                }
                func.SQLBody = sqlBody;

                func.Name = funName;
                func.SchemaName = swSchema;

                func.SpecificName = swID;

            }
            else
            {

                xmlstring = provider.GetXmlDbObjectDetailsDeep(schemaName, specificName);
                func.SetFunctionXML(xmlstring, BravoZa.Core.DesignerOpenMode.DUPLICATE);
            }


            if (vsConn == null || vsConn.DataConn == null || vsConn.DataConn.ConnectionName == null)
                return;
            string name = "";

            // create cache key based on <connection>.<schema> component
            if (StringUtil.bIsStringValid(schemaName))
                name = vsConn.DataConn.ConnectionName + "." + schemaName.Trim() + ".";
            if (StringUtil.bIsStringValid(func.Name))
                name += func.Name.Replace("\"", "").Trim();
            // 2. launch designer
            m_int++;

            object[] Params = null;
            Params = new object[] { "OPEN FUNCTION" + m_int.ToString(), vsConn };
            string cmdString = "";

            cmdString = vsConn.GetXml();
            //fix defect 82618
            IBMVSDesigner myDesigner = IBMVSDesignerManager.LaunchDesigner(
                "B6C55FCB-23E8-4a26-9B7E-C65459C0DE91",name, func, cmdString,Params, func.Name, IBMVSCodeGenerator.CodeGeneratorMode.CREATE);

                myDesigner.DataViewHierarchy = hier;
        }

        public bool Visible_ShowFuncScript(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string uniqueName)
        {
            return isLanguageSQL(hier, itemId);
        }
        public void Click_ShowFuncScript(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemId, string uniqueName)
        {
            try
            {
                string orgConnName = vsConn.DataConn.ConnectionName;
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out orgConnName))
                {
                    vsConn.DataConn.ConnectionName = orgConnName;
                }
                string script = "";
                bool IsAS400 = false;
                if (vsConn.DataConn != null && vsConn != null && vsConn.DataConn.VsConnInst.ListOfFeatures != null)
                {
                    IsAS400 = vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.Informix);
                }
                // SIGNATURE is read for every path but is used only on signature-column
                // connections.
                object obj = hier.GetObjectProperty(itemId, "SIGNATURE");
                string t1 ="";
                if (obj != null)
                {
                    string objString = (string)obj;
                    if((objString != null) && (objString.Length != 0))
                    {
                        t1 = objString.ToString();
                    }
                }

                schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
                if (IsAS400)
                {
                    BravoZa.Function func = new BravoZa.Function();
                    string xmlstring = vsConn.FuncFolderProvider.GetXmlDbObjectDetailsDeep(schemaName, t1);
                    func.Parent = vsConn.DataConn;
                    func.SetXML(xmlstring);

                    script = vsConn.FuncFolderProvider.GenerateShowScript(func, SQLIdentifierFormatter.FormatModelIdentifier(schemaName), SQLIdentifierFormatter.FormatModelIdentifier(t1));

                }
                else
                {
                    BravoZa.OleDbFunction oleFun = new BravoZa.OleDbFunction();
                    string xmlstring = vsConn.FuncFolderProvider.GetXmlDbObjectDetailsDeep(schemaName, uniqueName);

                    // On AS400 the drop preamble built here is overwritten by the show script on
                    // the next lines, so only the generated script is kept.
                    if (vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "AS400")
                    {
                        script = VSProviderUtil.GenerateSeparatorStatement();
                        script = script + VSProviderUtil.GenerateDrop("-- DROP SPECIFIC FUNCTION " + schemaName.Trim() + "." + uniqueName);
                        BravoZa.Function func = new BravoZa.Function();
                        func.Parent = vsConn.DataConn;
                        func.SetXML(xmlstring);
                        script = vsConn.FuncFolderProvider.GenerateShowScript(func);
                    }
                    else
                    {

                        // LANGUAGE is read by raw index into the XML text. The +9 skips
                        // "LANGUAGE>". If the tag is absent, IndexOf gives -1 and Substring
                        // throws, which the outer catch reports as a script error.
                        int endIndex = xmlstring.IndexOf("LANGUAGE");
                        endIndex = endIndex = endIndex + 9;
                        int strLen = xmlstring.IndexOf("</LANGUAGE");
                        strLen = strLen - endIndex;
                        if (xmlstring.Substring(endIndex, strLen).Trim().Equals("OLEDB"))
                        {
                            oleFun.Parent = vsConn.DataConn;
                            oleFun.SetXML(xmlstring);
                            oleFun.Parent = vsConn.DataConn;
                            script = vsConn.FuncFolderProvider.GenerateShowScript(oleFun);
                        }
                        else
                        {
                            string module = null;
                            try
                            {
                                module = (string)hier.GetObjectProperty(itemId, "Module");
                            }
                            catch
                            {
                            }
                            if (module == null || module.Trim().Length <= 0)
                            {
                                schemaName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
                                uniqueName = SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);
                            }
                            script = VSProviderUtil.GenerateSeparatorStatement();
                            script = script + VSProviderUtil.GenerateDrop("-- DROP SPECIFIC FUNCTION " + schemaName.Trim() + "." + uniqueName);
                            // A module routine (schema contains '.') replaces the DROP SPECIFIC
                            // preamble with an ALTER MODULE … DROP FUNCTION preamble.
                            if (vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
                            {
                                string [] tokens = schemaName.Split('.');
                                if (tokens.Length > 1)
                                {
                                    script = VSProviderUtil.GenerateSeparatorStatement();
                                    string strdroppackage = "-- ALTER MODULE " + schemaName + "\r\n";
                                    strdroppackage = strdroppackage + "--   DROP FUNCTION " + nodeID +  "\r\n";
                                    script = script + VSProviderUtil.GenerateDrop(strdroppackage);
                                }
                            }
                            string routineSource = "";
                            // OS390 passes an extra flag to GetRoutineSource. Other platforms use
                            // the overload with three arguments.
                            if (vsConn.DataConn.DbPlatformName.ToUpperInvariant() == "OS390")
                            {
                                routineSource = vsConn.FuncFolderProvider.GetRoutineSource(schemaName, uniqueName, nodeID, true);
                            }
                            else
                            {
                                routineSource = vsConn.FuncFolderProvider.GetRoutineSource(schemaName, uniqueName, nodeID);
                            }

                            try
                            {
                                // routineSource is first treated as a file path. If reading it
                                // fails, the catch rebuilds the preamble and appends routineSource
                                // itself as the script text.
                                script = script + System.IO.File.ReadAllText(routineSource);

                              
                            }
                            catch
                            {
                                if (routineSource != null)
                                {
                                    script = VSProviderUtil.GenerateSeparatorStatement();
                                    script = script + VSProviderUtil.GenerateDrop("-- DROP SPECIFIC FUNCTION " + schemaName.Trim() + "." + uniqueName);
                                    if (vsConn.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
                                    {
                                        string[] tokens = schemaName.Split('.');
                                        if (tokens.Length > 1)
                                        {
                                            script = VSProviderUtil.GenerateSeparatorStatement();
                                            string strdroppackage = "-- ALTER MODULE " + schemaName + "\r\n";
                                            strdroppackage = strdroppackage + "--   DROP FUNCTION " + nodeID + "\r\n";
                                            script = script + VSProviderUtil.GenerateDrop(strdroppackage);
                                        }
                                    }
                                    script = script + routineSource;
                                }
                            }
                        }
                    }

                    // Grant statements come from a separately parsed Function, whatever script
                    // path was taken above. They are appended on every non-signature path.
                    BravoZa.Function func1 = new BravoZa.Function();
                    
                    func1.Parent = vsConn.DataConn;

                    func1.SetXML(xmlstring);



                    //RTC14016 fix . Issue : Auth IDs are not placed in the GRANT statement for routines.
                    //Fix consists in addidng Priv Scrlibary to AuthIDs.
                    DataConn Conn1 = func1.Parent as DataConn;
                    if (Conn1 != null && Conn1.VsConnInst != null)
                    {
                        VSPrivilege privilegelibrary = Conn1.VsConnInst.PrivilegeRoutineObjectProvider;
                        if (privilegelibrary != null)
                        {
                            script = script + privilegelibrary.GetGrantRevokeStatement(func1.ListOfPrivileges, func1);
                        }
                    }            }
                ScriptObj proc = new ScriptObj();
                proc.ScriptText = script;
                proc.Parent = vsConn.DataConn;
                object[] Params = { "ScriptView Designer " + 0 };
                string t1_1 = "//FunctionScriptView" + vsConn.DataConn.ConnectionName + "/" + nodeName + "/" + schemaName + "/" + nodeID;
                string cmdString = vsConn.GetXml();

                // Script designers are counted per connection. The counter gives each script view
                // a unique key and title, so repeated requests open new windows.
                string hashKey = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70" + vsConn.GetConnGuid();
                MExtensionFactory.AddCounter(hashKey);
                IBMVSDesigner myDesigner = IBMVSDesignerManager.LaunchDesigner(
                    "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70",
                    t1_1 + MExtensionFactory.IncrementCounter(hashKey),proc,
                    cmdString, Params,CNLS.loadString("ScriptDesignerTitle") + MExtensionFactory.GetDesignerCounter(hashKey) + "-" + vsConn.DataConn.ConnectionName);

                myDesigner.DataViewHierarchy = hier;            }
            catch
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorScriptDDL"));
            }
        }
        #endregion
        #region configuration overrides
        /// <summary>
        /// for subclasses to insert code for defining their menu commands 
        /// </summary>
        public override void SignUpFeatureList()
        {
            // The base features are registered first, and this class's function commands are added
            // on top.
            base.SignUpFeatureList();

            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMFuncDelete,
                                           Extension.Common.SupportEnum.Supported);

            // Open SQL Body in Sql Editor
            base.ListOfFeatures.SetFeature(ModelFeature.Function_Open_SQLBody_In_Editor,
                                            Extension.Common.SupportEnum.Supported);

            //Sql Script
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMShowFuncScript,
                                           Extension.Common.SupportEnum.Supported);

            //data
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMShowFuncData,
                                           Extension.Common.SupportEnum.Supported);

            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMFuncOpenDefn,
                                           Extension.Common.SupportEnum.Supported);

            base.ListOfFeatures.SetFeature(ModelFeature.Function_Quick_Open_Canvas,
                                           Extension.Common.SupportEnum.Supported);

            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMFuncClone,
                                           Extension.Common.SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMFuncMSWS,
                                           Extension.Common.SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMFuncIBMWS,
                                           Extension.Common.SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMFuncDWS,
                                           Extension.Common.SupportEnum.Supported);
        }
        #endregion


        #region partial EBox implementation for mediator

#region routine commands

        public void Click_FuncMSWS(VSConnection vsConn, string nodeID,
                                  string nodeName, IVsUIHierarchy uiHier,
                                  string schemaName, DataViewHierarchyAccessor hier,
                                  int itemId, string uniqueName)
        {
            try
            {
                schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
                string t1 = (string)hier.GetObjectProperty(itemId, "FunctionType");
                string specificname = (string)hier.GetObjectProperty(itemId, "Specificname");


                //Fix for defect: 26242
                nodeID = SQLIdentifierFormatter.FormatModelIdentifier(nodeID);
                schemaName = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);


                vsConn.FuncFolderProvider.DeployMSWebService(schemaName, nodeID, specificname, t1);
            }
            catch
            {
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
            }
        }

        public void Click_FuncIBMWS(VSConnection vsConn, string nodeID,
                                  string nodeName, IVsUIHierarchy uiHier,
                                  string schemaName, DataViewHierarchyAccessor hier,
                                  int itemId, string uniqueName)
        {
            try
            {
              
                schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemId);
                string routineType = (string)hier.GetObjectProperty(itemId, "FunctionType");
                string specificname = (string)hier.GetObjectProperty(itemId, "Specificname");
                // Unlike Click_FuncMSWS, the names are passed without identifier formatting.
                vsConn.FuncFolderProvider.DeployIBMWebService(schemaName, nodeID, specificname, routineType);
            }
            catch
            {
                // This reports with the same message key as the MS web service path.
                VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCodegenMSWS"));
            }
        }



        #endregion

        #region helper methods

        /// <summary>
        /// A missing or blank LANGUAGE counts as SQL. Only a non-empty value other than "SQL"
        /// (compared without case) returns false.
        /// </summary>
        private bool isLanguageSQL(DataViewHierarchyAccessor hier, int itemId)
        {
            bool isSQL = true;
            object prop = hier.GetObjectProperty(itemId, "LANGUAGE");

            if (prop == null || prop.ToString().Trim().Length == 0)
                return isSQL;

            string lang = prop.ToString().Trim();

            if (lang != null && lang.Length != 0 && (String.Compare(lang.Trim(), "SQL", true) != 0))
            {
                isSQL = false;
            }

            return isSQL;
        }

        /// <summary>
        /// Returns the routine signature with the argument name stripped from each parameter,
        /// so that only the parameter types remain.
        /// </summary>
        /// <param name="hier"></param>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public string getSignature(DataViewHierarchyAccessor hier, int itemId)
        {
            object sig = hier.GetObjectProperty(itemId, "SIGNATURE");
            if (sig != null)
            {
                string signature = (string)sig;

                string lbracket, replacedSig;
                lbracket = replacedSig = "";
                int strInd = 0;
                strInd = signature.IndexOf("(");

                // is not applicable
                if (strInd == -1)
                    return signature;

                // The prefix up to and including '(' is kept unchanged. The argument list after it
                // is split on commas.
                lbracket = signature.Substring(0, strInd + 1);
                replacedSig += lbracket;
                signature = signature.Substring(lbracket.Length);
                // Splitting on commas also splits types that contain commas, such as
                // DECIMAL(10,2). Each piece is then handled as its own argument.
                string[] args = signature.Split(new char[] { ',' });
                string[] updargs = new string[args.Length];

                int rInd, aliasSpaceInd,refInd;
                rInd = aliasSpaceInd = refInd = 0;

                for (int loop = 0; loop < args.Length; loop++)
                {
                    args[loop] = args[loop].TrimStart();
                    refInd = args[loop].IndexOf ("references");
                    aliasSpaceInd = args[loop].IndexOf(" ");
                    // changed below if condition to fix Mantis defect 1005
                    if (aliasSpaceInd > -1)
                    {
                        //strip out the argument name in front of the type
                        if (refInd == -1 || (refInd > -1 && aliasSpaceInd < refInd))
                            args[loop] = args[loop].Substring(aliasSpaceInd += 1);
                    }
                    replacedSig += args[loop] + ",";
                }

                // remove the last char ','
                replacedSig = replacedSig.Remove(replacedSig.Length - 1);
                return replacedSig;
            }
            else
                return null;

        }


        #endregion

            #region Web Service

        public void Click_FuncDWS(VSConnection vsConn, string nodeID, string nodeName, IVsUIHierarchy uiHier, string schemaName, DataViewHierarchyAccessor hier, int itemID, string specificName)
        {
            try
            {
                string nodeType = (string)hier.GetObjectProperty(itemID, "FunctionType"); // Bug #13631
                //Fix for defect: 26242
                string orgConnName = vsConn.DataConn.ConnectionName;
                if (VSServiceProvider.FixConnNameInVSCache(vsConn.DataConn.ConnString, vsConn.DataConn.InvariantName, out orgConnName))
                {
                    vsConn.DataConn.ConnectionName = orgConnName;
                }

                BravoZa.WebService webService = new BravoZa.WebService(vsConn.DataConn);
                webService.Parent = vsConn.DataConn;
                // This shares the counter with the open and copy designers, so default web service
                // names may skip numbers.
                m_int++;

                string dialogShowParam = null;
                string wsdlUrl = null;
                string name = IBM.Data.Tools.Utilities.Common.CNLS.loadString("DEFAULT_WEBSVCE_NAME") + m_int.ToString();
                string cmdString = "";
                cmdString = vsConn.GetXml();

                //Fix for defect: 26242
                schemaName = processSchemaModuleName(schemaName.Trim(), hier, itemID);

                object[] Params = { dialogShowParam, wsdlUrl, name, nodeName, schemaName, nodeID, specificName, nodeType };
                IBMVSDesigner designer = IBM.Data.Tools.GUI.Designers.IBMVSDesignerManager.LaunchDesigner(
                        "18A6DB3F-3FEB-46ba-BFD2-CA45F8E862BC"
                        , "Data Web Service Designer" + nodeName + m_int.ToString()
                        , webService
                        , cmdString
                        , Params
                        , name
                        , IBMVSCodeGenerator.CodeGeneratorMode.CREATE);

                designer.DataViewHierarchy = hier;
            }
            catch (Exception e)
            {
                MessageBox.Show("Click_CreateDeployDWS : Error launching data web services designer. - " + e.Message);
            }
            // This check runs after the designer launch and its catch, so the exception is thrown
            // even when the designer has already opened.
            if (vsConn == null || nodeID == null || nodeID.Length == 0)
            {
                throw new System.ArgumentException("Click_Table_Add_As_Web_Service");
            }
        }

        /// <summary>
        /// Returns the trimmed schema, with ".module" appended when the node has a non-blank Module
        /// property. A failure reading Module is ignored. A null schemaName throws.
        /// </summary>
        private string processSchemaModuleName(string schemaName, DataViewHierarchyAccessor hier, int itemId)
        {
            string module = null;
            try
            {
                module = (string)hier.GetObjectProperty(itemId, "Module");
            }
            catch
            {
            }
            if (module != null && module.Trim().Length > 0)
            {
                schemaName = schemaName + "." + module.Trim();
            }

            return schemaName.Trim();
        }
        #endregion


#endregion
    }
}
