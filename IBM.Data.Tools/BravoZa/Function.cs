using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.BravoZa
{
    /// <summary>
    /// A designer model of a user-defined function that is compared with its original through
    /// serialized XML.
    /// </summary>
    [Guid("ADE4FCBF-A685-45a8-ABDB-3BDB99DCCB3A")]
    public class Function : RoutineCore, IFunction
    {
        public String m_specificName, m_returnsClause, m_language, m_externalName;
        public String m_oleFnViewSQL, m_oleFnTblSQL, m_oleFnViewComment, m_oleFnTblComment;
        public bool bIsOleDb = false;
        private string m_SpecificName, m_Comment;
        public string m_routineModifier, m_referencingCl, m_withListingIn;
        public string m_outputType;
        //IDS
        public bool bIsIDS = false;
        protected string m_signatureForIDS;
        protected string m_module;
        public static Int32 m_CloneNum = 1;

        public Function()
        {
        }

        public Function(Core parent)
            : base(parent)
        {
            // A new function starts with a platform-specific template body. Parent must be set
            // before this call, because the body depends on the connection.
            SQLBody = GetDefaultSQLbody();
        }

        //Actions
        public String SpecificName { get { return m_SpecificName; } set { m_SpecificName = value; } }
        public override String Comment { get { return m_Comment; } set { m_Comment = value; } }
        public string ModuleName
        {
            get { return this.m_module; }
            set { this.m_module = value; }
        }


        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string SignatureForIDS
        {
            get { return this.m_signatureForIDS; }
            set { this.m_signatureForIDS = value; }
        }
        public override int ExecuteCreateObject(string sql)
        {
            Function procedure = this;
            // Create, alter and drop require Parent to be a DataConn with a live connection
            // instance; the provider does the actual work.
            return ((DataConn)Parent).VsConnInst.FuncFolderProvider.ExecuteCreateObject(procedure, sql);
        }

        public override int ExecuteAlterObject(IServerCore newDbObject, string sql)
        {
            IFunction procedure = this;
            return ((DataConn)Parent).VsConnInst.FuncFolderProvider.ExecuteAlterObject(procedure, (IFunction)newDbObject, sql);
        }
        public override int ExecuteDropObject(string sql)
        {
            return ((DataConn)Parent).VsConnInst.FuncFolderProvider.ExecuteDropObject(this, sql);
        }
        public override UIPropertyClass GetUIColumnPropertyInst()
        {
           return ((DataConn)Parent).VsConnInst.FuncFolderProvider.UIParamPropertiesInst;
        }
        public override UIPropertyClass GetUIPropertyInst()
        {
            return ((DataConn)Parent).VsConnInst.FuncFolderProvider.UIPropertiesInst;
        }
        /// <summary>
        /// The property instance is created on the provider and then read back from it. The scalar
        /// and table variants below return the parameter property slot in the same way.
        /// </summary>
        public override UIPropertyClass CreateUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.FuncFolderProvider.CreateUIParamPropertyInst();
            return ((DataConn)Parent).VsConnInst.FuncFolderProvider.UIParamPropertiesInst;
        }
        public UIPropertyClass CreateUIScalarRtnTypePropertyInst()
        {
             ((DataConn)Parent).VsConnInst.FuncFolderProvider.CreateUIScalarRtnTypePropertyInst();
            return ((DataConn)Parent).VsConnInst.FuncFolderProvider.UIParamPropertiesInst;
        }
        public UIPropertyClass CreateUITableRtnTypePropertyInst()
        {
             ((DataConn)Parent).VsConnInst.FuncFolderProvider.CreateUITableRtnTypePropertyInst();
            return ((DataConn)Parent).VsConnInst.FuncFolderProvider.UIParamPropertiesInst;
        }
        public override UIPropertyClass InitializeUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.FuncFolderProvider.InitializeUIParamPropertyInst(this);
            return ((DataConn)Parent).VsConnInst.FuncFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Checks run in order: base state, then serialized definition, then comment, then the
        /// privilege delta. A null original counts as clean once the base check passes.
        /// </summary>
        public override bool IsDirty(Core orig)
        {
            try
            {
                if (base.IsDirty(orig))
                    return true;

                if (orig == null)
                    return false;

                Function fn = orig as Function;

                if (isFNDirty(fn))
                {
                    return true;
                }

                if (isFN_Comment_Dirty(fn))
                {
                    return true;
                }

                DataConn dcon = (DataConn)Parent;
                if (dcon == null || dcon.VsConnInst == null)
                {
                    return false;
                }

                string sqlStmt;

                // Privileges are dirty when the provider would emit any non-blank GRANT or REVOKE
                // text for the difference between the original and the current lists.
                sqlStmt = dcon.VsConnInst.PrivilegeRoutineObjectProvider.GetGrantRevokeStatement(fn.ListOfPrivileges, this.ListOfPrivileges, fn);
                if (sqlStmt != null && sqlStmt.Trim().Length > 0)
                {
                    return true;
                }

                return false;
            }
            catch (VSCreateDDLException e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(389, 1, e.StackTrace);
                // A DDL generation failure is reported as dirty. Any other error is reported as
                // clean.
                return true;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceError, "Error in isDirtyMethod:" + e.Message);
                VsaiDB2Trace.FncData(389, 2, "Error in isDirtyMethod: " + e.Message);
                return false;
            }
        }
        //
        // IsDirty method for performance work with tabbed view (panes)
        //
        public bool IsDirty_perf(Core orig, Boolean[] viewActivated)
        {
            try
            {
                if (base.IsDirty(orig))
                    return true;

                if (orig == null)
                    return false;

                Function fn = orig as Function;

                if (isFNDirty_perf(fn, viewActivated))
                {
                    return true;
                }

                if (isFN_Comment_Dirty(fn))
                {
                    return true;
                }

                DataConn dcon = (DataConn)Parent;
                if (dcon == null || dcon.VsConnInst == null)
                {
                    return false;
                }

                string sqlStmt;

                // viewActivated[1] is the privileges view. Its GRANT and REVOKE delta is computed
                // only once that view has been opened.
                if (viewActivated[1])
                {
                    sqlStmt = dcon.VsConnInst.PrivilegeRoutineObjectProvider.GetGrantRevokeStatement(fn.ListOfPrivileges, this.ListOfPrivileges, fn);
                    if (sqlStmt != null && sqlStmt.Trim().Length > 0)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (VSCreateDDLException e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(388, 1, e.StackTrace);
                return true;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceError, "Error in isDirtyMethod:" + e.Message);
                VsaiDB2Trace.FncData(388, 2, "Error in isDirtyMethod: " + e.Message);
                return false;
            }
        }

        public bool isFN_Comment_Dirty(Function fn)
        {
            return UIUtilities.IsPropertyChanged(fn.Comment, this.Comment);
        }

        //
        // Returns XML string for the function
        //
        public override string GetXML()
        {
            XmlDocument xdoc;
            string strxml = "";
            xdoc = new XmlDocument();
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceInfo);
                VsaiDB2Trace.FncEntry(382);
                XmlElement root = xdoc.CreateElement("NewDataSet");
                xdoc.AppendChild(root);

                XmlNode node = null;
                node = createAndAppendNode(xdoc, "Function", root);                
                if (node == null)
                {
                    return strxml;
                }
                XmlNode curnode = null;
                curnode = createAndAppendNode(xdoc, "FNNAME", node);
                if (curnode != null)
                {
                    //The name is formatted, since the grid might have the unformatted name
                    curnode.InnerText = Name;
                }

                curnode = null;
                curnode = createAndAppendNode(xdoc, "RETURNS_CLAUSE", node);
                if (curnode != null)
                {
                    curnode.InnerText = m_returnsClause;
                }

                curnode = null;
                curnode = createAndAppendNode(xdoc, "SPECIFICNAME", node);
                if (curnode != null)
                {
                    curnode.InnerText = m_specificName; ;
                }

                curnode = null;
                curnode = createAndAppendNode(xdoc, "FUNCSCHEMA", node);
                if (curnode != null)
                {
                    curnode.InnerText = SchemaName;
                }

                curnode = null;
                curnode = createAndAppendNode(xdoc, "DEFINER", node);
                if (curnode != null)
                {
                    // DEFINER is written from SchemaName, so it always equals FUNCSCHEMA in this
                    // XML.
                    curnode.InnerText = SchemaName;
                }

                curnode = null;
                curnode = createAndAppendNode(xdoc, "PARM_COUNT", node);
                if (curnode != null)
                {
                    // The parameter count comes from ParamList alone; return columns are not
                    // counted.
                    curnode.InnerText = this.ParamList.Count.ToString();
                }

                //
                // Columns
                //
                GetColumnsXml(xdoc, node);

                curnode = null;
                curnode = createAndAppendNode(xdoc, "LANGUAGE", node);
                if (curnode != null)
                {
                    curnode.InnerText = m_language;
                }

                curnode = null;
                curnode = createAndAppendNode(xdoc, "EXTERNAL_NAME", node);
                if (curnode != null)
                {
                    curnode.InnerText = m_externalName;
                }

                curnode = null;

                strxml = xdoc.OuterXml;

            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_STOREDPROCEDURE).TraceError, "Error in GetXML for Table");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_STOREDPROCEDURE).TraceError, e.Message);
                VsaiDB2Trace.FncData(382, 1, "Error in GetXML for Table");
                VsaiDB2Trace.FncData(382, 2, e.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_STOREDPROCEDURE).TraceInfo);
            return strxml;
        }

        //
        // Returns XML string for the function,
        // only those nodes that have changed are included in xml.
        //
        // viewActivated[0] - Columns view, boolean
        //
        public string GetXML_perf(Boolean[] viewActivated)
        {
            XmlDocument xdoc;
            string strxml = "";
            xdoc = new XmlDocument();
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceInfo);
                VsaiDB2Trace.FncEntry(387);
                XmlElement root = xdoc.CreateElement("NewDataSet");
                xdoc.AppendChild(root);

                XmlNode node = null;
                node = createAndAppendNode(xdoc, "Function", root);
                if (node == null)
                {
                    return strxml;
                }
                XmlNode curnode = null;
                curnode = createAndAppendNode(xdoc, "FNNAME", node);
                if (curnode != null)
                {
                    //The name is formatted, since the grid might have the unformatted name
                    curnode.InnerText = Name;
                }

                curnode = null;
                curnode = createAndAppendNode(xdoc, "RETURNS_CLAUSE", node);
                if (curnode != null)
                {
                    curnode.InnerText = m_returnsClause;
                }

                curnode = null;
                curnode = createAndAppendNode(xdoc, "SPECIFICNAME", node);
                if (curnode != null)
                {
                    curnode.InnerText = m_specificName; ;
                }

                curnode = null;
                curnode = createAndAppendNode(xdoc, "FUNCSCHEMA", node);
                if (curnode != null)
                {
                    curnode.InnerText = SchemaName;
                }

                curnode = null;
                curnode = createAndAppendNode(xdoc, "DEFINER", node);
                if (curnode != null)
                {
                    curnode.InnerText = SchemaName;
                }
                //
                //Columns
                //
                if (viewActivated[0])
                {
                    curnode = null;
                    curnode = createAndAppendNode(xdoc, "PARM_COUNT", node);
                    if (curnode != null)
                    {
                        curnode.InnerText = this.ParamList.Count.ToString();
                    }
                    GetColumnsXml(xdoc, node);
                }

                curnode = null;
                curnode = createAndAppendNode(xdoc, "LANGUAGE", node);
                if (curnode != null)
                {
                    curnode.InnerText = m_language;
                }

                curnode = null;
                curnode = createAndAppendNode(xdoc, "EXTERNAL_NAME", node);
                if (curnode != null)
                {
                    curnode.InnerText = m_externalName;
                }

                curnode = null;

                strxml = xdoc.OuterXml;

            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_STOREDPROCEDURE).TraceError, "Error in GetXML for Table");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_STOREDPROCEDURE).TraceError, e.Message);
                VsaiDB2Trace.FncData(387, 1, "Error in GetXML for Table");
                VsaiDB2Trace.FncData(387, 2, e.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_STOREDPROCEDURE).TraceInfo);
            return strxml;
        }


        //
        // Returns xml string of Parameters: Input and Return type.
        //
        private void GetColumnsXml(XmlDocument xdoc, XmlNode parentNode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceInfo);
                VsaiDB2Trace.FncEntry(386);
                // With no parameters, no COLUMNS element is written at all.
                if (this.ParamList == null || this.ParamList.Count == 0)
                {
                    return ;
                }
                //
                // Add input parameters
                //
                IEnumerator enumer = this.ParamList.Keys.GetEnumerator();
                XmlNode xnode = null;
                xnode = createAndAppendNode(xdoc, "COLUMNS", parentNode);
                if (xnode != null)
                {
                    while (enumer.MoveNext())
                    {
                       
                        XmlNode xcolnode = null;
                        xcolnode = createAndAppendNode(xdoc, "COLUMN", xnode);
                        Parameter param = (Parameter)this.ParamList[enumer.Current];
                        if (param != null && xcolnode != null)
                        {
                            XmlNode curnode = null;
                            curnode = createAndAppendNode(xdoc, "PARMNAME", xcolnode);
                            if (curnode != null)
                            {
                                curnode.InnerText = param.Name;
                            }

                            curnode = null;
                            curnode = createAndAppendNode(xdoc, "ORDINAL", xcolnode);
                            if (curnode != null)
                            {
                                // ORDINAL is the ParamList key, not the parameter's own position
                                // field.
                                curnode.InnerText = enumer.Current.ToString();
                            }

                            curnode = null;
                            curnode = createAndAppendNode(xdoc, "UDSCHEMA", xcolnode);
                            if (curnode != null)
                            {
                                curnode.InnerText = param.DataTypeSchema;
                            }

                            curnode = null;
                            curnode = createAndAppendNode(xdoc, "TYPENAME", xcolnode);
                            if (curnode != null)
                            {
                                curnode.InnerText = param.DataType;
                            }

                            curnode = null;
                            curnode = createAndAppendNode(xdoc, "LENGTH", xcolnode);
                            if (curnode != null)
                            {
                                curnode.InnerText = param.Length.ToString();
                            }

                            curnode = null;
                            curnode = createAndAppendNode(xdoc, "SCALE", xcolnode);
                            if (curnode != null)
                            {
                                curnode.InnerText = param.Scale.ToString();
                            }

                            curnode = null;
                            curnode = createAndAppendNode(xdoc, "PARM_MODE", xcolnode);
                            if (curnode != null)
                            {
                                curnode.InnerText = param.Mode.ToString();
                            }

                            curnode = null;
                            curnode = createAndAppendNode(xdoc, "COMMENT", xcolnode);
                            if (curnode != null)
                            {
                                curnode.InnerText = param.Comment;
                            }
                            curnode = null;
                            curnode = createAndAppendNode(xdoc, "PRECISION", xcolnode);
                            if (curnode != null)
                            {
                                curnode.InnerText = param.Precision.ToString();
                            }

                            curnode = null;
                            curnode = createAndAppendNode(xdoc, "UNITS", xcolnode);
                            // A null Units leaves an empty UNITS element, so null and empty
                            // serialize the same way.
                            if (curnode != null && param.Units != null)
                            {
                                curnode.InnerText = param.Units;
                            }

                            curnode = null;
                            curnode = createAndAppendNode(xdoc, "ISBINARYDATA", xcolnode);
                            if (curnode != null)
                            {
                                curnode.InnerText = param.IsBinaryData.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceError, "Error in GetXML for Table Columns");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceError, e.Message);
                VsaiDB2Trace.FncData(386, 1, "Error in GetXML for Table Columns");
                VsaiDB2Trace.FncData(386, 2, e.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceInfo);

        }

        //
        // Method to read the SQLbody of a function and return it as a string.
        //
        public override string GetDefaultSQLbody()
        {
            string sql = null;
            string sqlBody = "";

            DataConn dcon = this.Parent as DataConn;
            if (dcon == null)
            {
                sql = defaultSQL();
            }
            else
            {
                // IDS connections take their own template and skip both the platform lookup and
                // the wrapping below.
                if (dcon != null &&
                    dcon.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.PROVIDER_FEATURE_IDS))
                {
                    sqlBody = GetDefaultSQLbody_IDS(); ;
                    return sqlBody;
                }
                else
                {
                    if (dcon.DbPlatformName == null || dcon.DbPlatformName.Trim().Length == 0)
                    {
                        sql = defaultSQL();
                    }
                    else
                    {
                        DbPlatformName platfrmName = DbPlatformName.NONE;
                        if (dcon.DbPlatformName.Trim().Equals(DbPlatformName.OS390.ToString()))
                        {
                            platfrmName = DbPlatformName.OS390;
                        }
                        else if (dcon.DbPlatformName.Trim().Equals(DbPlatformName.AS400.ToString()))
                        {
                            platfrmName = DbPlatformName.AS400;
                        }
                        // The platform stays UNKNOWN unless the name matches Os390 or AS400
                        // exactly. A user default script is prefixed with "RETURN"; the built-in
                        // default already starts with it.
                        if (!UserSettingsUtil.getDefaultScript(platfrmName, ObjectType.UDF, out sql))
                        {
                            sql = defaultSQL();
                        }
                        else
                        {
                            sql = "RETURN " + sql;
                        }
                    }
                }
            }

            //
            // For createing new Function object -  add the additional syntax
            //
            if (OS390Platform || AS400Platform)
            {
                // Version 7 on these platforms gets the bare statement without the banner comment.
                // Every other version gets the banner, and only the remaining platforms get the
                // BEGIN ATOMIC block.
                if (dcon.DbPlatformVersion.Equals("DB_VERSION_7"))
                {
                    sqlBody = sql + ";";
                }
                else
                {
                    string templateString;
                    templateString = "------------------------------------------------------------------------\r\n-- " +
                    "User Defined Function \r\n------------------------------------------------------------------------\r\n" +
                  sql + ";";
                    sqlBody = templateString;
                }
            }
            else
            {
                string templateString;
                templateString = "------------------------------------------------------------------------\r\n-- " +
                "User Defined Function \r\n------------------------------------------------------------------------\r\n" +
                "F1: BEGIN ATOMIC\r\n--\r\n" + sql + ";\r\n" + "END";
                sqlBody = templateString;
            }
            return sqlBody;
        }

        //
        // Returns the header of the function, SCHEMA.NAME( type, ...), with the parameter
        // types as the IDS declaration of its connection writes them.
        //
        public string GetFunctionHeader()
        {
            string validationErrStr;
            DataConn dcon = this.Parent as DataConn;
            return SetParamDeclForIDS(dcon == null ? null : dcon.VsConnInst, out validationErrStr);
        }

        //
        //Returns a default body for a new IDS function
        //
        public string GetDefaultSQLbody_IDS()
        {
            //sql function will have the following format:
            //
            //
            //------------------------------------------------------------------------
            //-- User Defined Function
            //------------------------------------------------------------------------
            // ON EXCEPTION 
            // EXECUTE FUNCTION 
            // EXECUTE PROCEDURE 
            //
            //
            //Body of the function


            string templateString;

            // The template ends with ";\r\n" after the default statements and has no BEGIN/END
            // block.
            templateString = "------------------------------------------------------------------------\r\n-- " +
             "User Defined Function \r\n------------------------------------------------------------------------\r\n" +
             "-- ON EXCEPTION \r\n-- EXECUTE FUNCTION \r\n-- EXECUTE PROCEDURE \r\n" +
           this.defaultSQL_IDS() + ";\r\n";
            return templateString;
        }

        private string defaultSQL_IDS()
        {
            return "DEFINE x int;\r\nselect tabid into x from systables where tabname = 'systables';\r\nRETURN x";
        }

        private string defaultSQL()
        {
            string retString;
            if (OS390Platform || AS400Platform)
            {
                retString = "RETURN ABS(-10)";
            }
            else
            {
                if (LUWPlatform)
                {
                    retString = "RETURN SELECT COUNT(*) FROM SYSIBM.SYSTABLES AS TABLES";
                }
                else
                {
                    retString = "RETURN ABS(-10)";
                }
            }

            return retString;
        }

        //
        // PRIVILEGE Methods
        //
        public override void SetPrivilegesSetXML(string xml, DesignerOpenMode mode)
        {
            try
            {
                if (xml == null || xml.Trim().Length == 0)
                {
                    return;
                }

                // Loading replaces the privilege list rather than merging into it. Null or blank
                // XML leaves the current list untouched.
                if (ListOfPrivileges != null && ListOfPrivileges.Count > 0)
                {
                    ListOfPrivileges.Clear();
                }
                XmlDocument xdocres = new XmlDocument();
                xdocres.LoadXml(xml);
                XmlNodeList lsprivres = xdocres.SelectNodes("PRIVILEGEROUTINES/PRIVILEGEROUTINE");

                IEnumerator enumer = lsprivres.GetEnumerator();

                XmlNode xnode = null;

                while (enumer.MoveNext())
                {
                    XmlNode ocur = enumer.Current as XmlNode;
                    if (ocur != null)
                    {
                        Privilege opriv = new Privilege();
                        SortedList oprivs = new SortedList();
                        string granteeType = "";
                        xnode = null;
                        xnode = ocur.SelectSingleNode("GRANTEE");
                        if (xnode != null)
                        {
                            string strauth = xnode.InnerXml;
                            // PUBLIC is kept literal; other grantees are formatted as model
                            // identifiers.
                            if (strauth.Trim().Equals("PUBLIC"))
                            {
                                opriv.AuthName = strauth;
                            }
                            else
                            {
                                opriv.AuthName = SQLIdentifierFormatter.FormatModelIdentifier(strauth);
                            }
                        }

                        //
                        // Get privileges
                        //
                        xnode = null;
                        {
                            // EXECUTE is the only privilege read for routines and is stored under
                            // the key "Execute".
                            xnode = ocur.SelectSingleNode("Execute".ToUpperInvariant());
                            if (xnode != null)
                            {
                                oprivs.Add("Execute", translateToPrivilegeValue(xnode.InnerXml));
                            }
                        }
                        opriv.Privileges = oprivs;
                        //
                        // Get Privilege Owner (whether it is user or authid)
                        // 
                        xnode = null;
                        xnode = ocur.SelectSingleNode("GRANTEETYPE");
                        if (xnode != null)
                        {
                            granteeType = xnode.InnerXml.ToString();
                        }

                        // A grantee type of "U" or a missing one means a user; any other value
                        // means a group or role.
                        if (granteeType.Trim().ToUpperInvariant().Equals("U") ||
                            granteeType.Trim().ToUpperInvariant().Equals(""))
                        {
                            opriv.IsUser = true;
                        }
                        else
                        {
                            opriv.IsUser = false;
                        }

                        opriv.IsDeleted = false;
                        // In edit mode the loaded privileges are flagged as unchanged, which gives
                        // the baseline for the grant and revoke delta.
                        if (mode == DesignerOpenMode.EDIT)
                        {
                            opriv.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();
                        }

                        ListOfPrivileges.Add(opriv);
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_STOREDPROCEDURE).TraceError, "Error in setting xml for Privileges");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_STOREDPROCEDURE).TraceError, e.Message);
                VsaiDB2Trace.FncData(385, 1, "Error in setting xml for Privileges");
                VsaiDB2Trace.FncData(385, 2, e.StackTrace);
            }
        }
        private string translateToPrivilegeValue(string value)
        {
            if (value == null)
            {
                return null;
            }

            // "Y" and "N" map to the localized yes and no values. Any other non-null value, blank
            // included, is treated as grantable.
            if (value.Trim().ToUpperInvariant().Equals("Y"))
            {
                return (global::IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_YES"));
            }
            else if (value.Trim().ToUpperInvariant().Equals("N"))
            {
                return (global::IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_NO"));
            }
            else
            {
                return (global::IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_GRANT"));
            }
        }

        public override System.Collections.ArrayList GetPrivileges()
        {
            DataConn con;
            con = (DataConn)Parent;
            // Privileges are listed only when the connection and its feature list exist; otherwise
            // this returns null.
            if (con != null && con.VsConnInst != null && con.VsConnInst.ListOfFeatures != null)
            {
                return con.VsConnInst.PrivilegeRoutineObjectProvider.GetPrivileges();
            }

            return null;
        }

        //
        // Routine to parse the XML and set the object data members.
        //
        public override void SetXML(string xml)
        {
            SetFunctionXML(xml, DesignerOpenMode.EDIT);
        }
        //
        ////Method to handle IDS functions
        //
        public void SetIDSFunctionXML(string xml, DesignerOpenMode mode)
        {

            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceInfo);
                VsaiDB2Trace.FncEntry(384);
                if (xml == null || xml.Trim().Length == 0)
                {
                    return;
                }

                DataConn dataConnection = (DataConn)this.Parent;
                if (dataConnection == null || dataConnection.VsConnInst == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_STOREDPROCEDURE).TraceError, "Cannot set procedure's xml, since dataConnection is null");
                    VsaiDB2Trace.FncData(384, 1, "Cannot set procedure's xml, since dataConnection is null");
                    return;
                }

                SQLBody = "";
                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(xml);
                // The IDS catalog may deliver element names in lower case, so each read retries
                // with the lower-case name.
                XmlNode curnode = xdoc.SelectSingleNode("NewDataSet/UDF/FUNCNAME");
                if (curnode == null)
                {
                    curnode = xdoc.SelectSingleNode("NewDataSet/UDF/funcname");
                }
                if (curnode != null)
                {
                    Name = curnode.InnerXml;
                }
                curnode = null;

                curnode = xdoc.SelectSingleNode("NewDataSet/UDF/FUNCSCHEMA");
                if (curnode == null)
                {
                    curnode = xdoc.SelectSingleNode("NewDataSet/UDF/funcshema");
                }
                if (curnode != null)
                {
                    SchemaName = curnode.InnerXml;
                }
                curnode = null;

                curnode = xdoc.SelectSingleNode("NewDataSet/UDF/SPECIFICNAME");
                if (curnode == null)
                {
                    curnode = xdoc.SelectSingleNode("NewDataSet/UDF/specificname");
                }
                if (curnode != null)
                {
                    SpecificName = curnode.InnerXml;
                }

                // IDS functions are always treated as SQL language.
                m_language = "SQL";

                Name = SQLIdentifierFormatter.FormatModelIdentifier(Name);
                m_specificName = SQLIdentifierFormatter.FormatModelIdentifier(SpecificName);
                SchemaName = SQLIdentifierFormatter.FormatModelIdentifier(SchemaName);
                try
                {

                    curnode = xdoc.SelectSingleNode("NewDataSet/UDF/TYPE");

                    // A missing TYPE node throws a NullReferenceException here, and the catch
                    // falls back to Scalar. Any TYPE other than "S" means Table.
                    if (curnode.InnerXml.Equals("S"))
                    {
                        m_outputType = "Scalar";
                    }
                    else
                    {
                        m_outputType = "Table";
                    }
                }
                catch
                {
                    m_outputType = "Scalar";
                }

                XmlNodeList lsCols =
                        xdoc.SelectNodes("//COLUMN");

                SortedList slInputParam = new SortedList();
                SortedList slReturnCols = new SortedList();

                // Any failure while reading columns is swallowed, and the lists built so far are
                // still assigned below.
                try
                {
                    foreach (XmlNode xmlNode in lsCols)
                    {
                        Parameter param = new Parameter(dataConnection.VsConnInst,false);
                        param.SetXML(xmlNode);
                        List<string> supportedTypes = dataConnection.VsConnInst.GetSupportedDataTypes();
                        // Unsupported type names are formatted as identifiers. LONG VARCHAR,
                        // CHARACTER and LONG VARGRAPHIC are exempt and are matched
                        // case-insensitively.
                        if(!supportedTypes.Contains(param.DataType)  &&
                        String.Compare(param.DataType,VSDataType.SQL_TYPE_LONGVARCHAR,true)
                        != 0 && String.Compare(param.DataType,VSDataType.SQL_TYPE_CHARACTER,true) !=0 && String.Compare(param.DataType,VSDataType.SQL_TYPE_LONGVARGRAPHIC,true) != 0 )
                         	{
                         		param.DataType =
                         					SQLIdentifierFormatter.FormatModelIdentifier(param.DataType);
                         	}
                             String rowtype =                                        IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(xmlNode, "ROWTYPE");
                        if (rowtype == null)
                        {
                            rowtype = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(xmlNode, "rowtype");
                        }
                        if (rowtype != null)
                        {
                            // The IDS catalog marks inputs as "P" or "IN" and return columns as
                            // "R". Other or missing rowtypes are dropped, and a duplicate ColNo
                            // keeps the first column.
                            if (rowtype.Equals("P") || rowtype.Equals("IN"))
                            {
                                if (!slInputParam.ContainsKey(param.ColNo))
                                {
                                    slInputParam.Add(param.ColNo, param);
                                }
                            }
                            else if (rowtype.Equals("R"))
                            {
                                if (!slReturnCols.ContainsKey(param.ColNo))
                                {
                                    slReturnCols.Add(param.ColNo, param);
                                }
                            }
                        }
                       
                    }
                }
                catch
                {
                }
                
                ParamList = slInputParam;
                ReturnTypeList = slReturnCols;
                IBM.Data.Tools.Provider.Common.VSFunc func = dataConnection.VsConnInst.FuncFolderProvider;
                {
                    XmlNode xnode = xdoc.SelectSingleNode("NewDataSet/UDF/PRIVILEGEROUTINES");
                    string strpermissions = "";
                    if (xnode != null)
                    {
                        strpermissions = xnode.OuterXml;
                        SetPrivilegesSetXML(strpermissions, mode);
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceError, "Error in SetXML for FN ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceError, e.Message);
                VsaiDB2Trace.FncData(384, 2, "Error in SetXML for FN ");
                VsaiDB2Trace.FncData(384, 3, e.StackTrace);
            }

            if (mode == DesignerOpenMode.CLONE)
            {
                RenameObjectsForClone();
            }


            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceInfo);

        }

        //
        // Routine to parse the XML and set the object data members.
        //
        public void SetFunctionXML(string xml, DesignerOpenMode mode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceInfo);
                VsaiDB2Trace.FncEntry(383);
                if (xml == null || xml.Trim().Length == 0)
                {
                    return;
                }

                DataConn dataConnection = (DataConn)this.Parent;
                if (dataConnection == null || dataConnection.VsConnInst == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_STOREDPROCEDURE).TraceError, "Cannot set procedure's xml, since dataConnection is null");
                    VsaiDB2Trace.FncData(383, 1, "Cannot set procedure's xml, since dataConnection is null");
                    return;
                }

                // The body is cleared first so that a source lookup that fails leaves an empty
                // body rather than the default template.
                SQLBody = "";
                System.Xml.XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(xml);
                XmlNode curnode = xdoc.SelectSingleNode("NewDataSet/UDF/FUNCNAME");
                if (curnode != null)
                {
                    Name = curnode.InnerXml;
                }
                curnode = null;

                curnode = xdoc.SelectSingleNode("NewDataSet/UDF/FUNCSCHEMA");
                if (curnode != null)
                {
                    SchemaName = curnode.InnerXml;
                }
                curnode = null;

                curnode = xdoc.SelectSingleNode("NewDataSet/UDF/REMARKS");
                if (curnode != null)
                {
                    Comment = curnode.InnerXml;
                }
                curnode = null;

                curnode = xdoc.SelectSingleNode("NewDataSet/UDF/SPECIFICNAME");
                if (curnode != null)
                {
                    SpecificName = curnode.InnerXml;
                }
                // The existing m_externalName is only rewrapped when it is already non-empty.
                // curnode here is the SPECIFICNAME node or null at this point.
                if (dataConnection.DbPlatformName.ToUpperInvariant() == "OS390" ||
                    dataConnection.DbPlatformName.ToUpperInvariant() == "AS400")
                {
                    if (m_externalName != null && m_externalName.Length > 0)
                    {
                        m_externalName = "'" + IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(curnode, "IMPLEMENTATION") + "'";
                    }
                }
                // On AS400 the language comes from a LANGUAGE child of the same node and defaults
                // to "SQL" when that child is absent.
                if (dataConnection.DbPlatformName.ToUpperInvariant() == "AS400")
                {
                    m_language = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(curnode, "LANGUAGE");
                    if (m_language == null)
                    {
                        m_language = "SQL";
                    }
                }

                // Have the committed function's modname here
                curnode = xdoc.SelectSingleNode("NewDataSet/UDF/MODULENAME");
                if (curnode != null)
                {
                    ModuleName = curnode.InnerXml;
                }

                // Identifiers are normalised only after all raw reads, so SpecificName stays
                // unformatted while m_specificName holds the formatted copy that GetXML writes.
                Name = SQLIdentifierFormatter.FormatModelIdentifier(Name);
                m_specificName = SQLIdentifierFormatter.FormatModelIdentifier(SpecificName);
                SchemaName = SQLIdentifierFormatter.FormatModelIdentifier(SchemaName);

                try
                {
                    curnode = null;
                    curnode = xdoc.SelectSingleNode("NewDataSet/UDF/TYPE");
                    if (curnode != null &&
                        curnode.InnerXml.Trim().Equals("T"))
                    {
                        m_outputType = "Table";
                    }
                    else
                    {
                        m_outputType = "Scalar";
                    }
                }
                catch
                {
                    m_outputType = "Scalar";
                }

                XmlNodeList lsCols = null;
                lsCols = xdoc.SelectNodes("//COLUMN");
                // SelectNodes never returns null, so this fallback is not taken. An empty match
                // simply leaves both parameter lists empty.
                if (curnode != null && lsCols == null)
                {
                    lsCols = curnode.SelectNodes("COLUMNS/COLUMN");
                }

                SortedList slInputParam = new SortedList();
                SortedList slReturnCols = new SortedList();


                foreach (XmlNode xmlNode in lsCols)
                {
                    Parameter param = new Parameter(dataConnection.VsConnInst,false);
                    param.SetXML(xmlNode);
                    List<string> supportedTypes = dataConnection.VsConnInst.GetSupportedDataTypes();
                        if(!supportedTypes.Contains(param.DataType)  &&
                         String.Compare(param.DataType,VSDataType.SQL_TYPE_LONGVARCHAR,true)
                        != 0 && String.Compare(param.DataType,VSDataType.SQL_TYPE_CHARACTER,true) !=0 && String.Compare(param.DataType,VSDataType.SQL_TYPE_LONGVARGRAPHIC,true) != 0 )
                         	{
                         		param.DataType =
                         					SQLIdentifierFormatter.FormatModelIdentifier(param.DataType);
                         	}
                    String rowtype = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(xmlNode, "ROWTYPE");
                        if (rowtype == null)
                        {
                            rowtype = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(xmlNode, "rowtype");
                        }
                    // Only rowtype "P" counts as an input parameter here. Every other value, "IN"
                    // included, goes to the return columns. A null rowtype throws and aborts the
                    // load, unlike the IDS path, which skips such columns.
                    if (rowtype.Equals("P"))
                    {
                        if (!slInputParam.ContainsKey(param.ColNo))
                        {
                            slInputParam.Add(param.ColNo, param);
                        }
                    }
                    else
                    {
                        if (!slReturnCols.ContainsKey(param.ColNo))
                        {
                            slReturnCols.Add(param.ColNo, param);
                        }
                    }
                }
                ParamList = slInputParam;
                ReturnTypeList = slReturnCols;
                {
                    IBM.Data.Tools.Provider.Common.VSFunc func = dataConnection.VsConnInst.FuncFolderProvider;
                    {
                        {
                            string strresultsource = "";
                            if (dataConnection.DbPlatformName.ToUpperInvariant() == "OS390")
                            {
                                strresultsource = func.GetRoutineSource(SchemaName, SQLIdentifierFormatter.FormatModelIdentifier(SpecificName), Name, true);

                            }
                            else if (dataConnection.DbPlatformName.ToUpperInvariant() == "AS400")
                            {
                                strresultsource = func.GetRoutineSource(SchemaName, Name, Name);
                            }
                            else
                            {
                                try
                                {
                                    string modName = null;
                                    if (ModuleName != null && ModuleName.Trim().Length > 0)
                                    {
                                        // Quotes are replaced with spaces and trimmed so that the
                                        // module-qualified name keeps only the bare schema. For
                                        // example, "\"S1\"" with module M becomes "S1.M".
                                        modName = SchemaName.Replace("\"", " ").Trim() + "." + ModuleName;
                                    }
                                    else
                                    {
                                        modName = SchemaName;
                                    }
                                    strresultsource = func.GetRoutineSource(modName, SQLIdentifierFormatter.FormatModelIdentifier(SpecificName), SQLIdentifierFormatter.FormatModelIdentifier(Name));
                                }
                                catch
                                {
                                }
                            }
                            {


                                try
                                {
                                    if (strresultsource != null && strresultsource.Length > 0)
                                    {
                                        string strData = null;
                                        try
                                        {
                                            // The provider may return either a path to a file
                                            // holding the routine text or the text itself. A
                                            // failed read is taken to mean the text was returned
                                            // directly.
                                            strData = System.IO.File.ReadAllText(strresultsource);
                                        }
                                        catch
                                        {
                                            strData = strresultsource;
                                        }
                                        if (dataConnection.DbPlatformName.ToUpperInvariant() == "OS390")
                                        {
                                            // On OS390 a line break is put before the first
                                            // "SPECIFIC" so that the clause starts on its own line
                                            // in the body.
                                            if (strData.IndexOf("SPECIFIC") >= 0)
                                                strData = strData.Insert(strData.IndexOf("SPECIFIC"), "\r\n");
                                        }
                                        SQLBody = strData;
                                        if (dataConnection.DbPlatformName.ToUpperInvariant() == "AS400")
                                        {
                                            string inputParams;
                                            m_returnsClause = "RETURNS " + GetReturnType(dataConnection.VsConnInst, out inputParams).Trim();
                                        }
                                        else
                                        {
                                            // The RETURNS clause is cut from the routine text up
                                            // to the next line break or the end of the text.
                                            // Without "RETURNS" the clause is left as it is.
                                            int retpos = strData.IndexOf("RETURNS");
                                            if (retpos >= 0)
                                            {
                                                int endpos = strData.IndexOf("\n", retpos);
                                                if (endpos < 0)
                                                {
                                                    endpos = strData.Length;
                                                }
                                                m_returnsClause = strData.Substring(retpos, endpos - retpos).Trim();
                                            }
                                        }
                                    }
                                }
                                catch (System.IO.IOException er)
                                {
                                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_STOREDPROCEDURE).TraceError, "Error in SetXML for SP - Cannot read SQL Body ");
                                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_STOREDPROCEDURE).TraceError, er.Message);
                                    VsaiDB2Trace.FncData(383, 2, "Error in SetXML for SP - Cannot read SQL Body ");
                                    VsaiDB2Trace.FncData(383, 3, er.StackTrace);
                                }
                            }

                            XmlNode xnode = xdoc.SelectSingleNode("NewDataSet/UDF/PRIVILEGEROUTINES");
                            string strpermissions = "";
                            if (xnode != null)
                            {
                                strpermissions = xnode.OuterXml;
                                SetPrivilegesSetXML(strpermissions, mode);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceError, "Error in SetXML for FN ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceError, e.Message);
                VsaiDB2Trace.FncData(383, 4, "Error in SetXML for FN ");
                VsaiDB2Trace.FncData(383, 5, e.StackTrace);
            }

            // The clone rename runs even when loading failed or returned early. Name and
            // SpecificName must therefore be non-null by then, or Replace throws.
            if (mode == DesignerOpenMode.CLONE)
            {
                RenameObjectsForClone();
            }


            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJ_FUNCTION).TraceInfo);
        }

        public override Core Clone()
        {

            Function objClone = base.Clone() as Function;
            if (objClone == null)
                return null;

            return objClone;
        }

        /// <summary>
        /// Name and SpecificName must be non-null, or Replace throws.
        /// </summary>
        public void RenameObjectsForClone()
        {
            //
            // Method will rename all the objects for clone operation.
            //
            Int32 iTmp = m_CloneNum++;
            // Quotes are stripped before the suffix is appended, then the name is reformatted. For
            // example, with m_CloneNum at 3, FN becomes FN3 and the counter moves to 4. The
            // counter is static, so suffixes keep increasing across all functions in the process.
            Name = Name.Replace("\"", "") + iTmp.ToString();
            SpecificName = SpecificName.Replace("\"", "") + iTmp.ToString();
            Name = SQLIdentifierFormatter.FormatModelIdentifier(Name);
            SpecificName = SQLIdentifierFormatter.FormatModelIdentifier(SpecificName);
        }

        //
        // Methods to check if there are modifications to the object
        //
        public bool isFNDirty(Function fn)
        {
            if (fn == null)
                return false;
            // Dirty detection compares the serialized XML of the original and the current object
            // exactly and case-sensitively. Any field that GetXML omits, such as the body, cannot
            // mark the object dirty here.
            string strObj = fn.GetXML();
            string strControl = GetXML();
            if (string.Compare(strObj, strControl, false) != 0)
                return true;
            return false;
        }
        //
        // isDirty to be used in performance work (w/ tabbed view)
        //
        public bool isFNDirty_perf(Function fn, Boolean[] viewActivated)
        {
            if (fn == null)
                return false;
            // Both sides are serialized with the same view flags, so views that were never opened
            // drop out of the comparison.
            string strObj = fn.GetXML_perf(viewActivated);
            string strControl = GetXML_perf(viewActivated);
            if (string.Compare(strObj, strControl, false) != 0)
                return true;
            return false;
        }

    }
}
