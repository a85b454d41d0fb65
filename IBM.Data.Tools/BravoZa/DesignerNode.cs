/*
 * Models one user-defined function inside a data connection and moves it between XML, generated
 * SQL text and the server. The apply methods parse a catalog XML description into name, schema,
 * specific name, parameter and output lists, return clause, body and execute privileges, then pass
 * the privilege fragment to OpenDesigner. GetXML2 and GetParameterXML write the edited state back
 * to an XML string. IsDirty compares that string with a saved copy and also checks for privilege
 * grant/revoke differences. Create, Alter, Drop and the property-page methods all cast Parent to
 * DataConn and hand off to its connection's function folder provider, so the node must sit under a
 * DataConn before any of them is called.
 */
namespace IBM.Data.Tools.BravoZa
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using IBM.Data.Tools.DataType.Common;
    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.Property;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Utilities.Common;

    [Guid("ADE4FCBF-A685-45a8-ABDB-3BDB99DCCB3A")]
    public class DesignerNode : Routine, IFunction
    {
        /// <summary>
        /// Shared by every instance and starting at 1. Each EnsureUniqueName call takes the current
        /// value as a suffix and then increments it, so successive new functions get 1, 2, 3 and so
        /// on.
        /// </summary>
        public static int NameSuffixCounter = 1;

        public bool IsDeterministic;
        /// <summary>
        /// Distinct from the private specificName2. GetXML2 writes this public field as
        /// SPECIFICNAME, and the apply methods set it from the formatted value of schemaName.
        /// </summary>
        public string SpecificName2;
        /// <summary>
        /// Holds text starting with "RETURNS". The apply methods fill it from the line of the
        /// routine source that begins with that keyword or, on AS400, from GetInvocationText.
        /// </summary>
        public string ReturnsClause;
        public string Language2;
        /// <summary>
        /// On OS390 and AS400 the apply step replaces a non-empty value with the IMPLEMENTATION
        /// value wrapped in single quotes. GetXML2 writes it as EXTERNAL_NAME.
        /// </summary>
        public string ExternalName;
        public string BodyText;
        public string SourceText;
        public string Remarks2;
        public string Comment;
        public string Definer;
        public string Tag;
        public string Author;
        /// <summary>
        /// Set to "Scalar" when the TYPE value read from the catalog XML is "S", and to "Table" for
        /// any other value. It is also "Scalar" when that lookup throws.
        /// </summary>
        public string RoutineKind;
        public bool IsSystemDefined;
        /// <summary>
        /// Holds the catalog SPECIFICNAME value, which EnsureUniqueName also suffixes. It is
        /// written through SetSchemaName and read back through IsPlatform2.
        /// </summary>
        private string schemaName;
        /// <summary>
        /// Holds the catalog REMARKS value read by ApplyProcedureXml. HasChangedFrom compares this
        /// field between the saved and the edited copy.
        /// </summary>
        private string specificName2;

        #region Constructors
        public DesignerNode()
            : base()
        {
        }

        /// <summary>
        /// Builds from another Core through the base constructor, then stores the default body from
        /// GetBodyText through SetLanguage. GetBodyText reads Parent, so the body variant depends
        /// on the parent the node holds at this point.
        /// </summary>
        public DesignerNode(Core o) :
            base(o)
        {
            this.SetLanguage(this.GetBodyText());
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Hides the base member of the same name. Within this class this.IsPlatform2() yields the
        /// stored specific-name string, while base.IsPlatform2() reaches the base member used as a
        /// platform test in GetBodyText and GetSQLBody.
        /// </summary>
        public new string IsPlatform2()
        {
            return this.schemaName;
        }

        public void SetSchemaName(string value)
        {
            this.schemaName = value;
        }

        /// <summary>
        /// Hides the base member likewise and returns the REMARKS value stored in specificName2.
        /// </summary>
        public new string IsPlatform3()
        {
            return this.specificName2;
        }

        public void SetSpecificName2(string value)
        {
            this.specificName2 = value;
        }
        #endregion

        #region Server operations
        /// <summary>
        /// Passes the node and the prepared DDL to the function folder provider of the parent
        /// connection and returns its integer result unchanged. Parent must be a DataConn with a
        /// connection instance.
        /// </summary>
        public override int Create(string strDdl)
        {
            return ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.ExecuteCreateObject(this, strDdl);
        }

        /// <summary>
        /// The old object is cast to IFunction before it is passed on, so the saved copy given here
        /// must implement that interface.
        /// </summary>
        public override int Alter(IServerCore oldObject, string strDdl)
        {
            return ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.ExecuteAlterObject(this, (IFunction)oldObject, strDdl);
        }

        public override int Drop(string strDdl)
        {
            return ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.ExecuteDropObject(this, strDdl);
        }
        #endregion

        #region Property pages
        /// <summary>
        /// Returns the provider's parameter property object as it stands, without building or
        /// initializing it first.
        /// </summary>
        public override UIPropertyClass Outputs()
        {
            return ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.UIParamPropertiesInst;
        }

        public override UIPropertyClass GetUIProperties()
        {
            return ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.UIPropertiesInst;
        }

        /// <summary>
        /// The create call builds the object inside the provider, and the method then reads it back
        /// from UIParamPropertiesInst.
        /// </summary>
        public override UIPropertyClass CreateParamProperties()
        {
            ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.CreateUIParamPropertyInst();
            return ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Asks the provider to build scalar return-type properties, then returns
        /// UIParamPropertiesInst. Callers therefore get whatever the create call left in that
        /// provider field.
        /// </summary>
        public UIPropertyClass CreateScalarReturnProperties()
        {
            ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.CreateUIScalarRtnTypePropertyInst();
            return ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Same pattern as the scalar variant, except that the provider is first asked for table
        /// return-type properties.
        /// </summary>
        public UIPropertyClass CreateTableReturnProperties()
        {
            ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.CreateUITableRtnTypePropertyInst();
            return ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Lets the provider fill its parameter property object from this node before handing it
        /// back.
        /// </summary>
        public override UIPropertyClass InitParamProperties()
        {
            ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.InitializeUIParamPropertyInst(this);
            return ((DataConn)this.Parent).VsConnInst.FuncFolderProvider.UIParamPropertiesInst;
        }
        #endregion

        #region IsDirty() method
        /// <summary>
        /// Checks run in this order: base state, generated XML, REMARKS value, then privilege
        /// statements, which are the only check that needs a connection. A null saved copy leaves
        /// nothing to compare, so the node counts as clean unless the base says otherwise.
        /// </summary>
        public override bool IsDirty(Core o)
        {
            try
            {
                if (base.IsDirty(o))
                {
                    return true;
                }

                if (o == null)
                {
                    return false;
                }

                // When o is not a DesignerNode, original is null, and IsSameAs returns false for
                // it.
                DesignerNode original = o as DesignerNode;
                // IsSameAs yields true when the two generated XML strings differ, so a true result
                // here means a modelled property changed.
                if (this.IsSameAs(original))
                {
                    return true;
                }

                if (this.HasChangedFrom(original))
                {
                    return true;
                }

                // Without a connection no grant/revoke text can be produced, so any remaining
                // difference is ignored and the node counts as clean.
                DataConn conn = (DataConn)this.Parent;
                if (conn == null || conn.VsConnInst == null)
                {
                    return false;
                }

                // The provider turns the saved and edited privilege lists into GRANT/REVOKE text.
                // Any non-blank statement means privileges changed, so the node is dirty.
                string strGrantRevoke = conn.VsConnInst.PrivilegeRoutineObjectProvider.GetGrantRevokeStatement(original.Privileges, this.Privileges, original);
                if (strGrantRevoke == null || strGrantRevoke.Trim().Length == 0)
                {
                    return false;
                }

                return true;
            }
            catch (VSCreateDDLException e)
            {
                // A DDL generation failure is logged with its stack trace and the node is reported
                // dirty.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceError, e.StackTrace);
                return true;
            }
            catch (Exception e)
            {
                // Any other failure is logged and the node is reported as not dirty.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceError, "Error in isDirtyMethod:" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Compares only the REMARKS value held in specificName2. Other fields are covered by the
        /// XML comparison in IsSameAs.
        /// </summary>
        public bool HasChangedFrom(DesignerNode original)
        {
            return UIUtilities.IsPropertyChanged(original.IsPlatform3(), this.IsPlatform3());
        }
        #endregion

        #region GetXML2() method
        /// <summary>
        /// Builds NewDataSet/Function with one child per field in a fixed order and returns its
        /// OuterXml. IsSameAs compares these strings case-sensitively, so changing element order or
        /// content changes what counts as modified.
        /// </summary>
        public override string GetXML2()
        {
            string XmlStr = "";
            XmlDocument doc = new XmlDocument();
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_DLG).TraceInfo);

                XmlElement root = doc.CreateElement("NewDataSet");
                doc.AppendChild(root);

                XmlNode ChildNode = null;
                ChildNode = createAndAppendNode(doc, "Function", root);

                if (ChildNode == null)
                {
                    return XmlStr;
                }

                XmlNode WorkNode = null;

                WorkNode = createAndAppendNode(doc, "FNNAME", ChildNode);
                if (WorkNode != null)
                {
                    WorkNode.InnerText = this.Name;
                }

                WorkNode = null;
                WorkNode = createAndAppendNode(doc, "RETURNS_CLAUSE", ChildNode);
                if (WorkNode != null)
                {
                    WorkNode.InnerText = this.ReturnsClause;
                }

                WorkNode = null;
                WorkNode = createAndAppendNode(doc, "SPECIFICNAME", ChildNode);
                if (WorkNode != null)
                {
                    WorkNode.InnerText = this.SpecificName2;
                }

                WorkNode = null;
                WorkNode = createAndAppendNode(doc, "FUNCSCHEMA", ChildNode);
                if (WorkNode != null)
                {
                    WorkNode.InnerText = this.Schema;
                }

                WorkNode = null;
                // DEFINER is written from Schema, the same value as FUNCSCHEMA, and not from the
                // Definer field.
                WorkNode = createAndAppendNode(doc, "DEFINER", ChildNode);
                if (WorkNode != null)
                {
                    WorkNode.InnerText = this.Schema;
                }

                WorkNode = null;
                // The count is the number of entries in GetDependencies(). This includes entries
                // that are not Parameter objects, which produce empty COLUMN elements.
                WorkNode = createAndAppendNode(doc, "PARM_COUNT", ChildNode);
                if (WorkNode != null)
                {
                    WorkNode.InnerText = this.GetDependencies().Count.ToString();
                }

                // The COLUMNS element is inserted here so that it sits between PARM_COUNT and
                // LANGUAGE in the output.
                GetParameterXML(doc, ChildNode);

                WorkNode = null;
                WorkNode = createAndAppendNode(doc, "LANGUAGE", ChildNode);
                if (WorkNode != null)
                {
                    WorkNode.InnerText = this.Language2;
                }

                WorkNode = null;
                WorkNode = createAndAppendNode(doc, "EXTERNAL_NAME", ChildNode);
                if (WorkNode != null)
                {
                    WorkNode.InnerText = this.ExternalName;
                }

                // Only reached when every step above succeeded. Any exception leaves XmlStr as the
                // empty string it started as.
                XmlStr = doc.OuterXml;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_DLF).TraceError, "Error in GetXML for Table");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_DLF).TraceError, e.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_DLF).TraceInfo);
            return XmlStr;
        }
        #endregion

        #region GetParameterXML() method
        /// <summary>
        /// Appends one COLUMN per dependency entry under a single COLUMNS element. A null or empty
        /// dependency collection adds no COLUMNS element at all. An exception is logged and stops
        /// the loop, leaving the columns written so far in the document, and GetXML2 then carries
        /// on with the remaining elements.
        /// </summary>
        void GetParameterXML(XmlDocument doc, XmlNode RootNode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceInfo);
                if (this.GetDependencies() == null)
                {
                    return;
                }

                if (this.GetDependencies().Count == 0)
                {
                    return;
                }

                // Entries are visited in the order of the collection's Keys, and each key doubles
                // as the ORDINAL value; for example, key 2 writes ORDINAL 2.
                IEnumerator enumerator = this.GetDependencies().Keys.GetEnumerator();

                XmlNode parameterListNode = createAndAppendNode(doc, "COLUMNS", RootNode);

                if (parameterListNode != null)
                {
                    XmlNode parameterNode = null;
                    Parameter parameter = null;

                    while (enumerator.MoveNext())
                    {
                        // The COLUMN element is appended before the Parameter check, so a
                        // non-Parameter entry still leaves an empty COLUMN in the output.
                        parameterNode = createAndAppendNode(doc, "COLUMN", parameterListNode);
                        parameter = this.GetDependencies()[enumerator.Current] as Parameter;
                        if (parameter == null || parameterNode == null)
                        {
                            continue;
                        }

                        XmlNode WorkNode = null;
                        WorkNode = createAndAppendNode(doc, "PARMNAME", parameterNode);
                        if (WorkNode != null)
                        {
                            WorkNode.InnerText = parameter.Name;
                        }

                        WorkNode = null;
                        WorkNode = createAndAppendNode(doc, "ORDINAL", parameterNode);
                        if (WorkNode != null)
                        {
                            WorkNode.InnerText = enumerator.Current.ToString();
                        }

                        WorkNode = null;
                        WorkNode = createAndAppendNode(doc, "UDSCHEMA", parameterNode);
                        if (WorkNode != null)
                        {
                            WorkNode.InnerText = parameter.DataTypeSchema;
                        }

                        WorkNode = null;
                        // TYPENAME is filled from GetNullable(), the same value the apply methods
                        // check against the connection's supported data type list.
                        WorkNode = createAndAppendNode(doc, "TYPENAME", parameterNode);
                        if (WorkNode != null)
                        {
                            WorkNode.InnerText = parameter.GetNullable();
                        }

                        WorkNode = null;
                        WorkNode = createAndAppendNode(doc, "LENGTH", parameterNode);
                        if (WorkNode != null)
                        {
                            WorkNode.InnerText = parameter.GetDefaultValue().ToString();
                        }

                        WorkNode = null;
                        WorkNode = createAndAppendNode(doc, "SCALE", parameterNode);
                        if (WorkNode != null)
                        {
                            WorkNode.InnerText = parameter.GetScale().ToString();
                        }

                        WorkNode = null;
                        WorkNode = createAndAppendNode(doc, "PARM_MODE", parameterNode);
                        if (WorkNode != null)
                        {
                            WorkNode.InnerText = parameter.Mode.ToString();
                        }

                        WorkNode = null;
                        WorkNode = createAndAppendNode(doc, "COMMENT", parameterNode);
                        if (WorkNode != null)
                        {
                            WorkNode.InnerText = parameter.Comment;
                        }

                        WorkNode = null;
                        WorkNode = createAndAppendNode(doc, "PRECISION", parameterNode);
                        if (WorkNode != null)
                        {
                            WorkNode.InnerText = parameter.GetPrecision().ToString();
                        }

                        WorkNode = null;
                        // UNITS stays an empty element when the parameter has no unit.
                        WorkNode = createAndAppendNode(doc, "UNITS", parameterNode);
                        if (WorkNode != null)
                        {
                            if (parameter.GetUnit() != null)
                            {
                                WorkNode.InnerText = parameter.GetUnit();
                            }
                        }

                        WorkNode = null;
                        WorkNode = createAndAppendNode(doc, "ISBINARYDATA", parameterNode);
                        if (WorkNode != null)
                        {
                            WorkNode.InnerText = parameter.GetForBitData().ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceError, "Error in GetXML for Table Columns");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceError, e.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceInfo);
        }
        #endregion

        #region GetBodyText() method
        /// <summary>
        /// Chooses a default function body from the parent connection. With no connection the body
        /// comes from GetSQLBody. When the provider supports ST_COMPLEX_UDF_METHODS, the GetEntries
        /// template is returned at once, without the wrapping below. With a platform name, the
        /// platform default body is used and prefixed with "RETURN ". For the base platform tests
        /// the result gets a trailing semicolon, plus a banner unless the version is DB_VERSION_7;
        /// otherwise it goes inside an F1: BEGIN ATOMIC ... END block.
        /// </summary>
        public override string GetBodyText()
        {
            string strFinalSQL = null;
            string strSQL = "";
            DataConn conn = this.Parent as DataConn;

            if (conn == null)
            {
                strFinalSQL = this.GetSQLBody();
            }
            else if (conn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ST_COMPLEX_UDF_METHODS) == true)
            {
                strSQL = this.GetEntries();
                return strSQL;
            }
            else if (conn.DbPlatformName != null && conn.DbPlatformName.Trim().Length != 0)
            {
                // The trimmed platform name must match the enum name exactly. Any other value,
                // including a different casing of AS400 or OS390, falls back to LUW.
                DbPlatformName dbPlatformName = DbPlatformName.LUW;
                if (conn.DbPlatformName.Trim().Equals(DbPlatformName.AS400.ToString()))
                {
                    dbPlatformName = DbPlatformName.AS400;
                }
                else if (conn.DbPlatformName.Trim().Equals(DbPlatformName.OS390.ToString()))
                {
                    dbPlatformName = DbPlatformName.OS390;
                }

                // GetDefaultBody fills strFinalSQL through the ref argument. When it reports
                // false, the generic GetSQLBody text is used instead.
                if (ObjectTypeHelper.GetDefaultBody(dbPlatformName, ObjectType.FN, ref strFinalSQL) == false)
                {
                    strFinalSQL = this.GetSQLBody();
                }
                else
                {
                    strFinalSQL = "RETURN " + strFinalSQL;
                }
            }
            else
            {
                strFinalSQL = this.GetSQLBody();
            }

            if (base.IsPlatform2() || base.IsPlatform3())
            {
                if (conn.DbPlatformVersion.Equals("DB_VERSION_7"))
                {
                    strSQL = strFinalSQL + ";";
                }
                else
                {
                    strSQL = "------------------------------------------------------------------------\r\n-- User Defined Function \r\n------------------------------------------------------------------------\r\n" + strFinalSQL + ";";
                }
            }
            else
            {
                // Example: with no connection, both base platform tests false and
                // base.GetEntries() false, GetSQLBody gives "RETURN ABS(-10)". The result is then
                // the three banner lines followed by "F1: BEGIN ATOMIC", "--", "RETURN ABS(-10);"
                // and "END", one per line.
                strSQL = "------------------------------------------------------------------------\r\n-- User Defined Function \r\n------------------------------------------------------------------------\r\nF1: BEGIN ATOMIC\r\n--\r\n" + strFinalSQL + ";\r\nEND";
            }

            return strSQL;
        }

        /// <summary>
        /// Hides the base GetEntries, which GetSQLBody still reaches through base. This version
        /// returns a banner, three commented hint lines and the sample body, followed by a
        /// semicolon and a line break.
        /// </summary>
        public new string GetEntries()
        {
            string strSQL = "------------------------------------------------------------------------\r\n-- User Defined Function \r\n------------------------------------------------------------------------\r\n-- ON EXCEPTION \r\n-- EXECUTE FUNCTION \r\n-- EXECUTE PROCEDURE \r\n" + GetSampleBody() + ";\r\n";
            return strSQL;
        }

        /// <summary>
        /// Declares x, selects a value into it from systables and returns it. It is used only
        /// inside the GetEntries template.
        /// </summary>
        private string GetSampleBody()
        {
            return "DEFINE x int;\r\nselect tabid into x from systables where tabname = 'systables';\r\nRETURN x";
        }

        /// <summary>
        /// The base platform tests take priority. Only when both are false does base.GetEntries()
        /// pick the catalog count query over the ABS(-10) placeholder.
        /// </summary>
        private string GetSQLBody()
        {
            if (base.IsPlatform2() || base.IsPlatform3())
            {
                return "RETURN ABS(-10)";
            }

            if (base.GetEntries())
            {
                return "RETURN SELECT COUNT(*) FROM SYSIBM.SYSTABLES AS TABLES";
            }

            return "RETURN ABS(-10)";
        }
        #endregion

        #region OpenDesigner() method
        /// <summary>
        /// Replaces this node's privilege list with the entries of a PRIVILEGEROUTINES fragment; a
        /// null or blank string returns before anything is cleared. Each PRIVILEGEROUTINE becomes
        /// one Privilege carrying the grantee name, a single "Execute" value and enabled/locked
        /// flags. Parse errors are logged and leave the privileges added so far in place.
        /// </summary>
        public override void OpenDesigner(string strXmlBody, Core.DesignerOpenMode mode)
        {
            try
            {
                if (strXmlBody == null || strXmlBody.Trim().Length == 0)
                {
                    return;
                }

                // Clear the privlage lists.
                if (this.Privileges != null && this.Privileges.Count != 0)
                {
                    this.Privileges.Clear();
                }

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strXmlBody);
                // The path is relative to the document node, so the fragment's root element must
                // be PRIVILEGEROUTINES, as the OuterXml calls in the apply methods produce.
                XmlNodeList _lstPrivileges = doc.SelectNodes("PRIVILEGEROUTINES/PRIVILEGEROUTINE");

                IEnumerator enumerator = _lstPrivileges.GetEnumerator();
                XmlNode node = null;
                while (enumerator.MoveNext())
                {
                    XmlNode _node = enumerator.Current as XmlNode;
                    if (_node == null)
                    {
                        continue;
                    }

                    Privilege privilege = new Privilege();

                    // Holds at most one entry, keyed "Execute". The key is added only when an
                    // EXECUTE element is present, so a missing element gives the privilege an
                    // empty value list.
                    SortedList columnsList = new SortedList();

                    string strObjectType = "";
                    node = null;
                    node = _node.SelectSingleNode("GRANTEE");

                    if (node != null)
                    {
                        // The grantee text goes through FormatModelIdentifier before being stored,
                        // the same formatting the apply methods use for names and schemas.
                        privilege.AuthName(SQLIdentifierFormatter.FormatModelIdentifier(node.InnerXml));
                    }

                    node = null;
                    node = _node.SelectSingleNode("Execute".ToUpper());
                    if (node != null)
                    {
                        columnsList.Add("Execute", GetOption(node.InnerXml));
                    }
                    privilege.Values(columnsList);

                    node = null;
                    node = _node.SelectSingleNode("GRANTEETYPE");
                    if (node != null)
                    {
                        strObjectType = node.InnerXml.ToString();
                    }

                    // A grantee type of "U", or an empty or missing type, enables the entry; any
                    // other type is stored disabled. Every entry is stored unlocked.
                    if (strObjectType.Trim().ToUpper().Equals("U") || strObjectType.Trim().ToUpper().Equals(""))
                    {
                        privilege.IsEnabled(true);
                    }
                    else
                    {
                        privilege.IsEnabled(false);
                    }
                    privilege.IsLocked(false);

                    // In PropertyPage mode the action flag is set to the NONE name before adding.
                    // Other modes keep whatever flag a new Privilege has.
                    if (mode == Core.DesignerOpenMode.PropertyPage)
                    {
                        privilege.SetActionFlag(ServerObject.ACTION_FLAG.NONE.ToString());
                        this.Privileges.Add(privilege);
                    }
                    else
                    {
                        this.Privileges.Add(privilege);
                    }
                }
            }

            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_DLF).TraceError, "Error in setting xml for Privileges");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_DLF).TraceError, e.Message);
            }
        }
        #endregion

        #region GetOption()
        /// <summary>
        /// Maps the raw catalog flag, trimmed and case-insensitive, to a localized label. "Y" maps
        /// to the yes string, "N" to the no string, and anything else, including an empty string,
        /// to the grant string; null passes through as null.
        /// </summary>
        private string GetOption(string rawOption)
        {
            if (rawOption == null)
            {
                return null;
            }
            else if (rawOption.Trim().ToUpper().Equals("Y"))
            {
                return IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("PRIVILEGE_YES");
            }
            else if (rawOption.Trim().ToUpper().Equals("N"))
            {
                return IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("PRIVILEGE_NO");
            }
            return IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("PRIVILEGE_GRANT");
        }
        #endregion

        #region GetPrivileges()
        /// <summary>
        /// Returns null unless the parent connection, its connection instance and its feature list
        /// all exist. Otherwise the list comes from the routine privilege provider.
        /// </summary>
        public override ArrayList GetListOfPrivileges()
        {
            DataConn dataConn = (DataConn)this.Parent;

            if (dataConn != null)
            {
                if (dataConn.VsConnInst != null)
                {
                    if (dataConn.VsConnInst.ListOfFeatures != null)
                    {
                        return dataConn.VsConnInst.PrivilegeRoutineObjectProvider.GetPrivileges();
                    }
                }
            }

            return null;
        }
        #endregion

        #region SetXML() method
        /// <summary>
        /// Property-page loading always goes through the uppercase-element parser, with
        /// PropertyPage mode.
        /// </summary>
        public override void SetXML(string strXmlBody)
        {
            this.ApplyProcedureXml(strXmlBody, Core.DesignerOpenMode.PropertyPage);
        }

        /// <summary>
        /// Parses a lowercase-element UDF description: it reads funcname, funcschema and
        /// specificname, forces the language to SQL and sorts COLUMN entries into parameters and
        /// outputs. Unlike ApplyProcedureXml, it fetches no routine source and sets no return
        /// clause. A blank string or missing connection returns early, before the Create-mode
        /// renaming.
        /// </summary>
        public void ApplyXml(string strXmlBody, Core.DesignerOpenMode mode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceInfo);
                if (strXmlBody == null || strXmlBody.Trim().Length == 0)
                {
                    return;
                }

                DataConn conn = (DataConn)this.Parent;
                if (conn == null || conn.VsConnInst == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_DLF).TraceError, "Cannot set procedure's xml, since dataConnection is null");
                    return;
                }

                // The value held through SetLanguage is cleared before parsing, so a failure later
                // on leaves it empty instead of the value from before.
                this.SetLanguage("");
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strXmlBody);
                XmlNode _node = doc.SelectSingleNode("NewDataSet/UDF/funcname");
                if (_node != null)
                {
                    Name = _node.InnerXml;
                }

                _node = null;
                _node = doc.SelectSingleNode("NewDataSet/UDF/funcschema");
                if (_node != null)
                {
                    Schema = _node.InnerXml;
                }

                _node = null;
                _node = doc.SelectSingleNode("NewDataSet/UDF/specificname");
                if (_node != null)
                {
                    this.SetSchemaName(_node.InnerXml);
                }

                this.Language2 = "SQL";
                // Formatting runs after all three values are read. SpecificName2 is copied from
                // schemaName, which holds the specificname element.
                Name = SQLIdentifierFormatter.FormatModelIdentifier(Name);
                this.SpecificName2 = SQLIdentifierFormatter.FormatModelIdentifier(this.IsPlatform2());
                Schema = SQLIdentifierFormatter.FormatModelIdentifier(Schema);

                try
                {
                    // _node here is the specificname node, so TYPE is looked up beside it.
                    if (SqlPatternBuilder.GetNodeValue(_node.ParentNode, "TYPE").Equals("S") == true)
                    {
                        this.RoutineKind = "Scalar";
                    }
                    else
                    {
                        this.RoutineKind = "Table";
                    }
                }
                catch (Exception)
                {
                    this.RoutineKind = "Scalar";
                }

                // An XPath starting with "//" searches the whole document, so COLUMN elements are
                // collected from anywhere in it, not only beneath the specificname node.
                XmlNodeList _lstParameter = doc.SelectNodes("//COLUMN");
                SortedList parameters = new SortedList();
                SortedList outputs = new SortedList();

                try
                {
                    foreach (XmlNode _nodeCol in _lstParameter)
                    {
                        Parameter param = new Parameter(conn.VsConnInst, false);
                        param.ReadFromXml(_nodeCol);
                        List<string> _lstSupportedDTypes = conn.VsConnInst.GetSupportedDataTypes();
                        // A type name found neither in the connection's supported list nor among
                        // the three named character types is formatted as an identifier and passed
                        // to Owner.
                        if (!_lstSupportedDTypes.Contains(param.GetNullable())
                            && String.Compare(param.GetNullable(), VSDataType.SQL_TYPE_LONGVARCHAR, true) != 0
                            && String.Compare(param.GetNullable(), VSDataType.SQL_TYPE_CHARACTER, true) != 0
                            && String.Compare(param.GetNullable(), VSDataType.SQL_TYPE_LONGVARGRAPHIC, true) != 0)
                        {
                            param.Owner(SQLIdentifierFormatter.FormatModelIdentifier(param.GetNullable()));
                        }

                        string strRowType = "";
                        strRowType = SqlPatternBuilder.GetNodeValue(_nodeCol, "rowtype");
                        // Rows marked "P" or "IN" become parameters and rows marked "R" become
                        // outputs, keyed by ordinal. Other row types are dropped, and for a
                        // repeated ordinal only the first row is kept.
                        if (strRowType.Equals("P") == true || strRowType.Equals("IN") == true)
                        {
                            if (parameters.ContainsKey(param.Ordinal) == false)
                            {
                                parameters.Add(param.Ordinal, param);
                            }
                        }
                        else if (strRowType.Equals("R") == true)
                        {
                            if (outputs.ContainsKey(param.Ordinal) == false)
                            {
                                outputs.Add(param.Ordinal, param);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Errors inside the loop are swallowed, so the lists set here hold the columns
                // parsed before any failure.
                this.SetParameters(parameters);
                this.SetOutputs(outputs);

                // Privileges are read only when the UDF element has a PRIVILEGEROUTINES child. Its
                // OuterXml keeps that element as the root, which OpenDesigner's path expects.
                XmlNode _nodePrivileges = doc.SelectSingleNode("NewDataSet/UDF/PRIVILEGEROUTINES");
                string rawXml = "";
                if (_nodePrivileges != null)
                {
                    rawXml = _nodePrivileges.OuterXml;
                    this.OpenDesigner(rawXml, mode);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceError, "Error in SetXML for FN ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceError, e.Message);
            }
            // Runs even after a logged parse error, so a new function still gets a numeric suffix.
            // The early returns inside the try skip it.
            if (mode == Core.DesignerOpenMode.Create)
            {
                EnsureUniqueName();
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceInfo);
        }

        /// <summary>
        /// Main parser for the uppercase-element UDF description. It reads the names and sorts
        /// COLUMN entries into parameters and outputs. It then fetches the routine source from the
        /// provider, stores it as the body, cuts the RETURNS clause out of it and finally loads
        /// privileges. Any exception other than an IOException during body parsing goes to the
        /// outer handler and skips every later step, including privileges.
        /// </summary>
        public void ApplyProcedureXml(string strXmlBody, Core.DesignerOpenMode mode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceInfo);
                if (strXmlBody == null || strXmlBody.Trim().Length == 0)
                {
                    return;
                }

                DataConn conn = (DataConn)this.Parent;
                if (conn == null || conn.VsConnInst == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_DLF).TraceError, "Cannot set procedure's xml, since dataConnection is null");
                    return;
                }

                this.SetLanguage("");
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strXmlBody);
                XmlNode _node = doc.SelectSingleNode("NewDataSet/UDF/FUNCNAME");
                if (_node != null)
                {
                    Name = _node.InnerXml;
                }

                _node = null;
                _node = doc.SelectSingleNode("NewDataSet/UDF/FUNCSCHEMA");
                if (_node != null)
                {
                    Schema = _node.InnerXml;
                }

                _node = null;
                _node = doc.SelectSingleNode("NewDataSet/UDF/REMARKS");
                if (_node != null)
                {
                    // REMARKS goes into specificName2, which IsPlatform3 reads. SPECIFICNAME, read
                    // below, goes into schemaName, which IsPlatform2 reads.
                    this.SetSpecificName2(_node.InnerXml);
                }

                _node = null;
                _node = doc.SelectSingleNode("NewDataSet/UDF/SPECIFICNAME");
                if (_node != null)
                {
                    this.SetSchemaName(_node.InnerXml);
                }

                // The external name is rewritten only when it is already non-empty. The
                // IMPLEMENTATION value is looked up through the SPECIFICNAME node and wrapped in
                // single quotes.
                if ((conn.DbPlatformName.ToUpper() == "OS390" || conn.DbPlatformName.ToUpper() == "AS400")
                    && this.ExternalName != null && this.ExternalName.Length != 0)
                {
                    this.ExternalName = "'" + SqlPatternBuilder.GetNodeValue(_node, "IMPLEMENTATION") + "'";
                }

                if (conn.DbPlatformName.ToUpper() == "AS400")
                {
                    // Only AS400 takes the language from the catalog, falling back to SQL when the
                    // value is null. Other platforms keep the current Language2.
                    this.Language2 = SqlPatternBuilder.GetNodeValue(_node, "LANGUAGE");
                    if (this.Language2 == null)
                    {
                        this.Language2 = "SQL";
                    }
                }

                Name = SQLIdentifierFormatter.FormatModelIdentifier(Name);
                this.SpecificName2 = SQLIdentifierFormatter.FormatModelIdentifier(this.IsPlatform2());
                Schema = SQLIdentifierFormatter.FormatModelIdentifier(Schema);

                try
                {
                    if (SqlPatternBuilder.GetNodeValue(_node.ParentNode, "TYPE").Equals("S") == true)
                    {
                        this.RoutineKind = "Scalar";
                    }
                    else
                    {
                        this.RoutineKind = "Table";
                    }
                }
                catch (Exception)
                {
                    this.RoutineKind = "Scalar";
                }

                // When a SPECIFICNAME node exists, only COLUMN elements within its parent element
                // are read. Otherwise every COLUMN in the document is used.
                XmlNodeList _lstParameter = null;
                if (_node != null)
                {
                    _lstParameter = _node.ParentNode.SelectNodes(".//COLUMN");
                }
                else
                {
                    _lstParameter = doc.SelectNodes("//COLUMN");
                }

                SortedList parameters = new SortedList();
                SortedList outputs = new SortedList();
                foreach (XmlNode _nodeCol in _lstParameter)
                {
                    Parameter param = new Parameter(conn.VsConnInst, false);
                    param.ReadFromXml(_nodeCol);
                    List<string> _lstSupportedDTypes = conn.VsConnInst.GetSupportedDataTypes();
                    if (!_lstSupportedDTypes.Contains(param.GetNullable())
                        && String.Compare(param.GetNullable(), VSDataType.SQL_TYPE_LONGVARCHAR, true) != 0
                        && String.Compare(param.GetNullable(), VSDataType.SQL_TYPE_CHARACTER, true) != 0
                        && String.Compare(param.GetNullable(), VSDataType.SQL_TYPE_LONGVARGRAPHIC, true) != 0)
                    {
                        param.Owner(SQLIdentifierFormatter.FormatModelIdentifier(param.GetNullable()));
                    }

                    string strRowType = "";
                    // The uppercase ROWTYPE value is used when present; the lowercase one is read
                    // only when it is null.
                    if (SqlPatternBuilder.GetNodeValue(_nodeCol, "ROWTYPE") != null)
                    {
                        strRowType = SqlPatternBuilder.GetNodeValue(_nodeCol, "ROWTYPE");
                    }
                    else
                    {
                        strRowType = SqlPatternBuilder.GetNodeValue(_nodeCol, "rowtype");
                    }

                    // Only "P" rows become parameters; every other row type, "R" or not, becomes
                    // an output. A repeated ordinal keeps the first row in either list.
                    if (strRowType.Equals("P") == true)
                    {
                        if (parameters.ContainsKey(param.Ordinal) == false)
                        {
                            parameters.Add(param.Ordinal, param);
                        }
                    }
                    else
                    {
                        if (outputs.ContainsKey(param.Ordinal) == false)
                        {
                            outputs.Add(param.Ordinal, param);
                        }
                    }
                }

                this.SetParameters(parameters);
                this.SetOutputs(outputs);

                // Each platform calls a different GetRoutineSource overload. OS390 adds a true
                // flag, AS400 passes the name twice, and the rest pass schema, specific name and
                // name. Failures in that last call are ignored, which leaves the body untouched.
                VSFunc funcProvider = conn.VsConnInst.FuncFolderProvider;
                string strSource = "";
                if (conn.DbPlatformName.ToUpper() == "OS390")
                {
                    strSource = funcProvider.GetRoutineSource(this.Schema, this.IsPlatform2(), this.Name, true);
                }
                else if (conn.DbPlatformName.ToUpper() == "AS400")
                {
                    strSource = funcProvider.GetRoutineSource(this.Schema, this.Name, this.Name);
                }
                else
                {
                    try
                    {
                        strSource = funcProvider.GetRoutineSource(this.Schema, this.IsPlatform2(), this.Name);
                    }
                    catch (Exception)
                    {
                    }
                }

                try
                {
                    if (strSource != null && strSource.Length != 0)
                    {
                        string strBody = null;
                        try
                        {
                            // The source is first treated as a file path. If reading it fails for
                            // any reason, the returned string itself is used as the body text.
                            strBody = File.ReadAllText(strSource);
                        }
                        catch (Exception)
                        {
                            strBody = strSource;
                        }

                        if (conn.DbPlatformName.ToUpper() == "OS390")
                        {
                            // Puts a line break before SPECIFIC so the RETURNS search below stops
                            // there. For example, "RETURNS INTEGER SPECIFIC F1" gives the clause
                            // "RETURNS INTEGER".
                            int iSpecific = strBody.IndexOf("SPECIFIC");
                            if (iSpecific >= 0)
                            {
                                strBody = strBody.Insert(iSpecific, "\r\n");
                            }
                        }

                        this.SetLanguage(strBody);
                        if (conn.DbPlatformName.ToUpper() == "AS400")
                        {
                            string strParameters = "";
                            // On AS400 the return clause is built from the trimmed
                            // GetInvocationText result, prefixed with "RETURNS ", rather than
                            // parsed from the body.
                            this.ReturnsClause = "RETURNS " + this.GetInvocationText(conn.VsConnInst, out strParameters).Trim();
                        }
                        else
                        {
                            // The clause runs from the first "RETURNS" to the next line break or
                            // the end of the text. Example:
                            // in "CREATE FUNCTION F1(X INT)\r\nRETURNS INTEGER\r\nLANGUAGE SQL" it
                            // is "RETURNS INTEGER". Without "RETURNS" the clause is left as it is.
                            int iStart = strBody.IndexOf("RETURNS");
                            if (iStart >= 0)
                            {
                                int iEnd = strBody.IndexOf("\n", iStart);
                                if (iEnd < 0)
                                {
                                    iEnd = strBody.Length;
                                }
                                this.ReturnsClause = strBody.Substring(iStart, iEnd - iStart).Trim();
                            }
                        }
                    }
                }
                catch (IOException e)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_DLF).TraceError, "Error in SetXML for SP - Cannot read SQL Body ");
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_DLF).TraceError, e.Message);
                }

                // Same privilege step as in ApplyXml. It is reached only if nothing above threw an
                // exception other than IOException.
                XmlNode _nodePrivileges = doc.SelectSingleNode("NewDataSet/UDF/PRIVILEGEROUTINES");
                string rawXml = "";
                if (_nodePrivileges != null)
                {
                    rawXml = _nodePrivileges.OuterXml;
                    this.OpenDesigner(rawXml, mode);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceError, "Error in SetXML for FN ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceError, e.Message);
            }
            // Renaming runs outside the try, so a logged error does not prevent it, but the early
            // returns for blank XML or a missing connection do.
            if (mode == Core.DesignerOpenMode.Create)
            {
                EnsureUniqueName();
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2_GEN_UDF).TraceInfo);
        }
        #endregion

        /// <summary>
        /// Returns the base copy only when it is a DesignerNode; any other result yields null.
        /// </summary>
        public override Core Copy()
        {
            DesignerNode func = base.Copy() as DesignerNode;
            if (func == null)
            {
                return null;
            }
            return func;
        }

        #region EnsureUniqueName() method
        /// <summary>
        /// Thsi function needs to be called only when creating a new function
        /// </summary>
        public void EnsureUniqueName()
        {
            // Post-increment: the current counter value becomes the suffix, and the shared counter
            // moves on for the next call.
            int iTemp = DesignerNode.NameSuffixCounter++;
            // Quotes are stripped before appending so the suffix lands inside the identifier. For
            // example, a name of FUNCTION with counter 3 becomes FUNCTION3 before formatting. The
            // specific name in schemaName, when present, gets the same suffix.
            this.Name = this.Name.Replace("\"", "") + iTemp;
            if (this.IsPlatform2() != null)
            {
                this.SetSchemaName(this.IsPlatform2().Replace("\"", "") + iTemp);
            }
            this.Name = SQLIdentifierFormatter.FormatModelIdentifier(this.Name);
            this.SetSchemaName(SQLIdentifierFormatter.FormatModelIdentifier(this.IsPlatform2()));
        }
        #endregion

        /// <summary>
        /// Returns true when the generated XML of the other node and of this node differ under a
        /// case-sensitive comparison. It returns false when they match or the other node is null.
        /// Two nodes whose GetXML2 calls both failed compare as equal empty strings.
        /// </summary>
        public bool IsSameAs(DesignerNode ofunc)
        {
            if (ofunc == null)
            {
                return false;
            }
            else
            {
                string _strSrcDoc = ofunc.GetXML2();
                string _strDestDoc = this.GetXML2();
                if (string.Compare(_strSrcDoc, _strDestDoc, false) != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
