/*
 * Turns XML produced by object wizards into either a DDL script file on disk or a small command
 * document. That document asks for a project to be created or loaded and a file to be added to it.
 * The code also converts cached catalog XML into a DataSet. processDDLXmlFromWizard wraps the
 * wizard's DDL text with a header and trailer through addHeaderAndTrailerToDDLFile, then either
 * writes it with writeDDLFile or builds the two-command document. processXmlFromWizard first
 * copies the object's schema and names into out parameters and then builds the same document; both
 * read the project choice through parseProjectSelectionOptions. Every method except the empty
 * constructor is static and shares no state, and each one catches exceptions, shows the message in
 * a message box and returns what it had built so far instead of throwing.
 */
using System;
using System.IO;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;
using System.Xml;
using System.Data;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// Holds only static helpers, so callers use the type name and never need an instance.
    /// </summary>
    public class XmlProcessor
    {
        /// <summary>
        /// Has nothing to set up, because no member keeps instance state.
        /// </summary>
        public XmlProcessor()
        {
        }


        /// <summary>
        /// Returns the command document as a string only when the wizard's project choice is
        /// NEW_PROJECT or EXISTING_PROJECT, compared case-insensitively. For NO_PROJECT it returns
        /// "" and sets fileName to the path of a newly written DDL file, or null if writing failed.
        /// For any other choice, and for empty or unparsable input, it returns "" with every out
        /// parameter still "". fileContents always receives the DDL text with the header and
        /// trailer added once parsing gets that far.
        /// </summary>
        public static string processDDLXmlFromWizard(string xmlFromWizard, out string fileName, out string fileContents, out string userSelection)
        {
            string xmlOut = "";
            fileContents = "";
            fileName = "";
            userSelection = "";
            XmlNode doc;

            string objectTypeStr = "";

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // bIsValidXml hands back its own parsed document through the out argument,
                // replacing the empty one created above. The && chain stops at the first failed
                // test, so empty or malformed input skips all processing and falls through to
                // return "".
                if (StringUtil.bIsStringValid(xmlFromWizard) && XmlUtil.bIsValidXml(xmlFromWizard, out xmlDoc) && xmlDoc != null && xmlDoc.DocumentElement != null)
                {
                    string xPathExpr = "DDLCONTENTS";
                    // A bare element name in SelectSingleNode matches only a direct child of the
                    // root element. If the DDL element is missing, tmpStr stays "", so the output
                    // holds only the header and trailer.
                    doc = xmlDoc.DocumentElement.SelectSingleNode(xPathExpr);
                    string tmpStr = "";
                    if (doc != null)
                    {
                        tmpStr = doc.InnerText;
                        // The caller sees this raw text only if an exception stops the method
                        // before the header and trailer are added below.
                        fileContents = doc.InnerText;
                    }

                    xPathExpr = "DDL_OBJECTTYPE";
                    doc = xmlDoc.DocumentElement.SelectSingleNode(xPathExpr);
                    if (doc != null)
                    {
                        objectTypeStr = doc.InnerText;
                    }

                    // The connection element's name comes from the enum member's name, and its
                    // CONN_ID attribute supplies the connection id. If either is absent, connID
                    // stays "", and in the NO_PROJECT case writeDDLFile then returns null and no
                    // file is written.
                    xPathExpr = CacheElem.CONN_STRING_USED.ToString();
                    XmlNode connNode = xmlDoc.DocumentElement.SelectSingleNode(xPathExpr);
                    string connID = "";
                    if (connNode != null)
                    {
                        connID = XmlUtil.getXmlAttribute(connNode.OuterXml, CacheElem.CONN_ID.ToString());
                    }

                    xPathExpr = "PROJECT_SELECTION_OPTIONS";
                    string userSelectionFile = null;
                    string executeCheckbox = null;
                    string header = null;
                    string trailer = null;
                    string dropStmt = null;
                    string grantStmt = null;
                    XmlNode projNode = xmlDoc.DocumentElement.SelectSingleNode(xPathExpr);
                    if (projNode != null)
                    {
                        // When the options element is missing, userSelection keeps its "" default
                        // and executeCheckbox stays null, which ends in the empty-result path
                        // further down.
                        parseProjectSelectionOptions(projNode, out userSelection, out userSelectionFile, out executeCheckbox);
                    }

                    string executeCheckboxValue = "";
                    // The comparison ignores case, so "true" gives "YES" and "False" gives "NO".
                    // Any other text, or a null left over from a missing options element, matches
                    // neither branch because string.Compare orders null before any string. The
                    // value then stays "".
                    if (string.Compare(executeCheckbox, "TRUE", true) == 0)
                    {
                        executeCheckboxValue = "YES";
                    }
                    else if (string.Compare(executeCheckbox, "FALSE", true) == 0)
                    {
                        executeCheckboxValue = "NO";
                    }


                    // The header and trailer are read from the root element's own children, not
                    // from the script options element parsed further down.
                    fileContents = addHeaderAndTrailerToDDLFile(xmlDoc, tmpStr);

                    // The NO_PROJECT branch is the only one that touches the file system, and it
                    // returns before any command document is built.
                    if (string.Compare(userSelection, "NO_PROJECT", true) == 0)
                    {
                        // Create a DDL file and pass back its name
                        fileName = writeDDLFile(objectTypeStr, fileContents, connID);
                        return xmlOut;
                    }

                    xPathExpr = "SCRIPT_DDL_USER_OPTIONS";
                    projNode = xmlDoc.DocumentElement.SelectSingleNode(xPathExpr);
                    if (projNode != null)
                    {
                        parseScriptOptions(projNode, out header, out trailer, out dropStmt, out grantStmt);
                    }

                    // The root element is created for every choice other than NO_PROJECT. Only the
                    // two project choices below fill it and serialize it; any other choice leaves
                    // xmlOut at "".
                    XmlDocument doc1 = new XmlDocument();
                    XmlElement docElement1 = doc1.CreateElement("DB2PROJECT_XML_TO_PROCESS");
                    doc1.AppendChild(docElement1);

                    XmlElement commandElement1 = null;
                    XmlElement commandElement2 = null;
                    if (string.Compare(userSelection, "NEW_PROJECT", true) == 0 || string.Compare(userSelection, "EXISTING_PROJECT", true) == 0)
                    {
                        // Commands are numbered in the order they are appended: the project
                        // command gets 1 and the file command gets 2.
                        int currentID = 1; // started at 1
                        string projectAction = "";
                        if (string.Compare(userSelection, "NEW_PROJECT", true) == 0)
                        {
                            projectAction = "CREATE_NEW";
                        }
                        else
                        {
                            projectAction = "LOAD_EXISTING";
                        }

                        commandElement1 = doc1.CreateElement("DB2PROJECT_COMMAND");

                        commandElement2 = doc1.CreateElement("DB2COMMAND_ID");
                        // The post-increment writes the current number and then advances it, so
                        // the next command gets the following id.
                        commandElement2.InnerText = Convert.ToString(currentID++);
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2PROJECT_NAME");
                        commandElement2.InnerText = userSelectionFile;
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2PROJECT_ACTION");
                        commandElement2.InnerText = projectAction;
                        commandElement1.AppendChild(commandElement2);

                        // Get the database node connection info from the first command document and
                        // import it into this one
                        if (connNode != null)
                        {
                            // Importing with deep set to false copies the connection element and
                            // its attributes, such as the connection id, but not its child nodes.
                            // The copy belongs to the new document, so it can be appended there.
                            XmlNode nodeToImport = doc1.ImportNode(connNode, false);
                            if (nodeToImport != null)
                            {
                                commandElement1.AppendChild(nodeToImport);
                            }
                        }
                        // The project command is appended before the file command, so document
                        // order matches the command ids.
                        docElement1.AppendChild(commandElement1);



                        commandElement1 = doc1.CreateElement("DB2FILE_COMMAND");

                        commandElement2 = doc1.CreateElement("DB2COMMAND_ID");
                        commandElement2.InnerText = Convert.ToString(currentID++);
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2FILE_ACTION");
                        commandElement2.InnerText = "CREATE_AND_ADD_TO_PROJECT";
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2PROJECT_NAME");
                        commandElement2.InnerText = userSelectionFile;
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2FILE_TYPE");
                        // The file type here is the raw object-type text from the wizard.
                        // processXmlFromWizard maps its enum through XmlObjectUtil instead.
                        commandElement2.InnerText = objectTypeStr;
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2FILE_NAME");
                        // The file name and contents elements are left empty. The DDL text reaches
                        // the caller through fileContents, not through this document.
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2FILE_ISDIRTY");
                        // Holds "YES", "NO" or "", derived from the execute checkbox text above.
                        commandElement2.InnerText = executeCheckboxValue;
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2FILE_POSTACTION");
                        commandElement2.InnerText = "EDIT";
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2FILE_CONTENTS");
                        commandElement1.AppendChild(commandElement2);
                        docElement1.AppendChild(commandElement1);

                        xmlOut = doc1.OuterXml;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null value reaching XmlDocument calls, shows the
                // message and returns whatever xmlOut held, normally "". The out parameters keep
                // the values they had reached.
                System.Windows.Forms.MessageBox.Show("In processDDLXmlFromWizard: " + ex.Message);
            }
            return xmlOut;
        }

        /// <summary>
        /// Joins header, DDL and trailer with the user's statement separator on its own line.
        /// Example: header "H", DDL "D", trailer "T" and separator ";" give "H\n;\nD\n;\nT". With
        /// no header the result is "D\n;\nT". A null ddlContents adds nothing, because string
        /// concatenation treats null as empty. A null document throws inside the try, so the method
        /// shows the message and returns "".
        /// </summary>
        public static string addHeaderAndTrailerToDDLFile(XmlDocument ndoc, string ddlContents)
        {
            string returnDDL = "";
            try
            {

                string xPathExpr = "SCRIPT_HEADER_CONTENTS";
                string tmpStr = "";
                XmlNode header = null;
                header = ndoc.DocumentElement.SelectSingleNode(xPathExpr);
                if (header != null)
                {
                    tmpStr = header.InnerText;
                }

                // load the trailer, if any
            xPathExpr = "SCRIPT_TRAILER_CONTENTS";
            string trailer = "";
            header = null;
            header = ndoc.DocumentElement.SelectSingleNode(xPathExpr);
            if (header != null)
            {
                trailer = header.InnerText;
            }



            string terminator = "";
                // If the settings leave the separator empty, the parts are still split by
                // newlines, so header "H" and DDL "D" give "H\n\nD".
                UserSettingsUtil.getStatementSeparator(out terminator);

                // tmpStr starts as "" and InnerText does not return null, so in practice this test
                // only skips an absent or empty header element.
                if (tmpStr != null && tmpStr.Length != 0)
                {
                    returnDDL = tmpStr + "\n" + terminator + "\n";
                }

                returnDDL = returnDDL + ddlContents;

                if (trailer != null && trailer.Length != 0)
                {
                    returnDDL = returnDDL + "\n" + terminator + "\n" + trailer;
                }

            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            return returnDDL;
        }

        /// <summary>
        /// Write the fileContents (ddl file) to the database's server_files directory
        /// The db's directory is denoted by the name of the connection name passed in
        /// At this time we do not add it to a project.
        /// </summary>
        /// <param name="objectTypeStr"></param>
        /// <param name="fileContents"></param>
        /// <param name="connName"></param>
        public static string writeDDLFile(string objectTypeStr, string fileContents, string connName)
        {
            // Builds the folder for the connection's files next to the default cache location,
            // adds a subfolder for the object type and writes fileContents into a new uniquely
            // named file there. Returns that file's name, or null when the connection name is
            // empty, the cache folder cannot be created, no unique file can be opened or an
            // exception occurs.
            string fullFileNameOut = null;
            try
            {
                string newDDLPath = null;
                // Returns before touching the disk, so an empty connection id from the wizard
                // never produces a file.
                if (!StringUtil.bIsStringValid(connName))
                {
                    return null;
                }

                string cacheLocation = FileUtil.getDefaultCacheLocation(true);

                if (StringUtil.bIsStringValid(cacheLocation))
                {
                    // Drops the last path segment of the cache location. Example: "C:\data\cache"
                    // gives "C:\data", and the target becomes "C:\data\server_files\<connection>".
                    // A location with no backslash makes LastIndexOf return -1, Substring then
                    // throws, and the catch returns null.
                    string basePath = cacheLocation.Substring(0, cacheLocation.LastIndexOf("\\"));
                    // The name is changed in place through ref, so the cleaned name is used both
                    // in the path above and in the createCacheLocation call below.
                    FileUtil.fixNameToFileFriendly(ref connName);

                    // Create targetPath
                    newDDLPath = basePath + "\\server_files\\" + connName; 
                }

                // This call runs even when no valid cache location was found; a false result ends
                // the method with null.
                if (!FileUtil.createCacheLocation(true, connName))
                {
                   return null;
                }

                string createStatementFileType = "";

                // The comparison is case-sensitive, so only the exact enum names TABLE and VIEW
                // pick a file extension. Every other type passes "" on to createUniqueFile.
                if (string.Compare(objectTypeStr, ObjectType.TABLE.ToString(), false) == 0)
                {
                    createStatementFileType = "ibmdbtbl";
                }
                else if (string.Compare(objectTypeStr, ObjectType.VIEW.ToString(), false) == 0)
                {
                    createStatementFileType = "ibmdbvw";
                }

        

                // Create a new tmp file in the newDDLPath
                if (StringUtil.bIsStringValid(newDDLPath))
                {
                   // The type folder is the type text plus "S", so "TABLE" gives "TABLES".
                   // CreateDirectory also creates any missing parent folders.
                   string fullTypePath = newDDLPath + "\\" + objectTypeStr+"S";
                    //If type directory doesn't exist create type folder
                    if (!Directory.Exists(fullTypePath))
                    {
                      Directory.CreateDirectory(fullTypePath);
                    }

                    ObjectType objectTypeEnum = IBM.Data.Tools.db2vcxml.XmlObjectUtil.getObjectTypeFromString(objectTypeStr);
                    FileStream newSQLFile = null;
                    // createUniqueFile returns an open stream through its out parameter. A null
                    // stream means no file could be created, and the method returns null.
                    FileUtil.createUniqueFile(fullTypePath, objectTypeEnum, createStatementFileType, "_tmp", out newSQLFile);

                    if (newSQLFile == null)
                    {
                        return null;
                    }

                    StreamWriter sqlWriteFile = new StreamWriter(newSQLFile);
                    // The name is read before the stream is closed, so the path is known even if
                    // the write below throws.
                    fullFileNameOut = newSQLFile.Name;
                    try
                    {
                        sqlWriteFile.Write(fileContents);
                    }
                    finally
                    {
                        // Closing the writer flushes the buffered text into the file. The finally
                        // block releases the file handle even when Write throws, before the outer
                        // catch shows the error. In that case the name captured above is still
                        // returned.
                        sqlWriteFile.Close();
                        newSQLFile.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            return fullFileNameOut;
        }

        /// <summary>
        /// Each value comes from a direct child of the given node. A missing child, or a null node,
        /// leaves that value at "", so callers always get non-null strings.
        /// </summary>
        public static void parseProjectSelectionOptions(XmlNode node, out string userSelection, out string userSelectionFile, out string executeCheckbox)
        {
            userSelection = "";
            userSelectionFile = "";
            executeCheckbox = "";

            try
            {
                if (node != null)
                {
                    string xPathExpr = "USERSELECTION";
                    XmlNode doc = node.SelectSingleNode(xPathExpr);

                    if (doc != null)
                    {
                        userSelection = doc.InnerText;
                    }
                    xPathExpr = "USERSELECTION_FILE";
                    doc = node.SelectSingleNode(xPathExpr);

                    if (doc != null)
                    {
                        userSelectionFile = doc.InnerText;
                    }

                    xPathExpr = "EXECUTE_SCRIPT_CHECKBOX";
                    doc = node.SelectSingleNode(xPathExpr);

                    if (doc != null)
                    {
                        executeCheckbox = doc.InnerText;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Reads the header file, trailer file and drop and grant settings from direct children of
        /// the script options node. Any missing child, or a null node, leaves its value at "".
        /// </summary>
        public static void parseScriptOptions(XmlNode node, out string header, out string trailer, out string dropStmt, out string grantStmt)
        {
            dropStmt = "";
            header = "";
            trailer = "";
            grantStmt = "";
            try
            {
                if (node != null)
                {
                    string xPathExpr = "SCRIPT_DDL_HEADER_FILE";
                    XmlNode doc = node.SelectSingleNode(xPathExpr);

                    if (doc != null)
                    {
                        header = doc.InnerText;
                    }

                    xPathExpr = "SCRIPT_DDL_TRAILER_FILE";
                    doc = node.SelectSingleNode(xPathExpr);

                    if (doc != null)
                    {
                        trailer = doc.InnerText;
                    }

                    xPathExpr = "SCRIPT_DDL_GEN_DROP_STMNT";
                    doc = node.SelectSingleNode(xPathExpr);

                    if (doc != null)
                    {
                        dropStmt = doc.InnerText;
                    }

                    xPathExpr = "SCRIPT_DDL_GEN_GRANT_STMNT";
                    doc = node.SelectSingleNode(xPathExpr);

                    if (doc != null)
                    {
                        grantStmt = doc.InnerText;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Fills the out parameters with the object's schema, name and specific name, plus the
        /// table schema and name that a trigger or index belongs to. It then builds the same
        /// two-command document as processDDLXmlFromWizard. Returns "" for a null document, a null
        /// connection node, an empty or NO_PROJECT choice, or any choice other than NEW_PROJECT or
        /// EXISTING_PROJECT.
        /// </summary>
        public static string processXmlFromWizard(XmlDocument dlgDoc, ObjectType objType, 
                      XmlNode connNode, out string userSelection, 
                      out string executeCheckbox, out string objSchema, out string objName,
                      out string objSpecificName, out string invObjSchema, out string invObjName)
        {
            string xmlOut = "";
            userSelection = "";
            executeCheckbox = "";
            objSchema = "";
            objName = "";
            invObjSchema = "";
            invObjName = "";
            objSpecificName = "";


            try
            {
                // The connection node is required up front, although it is used only when the
                // project command is built.
                if (dlgDoc == null || dlgDoc.DocumentElement == null || connNode == null)
                {
                    return xmlOut;
                }

                string schemaXpath; 
                string nameXpath;
                string specificNameXPath = "";
                string schemaSpName;


                // schemaXpath holds the element that carries the object's name, and schemaSpName
                // holds the element that carries its schema. nameXpath and specificNameXPath are
                // set only for procedures and functions. Types not listed here get "" everywhere,
                // so their names and schemas stay "".
                switch (objType)
                {
                    case ObjectType.VIEW:
                        schemaXpath = "VIEW_NAME";
                        nameXpath = "";
                        schemaSpName = "VIEW_SCHEMA";
                        break;
                    case ObjectType.SP:
                        schemaXpath = "PROCNAME";
                        nameXpath = "SPECIFICNAME";
                        schemaSpName = "PROCSCHEMA";
                        specificNameXPath = "SP_SPECIFIC_DESCRIPTION";
                        break;
                    case ObjectType.UDF:
                        schemaXpath = "FUNCNAME";
                        nameXpath = "SPECIFICNAME";
                        schemaSpName = "FUNCSCHEMA";
                        specificNameXPath = "UDF_SPECIFIC_DESCRIPTION";
                        break;
                    case ObjectType.TABLE:
                        schemaXpath = "TABLE_NAME";
                        nameXpath = "";
                        schemaSpName = "SCHEMA_NAME";
                        break;
                    case ObjectType.INDEX:
                        schemaXpath = "INDX_NAME";
                        nameXpath = "";
                        schemaSpName = "INDX_SCHEMA";
                        break;
                    case ObjectType.TRIGGER:
                        schemaXpath = "TRIGGER_NAME";
                        nameXpath = "";
                        schemaSpName = "TRIGGER_SCHEMA";
                        break;
                    default:
                        schemaXpath = "";
                        nameXpath = "";
                        schemaSpName = "";
                        break;
                }

                // The direct lookups in the table, view, trigger and index branch further down
                // start from this schema element name.
                string targetSchemaNodeName = schemaSpName;

                string type = "";

                // Determine is it a regular SPROC
                if (dlgDoc.DocumentElement.Attributes != null && dlgDoc.DocumentElement.Attributes.Count != 0 &&
                        dlgDoc.DocumentElement.Attributes["TYPE"] != null &&
                        StringUtil.bIsStringValid(dlgDoc.DocumentElement.Attributes["TYPE"].Value))
                {
					 // Reading the TYPE attribute selects between the CLR branch and the procedure
					 // and function branch below.
					 type = dlgDoc.DocumentElement.GetAttribute("TYPE");
                }
                // Both branches sit under this test, so a procedure or function whose root has no
                // TYPE attribute gets no schema or names, and those out parameters stay "".
                if (StringUtil.bIsStringValid(type))
                {
                       // The comparison ignores case. In this branch every element name is
                       // replaced, and objSpecificName is not read, so it stays "".
                       if (string.Compare(type, "CLR", true) == 0) {
                        // If it is a CLR type of sproc, there are possibly multiple sprocs, the last one listed is used
                        schemaXpath = "DB2_PROCNAME";
                        nameXpath = "DB2_SPECIFICIC_NAME";
                        schemaSpName = "DB2_SCHEMA_NAME";
                        specificNameXPath = "DB2_CLR_SPECIFICS";


                        XmlNode spSpecificDescNode = null;
                        spSpecificDescNode = dlgDoc.DocumentElement.SelectSingleNode(specificNameXPath);
                        if (spSpecificDescNode != null)
                        {
                            XmlNode procNode = spSpecificDescNode.SelectSingleNode("CLR_PROCS");
                            if (procNode != null)
                            {
                                // Each child of the CLR_PROCS node overwrites objSchema and
                                // objName, so the last child that has the elements wins. Example:
                                // entries for A then B leave objName as "B".
                                foreach (XmlNode item in procNode.ChildNodes)
                                {
                                    if (item != null)
                                    {
                                        XmlNode node = item.SelectSingleNode(schemaSpName);
                                        if (node != null)
                                        {
                                            objSchema = node.InnerText;
                                        }

                                        node = item.SelectSingleNode(schemaXpath);
                                        if (node != null)
                                        {
                                            objName = node.InnerText;
                                        }
                                    }
                                }
                            }
                        }
                    } else if (objType == ObjectType.SP ||
                              objType == ObjectType.UDF)
                    {
                        // There is a specific description XML node with still more information.
                        XmlNode spSpecificDescNode = null;
                        // For procedures and functions of a non-CLR type, the schema, name and
                        // specific name are read from children of the specific description node,
                        // not from the root.
                        spSpecificDescNode = dlgDoc.DocumentElement.SelectSingleNode(specificNameXPath);
                        if (spSpecificDescNode != null)
                        {
                            XmlNode node = spSpecificDescNode.SelectSingleNode(schemaSpName);
                            if (node != null)
                            {
                                objSchema = node.InnerText;
                            }

                            node = spSpecificDescNode.SelectSingleNode(schemaXpath);
                            if (node != null)
                            {
                                objName = node.InnerText;
                            }

                            if (StringUtil.bIsStringValid(nameXpath))
                            {
                                // This assignment only changes targetSchemaNodeName, which the
                                // table and view branch reads; procedures and functions never
                                // enter that branch.
                                targetSchemaNodeName = nameXpath;
                                node = spSpecificDescNode.SelectSingleNode(nameXpath);
                                if (node != null)
                                {
                                    objSpecificName = node.InnerText;
                                }
                            }
                        }
                    }
                }


                // These object types keep their schema and name as direct children of the root
                // element.
                if (objType == ObjectType.TABLE || objType == ObjectType.VIEW || 
                    objType == ObjectType.TRIGGER || objType == ObjectType.INDEX)
                {
                    XmlNode doc1 = dlgDoc.DocumentElement.SelectSingleNode(targetSchemaNodeName);
                    if (doc1 != null)
                    {
                        objSchema = doc1.InnerText;
                    }

                    targetSchemaNodeName = schemaXpath;
                    doc1 = dlgDoc.DocumentElement.SelectSingleNode(targetSchemaNodeName);
                    if (doc1 != null)
                    {
                        objName = doc1.InnerText;
                    }

                    // Triggers and indexes also report the table they belong to, read from the
                    // TABLE_NAME and SCHEMA_NAME children.
                    if (objType == ObjectType.TRIGGER || objType == ObjectType.INDEX)
                    {
                        doc1 = dlgDoc.DocumentElement.SelectSingleNode("TABLE_NAME");
                        if (doc1 != null)
                        {
                            invObjName = doc1.InnerText;
                        }
                        doc1 = dlgDoc.DocumentElement.SelectSingleNode("SCHEMA_NAME");
                        if (doc1 != null)
                        {
                            invObjSchema = doc1.InnerText;
                        }
                    }
                }


                string projXpath = "PROJECT_SELECTION_OPTIONS";
                string userSelectionFile = null;

                XmlNode projNode = dlgDoc.DocumentElement.SelectSingleNode(projXpath);
                if (projNode != null)
                {
                    parseProjectSelectionOptions(projNode, out userSelection, out userSelectionFile, out executeCheckbox);
                }

                string executeCheckboxValue = "";
                if (executeCheckbox != null)
                {
                    if (string.Compare(executeCheckbox, "TRUE", true) == 0)
                    {
                        executeCheckboxValue = "YES";
                    }
                    else if (string.Compare(executeCheckbox, "FALSE", true) == 0)
                    {
                        executeCheckboxValue = "NO";
                    }

                    // clr gets saved automatically
                    if (string.Compare(type, "CLR", true) == 0)
                    {
                        executeCheckboxValue = "YES";
                    }
               }


                // An empty choice, which also results from a missing options element, returns ""
                // without building anything.
                if (userSelection != null && userSelection.Length != 0)
                {

                    if (string.Compare(userSelection, "NO_PROJECT", true) == 0)
                    {
                        return xmlOut;
                    }
                    if (userSelectionFile != null && userSelectionFile.Length != 0)
                    {
                        getFileStub(userSelectionFile);
                    }


                    XmlDocument doc1 = new XmlDocument();
                    XmlElement docElement1 = doc1.CreateElement("DB2PROJECT_XML_TO_PROCESS");
                    doc1.AppendChild(docElement1);

                    XmlElement commandElement1 = null;
                    XmlElement commandElement2 = null;
                    if (string.Compare(userSelection, "NEW_PROJECT", true) == 0 || 
                         string.Compare(userSelection, "EXISTING_PROJECT", true) == 0)
                    {
                        int currentID = 1; // started at 1
                        string projectAction = "";
                        if (string.Compare(userSelection, "NEW_PROJECT", true) == 0)
                        {
                            projectAction = "CREATE_NEW";
                        }
                        else 
                        {
                            projectAction = "LOAD_EXISTING";
                        }

                        commandElement1 = doc1.CreateElement("DB2PROJECT_COMMAND");

                        commandElement2 = doc1.CreateElement("DB2COMMAND_ID");
                        commandElement2.InnerText = Convert.ToString(currentID++);
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2PROJECT_NAME");
                        commandElement2.InnerText = userSelectionFile;
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2PROJECT_ACTION");
                        commandElement2.InnerText = projectAction;
                        commandElement1.AppendChild(commandElement2);

                        // Get the database node connection info from the first command document and
                        // import it into this one
                        if (connNode != null)
                        {
                            XmlNode nodeToImport = doc1.ImportNode(connNode, false);
                            if (nodeToImport != null)
                            {
                                commandElement1.AppendChild(nodeToImport);
                            }
                        }
                        docElement1.AppendChild(commandElement1);



                        commandElement1 = doc1.CreateElement("DB2FILE_COMMAND");

                        commandElement2 = doc1.CreateElement("DB2COMMAND_ID");
                        commandElement2.InnerText = Convert.ToString(currentID++);
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2FILE_ACTION");
                        commandElement2.InnerText = "CREATE_AND_ADD_TO_PROJECT";
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2PROJECT_NAME");
                        commandElement2.InnerText = userSelectionFile;
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2FILE_TYPE");
                        // Unlike the DDL path, the file type comes from mapping the enum through
                        // XmlObjectUtil.
                        commandElement2.InnerText = IBM.Data.Tools.db2vcxml.XmlObjectUtil.getObjectNameForProjectOptions(objType);
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2FILE_NAME");
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2FILE_ISDIRTY");
                        commandElement2.InnerText = executeCheckboxValue;
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2FILE_POSTACTION");
                        commandElement2.InnerText = "EDIT";
                        commandElement1.AppendChild(commandElement2);

                        commandElement2 = doc1.CreateElement("DB2FILE_CONTENTS");
                        commandElement1.AppendChild(commandElement2);
                        docElement1.AppendChild(commandElement1);

                        xmlOut = doc1.OuterXml;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the message is shown and the out parameters keep whatever values they
                // had reached.
                System.Windows.Forms.MessageBox.Show(" In processXmlFromWizard: " + ex.Message);
            }
            return xmlOut;
        }

        /// <summary>
        /// Returns the file name without folder or extension. Example: "C:\p\proj1.xml" gives
        /// "proj1". Empty or invalid input returns "" without calling Path, and an exception from
        /// Path also ends in "" after the message box.
        /// </summary>
        public static string getFileStub(string fullyQualifiedFileName)
        {
            string fileStrOut = "";
            try
            {
                if (StringUtil.bIsStringValid(fullyQualifiedFileName))
                {
                    fileStrOut = Path.GetFileNameWithoutExtension(fullyQualifiedFileName);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            return fileStrOut;
        }




        /// <summary>
        /// Builds a DataSet named after the document element, holding one DataTable
        /// with a row for each child node named dtableName.
        /// </summary>
        /// <param name="dtableName"></param>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        public static DataSet convertXmlStringToDataSet(string dtableName , string xmlString, out string refTimeStamp)
        {
            refTimeStamp = "";
            XmlNodeList childList = null;
            XmlDocument docOut = new XmlDocument();
            DataSet dSet = null;
            try
            {
                // bIsValidXml replaces the empty document created above through its out argument.
                // The && chain stops at the first failed test.
                if (StringUtil.bIsStringValid(xmlString) && XmlUtil.bIsValidXml(xmlString, out docOut) && docOut != null && docOut.DocumentElement != null)
                {

                    string doctype = docOut.DocumentElement.Name.ToString();
                    if (dtableName == null || dtableName.Length == 0)
                    {
                        return null;
                    }

                    System.Data.DataTable dTable = new System.Data.DataTable(dtableName);
                    XmlNodeList nodeList = null;
                    // The root name is compared case-insensitively. TABLE and VIEW documents keep
                    // their rows under a COLUMNS child, which also carries the timestamp; any
                    // other root holds its rows and the timestamp directly. A TABLE or VIEW
                    // document without COLUMNS leaves nodeList null, and the method returns null.
                    if (string.Compare(doctype, "TABLE", true) == 0 || string.Compare(doctype, "VIEW", true) == 0)
                    {
                        // Columns are grouped under the COLUMNS node
                        XmlNode refNode = docOut.DocumentElement.SelectSingleNode("COLUMNS");
                        if (refNode != null)
                        {
                            refTimeStamp = XmlUtil.getXmlAttribute(refNode.OuterXml, CacheElem.REF_TIME_STAMP.ToString());
                            nodeList = refNode.ChildNodes;
                        }
                    }
                    else
                    {
                        refTimeStamp = XmlUtil.getXmlAttribute(docOut.DocumentElement.OuterXml, CacheElem.REF_TIME_STAMP.ToString());
                        nodeList = docOut.DocumentElement.ChildNodes;
                    }

                    string xmlTag = "";
                    string fakeTag = "";
                    if (nodeList != null && nodeList.Count != 0)
                    {
                        // The first child named dtableName, compared case-sensitively, triggers
                        // adding the header columns; break stops the loop so they are added only
                        // once. The set depends on dtableName: 7 columns for INDEX, 8 for TRIGGER
                        // and 14 for anything else. Each header is the string CNLS.loadString
                        // returns for its key.
                        foreach (XmlNode node1 in nodeList)
                        {
                            if (string.Compare(node1.Name, dtableName, false) == 0)
                            {
                                if (string.Compare("INDEX", dtableName, false) == 0)
                                {
                                    dTable.Columns.Add(CNLS.loadString("INDNAME"));
                                    dTable.Columns.Add(CNLS.loadString("INDSCHEMA"));
                                    dTable.Columns.Add(CNLS.loadString("COLNAMES"));
                                    dTable.Columns.Add(CNLS.loadString("UNIQUERULE"));
                                    dTable.Columns.Add(CNLS.loadString("INDEXTYPE"));
                                    dTable.Columns.Add(CNLS.loadString("COLCOUNT"));
                                    dTable.Columns.Add(CNLS.loadString("REMARKS"));
                                }
                                else if (string.Compare("TRIGGER", dtableName, false) == 0)
                                {
                                    dTable.Columns.Add(CNLS.loadString("TRIGSCHEMA"));
                                    dTable.Columns.Add(CNLS.loadString("TRIGNAME"));
                                    dTable.Columns.Add(CNLS.loadString("DEFINER"));
                                    dTable.Columns.Add(CNLS.loadString("TRIGTIME"));
                                    dTable.Columns.Add(CNLS.loadString("TRIGEVENT"));
                                    dTable.Columns.Add(CNLS.loadString("GRANULARITY"));
                                    dTable.Columns.Add(CNLS.loadString("TEXT"));
                                    dTable.Columns.Add(CNLS.loadString("REMARKS"));
                                }
                                else
                                {
                                    dTable.Columns.Add(CNLS.loadString("COLNAME"));
                                    dTable.Columns.Add(CNLS.loadString("COLNO"));
                                    dTable.Columns.Add(CNLS.loadString("UDSCHEMA"));
                                    dTable.Columns.Add(CNLS.loadString("TYPENAME"));
                                    dTable.Columns.Add(CNLS.loadString("LENGTH"));
                                    dTable.Columns.Add(CNLS.loadString("SOURCETYPE"));
                                    dTable.Columns.Add(CNLS.loadString("SCALE"));
                                    dTable.Columns.Add(CNLS.loadString("NULLS"));
                                    dTable.Columns.Add(CNLS.loadString("KEYSEQ"));
                                    dTable.Columns.Add(CNLS.loadString("IDENTITY"));
                                    dTable.Columns.Add(CNLS.loadString("REMARKS"));
                                    dTable.Columns.Add(CNLS.loadString("SOURCETYPEID"));
                                    dTable.Columns.Add(CNLS.loadString("DATATYPEID"));
                                    dTable.Columns.Add(CNLS.loadString("ORDINAL_POSITION"));
                                }
                                break;
                            }
                        }

                    }


                    DataRow row = null;
                    string valueOut = null;
                    // The rows container is looked up again with the same rule, so this pass walks
                    // the same children as the column pass.
                    if (string.Compare(doctype, "TABLE", true) == 0 || string.Compare(doctype, "VIEW", true) == 0)
                    {
                        XmlNode refNode = docOut.DocumentElement.SelectSingleNode("COLUMNS");
                        if (refNode != null)
                        {
                            nodeList = refNode.ChildNodes;
                        }
                    }
                    else
                    {
                        nodeList = docOut.DocumentElement.ChildNodes;
                    }
                    // This loop is run for each item
                    if (nodeList != null && nodeList.Count != 0)
                    {
                        // Each child named dtableName becomes one row. Each of its children is
                        // mapped to a column through the string loaded for its own tag.
                        foreach (XmlNode node1 in nodeList)
                        {
                            if (string.Compare(node1.Name, dtableName, false) == 0)
                            {
                                // childList holds all the columns such as CREATOR, NAME etc.
                                childList = node1.ChildNodes;
                                row = dTable.NewRow();
                                foreach (XmlNode childNode in childList)
                                {
                                    valueOut = childNode.InnerText;
                                    xmlTag = childNode.Name;
                                    fakeTag = CNLS.loadString(xmlTag);
                                    // For INDEX rows, CREATOR and NAME are stored under the
                                    // INDSCHEMA and INDNAME headers, so a child
                                    // <CREATOR>S</CREATOR> fills the INDSCHEMA column with "S".
                                    if (string.Compare("INDEX", dtableName, false) == 0)
                                    {
                                        if (string.Compare(xmlTag, "CREATOR", false) == 0)
                                        {
                                            fakeTag = CNLS.loadString("INDSCHEMA");
                                        }
                                        else if (string.Compare(xmlTag, "NAME", false) == 0)
                                        {
                                            fakeTag = CNLS.loadString("INDNAME");
                                        }

                                    }
                                    // some xml has UDTYPE instead of TYPENAME
                                    if (string.Compare(xmlTag, "UDTYPE", false) == 0)
                                    {
                                        fakeTag = CNLS.loadString("TYPENAME");
                                    }

                                    // A value is stored only when its loaded header is an existing
                                    // column, both tags are non-empty and the tag is neither
                                    // TABNAME nor TABSCHEMA. Other children are skipped, and a
                                    // repeated tag overwrites the earlier value in the same row.
                                    if (dTable.Columns.Contains(fakeTag) && valueOut != null && StringUtil.bIsStringValid(xmlTag) && StringUtil.bIsStringValid(fakeTag) && string.Compare(xmlTag, "TABNAME", false) !=0 && string.Compare(xmlTag, "TABSCHEMA", false) !=0)
                                    {
                                        row[fakeTag] = valueOut;
                                    }
                                }
                                // The row is added even when none of its children matched a
                                // column, leaving every cell DBNull.
                                dTable.Rows.Add(row);
                            }
                        }
                        // The DataSet takes the root element's name, for example "TABLE", and
                        // holds this single table.
                        dSet = new DataSet(doctype);
                        dSet.Tables.Add(dTable);
                    }
                }

            }
            catch (Exception ex)
            {
                // The message is shown, and dSet is returned as it stands, which is null unless
                // the failure came after it was built.
                System.Windows.Forms.MessageBox.Show("In convertXmlStringToDataSet: " + ex.Message);
            }
            return dSet;
        }



    }

}
