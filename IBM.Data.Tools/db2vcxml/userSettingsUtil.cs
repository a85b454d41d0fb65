/*
 * Holds one shared XmlDocument of user options and reads typed values from it by building XPath
 * expressions that start at the root element named by UserOptionsPath. Each getter takes the
 * matching element, reads its val attribute, converts it, and returns true only when it got a
 * usable value; otherwise the out parameter keeps the method's default. The debugger setters
 * change val attributes in memory, and SaveUserSettings writes the whole document to the default
 * user settings file. The font methods cache a Font built from the saved name and size, then walk
 * a control tree and give each control that font while keeping its own style. The document must be
 * loaded through UserSettingsXml or UserSettingsDom before any getter can find a value.
 */
using System;
using System.Xml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Db2Utility;
using System.Windows.Forms;
using System.Drawing;

namespace IBM.Data.Tools.db2vcxml
{
   public partial class UserSettingsUtil
   {
      /// <summary>
      /// Shared by every method in the class. It starts as an empty document, so until a settings
      /// document is loaded every lookup finds no node and every getter returns false with its
      /// default.
      /// </summary>
      public static XmlDocument SettingsDocument = new XmlDocument();
      /// <summary>
      /// Computed once, when the type is initialised, from the name of UserSettings.userOptions.
      /// Every XPath below is relative and starts with it, so when it is evaluated against the
      /// document node it matches the root element.
      /// </summary>
      public static string UserOptionsPath = UserSettings.userOptions.ToString();  

      public const float FallbackFontSize = 8.0f;
      /// <summary>
      /// Stays null until InitializeFont first builds a font from the saved name and size. After
      /// that InitializeFont reuses it and does not read the document again.
      /// </summary>
      public static Font CurrentFont = null;

      // Last values read for these settings; the connect timeout is reused on later calls.
      public static string PrefetchCacheSetting = null;
      public static string TimeoutSetting      = null;
      public static string SaveUserInfoSetting = null;
      public static string ConnectTimeoutSetting = null;

      #region Trace Members
      /// <summary>
      /// One trace store per settings area, so each group of methods writes its entry and exit
      /// records to its own store.
      /// </summary>
      static TraceLogger s_tsUserSettingsUtil = new TraceLogger();
      static TraceLogger s_tsDbAccess         = new TraceLogger();
      static TraceLogger s_tsTimeout          = new TraceLogger();
      static TraceLogger s_tsConnectTimeout   = new TraceLogger();
      static TraceLogger s_tsPlatformName     = new TraceLogger();
      // Trace Switches for Debugger Configuration Options.
      static TraceLogger s_tsDebugLog = new TraceLogger();
      static TraceLogger s_tsSessionTimeout = new TraceLogger();
      static TraceLogger s_tsMaxVarLength = new TraceLogger();
      static TraceLogger s_tsBoolOption = new TraceLogger();
      static TraceLogger s_tsStringOption = new TraceLogger();
      static TraceLogger s_tsIntOption = new TraceLogger();
      static TraceLogger s_tsDebugDaemonHost = new TraceLogger();
      static TraceLogger s_tsDebugDaemonPort = new TraceLogger();
      #endregion Trace Members

      /// <summary>
      /// Saves the user settings document to the default user settings file.
      /// </summary>
      /// <returns>true if the document was saved</returns>
      public static bool SaveUserSettings()
      {
         // The getter returns SettingsDocument, so this check fails only when the document
         // reference itself has been set to null through the UserSettingsDom setter.
         if (UserSettingsDom != null)
         {
            string targetFile = FileUtil.getDefaultUserSettingsFile();
            // Writes the whole in-memory document, including any val attributes changed by the Set
            // methods. Exceptions thrown by Save are not caught here and reach the caller.
            UserSettingsDom.Save(targetFile);
            return true;
         }
         return false;
      }
      
      /// <summary>
      /// Replaces or returns the shared document object itself. The setter swaps in the caller's
      /// instance, so later changes made through this class are visible to whoever still holds that
      /// instance.
      /// </summary>
      public static XmlDocument UserSettingsDom
      {
         set
         {
            s_tsUserSettingsUtil.TraceEntry("Set - UserSettingsAsDom", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 20);
            // Every later lookup and the next SaveUserSettings use this instance in place of the
            // earlier one.
            SettingsDocument = value;
            s_tsUserSettingsUtil.TraceText(22, SettingsDocument.OuterXml);
            s_tsUserSettingsUtil.TraceExit(27, 0);
         }

         get
         {
            s_tsUserSettingsUtil.TraceEntry("Get - UserSettingsAsDom", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 30);
            s_tsUserSettingsUtil.TraceText(25, SettingsDocument.OuterXml);
            s_tsUserSettingsUtil.TraceExit(37, 0);
            return SettingsDocument;
         }
      }

      /// <summary>
      /// Loads or returns the settings as XML text. Unlike UserSettingsDom, the setter reloads the
      /// existing document object rather than replacing it.
      /// </summary>
      public static string UserSettingsXml
      {
         set
         {
            s_tsUserSettingsUtil.TraceEntry("Set - UserSettingsAsXml", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 20);
            // A null or empty string leaves the currently loaded document unchanged instead of
            // clearing it.
            if (value!=null && value.Length!=0)
            {
               // With no resolver, LoadXml does not fetch external resources such as DTDs or
               // entities named in the text.
               SettingsDocument.XmlResolver = null;
               // Replaces the whole content of the shared document. Malformed text throws
               // XmlException, which is not caught here.
               SettingsDocument.LoadXml(value);
               s_tsUserSettingsUtil.TraceText(23, value);
            }
            s_tsUserSettingsUtil.TraceExit(25, 0);
         }

         get
         {
            s_tsUserSettingsUtil.TraceEntry("Get - UserSettingsAsXml", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 10);
            string value = null;
        	if(SettingsDocument != null)
        		value = SettingsDocument.OuterXml;
            s_tsUserSettingsUtil.TraceText(12, value);
            s_tsUserSettingsUtil.TraceExit(15, 0);
            return value;
         }
      }

      #region DB Settings

      #region GetDBPlatform
      /// <summary>
      /// Finds the child of the DBAccess element whose val attribute matches aliasName, ignoring
      /// case, and parses that child's element name into a DbPlatformName. The parsed platform
      /// comes back through platformName, which stays NONE when no child matches.
      /// </summary>
      public static bool GetPlatformName(string aliasName, out DbPlatformName platformName)
      {
         s_tsPlatformName.TraceEntry("getPlatformName", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 200);
         bool found = false;
         platformName = DbPlatformName.NONE;
         // A null or empty alias returns at once, before any lookup, with platformName left at
         // NONE.
         if (null != aliasName && aliasName.Length != 0)
         {
            try
            {
               // For example, if the root element is userOptions and DBAccess maps to that name,
               // the path is userOptions/DBAccess, and every child element under it is treated as
               // one connection entry.
               string xpath = UserOptionsPath + "/" + UserSettings.DBAccess.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);
               if (node != null)
               {
                  // ChildNodes also includes comments and text nodes. Their Attributes property is
                  // null, so the check below skips them.
                  foreach (XmlNode connectionNode in node.ChildNodes)
                  {
                     if (connectionNode.Attributes != null)
                     {
                        // If an element has no val attribute, the indexer yields null and reading
                        // Value throws. The catch below then ends the whole search with
                        // platformName unchanged.
                        string databaseValue = connectionNode.Attributes[UserSettings.val.ToString()].Value;

                        // The third argument of String.Compare turns on case-insensitive
                        // comparison, so a val of "sample" matches an alias of "SAMPLE".
                        if ((null != databaseValue && databaseValue.Length != 0) &&
                           (0 == String.Compare(databaseValue, aliasName, true)))
                        {
                           string platformString = connectionNode.Name;
                           if (null != platformString && platformString.Length != 0)
                           {
                              platformName = DbConfigXml.ParsePlatformNameText(platformString);    // NOTE: If a valid platformName is found, we stop the search.
                           }

                        }
                     }

                     // The first child that yields a platform other than NONE ends the loop. An
                     // alias that matches but whose element name parses to NONE lets the search go
                     // on to later children.
                     if (platformName != DbPlatformName.NONE)
                     {
                        break;
                     }
                  }
               }
            }
            catch
            {
               found = false;
            }
         }
         else
         {
            return found;
         }

         // A platform other than NONE is what the search found.
         found = platformName != DbPlatformName.NONE;

         s_tsPlatformName.TraceText(205, platformName.ToString());
         s_tsPlatformName.TraceExit(210, 0);
         return found;
      }
      #endregion GetDBPlatform
      #region GetStatementSeparator

      /// <summary>
      /// Reads the val attribute of Editor/StatementSeparator. It returns true only for a non-empty
      /// value and leaves statementSeparator null when the element is missing.
      /// </summary>
      public static bool GetStatementSeparator(out string statementSeparator)
      {
         s_tsUserSettingsUtil.TraceEntry("getStatementSeparator", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 40);
         bool success = false;
         statementSeparator = null;
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.Editor.ToString() + "/" + UserSettings.StatementSeparator.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  // The element is passed on as its outer XML text, and XmlSettingsHelper reads
                  // the attribute from that text rather than from the node.
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     // The attribute name comes from UserSettings.val, the same name every getter
                     // in this class uses for a setting's value.
                     statementSeparator = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (null != statementSeparator && statementSeparator.Length != 0)
                     {
                        success = true;
                     }
                  }
               }
         }
         catch
         {
            success = false;
         }
         s_tsUserSettingsUtil.TraceText(45, statementSeparator);
         s_tsUserSettingsUtil.TraceExit(47, 0);
         return success;
      }
      #endregion GetStatementSeparator
      #region GetSaveUserInfo
      /// <summary>
      /// Reads DBAccess/SaveUserInfo and keeps the raw text in SaveUserInfoSetting before
      /// converting it. The out value defaults to false.
      /// </summary>
      public static bool GetSaveUserInfo(out bool saveUserInfo)
      {
         s_tsDbAccess.TraceEntry("getSaveUserInfo", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 100);
         bool success = false;
         saveUserInfo = false;
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.DBAccess.ToString() + "/" + UserSettings.SaveUserInfo.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     // The raw text is stored before the conversion, so it stays in
                     // SaveUserInfoSetting even when the conversion below throws.
                     SaveUserInfoSetting = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (SaveUserInfoSetting != null && SaveUserInfoSetting.Length != 0)
                     {
                        // Convert.ToBoolean accepts "True" or "False" in any letter case. Other
                        // text such as "yes" throws FormatException, and the catch then returns
                        // false with saveUserInfo still false.
                        saveUserInfo = Convert.ToBoolean(SaveUserInfoSetting);
                        success = true;
                     }
                  }
               }
            
         }
         catch
         {
            success = false;
         }
         s_tsDbAccess.TraceText(102, saveUserInfo.ToString());
         s_tsDbAccess.TraceExit(104, 0);
         return success;
      }
      #endregion GetSaveUserInfo
      #region GetCommitRollback
      /// <summary>
      /// Reads DBAccess/CommitAfterRoutineRun as a boolean. Unlike the neighbouring getters, it
      /// keeps the raw text only in a local variable.
      /// </summary>
      public static bool GetCommitRollback(out bool commitRollback)
      {
         s_tsDbAccess.TraceEntry("getCommitRollback", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 100);
         bool success = false;
         commitRollback = false;
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.DBAccess.ToString() + "/" + UserSettings.CommitAfterRoutineRun.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     string commitAfterRoutineRun = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (commitAfterRoutineRun != null && commitAfterRoutineRun.Length != 0)
                     {
                        // Text that is not "True" or "False" in some letter case throws, and the
                        // catch returns false with commitRollback still false.
                        commitRollback = Convert.ToBoolean(commitAfterRoutineRun);
                        success = true;
                     }
                  }
               }
         }
         catch
         {
            success = false;
         }
         s_tsDbAccess.TraceText(102, commitRollback.ToString());
         s_tsDbAccess.TraceExit(104, 0);
         return success;
      }
      #endregion GetCommitRollback
      #region GetPreloadSetting
      /// <summary>
      /// Reads DBAccess/PrefetchCache as a boolean and keeps the raw text in PrefetchCacheSetting.
      /// </summary>
      public static bool GetPreloadSetting(out bool preload)
      {
         s_tsDbAccess.TraceEntry("getPreloadSetting", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 100);
         bool success = false;
         preload = false;
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.DBAccess.ToString() + "/" + UserSettings.PrefetchCache.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);
               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     PrefetchCacheSetting = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (PrefetchCacheSetting != null && PrefetchCacheSetting.Length != 0)
                     {
                        // Any conversion failure leaves preload at false and is reported only
                        // through the false return value.
                        preload = Convert.ToBoolean(PrefetchCacheSetting);
                        success = true;
                     }
                  }
               }
         }
         catch
         {
            success = false;
         }
         s_tsDbAccess.TraceText(102, preload.ToString());
         s_tsDbAccess.TraceExit(104, 0);
         return success;
      }
      #endregion GetPreloadSetting
      #region GetTimeout
      /// <summary>
      /// Reads DBAccess/Timeout as an integer. The out value stays 30 whenever the element, the
      /// attribute or the conversion fails.
      /// </summary>
      public static bool GetTimeout(out int timeout)
      {
         s_tsTimeout.TraceEntry("getTimeout", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 100);
         bool success = false;
         // This default is assigned first, so callers get 30 even when the method returns false.
         timeout = 30;
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.DBAccess.ToString() + "/" + UserSettings.Timeout.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     TimeoutSetting = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (TimeoutSetting != null && TimeoutSetting.Length != 0)
                     {
                        // Convert.ToInt32 throws before assigning, so "abc" or "99999999999"
                        // leaves timeout at 30 and the method returns false, while "45" gives 45
                        // and true.
                        timeout = Convert.ToInt32(TimeoutSetting);
                        success = true;
                     }
                  }
               }
         }
         catch
         {
            success = false;
         }
         s_tsTimeout.TraceText(102, timeout.ToString());
         s_tsTimeout.TraceExit(104, 0);
         return success;
      }
      #endregion GetTimeout
      #region GetConnectTimeout
      /// <summary>
      /// Returns the connect timeout, reading DBAccess/ConnectTimeout only while
      /// ConnectTimeoutSetting is still empty. The default is 30 seconds.
      /// </summary>
      public static bool GetConnectTimeout(out int timeout)
      {
         s_tsConnectTimeout.TraceEntry("getConnectTimeout", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 100);
         bool success = false;
         timeout = 30;
         // Once a non-empty value has been cached, later calls take the else branch and never look
         // at the document again. A document loaded afterwards does not change the result.
         if (null == ConnectTimeoutSetting || ConnectTimeoutSetting.Length == 0)
         {
            try
            {
               string xpath = UserOptionsPath + "/" + UserSettings.DBAccess.ToString() + "/" + UserSettings.ConnectTimeout.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val != null && val.Length != 0)
                  {
                     ConnectTimeoutSetting = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (ConnectTimeoutSetting != null && ConnectTimeoutSetting.Length != 0)
                     {
                        timeout = Convert.ToInt32(ConnectTimeoutSetting);
                        success = true;
                     }
                  }
               }
            }
            catch
            {
               success = false;
            }
         }
         else
         {
            // Converts the cached text without a try block, so conversion errors on this path
            // reach the caller.
            success = true;
            timeout = Convert.ToInt32(ConnectTimeoutSetting);
         }

         s_tsConnectTimeout.TraceText(102, timeout.ToString());
         s_tsConnectTimeout.TraceExit(104, 0);
         return success;
      }
      #endregion GetConnectTimeout
      #region GetTableTypeFilter
      /// <summary>
      /// Reads DBAccess/TableTypeFilter as a string. It returns true only when the value is not
      /// empty.
      /// </summary>
      public static bool GetTableTypeFilter(out string tableTypeFilter)
      {
         s_tsUserSettingsUtil.TraceEntry("getTableTypeFilter", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 100);
         bool success = false;
         tableTypeFilter = null;
         try
         {
            string xpath = UserOptionsPath + "/" + UserSettings.DBAccess.ToString() + "/" + UserSettings.TableTypeFilter.ToString();
            XmlNode node = SettingsDocument.SelectSingleNode(xpath);

            string val = "";
            if (node != null)
            {
               val = node.OuterXml;
               if (val.Length != 0)
               {
                  tableTypeFilter = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                  if (tableTypeFilter != null && tableTypeFilter.Length != 0)
                  {
                     success = true;
                  }
               }
            }
         }
         catch
         {
            success = false;
         }
         s_tsUserSettingsUtil.TraceText(105, tableTypeFilter);
         s_tsUserSettingsUtil.TraceExit(107, 0);
         return success;
      }
      #endregion GetTableTypeFilter
      #endregion DB Settings

      #region Settings390
      #region Get390BuildUtility
      /// <summary>
      /// Reads the val attribute of the BuildUtility element under the Settings390 element. A
      /// missing or empty value returns false and leaves buildUtility null.
      /// </summary>
      public static bool Get390BuildUtility(out string buildUtility)
      {
         s_tsUserSettingsUtil.TraceEntry("get390BuildUtility", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 100);
         bool success = false;
         buildUtility = null;
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.Settings390.ToString() + "/" + UserSettings.BuildUtility.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     buildUtility = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (buildUtility != null && buildUtility.Length != 0)
                     {
                        success = true;
                     }
                  }
               }
         }
         catch
         {
            success = false;
         }
         s_tsUserSettingsUtil.TraceText(105, buildUtility);
         s_tsUserSettingsUtil.TraceExit(107, 0);
         return success;
      }
      #endregion Get390BuildUtility
      #region Get390WLMEnv
      /// <summary>
      /// Same pattern as Get390BuildUtility, for the WLMEnv element under Settings390.
      /// </summary>
      public static bool Get390WlmEnv(out string WLMEnv)
      {
         s_tsUserSettingsUtil.TraceEntry("get390WLMEnv", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 110);
         bool success = false;
         WLMEnv = null;
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.Settings390.ToString() + "/" + UserSettings.WLMEnv.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     WLMEnv = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (WLMEnv != null && WLMEnv.Length != 0)
                     {
                        success = true;
                     }
                  }
               }
         }
         catch
         {
            success = false;
         }
         s_tsUserSettingsUtil.TraceText(115, WLMEnv);
         s_tsUserSettingsUtil.TraceExit(117, 0);
         return success;
      }
      #endregion Get390WLMEnv
      #region GetCollectionId
      /// <summary>
      /// Reads the CollectionID element under Settings390. Unlike its neighbours, it writes no
      /// trace records.
      /// </summary>
      public static bool GetCollectionId(out string collectionId)
      {
         bool success = false;
         collectionId = null;
         try
         {
            // The element name is a literal here, not taken from a UserSettings member, and XPath
            // matching is case-sensitive.
            string xpath = UserOptionsPath + "/" + UserSettings.Settings390.ToString() + "/CollectionID";
            XmlNode node = SettingsDocument.SelectSingleNode(xpath);

            string val = "";
            if (node != null)
            {
               val = node.OuterXml;
               if (val.Length != 0)
               {
                  collectionId = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                  if (collectionId != null && collectionId.Length != 0)
                  {
                     success = true;
                  }
               }
            }
         }
         catch
         {
            success = false;
         }
         return success;
      }
      #endregion GetCollectionId
      #endregion Settings390
      #region Codegen
      #region GetUserPrimaryKeyOption
      /// <summary>
      /// Reads CodeGen/UsePrimaryKeys. It returns true whenever the value is non-empty, even when
      /// that value does not mean true.
      /// </summary>
      public static bool GetUserPrimaryKeyOption(out bool usePrimaryKeys)
      {
         s_tsUserSettingsUtil.TraceEntry("getUserPrimaryKeyOption", TraceLogger.TraceKind.Verbose, 1, "userSettingsUtil.cs", 60);
         bool success = false;
         usePrimaryKeys = false;
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.CodeGen.ToString() + "/" + UserSettings.UsePrimaryKeys.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     string uPK = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (uPK != null && uPK.Length != 0)
                     {
                        // The value is trimmed and upper-cased before the comparison, so " true "
                        // gives true. Any other non-empty text, such as "yes", gives false and the
                        // method still reports success.
                        if (uPK.Trim().ToUpper().Equals("TRUE"))
                        {
                           usePrimaryKeys = true;
                        }
                        else
                        {
                           usePrimaryKeys = false;
                        }
                        success = true;
                     }
                  }
               }
         }
         catch
         {
            success = false;
         }
         s_tsUserSettingsUtil.TraceText(65, usePrimaryKeys.ToString());
         s_tsUserSettingsUtil.TraceExit(67, 0);
         return success;
      }
      #endregion GetUserPrimaryKeyOption
      #endregion Codegen
      #region Font Settings (for Windows Forms Apps)

      #region GetSavedFontSettings
      /// <summary>
      /// Gets the font stored in the option file.
      /// </summary>
      /// <returns>true if the font is available</returns>
      public static bool InitializeFont()
      {
         // Builds CurrentFont from the saved font name and size the first time it succeeds. It
         // needs both values to be present and the size to be greater than zero.
         bool success = false;
         string fontName = null;
         float fontSize = 0;

         try
         {
            // A font that is already cached counts as success without reading the settings again.
            if (CurrentFont == null)
            {
               if (GetFontName(out fontName))
               {
                  if (GetFontSize(out fontSize))
                  {
                     // A size that parsed to zero or less, such as "0" or "-2", leaves CurrentFont
                     // null and returns false.
                     if (fontName != null && fontName.Length != 0 && fontSize > 0)
                     {
                        // Exceptions from the Font constructor are caught below, and CurrentFont
                        // stays null.
                        CurrentFont = new Font(fontName, fontSize);
                        success = true;
                     }
                  }
               }
            }
            else
            {
               // Reached only when CurrentFont was set by an earlier call.
               success = true;
            }
         }
         catch
         {
            success = false;
         }

         return success;
      }
      #endregion GetSavedFontSettings
      #region GetFontSize
      /// <summary>
      /// Reads Environment/FontSize as a float, trying the current culture first and then the
      /// invariant culture.
      /// </summary>
      public static bool GetFontSize(out float fontSize)
      {
         bool success = false;
         // This default remains only when the element or its val attribute is missing or empty.
         // Once parsing is tried, each failed TryParse sets fontSize to 0.
         fontSize = 9.0F;
         string fontSizeStr = null;


         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.Environment.ToString() + "/" + UserSettings.FontSize.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);
               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                  fontSizeStr = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (fontSizeStr != null && fontSizeStr.Length != 0)
                     {
                            // NumberStyles.Float allows a decimal point and an exponent but no
                            // group separator. Under a culture whose decimal separator is a comma,
                            // "8,5" parses here as 8.5, while "8.5" fails and goes to the
                            // invariant fallback below.
                            success = float.TryParse(fontSizeStr,
                                              System.Globalization.NumberStyles.Float,
                                              System.Globalization.CultureInfo.CurrentCulture,
                                              out fontSize);
                            // Fall back to InvariantCulture when the current culture cannot read the value.
                            if (!success)
                            {
                               // If both parses fail, as for "large", fontSize is 0 and the method
                               // returns false.
                               success = float.TryParse(fontSizeStr,
                                                 System.Globalization.NumberStyles.Float,
                                                 System.Globalization.CultureInfo.InvariantCulture,
                                                 out fontSize);
                            }
                     }
                  }
               }
         }
         catch
         {
            success = false;
         }
         return success;
      }

      #endregion GetFontSize
      #region GetFontName
      /// <summary>
      /// Reads Environment/FontName. It returns true only for a non-empty name.
      /// </summary>
      public static bool GetFontName(out string fontName)
      {
         bool success = false;
         fontName = null;
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.Environment.ToString() + "/" + UserSettings.FontName.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     fontName = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (fontName != null && fontName.Length != 0)
                     {
                        success = true;
                     }
                  }
               }
         }
         catch
         {
            success = false;
         }

         return success;
      }
      #endregion GetFontName
      #region GetMaxRows
      /// <summary>
      /// Reads DBAccess/MaxRows as an integer. The out value stays 100 when it is missing or cannot
      /// be converted.
      /// </summary>
      public static bool GetMaxRows(out int maxRows)
      {
         bool success = false;
         // Convert.ToInt32 throws before assigning, so this default is also what callers see after
         // a conversion failure.
         maxRows = 100;
         string maxRowsStr = null;
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.DBAccess.ToString() + "/" + UserSettings.MaxRows.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);
               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     maxRowsStr = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (maxRowsStr != null && maxRowsStr.Length != 0)
                     {
                        maxRows = Convert.ToInt32(maxRowsStr);
                        success = true;
                     }
                  }
               }
         }
         catch
         {
            success = false;
         }
         return success;
      }
      #endregion GetMaxRows
      #region GetMaxRowsOfResults
      /// <summary>
      /// Reads DBAccess/MaxRowsToRetrieve. The out value stays -1 when the setting is missing or
      /// not a valid integer.
      /// </summary>
      public static bool GetMaxRowsToRetrieve(out int maxRowsOfResults)
      {
         bool success = false;
         maxRowsOfResults = -1;
         string maxRowsOfResultsStr = null;
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.DBAccess.ToString() + "/" + UserSettings.MaxRowsToRetrieve.ToString();
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     maxRowsOfResultsStr = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (maxRowsOfResultsStr != null && maxRowsOfResultsStr.Length != 0)
                     {
                        maxRowsOfResults = Convert.ToInt32(maxRowsOfResultsStr);
                        success = true;
                     }
                  }
               }
         }
         catch
         {
            success = false;
         }
         return success;
      }
      #endregion GetMaxRowsOfResults
      /// <summary>
      /// Reads the saved name and size on every call rather than using CurrentFont. Either value
      /// missing leaves the control's font as it is.
      /// </summary>
      private static void UpdateControlFont(Control control)
      {
         string fontName = null;
         float fontSize = 0.0F;
         try
         {
            // GetFontSize can return true only after one of its TryParse calls succeeded, so
            // fontSize here is a parsed value. It may still be zero or negative, which the Font
            // constructor rejects.
            if (GetFontName(out fontName))
            {
               if (GetFontSize(out fontSize))
               {
                  // Keep the font style that is set on the control itself.
                  Font aFont = new Font(fontName, fontSize, control.Font.Style);
                  // Any exception, such as an invalid size, is swallowed by the empty catch, and
                  // the control keeps its previous font.
                  control.Font = aFont;
               }
            }
         }
         catch (Exception)
         {
         }
      }

    // Update all childControl
      public static void ApplyFontToChildren(Control parent)
      {
         // Visits every descendant of parent depth-first, updating each control after its own
         // children. The parent itself is not updated here.
         if (parent != null && parent.Controls != null && parent.Controls.Count != 0)
         {
            foreach (Control control in parent.Controls)
            {
               // Loop over all nested controls too
               ApplyFontToChildren(control);
               UpdateControlFont(control);
            }
         }
      }

      /// <summary>
      /// Applies the saved font to component and to all of its descendants.
      /// </summary>
      public static bool TryApplyFontRecursive(Control component)
      {
         return TryApplyFontToControl(component, true);
      }

      /// <summary>
      /// Applies the saved font to the child controls of component, and to component itself if DoPropegate is set.
      /// </summary>
      /// <returns>true if the font was applied</returns>
      public static bool TryApplyFontToControl(Control component, bool DoPropegate)
      {
         
         bool success = false;
         // A null component returns false without touching the settings or the font cache.
         if (component != null)
         {
            try
            {
               // InitializeFont acts as a gate. If no usable name and size are saved, nothing is
               // changed. The font that is applied is then read again per control by
               // UpdateControlFont, not taken from CurrentFont.
               if (UserSettingsUtil.InitializeFont() &&
                  UserSettingsUtil.CurrentFont != null)
               {
                  ApplyFontToChildren(component);
                  // Children are updated first. The component itself changes only when DoPropegate
                  // is true.
                  if (DoPropegate) UpdateControlFont(component);

                  success = true;
               }
               else
               {
                  success = false;
               }
            }
            catch
            {
               success = false;
            }
         }
         return success;
      }

      /// <summary>
      /// Sets the height of the control so its text fits in the saved font enlarged by 6 points.
      /// </summary>
      public static bool MeasureControlHeight(PaintEventArgs e, Control label)
      {
         // Sizes the control using a font 6 points larger than the saved size, measured with the
         // Graphics object of the paint event.
         bool success = false;
         string text = null;

         try
         {
            if (label != null)
            {
               text = label.Text;
               if (StringUtils.HasText(text))
               {
                  string fontName = null;
                  float fontSize = 0.0F;
                  // The return values are ignored. A missing size leaves the default of 9, so the
                  // text is measured in 15-point type. A missing name leaves fontName null, the
                  // Font constructor throws, and the catch returns false.
                  GetFontName(out fontName);
                  GetFontSize(out fontSize);
                  
                  // For a saved size of 8, the measuring font is 14 points.
                  Font font = new System.Drawing.Font(fontName, fontSize + 6);
                  SizeF size;

                  size = e.Graphics.MeasureString(text, font);
                  // The cast truncates, so a measured height of 20.7 becomes 20.
                  label.Height = (int)size.Height;
                  success = true;
               }
            }
         }
         catch
         {
            success = false;
         }
         return success;
      }
      /// <summary>
      /// Sets the width and height of the control so its text fits in the saved font enlarged by 6 points.
      /// </summary>
      public static bool MeasureControlSize(PaintEventArgs e, Control label)
      {
         // Same measurement as MeasureControlHeight, but it sets both the width and the height of
         // the control.
         bool success = false;
         string text = null;

         try
         {
            if (label != null)
            {
               text = label.Text;
               if (StringUtils.HasText(text))
               {
                  string fontName = null;
                  float fontSize = 0.0F;
                  GetFontName(out fontName);
                  GetFontSize(out fontSize);
                  Font font = new System.Drawing.Font(fontName, fontSize + 6);
                  SizeF size;

                  size = e.Graphics.MeasureString(text, font);
                  // Both dimensions are truncated by the cast, for example 103.4 by 20.7 becomes
                  // 103 by 20.
                  label.Width = (int)size.Width;
                  label.Height = (int)size.Height;
                  success = true;
               }
            }
         }
         catch
         {
            success = false;
         }
         return success;
      }
      /// <summary>
      /// Applies the saved font to all controls of the form.
      /// </summary>
      /// <returns>true if the font was applied</returns>
      public static bool TryApplyFontToForm(Form form)
      {
         // Passes false, so only the controls inside the form get the saved font and the form's
         // own Font property is left unchanged.
         return TryApplyFontToControl(form, false);
      }
      #endregion Font Settings (for Windows Forms Apps)
      #region GetUserSchema
      /// <summary>
      /// Reads DBAccess/DefaultOwner. Unlike most getters here, it returns true as soon as the
      /// element exists, even when its value is empty.
      /// </summary>
      public static bool GetDefaultOwner(out string userSchema)
      {

         bool success = false;
         userSchema = "";
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.DBAccess.ToString() + "/" + "DefaultOwner";
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);
               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     userSchema = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     // Success does not depend on the value read, so an empty owner still counts
                     // as found.
                     success = true;
                  }
               }
         }
         catch
         {
            success = false;
         }
         return success;
      }
      #endregion GetUserSchema
      #region GetCurrentSchema
      /// <summary>
      /// Same rule as GetDefaultOwner, for DBAccess/DefaultCurrentSchema.
      /// </summary>
      public static bool GetDefaultCurrentSchema(out string userSchema)
      {

         bool success = false;
         userSchema = "";
         try
         {
               string xpath = UserOptionsPath + "/" + UserSettings.DBAccess.ToString() + "/" + "DefaultCurrentSchema";
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);
               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     userSchema = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     success = true;
                  }
               }
         }
         catch
         {
            success = false;
         }
         return success;
      }
      #endregion GetCurrentSchema

      #region Default Build options
    
      #region GetDefaultScriptNameOpt
      /// <summary>
      /// Selects the settings element for the platform, then the default procedure or function
      /// script beneath it, and returns its val attribute when it is non-empty.
      /// </summary>
      public static bool GetDefaultScript(DbPlatformName DbPlatformName, ObjectType webObjectType, out string defaultScript)
      {
         bool success = false;
         defaultScript = null;
         // The parameter has the same name as its type, so C# resolves DbPlatformName.NONE to the
         // enum member and the right-hand DbPlatformName to the parameter.
         if (DbPlatformName.NONE != DbPlatformName)
         {
            string xpath = null;
            try
            {
               if (DbPlatformName == DbPlatformName.OS390)
               {
                  xpath = UserOptionsPath + "/" + UserSettings.Settings390.ToString();
               }
               else if (DbPlatformName == DbPlatformName.AS400)
               {
                  xpath = UserOptionsPath + "/" + "SettingsAS400";
               }
               else if (DbPlatformName == DbPlatformName.LUW)
               {
                  xpath = UserOptionsPath + "/" + "SettingsLUW";

               }
               else if (DbPlatformName == DbPlatformName.UW)
               {
                  // LUW and UW both read from the same SettingsLUW element.
                  xpath = UserOptionsPath + "/" + "SettingsLUW";
               }

               // For example, OS390 with SP gives a path of the form userOptions/<Settings390
               // name>/DefaultProcedureScript.
               switch (webObjectType)
               {
                  case ObjectType.SP:
                     xpath = xpath + "/" + "DefaultProcedureScript";
                     break;
                  case ObjectType.UDF:
                     xpath = xpath + "/" + "DefaultFunctionScript";
                     break;
                  // Any other object type leaves the path at the platform settings element itself,
                  // whose own val attribute is then read.
                  default:
                     break;
               }

               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     defaultScript = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (defaultScript != null && defaultScript.Length != 0)
                     {
                        success = true;
                     }
                  }
               }
            }
            catch
            {
               success = false;
            }
         }
         return success;
      }
      #endregion GetDefaultScriptNameOpt

      /// <summary>
      /// Same platform-to-element mapping as GetDefaultScript, but the child element name comes
      /// from the caller. An empty option name or the NONE platform returns false at once.
      /// </summary>
      public static bool GetPlatformOption(DbPlatformName DbPlatformName, string aOption, out string defaultScript)
      {

            bool success = false;
            defaultScript = null;
            if (DbPlatformName.NONE != DbPlatformName && StringUtils.HasText(aOption))
            {
               string xpath = null;
               try
               {
                  if (DbPlatformName == DbPlatformName.OS390)
                  {
                     xpath = UserOptionsPath + "/" + UserSettings.Settings390.ToString();
                  }
                  else if (DbPlatformName == DbPlatformName.AS400)
                  {
                     xpath = UserOptionsPath + "/" + "SettingsAS400";
                  }
                  else if (DbPlatformName == DbPlatformName.LUW)
                  {
                     xpath = UserOptionsPath + "/" + "SettingsLUW";

                  }
                  else if (DbPlatformName == DbPlatformName.UW)
                  {
                     xpath = UserOptionsPath + "/" + "SettingsLUW";
                  }

                  // aOption is inserted into the XPath unchanged. An expression that is not valid
                  // XPath throws inside SelectSingleNode and is reported as false by the catch.
                  xpath = xpath + "/" + aOption;


                  XmlNode node = SettingsDocument.SelectSingleNode(xpath);

                  string val = "";
                  if (node != null)
                  {
                     val = node.OuterXml;
                     if (val.Length != 0)
                     {
                        defaultScript = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                        if (defaultScript != null && defaultScript.Length != 0)
                        {
                           success = true;
                        }
                     }
                  }
               }
               catch
               {
                  success = false;
               }
            }
            return success;
      }

      public static bool GetDefaultExternalSecurity(out string defaultSecurity)
      {
         defaultSecurity = null;
         return GetSettings390Option("DefaultExternalSecurity", out defaultSecurity);
      }

      /// <summary>
      /// Reads DefaultStayResident under Settings390 and converts it with Convert.ToBoolean, which
      /// accepts "True" or "False" in any letter case.
      /// </summary>
      public static bool GetDefaultStayResident(out bool stayResident)
      {
         string stayResidentStr;
         bool success = false;
         stayResident = false;
         success = GetSettings390Option("DefaultStayResident", out stayResidentStr);
         if (success)
         {
            // This conversion is outside any try block, so a value that is not a boolean throws to
            // the caller.
            stayResident = Convert.ToBoolean(stayResidentStr);
         }
         return success;
      }

      public static bool GetDefaultRuntimeOptions(out string runtimeOptions)
      {
         runtimeOptions = null;
         return GetSettings390Option("DefaultRuntimeOptions", out runtimeOptions);
      }

      public static bool GetDefaultBuildOwner(out string buildOwner)
      {
         buildOwner = null;
         return GetSettings390Option("DefaultBuildOwner", out buildOwner);
      }

      public static bool GetDefaultPrecompileOptions(out string precompileOptions)
      {
         precompileOptions = null;
         return GetSettings390Option("DefaultPrecompileOptions", out precompileOptions);
      }

      public static bool GetDefaultCompileOptions(out string compileOptions)
      {
         compileOptions = null;
         return GetSettings390Option("DefaultCompileOptions", out compileOptions);
      }

      public static bool GetDefaultPrelinkOptions(out string prelinkOptions)
      {
         prelinkOptions = "";
         return GetSettings390Option("DefaultPrelinkOptions", out prelinkOptions);
      }

      public static bool GetDefaultLinkOptions(out string linkOptions)
      {
         linkOptions = null;
         return GetSettings390Option("DefaultLinkOptions", out linkOptions);
      }

      public static bool GetDefaultBindOptions(out string bindOptions)
      {
         bindOptions = null;
         return GetSettings390Option("DefaultBindOptions", out bindOptions);
      }

      /// <summary>
      /// Shared reader for the Default*Options getters above. It returns the val attribute of the
      /// named child of the Settings390 element.
      /// </summary>
      internal static bool GetSettings390Option(string aOption, out string aValue)
      {
         bool success = false;
         // Stays empty when the option name is empty, the element is missing, or the lookup
         // throws.
         aValue = "";
         if (StringUtils.HasText(aOption))
         {
            try
            {
               string xpath = UserOptionsPath + "/" + UserSettings.Settings390.ToString() + "/" + aOption;
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val != null && val.Length != 0)
                  {
                     aValue = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     // Success depends only on the element existing, so an element whose value is
                     // empty still returns true.
                     success = true;
                  }
               }
            }
            catch
            {
               success = false;
            }
         }
         return success;
      }
      #endregion Default Build options

      #region Settings Debugger
      #region Methods New Impl
      #region Logging
      /// <summary>
      /// Retrieve the logging option from XML
      /// </summary>
      /// <param name="aValue">Reference to boolean parameter that will be set with the value of the debug log definition</param>
      /// <returns>true if value was successfully set</returns>
      public static bool GetDebugLogEnabled(out bool aValue)
      {
         s_tsDebugLog.TraceEntry("userSettingsUtil.getDebugLogXML", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         string xmlPath = UserOptionsPath + "/Debugger/EnableLogging";
         // Delegates to GetBoolOption, so the value must be "true" or "false" in any letter case.
         bool retVal = GetBoolOption(xmlPath, out aValue);
         s_tsDebugLog.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }

      #endregion Logging

      #region Setting Max Variable Length
      /// <summary>
      /// Retrieve the maximum variable length size from XML
      /// </summary>
      /// <param name="aValue">Reference parameter that will be set to the value of the maximum variable length size (as integer)</param>
      /// <returns>true if value was successfully set</returns>
      public static bool GetDebugMaxVariableLength(out int aValue)
      {
         s_tsMaxVarLength.TraceEntry("userSettingsUtil.getDebugMaxVariableLength", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         string xmlPath = UserOptionsPath + "/Debugger/MaxVariableLength";
         // GetIntOption converts the text with Convert.ChangeType to int. Text that is not an
         // integer returns false with aValue at 0.
         bool retVal = GetIntOption<int>(xmlPath, out aValue);
         s_tsMaxVarLength.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }

      /// <summary>
      /// Changes the attribute only in memory. It succeeds only if the MaxVariableLength element
      /// and its val attribute already exist, and the caller must call SaveUserSettings to keep the
      /// change.
      /// </summary>
      public static bool SetDebugMaxVariableLength(string aValue)
      {
         s_tsMaxVarLength.TraceEntry("userSettingsUtil.getDebugMaxVariableLength", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         string xmlPath = UserOptionsPath + "/Debugger/MaxVariableLength";
         bool retVal = SetStringOption(xmlPath, aValue);
         s_tsMaxVarLength.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }
      #endregion Setting Max Variable Length

      #region Trace Level
      /// <summary>
      /// Retrieve the trace level
      /// </summary>
      /// <param name="aValue">Value to set retrieved trace level to</param>
      /// <returns>true if value was successfully set</returns>
      public static bool GetDebugTraceLevel(out ushort aValue)
      {
         TraceScope log = new TraceScope("userSettingsUtil.getDebugTraceLevel", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         string xmlPath = UserOptionsPath + "/Debugger/TraceLevel";
         // ushort limits the value to 0 through 65535. "70000" overflows during conversion and the
         // method returns false with aValue at 0.
         bool retVal = GetIntOption<ushort>(xmlPath, out aValue);
         log.RecordExit(0, (retVal) ? 1 : 0);
         return retVal;
      }
      /// <summary>
      /// Stores the text as given, with no check that it is a number. A later GetDebugTraceLevel
      /// then reports false for such text.
      /// </summary>
      public static bool SetDebugTraceLevel(string aValue)
      {
         TraceScope log = new TraceScope("userSettingsUtil.setDebugTraceLevel", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         string xmlPath = UserOptionsPath + "/Debugger/TraceLevel";
         bool retVal = SetStringOption(xmlPath, aValue);
         log.RecordExit(0, (retVal) ? 1 : 0);
         return retVal;
      }

      #endregion Trace Level

      #region Session Timeout

      /// <summary>
      /// Sets the debug session timeout option
      /// </summary>
      /// <param name="aValue">session timeout value</param>
      /// <returns>true if successful</returns>
      public static bool SetDebugSessionTimeout(string aValue)
      {
         s_tsSessionTimeout.TraceEntry("userSettingsUtil.getDebugSessionTimeout", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         string xmlPath = UserOptionsPath + "/Debugger/SessionTimeout";
         bool retVal = SetStringOption(xmlPath, aValue);
         s_tsSessionTimeout.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }

      /// <summary>
      /// Get the debug session timeout value
      /// </summary>
      /// <param name="aValue">session timeout integer (reference parameter)</param>
      /// <returns>true if successful</returns>
      public static bool GetDebugSessionTimeout(out int aValue)
      {
         s_tsSessionTimeout.TraceEntry("userSettingsUtil.getDebugSessionTimeout", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         string xmlPath = UserOptionsPath + "/Debugger/SessionTimeout";
         // Reads Debugger/SessionTimeout as an int. A missing element or text that is not an
         // integer returns false with aValue at 0.
         bool retVal = GetIntOption<int>(xmlPath, out aValue);
         s_tsSessionTimeout.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }

      #endregion Session Timeout

      #region Daemon Host

      /// <summary>
      /// Get the IP address or fully qualified name of the daemon host
      /// </summary>
      /// <param name="aValue">Reference parameter that will be set to the IP/FQN</param>
      /// <returns>true if successfully set</returns>
      public static bool GetDebugDaemonHost(out string aValue)
      {
         s_tsDebugDaemonHost.TraceEntry("userSettingsUtil.getDebugDaemonHost", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         string xmlPath = UserOptionsPath + "/Debugger/DaemonHost";
         // Returns the raw val attribute text, so an empty attribute still returns true with an
         // empty string.
         bool retVal = GetStringOption(xmlPath, out aValue);
         s_tsDebugDaemonHost.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }

      /// <summary>
      /// Sets the host name on which the debug daemon resides.
      /// </summary>
      /// <param name="aValue">Host name of debug daemon</param>
      /// <returns>true if host name was successfully set</returns>
      public static bool SetDebugDaemonHost(string aValue)
      {
         s_tsDebugDaemonHost.TraceEntry("userSettingsUtil.getDebugDaemonHost", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         string xmlPath = UserOptionsPath + "/Debugger/DaemonHost";
         bool retVal = SetStringOption(xmlPath, aValue);
         s_tsDebugDaemonHost.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }
      #endregion Daemon Host

      #region Daemon Port

      /// <summary>
      /// Get the port on which the daemon is listening
      /// </summary>
      /// <param name="aValue">Reference parameter that will be set to the port number</param>
      /// <returns>true if port was successfully determined</returns>
      public static bool GetDebugDaemonPort(out ushort aValue)
      {
         s_tsDebugDaemonPort.TraceEntry("userSettingsUtil.getDebugDaemonPort", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         aValue = 0;
         string xmlPath = UserOptionsPath + "/Debugger/DaemonPort";
         int portNum = 0;
         // Read as int first so the range check can be done separately below.
         bool retVal = GetIntOption<int>(xmlPath, out portNum);
         if (retVal)
         {
            try
            {
               // Values outside 0 through 65535 throw OverflowException. For example, 70000 or -1
               // is traced, returns false and leaves aValue at 0.
               aValue = Convert.ToUInt16(portNum);
               retVal = true;
            }
            catch (OverflowException e)
            {
               s_tsDebugDaemonPort.TraceError(0, e.Message, 0);
               s_tsDebugDaemonPort.TraceText(0, string.Format("Value {0} for option {1} could not be converted to a UInt16", portNum, xmlPath));
               retVal = false;
            }
         }

         s_tsDebugDaemonPort.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }

      /// <summary>
      /// Sets the debug daemon port option
      /// </summary>
      /// <param name="aValue">debug daemon port value (integer)</param>
      /// <returns>true if successful</returns>
      public static bool SetDebugDaemonPort(string aValue)
      {
         s_tsDebugDaemonPort.TraceEntry("userSettingsUtil.getDebugDaemonPort", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         string xmlPath = UserOptionsPath + "/Debugger/DaemonPort";
         bool retVal = SetStringOption(xmlPath, aValue);
         s_tsDebugDaemonPort.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }

      #endregion Daemon Port

      #region Session Manager Connection
      /// <summary>
      /// Get the connection property as a string.
      /// </summary>
      /// <param name="aValue">reference string that will be set to the connection property value</param>
      /// <returns>true if successfully set</returns>
      public static bool GetSessionManagerConnection(out string aValue)
      {
         // An existing element with a val attribute returns true even when the text is empty.
         string xmlPath = UserOptionsPath + "/Debugger/SessionManagerConnection";
         return GetStringOption(xmlPath, out aValue);
      }

      /// <summary>
      /// Set the session manager connection.
      /// </summary>
      /// <param name="aValue">Connection string</param>
      public static bool SetSessionManagerConnection(string aValue)
      {
         string xmlPath = UserOptionsPath + "/Debugger/SessionManagerConnection";
         return SetStringOption(xmlPath, aValue);
      }
      #endregion Session Manager Connection

      #region Session Manager Port
      /// <summary>
      /// Get the session manager port option
      /// </summary>
      /// <param name="aValue">The current value of the session manager port option</param>
      /// <returns>true on success</returns>
      public static bool GetSessionManagerPort(out ushort aValue)
      {
         // Unlike GetDebugDaemonPort, this converts straight to ushort. An out-of-range value
         // fails inside GetIntOption and returns false with aValue at 0.
         string xmlPath = UserOptionsPath + "/Debugger/SessionManagerPort";
         return GetIntOption<ushort>(xmlPath, out aValue);
      }

      /// <summary>
      /// Set the session manager port option
      /// </summary>
      /// <param name="aValue">The port value to set the option to</param>
      /// <returns>true on success</returns>
      public static bool SetSessionManagerPort(ushort aValue)
      {
         string xmlPath = UserOptionsPath + "/Debugger/SessionManagerPort";
         // The ushort is written as plain decimal text, which GetSessionManagerPort can read back.
         return SetStringOption(xmlPath, aValue.ToString());
      }
      #endregion Session Manager Port

      #endregion Methods New Impl

      #region Option Helpers
      /// <summary>
      /// Retrieves an option for a provided XPath query as a generic type.
      /// The generic type must be supported by Convert.ChangeType for conversion from a string.
      /// </summary>
      /// <typeparam name="T">Generic type into which to load retrieved value.  Must be supported by Convert.ChangeType</typeparam>
      /// <param name="aOption"> XPath of option to read </param>
      /// <param name="aValue">Reference typed-variable to hold the value</param>
      /// <returns>
      /// true if the user option existed and aValue was set 
      /// false if something went wrong and value wasn't set
      /// </returns>
      private static bool GetIntOption<T>(string aOption, out T aValue)
      {
         s_tsIntOption.TraceEntry("userSettingsUtil.getIntOption<T>", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         // aValue keeps this default value of T whenever reading or converting fails.
         aValue = default(T);
         string tempValAsStr;
         bool retVal = GetStringOption(aOption, out tempValAsStr);
         if (retVal)
         {
            try
            {
               // Convert.ChangeType parses with the current culture. Empty text, as returned for
               // an empty attribute, throws FormatException here and makes the method return
               // false.
               aValue = (T)Convert.ChangeType(tempValAsStr, typeof(T));
            }
            catch (InvalidCastException)
            {
               retVal = false;
            }
            catch (FormatException)
            {
               retVal = false;
            }
            catch (OverflowException)
            {
               retVal = false;
            }

            if (!retVal)
            {
               s_tsIntOption.TraceText(0, string.Format("Value {0} for option {1} could not be converted to a long", tempValAsStr, aOption));
            }
         }

         s_tsIntOption.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }

      /// <summary>
      /// Retrieves option of type bool from user settings file.
      /// </summary>
      /// <param name="aOption">XPath to option of interest in the user settings file</param>
      /// <param name="aValue">Reference parameter that will be set with value of specified option</param>
      /// <returns>
      /// true if aValue was successfully loaded with the contents of aOption
      /// </returns>
      private static bool GetBoolOption(string aOption, out bool aValue)
      {
         s_tsBoolOption.TraceEntry("userSettingsUtil.getBoolOption", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         aValue = false;

         string tempValAsStr;
         bool retVal = GetStringOption(aOption, out tempValAsStr);
         if (retVal)
         {
            // bool.TryParse ignores letter case and surrounding white space, so " True " gives
            // true, while "1" or "yes" fails and aValue is set to false.
            retVal = bool.TryParse(tempValAsStr, out aValue);
            if (false == retVal)
            {
               s_tsBoolOption.TraceText(0, string.Format("Value {0} for setting {1} could not be converted to boolean", tempValAsStr, aOption));
            }
         }

         s_tsBoolOption.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }

      /// <summary>
      /// Retrieves the string value for a provided xpath
      /// </summary>
      /// <param name="aOption">XPath to user setting option to read</param>
      /// <param name="aValue">Reference parameter that will be set with contents of the user setting</param>
      /// <returns>
      /// true if aValue was successfully loaded with the contents of aOption
      /// </returns>
      private static bool GetStringOption(string aOption, out string aValue)
      {
         s_tsStringOption.TraceEntry("userSettingsUtil.getStringOption", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         bool retVal = false;

         // Get Option if existant
         aValue = null;
         // aOption is a full XPath from the root. Unlike the getters above, this is not wrapped in
         // try/catch, so an invalid expression throws to the caller.
         XmlNode option = SettingsDocument.SelectSingleNode(aOption);
         if (null != option)
         {
            // Try retrieving the additional "val" attribute as a string and set property
            XmlNode valNode = option.SelectSingleNode("@" + UserSettings.val.ToString());
            if (null != valNode)
            {
               // The attribute value is read directly from the node, with no call to
               // XmlSettingsHelper, and no check for empty text.
               aValue = valNode.Value;
               retVal = true;
            }
         }

         s_tsStringOption.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }

      /// <summary>
      /// Sets the string value for a provided xpath
      /// </summary>
      /// <param name="aOption">XPath to user setting option to write</param>
      /// <param name="aValue">User setting option's value to set, if user option exists</param>
      /// <returns>
      /// true if aValue was successfully written to the user settings document
      /// </returns>
      private static bool SetStringOption(string aOption, string aValue)
      {
         s_tsStringOption.TraceEntry("userSettingsUtil.setStringOption", TraceLogger.TraceKind.Verbose, 4, "userSettingsUtil.cs", 0);
         bool retVal = false;

         // Get Option if existant
         XmlNode option = SettingsDocument.SelectSingleNode(aOption);
         if (null != option)
         {
            // Try retrieving the additional "val" attribute as a string and set property
            XmlNode valNode = option.SelectSingleNode("@" + UserSettings.val.ToString());
            if (null != valNode)
            {
               // Only an existing val attribute on an existing element is updated. Missing
               // elements or attributes are never created, and the method returns false.
               valNode.Value = aValue;
               retVal = true;
            }
         }
         s_tsStringOption.TraceExit(0, (retVal) ? 1 : 0);
         return retVal;
      }
      #endregion Option Helpers
      #endregion Settings Debugger
      #region Versioning
      #region Get2LevelSetting
      /// <summary>
      /// Reads the val attribute of the named child of the Trace element. It returns true only for
      /// a non-empty value.
      /// </summary>
      public static bool GetTraceSwitch(string elementName, out string elementValue)
      {
         bool success = false;

         // A null or empty name throws ArgumentException before elementValue is assigned, rather
         // than returning false.
         if(null == elementName || elementName.Length == 0)
         {
            throw new ArgumentException("getTraceSwitch");
         }

         elementValue = null;

         try
         {
               // For elementName "Editor", the path is userOptions/Trace/Editor when the root
               // element is userOptions. A name that is not valid XPath throws inside
               // SelectSingleNode, and the catch below returns false.
               string xpath = UserOptionsPath + "/" + "Trace" + "/" + elementName;
               XmlNode node = SettingsDocument.SelectSingleNode(xpath);

               string val = "";
               if (node != null)
               {
                  val = node.OuterXml;
                  if (val.Length != 0)
                  {
                     elementValue = XmlSettingsHelper.GetAttributeValueFromXml(val, UserSettings.val.ToString());
                     if (elementValue != null && elementValue.Length != 0)
                     {
                        success = true;
                     }
                  }
               }
         }
         catch
         {
            success = false;
         }
         return success;
      }
      #endregion Get2LevelSetting
      #endregion Versioning
   }
}
