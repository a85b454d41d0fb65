/*
 * Reads and writes user options held in one shared static XmlDocument, which the fileContentsDom
 * property exposes and which is the same object as SettingsDocument. Almost every reader builds an
 * XPath from commonXpath, a section name and an option element, selects the first matching node
 * and takes the option from its val attribute, returning true when the option was found and
 * leaving a default in the out parameter otherwise. The debugger options go through shared
 * getStringOption, getIntOption, getBoolOption and setStringOption helpers. The option setters
 * only change attributes that already exist in memory, so DoSave is what writes them to disk. The
 * font readers also apply the configured font to Windows Forms control trees and size controls to
 * their text, while getConnectTimeout and getUserFont reuse values cached in public static fields.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{
    /***************************************************************
 * Name:        userSettingsUtil
 * 
 * Description: All the functions related to getting / setting 
 *              properties from the file contents stored in
 *              this class
 * 
 * Assumptions:     none
 * 
 **************************************************************/
    public partial class UserSettingsUtil
    {
        public const float BASE_FONT_SIZE = 8;

        /// <summary>
        /// Every member is static and works on the shared document, so an instance carries no state
        /// of its own and constructing one does nothing.
        /// </summary>
        public UserSettingsUtil()
        {
        }


        /******************************************************************************
         * 
         *  Function Name   :  DoSave
         *  
         *  Description     :  This methods saves the doc info to disk.  If it is 
         *                     called the first time then it creates the file
         *   
         *******************************************************************************/
        public static bool DoSave()
        {
            if (null != UserSettingsAsDom)
            {
                // The document is written to the path FileUtil.getDefaultUserSettingsFile returns,
                // and exceptions from XmlDocument.Save are not caught here but reach the caller.
                // The option setters in this class change only the in-memory document, so this
                // call is what makes their changes last.
                String filename = FileUtil.getDefaultUserSettingsFile();
                UserSettingsAsDom.Save(filename);
                return true;
            }

            return false;
        }

        /******************************************************************************
 * 
 *  Function Name   :  UserSettingsAsDom
 *  
 *  Description     :  This property has been defined to handle the storing and manipulation 
 *                     of the user settings document. 
 *   
 *******************************************************************************/
        public static XmlDocument UserSettingsAsDom
        {
            get
            {
                // Each read writes the whole serialized document to the trace, so the cost of this
                // getter grows with the size of the settings file.
                traceMethodX.enter("Get - UserSettingsAsDom", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 30);
                traceMethodX.xml(25, fileContentsDom.OuterXml);
                traceMethodX.exit(37, 0);
                return fileContentsDom;
            }
            set
            {
                traceMethodX.enter("Set - UserSettingsAsDom", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 20);
                // Replaces the shared document outright; every reader in the class, and anything
                // that reads SettingsDocument, sees the new instance from its next call on.
                fileContentsDom = value;
                traceMethodX.xml(22, fileContentsDom.OuterXml);
                traceMethodX.exit(27, 0);
            }
        }

        public static string UserSettingsAsXml
        {
            get 
            {
                traceMethodX.enter("Get - UserSettingsAsXml", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 10);
                string strUserSettingsDocInXML = null;

                // Gives null rather than an empty string when no document is present.
                if (null != fileContentsDom)
                {
                    strUserSettingsDocInXML = fileContentsDom.OuterXml;
                }
                traceMethodX.xml(12, strUserSettingsDocInXML);
                traceMethodX.exit(15, 0);

                return strUserSettingsDocInXML;
            }
            set 
            {
                traceMethodX.enter("Set - UserSettingsAsXml", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 20);

                // A null or empty string leaves the current contents untouched and only writes the
                // trace exit.
                if (null != value && 0 != value.Length)
                {
                    // LoadXml refills the existing document object instead of swapping in a new
                    // one, so code already holding a reference to it sees the new settings.
                    // Malformed XML raises XmlException here, which this setter does not catch.
                    fileContentsDom.LoadXml(value);
                    traceMethodX.xml(23, value);
                }

                traceMethodX.exit(25, 0);            
            }
        }

        /*****************************************************************************
         * 
         *  Function Name   :  getPlatformName
         *  Input           :  actualServerPlatform  -  database connection platform 
         *  Output          :  platformName          -  enum type of platform
         *  
         *  Description     :  This function gets platform enum type of platform.
         *                     
         *  Logic           :  This function searches through the registry file's  
         *                     XML and compare it with the string recevied as input.
         *                     Then based on platform the platform enum type string 
         *                     is matched and returned
         *   
         *******************************************************************************/

        public static bool getPlatformName(string actualServerPlatform,
                                           out DbPlatformName platformName)
        {
            tracePlatformName.enter("getPlatformName", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 200);
            bool found = false;
            // Starts from NONE so that every early return and every failed search reports no
            // platform.
            platformName = DbPlatformName.NONE;

            // A null or empty server string returns false before the document is queried.
            if (null == actualServerPlatform || 0 == actualServerPlatform.Length)
            {
                return found;
            }

            try
            {
                // Unlike the other readers, this path is built from the literal userOptions prefix
                // rather than commonXpath, and it selects the DBAccess section itself; each child
                // of that section is then treated as one platform entry.
                String xpath = "userOptions/" + UserSettings.DBAccess;
                XmlNode platforms = fileContentsDom.SelectSingleNode(xpath);

                if (null != platforms)
                {
                    // Children are visited in document order and the first one whose val matches
                    // ends the search, so when two entries carry the same value the earlier
                    // element wins.
                    foreach (XmlNode platform in platforms.ChildNodes)
                    {
                        // Text and comment children have no attributes collection and are skipped
                        // this way.
                        if (null == platform.Attributes)
                            continue;

                        // If an element has attributes but no val attribute, the indexer gives
                        // null and reading Value throws; the catch below then ends the whole
                        // search with false.
                        String platVal = platform.Attributes[UserSettings.val.ToString()].Value;

                        if (null == platVal || 0 == platVal.Length)
                        {
                            continue;
                        }

                        /*
                         * case insensitive comparison since in db2cc.xml windows/linux 'Value' is LINUX
                         * 
                         */
                        if (0 == String.Compare(platVal, actualServerPlatform, true))
                        {
                            // On a match the element's own name, not its value, decides the
                            // platform: the name goes to XmlObjectUtil.getPlatformNameFromString.
                            // For example an input of linux matches a child whose val is LINUX,
                            // and the result is whatever that child's element name maps to.
                            String tmpPlat = platform.Name;

                            if (null != tmpPlat && 0 != tmpPlat.Length)
                            {
                                platformName = XmlObjectUtil.getPlatformNameFromString(tmpPlat);
                            }

                            // A matched element whose name maps to NONE does not stop the loop, so
                            // later children are still compared.
                            if (DbPlatformName.NONE != platformName)
                            {
                                found = true;
                                break;
                            }
                        }
                    }

                }
            }
            catch
            {
                // Any exception, such as the missing-attribute case above, becomes a false result;
                // platformName is still NONE at that point because a non-NONE value ends the loop
                // at once.
                found = false;
            }

            /*
             * Search is complete : None of the files matched.
             */
            if (DbPlatformName.NONE == platformName)
            {
                // Keeps the return value and the out value in step: true is only returned together
                // with a platform other than NONE.
                found = false;
            }

            tracePlatformName.text(205, platformName.ToString());
            tracePlatformName.exit(210, 0);
            return found;
        }

        /*****************************************************************************
        * 
        *  Function Name   :  getStatementSeparator
        *  Input           :  
        *  Output          :  statementSeparator  - statemnt separeator. 
        *  
        *  Description     :  This function gets the statemnt separeator from userOptions.
        *                     xml doc.
        *                     
        *  Logic           :  This function searches through the registry file's  
        *                     XML for the statement separator
        *   
        *******************************************************************************/

        public static bool getStatementSeparator(out string statementSeparator)
        {
            traceMethodX.enter("getStatementSeparator", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 40);

            bool found = false;
            statementSeparator = null;

            try
            {
                // Queries commonXpath/Editor/StatementSeparator; SelectSingleNode returns only the
                // first match, so a repeated element after the first is ignored.
                string xpath = commonXpath + "/" +
                    UserSettings.Editor + "/" +
                    UserSettings.StatementSeparator;

                XmlNode stmtNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != stmtNode)
                {
                    nodeAsXmlString = stmtNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        // The node's serialized markup, not the node itself, is handed to
                        // XmlUtil.getXmlAttribute together with the val attribute name, and the
                        // string it returns becomes the out value.
                        statementSeparator =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        // An empty result is still passed out in statementSeparator but is
                        // reported as not found.
                        if (null != statementSeparator && 0 != statementSeparator.Length)
                        {
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                // Exceptions from the query or from the attribute helper are absorbed here, so the
                // caller only ever sees false.
                found = false;
            }

            traceMethodX.text(45, statementSeparator);
            traceMethodX.exit(47, 0);
            return found;
        }

        /*****************************************************************************
        * 
        *  Function Name   :  getSaveUserInfo
        *  Input           :  
        *  Output          :  bSaveUserInfo   - save user info option should be true or not 
        *  
        *  Description     :  This function gets the save user info option from userOptions.
        *                     xml doc.
        *                     
        *  Logic           :  This function searches through the registry file's  
        *                     XML for the save user info option
        *   
        *******************************************************************************/


        public static bool getSaveUserInfo(out bool bSaveUserInfo)
        {
            tracePreload.enter("getSaveUserInfo", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 100);

            bool found = false;
            bSaveUserInfo = false;

            try
            {
                string xpath = commonXpath + "/" +
                    UserSettings.DBAccess + "/" +
                    UserSettings.SaveUserInfo;

                XmlNode SaveUserInfoNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != SaveUserInfoNode)
                {
                    nodeAsXmlString = SaveUserInfoNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        // The raw attribute text is also stored in the public
                        // userSaveUsrInfoSetting field before conversion, and it stays there even
                        // if the conversion below fails; this method never reads the field back.
                        userSaveUsrInfoSetting =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != userSaveUsrInfoSetting && 0 != userSaveUsrInfoSetting.Length)
                        {
                            // Convert.ToBoolean accepts true or false in any letter case and
                            // ignores surrounding white space; other text such as yes throws
                            // FormatException, which the catch turns into false while
                            // bSaveUserInfo keeps its false default.
                            bSaveUserInfo = Convert.ToBoolean(userSaveUsrInfoSetting);
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            tracePreload.text(102, bSaveUserInfo.ToString());
            tracePreload.exit(104, 0);
            return found;
        }

        /*****************************************************************************
        * 
        *  Function Name   :  getCommit
        *  Input           :  
        *  Output          :  bCommit   - commit option should be true or not 
        *  
        *  Description     :  This function gets the commit after routine run option 
        *                     from userOptions.xml doc.
        *                     
        *  Logic           :  This function searches through the registry file's  
        *                     XML for the commit option
        *   
        *******************************************************************************/


        public static bool getCommit(out bool bCommit)
        {
            tracePreload.enter("getCommitRollback", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 100);

            bool found = false;
            bCommit = false;

            try
            {
                // Queries commonXpath/DBAccess/CommitAfterRoutineRun. A missing node gives false
                // with bCommit false, so only the return value tells an absent setting from an
                // explicit false.
                string xpath = commonXpath + "/" +
                    UserSettings.DBAccess + "/" +
                    UserSettings.CommitAfterRoutineRun;

                XmlNode commitNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != commitNode)
                {
                    nodeAsXmlString = commitNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        string commit =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != commit && 0 != commit.Length)
                        {
                            // Same conversion rule as getSaveUserInfo: TRUE yields true with found
                            // set, while 1 or yes throws and is reported as not found.
                            bCommit = Convert.ToBoolean(commit);
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            tracePreload.text(102, bCommit.ToString());
            tracePreload.exit(104, 0);
            return found;
        }



        /*****************************************************************************
        * 
        *  Function Name   :  getPreloadSetting
        *  Input           :  
        *  Output          :  bPreload   - preload option should be true or not 
        *  
        *  Description     :  This function gets preload option from userOptions.
        *                     xml doc.
        *                     
        *  Logic           :  This function searches through the registry file's  
        *                     XML for the preload
        *   
        *******************************************************************************/


        public static bool getPreloadSetting(out bool bPreload)
        {
            tracePreload.enter("getPreloadSetting", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 100);

            bool found = false;

            bPreload = false;

            try
            {
                // The preload option is stored in the PrefetchCache element under DBAccess.
                string xpath = commonXpath + "/" +
                    UserSettings.DBAccess + "/" +
                    UserSettings.PrefetchCache;

                XmlNode PreloadNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != PreloadNode)
                {
                    nodeAsXmlString = PreloadNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        // The raw value lands in userPreLoadSetting before conversion, so that
                        // field can hold text that then failed to convert.
                        userPreLoadSetting =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != userPreLoadSetting && 0 != userPreLoadSetting.Length)
                        {
                            bPreload = Convert.ToBoolean(userPreLoadSetting);
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            tracePreload.text(102, bPreload.ToString());
            tracePreload.exit(104, 0);
            return found;
        }

        /*****************************************************************************
        * 
        *  Function Name   :  getTimeout
        *  Input           :  
        *  Output          :  timeout   - timeout setting 
        *                     
        *  Logic           :  This function searches through the registry file's  
        *                     XML for Timeout
        *   
        *******************************************************************************/


        public static bool getTimeout(out int timeout)
        {
            traceTimeout.enter("getTimeout", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 100);

            bool found = false;

            // 30 is what callers get whenever the setting is absent, empty or not a number.
            timeout = 30;

            try
            {
                string xpath = commonXpath + "/" +
                    UserSettings.DBAccess + "/" +
                    UserSettings.Timeout;

                XmlNode TimeoutNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != TimeoutNode)
                {
                    nodeAsXmlString = TimeoutNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        // userTimeoutSetting is overwritten on each lookup that reaches this step,
                        // but every call still queries the document rather than reusing the field.
                        userTimeoutSetting =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != userTimeoutSetting && 0 != userTimeoutSetting.Length)
                        {
                            // Convert.ToInt32 parses with the current culture and throws on text
                            // such as 30s or values beyond the Int32 range; the throw happens
                            // before the assignment, so timeout keeps 30 and the catch returns
                            // false. A val of 45 yields 45 and true.
                            timeout = Convert.ToInt32(userTimeoutSetting);
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            traceTimeout.text(102, timeout.ToString());
            traceTimeout.exit(104, 0);
            return found;
        }


        /// <summary>
        /// Reads commonXpath/DBAccess/ConnectTimeout once and keeps the raw text in
        /// userConnectTimeoutSetting; later calls convert the cached text without querying, so a
        /// reloaded or edited document does not change the result until that public field is set to
        /// null or empty.
        /// </summary>
        public static bool getConnectTimeout(out int timeout)
        {
            traceConnectTimeout.enter("getConnectTimeout", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 100);

            bool found = false;

            timeout = 30;

            // If the value has already been set, then return it
            if (null != userConnectTimeoutSetting && 0 != userConnectTimeoutSetting.Length)
            {
                found = true;
                // This conversion sits outside the try; the catch below clears any text that
                // failed to convert, so text cached by this method has already converted once.
                timeout = Convert.ToInt32(userConnectTimeoutSetting);
            }
            // Otherwise look in the registry file.
            else
            {
                try
                {
                    string xpath = commonXpath + "/" +
                        UserSettings.DBAccess + "/" +
                        UserSettings.ConnectTimeout;

                    XmlNode ConnectTimeoutNode = fileContentsDom.SelectSingleNode(xpath);
                    string nodeAsXmlString = "";

                    if (null != ConnectTimeoutNode)
                    {
                        nodeAsXmlString = ConnectTimeoutNode.OuterXml;

                        if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                        {
                            // The cache is written before the conversion below. A value that fails
                            // to convert is cleared from the cache again in the catch.
                            userConnectTimeoutSetting =
                                XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                            if (null != userConnectTimeoutSetting && 0 != userConnectTimeoutSetting.Length)
                            {
                                // Example: a val of 15 caches the text 15 and returns 15 with
                                // true; the next call takes the cached branch above and returns 15
                                // without a query.
                                timeout = Convert.ToInt32(userConnectTimeoutSetting);
                                found = true;
                            }
                        }
                    }
                }
                catch
                {
                    found = false;
                    userConnectTimeoutSetting = null;
                }
            }

            traceConnectTimeout.text(102, timeout.ToString());
            traceConnectTimeout.exit(104, 0);
            return found;
        }


        public static bool get390BuildUtility(out string buildUtility)
        {
            traceMethodX.enter("get390BuildUtility", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 100);
            bool found = false;
            buildUtility = null;

            try
            {
                // The Settings390 section holds the options for that platform; here the
                // BuildUtility element is read.
                string xpath = commonXpath + "/" +
                    UserSettings.Settings390 + "/" +
                    UserSettings.BuildUtility;
                XmlNode buildNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != buildNode)
                {
                    nodeAsXmlString = buildNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        buildUtility =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        // As with the other string readers, an empty result is passed out in
                        // buildUtility but reported as not found.
                        if (null != buildUtility && 0 != buildUtility.Length)
                        {
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            traceMethodX.text(105, buildUtility);
            traceMethodX.exit(107, 0);
            return found;
        }

        /*******************************************************************
         * Function Name:  get390WLMEnv
         * Parameters:  out string wlmEnv
         * 
         * Description:   This function returns wlmEnv from registry.
         * 
 *******************************************************************/

        public static bool get390WLMEnv(out string wlmEnv)
        {
            traceMethodX.enter("get390WLMEnv", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 110);
            bool found = false;
            wlmEnv = null;

            try
            {
                // Queries commonXpath/Settings390/WLMEnv; the flow matches get390BuildUtility and
                // differs only in the element name and trace points.
                string xpath = commonXpath + "/" +
                    UserSettings.Settings390 + "/" +
                    UserSettings.WLMEnv;
                XmlNode WLMEnvNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != WLMEnvNode)
                {
                    nodeAsXmlString = WLMEnvNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        wlmEnv =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != wlmEnv && 0 != wlmEnv.Length)
                        {
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            traceMethodX.text(115, wlmEnv);
            traceMethodX.exit(117, 0);
            return found;
        }

        /*****************************************************************************
          * 
          *  Function Name   :  getUserPrimaryKeyOption
          *  Input           :  
          *  Output          :  usePrimaryKeys   - usePrimaryKeys option should be true or not 
          *  
          *  Description     :  This function gets usePrimaryKeys option from userOptions.
          *                     xml doc.
          *                     
          *  Logic           :  This function searches through the registry file's  
          *                     XML for the usePrimaryKeys
          *   
          *******************************************************************************/
        public static bool getUserPrimaryKeyOption(out bool usePrimaryKeys)
        {
            traceMethodX.enter("getUserPrimaryKeyOption", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 60);
            bool found = false;
            usePrimaryKeys = false;

            try
            {
                // Queries commonXpath/CodeGen/UsePrimaryKeys.
                string xpath = commonXpath + "/" +
                    UserSettings.CodeGen + "/" +
                    UserSettings.UsePrimaryKeys;

                XmlNode usePKnode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != usePKnode)
                {
                    nodeAsXmlString = usePKnode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        string usePK =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != usePK && 0 != usePK.Length)
                        {
                            // Only the text TRUE, in any letter case and with outer white space
                            // trimmed, turns the option on; unlike the Convert.ToBoolean readers,
                            // other non-empty text such as yes or 1 is not an error but simply
                            // yields false.
                            if (usePK.Trim().ToUpperInvariant().Equals("TRUE"))
                            {
                                usePrimaryKeys = true;
                            }
                            // found means a non-empty value exists, not that it was true, so a val
                            // of false returns true with usePrimaryKeys false.
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            traceMethodX.text(65, usePrimaryKeys.ToString());
            traceMethodX.exit(67, 0);
            return found;
        }

        /*****************************************************************************
        * 
        *  Function Name   :  getUserFont
        *  
        *  Description     :  This function gets the useer font
        *   
        *******************************************************************************/

        public static bool getUserFont()
        {
            bool found = false;
            string fontName = null;
            float fontSize = 0;

            try
            {
                // userFont works as a cache: once built it is reused and the document is not read
                // again, so a changed font setting only takes effect after the public field is
                // reset to null.
                if (userFont == null)
                {
                    // The && chain stops at the first failure, so the size is only read when a
                    // name was found; a size that failed to parse comes back as 0 and is rejected
                    // by the fontSize > 0 test.
                    if (getFontName(out fontName) &&
                        getFontSize(out fontSize) &&
                        fontName != null && fontName.Length > 0 &&
                        fontSize > 0)
                    {
                        // If constructing the Font throws, the catch returns false and userFont
                        // stays null, so the next call tries again.
                        userFont = new Font(fontName, fontSize);
                        found = true;
                    }
                } // if (null == userFont)
                else
                {
                    found = true;
                } // if (null == userFont) else
            }
            catch
            {
                found = false;
            }

            return found;
        }

        public static bool getFontSize(out float fontSize)
        {
            bool found = false;
            // 9 is returned only when the node or its value is missing; once parsing is attempted,
            // TryParse overwrites it, with 0 on failure.
            fontSize = 9;
            string tmpSize = null;

            try
            {
                string xpath = commonXpath + "/" +
                    UserSettings.Environment + "/" +
                    UserSettings.FontSize;

                XmlNode fontNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != fontNode)
                {
                    nodeAsXmlString = fontNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        tmpSize =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != tmpSize && 0 != tmpSize.Length)
                        {
                            // Try the current culture as well as the Invariant culture
                            found = float.TryParse(tmpSize, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out fontSize);
                            // Example: in a culture whose decimal mark is a comma, 10.5 fails the
                            // first parse because NumberStyles.Float does not allow group
                            // separators, and the invariant retry gives 10.5; 10,5 succeeds at
                            // once. In a culture using a point, 10,5 fails both and leaves 0 with
                            // false.
                            if (!found)
                            {
                                found = float.TryParse(tmpSize, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fontSize);
                            }

                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            return found;
        }

        public static bool getFontName(out string fontName)
        {
            bool found = false;
            fontName = null;
            try
            {
                // Queries commonXpath/Environment/FontName; the same Environment section holds the
                // FontSize element read by getFontSize.
                string xpath = commonXpath + "/" +
                    UserSettings.Environment + "/" +
                    UserSettings.FontName;
                XmlNode Node = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != Node)
                {
                    nodeAsXmlString = Node.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        fontName =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != fontName && 0 != fontName.Length)
                        {
                            found = true;
                        }
                    }
                }
            }//End Try

            catch
            {
                found = false;
            }
            return found;
        }

        public static bool getMaxRows(out int maxRows)
        {
            bool found = false;
            // 100 stays in place when the option is missing or its text fails Convert.ToInt32,
            // because the conversion throws before assigning.
            maxRows = 100;
            string tmpRows = null;

            try
            {
                string xpath = commonXpath + "/" +
                    UserSettings.DBAccess + "/" +
                    UserSettings.MaxRows;

                XmlNode rowsNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != rowsNode)
                {
                    nodeAsXmlString = rowsNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        tmpRows =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != tmpRows && 0 != tmpRows.Length)
                        {
                            maxRows = Convert.ToInt32(tmpRows);
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            return found;
        }

        public static bool getMaxRowsToRetrieve(out int maxRows)
        {
            bool found = false;
            // -1 is the default here, not 100, and it remains when MaxRowsToRetrieve is absent or
            // not an integer; a stored -1 can only be told from the default by the return value.
            maxRows = -1;
            string tmpRows = null;

            try
            {
                string xpath = commonXpath + "/" +
                    UserSettings.DBAccess + "/" +
                    UserSettings.MaxRowsToRetrieve;

                XmlNode rowsNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != rowsNode)
                {
                    nodeAsXmlString = rowsNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        tmpRows =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != tmpRows && 0 != tmpRows.Length)
                        {
                            maxRows = Convert.ToInt32(tmpRows);
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            return found;
        }

        /// <summary>
        /// Builds a font from the configured name and size, keeping the control's current style
        /// such as bold, and assigns it. The settings are read from the document on each call
        /// rather than taken from userFont. When either read fails the control keeps its font, and
        /// any exception is swallowed so one control does not end the walk in _setFontForControl.
        /// </summary>
        private static void _changeTheFont(Control ctl)
        {
            string fontName = null;
            float fontSize = 0;

            try
            {
                if (getFontName(out fontName) &&
                    getFontSize(out fontSize))
                {
                    Font currFont = new Font(fontName, fontSize, ctl.Font.Style);
                    ctl.Font = currFont;
                }
            }
            catch (Exception)
            {
            }
            return;
        }

        /* Recurse over the "control" to change
         * the Font recursively for all the controls 
         * contained in the "control"
         */
        public static void _setFontForControl(Control control)
        {
            // A control without children ends the recursion; the control passed in is never
            // changed by this method, only its descendants.
            if (null == control || null == control.Controls || 0 == control.Controls.Count)
            {
                // exit condition
                return;
            }

            // Each child's subtree is updated before the child itself, so a parent is handled
            // after everything under it. For a form holding a panel with one button, the button
            // changes first, then the panel, and the form itself is left to the caller.
            foreach (Control child in control.Controls)
            {
                _setFontForControl(child);
                _changeTheFont(child);
            }
            return;
        }

        /// <summary>
        /// Passes true, so the control itself is updated as well as every control below it.
        /// </summary>
        static public bool setFontForControl(Control control)
        {
            return __setFontForControl(control, true);
        }

        /// <summary>
        /// getUserFont must succeed first, which needs a font name and a positive size in the
        /// document; otherwise nothing changes and false is returned. The update flag decides
        /// whether the root control also gets the font, after its descendants.
        /// </summary>
        static public bool __setFontForControl(Control control, bool update)
        {
            bool returnValue = false;

            if (null == control)
            {
                return returnValue;
            }

            try
            {
                if (getUserFont() && null != userFont)
                {
                    _setFontForControl(control);

                    if (update)
                    {
                        _changeTheFont(control);
                    }
                    returnValue = true;
                }
            }
            catch
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Passes false, so the form keeps its own font and only the controls inside it change.
        /// </summary>
        static public bool setFontForDialog(Form form)
        {
            return __setFontForControl(form, false);
        }


        /*****************************************************************************
        * 
        *  Function Name   :  get390CollID
        *  
        *  Description     :  This function gets the CollID field from userOptions.
        *                     xml doc.
        *                     
        *  Logic           :  This function searches through the registry file's  
        *                     XML for the CollID value
        *   
        *******************************************************************************/

        public static bool get390CollID(out string collID)
        {
            bool found = false;
            collID = null;

            try
            {
                // The element name CollectionID is written as a literal here rather than taken
                // from UserSettings.
                string xpath = commonXpath + "/" +
                    UserSettings.Settings390 + "/" +
                    "CollectionID";

                XmlNode collNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != collNode)
                {
                    nodeAsXmlString = collNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        collID =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != collID && 0 != collID.Length)
                        {
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            return found;
        }

        public static bool getDefaultOwner(out string defaultOwner)
        {
            bool found = false;
            defaultOwner = "";

            try
            {
                string xpath = commonXpath + "/" +
                    UserSettings.DBAccess + "/" +
                    "DefaultOwner".ToString();

                XmlNode collNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != collNode)
                {
                    nodeAsXmlString = collNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        defaultOwner =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());
                        // Unlike most readers, found is set as soon as the node exists, without
                        // checking the value, so an empty val still returns true; the out value
                        // starts as an empty string rather than null.
                        found = true;
                    }
                }
            }
            catch
            {
                found = false;
            }

            return found;
        }

        public static bool getDefaultCurentSchema(out string defaultCurrentSchema)
        {
            bool found = false;
            defaultCurrentSchema = "";

            try
            {
                string xpath = commonXpath + "/" +
                    UserSettings.DBAccess + "/" +
                    "DefaultCurrentSchema".ToString();

                XmlNode collNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != collNode)
                {
                    nodeAsXmlString = collNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        defaultCurrentSchema =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());
                        // Same rule as getDefaultOwner: the presence of
                        // commonXpath/DBAccess/DefaultCurrentSchema alone makes this return true.
                        found = true;
                    }
                }
            }
            catch
            {
                found = false;
            }

            return found;
        }

        /*****************************************************************************
       * 
       *  Function Name   :  getDefaultScript
       *  Input           :  plaform
       *                     objectType
       *  Output          :  defScript
       *  
       *  Description     :  Gets the location of the script from the user options.
       *   
       *******************************************************************************/

        public static bool getDefaultScript(DbPlatformName platform,
                                             ObjectType objectType,
                                             out string defScript)
        {
            bool found = false;
            defScript = null;

            // NONE returns false before any lookup.
            if (DbPlatformName.NONE == platform)
            {
                return found;
            }

            try
            {
                string xpath = null;

                // The platform picks the section: OS390 uses Settings390, AS400 SettingsAS400, and
                // LUW and UW share SettingsLUW. Any other value leaves xpath null; C# treats null
                // as empty when concatenating, so the query then begins with a slash and is
                // evaluated from the document root.
                if (platform == DbPlatformName.OS390)
                {
                    xpath = commonXpath + "/" +
                        UserSettings.Settings390;
                }
                else if (platform == DbPlatformName.AS400)
                {
                    xpath = commonXpath + "/" +
                        "SettingsAS400";
                }
                else if (platform == DbPlatformName.LUW || platform == DbPlatformName.UW)
                {
                    xpath = commonXpath + "/" +
                        "SettingsLUW";
                }

                // SP appends DefaultProcedureScript and UDF DefaultFunctionScript; for any other
                // object type nothing is appended and the section element's own val attribute is
                // read. For example LUW with SP queries
                // commonXpath/SettingsLUW/DefaultProcedureScript.
                switch (objectType)
                {
                    case ObjectType.SP:
                        xpath += "/" + "DefaultProcedureScript";
                        break;
                    case ObjectType.UDF:
                        xpath += "/" + "DefaultFunctionScript";
                        break;
                }

                XmlNode scriptNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != scriptNode)
                {
                    nodeAsXmlString = scriptNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        defScript =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != defScript && 0 != defScript.Length)
                        {
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            return found;
        }

        /// <summary>
        /// Same section choice as getDefaultScript, but the element name comes from the caller, so
        /// this reads any option under a platform section.
        /// </summary>
        public static bool getDefaultWizOption(DbPlatformName platform,
                                                 string userOption,
                                                 out string defScript)
        {
            bool found = false;
            defScript = null;

            if (DbPlatformName.NONE == platform ||
                false == StringUtil.bIsStringValid(userOption))
            {
                return found;
            }

            try
            {
                string xpath = null;
                if (platform == DbPlatformName.OS390)
                {
                    xpath = commonXpath + "/" +
                        UserSettings.Settings390;
                }
                else if (platform == DbPlatformName.AS400)
                {
                    xpath = commonXpath + "/" +
                        "SettingsAS400";
                }
                else if (platform == DbPlatformName.LUW || platform == DbPlatformName.UW)
                {
                    xpath = commonXpath + "/" +
                        "SettingsLUW";
                }

                // userOption is pasted into the XPath unchanged: AS400 with an option X gives
                // commonXpath/SettingsAS400/X. Text that is not a valid XPath step makes
                // SelectSingleNode throw, which the catch reports as false.
                xpath = xpath + "/" + userOption;

                XmlNode scriptNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != scriptNode)
                {
                    nodeAsXmlString = scriptNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        defScript =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != defScript && 0 != defScript.Length)
                        {
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            return found;
        }

        public static bool getDefaultExternalSecurity(out string outStr)
        {
            outStr = null;
            // Returns get390Option's result for DefaultExternalSecurity; found is true whenever
            // the element exists, even with an empty value.
            return (get390Option("DefaultExternalSecurity", out outStr));
        }

        public static bool getDefaultStayResident(out bool outBool)
        {
            string outStr;
            bool found = false;

            outBool = false;

            found = get390Option("DefaultStayResident", out outStr);

            if (found == true)
            {
                // The conversion is outside any try, so a value Convert.ToBoolean rejects, an
                // empty val on an existing element included, throws FormatException to the caller
                // instead of returning false.
                outBool = Convert.ToBoolean(outStr);
            }

            return found;
        }

        public static bool getDefaultRuntimeOptions(out string outStr)
        {
            outStr = null;
            // These wrappers differ only in the element name under Settings390; the initial
            // assignment is replaced by get390Option, which sets outStr to an empty string before
            // any lookup.
            return (get390Option("DefaultRuntimeOptions", out outStr));
        }

        public static bool getDefaultBuildOwner(out string outStr)
        {
            outStr = null;
            return (get390Option("DefaultBuildOwner", out outStr));
        }

        public static bool getDefaultPrecompileOptions(out string outStr)
        {
            outStr = null;
            return (get390Option("DefaultPrecompileOptions", out outStr));
        }

        public static bool getDefaultCompileOptions(out string outStr)
        {
            outStr = null;
            return (get390Option("DefaultCompileOptions", out outStr));
        }

        public static bool getDefaultPrelinkOptions(out string outStr)
        {
            // Starting from an empty string instead of null makes no difference, since
            // get390Option overwrites outStr before it returns.
            outStr = "";
            bool retVal;
            retVal = get390Option("DefaultPrelinkOptions", out outStr);
            return (retVal);
        }

        public static bool getDefaultLinkOptions(out string outStr)
        {
            outStr = null;
            return (get390Option("DefaultLinkOptions", out outStr));
        }

        public static bool getDefaultBindOptions(out string outStr)
        {
            outStr = null;
            return (get390Option("DefaultBindOptions", out outStr));
        }

        //******************************************************************************
        //	
        //  Function Name   :  GetDebugLogXML
        //
        //  Description     :  get debug logging pref from user options
        // Returns true if the Value of the Debugger/EnableLogging node in the 
        // user options file is present and is a parseable boolean, false otherwise.
        // Sets the value of the second mandatory out parameter "logXML" to the parsed boolean
        //
        //*******************************************************************************
        static CTrace traceGetDebugLogXML = new CTrace();
        public static bool getDebugLogXML(out bool logXML)
        {

            string optionPath;
            traceGetDebugLogXML.enter("userSettingsUtil.getDebugLogXML", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            optionPath = commonXpath + "/Debugger/EnableLogging";
            // bool.TryParse accepts True or False in any letter case, so TRUE enables logging
            // while 1 or yes leaves it off and returns false.
            bool ret = getBoolOption(optionPath, out logXML);
            traceGetDebugLogXML.exit(0, ret ? 1 : 0);
            return ret;
        }

        //******************************************************************************
        //	
        //  Function Name   :  GetDebugMaxVariableLength
        //
        //  Description     :  get debug max variable length
        // Returns true if the Value of the Debugger/MaxVariableLength node in the 
        // user options file is present and is a parseable integer, false otherwise.
        // Sets the value of the second mandatory out parameter "MaxVariableLength" to the parsed integer
        //
        //*******************************************************************************
        static CTrace traceGetDebugMaxVariableLength = new CTrace();
        public static bool getDebugMaxVariableLength(out int maxVariableLength)
        {
            string optionPath;

            traceGetDebugMaxVariableLength.enter("userSettingsUtil.getDebugMaxVariableLength", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            optionPath = commonXpath + "/Debugger/MaxVariableLength";
            // Converted to Int32 by getIntOption; 4096 gives 4096 and true, while 4k gives 0 and
            // false.
            bool ret = getIntOption<int>(optionPath, out maxVariableLength);
            traceGetDebugMaxVariableLength.exit(0, ret ? 1 : 0);
            return ret;
        }
        public static bool setDebugMaxVariableLength(string maxVariableLength)
        {
            string optionPath;

            traceGetDebugMaxVariableLength.enter("userSettingsUtil.getDebugMaxVariableLength", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            optionPath = commonXpath + "/Debugger/MaxVariableLength";
            // The string is stored as given, with no check that it is a number; text such as abc
            // is written, and getDebugMaxVariableLength then returns false until it is changed.
            // Nothing is created if the element or its val attribute is missing.
            bool ret = setStringOption(optionPath, maxVariableLength);
            traceGetDebugMaxVariableLength.exit(0, ret ? 1 : 0);
            return ret;
        }

        //******************************************************************************
        //	
        //  Function Name   :  getDebugTraceLevel
        //
        //  Description     :  get debug trace level
        // Returns true if the Value of the Debugger/TraceLevel node in the 
        // user options file is present and is a parseable integer, false otherwise.
        // Sets the value of the second mandatory out parameter "TraceLevel" to the parsed integer
        //
        //*******************************************************************************
        public static bool getDebugTraceLevel(out ushort traceLevel)
        {
            Trace t = new Trace("userSettingsUtil.getDebugTraceLevel", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            string optionPath = commonXpath + "/Debugger/TraceLevel";
            // Converted as ushort, so only 0 through 65535 succeed; -1 or 70000 raise
            // OverflowException inside getIntOption and give false with traceLevel 0.
            bool ret = getIntOption<ushort>(optionPath, out traceLevel);
            t.exit(0, ret ? 1 : 0);
            return ret;
        }
        public static bool setDebugTraceLevel(string traceLevel)
        {
            Trace t = new Trace("userSettingsUtil.setDebugTraceLevel", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            string optionPath = commonXpath + "/Debugger/TraceLevel";
            // Written verbatim; only an existing TraceLevel element with a val attribute is
            // updated.
            bool ret = setStringOption(optionPath, traceLevel);
            t.exit(0, ret ? 1 : 0);
            return ret;
        }
        //******************************************************************************
        //	
        //  Function Name   :  SetDebugSessionTimeout
        //
        //  Description     :  set debug session timeout
        //*******************************************************************************
        static CTrace traceGetDebugSessionTimeout = new CTrace();
        public static bool setDebugSessionTimeout(string sessionTimeout)
        {
            string optionPath;
            traceGetDebugSessionTimeout.enter("userSettingsUtil.getDebugSessionTimeout", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            optionPath = commonXpath + "/Debugger/SessionTimeout";
            // Changes the in-memory document only; DoSave writes the change to disk.
            bool ret = setStringOption(optionPath, sessionTimeout);
            traceGetDebugSessionTimeout.exit(0, ret ? 1 : 0);
            return ret;
        }


        //******************************************************************************
        //	
        //  Function Name   :  GetDebugSessionTimeout
        //
        //  Description     :  get debug session timeout
        // Returns true if the Value of the Debugger/SessionTimeout node in the 
        // user options file is present and is a parseable integer, false otherwise.
        // Sets the value of the second mandatory out parameter "sessionTimeout" to the parsed integer
        //
        //*******************************************************************************
        public static bool getDebugSessionTimeout(out int sessionTimeout)
        {
            string optionPath;

            traceGetDebugSessionTimeout.enter("userSettingsUtil.getDebugSessionTimeout", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            optionPath = commonXpath + "/Debugger/SessionTimeout";
            // Read as Int32; the same trace object serves this getter and setDebugSessionTimeout.
            bool ret = getIntOption<int>(optionPath, out sessionTimeout);
            traceGetDebugSessionTimeout.exit(0, ret ? 1 : 0);
            return ret;
        }

        //******************************************************************************
        //	
        //  Function Name   :  GetDebugDaemonHost
        //
        //  Description     :  get the hostname of the debug daemon
        // Returns true if the Value of the Debugger/DaemonHost node in the 
        // user options file exists, false otherwise.
        // Sets the value of the second mandatory out parameter "daemonHost" to the String value of the node
        //
        //*******************************************************************************
        static CTrace traceGetDebugDaemonHost = new CTrace();
        public static bool getDebugDaemonHost(out string daemonHost)
        {
            string optionPath;

            traceGetDebugDaemonHost.enter("userSettingsUtil.getDebugDaemonHost", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            optionPath = commonXpath + "/Debugger/DaemonHost";
            // Any present val counts, an empty string included, because getStringOption does not
            // check the value.
            bool ret = getStringOption(optionPath, out daemonHost);
            traceGetDebugDaemonHost.exit(0, ret ? 1 : 0);
            return ret;
        }
        //******************************************************************************
        //	
        //  Function Name   :  SetDebugDaemonHost
        //
        //  Description     :  set the hostname of the debug daemon
        //*******************************************************************************
        public static bool setDebugDaemonHost(string daemonHost)
        {
            string optionPath;

            traceGetDebugDaemonHost.enter("userSettingsUtil.getDebugDaemonHost", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            optionPath = commonXpath + "/Debugger/DaemonHost";
            // Returns false and changes nothing when the DaemonHost element or its val attribute
            // is absent.
            bool ret = setStringOption(optionPath, daemonHost);
            traceGetDebugDaemonHost.exit(0, ret ? 1 : 0);
            return ret;
        }

        //******************************************************************************
        //	
        //  Function Name   :  GetDebugDaemonPort
        //
        //  Description     :  get the port number of the debug daemon
        // Returns true if the Value of the Debugger/DaemonPort node in the 
        // user options file is present and is a parseable UInt16, false otherwise.
        // Sets the value of the second mandatory out parameter "daemonPort" to the parsed UInt16
        //
        //*******************************************************************************
        static CTrace traceGetDebugDaemonPort = new CTrace();
        public static bool getDebugDaemonPort(out ushort daemonPort)
        {
            string optionPath;

            traceGetDebugDaemonPort.enter("userSettingsUtil.getDebugDaemonPort", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            daemonPort = 0;
            optionPath = commonXpath + "/Debugger/DaemonPort";
            int tmpPortNum = 0;
            // The value is first read as Int32 and then narrowed, so text that is not an integer
            // fails inside getIntOption, while an integer outside 0 to 65535 fails at the
            // narrowing step below.
            bool ret = getIntOption<int>(optionPath, out tmpPortNum);
            if (ret)
            {
                try
                {
                    // Example: 8001 becomes 8001 with true; 70000 or -5 raise OverflowException,
                    // which is traced and gives false with daemonPort still 0.
                    daemonPort = Convert.ToUInt16(tmpPortNum);
                    ret = true;
                }
                catch (OverflowException oe)
                {
                    traceGetDebugDaemonPort.error(0, oe.Message, 0);
                    traceGetDebugDaemonPort.text(0, string.Format("Value {0} for option {1} could not be converted to a UInt16", tmpPortNum, optionPath));
                    ret = false;
                }
            }

            traceGetDebugDaemonPort.exit(0, ret ? 1 : 0);
            return ret;
        }

        //******************************************************************************
        //	
        //  Function Name   :  SetDebugDaemonPort
        //
        //  Description     :  set the port number of the debug daemon
        //
        //*******************************************************************************
        public static bool setDebugDaemonPort(string daemonPort)
        {
            string optionPath;

            traceGetDebugDaemonPort.enter("userSettingsUtil.getDebugDaemonPort", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            optionPath = commonXpath + "/Debugger/DaemonPort";
            // No range check is made here: 70000 is stored as text and later makes
            // getDebugDaemonPort return false.
            bool ret = setStringOption(optionPath, daemonPort);
            traceGetDebugDaemonPort.exit(0, ret ? 1 : 0);
            return ret;
        }



        /************************************************
          *
          * getUnifiedDebuggerSessionManagerConnection
          * 
          * 
          ***********************************************/

        public static bool getUnifiedDebuggerSessionManagerConnection(out string connectionName)
        {
            string optionPath;


            // No trace calls here; the lookup goes straight through getStringOption, so a missing
            // node gives null and false.
            optionPath = commonXpath + "/Debugger/SessionManagerConnection";
            return getStringOption(optionPath, out connectionName);
        }

        /************************************************
         *
         * set Unified debugger session manager connection
         
         ***********************************************/

        public static bool setUnifiedDebuggerSessionManagerConnection(string connectionName)
        {
            string optionPath;


            optionPath = commonXpath + "/Debugger/SessionManagerConnection";
            // Updates only an existing SessionManagerConnection element with a val attribute, and
            // only in memory.
            return setStringOption(optionPath, connectionName);
        }

        /************************************************
             *
             * get Unified Debugger Session Manager Port
        
             ***********************************************/
        public static bool getUnifiedDebuggerSessionManagerPort(out ushort port)
        {
            string optionPath;

            optionPath = commonXpath + "/Debugger/SessionManagerPort";
            // Converted directly to ushort by getIntOption, so out-of-range or non-numeric text
            // gives false with port 0.
            return getIntOption<ushort>(optionPath, out port);
        }
        /************************************************
             *
             * setUnifiedDebuggerSessionManagerPort
        
             ***********************************************/
        public static bool setUnifiedDebuggerSessionManagerPort(ushort port)
        {
            string optionPath;

            optionPath = commonXpath + "/Debugger/SessionManagerPort";

            // The parameter is already a ushort, so the stored text is always one the matching
            // getter can convert back.
            return setStringOption(optionPath, port.ToString());
        }
        /*****************************************************************************
        * 
        *  Function Name   :  get390Option
        *  Input           :  option
        *  Output          :  outStr
        *  
        *  Description     :  This function gets any 390 option from the registry file.
        *                     
        *  Logic           :  This function searches through the registry file's  
        *                     XML to find the option requested.
        *                     Then it will return this option in outStr.
        *   
        *******************************************************************************/

        internal static bool get390Option(string option, out string outStr)
        {
            bool found = false;
            outStr = "";

            // An option name that fails StringUtil.bIsStringValid returns false with outStr empty.
            if (false == StringUtil.bIsStringValid(option))
            {
                return found;
            }

            try
            {
                // The option text becomes the last XPath step under Settings390;
                // DefaultBindOptions gives commonXpath/Settings390/DefaultBindOptions.
                string xpath = commonXpath + "/" +
                    UserSettings.Settings390 + "/" +
                    option;

                XmlNode optionNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != optionNode)
                {
                    nodeAsXmlString = optionNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        outStr =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());
                        // found follows the node's presence, not the value, so an element with an
                        // empty val returns true with that empty result.
                        found = true;
                    }

                }
            }
            catch
            {
                found = false;
            }

            return found;
        }





        /*****************************************************************************
          * 
          *  Function Name   :  getTableTypeFilter
          *  Output          :  tableTypeFilter
          *                  		
          *  Description     :  This function gets type of filter to be used.
          *  Logic           :  This function searches through the registry file's  
          *                     XML for the tableTypeFilter value
          *   
          *******************************************************************************/
        static public bool getTableTypeFilter(out string tableTypeFilter)
        {
            traceMethodX.enter("getTableTypeFilter", CTrace.traceComponents.BETA_ALTERNATE, 1, "userSettingsUtil.cs", 100);
            bool found = false;
            tableTypeFilter = null;

            try
            {
                // Queries commonXpath/DBAccess/TableTypeFilter; an empty result is passed out but
                // reported as not found.
                string xpath = commonXpath + "/" +
                    UserSettings.DBAccess + "/" +
                    UserSettings.TableTypeFilter;

                XmlNode typeNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != typeNode)
                {
                    nodeAsXmlString = typeNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        tableTypeFilter =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != tableTypeFilter && 0 != tableTypeFilter.Length)
                        {
                            found = true;
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            traceMethodX.text(105, tableTypeFilter);
            traceMethodX.exit(107, 0);
            return found;
        }

        /*****************************************************************************
 * 
 *  Function Name   :  getIntOption
 *  Input           :  option name both registry name and application op
 *  Output          :  Value of the integer type option
 *  
 *  Description     :  gets the Value of an int option from the user options file
 *                     
 *  Logic           :  This function searches through the user options file's
 *                     XML to find the option requested.
 *                     Assigns the value of the setting found to the out parameter 
 *                     if it can be parsed into an integer
 *   
 *******************************************************************************/
        static CTrace traceGetIntOption = new CTrace();
        /// <summary>
        /// Callers here use int and ushort for T. Convert.ChangeType parses with the current
        /// culture, and the three caught exceptions cover text that does not parse, values outside
        /// T's range and types with no conversion from string; each leaves value at default(T) and
        /// returns false.
        /// </summary>
        static bool getIntOption<T>(string option, out T value)
        {
            traceGetIntOption.enter("userSettingsUtil.getIntOption<T>", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);

            value = default(T);

            string tmp_value;
            // getStringOption has no try, so a null document or an invalid path throws out of this
            // method rather than returning false.
            bool ret = getStringOption(option, out tmp_value);
            if (ret)
            {
                try
                {
                    value = (T)System.Convert.ChangeType(tmp_value, typeof(T));
                } 
                catch ( System.InvalidCastException )
                {
                    ret = false;
                }
                catch (System.FormatException)
                {
                    ret = false;
                }
                catch (System.OverflowException)
                {
                    ret = false;
                }

                if (!ret)
                    traceGetIntOption.text(0, string.Format("Value {0} for option {1} could not be converted to a long", tmp_value, option));
            }

            traceGetIntOption.exit(0, ret ? 1 : 0);
            return ret;
        }


        /*****************************************************************************
* 
* Function Name :  getBoolOption
 * Input           :  option name both registry name and application op
 *  Output          :  Value of the boolean type option
 *  
 *  Description     :  gets the Value of an bool option from the user options file
 *                     
 *  Logic           :  This function searches through the user options file's
 *                     XML to find the option requested.
 *                     Assigns the value of the setting found to the out parameter 
 *                     if it can be parsed into an boolean
 *   
 *******************************************************************************/
        static CTrace traceGetBoolOption = new CTrace();
        static bool getBoolOption(string option, out bool value)
        {
            traceGetBoolOption.enter("userSettingsUtil.getBoolOption", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            value = false;
            string strval;
            bool ret = getStringOption(option, out strval);
            // note we don't care if the error is that we couldn't find the option in the file
            // as opposed to the value not being able to be converted to a bool, since we are returning false
            // anyway, in either case, we use the default value. (i.e. EnableLogging defaults to false, so
            // the effect is the same if it either doesn't exist or is false.
            if (ret)
            {
                // bool.TryParse sets value to false when it fails, so the out value is false on
                // every false return.
                ret = bool.TryParse(strval, out value);
                if (!ret)
                    traceGetBoolOption.text(0, string.Format("Value {0} for setting {1} could not be converted to boolean", strval, option));
            }
            traceGetBoolOption.exit(0, ret ? 1 : 0);
            return ret;
        }

        /// <summary>
        /// Trace object shared by getStringOption and setStringOption.
        /// </summary>
        static CTrace traceGetStringOption = new CTrace();
        static bool getStringOption(string option, out string value)
        {
            traceGetStringOption.enter("userSettingsUtil.getStringOption", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            bool optionnodefound = false;
            value = null;
            // option is a complete XPath from the document root context; only the first matching
            // element is used.
            XmlNode optionNode = fileContentsDom.SelectSingleNode(option);
            if (null != optionNode)
            {
                // The attribute is selected with an XPath step of @ followed by the val name, not
                // through XmlUtil.getXmlAttribute as the dedicated readers do, and any attribute
                // text, empty included, counts as found.
                XmlNode attrNode = optionNode.SelectSingleNode(@"@" + UserSettings.val);
                if (null != attrNode)
                {
                    value = attrNode.Value;
                    optionnodefound = true;
                }

            }
            traceGetStringOption.exit(0, optionnodefound ? 1 : 0);
            return optionnodefound;
        }

        static bool setStringOption(string option, string value)
        {
            traceGetStringOption.enter("userSettingsUtil.setStringOption", CTrace.traceComponents.BETA_ALTERNATE, 4, "userSettingsUtil.cs", 0);
            bool optionnodefound = false;
            // Only an element and val attribute that already exist are changed; a missing one is
            // never created, so the method returns false and the document is untouched. The change
            // stays in memory until DoSave.
            XmlNode optionNode = fileContentsDom.SelectSingleNode(option);
            if (null != optionNode)
            {
                XmlNode attrNode = optionNode.SelectSingleNode(@"@" + UserSettings.val);
                if (null != attrNode)
                {
                    attrNode.Value = value;
                    optionnodefound = true;
                }
            }

            traceGetStringOption.exit(0, optionnodefound ? 1 : 0);
            return optionnodefound;
        }

        /*****************************************************************************
         * 
         *  Function Name   :  fixControlHeight
         *  Input           : paintevent args and control
         *  Output          : returns true or false
         *  
         *  Description     :  resizes control height
         *   
         *******************************************************************************/
        public static bool fixControlHeight(PaintEventArgs e, Control ctl)
        {
            bool retValue = false;
            string text = null;

            try
            {
                if (null != ctl)
                {
                    text = ctl.Text;

                    if (StringUtil.bIsStringValid(text))
                    {
                        // The results of the two font readers are ignored: a missing size leaves 9
                        // and a failed parse leaves 0, so the measuring font is then 15 or 6
                        // points.
                        string fontName = null;
                        float fontSize = 0;
                        UserSettingsUtil.getFontName(out fontName);
                        UserSettingsUtil.getFontSize(out fontSize);
                        // Six points are added to the configured size; for a size of 10 the text
                        // is measured in a 16-point font.
                        Font myFont = new Font(fontName, fontSize + 6);
                        SizeF sz = new SizeF();
                        sz = e.Graphics.MeasureString(text, myFont);
                        myFont.Dispose();
                        // The float height is truncated by the cast, so 21.7 becomes 21. The font
                        // was disposed just above because only its measured size is needed.
                        ctl.Height = (int)sz.Height;
                        retValue = true;
                    }
                }
            }
            catch
            {
                // Any exception, such as one from creating the font, leaves the control's height
                // unchanged and returns false.
                retValue = false;
            }
            return retValue;
        }

        /*****************************************************************************
         * 
         *  Function Name   :  fixControlHeightAndWidth
         *  Input           : paintevent args and control
         *  Output          : returns true or false
         *  
         *  Description     :  resizes control width and height
         *   
         *******************************************************************************/
        public static bool fixControlHeightAndWidth(PaintEventArgs e, Control ctl)
        {
            bool retValue = false;
            string text = null;

            try
            {
                if (null != ctl)
                {
                    text = ctl.Text;

                    if (StringUtil.bIsStringValid(text))
                    {
                        string fontName = null;
                        float fontSize = 0;
                        UserSettingsUtil.getFontName(out fontName);
                        UserSettingsUtil.getFontSize(out fontSize);
                        // Same measurement as fixControlHeight, with the configured size plus six
                        // points; text that fails StringUtil.bIsStringValid leaves the control
                        // untouched.
                        Font myFont = new Font(fontName, fontSize + 6);
                        SizeF sz = new SizeF();
                        sz = e.Graphics.MeasureString(text, myFont);
                        myFont.Dispose();
                        // Both width and height come from the truncated measured size, so the
                        // control shrinks as well as grows to fit its text.
                        ctl.Width = (int)sz.Width;
                        ctl.Height = (int)sz.Height;
                        retValue = true;
                    }
                }
            }
            catch
            {
                retValue = false;
            }

            return retValue;
        }

        /*****************************************************************************
     * 
     *  Function Name   :  getTraceSwitch
     *  Input           : trace compnent name
     *  Output          : returns true or false
     *  
     *  Description     :  gets trace switch for the given trace component
     *   
     *******************************************************************************/
        public static bool getTraceSwitch(string traceComponent, out string traceSwitch)
        {
            bool retValue = false;

            // A null or empty component name throws ArgumentException before any lookup, whereas
            // the other readers report problems by returning false.
            if (null == traceComponent || 0 == traceComponent.Length)
            {
                throw new System.ArgumentException("getTraceSwitch");
            }

            traceSwitch = null;

            try
            {
                // Queries commonXpath/Trace/ followed by the component name, which is used as an
                // element name unchanged.
                string xpath = commonXpath + "/" +
                    "Trace" + "/" +
                    traceComponent;

                XmlNode traceSwitchNode = fileContentsDom.SelectSingleNode(xpath);
                string nodeAsXmlString = "";

                if (null != traceSwitchNode)
                {
                    nodeAsXmlString = traceSwitchNode.OuterXml;

                    if (null != nodeAsXmlString && 0 != nodeAsXmlString.Length)
                    {
                        traceSwitch =
                            XmlUtil.getXmlAttribute(nodeAsXmlString, UserSettings.val.ToString());

                        if (null != traceSwitch && 0 != traceSwitch.Length)
                        {
                            retValue = true;
                        }
                    }

                }
            }
            catch
            {
                retValue = false;
            }

            return retValue;
        }

        // file contents of registry dom document in which all the user options are stored; the
        // same document as SettingsDocument, so both halves of the class read what either loads
        static public System.Xml.XmlDocument fileContentsDom
        {
            // Holds no field of its own; both accessors forward to SettingsDocument.
            get { return SettingsDocument; }
            set { SettingsDocument = value; }
        }
        /// <summary>
        /// Root element name prefixed to every option path except in getPlatformName; it is a
        /// public mutable field, so assigning it changes where all those readers look.
        /// </summary>
        static public String commonXpath = UserSettings.userOptions.ToString();

        /// <summary>
        /// Cache filled by getUserFont; while it is null the next getUserFont call rebuilds it from
        /// the document.
        /// </summary>
        static public System.Drawing.Font userFont = null;

        // cached option values
        static public String userPreLoadSetting = null;
        /// <summary>
        /// This field and userPreLoadSetting receive the raw text each time getTimeout or
        /// getPreloadSetting reads it; neither method reads its field back.
        /// </summary>
        static public String userTimeoutSetting = null;
        /// <summary>
        /// Filled the same way by getSaveUserInfo, and likewise never read back by it.
        /// </summary>
        static public String userSaveUsrInfoSetting = null;
        /// <summary>
        /// The only cache here that is read back: getConnectTimeout returns its value while it is
        /// non-empty and clears it when a conversion fails.
        /// </summary>
        static public String userConnectTimeoutSetting = null;

        /// <summary>
        /// Trace object shared by the document properties and several string readers, among them
        /// getStatementSeparator, get390BuildUtility, get390WLMEnv and getTableTypeFilter.
        /// </summary>
        static private IBM.Data.Tools.db2vutlx.CTrace traceMethodX =
            new IBM.Data.Tools.db2vutlx.CTrace();

        /// <summary>
        /// Shared by getSaveUserInfo, getCommit and getPreloadSetting, which write through the same
        /// trace points.
        /// </summary>
        static private IBM.Data.Tools.db2vutlx.CTrace tracePreload =
            new IBM.Data.Tools.db2vutlx.CTrace();

        /// <summary>
        /// Used only by getTimeout.
        /// </summary>
        static private IBM.Data.Tools.db2vutlx.CTrace traceTimeout =
            new IBM.Data.Tools.db2vutlx.CTrace();

        /// <summary>
        /// Used only by getConnectTimeout, on both the cached and the queried path.
        /// </summary>
        static private IBM.Data.Tools.db2vutlx.CTrace traceConnectTimeout =
            new IBM.Data.Tools.db2vutlx.CTrace();

        /// <summary>
        /// Used only by getPlatformName.
        /// </summary>
        static private IBM.Data.Tools.db2vutlx.CTrace tracePlatformName =
            new IBM.Data.Tools.db2vutlx.CTrace();
    }
}
