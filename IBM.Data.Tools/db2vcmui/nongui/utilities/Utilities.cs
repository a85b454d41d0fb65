using System;
using System.Net;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using EnvDTE;
using System.IO;
using System.Text;
using System.Data;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.VSHelp80;
using IBM.Data.Tools.db2vstrt;
using System.Data.Common;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.db2vcmui.nongui.utilities
{
    /// <summary>
    /// Contains a bunch of Utility methods required by various *.cs files
    /// </summary>
    public class Utilities
    {
        /// <summary>
        /// The SQL Keywords, which indicate that the clause after this keyword
        /// contains stuffs that we are not interested in
        /// This is used when we need to get the table name from the SELECT SQL
        /// string. We will strip out this extra portion in the string, because it gets in
        /// the way when we need to proceed the text for detecting the table names
        /// </summary>
        public static string[] SELECT_STRIPPED_OUT_TOKENS = {" WHERE ", " GROUP ", " HAVING ", " ORDER "};

        /// <summary>
        ///  the list of character delimiters to be used in parsing SQL table names, etc..
        /// </summary>
        private static char[] DELIMITERS = {'\r','\n',' ',',','>','<','!','=', '@','#','$','%','^','&','(',')','-','+','*','?','|','\\', '/', '[', ']', ';'};

        /// <summary>
        /// The well-known file used for trace purposes
        /// </summary>
        public static string TRACE_FILE_NAME = "c:\\DesignerTestTrace.txt";

        /// <summary>
        /// The tool assemblies that are loaded once before the first object is instantiated
        /// </summary>
        private static string[] allToolsAssemblies = {"ActiproSoftware.Shared.WinForms", "ActiproSoftware.SyntaxEditor.WinForms", "ActiproSoftware.Wizard.WinForms",
                                                      "C1.Win.C1FlexGrid.4", "C1.Win.C1FlexGrid.Classic.4", "MindFusion.Common.WinForms", "MindFusion.Diagramming",
                                                      "MindFusion.Diagramming.WinForms", "MindFusion.Diagramming.WinForms.Controls", "MindFusion.Scripting",
                                                      "MindFusion.Barcodes", "MindFusion.Licensing", "MindFusion.Common", "MindFusion.Graphs",
                                                      "db2vc2cs91", "db2vcmui91", "db2vcnui91", "db2vcutl91", "db2vdbax91", "db2vmdlx91", "db2vutlx91", "db2vwiz91",
                                                      "IBM.Data.Tools.Debugger", "IBM.Data.Tools.Extension.Common", "IBM.Data.Tools.ModelExtension.DbExtension",
                                                      "IBM.Data.Tools.Provider.DB2", "LandaNex", "BravoZa", "RenbeVio", "db2vstri91", "db2vstrt91",
                                                      "db2vdbg91", "db2vdbgi91", "db2vls91", "db2voptk91", "db2vpr91", "db2vutil91", "db2vwizh91",
                                                      "IBM.Data.Tools.LanguageService.Interop"};

        /// <summary>
        /// true once the tool assemblies have been loaded
        /// </summary>
        private static bool bAssembliesInited = false;

        /// <summary>
        /// Obtains a list of all the underlying IP addresses for a given machine
        /// from the machine name. If not present, opens up the local machine
        /// 
        /// </summary>
        /// <param name="args">The machine name</param>
        /// <param name="hostName">The host name</param>
        /// <returns>the list of all ip addresses</returns>
        public static IPAddress[] GetTheIPAddress(string[] args, out string hostName)
        {
            string name = "";
            if ((args == null) || (args.Length == 0))
            {
                name = Dns.GetHostName();
            }
            else
            {
                // Only the first argument is used; other arguments are ignored.
                name = args[0];
            }
            hostName = name;

            // The name is resolved through DNS, so an unknown host throws instead of returning an
            // empty list.
            IPHostEntry ipe = Dns.GetHostEntry(name);
            return ipe.AddressList;
        }

        /// <summary>
        /// Reads a file if the file name is not null or empty and returns the string
        /// 
        /// </summary>
        /// <param name="filename">the file name to read in</param>
        /// <returns>the file contents</returns>
        public static string ReadFromTheFile(string filename)
        {
            string str = null;
            if ((filename == null) || (filename.Trim() == ""))
            {
                return str;
            }

            StringBuilder sb = new StringBuilder();
            StringWriter writer = new StringWriter(sb);
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                StreamReader reader = new StreamReader(fileStream);
                string ip;
                // Lines are rejoined with the platform newline, so every line, the last one
                // included, ends with one. The original line endings are not kept.
                while ((ip = reader.ReadLine()) != null)
                {
                    writer.WriteLine(ip);
                }
                str = sb.ToString();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, e.Message);
                if (writer != null)
                {
                    writer.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                // Read errors are shown to the user and turned into null; nothing is thrown.
                return null;
            }
            writer.Close();
            fileStream.Close();
            return str;
        }

        /// <summary>
        /// Writes the content to a file
        /// 
        /// </summary>
        /// <param name="fileName">the file name into which to write</param>
        /// <param name="content">the contents to be written</param>
        /// <returns>the file contents</returns>
        public static string WriteToTheFile(string fileName, string content)
        {
            if ((fileName == null) || (fileName.Trim() == ""))
            {
                return content;
            }
            FileStream fs = null;
            StreamWriter writer = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                // FileMode.Create replaces any existing file; the text is written as UTF-16 with a
                // byte order mark.
                writer = new StreamWriter(fs, Encoding.Unicode);
                writer.Write(content);
                writer.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                if (writer != null)
                {
                    writer.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
                // The error is shown to the user and also rethrown to the caller.
                throw e;
            }
            return content;
        }

        /// <summary>
        /// Writes a trivial string to a well-known file for trace purposes
        /// 
        /// </summary>
        /// <param name="content"></param>
        /// <returns>the file contents</returns>
        public static string TraceWriter(string content)
        {
            return TraceWriter(TRACE_FILE_NAME, content);
        }

        /// <summary>
        /// Writes file content, if the file name is not null or empty
        /// 
        /// </summary>
        /// <param name="fileName">file name to write in</param>
        /// <param name="content">the data to be written</param>
        /// <returns>The file contents</returns>
        public static string TraceWriter(string fileName, string content)
        {
            if ((fileName == null) || (fileName.Trim() == ""))
            {
                return content;
            }
            try
            {
                // Appends to the file, creating it when missing. Each entry starts on a new line,
                // and the StreamWriter writes UTF-8.
                FileStream fs = new FileStream(fileName, FileMode.Append, FileAccess.Write);
                StreamWriter writer = new StreamWriter(fs);
                writer.Write("\r\n" + content);
                writer.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
            return content;
        }

        /// <summary>
        /// Obtains the attribute value(string) given the xml node, the xpath for
        /// the <code>nodeName</code>, the <code>attrName</code>'s value
        /// </summary>
        /// <param name="doc">The XML node</param>
        /// <param name="xpath">The xpath of the node using which we can select the unique node</param>
        /// <param name="attrName">The atribute name whose value we want to get</param>
        /// <returns>the attribute value</returns>
        public static string GetXmlAttribute(XmlDocument doc, string xpath, string attrName)
        {
            XmlNode node;

            node = doc.SelectSingleNode(xpath);
            if (node == null)
            {
                return null;
            }
            XmlAttributeCollection attrs = node.Attributes;
            if (attrs == null)
            {
                return null;
            }
            XmlAttribute attr = (XmlAttribute)attrs.GetNamedItem(attrName);
            if (attr == null)
            {
                return null;
            }
            return attr.Value;
        }

        /// <summary>
        /// Provides contextual help for a string, which is generally an ID
        /// 
        /// </summary>
        /// <param name="keyword">The input keyword</param>
        public static void HelpDisplayHelpFromKeyword(string keyword)
        {
            EnvDTE._DTE dte = GetTheDTEInstanceObject();
            if (dte == null)
            {
                return;
            }

            Help2 objHelp = (Help2)dte.GetObject("Help2");
            objHelp.DisplayTopicFromF1Keyword(keyword);
        }

        /// <summary>
        /// Obtains the value of an attribute in an XML node given the xml node and the xpath
        /// of the node
        /// 
        /// </summary>
        /// <param name="nd">the XML node</param>
        /// <param name="xpath">the xpath of the node to filter</param>
        /// <param name="attrName">the name of the attribute to look for</param>
        /// <returns>The attribute value</returns>
        public static string GetXmlAttribute(XmlNode nd, string xpath, string attrName)
        {
            XmlNode node;

            node = nd.SelectSingleNode(xpath);
            if (node == null)
            {
                return null;
            }
            XmlAttributeCollection attrs = node.Attributes;
            if (attrs == null)
            {
                return null;
            }
            XmlAttribute attr = (XmlAttribute)attrs.GetNamedItem(attrName);
            if (attr == null)
            {
                return null;
            }
            return attr.Value;
        }

        /// <summary>
        /// Sets the value of an attribute in an XML node given the xml node and the xpath
        /// of the node
        /// 
        /// </summary>
        /// <param name="nd">the XML node</param>
        /// <param name="xpath">the xpath of the node to filter</param>
        /// <param name="attrName">the name of the attribute to look for</param>
        /// <param name="attrValue">the value of the attribute to set</param>
        /// <returns>None</returns>
        public static void SetXmlAttribute(XmlNode nd, string xpath, string attrName, string attrValue)
        {
            XmlNode node;

            node = nd.SelectSingleNode(xpath);
            if (node == null)
            {
                return;
            }
            XmlAttributeCollection attrs = node.Attributes;
            if (attrs == null)
            {
                return;
            }
            XmlAttribute attr = (XmlAttribute)attrs.GetNamedItem(attrName);
            // A missing attribute is created on the found node. A missing node, or a node without
            // attributes, is left alone with no error.
            if (attr == null)
            {
                attr = node.OwnerDocument.CreateAttribute(attrName);
                attr.Value = attrValue;
                node.Attributes.Append(attr);
            }
            else
            {
                attr.Value = attrValue;
            }
            return;
        }

        /// <summary>
        /// Capitalizes the string specified without doing double quotes 
        /// 
        /// </summary>
        /// <param name="inputString">the inputstring which contains double quotes</param>
        /// <param name="quotedString">the character specified within which we do not uppercase
        /// the substring</param>
        /// <returns>the capitalized string</returns>
        public static string SpecialUpperCase(string inputString, char quotedString)
        {
            return inputString;
        }
        
        /// <summary>
        /// Gets the string value from the node; 0 is the default value which integer
        /// values have
        /// 
        /// </summary>
        /// <param name="node">the XML node</param>
        /// <param name="childNodeName">the child XML nodename within the XML node
        /// which needs to be looked up</param>
        /// <returns>The result, which is 0 if not found</returns>
        public static string GetChildNodeToInt(XmlNode node, string childNodeName)
        {
            string str = GetChildNodeToString(node, childNodeName);
            if (str == null)
            {
                // Despite the name, the text is returned unparsed; only a missing or empty value
                // becomes "0".
                return "0";
            }
            return str;
        }

        /// <summary>
        /// Gets a true/false string from the XML node
        /// </summary>
        /// <param name="node">the XML node representing the parent node between whose XPath
        /// we want to query to get the true/false value</param>
        /// <param name="xPath">the xpath from <code>node</code> to the boolean value</param>
        /// <returns>true/false string</returns>
        public static string GetChildNodeToBool(XmlNode node, string xPath)
        {
            string str = GetChildNodeToString(node, xPath);

            if (str == null)
            {
                return "False";
            }

            // The value is checked case-insensitively, but it is returned trimmed in its original
            // case, e.g. " true " gives "true". Anything else, a missing node included, gives
            // "False".
            if (!((str.Trim().ToUpperInvariant().Equals("TRUE")) || 
                  (str.Trim().ToUpperInvariant().Equals("FALSE")))
                )
            {
                return "False";
            }
            return str.Trim();
        }
        /// <summary>
        /// Gets the inner text of a child node; null if not found or empty
        /// </summary>
        /// <param name="node">The intial node - the XMl reader node</param>
        /// <param name="childNodeName">The child node from the input node</param>
        /// <returns>The inner text of the child node</returns>
        public static string GetChildNodeToString(XmlNode node, string childNodeName)
        {
            string returnVal = null;
            XmlNode tNode = node.SelectSingleNode(childNodeName);
            if (tNode != null)
            {
                returnVal = tNode.InnerText;
                // An empty element gives null, the same as a missing one.
                if ((returnVal == null) || (returnVal.Length == 0))
                {
                    returnVal = null;
                }
            }            
            return returnVal;
        }

        /// <summary>
        /// DESCRIPTION: Parses a simple SQL Statement and obtains the parameters which are indicated in the SQL statement
        ///              using a colon. This is from V81 onwards.
        /// 
        /// PARAMETERS:                
        ///                sql -> The message to be printed
        ///                sqlID -> the unique id of the sql. This is specfied because we need to return key/value pair
        ///                         here.
        ///   
        /// USAGE: _ghUtilities.ParseTheSQLParameters(sql);
        /// </summary>
        /// <param name="sql">the sql string</param>
        /// <param name="sqlID">the unique is, that is associated with the sql</param>
        /// <returns>the parameters list</returns>
        public static SortedList GetTheSQLParameters(string sql, string sqlID)
        {
            if ((sql == null) || (sql == ""))
            {
                return null;
            }

            string parameterVal = null;
            SortedList parameterList = new SortedList();
            int len = 0;

            int i = sql.IndexOf(":");
            while (i != -1)
            {
                // The parameter name ends at the first delimiter after the colon. For example,
                // "WHERE A=:p1 AND B=:p2" gives the keys p1 and p2, each mapped to sqlID.
                int threshhold = sql.IndexOfAny(DELIMITERS, i+1);
                
                // A parameter at the end of the text has no delimiter after it. len is set to the
                // full length so the check below ends the loop.
                if (threshhold == -1) //--> then the SQl ends with the parameter character
                {
                    parameterVal = sql.Substring(i+1);
                    len = sql.Length;
                }
                else
                {
                    len = threshhold - (i+1);
                    parameterVal = sql.Substring(i+1, len).Trim();
                }
                
                // A name used twice is stored once; the first sqlID is kept.
                if (!parameterList.Contains(parameterVal.Trim()))
                {
                    parameterList.Add(parameterVal.Trim(), sqlID);
                }
                len++;
                
                //--> Ok, now go to next character after the delimiter
                //--> and see if ':' is next
                if (((len) > sql.Length) || (threshhold+1 > sql.Length))
                {
                    break;
                }

                // The next search starts after the delimiter. A colon that follows another colon
                // directly, or an empty name, still adds a key, e.g. "::" yields an empty key.
                i = sql.IndexOf(":", threshhold + 1);
            }
            return parameterList;
        }

        /// <summary>
        /// Upper cases only the parameters which are indicated using a colon.
        /// 
        /// </summary>
        /// <param name="sql">the query which contains the removable double quotes from a string</param>
        /// <returns>capitalized sql</returns>
        public static string UpperCaseTheParametersWithColon(string sql)
        {
            // The id is only needed to satisfy the list's key/value shape; only the keys are used
            // here.
            SortedList sl = GetTheSQLParameters(sql, "SomeID");
            if (sl == null)
            {
                return sql; //--> No parameters at all, then return the original one
            }
            
            for (int i = 0; i < sl.Count; i++)
            {
                string parameterVal = (string)sl.GetKey(i);
                string parameterNewVal = FormatUserIdentifier(parameterVal);
                // Every occurrence of ":name" is rewritten, e.g. ":p1" becomes ":P1". A name that
                // is not a valid identifier stays as typed, because FormatUserIdentifier returns
                // the input unchanged when it is invalid.
                sql = sql.Replace(":" + parameterVal, ":" + parameterNewVal);
            }
            return sql;
        }

        /// <summary>
        /// Parses the double quotes <code>objectName</code> and ignores double quotes in the
        /// embedded strings also
        /// e.g., a"""b becomes a"""""b
        /// 
        /// </summary>
        /// <param name="objectName">the object name which contains double quotes</param>
        /// <returns>the modified string</returns>
        public static string getQuotedNameForObject(string objectName)
        {
            if (objectName == null)
            {
                return null;
            }
            if (objectName.StartsWith("\""))
            {
                return objectName;
            }

            // Every embedded quote is doubled and the result is wrapped in quotes. For example,
            // a"b becomes "a""b". A name that already starts with a quote is returned unchanged.
            string[] objArr = objectName.Split('\"');
            string tval = null;

            if (objArr.Length > 1)
            {
                bool firstTime = true;
                foreach (string s in objArr)
                {
                    if (firstTime)
                    {
                        tval = s;
                        firstTime = false;
                    }
                    else
                    {
                        tval += s;
                    }
                    tval += "\"";
                    tval += "\"";
                }
                // Each piece was followed by a quote pair; the pair after the last piece is
                // removed.
                tval = tval.Substring(0, tval.Length - 2);
            }
            else
            {
                tval = objectName;
            }
            objectName = "\"";
            objectName += tval;
            objectName += "\"";
            return objectName;
        }

        /// <summary>
        /// Gets the object name stripped off double quotes
        /// 
        /// </summary>
        /// <param name="objectName">the object name which contains double quotes</param>
        /// <returns>the modified object name</returns>
        public static string getObjectNameWithoutQuotes(string objectName)
        {
            if (objectName == null)
            {
                return null;
            }
            objectName = objectName.Trim();
            if ((objectName.Length > 0) && (objectName.StartsWith("\"")))
            {
                // Every quote becomes a blank and the ends are trimmed, e.g. "\"ab\"" gives ab.
                // Inner quotes leave blanks behind, e.g. "\"a\"\"b\"" gives "a  b".
                return objectName.Replace("\"", " ").Trim();
            }
            return objectName;
        }

        /// <summary>
        /// Inserts double quotes around the lower case string and returns it
        /// 
        /// </summary>
        /// <param name="objectName">the object name which will contain quotes after this method</param>
        /// <returns>the modified object name with double quotes and as lower case</returns>
        public static string getLowerCaseObjectNameWithQuotes(string objectName)
        {
            if (objectName == null)
            {
                return null;
            }
            objectName = objectName.Trim();
            if ((objectName.Length == 0) || (objectName.StartsWith("\""))) 
            {
                return objectName;
            }
            objectName = objectName.Insert(0, "\"");
            objectName = objectName.Insert(objectName.Length, "\"");
            // The quotes are added before folding to lower case, e.g. "Emp" gives "\"emp\"".
            return objectName.ToLowerInvariant();
        }

        /// <summary>
        /// Select a file using the OpenFile dialog box. Shows only the file types that are mentioned
        /// in the <code>filter</code> parameter.
        /// 
        /// </summary>
        /// <param name="filter">the filter to apply while showing the select a file dialog box</param>
        /// <param name="title">the title for the dialog box</param>
        /// <param name="ctrl">the parent control</param>
        /// <returns>the file having the absolute path</returns>
        public static string SelectAFileDlg(string filter, string title, IWin32Window ctrl)
        {
            OpenFileDialog fdlg = new OpenFileDialog();

            fdlg.Title = title;
            fdlg.Filter = filter;

            fdlg.ShowDialog(ctrl);
            // An empty string is returned when the dialog is cancelled.
            return fdlg.FileName;
        }

        /// <summary>
        /// Special uppercase handling for strings with double quotes
        /// </summary>
        /// <param name="str">the inputString for operation</param>
        /// <returns>the uppercased string</returns>
        public static string SpecialUppercaseHandling(string str)
        {
            if (str == null)
            {
                return null;
            }
            str = str.Trim();
            // Text is kept as typed only when it both starts and ends with a quote.
            if (str.StartsWith("\"") && (str.EndsWith("\"")))
            {
                return str;
            }
            return str.ToUpperInvariant();
        }

        /// <summary>
        /// DESCRIPTION: Filters out the special string specified in the filter array and remove them
        ///              from the str array              
        /// </summary>
        /// <param name="str">the str array</param>
        /// <param name="filter">the filter to take out</param>
        /// <returns>the string array</returns>
        public static string[] FilterAndGetRidOfSpecialString(string[] str, string[] filter)
        {
            if ((filter == null) || (str == null))
            {
                return null;
            }
            ArrayList sal = new ArrayList();
            bool bFound;

            //--> copy only the strings in the str array, which are not any of the strings in the 
            //--> filter
            foreach (string s1 in str)
            {
                bFound = false;
                foreach (string s in filter)
                {
                    // A null or blank entry in str is dropped when the filter holds a matching
                    // null or blank entry; other entries must match exactly, including case.
                    if ( ((s == null) && (s1 == null)) || 
                         ((s != null) && (s1 != null) && (s.Trim().Length == 0) && (s1.Trim().Length == 0)) || 
                         ((s != null) && s.Equals(s1))
                       )
                    {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                {
                    sal.Add(s1);
                }
            }

            return (string[])sal.ToArray(typeof(string));
        }

        /// <summary>
        /// Compares the 2 string arrays; returns true if they are the same; false otherwise
        /// It will do a filtering of the arrays if the filter is not null
        /// 
        /// </summary>
        /// <param name="str1">the first string array</param>
        /// <param name="str2">the second string array</param>
        /// <param name="filter">the filter to use</param>
        /// <returns>true if the str1 array == st2 array after filtering; false otherwise</returns>
        public static bool StringArrayEquals(string[] str1, string[] str2, string[] filter)
        {
            if (filter != null)
            {
                str1 = FilterAndGetRidOfSpecialString(str1, filter);
                str2 = FilterAndGetRidOfSpecialString(str2, filter);
            }

            // A null filter leaves the arrays as they are, and a null array on either side is
            // never equal. Entries are compared in order and are case-sensitive.
            if ((str1 == null) || (str2 == null))
            {
                return false;
            }


            if (str1.Length != str2.Length)
            {
                return false;
            }

            for (int i = 0; i < str1.Length; i ++)
            {
                if (!str1[i].Equals(str2[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the CodeGen manager instance which is later on used for ASP.NET /Visual Basic
        /// 
        /// </summary>
        /// <returns>always null</returns>
        public static object GetTheCodeGenManagerInstance()
        {
            return null;
        }

        /// <summary>
        /// Gets the instance of the explorer tree control instance from the MM,
        /// which is later used for doing a reload of the <code>Newly added project</code>
        /// so that the VDC appears for the newly added project without going to the Server Explorer
        /// 
        /// </summary>
        /// <returns>always null</returns>
        public static object GetTheExplorerTreeControlInstance()
        {
            return null;
        }

        /// <summary>
        /// Gets the instance of the DTE object
        /// 
        /// </summary>
        /// <returns>the DTE instance</returns>
        [Obsolete("Use QueryService or GetService against your package to get the DTE instance")]
        public static EnvDTE._DTE GetTheDTEInstanceObject()
        {
            object obj = null;

            // The global helper is requested before DteInst is read; null is returned when no DTE
            // is available.
            VSIPHelperAccessor ohlpAccessor = new VSIPHelperAccessorClass();            
            ((IVSIPHelperAccessor)ohlpAccessor).GetGlobalVSIPHelper();
            obj = VSServiceProvider.DteInst;
            
            if (obj == null)
            {
                return null;
            }
            return (_DTE)obj;
        }

        /// <summary>
        /// Takes out the character specified from the input string and returns this string
        /// if the str parameter is null or Trim == "" or the char c is not found, this method
        /// returns the input string.
        /// </summary>
        /// <param name="str">the input string</param>
        /// <param name="c">the char to take out the string</param>
        /// <returns>the output string</returns>
        public static string TakeOutTheChar(string str, char c)
        {
            if ((str == null) || (str.Trim().Length == 0))
            {
                return str;
            }

            string returnVal = null;
            char ch;

            // Every occurrence is removed. If only c characters remain, the result is null, not an
            // empty string.
            foreach (char ch1 in str)
            {
                ch = ch1;
                if (ch != c)
                {
                    returnVal += ch.ToString();
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Gets the field value from the string e.g, database = MDDB3 
        /// </summary>
        /// <param name="conString">the input string</param>
        /// <param name="tokenID">the token ID for which the value needs to be looked up, such as 'databse'</param>
        /// <returns>the token value</returns>
        private static string getTheConStringToken(string conString, string tokenID)
        {
            if ((conString == null) || (conString.Trim().Length == 0) || (tokenID == null))
            {
                return null;
            }

            conString = conString.Trim();
            // The token is found by a case-insensitive substring search, so the first occurrence
            // wins. "user Id" must be written with exactly one blank to match.
            int i = conString.ToUpperInvariant().IndexOf(tokenID.ToUpperInvariant());
            string s;

            if (i == -1)
            {
                return null; //--> this value is not found in the conString, hence return null
            }
            
            //--> Now get the equals, get the ';' after the corresponding value of the token
            //--> Looking for 'database = MDDB3;' we would start at the equals 
            int j = conString.ToUpperInvariant().IndexOf( "=", i );
            // The value runs from the '=' to the next ';'. For example,
            // "Database=SAMPLE;Server=h:50000" with "database" gives "SAMPLE".
            i = conString.IndexOf(";", j); //--> start looking for ";"
            if (i == (-1))
            {
                //--> ok, then find the space from j+1
                string str1 = conString.Substring(j+1);
                i = j+1;
                
                //--> we first skip the blank
                ///--> here j is a number, and the actualy character may start with more than 1 blank
                //--> but, we need to know how many blanks exist after the equal sign
                int k = 0;
                foreach (char c in str1)
                {
                    if (c != ' ')
                    {
                        break;
                    }
                    k ++;
                    i ++;
                }
     
                for (int index = k; index < str1.Length; index ++)
                {
                    if (str1[index] == ' ')
                    {
                        break;
                    }
                    i ++;
                }
            }
            // i is an absolute index here, so the length is measured from the character after '='.
            s = conString.Substring(j+1, i - (j+1));
            s = s.Trim();
            return s;
        }

        /// <summary>
        /// Gets the Database, server, userID, password parameters given the connection string
        /// 
        /// </summary>
        /// <param name="conString">The connection string</param>
        /// <param name="dbAlias">the database</param>
        /// <param name="userID">the userID</param>
        /// <param name="userPassword">the password</param>
        /// <param name="server">the server</param>
        public static void ParseTheConnectionString(string conString, out string dbAlias, 
                                                    out string userID, out string userPassword, out string server)
        {
            dbAlias = getTheConStringToken(conString, "database");
            userID = getTheConStringToken(conString, "user Id");
            userPassword = getTheConStringToken(conString, "password");
            server = getTheConStringToken(conString, "server");

            //--> Default for server is local host, if nothing is specified
            if ((server == null) || (server.Trim().Length == 0))
            {
                // An absent or blank server always becomes localhost; the other outputs stay null
                // when they are absent.
                server = "localhost";
            }
        }

        /// <summary>
        /// DESCRIPTION: Strips out the token from the SQl statement and returns the stripped out SQl
        /// </summary>
        /// <param name="sql">the sqlstatement</param>
        /// <param name="token">the token for which we want to strip out</param>
        /// <returns>the modified sql</returns>
        public static string _stripOutTheToken(string sql, string token)
        {
            //--> Stripping out stuffs like " WHERE " or " HAVING " or " ORDER " or " GROUP "
            int index = sql.ToUpperInvariant().IndexOf(token);
            if (index != -1)
            {
                sql = sql.Substring(0, index);
            }
            return sql;
        }

        /// <summary>
        /// DESCRIPTION: Strips out the extra stuff after a sql such that proper parsing can be 
        ///              done later
        /// e.g., we will strip out the WHERE clause because it has no use in parsing the 
        ///       table names
        /// 
        /// </summary>
        /// <param name="sql">the sql string</param>
        /// <returns>the modified sql</returns>
        public static string StripOutTheExtraStuffAfterSQLFromTable(string sql)
        {
            //--> Let us first do away with the SQL "where,group by,order by, having" clauses
            //--> These just get in the way when we do parsing
            //--> All these tokens have space after and before them, hence I am not messing
            //--> up with the column names, etc..
            //--> Stripping out stuffs like " WHERE " or " HAVING " or " ORDER " or " GROUP "
            for (int i = 0; i < SELECT_STRIPPED_OUT_TOKENS.Length; i ++)
            {
                // Each token is cut at its first case-insensitive match. The tokens carry a blank
                // on both sides, so a column named WHEREVER is not matched, but a token at the
                // very start or end of the text is not matched either.
                sql = _stripOutTheToken(sql, SELECT_STRIPPED_OUT_TOKENS[i]);
            }
            return sql;
        }

        /// <summary>
        /// DESCRIPTION: From a given SELECT sql statement, the FROM clause is parsed, 
        ///              which contains the table names.
        /// 
        /// PARAMETERS: sqlStatement ->  the SQL string. We assume this is a SELECT SQL string
        /// USAGE: The list is returned from this call. We are returning an ArrayList so that
        ///        we can preserve the ordering of the table names (gHUtiltites.GetTheTableNameFromSQLSELECT(sqlStatement);
        /// </summary>
        /// <param name="sqlStatement">the sql string</param>
        /// <returns>the distinct table names in the order they appear</returns>
        public static ArrayList GetTheTableNameFromSQLSELECT(string sqlStatement)
        {
            string tableName;

            sqlStatement = sqlStatement.Trim();
            // Cutting at WHERE/GROUP/HAVING/ORDER first keeps column names and predicates out of
            // the table list.
            sqlStatement = StripOutTheExtraStuffAfterSQLFromTable(sqlStatement);

            //--> We have to get to the "From" keyword
            //--> The table name we need follows this keyword
            //--> However, we need to ignore keywords like "where etc.."
            int index = sqlStatement.ToUpperInvariant().IndexOf("FROM");
            if (index == -1)
            {
                return null;
            }
            ArrayList sl = new ArrayList();

            // Skip the four letters of FROM; the keyword is matched case-insensitively anywhere in
            // the text, so the first occurrence wins, even one inside a column name.
            int j = index + 4; //--> By-pass the from
            while (j < sqlStatement.Length)
            {
                // Returns the position just past the name it read; a null name means only blanks
                // or commas were left.
                j = _getTheTableName(sqlStatement, j, out tableName);
                if (tableName == null)
                {
                    return sl; //--> No more table names
                }
                // A repeated table name is not added again; in either case j is moved past the
                // next comma, so the next call starts at the next table entry.
                if (!sl.Contains( tableName ) )
                {
                    sl.Add( tableName );
                }

                if (j < sqlStatement.Length)
                {                     
                    //--> Look for the first comma
                    int commaind = sqlStatement.IndexOf( ",", j);
                    if (commaind == -1)
                    {
                        return sl;
                    }
                    j = commaind + 1;
                }
            }
            return sl;   
        }

        /// <summary>
        /// DESCRIPTION: Returns the current table name from the sql string by starting at the position specified
        ///              by the <code>startChar</code> parameter
        /// 
        /// PARAMETERS: the string, the char position to start looking for, the table name (out value)
        /// USAGE : this method is never called outside the class
        /// </summary>
        /// <param name="sql">the sql string</param>
        /// <param name="startChar">the char position to start looking from</param>
        /// <param name="tblName">the table name for the sql</param>
        /// <returns>the number of chars from the original start position, where this method
        ///          ends to get a new table name</returns>
        private static int _getTheTableName(string sql, int startChar, out string tblName)
        {
            tblName = null;
            if (startChar >= sql.Length)
            {
                return sql.Length;
            }

            //--> By-pass the trim part, I am assuming that the table name is specified right
            //--> away with one space between them
            string s = sql.Substring(startChar);
            bool bQuote = false;
            char firstChar = ' ';
            
            //--> By pass the trim part
            foreach (char c in s)
            {
                firstChar = c;
                if ((c != ' ' ) && (c != ','))
                {
                    break;
                }
                startChar ++;
            }

            if (firstChar == '\"')
            {
                bQuote = true;
            }

            s = sql.Substring(startChar);
            int partialPos = 0;
            char ch;

            //--> Here we count the number of characters after the startChar until we reach
            //--> either a space/comma value
            foreach (char c1 in s)
            {
                ch = c1;
                if (!bQuote)
                {
                    if ((ch == ' ') || (ch == ','))
                    {
                        break;
                    }
                    if (ch == '"')
                    {
                        bQuote = true;
                    }
                    partialPos ++;
                }
                else
                {
                    if (ch == '"')
                    {
                        bQuote = false;
                    }
                    else
                    {
                        if ((ch == ' ') || (ch == ','))
                        {
                           break;
                        }
                    }
                    partialPos ++;
                }
            }
            
            //--> Here, the startChar value is retained, so that we can get to the next
            //--> table name
            s = sql.Substring(startChar, partialPos);
            tblName = s;
            return startChar + partialPos;
        }

        /// <summary>
        /// DESCRIPTION: Parses an XML node representing the main XML data (from the character after <code>&ltRunTime...</code>
        ///              came into play because, even if somebody misses out a new line, etc, we will get the right thing.
        /// 
        /// PARAMETERS:                rNode -> The XML Node
        /// 
        /// USAGE: TheObj.GetTheDataConnectionXMLString(xmNode)
        /// </summary>
        /// <param name="rNode">the XML node for the document. i.e., the main document node</param>
        /// <returns>the inner XML for the document node</returns>
        public static string GetTheDataConnectionXMLString(XmlNode rNode)
        {
            string returnXML = null;
            
            XmlNode dNode = rNode.SelectSingleNode("DATACONNECTION");
            if (dNode != null)
            {
                StringBuilder sb = new StringBuilder();
                StringWriter sw = new StringWriter(sb);
                XmlTextWriter wr = new XmlTextWriter(sw);
                dNode.WriteTo(wr);
                // The result is the element's own markup, its tags included, not only its inner
                // XML.
                returnXML = sb.ToString();
                wr.Close();
            }
            return returnXML;
        }

        /// <summary>
        /// Can type1 (RHS) be compared to type2 (LHS)). This will be true if the types are
        /// exactly the same or subtypes of each other. 
        /// eg, Button and Control are comparable : IsObjectOfType(Button, Control) will be true.
        /// 
        /// </summary>
        /// <param name="type1">The RHS type</param>
        /// <param name="type2">The LHS</param>
        /// <returns>true if they are comparable; false otherwise</returns>
        public static bool Are2TypesCompatible(Type type1, Type type2)
        {
            //--> If they are the same type then obviously they are compatible                
            if (type1.Equals(type2))
            {
                return true;
            }

            //--> If we have reached the base type of an object, then we need to 
            //--> stop here. No other match is likely to happen
            if (type2.Equals(typeof(object)))
            {
                return false;
            }

            //--> Here we go get 1 type lower in the heriarchy and do a compare this time.
            return Are2TypesCompatible(type1, type2.BaseType);
        }

        /// <summary>
        /// Determines if an object is of a certain type of not. This determines the actual
        /// object type and see if the type name is compatible with the object type. This then
        /// find out if the type being is an interface that is implemented or not.
        /// 
        /// </summary>
        /// <param name="obj">the object to compare</param>
        /// <param name="type">the type to compare to, with the object</param>
        /// <returns>true if yes; false otherwise</returns>
        public static bool IsObjectOfType(object obj, Type type)
        {
            if (obj == null)
            {
                return false;
            }
            // True when the object's class is the given type or derives from it. Always false for
            // interface types and for null.
            return Are2TypesCompatible(type, obj.GetType());
        }

        /// <summary>
        /// Determines two collections are same or not. It is assumed that the collection objects contain
        /// primitive objects like strings, which will implement the IComparable interface. Later on, the 
        /// IComparable interface will be used to compare the underlying objects in the collection
        /// 
        /// </summary>
        /// <param name="col1">The first collection</param>
        /// <param name="col2">The second collection</param>
        /// <returns>true if the 2 collections are the same in terms of data and ordering within
        /// the collection</returns>
        public static bool Are2CollectionsTheSame(object col1, object col2)
        {
            SortedList scl1 = null;
            SortedList scl2 = null;
            ArrayList acl1 = null;
            ArrayList acl2 = null;

            //--> The ultimate objective is to have a Collection object iterate over it, so that we can
            //--> get the objects, working with simple ArrayList, SortedList (This class is not implemented
            //--> in the MM) should be enough
            if (Utilities.IsObjectOfType(col1, typeof(ArrayList)))
            {
                acl1 = (ArrayList)col1;
            }
            else if (Utilities.IsObjectOfType(col1, typeof(SortedList)))
            {
                scl1 = (SortedList)col1;
            }    
            else
            {
                return false;
            }

            if (Utilities.IsObjectOfType(col2, typeof(ArrayList)))
            {
                acl2 = (ArrayList)col2;
            }
            else if (Utilities.IsObjectOfType(col2, typeof(SortedList)))
            {
                scl2 = (SortedList)col2;
            } 
            else
            {
                return false;
            }
            
            ICollection ic1;
            
            if (scl1 != null)
            {
                ic1 = scl1;
            }
            else
            {
                ic1 = acl1;
                
            }

            ICollection ic2;
            
            if (scl2 != null)
            {
                ic2 = scl2;
            }
            else
            {
                ic2 = acl2;                
            }

            // The comparison is element by element and in order, using Equals. A SortedList yields
            // DictionaryEntry values here and is compared entry by entry.
            if (ic1.Count != ic2.Count)
            {
                return false;
            }

            //--> We will check to make sure that the underlying collections of objects are same
            IEnumerator e1 = ic1.GetEnumerator();
            IEnumerator e2 = ic2.GetEnumerator();

            while (e1.MoveNext())
            {
                e2.MoveNext();
                if (!e1.Current.Equals(e2.Current))
                {
                    return false;
                }
            }
            return true;                       
        }

        /// <summary>
        /// Creates a new node with the tag name being set to the input and appends the node
        /// to the specified node as child.
        /// 
        /// </summary>
        /// <param name="root">The node to which to add the new node.</param>
        /// <param name="XmlTag">The tag name for the element to be created</param>
        /// <param name="val">the value for the node created</param>
        /// <returns>the created element</returns>
        public static XmlNode CreateAndAppendNode(XmlNode root, string XmlTag, string val)
        {
            if (root == null)
            {
                return null;
            }
            XmlNode newNode = root.OwnerDocument.CreateNode(XmlNodeType.Element, XmlTag, "");
            newNode.InnerText = val;
            root.AppendChild(newNode);
            return newNode;
        }

        /// <summary>
        /// Makes a clone of a DB2Parameter collection object
        /// </summary>
        /// <param name="cmdClone">The clone object to be copied to</param>
        /// <param name="cmd">The original DB2 parameter collection object/param>
        public static void MakeACloneOfDB2Parameters(DB2Command cmdClone, DB2Command cmd)
        {
            if (cmd.Parameters == null)
            {
                return;
            }
            DB2Parameter tempObj;

            // The target's parameters are replaced by the source's, in the same order. When the
            // source collection is null, the target is left as it was.
            cmdClone.Parameters.Clear();
            foreach (DB2Parameter param in cmd.Parameters)
            {
                tempObj = new DB2Parameter(param.ParameterName, param.DB2Type, param.Size, param.Direction,
                                           param.IsNullable, param.Precision, param.Scale, param.SourceColumn,
                                           param.SourceVersion, param.Value);
                cmdClone.Parameters.Add(tempObj);
            }
        }

        /// <summary>
        /// Makes a clone of the DB2Connection object
        /// </summary>
        /// <param name="con">the DB2connection object to clone</param>
        /// <returns>the same DB2connection object if no exception occured, null otherwise</returns>
        public static DB2Connection MakeACloneOfDB2Connection(DB2Connection con)
        {
            if (con == null)
            {
                return null;
            }
            
            try
            {
                return (DB2Connection)con.Clone();
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message, CNLS.loadString("DB2_GENERAL_ERROR"));
                return null;
            }
        }

        /// <summary>
        /// Transfers the contents of the src DB2Command object to the target DB2Command object
        /// 
        /// </summary>
        /// <param name="target">the target DB2Command object</param>
        /// <param name="src">the source DB2Command object</param>
        /// <param name="cloneConnection">to clone the connection or not</param>
        /// <returns>the same DB2Command object if success; null otherwise</returns>
        public static DB2Command TransferTheDB2CommandData(DB2Command target, DB2Command src, 
                                                           bool cloneConnection)
        {
            try
            {
                target.CommandText = src.CommandText;
                target.CommandTimeout = src.CommandTimeout;
                target.CommandType = src.CommandType;

                if (cloneConnection)
                {
                    // When cloning fails, the error is shown and the target gets a null
                    // connection; the rest of the copy still goes on.
                    target.Connection = Utilities.MakeACloneOfDB2Connection(src.Connection);
                }
                else
                {
                    target.Connection = src.Connection;
                }
                Utilities.MakeACloneOfDB2Parameters(target, src);
                target.UpdatedRowSource = src.UpdatedRowSource;
                return target; 
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message, CNLS.loadString("DB2_GENERAL_ERROR"));
                return null;
            }
        }

        /// <summary>
        /// Makes a clone of the input command object and returns it
        /// 
        /// </summary>
        /// <param name="cmd">the object to clone</param>
        /// <returns>the cloned object</returns>
        public static DB2Command MakeACloneOfDB2Command(DB2Command cmd)
        {
            if (cmd == null)
            {
                return null;
            }

            DB2Command dcmd = new DB2Command();                        
           
            // The copy always gets its own cloned connection, so closing it does not affect the
            // source connection.
            return Utilities.TransferTheDB2CommandData(dcmd, cmd, true);
        }


        /// <summary>
        /// Select a file name to save to using a dialog box
        /// 
        /// </summary>
        /// <param name="filter">the types of files that need to be displayed</param>
        /// <param name="title">the title of the dialog box</param>
        /// <param name="fileContents">the file contents</param>
        /// <param name="ctrl">the parent control/window whose child the dialog box becomes</param>
        public static void SaveAFileDlg(string filter, string title, string fileContents, IWin32Window ctrl)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = filter;
            sfd.Title = title;
            sfd.RestoreDirectory = true; //--> Bug fixed id 87833
            // The file is written only when the user confirms; cancelling writes nothing.
            if (sfd.ShowDialog(ctrl) == DialogResult.OK)
            {
                Utilities.WriteToTheFile(sfd.FileName, fileContents);
             
            }
        }

        /// <summary>
        /// Select a file name to save to using a dialog box
        /// 
        /// </summary>
        /// <param name="filter">the file filter</param>
        /// <param name="title">the title</param>
        /// <param name="fileContents">the file contents</param>
        /// <param name="ctrl">the parent window</param>
        /// <returns>true if succeed; false otherwise</returns>
        public static bool SaveFileDlg(string filter, string title, string fileContents, IWin32Window ctrl)
        {
            bool bReturn = false;
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = filter;
            sfd.Title = title;
            sfd.RestoreDirectory = true; //--> Bug fixed id 87833
            if (sfd.ShowDialog(ctrl) == DialogResult.OK)
            {
                Utilities.WriteToTheFile(sfd.FileName, fileContents);
                bReturn = true;
                
            }
            return bReturn;
        }

        /// <summary>
        /// Select a file name to save to using a dialog box
        /// 
        /// </summary>
        /// <param name="filter">the types of files that need to be displayed</param>
        /// <param name="title">the title of the dialog box</param>
        /// <param name="fileName">the filename, If passed, dialog returns the same file name</param>
        /// <param name="ctrl">the parent control/window whose child the dialog box becomes</param>
        /// <returns>The file name selected. If fileName is given, dialog returns the same fileName</returns>
        public static string SaveAFileDlgWithFileName(string filter, string title, string fileName, IWin32Window ctrl)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = filter;
            sfd.Title = title;
            sfd.FileName = fileName;
            // The dialog result is not checked. After a cancel, the preset file name, or an empty
            // string, is returned.
            sfd.ShowDialog(ctrl);
            return sfd.FileName;
        }

        /// <summary>
        /// Opens an input file selection dialog
        /// 
        /// </summary>
        /// <param name="filter">the extension for the class</param>
        /// <param name="title">the title for the dialog box</param>
        /// <param name="ctrl">the parent control for this dialog box</param>
        /// <returns>the file selected; NULL otherwise</returns>
        public static string SaveAFileDlg(string filter, string title, IWin32Window ctrl)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = filter;
            sfd.Title = title;
            sfd.ShowDialog(ctrl);
            return sfd.FileName;
        }

        /// <summary>
        /// Merges 2 sorted lists and produces a merged list.
        /// </summary>
        /// <param name="l1">the first list</param>
        /// <param name="l2">the second list</param>
        /// <returns>The combined list</returns>
        public static SortedList MergeTheSortedLists(SortedList l1, SortedList l2)
        {
            if ((l1 == null) || (l1.Count == 0))
            {
                return l2;
            }
            if ((l2 == null) || (l2.Count == 0))
            {
                return l1;
            }
            // l2 is changed in place and returned. On a duplicate key, l2's value is kept and l1's
            // is dropped. A null or empty list returns the other list itself, not a copy.
            IEnumerator enr = l1.Keys.GetEnumerator();
            while (enr.MoveNext())
            {
                if (!l2.Contains(enr.Current))
                {
                    l2.Add(enr.Current, l1[enr.Current]);
                }
            }
            return l2;
        }

        /// <summary>
        /// Combines the names into 3 various names like schema.proc.table. If any
        /// token is NULL, it is willingly ignored
        /// </summary>
        /// <param name="token1">the first token</param>
        /// <param name="token2">the second token</param>
        /// <param name="token3">the third token</param>
        /// <returns>the compined string</returns>
        public static string CombineTheNames(string token1, string token2, string token3)
        {
            token1 = Utilities.FormatUserIdentifier(token1);
            token2 = Utilities.FormatUserIdentifier(token2);
            token3 = Utilities.FormatUserIdentifier(token3);

            // A dot is added only between two non-empty neighbours, e.g. ("s", "p", "t") gives
            // "S.P.T".
            if ((token1 != null) && (token1.Trim().Length != 0) &&
                (token2 != null) && (token2.Trim().Length != 0))
            {
                token1 += ".";
            }
            if ((token2 != null) && (token2.Trim().Length != 0) &&
                (token3 != null) && (token3.Trim().Length != 0))
            {
                token2 += ".";
            }            
            return token1 + token2 + token3;
        }

        /// <summary>
        /// Parses the double quotes objectName and ignores double quotes
        /// in the embedded strings also
        /// e.g., a'''b becomes a'''''b
        /// 
        /// </summary>
        /// <param name="objectName">the object after operation</param>
        public static void FormatSingleQuotedNameForObject(ref string objectName)
        {
            // Same doubling as for double quotes, without wrapping, e.g. it's becomes it''s. Null
            // input is not accepted.
            string[] objArr = objectName.Split('\'');
            string tval = null;

            if (objArr.Length > 1)
            {
                bool firstTime = true;
                foreach (string s in objArr)
                {
                    if (firstTime)
                    {
                        tval = s;
                        firstTime = false;
                    }
                    else
                    {
                        tval += s;
                    }
                    tval += "\'";
                    tval += "\'";
                }
                tval = tval.Substring(0, tval.Length - 2);
            }
            else
            {
                tval = objectName;
            }
            objectName = tval;
        }

        /// <summary>
        /// Determines if a char is a DB2 special char or not
        /// 
        /// </summary>
        /// <param name="c">the char to verify</param>
        /// <returns>true if yes; false otherwise</returns>
        private static bool isDB2SpecialChar(char c)
        {
            switch (c)
            {
                case ' ':
                case '!':
                case '\"':
                case '#':
                case '$':
                case '%':
                case '&':
                case '\'':
                case '(':
                case ')':
                case '*':
                case '+':
                case ',':
                case '-':
                case '.':
                case '/':
                case ':':
                case ';':
                case '<':
                case '=':
                case '>':
                case '?':
                case '@':                                
                case '^':
                case '|':
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns a quoted identifier given a non-quoted identifier.  
        /// 
        /// An embedded quote (") becomes a pair of quotes ("").
        ///
        /// Return true if the logical name has a separate quote or not
        /// </summary>
        /// <param name="fromModel">if this is from model</param>
        /// <param name="identifier">the identifier to be quoted</param>
        /// <param name="quotedIdentifier">the quoted identifier</param>
        /// <returns>true if it has a separate quote else false</returns>
        private static bool QuoteIdentifier(bool fromModel, string identifier, out string quotedIdentifier)
        {
            bool returnValue = false;
            int i, n;
            char c;

            StringBuilder sb = new StringBuilder();

            n = identifier.Length;

            sb.Append('\"');

            for (i = 0; i < n; i++)
            {
                c = identifier[i];
                if (c == '\"')
                {
                    if (!fromModel)
                    {
                        // A pair of quotes in user text stands for one literal quote and is
                        // written back as a pair. A lone quote is also doubled, but it is reported
                        // through the return value.
                        if ((i < n - 1) && (identifier[i + 1] == '\"'))
                        {
                            i++; // Skip double double quotes
                        }
                        else
                        {
                            returnValue = true;
                        }
                    }
                    // Every quote that is kept is written doubled, so for model input "a\"b"
                    // becomes "\"a\"\"b\"".
                    sb.Append('\"', 2);
                }
                else
                {
                    sb.Append(c);
                }
            }

            sb.Append('\"');

            quotedIdentifier = sb.ToString();

            return returnValue;
        }

        /// <summary>
        /// Determines if the input user string is a valid DB2 database object name or not
        /// 
        /// </summary>
        /// <param name="userString">the input string</param>
        /// <param name="fixedString">the modified user string</param>
        /// <returns>true if yes; false otherwise</returns>
        public static bool isValidUserIdentifier(string userString, out string fixedString)
        {
            if (userString == null || userString.Length == 0)
            {
                // We treat NULL logical names and empty strings as valid logical names for historical reasons
                fixedString = userString;
                return true;
            }

            userString = userString.Trim();
            int length = userString.Length;

            // A string made only of blanks is accepted and comes back as a quoted blank.
            if (length == 0)
            { // We do not allow a logical name to be just a blank string (but we do allow quoted blank '" "')
                fixedString = "\" \"";
                return true;
            }

            // A fully quoted name is re-quoted from its inner text. It counts as valid only when
            // the inner text has no lone quote, e.g. "\"a b\"" is valid and stays "\"a b\"", while
            // "\"a\"b\"" is invalid.
            if ((length >= 2) && (userString[0] == '\"') && (userString[length - 1] == '\"'))
            {
                return !QuoteIdentifier (false, userString.Substring(1, length - 2), out fixedString);
            }

            bool isValid = true;

            // Any DB2 special character, a blank included, makes the name invalid. The fixed
            // string is then the quoted form, e.g. "a b" becomes "\"a b\"".
            for (int i = 0; isValid && i < length; i++) {
                isValid = !isDB2SpecialChar(userString[i]);
            }

            if (!isValid)
            {
                QuoteIdentifier(false,  userString, out fixedString);
            }
            else
            {
                // A valid unquoted name is folded to upper case, e.g. "emp" becomes "EMP".
                fixedString = userString.ToUpperInvariant();
            }

            return isValid;
        }

        /// <summary>
        /// VALIDATE USERINPUT STRING FOR VALUES ENTERED BY USER
        /// Returns the same string but quoted if it was not valid otherwise
        /// returns the same string
        /// </summary>
        /// <param name="userString">the string to convert and ID</param>
        /// <returns>the id string</returns>
        public static string FormatUserIdentifier(string userString)
        {
            string fixedString;

            // The quoted form from an invalid name is discarded here. Callers get the raw input
            // back, so "a b" stays "a b" while "emp" becomes "EMP".
            if (isValidUserIdentifier(userString, out fixedString))
            {
                return fixedString;
            }
            else
            {
                return userString;
            }
        }


        /// <summary>
        /// FORMAT CONVERT MODEL STRING FOR DB EXTENSION MODEL
        /// Returns the same string but modeled.
        /// "PDATA".LOGICAL_NAME becomes """PDATA"".LOGICAL_NAME"
        /// </summary>
        /// <param name="modelString">the formatted model string</param>
        /// <returns>the identifier</returns>
        public static string FormatModelIdentifier(string modelString)
        {
            string fixedString;
            if (modelString == null || modelString.Length == 0)
            {
                return modelString;
            }

            // Only trailing blanks are removed; leading blanks are part of a model name.
            modelString = modelString.TrimEnd(null);
            int length = modelString.Length;

            if (length == 0)
            {
                return "\" \"";
            }
            // The branch below always quotes; model strings never take the else path. For example,
            // "PDATA" becomes "\"PDATA\"".
            bool isQuoted = true;
            if (isQuoted)
            {
                QuoteIdentifier(true, modelString, out fixedString);                
            }
            else
            {
                fixedString = modelString;
            }

            return fixedString;
        }

        /// <summary>
        /// PARSE INPUT USER STRING INTO DB OBJECT USER STRINGS.
        /// Examples: A -> A, " A" -> " A"
        /// </summary>
        /// <param name="userString">the input string</param>
        /// <returns>the parsed string</returns>
        public static string ParseUserIdentifier(string userString)
        {
            if (userString == null || userString.Length == 0)
            {
                return userString;
            }

            userString = userString.Trim();
            int length = userString.Length;

            // A name made only of blanks becomes a single blank.
            if (length == 0)
            {
                return " ";
            }

            if ((length >= 2) && (userString[0] == '\"') && (userString[length - 1] == '\"'))
            {
                int i;
                char c;
                StringBuilder ret = new StringBuilder();

                for (i = 1; i < length - 1; i++)
                {
                    c = userString[i];
                    // A doubled quote inside a quoted name stands for one quote, e.g. "\"a\"\"b\""
                    // gives a"b. Unquoted input is folded to upper case instead.
                    if ((c == '\"') && (i < length - 2) && (userString[i + 1] == '\"'))
                    {
                        i++;
                    }

                    ret.Append(c);
                }
                return ret.ToString();
            }

            return userString.ToUpperInvariant();
        }


        /// <summary>
        /// PARSE INPUT TABLE USER STRING INTO DB OBJECT USER STRINGS.
        /// Examples: A.B -> A.B, " ". " " -> " " . " "
        /// </summary>
        /// <param name="userStrings">the user string</param>
        /// <returns>the list parsed</returns>
        public static ArrayList ParseUserIdentifiers(string userStrings)
        {
            bool isValidSyntax = true;
            int i;

            if (userStrings == null || userStrings.Length == 0)
            {
                return null;
            }
            userStrings = userStrings.Trim();
            int length = userStrings.Length;
            char c;

            bool waitToken = true;
            bool onToken = false;
            bool waitDot = false;
            bool quoteToken = false;

            ArrayList stringList = new ArrayList();
            StringBuilder currentToken = new StringBuilder();

            for (i = 0; i < length; i++)
            {
                c = userStrings[i];

                // State machine with three states. waitToken waits for the start of a part,
                // onToken is inside a part, and waitDot follows a quoted part or a blank and waits
                // for the '.'.
                if (waitToken)
                {
                    if (c == '\"')
                    {
                        quoteToken = true;
                        waitToken = false;
                        onToken = true;
                    }
                    else if (c == '.')
                    {
                        // An empty part before a dot is kept as a single blank, e.g. ".T" gives ["
                        // ", "T"].
                        stringList.Add(" ");
                    }
                    else if (!Char.IsWhiteSpace(userStrings, i))
                    {
                        currentToken.Append(c);
                        waitToken = false;
                        onToken = true;
                    }
                }
                else if (onToken)
                {
                    if (c == '\"')
                    {
                        if (quoteToken)
                        {
                            // Inside a quoted part, "" is one literal quote, and a single quote
                            // closes the part. Quoted parts keep their case, e.g. "s.\"my t\""
                            // gives ["S", "my t"].
                            if ((i < length - 1) && (userStrings[i + 1] == '\"'))
                            {
                                currentToken.Append('\"');
                                i++;
                            }
                            else
                            {
                                stringList.Add(currentToken.ToString());
                                currentToken.Length = 0;
                                quoteToken = false;
                                onToken = false;
                                waitDot = true;
                            }
                        }
                        else
                        {
                            // A quote inside an unquoted part makes the whole input invalid, and
                            // null is returned.
                            isValidSyntax = false;
                            currentToken.Append('\"');
                        }
                    }
                    else if (Char.IsWhiteSpace(userStrings, i))
                    {
                        if (quoteToken)
                        {
                            currentToken.Append(c);
                        }
                        else
                        {
                            stringList.Add(currentToken.ToString().ToUpperInvariant());
                            currentToken.Length = 0;
                            onToken = false;
                            waitDot = true;
                        }
                    }
                    else if (c == '.')
                    {
                        if (quoteToken)
                        {
                            currentToken.Append('.');
                        }
                        else
                        {
                            stringList.Add(currentToken.ToString().ToUpperInvariant());
                            currentToken.Length = 0;
                            onToken = false;
                            waitToken = true;
                        }
                    }
                    else
                    {
                        currentToken.Append(c);
                    }
                }
                else if (waitDot)
                {
                    if (c == '.')
                    {
                        waitDot = false;
                        waitToken = true;
                    }
                    else if (c != ' ')
                    {
                        // After a part has been closed, any text other than blanks before the next
                        // dot is invalid, e.g. "a b" returns null.
                        isValidSyntax = false;
                    }
                }

            }

            // The last unquoted part has no terminator and is added here. A quoted part left
            // unclosed at the end is added without its closing quote.
            if (onToken)
            {
                stringList.Add(currentToken.ToString().ToUpperInvariant());
            }

            if (isValidSyntax && stringList.Count > 0)
            {
                return stringList;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Obtains the currenlty running <code>SOLUTION</code> name
        /// 
        /// </summary>
        /// <returns>the name; null if no solution name is available</returns>
        public static string GetTheCurrentSolutionName()
        {
            _DTE dte = Utilities.GetTheDTEInstanceObject();

            // A solution that has not been saved has no file name, and it is reported as null.
            if ((dte == null) || (dte.Solution == null) ||
                (dte.Solution.FullName == null) ||
                (dte.Solution.FullName.Trim().Length == 0) ||
                (dte.Solution.FileName == null) ||
                (dte.Solution.FileName.Trim().Length == 0)
               )
            {
                return null;
            }
            return dte.Solution.FullName;
        }

        /// <summary>
        /// Get the list of C# and VB.NET indentified projects from the <code>EnvDTE</code> instance.
        /// A project is a C# or VB.NET project is there are atleast <code>1</code> file
        /// of type <code>cs</code> or <code>vb</code>
        /// 
        /// </summary>
        /// <param name="currentSolutionName">the current solution name which comes in handy when
        /// the user switches between solutions</param>
        /// <returns>the list of CLR projects</returns>
        public static ArrayList GetTheListOfCLRProjects(out string currentSolutionName)
        {
            currentSolutionName = null;
            EnvDTE._DTE dte = Utilities.GetTheDTEInstanceObject();
            if ((dte == null) || (dte.Solution == null) ||
                (dte.Solution.FileName == null) ||
                (dte.Solution.FileName.Trim().Length == 0)
               )
            {
                return null;
            }

            ArrayList al = IBMVSCodeBridge.GetTheListOfAllProjects(dte);
            
            currentSolutionName = dte.Solution.FullName;
            ArrayList finalList = new ArrayList();

            //--> Now we have got all the projects, only CLR languages are of interest for us
            //--> because, these are the only projects that we can publish to
            //--> We identify a CLR language project by
            //--> looking into the items within it to determine if this is a CLR project or not.
            string retVal;
            for (int i = 0; i < al.Count; i ++)
            {
                Project p = (Project)al[i];

                // A project counts as C# or VB.NET only when its language is recognised and at
                // least one top-level item yields a file code model.
                if (p.ProjectItems.Count == 0)
                {
                    continue;
                }

                //--> Determine if this is a C# or VB.NET project
                if (IBMVSCodeBridge.DetermineTheUnderlyingProjLanguage(p, out retVal))
                {
                    FileCodeModel fileCodeModelMain = null;

                    //--> Now, we need to ensure that we have atleast a cs/vb file within the project
                    //--> This is needed because the project filename may door.vbproj/door.csproj
                    //--> But the extensions may not be .cs or .vb at all

                    foreach (ProjectItem pi in p.ProjectItems)
                    {
                        Enum dLang;
                        fileCodeModelMain = IBMVSCodeBridge.GetFileCodeModel(pi,out dLang);
                        if ( fileCodeModelMain != null )
                        {
                            break;
                        }
                    }

                    if (fileCodeModelMain != null)
                    {
                        //--> This is a C# or VB.NET project
                        finalList.Add(p);
                    }
                }
            }
            return finalList;
        }


        /// <summary>
        /// Get the list of all projects which can denote a web service
        /// The method returns a boolean which denotes if the method was successful
        /// or not. The return boolean is to reduce unnecessary dependency of this API with
        /// any other components.
        /// 
        /// </summary>
        /// <param name="listOfAllProjects">the list of all projects</param>
        /// <param name="currentSolutionName">the current project name</param>
        /// <returns>
        /// true if success; false otherwise
        /// </returns>
        public static bool GetTheListOfWebServiceProjects(out ArrayList listOfAllProjects,
                                                          out string currentSolutionName)
        {
            currentSolutionName = null;
            listOfAllProjects = new ArrayList();
            bool returnVal = false;

            try
            {
                _DTE dte = Utilities.GetTheDTEInstanceObject();
                if ((dte == null) || (dte.Solution == null) ||
                    (dte.Solution.FileName == null) ||
                    (dte.Solution.FileName.Trim().Length == 0)
                )
                {
                    return returnVal;
                }

                ArrayList al = IBMVSCodeBridge.GetTheListOfAllProjects(dte);

                //--> Add the currently running project name from the dte
                currentSolutionName = dte.Solution.FullName;

                //--> Now we have got all the projects, only projects which has the .asmx extension
                //--> are interestesting.
                for (int i = 0; i < al.Count; i++)
                {
                    Project p = (Project)al[i];

                    if (p.ProjectItems.Count == 0)
                    {
                        continue;
                    }
                    bool bFound = false;
                    foreach (ProjectItem pi in p.ProjectItems)
                    {
                        // Only top-level items are searched; the match is a case-sensitive ".asmx"
                        // anywhere in the item name.
                        int index = pi.Name.IndexOf(".asmx");
                        if (index != -1)
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (bFound)
                    {
                        //--> This is a valid web service project file
                        listOfAllProjects.Add(p);
                    }
                }
                
                // Success means at least one web service project was found. Any exception is
                // swallowed and reported as false.
                if ((listOfAllProjects != null) && (listOfAllProjects.Count != 0))
                {
                    returnVal = true;
                }
            }
            catch {
                returnVal = false;
            }
            return returnVal;
        }

        /// <summary>
        /// Validates if an array of files also exist in the file system or not
        /// 
        /// </summary>
        /// <param name="fileNames">the list of filenames</param>
        /// <returns>if success, it returns null; otherwise the filename returned is the one
        /// which doesnot exist in the file system</returns>
        public static string validateTheFileExistence(string[] fileNames)
        {
            //--> if an error is returned, we should return the filename which does not exist
            foreach (string fileName in fileNames)
            {
                // Null or empty names are skipped; the first name that is missing from disk is
                // returned.
                if ((fileName != null) && (fileName.Length != 0))
                {
                    if (!System.IO.File.Exists(fileName))
                    {
                        return fileName;
                    }
                }
            }
            return null;            
        }

        /// <summary>
        /// Validates if the filename exists or not
        /// 
        /// </summary>
        /// <param name="fileName">the filename to validate</param>
        /// <returns>true if it is valid; false otherwise</returns>
        public static bool validateTheFileExistence(string fileName)
        {
            if ((fileName == null) || (fileName.Trim().Length == 0))
            {
                // A blank name is reported as valid rather than as missing.
                return true;
            }
            return System.IO.File.Exists(fileName);
        }

        /// <summary>
        /// Displays a file selection dialog box asking for a file to select 
        /// </summary>
        /// <param name="ctrl">the parent control window</param>
        /// <returns>the selected file path</returns>
        public static string selectAFile(IWin32Window ctrl)
        {
            string filters;
            
            filters = CNLS.loadString("DB2FILES") + " (*.db2;*.sql)|*.db2;*.sql|" + 
                      CNLS.loadString("TEXTFILES") + " (*.txt)|*.txt|" +
                      CNLS.loadString("ALLFILES") + " (*.*)|*.*";
            return Utilities.SelectAFileDlg(filters, CNLS.loadString("WIZ_SELECT_FILE"), ctrl);
        }

        /// <summary>
        /// static member funtion to instantiate the object specified using the assembly name
        /// 
        /// </summary>
        /// <param name="className">the class name</param>
        /// <param name="assemblyName">the assembly name</param>
        /// <returns>the instantiated object</returns>
        public static object InstantiateTheObject(string className, string assemblyName)
        {
            object obj = null;
            System.Reflection.Assembly assm = null;
            try
            {
                //--> try to load the assembly 2 times and throw
                //--> the exception if neither of the times succeeded
                try
                {
                    System.Reflection.Assembly temp1 = null;

                    // The flag is set before the loop, so the tool assemblies are preloaded at
                    // most once per process. A failure part way through is not retried; it falls
                    // through to a single plain LoadFrom below.
                    if( !(bAssembliesInited) )
                    {
                        int pp = 0;
                        bAssembliesInited = true;
                        foreach (string assmName in allToolsAssemblies)
                        {
                            // Each tool assembly is loaded from the install path as <name>.dll
                            // before the requested assembly, so that it is already in the process.
                            temp1 = Assembly.LoadFile(VSHelperFncs.GetToolsInstallPath() + "\\" + assmName + ".dll");
                            pp++;
                        }

                    }
                    temp1 = Assembly.LoadFrom(assemblyName);
                    assm = temp1;
                }
                catch
                {
                    assm = Assembly.LoadFrom(assemblyName);
                }
            }
            catch (Exception)
            {
                assm = null;
            }

            // An assembly that cannot be loaded is always reported by a localized exception that
            // names it. Load errors are never passed on as they are.
            if (assm == (Assembly)null)
            {
                string[] str = {assemblyName};
                Exception e1 = new Exception(CNLS.loadString("ASSEMBLY_NOT_FOUND",str));
                throw e1;
            }

            try
            {
                obj = assm.CreateInstance(className);
            }
            catch
            {
                // CreateInstance returns null when the type is not found. Both fallbacks resolve
                // the type and call its public parameterless constructor; the result is null if
                // the type is still not found.
                Type typ = assm.GetType(className);
                if (typ != null)
                {
                    obj = System.Activator.CreateInstance(typ);
                }
            }
            
            if (obj == null)
            {
                Type typ1 = assm.GetType(className);
                if (typ1 != null)
                {
                    obj = System.Activator.CreateInstance(typ1);
                }
            }

            return obj;
        }
        
        /// <summary>
        /// Given a name, we will make sure that it contains both 8 and 18 characters also
        /// 
        /// </summary>
        /// <param name="name">the name to normalize</param>
        /// <param name="postFix">the constant string that we need to append, not included in
        /// the variable <code>name</code></param>
        /// <param name="MaxCharsAllowed">the chars allowed which corresponds to 8 or 18</param>
        /// <returns>the proper name</returns>
        public static string NormalizeTheName(string name, string postFix, int MaxCharsAllowed)
        {
            string originalStr = name;

            if ((name == null) || (name.Trim().Length == 0))
            {
                name = postFix;
                originalStr = name;
                if ((name == null) || (name.Trim().Length == 0))
                {
                    return null;
                }
            }
           
            //--> make sure this string is less than the max chars allowed (i.e., 8 or 18 whatever is passed)            
            //--> Before going into any further processing, we have to ensure that we restrict the 
            //--> generated name to be of the maximum allowed number of characters(8/18) - including the _FN_UDF
            //--> post fix. Hence the below code
            if (name.Length > MaxCharsAllowed)
            {
                int postFixlen = 0;
                if (postFix != null)
                {
                    // Room is kept for twice the postfix length minus one. For example, name
                    // "ABCDEFGHIJ", postFix "_FN" and max 8 give a reserve of 5, so the result is
                    // "ABC" + "_FN" = "ABC_FN".
                    postFixlen = postFix.Length * 2 - 1;
                }
                
                //--> Whatever be the input parameter length is, we need to have some space 
                //--> for the post fix
                originalStr = originalStr.Substring(0, Math.Max(0, MaxCharsAllowed - postFixlen)) + postFix;
                // A leading quote from a cut quoted name is removed; the closing quote was already
                // lost in the cut.
                if (originalStr.StartsWith("\""))
                {
                    originalStr = originalStr.Substring(1); //--> Remove the first double quote
                }

                //--> There is no close quote to eliminate, because
                //--> the post fix "_FN" will take care of it
            }
            // The text is parsed into its plain form, quoted as a model name, and then checked as
            // a user identifier. A quoted result without special characters is therefore still
            // returned in quoted form.
            return Utilities.FormatUserIdentifier(Utilities.FormatModelIdentifier(Utilities.ParseUserIdentifier(originalStr)));
            
        }

        /// <summary>
        /// copy from one directory to another directory
        /// </summary>
        /// <param name="src"> this is the src directory</param>
        /// <param name="dest">this is the destination directory</param>
        public static void copyDirectory(string src,string dest)
        {
            // A trailing separator is added so that file names can be appended directly. The
            // destination is created when missing.
            if(dest[dest.Length-1] != System.IO.Path.DirectorySeparatorChar)
                dest +=System.IO.Path.DirectorySeparatorChar;
            if(!System.IO.Directory.Exists(dest)) 
                System.IO.Directory.CreateDirectory(dest);

            string[] files = System.IO.Directory.GetFileSystemEntries(src);
            foreach (string file in files)
            {
                // Subdirectories are copied recursively, and files that already exist are
                // overwritten.
                if(System.IO.Directory.Exists(file))
                    copyDirectory(file,dest+System.IO.Path.GetFileName(file));
                else
                    System.IO.File.Copy(file,dest+System.IO.Path.GetFileName(file), true);
            }
        }
    }
}
