/*
 * Builds the text of a DADX web-service document from a data adapter's commands and the choices
 * held by the web-service dialog. generateDadx starts from the dialog's main template, and
 * makeDadx then adds one operation element each for select (or stored-procedure call), insert,
 * update and delete, in that order, and finally writes the service description. Each operation is
 * built in its own small XmlDocument from a per-kind template. It gets its documentation, its SQL
 * text with parameter markers rewritten to named references, and one parameter element per command
 * parameter, and is then imported into the main document. For stored procedures the result-set
 * shapes are derived and turned into metadata elements, and helper methods map parameter
 * directions and database type names to XML schema type strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common; 
using IBM.Data.Tools.WebService.Common;
using System.Data;using System.Reflection;
using System.IO;using System.ComponentModel;using System.Drawing;
using System.Windows.Forms;
using System.Data.Common;using IBM.Data.Tools.db2vcuicommon;
using System.Collections;
using IBM.Data.Tools.db2vcxml;
namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Every member is static; the methods that build the document catch Exception and report
    /// failure by returning false, while the small mapping helpers return null for input they do
    /// not recognise.
    /// </summary>
    public class DadxUtil
    {
        /// <summary>
        /// XML schema type names, with the xsd prefix, written into parameter type attributes;
        /// getXmlType and getDB2Type translate between these and the names in
        /// WebServiceUtil.DB2Types.
        /// </summary>
        public class XmlType
        {
            public const string xml_long = "xsd:long";
            public const string xml_string = "xsd:string";
            public const string xml_date = "xsd:date";
            public const string xml_decimal = "xsd:decimal";
            public const string xml_double = "xsd:double";
            public const string xml_int = "xsd:int";
            public const string xml_float = "xsd:float";
            public const string xml_short = "xsd:short";
            public const string xml_time = "xsd:time";
            public const string xml_dateTime = "xsd:dateTime";
            public const string xml_byte = "xsd:byte";
        }
         
        internal static DB2DataAdapter db2Da;

        /// <summary>
        /// Function to the insert appropriate WSdl description to the dadx template
        /// </summary>
        internal static bool makeWsDescrInTemplate(IBMWebServiceDlg wsUI, out XmlDocument templateDoc)
        {
            // The result is true only when db2vcxml.i.a accepts WebServiceUtil.dadxTemplate and
            // nothing throws afterwards; every later step appends to the root of the document
            // produced here.
            bool retVal = false;
            templateDoc = null;
            try
            {
                templateDoc = null;

                if (db2vcxml.i.a(IBM.Data.Tools.WebService.Common.WebServiceUtil.dadxTemplate, out templateDoc))
                {
                    if (db2vcxml.f.b(wsUI.WsCtl.WsdlDescr))
                    {
                        // Only the root's first child is examined; if it is a dadx:operation
                        // element its whole content is replaced by the description text, otherwise
                        // the template stays as loaded.
                        XmlNode templateRootElem = templateDoc.DocumentElement.FirstChild;

                        if (templateRootElem != null && string.Compare(templateRootElem.Name, "dadx:operation") == 0)
                        {
                            templateRootElem.InnerText = wsUI.WsCtl.WsdlDescr;
                        }
                    }

                    // True even when no description was applied, since the template itself loaded.
                    retVal = true;
                }
                else
                    retVal = false;
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Function to generate the DADX file provided the DataAdapter obj
        /// </summary>
        public static bool generateDadx(DB2DataAdapter db2Da, IBMWebServiceDlg wsUI, out string dadxStr)
        {
            // A null adapter returns false with dadxStr left null.
            bool retVal = false;
            dadxStr = null;
            try
            {
                //check if the data adapter is available
                if (db2Da == null)
                    return retVal;

                // The template must exist before makeDadx runs because every operation is appended
                // to its root element.
                XmlDocument dadx = null;
                if (makeWsDescrInTemplate(wsUI, out dadx))
                {
                    retVal = makeDadx(db2Da, wsUI, ref dadx);
                    // The string is taken even when makeDadx returned false, so a caller can
                    // receive XML together with a false result.
                    dadxStr = dadx.OuterXml;
                }
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Adds the requested operations to dadxTemplateDoc and then writes the service description
        /// into its documentation element; the document must already hold the template root
        /// produced by makeWsDescrInTemplate.
        /// </summary>
        internal static bool makeDadx(DB2DataAdapter dataAdapter, IBMWebServiceDlg wsUI, ref XmlDocument dadxTemplateDoc)
        {
            bool retVal = false;
            bool allApplied = true;
            try
            {
                // Each operation is added only when its dialog flag is set and db2vcxml.f.b
                // accepts the matching statement text; the calls run in select, insert, update,
                // delete order, which is the order their elements end up under the root.
                if (wsUI.WsCtl.IncudeSelect)
                    if (db2vcxml.f.b(wsUI.WsCtl.SelectStmt))
                        allApplied &= applyParamDescrInTemplateDoc(dataAdapter.SelectCommand, wsUI, ref dadxTemplateDoc);

                if (wsUI.WsCtl.IncludeInsert)
                    if (db2vcxml.f.b(wsUI.WsCtl.InsertStmt))
                        allApplied &= applyParamDescrInTemplateDoc(dataAdapter.InsertCommand, wsUI, IBM.Data.Tools.WebService.Common.DACommandTypes.INSERT, ref dadxTemplateDoc);

                if (wsUI.WsCtl.IncludeUpdate)
                    if (db2vcxml.f.b(wsUI.WsCtl.UpdateStmt))
                        allApplied &= applyParamDescrInTemplateDoc(dataAdapter.UpdateCommand, wsUI, IBM.Data.Tools.WebService.Common.DACommandTypes.UPDATE, ref dadxTemplateDoc);

                if (wsUI.WsCtl.IncludeDelete)
                    if (db2vcxml.f.b(wsUI.WsCtl.DeleteStmt))
                        allApplied &= applyParamDescrInTemplateDoc(dataAdapter.DeleteCommand, wsUI, IBM.Data.Tools.WebService.Common.DACommandTypes.DELETE, ref dadxTemplateDoc);

                // check and set the description 
                XmlNode rootElem = dadxTemplateDoc.DocumentElement.FirstChild;
                // Walks the root's children for the first dadx:documentation element and puts the
                // service description there; any later element of that name is left alone.
                while (rootElem != null)
                {
                    if (string.Compare(rootElem.Name, "dadx:documentation") == 0)
                    {
                        rootElem.InnerText = wsUI.WsCtl.WsdlDescr;
                        break;
                    }
                    rootElem = rootElem.NextSibling;
                }
                // The result is true only when no exception occurred and every requested apply
                // call succeeded.
                retVal = allApplied;
            }
            catch {retVal = false;}
            return retVal;
        }

        #region Template for SELECT/INSERT/UPDATE/DELETE statements
        /// <summary>
        /// Builds the select operation, or the call operation when the command is a stored
        /// procedure, and appends it to the root of dadxTemplateDoc. The template is filled in only
        /// when its root has a name attribute and the dialog's IncudeSelect flag is set; otherwise
        /// it is imported unchanged. Returns true once the element is appended, and false for a
        /// missing dialog, a template db2vcxml.i.a does not accept, or any exception.
        /// </summary>
        internal static bool applyParamDescrInTemplateDoc(DB2Command command, IBMWebServiceDlg wsUI, ref XmlDocument dadxTemplateDoc)
        {
            bool retVal = false;
            if (wsUI == null)
                return retVal;

            try
            {
                XmlDocument templateDoc = new XmlDocument();
                String templateString = null;

                // The command type picks both the template and, further down, the element names
                // searched for: dadx:query with dadx:SQL_query, or dadx:call with dadx:SQL_call.
                if (command.CommandType == CommandType.StoredProcedure)
                    templateString = IBM.Data.Tools.WebService.Common.WebServiceUtil.dadxCallTemplate;
                else
                    templateString = IBM.Data.Tools.WebService.Common.WebServiceUtil.dadxSelectTemplate;

                if (db2vcxml.i.a(templateString, out templateDoc))
                {
                    XmlNode templateRootElem = templateDoc.DocumentElement;
                    if (templateRootElem != null)
                    {
                        if (templateRootElem.Attributes != null && templateRootElem.Attributes["name"] != null && wsUI.WsCtl.IncudeSelect)
                        {
                            //set the select statemement in the template
                            templateRootElem.Attributes["name"].Value = "Select";

                            // set the description
                            XmlNode reqRootElem = templateRootElem.FirstChild;
                            // The description is written only when db2vcxml.f.b accepts
                            // SelectStmtDescr; otherwise the template's documentation text stays
                            // as it was.
                            if (db2vcxml.f.b(wsUI.WsCtl.SelectStmtDescr))
                                while (reqRootElem!=null)
                                {
                                    if (string.Compare(reqRootElem.Name, "dadx:documentation") == 0)
                                    {
                                        reqRootElem.InnerText = wsUI.WsCtl.SelectStmtDescr;
                                        break;
                                    }
                                    reqRootElem = reqRootElem.NextSibling;
                                }
                        
                            // Despite the names, sql_query_node ends on the outer dadx:query or
                            // dadx:call element and query_node on its inner SQL text element; when
                            // no such pair is found both end null.
                            bool sqlQueryNodeFound = false;
                            XmlNode sql_query_node = templateRootElem.FirstChild;
                            XmlNode query_node = null;
                            string query_node_str = "dadx:query";
                            string sql_query_node_str = "dadx:SQL_query";
                            // The statement text comes from the dialog's SelectStmt, not from the
                            // command, while the parameters added below come from the command.
                            string sql_qstmt = wsUI.WsCtl.SelectStmt;
                            if (command.CommandType == CommandType.StoredProcedure)
                            {
                                query_node_str = "dadx:call";
                                sql_query_node_str = "dadx:SQL_call";
                            }
                            while (sql_query_node != null)
                            {
                                if (string.Compare(sql_query_node.Name, query_node_str) == 0)
                                {
                                    query_node = sql_query_node.FirstChild;
                                    while (query_node != null)
                                    {
                                        if (string.Compare(query_node.Name, sql_query_node_str) == 0)
                                        {
                                            sqlQueryNodeFound = true;
                                            break;
                                        }
                                        query_node = query_node.NextSibling;
                                    }
                                }
                                if (sqlQueryNodeFound)
                                    break;
                                sql_query_node = sql_query_node.NextSibling;
                            }

                            // Parameter elements are appended to the outer element after its
                            // existing children, and the SQL text, with markers rewritten,
                            // replaces the inner element's content.
                            if (query_node != null)
                            {
                                if (sql_query_node != null)
                                    appendParamDescrToXmlDoc(templateDoc, command, ref sql_query_node, ref sql_qstmt);
                                query_node.InnerText = sql_qstmt;
                                // The outer element is already a child of the root, so AppendChild
                                // moves it to the last position rather than copying it.
                                templateRootElem.AppendChild(sql_query_node);

                                // remove the dadx namespace declaration from the root element
                                if (templateRootElem.Attributes != null)
                                {
                                    // Dropping the xmlns:dadx attribute keeps the declaration off
                                    // the fragment once it is imported; element names keep the
                                    // namespace they were parsed with.
                                    XmlAttribute isStandalone = templateRootElem.Attributes["xmlns:dadx"];
                                    if (isStandalone != null)
                                    {
                                        templateRootElem.Attributes.Remove(isStandalone);
                                    }
                                }
                            }

                            //if result sets should be generated
                            if (command.CommandType==CommandType.StoredProcedure)
                            {
                                // The procedure's command text is split into identifiers and the
                                // first two are passed to DeriveResultSetsDS; fewer than two
                                // identifiers throw here and the catch returns false.
                                ArrayList qStmt = SQLIdentifierFormatter.ParseUserIdentifiers(command.CommandText);
                                DataSet ds = wsUI.VsConnInst.ProceduresFolderProvider.DeriveResultSetsDS(qStmt[0].ToString(), qStmt[1].ToString());
                                // Table names are collected first because getResultSetSchema looks
                                // each one up by name in the XML form of the DataSet.
                                List<string> tblNames = new List<string>();
                                foreach (DataTable table in ds.Tables)
                                {
                                    tblNames.Add(table.TableName);
                                }
                                XmlDocument resultsDoc = new XmlDocument();
                                // GetXml writes each table row as an element named after its
                                // table, with one child element per column, under a root named
                                // after the DataSet; the XPath lookups in getResultSetSchema rely
                                // on that layout.
                                string prt1 = ds.GetXml();
                                if (db2vcxml.i.a(prt1, out resultsDoc))
                                {
                                    // The result-set metadata goes straight to the main document's
                                    // root, so it comes before the operation element appended just
                                    // below.
                                    getResultSetSchema(tblNames, resultsDoc, ref templateDoc, ref dadxTemplateDoc, ref sql_query_node);
                                }
                            }
                        }

                        // The operation was built in its own XmlDocument, so it has to be imported
                        // before dadxTemplateDoc can take it as a child.
                        XmlNode rootElem = dadxTemplateDoc.ImportNode(templateRootElem, true);
                        if (rootElem != null)
                        {
                            dadxTemplateDoc.DocumentElement.AppendChild(rootElem);
                            retVal = true;
                        }
                    }
                }
                else
                    retVal = false;
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Builds an insert, update or delete operation from the matching template and appends it
        /// to the root of dadxTemplateDoc. NONE or a missing dialog returns false at once; any
        /// other value outside these three leaves commandTypeFlag false and also returns false.
        /// </summary>
        internal static bool applyParamDescrInTemplateDoc(DB2Command command, IBMWebServiceDlg wsUI, IBM.Data.Tools.WebService.Common.DACommandTypes commandType, ref XmlDocument dadxTemplateDoc)
        {
            bool retVal = false;
            if (wsUI == null || commandType == IBM.Data.Tools.WebService.Common.DACommandTypes.NONE)
                return retVal;
            try
            {
                String templateString = null;
                bool commandTypeFlag = false;
                String desc = null;
                String val_type = null;

                // Each case fixes the template, the description and the value for the root's name
                // attribute; for example UPDATE gives dadxUpdateTemplate, UpdateStmtDescr and
                // "Update".
                switch (commandType)
                {
                    case IBM.Data.Tools.WebService.Common.DACommandTypes.INSERT:
                        commandTypeFlag = true;
                        templateString = IBM.Data.Tools.WebService.Common.WebServiceUtil.dadxInsertTemplate;
                        desc = wsUI.WsCtl.InsertStmtDescr;
                        val_type = "Insert";
                        break;
                    case IBM.Data.Tools.WebService.Common.DACommandTypes.DELETE:
                        commandTypeFlag = true;
                        templateString = IBM.Data.Tools.WebService.Common.WebServiceUtil.dadxDeleteTemplate;
                        desc = wsUI.WsCtl.DeleteStmtDescr;
                        val_type = "Delete";
                        break;
                    case IBM.Data.Tools.WebService.Common.DACommandTypes.UPDATE:
                        commandTypeFlag = true;
                        templateString = IBM.Data.Tools.WebService.Common.WebServiceUtil.dadxUpdateTemplate;
                        desc = wsUI.WsCtl.UpdateStmtDescr;
                        val_type = "Update";
                        break;
                    default:
                        break;
                }
                if (commandTypeFlag)
                {
                    XmlDocument templateDoc = new XmlDocument();
                    if (db2vcxml.i.a(templateString, out templateDoc))
                    {
                        XmlNode templateRootElem = templateDoc.DocumentElement;
                        //set the update, insert and delete statemement in the template
                        if (templateRootElem != null && templateRootElem.Attributes != null && templateRootElem.Attributes["name"] != null)
                        {
                            templateRootElem.Attributes["name"].Value = val_type;

                            // set the description
                            XmlNode reqRootElemText = templateRootElem.FirstChild;
                            // Unlike the select case, desc is written without a db2vcxml.f.b check
                            // first.
                            while (reqRootElemText!=null)
                            {
                                if (string.Compare(reqRootElemText.Name, "dadx:documentation") == 0)
                                {
                                    reqRootElemText.InnerText = desc;
                                    break;
                                }
                                reqRootElemText = reqRootElemText.NextSibling;
                            }
                            bool sqlQueryNodeFound = false;
                            XmlNode sql_query_node = templateRootElem.FirstChild;
                            XmlNode query_node = null;
                            string query_node_str = "dadx:call";
                            string sql_query_node_str = "dadx:SQL_call";
                            // All three kinds use dadx:update with dadx:SQL_update; the dadx:call
                            // defaults are never used, because only these three kinds get this
                            // far.
                            switch (commandType)
                            {
                                case IBM.Data.Tools.WebService.Common.DACommandTypes.UPDATE:
                                    query_node_str = "dadx:update";
                                    sql_query_node_str = "dadx:SQL_update";
                                    break;
                                case IBM.Data.Tools.WebService.Common.DACommandTypes.DELETE:
                                    query_node_str = "dadx:update";
                                    sql_query_node_str = "dadx:SQL_update";
                                    break;
                                case IBM.Data.Tools.WebService.Common.DACommandTypes.INSERT:
                                    query_node_str = "dadx:update";
                                    sql_query_node_str = "dadx:SQL_update";
                                    break;
                                default:
                                    break;
                            }
                            while (sql_query_node != null)
                            {
                                if (string.Compare(sql_query_node.Name, query_node_str) == 0)
                                {
                                    query_node = sql_query_node.FirstChild;
                                    while (query_node != null)
                                    {
                                        if (string.Compare(query_node.Name, sql_query_node_str) == 0)
                                        {
                                            sqlQueryNodeFound = true;
                                            break;
                                        }
                                        query_node = query_node.NextSibling;
                                    }
                                }
                                if (sqlQueryNodeFound)
                                    break;
                                sql_query_node = sql_query_node.NextSibling;
                            }
                            // Here the SQL text comes from command.CommandText, whereas the select
                            // operation takes the dialog's statement.
                            String stmt = command.CommandText;
                            if (query_node != null)
                            {
                                if (sql_query_node != null)
                                    appendParamDescrToXmlDoc(templateDoc, command, ref sql_query_node, ref stmt);
                                query_node.InnerText = stmt;
                                // As in the select case, this moves the existing outer element to
                                // the end of the root instead of duplicating it.
                                templateRootElem.AppendChild(sql_query_node);

                                // remove the dadx namespace declaration from the root element
                                if (templateRootElem.Attributes != null)
                                {
                                    XmlAttribute isStandalone = templateRootElem.Attributes["xmlns:dadx"];
                                    if (isStandalone != null)
                                    {
                                        templateRootElem.Attributes.Remove(isStandalone);
                                    }
                                }
                            }
                        }

                        // Also reached when the root lacks a name attribute, in which case the
                        // template is appended without being filled in.
                        XmlNode rootElem = dadxTemplateDoc.ImportNode(templateRootElem, true);
                        if (rootElem != null)
                        {
                            dadxTemplateDoc.DocumentElement.AppendChild(rootElem);
                            retVal = true;
                        }
                    }
                    else
                        retVal = false;
                }
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }

        #endregion

        #region Support methods for generating the .dadx file using template files

        /// <summary>
        /// Appends one parameter element per command parameter to newCommandNode and rewrites stmt
        /// so that each parameter is referenced by name. Each element is parsed from
        /// WebServiceUtil.parameterTemplate, gets name, type and kind from the parallel lists of
        /// getParmsInTemplate, and is imported into tgtDoc, which must be the document that owns
        /// newCommandNode. Returns true unless something throws; if getParmsInTemplate fails, stmt
        /// keeps its text, wrapped as call NAME() for procedures.
        /// </summary>
        internal static bool appendParamDescrToXmlDoc(XmlDocument tgtDoc, DB2Command command, ref XmlNode newCommandNode, ref String stmt)
        {
            bool retVal = false;
            try
            {
                ArrayList pramNameArray = null;
                ArrayList paramTypeArray = null;
                ArrayList paramModeArray = null;

                // For stored procedures the text becomes call NAME( here and gets its closing
                // parenthesis at the end; with no question marks in it, the name references go
                // after the opening parenthesis, so procedure P with parameter A gives call P(:A).
                if (command.CommandType == CommandType.StoredProcedure)
                    stmt = "call " + stmt + "(";

                StringBuilder stmtBuilder = new StringBuilder(stmt);
                if (getParmsInTemplate(command, out pramNameArray, out paramTypeArray, out paramModeArray))
                {

                    //create the proper dadx param doc for each templated param element
                    for (int idx = 0; idx < pramNameArray.Count; idx++)
                    {
                        // A fresh document is parsed on every pass, so each parameter gets its own
                        // copy of the template element and attributes.
                        XmlDocument tmpParamDoc = new XmlDocument();
                        tmpParamDoc.LoadXml(IBM.Data.Tools.WebService.Common.WebServiceUtil.parameterTemplate);
                        XmlNode tmpParamDocRootElem = tmpParamDoc.DocumentElement;
                        XmlAttribute tmpParamDocAttrNode;
                        // ParamName attribute
                        tmpParamDocAttrNode = tmpParamDocRootElem.Attributes["name"];
                        if (tmpParamDocAttrNode != null)
                            tmpParamDocAttrNode.Value = (String)pramNameArray[idx];

                        // the return value of a stored procedure is not a parameter
                        if (command.CommandType == CommandType.StoredProcedure)
                        {
                            // The RETURN parameter is skipped before the marker step, so it
                            // neither gets an element nor uses up a question mark.
                            if (tmpParamDocAttrNode.Value == "RETURN")
                                continue;
                        }

                        // ParamType attribute
                        tmpParamDocAttrNode = tmpParamDocRootElem.Attributes["type"];
                        if (tmpParamDocAttrNode != null)
                            tmpParamDocAttrNode.Value = (String)paramTypeArray[idx];
                        // ParamMode attribute
                        tmpParamDocAttrNode = tmpParamDocRootElem.Attributes["kind"];
                        if (tmpParamDocAttrNode != null)
                            tmpParamDocAttrNode.Value = (String)paramModeArray[idx];

                        
                        // Replace the CommandText parameter marker with ":ParamName"
                        stmt = stmtBuilder.ToString();
                        // Each pass replaces only the first remaining question mark, and any
                        // question mark counts, even one inside a quoted literal, so markers are
                        // matched to parameters in order. For INSERT INTO T VALUES (?, ?) with
                        // parameters A and B the text becomes INSERT INTO T VALUES (:A, :B). When
                        // no question mark is left, :NAME is appended to the end instead.
                        Int32 pos = stmt.IndexOf("?");
                        if (pos >= 0)
                        {
                            if (stmtBuilder != null)
                                stmtBuilder.Replace("?", ":" + (String)pramNameArray[idx], pos, 1);
                        }
                        else
                        {
                            if (command.CommandType == CommandType.StoredProcedure && !stmt.EndsWith("("))
                                stmtBuilder.Append(", ");
                            stmtBuilder.Append(":" + (String)pramNameArray[idx]);
                        }

                        // Importing copies the template element into tgtDoc so it can be appended
                        // to newCommandNode, which belongs to that document.
                        XmlNode paramElemNode = tgtDoc.ImportNode(tmpParamDocRootElem, true);
                        if (paramElemNode != null)
                        {
                            if (paramElemNode.Attributes != null)
                            {
                                tmpParamDocAttrNode = paramElemNode.Attributes["xmlns:dadx"];
                                if (tmpParamDocAttrNode != null)
                                {
                                    paramElemNode.Attributes.Remove(tmpParamDocAttrNode);
                                }
                            }
                            newCommandNode.AppendChild(paramElemNode);
                        }
                    }
                }

                // The final text is read from the builder here, because stmt inside the loop
                // served only to find the next marker.
                stmt = stmtBuilder.ToString();

                //close the parantheses
                if (command.CommandType == CommandType.StoredProcedure)
                    stmt = stmt + ")";

                retVal = true;
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }
        #endregion Support methods in applyParamDescrInTemplateDoc

        #region Utility methods for generating the .dadx file using template files

        /// <summary>
        /// Fills three parallel lists with one entry per parameter in command order, so index i of
        /// each list describes the same parameter. A null command returns false, a command with no
        /// parameters returns true with empty lists, and an exception returns false with the lists
        /// partly filled. Type and mode entries can be null when getXmlType or getParamMode finds
        /// no match.
        /// </summary>
        internal static bool getParmsInTemplate(DB2Command command, out ArrayList paramNames, out ArrayList paramTypes, out ArrayList paramModes)
        {
            paramNames = new ArrayList();
            paramTypes = new ArrayList();
            paramModes = new ArrayList();

            bool retVal = false;
            if (command == null)
                return retVal;

            if (command.Parameters.Count == 0)
                return true;

            try
            {
                foreach (DB2Parameter param in command.Parameters)
                {
                    // Enum ToString gives the member name, which getXmlType and getParamMode
                    // compare case-insensitively against the WebServiceUtil constants.
                    String xmlType = getXmlType(param.DB2Type.ToString());
                    String paramMode = getParamMode(param.Direction.ToString());
                    paramTypes.Add(xmlType);
                    paramNames.Add(param.ParameterName);
                    paramModes.Add(paramMode);
                }
                retVal = true;
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// For each result-set table name, builds a metadata element listing that table's columns
        /// and appends it to the root of dadxTemplateDoc, and appends a matching result-set
        /// reference element to query_node, which must belong to dadxTempl. Nothing is added when
        /// dadxTempl, rsShapeDoc, its root or query_node is null.
        /// </summary>
        public static bool getResultSetSchema(List<string> list, XmlDocument rsShapeDoc, ref XmlDocument dadxTempl, ref XmlDocument dadxTemplateDoc, ref XmlNode query_node)
        {
            bool retVal = false;
            XmlDocument rsTemplateDoc;
            XmlDocument rsColTemplateDoc;
            XmlAttribute tmpParamDocAttrNode;
            XmlNode rsReqRootElem;
            XmlNode rsNode;
            XmlNodeList rsColList;
            String xpath_str;
            String dataType;

            try
            {
                if (dadxTempl != null)
                {
                    if (rsShapeDoc != null)
                    {
                        if (rsShapeDoc.DocumentElement != null && query_node != null)
                        {
                            rsNode = null;

                            foreach (string table_name in list)
                            {
                                rsTemplateDoc = null;
                                // A table whose metadata template db2vcxml.i.a does not accept is
                                // skipped entirely, including its result-set reference.
                                if (!db2vcxml.i.a(IBM.Data.Tools.WebService.Common.WebServiceUtil.rsMetaDataTemplate, out rsTemplateDoc))
                                    continue;

                                rsReqRootElem = null;
                                tmpParamDocAttrNode = null;

                                // The names tie the two elements together: for a table RESULT the
                                // metadata gets name RESULT and rowName RESULT1, and the reference
                                // gets name RESULT1 and metadata RESULT.
                                rsTemplateDoc.DocumentElement.Attributes["name"].Value = table_name;
                                rsTemplateDoc.DocumentElement.Attributes["rowName"].Value = table_name + "1";
                                XmlDocument rsColDoc = null;

                                if (db2vcxml.i.a(IBM.Data.Tools.WebService.Common.WebServiceUtil.rsTemplate, out rsColDoc))
                                {
                                    rsColDoc.DocumentElement.Attributes["name"].Value = table_name + "1";
                                    rsColDoc.DocumentElement.Attributes["metadata"].Value = table_name;

                                    tmpParamDocAttrNode = rsColDoc.DocumentElement.Attributes["xmlns:dadx"];
                                    if (tmpParamDocAttrNode != null)
                                        rsColDoc.DocumentElement.Attributes.Remove(tmpParamDocAttrNode);

                                    // The reference is imported into dadxTempl because query_node
                                    // belongs to that document.
                                    rsReqRootElem = dadxTempl.ImportNode(rsColDoc.DocumentElement, true);
                                    if (rsReqRootElem != null)
                                        query_node.AppendChild(rsReqRootElem);
                                }

                                //search for the Shape node
                                xpath_str = "NewDataSet/" + table_name;
                                // Rows are looked up first under NewDataSet, the root GetXml uses
                                // for a DataSet with the default name, and then under RESULTSETS;
                                // a table with no rows under either one yields a metadata element
                                // with no columns.
                                rsColList = rsShapeDoc.SelectNodes(xpath_str);
                                if (rsColList == null || rsColList.Count == 0)
                                {
                                    xpath_str = "RESULTSETS/" + table_name;
                                    rsColList = rsShapeDoc.SelectNodes(xpath_str);
                                }

                                rsColTemplateDoc = null;
                                // Each matched row describes one column of the result set through
                                // its ColumnName, AllowDBNull and DataType child elements.
                                foreach (XmlNode rsColNode in rsColList)
                                {
                                    if (!db2vcxml.i.a(IBM.Data.Tools.WebService.Common.WebServiceUtil.rsColumnTemplate, out rsColTemplateDoc))
                                        continue;

                                    xpath_str = "ColumnName";
                                    rsNode = rsColNode.SelectSingleNode(xpath_str);
                                    if (rsNode != null)
                                    {
                                        // The column name fills both the name and the as
                                        // attributes.
                                        rsColTemplateDoc.DocumentElement.Attributes["name"].Value = rsNode.InnerText;
                                        rsColTemplateDoc.DocumentElement.Attributes["as"].Value = rsNode.InnerText;
                                    }

                                    xpath_str = "AllowDBNull";
                                    rsNode = rsColNode.SelectSingleNode(xpath_str);
                                    if (rsNode != null)
                                    {
                                        // AllowDBNull must read as true or false for
                                        // Convert.ToBoolean; any other text throws, and the catch
                                        // then ends processing of all remaining tables.
                                        rsColTemplateDoc.DocumentElement.Attributes["nullable"].Value = WebServiceUtil.XsdBool(Convert.ToBoolean(rsNode.InnerText));
                                    }

                                    xpath_str = "DataType";
                                    rsNode = rsColNode.SelectSingleNode(xpath_str);
                                    // DataType is read without a null check, so a row lacking it
                                    // throws and the remaining tables are not processed;
                                    // getDB2TypeName shortens CHARACTER to CHAR and passes other
                                    // names through.
                                    dataType = getDB2TypeName(rsNode.InnerText);
                                    if (db2vcxml.f.b(dataType))
                                    {
                                        rsNode = rsColNode.SelectSingleNode(xpath_str);
                                        if (rsNode != null)
                                            rsColTemplateDoc.DocumentElement.Attributes["type"].Value = dataType;
                                    }

                                    tmpParamDocAttrNode = rsColTemplateDoc.DocumentElement.Attributes["xmlns:dadx"];
                                    if (tmpParamDocAttrNode != null)
                                        rsColTemplateDoc.DocumentElement.Attributes.Remove(tmpParamDocAttrNode);

                                    // Column elements are added under the metadata root inside
                                    // rsTemplateDoc, and that root is imported into
                                    // dadxTemplateDoc only once all its columns are in place.
                                    rsReqRootElem = rsTemplateDoc.ImportNode(rsColTemplateDoc.DocumentElement, true);
                                    if (rsReqRootElem != null)
                                        rsTemplateDoc.DocumentElement.AppendChild(rsReqRootElem);
                                }

                                tmpParamDocAttrNode = rsTemplateDoc.DocumentElement.Attributes["xmlns:dadx"];
                                if (tmpParamDocAttrNode != null)
                                    rsTemplateDoc.DocumentElement.Attributes.Remove(tmpParamDocAttrNode);

                                rsReqRootElem = dadxTemplateDoc.ImportNode(rsTemplateDoc.DocumentElement, true);
                                if (rsReqRootElem != null)
                                    dadxTemplateDoc.DocumentElement.AppendChild(rsReqRootElem);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Maps a direction name to the DADX kind value, comparing case-insensitively:
        /// ParamModes.Input gives in, ParamModes.Output gives out and ParamModes.InputOutput gives
        /// inout. Any other value, or one db2vcxml.f.b rejects, gives null.
        /// </summary>
        internal static string getParamMode(String direction)
        {
            String retVal = null;
            if (db2vcxml.f.b(direction))
            {
                if (String.Compare(direction, IBM.Data.Tools.WebService.Common.WebServiceUtil.ParamModes.Input, true) == 0)
                    retVal = "in";                
                else if (String.Compare(direction, IBM.Data.Tools.WebService.Common.WebServiceUtil.ParamModes.Output, true) == 0)
                    retVal = "out";
                else if (String.Compare(direction, IBM.Data.Tools.WebService.Common.WebServiceUtil.ParamModes.InputOutput, true) == 0)
                    retVal = "inout";
            }
            return retVal;
        }

        /// <summary>
        /// Maps a database type name to an xsd type, comparing case-insensitively against the
        /// WebServiceUtil.DB2Types names. Several names share a result: CHAR, CHARACTER, CLOB and
        /// VARCHAR give xsd:string, DECIMAL and NUMERIC give xsd:decimal, and DOUBLE and FLOAT give
        /// xsd:double, while REAL gives xsd:float. Unlisted names return null.
        /// </summary>
        internal static string getXmlType(String db2Type)
        {
            String retVal = null;
            if (db2vcxml.f.b(db2Type))
            {
                if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.CHAR, true) == 0)
                    retVal = XmlType.xml_string;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.CHARACTER, true) == 0)
                    retVal = XmlType.xml_string;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.CLOB, true) == 0)
                    retVal = XmlType.xml_string;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.VARCHAR, true) == 0)
                    retVal = XmlType.xml_string;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.DATE, true) == 0)
                    retVal = XmlType.xml_date;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.DECIMAL, true) == 0)
                    retVal = XmlType.xml_decimal;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.NUMERIC, true) == 0)
                    retVal = XmlType.xml_decimal;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.DOUBLE, true) == 0)
                    retVal = XmlType.xml_double;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.INTEGER, true) == 0)
                    retVal = XmlType.xml_int;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.REAL, true) == 0)
                    retVal = XmlType.xml_float;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.SMALLINT, true) == 0)
                    retVal = XmlType.xml_short;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.TIME, true) == 0)
                    retVal = XmlType.xml_time;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.TIMESTAMP, true) == 0)
                    retVal = XmlType.xml_dateTime;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.TINYINT, true) == 0)
                    retVal = XmlType.xml_byte;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.BIGINT, true) == 0)
                    retVal = XmlType.xml_long;
                else if (String.Compare(db2Type, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.FLOAT, true) == 0)
                    retVal = XmlType.xml_double;
            }
            return retVal;
        }

        /// <summary>
        /// Reverse mapping that picks one database type per xsd type, so a round trip does not
        /// always return the starting name: CHAR goes to xsd:string and back to VARCHAR, and FLOAT
        /// goes to xsd:double and back to DOUBLE. Unlisted values return null.
        /// </summary>
        internal static string getDB2Type(String xmlType)
        {
            String retVal = null;
            if (db2vcxml.f.b(xmlType))
            {
                if (String.Compare(xmlType, XmlType.xml_string, true) == 0)
                    retVal = IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.VARCHAR;
                else if (String.Compare(xmlType, XmlType.xml_date, true) == 0)
                    retVal = IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.DATE;
                else if (String.Compare(xmlType, XmlType.xml_decimal, true) == 0)
                    retVal = IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.DECIMAL;
                else if (String.Compare(xmlType, XmlType.xml_double, true) == 0)
                    retVal = IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.DOUBLE;
                else if (String.Compare(xmlType, XmlType.xml_int, true) == 0)
                    retVal = IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.INTEGER;
                else if (String.Compare(xmlType, XmlType.xml_float, true) == 0)
                    retVal = IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.REAL;
                else if (String.Compare(xmlType, XmlType.xml_short, true) == 0)
                    retVal = IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.SMALLINT;
                else if (String.Compare(xmlType, XmlType.xml_time, true) == 0)
                    retVal = IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.TIME;
                else if (String.Compare(xmlType, XmlType.xml_dateTime, true) == 0)
                    retVal = IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.TIMESTAMP;
                else if (String.Compare(xmlType, XmlType.xml_byte, true) == 0)
                    retVal = IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.TINYINT;
                else if (String.Compare(xmlType, XmlType.xml_long, true) == 0)
                    retVal = IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.BIGINT;
            }
            return retVal;
        }

        /// <summary>
        /// Normalises a type name read from the result-set shape: CHARACTER in any case becomes the
        /// CHAR constant, any other accepted value is returned as given, and a value db2vcxml.f.b
        /// rejects gives null.
        /// </summary>
        internal static string getDB2TypeName(String dataType)
        {
            String retVal = null;
            if (db2vcxml.f.b(dataType))
            {
                if (String.Compare(dataType, IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.CHARACTER, true) == 0)
                    retVal = IBM.Data.Tools.WebService.Common.WebServiceUtil.DB2Types.CHAR;
                else
                    retVal = dataType;
            }
            return retVal;
        }

        // Extract the service name and the item name from the given WSDL URL
        internal static bool verifyWsdlUrl(String url, out String itemName, out String serviceName)
        {
            itemName = null;
            serviceName = null;
            bool retVal = false;
            try
            {
                // The string is split on every slash, so after a scheme and a double slash the
                // pieces are the scheme, an empty piece, the host and then the path segments;
                // indexes 4 and 5 are therefore the second and third path segments. Fewer than six
                // pieces, or a piece db2vcxml.f.b rejects, returns false with both outputs null;
                // pieces after index 5 are ignored, and a null url is caught and returns false.
                String[] urlArr = url.Split(new char[] { '/' });
                if (urlArr != null && urlArr.Length >= 6)
                {
                    if ((db2vcxml.f.b(urlArr[4])) && (db2vcxml.f.b(urlArr[5])))
                    {
                        serviceName = urlArr[4];
                        itemName = urlArr[5];
                        retVal = true;
                    }
                }
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }

        internal static bool wsdlUrl(String url, out String result)
        {
            result = null;
            bool retVal = false;
            try
            {
                // Replaces everything after the last slash with WSDL, so a string ending in
                // /svc/item becomes one ending in /svc/WSDL. A string with no slash makes
                // Substring throw, and a null string throws too; both are caught and return false
                // with result still null.
                result = url.Substring(0, url.LastIndexOf("/")) + "/WSDL";
                retVal = true;
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }
        #endregion

    }
}
