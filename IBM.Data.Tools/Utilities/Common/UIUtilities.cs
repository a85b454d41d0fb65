using System;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Data;
using EnvDTE;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.BravoZa;
using System.Xml;

namespace IBM.Data.Tools.Utilities.Common
{
    /// <summary>
    /// This Class provides a set of Utilities used across the extention.
    /// Any new utility should be implemented in this class so that it is available 
    /// to all callers in the system.
    /// Few helper methods are implemented in this class.
    /// </summary>
    public class UIUtilities
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public UIUtilities() { }

        #endregion

        #region Public methods

        /// <summary>
        /// This method replaces &gt; with >, &lt with <, and &amp; with &.
        /// Any string coming from server is cleaned with this utility.
        /// </summary>
        /// <param name="value"></param>
        public static void CleanupSpecialChars(ref string value)
        {
            if ((value != null) && (value.Length > 0))
            {
                // &amp; is decoded last so that "&amp;gt;" becomes "&gt;" and not ">".
                value = value.Replace("&gt;", ">");
                value = value.Replace("&lt;", "<");
                value = value.Replace("&amp;", "&");
            }
        }

        /// <summary>
        /// This method used to return the version and minor version as integers.
        /// takes the server version string in as parameter and returns major and minor versios.
        /// </summary>
        /// <param name="serverVersion"></param>
        /// <param name="serverVersionNumber"></param>
        /// <param name="serverMinorVersionNumber"></param>
        public static void getDBMajorMinorVersion(string serverVersion,
                                                  out Int32 serverVersionNumber,
                                                  out Int32 serverMinorVersionNumber)
        {
            // Both outputs start at 0. TryParse also writes 0 when a part is not numeric, so "9.x"
            // gives 9 and 0.
            serverMinorVersionNumber = 0;
            serverVersionNumber = 0;

            // Only the first two dot-separated parts are read. Example: "9.7.4" gives 9 and 7.
            string[] arrVersion = serverVersion.Split('.');

            try
            {
                if (arrVersion.Length > 0)
                    serverVersionNumber = Int32.Parse(arrVersion[0]);
                if (arrVersion.Length > 1)
                    Int32.TryParse(arrVersion[1], out serverMinorVersionNumber);
            }
            catch
            {
                try
                {
                    // This fallback reads the text after the first underscore.
                    string strTmp = serverVersion.Substring(serverVersion.IndexOf("_") + 1);
                    arrVersion = strTmp.Split('.');

                    if (arrVersion.Length > 0)
                        Int32.TryParse(arrVersion[0], out serverVersionNumber);
                    if (arrVersion.Length > 1)
                        Int32.TryParse(arrVersion[1], out serverMinorVersionNumber);
                }
                catch
                {
                }
            }
        }//

        /// <summary>
        /// This method used to return the version, minorversion and fixpack as integers.
        /// takes the server version string in as parameter and returns major,minor and fixpack versioin.
        /// </summary>
        /// <param name="serverVersion"></param>
        /// <param name="serverVersionNumber"></param>
        /// <param name="serverMinorVersionNumber"></param>
        /// <param name="fixPackLevel"></param>
        public static void getDBMajorMinorVersionAndFixPack(string serverVersion, out int serverVersionNumber,
                                                                    out int serverMinorVersionNumber,
                                                                    out int fixPackLevel)
        {
            // Example: "10.5.3" gives 10, 5 and fix pack 3. Missing or non-numeric parts stay 0.
            serverMinorVersionNumber = 0;
            serverVersionNumber = 0;

            fixPackLevel = 0;
            string[] arrVersion = serverVersion.Split('.');

            try
            {
                if (arrVersion.Length > 0)
                    serverVersionNumber = Int32.Parse(arrVersion[0]);
                if (arrVersion.Length > 1)
                    Int32.TryParse(arrVersion[1], out serverMinorVersionNumber);
                if (arrVersion.Length > 2)
                    Int32.TryParse(arrVersion[2], out fixPackLevel);

            }
            catch
            {
                try
                {
                    string strTmp = serverVersion.Substring(serverVersion.IndexOf("_") + 1);
                    arrVersion = strTmp.Split('.');

                    if (arrVersion.Length > 0)
                        Int32.TryParse(arrVersion[0], out serverVersionNumber);
                    if (arrVersion.Length > 1)
                        Int32.TryParse(arrVersion[1], out serverMinorVersionNumber);
                    if (arrVersion.Length > 2)
                        Int32.TryParse(arrVersion[2], out fixPackLevel);
                }
                catch
                {
                }
            }
        }//

        /// <summary>
        /// Helper to determine PlatformType , used in DataConnection.cs
        /// </summary>
        /// <param name="serverType"></param>
        /// <returns></returns>
        public static string getServerPlatformType(string serverType)
        {
            // Any server type not listed maps to "DB2/LUW". The match ignores case, and a null
            // serverType throws.
            string strPlatform = "DB2/LUW";

            switch (serverType.ToUpperInvariant())
            {
                case "DB2AS400":
                case "AS":  // DB2 for i V7 support
                    strPlatform = "DB2/I";
                    break;
                case "DB2":
                    strPlatform = "DB2/ZOS";
                    break;
                case "UNIVERSE":
                case "UNIDATA":
                    strPlatform = "U2";
                    break;
                // The slash forms map to "IDS", while INFORMIX and the underscore forms map to
                // "INFORMIX".
                case "IDS/NT":
                case "IDS/NT32":
                case "IDS/NT64":
                case "IDS/UNIX32":
                case "IDS/UNIX64":
                    strPlatform = "IDS";
                    break;
                case "INFORMIX":
                case "IDS_NT":      //used by DataConn
                case "IDS_NT32":  //custom alias
                case "IDS_NT64":  //custom alias
                case "IDS_UNIX32":  //custom alias
                case "IDS_UNIX64":  //custom alias
                    strPlatform = "INFORMIX";
                    break;
                default:
                    break;
            }//switch

            return strPlatform;
        }//getServerPlatformType()



        /// <summary>
        /// Set the null values to default, required for Column display in PropertyPane.
        /// </summary>
        /// <param name="dsXML"></param>
        public static void setNullToDefVals(ref DataSet dsXML)
        {
            try
            {
                // Every DBNull cell is replaced by a type default: "" for string, 0 for Int32,
                // 2000-01-01 for DateTime and 0 for Decimal. Other column types keep DBNull, and
                // any exception leaves the data set partly updated.
                if (dsXML.Tables.Count > 0)
                {
                    for (int iTable = 0; iTable < dsXML.Tables.Count; iTable++)
                    {
                        if (dsXML.Tables[iTable].Rows.Count > 0)
                        {
                            for (int iRow = 0; iRow < dsXML.Tables[iTable].Rows.Count; iRow++)
                            {
                                for (int iCol = 0; iCol < dsXML.Tables[iTable].Columns.Count; iCol++)
                                {
                                    if (dsXML.Tables[iTable].Rows[iRow][iCol] == System.DBNull.Value)
                                    {
                                        DateTime dt = new DateTime(2000, 1, 1);

                                        if (dsXML.Tables[iTable].Columns[iCol].DataType == System.Type.GetType("System.String"))
                                            dsXML.Tables[iTable].Rows[iRow][iCol] = "";
                                        else if (dsXML.Tables[iTable].Columns[iCol].DataType == System.Type.GetType("System.Int32"))
                                            dsXML.Tables[iTable].Rows[iRow][iCol] = 0;
                                        else if (dsXML.Tables[iTable].Columns[iCol].DataType == System.Type.GetType("System.DateTime"))
                                            dsXML.Tables[iTable].Rows[iRow][iCol] = dt;
                                        else if (dsXML.Tables[iTable].Columns[iCol].DataType == System.Type.GetType("System.Decimal"))
                                            dsXML.Tables[iTable].Rows[iRow][iCol] = 0.0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }//setNullToDefVals()

        /// <summary>
        /// Retrieve the list of schemas from the server.
        /// </summary>
        /// <param name="dataConn"></param>
        /// <param name="m_schemaList"></param>
        public static void GetListOfSchemas(DataConn dataConn, out ArrayList m_schemaList)
        {
            // The list stays null on any failure or when neither root element is found. Callers
            // must treat null as meaning no data.
            m_schemaList = null;

            try
            {
                Object xmlDoc = dataConn.VsConnInst.SchemaObjectProvider.GetXmlDbObject();
                XmlDocument schemasXmlDoc = new XmlDocument();
                schemasXmlDoc.LoadXml((xmlDoc.ToString()));

                XmlNode schemaListNode = null;

                // The server XML may have either a NewDataSet root or a SCHEMAS root, and both
                // hold SCHEMA children.
                schemaListNode = schemasXmlDoc.SelectSingleNode("/NewDataSet");
                if (schemaListNode == null)
                {
                    schemaListNode = schemasXmlDoc.SelectSingleNode("/SCHEMAS");
                    if (schemaListNode == null)
                        return;
                }

                XmlNodeList schemaNodeList = schemaListNode.SelectNodes("SCHEMA");
                ArrayList arrListSchemasTmp = new ArrayList();

                foreach (XmlNode eachNode in schemaNodeList)
                {
                    // Each name is stored in its always-quoted model form. A schema without a
                    // SCHEMANAME gives null, the filter then throws, and the whole list stays
                    // null.
                    string strTmp = SQLIdentifierFormatter.FormatModelIdentifier(GetChildNodeToString(eachNode, "SCHEMANAME"));
                    if (!IsSystemSchema(strTmp))
                        arrListSchemasTmp.Add(strTmp);
                }
                m_schemaList = arrListSchemasTmp;

            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TriggersView).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(862, 1, ex.StackTrace);
            }
        }//

        /// <summary>
        /// Retrieve the list of table spaces from the server.
        /// </summary>
        /// <param name="dataConn"></param>
        /// <param name="m_tablespaceList"></param>
        public static void GetListOfTablespaces(DataConn dataConn, out ArrayList m_tablespaceList)
        {
            m_tablespaceList = null;

            try
            {
                Object xmlDoc = dataConn.VsConnInst.TablespaceObjectProvider.GetXmlDbObject();
                XmlDocument tbspaceXmlDoc = new XmlDocument();
                tbspaceXmlDoc.LoadXml((xmlDoc.ToString()));

                XmlNode tbspaceListNode = null;

                // The server XML may have either a NewDataSet root or a TABLESPACES root.
                tbspaceListNode = tbspaceXmlDoc.SelectSingleNode("/NewDataSet");
                if (tbspaceListNode == null)
                {
                    tbspaceListNode = tbspaceXmlDoc.SelectSingleNode("/TABLESPACES");
                    if (tbspaceListNode == null)
                        return;
                }

                XmlNodeList tbspaceNodeList = tbspaceListNode.SelectNodes("TABLESPACE");
                ArrayList arrListSchemasTmp = new ArrayList();

                foreach (XmlNode eachNode in tbspaceNodeList)
                {
                    // Tablespace names are formatted as model identifiers and go through the same
                    // name filter as schemas.
                    string strTmp = SQLIdentifierFormatter.FormatModelIdentifier(GetChildNodeToString(eachNode, "TBSPACE"));
                    if (!IsSystemSchema(strTmp))
                        arrListSchemasTmp.Add(strTmp);
                }
                m_tablespaceList = arrListSchemasTmp;

            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TableDesigner).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(861, 1, ex.StackTrace);
            }
        }//

		/// <summary>
		/// return string from child node
		/// </summary>
        /// <param name="node"></param>
        /// <param name="childNodeName"></param>
		/// <returns></returns>
        public static string GetChildNodeToString(XmlNode node, String childNodeName)
		{
			string strRet = null;
			try
			{
                XmlNode childNode = node.SelectSingleNode(childNodeName);
				if(childNode!=null)
				{
					// Empty text is returned as null, so callers see a missing node and an empty
					// node the same way.
					strRet = childNode.InnerText;
					if(strRet==null || strRet.Length ==0)
						strRet=null;
				}
			}
			catch(Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TriggersView).TraceError, ex.StackTrace);
				VsaiDB2Trace.FncData(860, 1, ex.StackTrace);
			}

			return strRet;
		}

        /// <summary>
        /// Check if the given string is one of the reserved SYSxxx	
        /// </summary>
        /// <param name="schemaName"></param>
        /// <returns></returns>
        public static bool IsSystemSchema(string schemaName)
        {
            // The comparison is exact and case-sensitive, and a null schemaName throws.
            return schemaName.Equals("SYSIBM") ||
                    schemaName.Equals("SYSCAT") ||
                    schemaName.Equals("SYSSTAT") ||
                    schemaName.Equals("SYSPROC") ||
                    schemaName.Equals("SYSSTAT") ||
                    schemaName.Equals("SYSPROC") ||
                    schemaName.Equals("SYSFUN") ||
                    schemaName.Equals("SYSROUTINE") ||
                    schemaName.Equals("XUDFS") ||
                    schemaName.Equals("NULLID") ||
                    schemaName.Equals("SYSTOOLS") ||
                    schemaName.Equals("SQLJ") ||
                    schemaName.Equals("SYSXML");
        }

        /// <summary>
        /// Helper to compare the string and its null value.
        /// </summary>
        /// <param name="orgValue"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public static bool IsPropertyChanged(string orgValue, string newValue)
        {
            try
            {
                // Null and blank count as the same value, and values are compared after trimming.
                // Example: (null, "  ") and (" a", "a") are both unchanged.
                if (orgValue == null && newValue == null) // both null. no change
                    return false;
                if (orgValue == null) // means new value must be string not empty
                {
                    if (newValue != null && newValue.Trim() != "")
                        return true;
                    else
                        return false;
                }
                if (newValue == null) // means org value must be string not empty
                {
                    if (orgValue != null && orgValue.Trim() != "")
                        return true;
                    else
                        return false;
                }
                // both are not null, compare it and if not match, return true
                if (orgValue != null && newValue != null && !orgValue.Trim().Equals(newValue.Trim()))
                    return true;
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TriggersView).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(859, 1, ex.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// This utility will get you a unique  new name based on the prefix passed in.
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static string GetANewName(string prefix)
        {
            string strName = "";
            try
            {
                // generate a time stamp
                DateTime dt = DateTime.Now;

                // the name format : DB2Trigger_MMddyyhhmmssff
                if (prefix != null && prefix.Length != 0)
                    strName = strName + prefix;

                // hh is the 12-hour clock, and uniqueness only holds to the hundredth of a second.
                // Example: prefix "TRG" at 07:24:15.30 on 3/15/07 gives "TRG03150707241530".
                strName = strName + dt.ToString("MMddyyhhmmssff");
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TriggersView).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(858, 1, ex.StackTrace);
            }

            return strName;
        }

        /// <summary>
        /// This utility will get you a unique short new name based on the prefix passed in.
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static string GetANewName_ShortVersion(string prefix)
        {
            string strName = "";
            try
            {
                // generate a time stamp
                DateTime dt = DateTime.Now;
                // The name format =  prefix followed by mmssff
                if (prefix != null && prefix.Length != 0)
                    strName = strName + prefix;

                // Only minutes, seconds and hundredths are used, so names repeat every hour.
                strName = strName + dt.ToString("mmssff");
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TriggersView).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(857, 1, ex.StackTrace);
            }
            return strName;
        }//GetANewName_ShortVersion()

        /// <summary>
        /// Generate new name base on the existing name or prepare name.
        /// </summary>
        /// <param name="listOfNames"></param>
        /// <param name="searchName"></param>
        /// <returns></returns>
        public static string GetNextNameForAlikeNames(ArrayList listOfNames, string searchName)
        {
            string strRetName = searchName;
            int intRet = GetNextNumberForAlikeNames(listOfNames, searchName);
            // The result is always a double-quoted identifier. Example: ("ABC", with ABC1 taken)
            // gives "\"ABC2\"".
            SQLIdentifierFormatter.QuoteIdentifier(true, searchName + intRet, out strRetName);

            return strRetName;
        }


        /// <summary>
        /// Return the next number available under "listOfNames" so we
        /// don't conflict with existing names
        /// The logic is we search all numerical part of searchName, and 
        /// return the max + 1. 
        /// eg. we have names ABC, ABC12, ABC3
        ///	searching ABC returns 13.
        ///	We also need to check if "searchName"+intRet exsits in the index (avoid case like
        /// searching "ABCD" will not return 1212)
        /// </summary>
        /// <param name="listOfNames"></param>
        /// <param name="searchName"></param>
        /// <returns></returns>
        public static int GetNextNumberForAlikeNames(ArrayList listOfNames, string searchName)
        {
            int max = 0;
            SortedList list = new SortedList();
            for (int i = 0; i < listOfNames.Count; i++)
            {
                string existName = listOfNames[i].ToString();
                existName = existName.ToUpperInvariant();
                // Stored names are upper-cased and unquoted before matching, so "abc1" and
                // "\"ABC1\"" both match the search "ABC".
                existName = SQLIdentifierFormatter.ParseUserIdentifier(existName, FormatFlags.Default);

                searchName = searchName.ToUpperInvariant();
                if (existName.StartsWith(searchName))
                {
                    // Two names that are equal after upper-casing share one key.
                    list[existName] = existName;
                    string afterPart = existName.Substring(searchName.Length);
                    int num;
                    try
                    {
                        // A suffix that is empty or not numeric counts as 0.
                        num = Int32.Parse(afterPart);
                    }
                    catch (Exception)
                    {
                        num = 0;
                    }

                    if (num > max)
                        max = num;
                }
            }

            max = max + 1; // next number after the current max

            // The lowest unused number from 1 to max is returned first, and max + 1 only when all
            // of them are taken. Example: ABC, ABC12, ABC3 gives 1, while ABC1, ABC2 gives 3.
            for (int i = 1; i < max; i++)
            {
                string searchPlusNum = searchName + i.ToString();
                if (!list.Contains(searchPlusNum))
                    return i;
            }
            return max;
        }

        /// <summary>
        /// util to check whether the ARRAY data type is supported by the server.
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static bool isArrayDTSupported(DataConn conn)
        {
            // check prereq for ARRAY DT support
            if (conn.DbPlatformName.Equals("OS390"))  //Z/OS 11.1
            {
                // On OS390, ARRAY needs major version 11 or higher. A non-numeric major part
                // throws FormatException.
                String[] arrPlatFormInfo = conn.ServerVersion.Split('.');

                if (Convert.ToInt32(arrPlatFormInfo[0]) >= 11)
                    return true;
            }
            else
                if (conn.DbPlatformName.Equals("UW")) //LUW V9.7
                {
                    Int32 serverVersionNumber = 0;
                    Int32 serverMinorVersionNumber = 0;
                    // On UW, ARRAY needs version 9.7 or higher. Example: "10.1" is supported,
                    // while "9.5" is not.
                    getDBMajorMinorVersion(conn.ServerVersion, out serverVersionNumber, out serverMinorVersionNumber);
                    if (serverVersionNumber > 9 || (serverVersionNumber == 9 && serverMinorVersionNumber >= 7))
                        return true;
                }
            else
                    if (conn.DbPlatformName.Equals("AS400")) // DB2 for i V7 support
                {
                    String[] arrPlatFormInfo = conn.ServerVersion.Split('.');
                    // On AS400, ARRAY needs version 7.1 or higher. A version string with no period
                    // throws unless the major part is above 7.
                    if (Convert.ToInt32(arrPlatFormInfo[0]) > 7 || (Convert.ToInt32(arrPlatFormInfo[0]) == 7 && Convert.ToInt32(arrPlatFormInfo[1]) >= 1))
                        return true;
                }

            return false;
        }
        #endregion
    }
}
