using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using System.Data.OleDb;
using System.Data.Odbc;

using System.IO;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;
using IBM.Data.Tools.Utilities.Common;
using System.DirectoryServices;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.ddl;
using IBM.Data.Tools.db2vcxml;
using System.Security.Principal;
namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Summary description for VSProviderUtil.
    /// </summary>
    public class VSProviderUtil
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VSProviderUtil()
        {
        }

        /// <summary>
        /// get a datatable from xmlstr str
        /// </summary>
        /// <param name="xmlStr"></param>
        /// <returns></returns>
        public static DataTable GetVSDataTableFromXmlStr(string xmlStr)
        {
            // Null and empty input are rejected up front with ArgumentException; only parse and
            // read failures below become VSCacheException.
            if (xmlStr == null 
                || xmlStr.Length == 0)
            {
                throw new ArgumentException("GetDataTableFromXmlStr");
            }        
            System.Data.DataTable recDT = null;  

            //get datatable
            //Remove some empty nodes that might cause serialization problems
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities named in the
                // cached text.
                doc.XmlResolver = null;
                doc.LoadXml(xmlStr);

                // Attributes on the root are dropped so that ReadXml sees only the child row
                // elements when it infers the table.
                doc.DocumentElement.Attributes.RemoveAll();
                for (XmlNode child = doc.DocumentElement.FirstChild;
                    child != null;
                    child = child.NextSibling)
                {
                    // For every direct child of the root, the WARNING_SQLSTATE element is emptied
                    // of its attributes and children but kept, so its column still exists with an
                    // empty value.
                    string strCacheElem10Tag = CacheElem.WARNING_SQLSTATE.ToString();
                    XmlNode specialChild = child.SelectSingleNode(strCacheElem10Tag);
                    if (specialChild != null)
                    {
                        specialChild.RemoveAll();
                    }
                }

                // Only the root element is re-serialized, so any XML declaration is left out and
                // cannot name an encoding that differs from the UTF-8 bytes written here.
                byte[] data = System.Text.Encoding.UTF8.GetBytes(doc.DocumentElement.OuterXml);
                MemoryStream stream = new MemoryStream(data);
                System.Data.DataSet recDS = new System.Data.DataSet();
                recDS.ReadXml(stream);
                stream.Close();
                // A root with no rows gives an empty DataTable rather than an error. When ReadXml
                // infers several tables, only the first is returned.
                if (recDS == null || recDS.Tables == null || recDS.Tables.Count == 0)
                {
                    recDT = new DataTable();
                }
                else
                {
                    recDT = recDS.Tables[0];
                }
            }
            catch(Exception ex)
            {
                // The whole input text goes into the message, so the failing cache entry can be
                // seen in the exception.
                throw new VSCacheException("GetDataSetFromXmlStr failed:" + xmlStr, ex);
            }
            if (recDT == null)
            {
                throw new VSCacheException("GetDataTableFromXmlStr failed:" + xmlStr);
            }
            return recDT;            
        }

        /// <summary>
        /// get a datatreader from an xmlStr 
        /// </summary>
        /// <param name="xmlStr"></param>
        /// <returns></returns>
        public static DataReader GetDataReaderFromXmlStr(string xmlStr)
        {
            if (xmlStr == null || xmlStr.Length == 0)
            {
                throw new ArgumentException("GetDataReaderFromXmlStr");
            }
            AdoDotNetDataTableReader reader = null;
            try
            {
                // Any failure, including a VSCacheException from the table build, reaches the
                // caller wrapped as a VSProviderException.
                DataTable dt = GetVSDataTableFromXmlStr(xmlStr);
                reader = new AdoDotNetDataTableReader(dt);
            }
            catch (Exception ex)
            {
                throw new VSProviderException("GetDataReaderFromXmlStr failed:" + xmlStr, ex);
            }
            return reader;
        }


        public static DataReader GetVSDataReaderFromDataTable(DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("GetVSDataReaderFromDataTable");
            }
            AdoDotNetDataTableReader reader = null;
            try
            {

                reader = new AdoDotNetDataTableReader(dt);
            }
            catch (Exception ex)
            {
                throw new VSProviderException("GetVSDataReaderFromDataTable failed:", ex);
            }
            return reader;
        }

        /// <summary>
        /// get a FilterInfo from a string created from FilterInfo.toXMLString()
        /// </summary>
        /// <param name="filterInfoStr"></param>
        /// <returns></returns>
        public static FilterInfo GetVSFilterInfoFromStr(string filterInfoStr)
        {
            if (filterInfoStr == null || filterInfoStr.Length == 0)
            {
                throw new ArgumentException("GetVSFilterInfoFromStr");
            }
            if (VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon) != null)
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            }
            FilterInfo filterInfo = null;        

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(filterInfoStr);
                // The root element must be named Filter, as written by FilterInfo.toXMLString.
                XmlNode node = doc.SelectSingleNode("Filter");
                Object obj = IBM.Data.Tools.Utilities.Common.XmlObjectUtil.CreateObject(node, "IBM.Data.Tools.Provider.Common.FilterInfo");
                // "as" yields null when the created object is not a FilterInfo, and that case is
                // raised as an exception below.
                filterInfo = obj as FilterInfo;
                          
            }
            catch(Exception ex)
            {
                if (VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon) != null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        "Could not convert from filterStr to FilterInfo");
                }

                //FNC00852
                VsaiDB2Trace.FncData(852, 1, ex.StackTrace);
                throw new VSCacheException("Could not convert from filterStr to FilterInfo", ex);
            }
            if (filterInfo == null)
            {
                VsaiDB2Trace.FncData(852, 2, "FilterInfo is null");
                throw new VSCacheException("FilterInfo is null");
            }
            return filterInfo;
        }

        /// <summary>
        /// transfer a datatable to a datareader
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static DataReader GetDataReader(DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("GetDataReader");
            }
            AdoDotNetDataTableReader reader = null;
            try
            {
                reader = new AdoDotNetDataTableReader(dt);
            }
            catch (Exception ex)
            {
                throw new VSProviderException("GetDataReader failed:" + ex, ex);
            }
            return reader;
        }

        /// <summary>
        /// get connGuid from connStr
        /// </summary>
        /// <remarks>
        /// this is a shift from the dependence of the original VSProvider Guid
        /// Now it is called connPropsGuid
        /// connStr=
        /// *.keyword1(>=v9)=value1;,
        /// cliTraceKeyword=value2;
        /// ToolsOptions(a.k.a. connPropsGuid)=valu3;....
        /// </remarks>
        /// <param name="connStr"></param>
        /// <returns></returns>
        public static string GetConnGuidFromConnStr(string connStr)
        {
            if (connStr == null || connStr.Length == 0)
            {
                throw new ArgumentException("GetConnGuidFromConnStr");
            }
            //if connettionguid does not exist, then the key is the connStr without its password
            //(the connection's own string has none once open, and the key is saved as it is)
            string strConnGuid = Regex.Replace(connStr, @"(?i)(^|;)\s*(pwd|password)\s*=[^;]*", "").Trim(';');
            // The match is case-sensitive and takes the first occurrence only.
            int index = connStr.IndexOf("ToolsOptions");
            if (index >= 0)
            {
                int index2 = connStr.IndexOf(";", index + 1);
                // IndexOf returns -1 when no ';' follows, so the key runs to the end of the
                // string.
                if (index2 <= 0)
                {
                    index2 = connStr.Length;
                }
                strConnGuid = connStr.Substring(index, index2 - index);
            }
            return strConnGuid;
        }

        /// <summary>
        /// remove the passwords from the cached connection xml document
        /// </summary>
        /// <param name="vsConn"></param>
        /// <param name="doc"></param>
        /// <param name="connPwdStr"></param>
        /// <returns></returns>
        internal static bool removePasswords(VSConnection vsConn, ref XmlDocument doc, out string connPwdStr)
        {
            if (vsConn == null)
            {
                throw new ArgumentException(
                    "removePasswords");
            }
            bool result = false;
            // The output always starts with this fixed first line. Each password element then
            // appends one line ending in "\n".
            connPwdStr = "dummypassword\n";
            //search all password attributes, get the id, set the val=""
            string strCacheElem11Tag = CacheElem.PASSWORD_ELEM.ToString();
            // The path is PASSWORD_ELEM/PASSWORD_ELEM, that is, nested elements of the same name
            // under the document root.
            string strXPath
                = strCacheElem11Tag + "/"
                + CacheElem.PASSWORD_ELEM.ToString();

            bool bSaveUserInfo = true;

            // The setting decides whether passwords are kept in connPwdStr; it reads false when no
            // setting is stored.
            UserSettingsUtil.getSaveUserInfo(out bSaveUserInfo);

            try
            {
                if (doc != null)
                {
                    XmlNodeList pwdList = doc.SelectNodes(strXPath);
                    foreach (XmlNode pwdElem in pwdList)
                    {
                        if (pwdElem != null)
                        {
                            //attributes
                            XmlAttribute passwordAttrib
                                = pwdElem.Attributes[CacheElem.PASSWORD_ATTRIB.ToString()];
                            XmlAttribute userIdAttrib
                                = pwdElem.Attributes[CacheElem.USERID_ATTRIB.ToString()];
                            XmlAttribute connStrAttrib
                                = pwdElem.Attributes[CacheElem.CONNSTR_ATTRIB.ToString()];
                            if (userIdAttrib != null
                                && passwordAttrib != null)
                            {
                                // Not saving: the line is "user;". Saving: the line is
                                // "user;password;". The password attribute in the document is
                                // blanked in both cases.
                                if (bSaveUserInfo == false)
                                {
                                    connPwdStr += userIdAttrib.Value + ";" + "\n";
                                }
                                else
                                {
                                    connPwdStr += userIdAttrib.Value + ";"
                                        + passwordAttrib.Value + ";" + "\n";
                                }
                                passwordAttrib.Value = "";

                                //connStrAttrib, connection string
                                if (connStrAttrib != null)
                                {
                                    string connStr = connStrAttrib.Value;
                                    // The connection string attribute is also rewritten through the
                                    // connection, so a password embedded in it is removed too.
                                    vsConn.RemovePasswords(ref connStr);
                                    connStrAttrib.Value = connStr;
                                }
                            }
                            if (bSaveUserInfo == false)
                            {
                                XmlAttribute connPwdAttrib
                                = pwdElem.Attributes[CacheElem.CONNPWD_ATTRIB.ToString()];
                                connStrAttrib = pwdElem.Attributes[CacheElem.CONNSTR_ATTRIB.ToString()];
                                if (connPwdAttrib != null
                                && connStrAttrib != null)
                                {
                                    connPwdAttrib.Value = "";
                                    string connStr = connStrAttrib.Value;
                                    // When user info is not saved, the connection string is cut at
                                    // the first ";user". Example: "Database=S;userid=u;pwd=p"
                                    // becomes "Database=S". An offset of 0 or -1 leaves it
                                    // unchanged.
                                    int userIdOffset = connStr.IndexOf(";user");
                                    if (userIdOffset > 0)
                                    {
                                        connStr = connStr.Substring(0, userIdOffset);
                                        connStrAttrib.Value = connStr;
                                    }
                                }

                            }
                        }
                    }
                    // true only when a document was given and every element was processed. On an
                    // exception the result is false, the document may be partly changed, and
                    // connPwdStr keeps the lines gathered so far.
                    result = true;
                }
            }
            catch (Exception)
            {
                //ignore the error, result default is false
                result = false;
            }
            return result;
        }

        /// <summary>
        /// YES and NO privilege list
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetYesNoPrivilegeList()
        {
            return new ArrayList() { CNLS.loadString("PRIVILEGE_YES"), CNLS.loadString("PRIVILEGE_NO") };
        }

        /// <summary>
        /// YES NO GRANTED privilege list
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetYesNoGrantPrivilegeList()
        {
            return new ArrayList() { CNLS.loadString("PRIVILEGE_YES"), CNLS.loadString("PRIVILEGE_NO"), CNLS.loadString("PRIVILEGE_GRANT") };
        }

        /// <summary>
        /// YES Granted privilege list
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetYesGrantPrivilegeList()
        {
            return new ArrayList() { CNLS.loadString("PRIVILEGE_YES"), CNLS.loadString("PRIVILEGE_GRANT") };
        }

        /// <summary>
        /// Returns a list of users and groups in the machine running a Datasource Explorer
        /// </summary>
        /// <returns></returns>
        public static string GetListOfWindowsUsersAndGroups()
        {
           
            //Get the list of windows users and groups from the local directory
            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);

            List<string> lstUserNames = new List<string>();
            List<string> lstGroupNames = new List<string>();

            xw.WriteStartElement("WINDOWSUSERSANDGROUPS");
            DirectoryEntry localMachine = new DirectoryEntry();//Local directory of the windows machine
            // WinNT provider path of this machine under the current user's domain. Its children
            // are the local accounts.
            localMachine.Path = "WinNT://" + Environment.UserDomainName + "/" + Environment.MachineName;

            try
            {
                //Iterate over all entries in the directory and store their names in corresponding list
                foreach (DirectoryEntry entry in localMachine.Children)
                {
                    // Only the schema classes "User" and "Group" are kept, compared
                    // case-sensitively. Other entries, such as services, are skipped.
                    using (entry)
                    {
                        if (entry.SchemaClassName.Equals("User"))
                            lstUserNames.Add(entry.Name);
                        else if (entry.SchemaClassName.Equals("Group"))
                            lstGroupNames.Add(entry.Name);
                    }
                }

                //Write out the data to the xml
                xw.WriteStartElement("USERS");
                for (int iUsersCount = 0; iUsersCount < lstUserNames.Count; iUsersCount++)
                {
                    xw.WriteElementString("USER", lstUserNames[iUsersCount].ToString());
                }
                xw.WriteEndElement();

                xw.WriteStartElement("GROUPS");
                for (int iGroupsCount = 0; iGroupsCount < lstGroupNames.Count; iGroupsCount++)
                {
                    xw.WriteElementString("GROUP", lstGroupNames[iGroupsCount].ToString());
                }
                xw.WriteEndElement();
                xw.WriteEndElement();//End of WINDOWSUSERSANDGROUPS

                // Shape:
                // <WINDOWSUSERSANDGROUPS><USERS><USER>name</USER>...</USERS><GROUPS><GROUP>name</GROUP>...</GROUPS></WINDOWSUSERSANDGROUPS>.
                return (sw.ToString());//return the xmlstring containing the Users and Groups in the local machine
            }           
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.AuthorizationView).TraceError,
                    "Error in retrieving Windows Users and Groups");
                VsaiDB2Trace.FncData(851, 1, e.StackTrace);
                // Any directory failure returns null, never partial XML.
                return null;
            }
            finally
            {
                localMachine.Dispose();
            }
        }
        /// <summary>
        /// Adds the -- <ScriptOptions statementSeparator="@" value to an existing DDL so that
        /// it can be executed by another method and each statment will be ended  with the selected separator 
        /// </summary>
        /// <returns>Returns the ddl to which the statement separator declaration got added</returns>
        public static string GenerateSeparatorStatement() //Output to the editor
        {
            string stmtSeparator = null;

            // "@" is the separator when the setting cannot be read. Example result: --
            // <ScriptOptions statementSeparator="@"/> followed by CRLF.
            if (UserSettingsUtil.getStatementSeparator(out stmtSeparator) == false)
            {
                stmtSeparator = "@";
            }
            //add  -- <ScriptOptions statementSeparator="@" 		
            string ddl = "-- <ScriptOptions statementSeparator=\"" + stmtSeparator + "\"/>";

            //Change line before appending the rest
            ddl += "\r\n";

            return ddl;//Return the ddl for other operaions
        }

        /// <summary>
        /// Generates the DROP object DDL with the selected statement separator
        /// </summary>
        /// <param name="dropDDL">The DDL to append to the statement separator</param>
        /// <returns>Returns the complete drop ddl</returns>
        public static string GenerateDrop(string dropDDL)
        {
            string stmtSeparator = null;

            if (UserSettingsUtil.getStatementSeparator(out stmtSeparator) == false)
            {
                stmtSeparator = "@";
            }

           //Errors = off
            string ddl = "-- <ScriptOptions errors=\"off\"/>";

            // With "@" and "DROP TABLE T", the lines are: the errors-off option, @, DROP TABLE T,
            // @, then the option that turns errors back on. The drop is thus run with errors off,
            // and the setting is restored after it.
            ddl = ddl + "\r\n" + stmtSeparator + "\r\n";

            //Add the DDL to drop the object
            ddl += dropDDL;

            //the variations of CR and LF will be handled by  VS editor
            ddl = ddl + "\r\n" + stmtSeparator + "\r\n";

            //reset errors
            ddl += "-- <ScriptOptions errors=\"" + BoolSwitch.decode(BoolSwitch.ON) + "\"/>";

            ddl += "\r\n";

            return ddl;
        }

        /// <summary>
        /// Generates the create table DDL with the selected statement separator
        /// </summary>
        /// <param name="createDDL">The DDL to append to the statement separator</param>
        /// <returns>Returns the complete create ddl</returns>
        public static string GenerateCreate(string createDDL)
        {
            string stmtSeparator = null;

            if (UserSettingsUtil.getStatementSeparator(out stmtSeparator) == false)
            {
                stmtSeparator = "@";
            }
            //put statement separator on top
            string ddl = null;

            // The separator sits on its own line before and after createDDL, so the DDL stays a
            // separate statement from any script text around it.
            ddl = "\r\n" + stmtSeparator + "\r\n";

            ddl += createDDL;

            ddl = ddl + "\r\n" + stmtSeparator + "\r\n";
     
            return ddl;
        }
    }
}
