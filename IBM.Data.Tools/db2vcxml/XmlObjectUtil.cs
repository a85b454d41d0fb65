using System;
using System.Collections;
using System.Xml;
using System.Data;
using System.Xml.XPath;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcutl;

namespace IBM.Data.Tools.db2vcxml
{
  /// <summary>
  ///  This class provides some utility functions to convert various
  ///  objects into XmlNodes or from XmlNodes into these objects.
  ///  It also contains some functions to convert basic types into
  ///  objects or from objects into basic types.
  /// </summary>
  public class XmlObjectUtil
  {
    public XmlObjectUtil()
    {

    }

    /// <summary>
    /// This function removes the passwords from the DataConnections node
    /// of a document. It returns the list of connection names and passwords
    /// in an encoded string of the format
    /// "conn1;password1\nconn2;password2\n" where
    /// "\n" is the delimiter between connections and ";" is the
    /// delimiter between the connection name and the password.
    /// The password is left out when user info is not to be saved.
    /// The DataConnections node in the doc also has the password
    /// (and the user, when user info is not to be saved) blanked,
    /// which indicates that the passwords have been pulled out.
    /// </summary>
    /// <param name="doc"> </param>
    /// <param name="connPwdStr"> </param>
    /// <returns> flag to indicate failure or success.
    /// bool</returns>
    public static bool removePasswords(ref XmlDocument doc, out string connPwdStr)
    {
      bool bRet = false;

      // The encoded string always begins with a placeholder line. setPasswords splits each line on
      // ';', and a line without ';' yields fewer than two parts and is skipped, so this first line
      // never becomes a connection entry.
      connPwdStr = "dummypassword" + "\n"; // default string

      string dbConnectionPath = CacheElem.DATACONNECTION + "S/" + CacheElem.DATACONNECTION;

      bool bSaveUserInfo = true;

      UserSettingsUtil.getSaveUserInfo(out bSaveUserInfo);

      try
      {
        if (doc != null)
        {
          XmlNodeList dbNodeList =
              doc.SelectNodes(dbConnectionPath);
          foreach (XmlNode dbConnNode in dbNodeList)
          {
            if (dbConnNode != null)
            {
              XmlAttribute passwdNode =
                  dbConnNode.Attributes[CacheElem.DBPASSWORD.ToString()];
              XmlAttribute nameNode =
                  dbConnNode.Attributes[CacheElem.DBCONNNAME.ToString()];
              XmlAttribute connStringNode =
                  dbConnNode.Attributes[CacheElem.DBCONNSTRING.ToString()];
              if (nameNode != null &&
                 passwdNode != null)
              {
                // When user info is not saved, the name is still recorded but with an empty
                // password, so setPasswords later writes an empty password attribute and adds
                // nothing to the connection string.
                if (!bSaveUserInfo)
                {
                  connPwdStr = connPwdStr + nameNode.Value + ";" + "\n";
                }
                else
                {
                  connPwdStr = connPwdStr + nameNode.Value +
                      ";" + passwdNode.Value + "\n";
                }

                // The password is blanked even when it was written to connPwdStr; the caller owns
                // that string and must keep it if the passwords are to be restored.
                passwdNode.Value = "";
                // connStringNode is read without a null check; a connection with name and password
                // attributes but no connection string attribute throws here, and the catch below
                // turns that into a false return after earlier nodes were already changed.
                string connString = connStringNode.Value;
                // The search is case-sensitive, so only ";Password" and ";password" are found. A
                // password key written any other way, or placed first with no leading semicolon,
                // stays in the connection string.
                int nIndex = connString.IndexOf(";Password");
                if (nIndex < 0)
                {
                  nIndex = connString.IndexOf(";password");
                }
                // A connection string that is only the password setPasswords added (";Password=x"
                // on an empty string) loses it too.
                if (nIndex >= 0)
                {
                  // Searching from nIndex + 1 skips the semicolon that opens the password key and
                  // finds the one that ends its value.
                  int nNextSemiColon = connString.IndexOf(";", nIndex + 1);
                  string beforePassword = connString.Substring(0, nIndex);
                  string afterPassword = null;
                  // When the password is the last key there is no following semicolon, afterPassword
                  // stays null, and the concatenation treats null as empty, so everything from
                  // ";Password" onward is dropped. Example: "Database=D;Password=x;UID=u" becomes
                  // "Database=D;UID=u", and "Database=D;Password=x" becomes "Database=D".
                  if (nNextSemiColon > 0)
                    afterPassword =
                        connString.Substring(nNextSemiColon,
                        connString.Length - nNextSemiColon);
                  connStringNode.Value = beforePassword + afterPassword;
                }
              }
              // This runs for every connection node, even ones that lacked a name or password
              // attribute above, so the user is blanked whenever user info is not saved.
              if (!bSaveUserInfo)
              {
                XmlAttribute usrNode =
                    dbConnNode.Attributes[CacheElem.DBUSER.ToString()];
                XmlAttribute connStrNode =
                    dbConnNode.Attributes[CacheElem.DBCONNSTRING.ToString()];
                if (usrNode != null && connStrNode != null)
                {
                  usrNode.Value = "";
                  string connString = connStrNode.Value;
                  // Only the lowercase ";user" key is searched, and only the user entry is
                  // removed; keys that follow it stay. Example:
                  // "Database=D;user=u;Timeout=5" becomes "Database=D;Timeout=5".
                  int nIndex = connString.IndexOf(";user");
                  if (nIndex > 0)
                  {
                    int nNextSemiColon = connString.IndexOf(";", nIndex + 1);
                    connString = connString.Substring(0, nIndex) +
                        (nNextSemiColon > 0 ? connString.Substring(nNextSemiColon) : "");
                    connStrNode.Value = connString;
                  }
                }
              }
            }
          }
          // True means the whole document was processed. A null doc returns false with connPwdStr
          // still holding only the placeholder line.
          bRet = true;
        }
      }
      catch (Exception)
      {
        // Any exception gives false, but the changes already made to earlier nodes stay in the
        // document.
        bRet = false;
      }
      return bRet;
    }

    /// <summary>
    /// This function reads in the list of connection names and passwords
    /// in an encoded string and sets them on the matching connections of the
    /// passed in XmlDocument. The string is of the format
    /// "conn1;password1\nconn2;password2\n" where
    /// "\n" is the delimiter between connections and ";" is the
    /// delimiter between the connection name and the password.
    /// </summary>
    /// <param name="passwordsStr"> </param>
    /// <param name="doc"> </param>
    /// <returns> flag to indicate failure or success.
    /// bool</returns>
    public static bool setPasswords(string passwordsStr, ref XmlDocument doc)
    {
      bool bRet = false;
      string dbConnectionPath = CacheElem.DATACONNECTION + "S/" +
          CacheElem.DATACONNECTION;

      try
      {
        if (doc != null)
        {
          ArrayList connNameList = new ArrayList();
          ArrayList passwordList = new ArrayList();

          // parse this string and setup the list of connection names and passwords
          if (passwordsStr != null && passwordsStr.Length > 0)
          {
            // split by '\n'
            string[] userPasswordList = passwordsStr.Split('\n');
            foreach (string userPassword in userPasswordList)
            {
              // split by ';'
              string[] userPasswordSplit = userPassword.Split(';');
              // Lines with no ';' are dropped, which covers the placeholder line and the empty
              // entry after the trailing "\n". Only the first two parts are used, so a password
              // that contains ';' is cut at its first ';'.
              if (userPasswordSplit.Length > 1)
              {
                // connection name;password is what split the string into.
                connNameList.Add(userPasswordSplit[0]);
                // The two lists stay parallel, so the same index in both gives one connection's
                // name and password.
                passwordList.Add(userPasswordSplit[1]);
              }
            }
          }

          // from the list get the correct node, and fill in the appropriate passwords
          foreach (string connName in connNameList)
          {
            if (connName != null && connName.Length > 0)
            {
              // selectSingleNode and set value's
              string strSelectNode = "\"";
              XmlUtil.getXPathFixChar(connName, out strSelectNode);
              string strXPath = dbConnectionPath + "[@DBCONNNAME=" +
                  strSelectNode + connName + strSelectNode + "]";
              XmlNode selectedDbConn = doc.SelectSingleNode(strXPath);
              if (selectedDbConn != null)
              {
                XmlAttribute passwordAttr =
                    selectedDbConn.Attributes[CacheElem.DBPASSWORD.ToString()];
                XmlAttribute connStrAttr = selectedDbConn.Attributes[CacheElem.DBCONNSTRING.ToString()];
                if (passwordAttr != null)
                {
                  // IndexOf returns the first entry with this name, so if a name appears twice,
                  // both iterations apply the first password.
                  int connNameIndex = connNameList.IndexOf(connName);
                  passwordAttr.Value = (string)passwordList[connNameIndex];
                  // connStrAt is not null-checked; a missing connection string attribute throws,
                  // and the method returns false with earlier connections already updated.
                  string connString = connStrAttr.Value;
                  int nIndex = connString.IndexOf(";Password");
                  if (nIndex < 0)
                  {
                    nIndex = connString.IndexOf(";password");
                  }
                  // The password is added to the connection string only if no password key is
                  // already there at an index above zero and the saved password is not blank; an
                  // existing key is left as it is.
                  if (nIndex <= 0 &&
                     passwordList[connNameIndex] != null &&
                     passwordList[connNameIndex].ToString().Trim().Length > 0)
                  {
                    // Example: "Database=D" with password "x" becomes "Database=D;Password=x".
                    connStrAttr.Value = connString + ";Password=" +
                        passwordList[connNameIndex];
                  }
                }
              }
            }
          }
          // A null or empty passwordsStr still returns true and leaves the document unchanged;
          // only a null doc returns false.
          bRet = true;
        }
      }
      catch (Exception)
      {
        bRet = false;
      }
      return bRet;
    }

    /// <summary>
    /// This function creates a DbObject a given
    /// XmlNode "dbObjectNode" and XPath of where
    /// to look for "name" under "dbObjectNode"
    /// </summary>
    /// <param name="dbObjectNode"></param>
    /// <param name="elementNameForName"></param>
    /// <returns></returns>
    public static DbObject setDbObjectFromNode(XmlNode dbObjectNode,
        string elementNameForName)
    {
      // Null is returned when the node is null, the name path is invalid, the path selects
      // nothing, or the selected text fails bIsStringValid.
      DbObject dbObj = null;

      // validate params
      if (dbObjectNode != null &&
          StringUtil.bIsStringValid(elementNameForName))
      {
        string strNameKey = elementNameForName;
        // elementNameForName is evaluated as an XPath relative to dbObjectNode, and only the first
        // match is used.
        XmlNode nameNode = dbObjectNode.SelectSingleNode(strNameKey);
        if (nameNode != null &&
            StringUtil.bIsStringValid(nameNode.InnerText))
        {
          // create the DBObject
          dbObj = new DbObject(dbObjectNode, nameNode.InnerText);
        }
      }

      return dbObj;
    }

    /// <summary>
    /// Maps a dotted server version string to a version value using only the part before the first
    /// dot. Example: "08.02.0000" gives DB_VERSION_8. A string with no dot, or a first part outside
    /// 05 to 09, gives NONE.
    /// </summary>
    public static DbPlatformVersion getServerVersionFromString(
        string serverVersion)
    {
      DbPlatformVersion platVer = DbPlatformVersion.NONE;
      if (serverVersion != null &&
        serverVersion.Length > 0)
      {
        string[] serverVersionSplit = serverVersion.Split('.');
        if (serverVersionSplit.Length > 1)
        {
          // first is server version second is fix pack level
          if (String.Equals("09", serverVersionSplit[0]))
          {
            platVer = DbPlatformVersion.DB_VERSION_9;
          }
          else if (String.Equals("08", serverVersionSplit[0]))
          {
            platVer = DbPlatformVersion.DB_VERSION_8;
          }
          else if (String.Equals("06", serverVersionSplit[0]))
          {
            platVer = DbPlatformVersion.DB_VERSION_6;
          }
          else if (String.Equals("07", serverVersionSplit[0]))
          {
            platVer = DbPlatformVersion.DB_VERSION_7;
          }
          else if (String.Equals("05", serverVersionSplit[0]))
          {
            platVer = DbPlatformVersion.DB_VERSION_5;
          }
        }
      }
      return platVer;
    }

    /// <summary>
    /// A string equal to the LUW name maps to UW rather than LUW. Matching is case-sensitive and
    /// exact, and anything else gives NONE.
    /// </summary>
    public static DbPlatformName getPlatformNameFromString(
        string platformNameString)
    {
      DbPlatformName eRet = DbPlatformName.NONE;
      if (platformNameString != null &&
          platformNameString.Length > 0)
      {
        if (String.Equals(DbPlatformName.LUW.ToString(), platformNameString))
        {
          eRet = DbPlatformName.UW;
        }
        if (String.Equals(DbPlatformName.OS390.ToString(),
            platformNameString))
        {
          eRet = DbPlatformName.OS390;
        }
        if (String.Equals(DbPlatformName.AS400.ToString(),
            platformNameString))
        {
          eRet = DbPlatformName.AS400;
        }
      }
      return eRet;
    }

    /// <summary>
    /// This user converts the parameter direction string to
    /// the appropriate parameter direction.
    /// </summary>
    /// <param name="paramDir"></param>
    /// <returns></returns>
    public static ParameterDirection getParamDirectionFromString(
        string paramDir)
    {
      // Input is the default for null, empty and unknown strings. All comparisons ignore case, and
      // each later match overwrites the earlier result.
      ParameterDirection retVal = ParameterDirection.Input;
      if (String.Compare(CacheElem.IN.ToString(), paramDir,
          true) == 0)
      {
        retVal = ParameterDirection.Input;
      }
      if (String.Compare(CacheElem.OUT.ToString(), paramDir,
          true) == 0)
      {
        retVal = ParameterDirection.Output;
      }
      if (String.Compare(CacheElem.INOUT.ToString(), paramDir,
          true) == 0)
      {
        retVal = ParameterDirection.InputOutput;
      }
      if (String.Compare(CacheElem.RETURN.ToString(), paramDir,
          true) == 0)
      {
        retVal = ParameterDirection.ReturnValue;
      }
      // The single-letter codes also map: P gives Input, while R and C both give ReturnValue.
      if (String.Compare(CacheElem.P.ToString(), paramDir,
                  true) == 0)
      {
        retVal = ParameterDirection.Input;
      }
      if (String.Compare(CacheElem.R.ToString(), paramDir,
                  true) == 0)
      {
        retVal = ParameterDirection.ReturnValue;
      }
      if (String.Compare(CacheElem.C.ToString(), paramDir,
          true) == 0)
      {
        retVal = ParameterDirection.ReturnValue;
      }
      return retVal;
    }

    /// <summary>
    /// Convert a string into an ObjectType
    /// </summary>
    /// <param name="objectType"></param>
    /// <returns></returns>
    public static ObjectType getObjectTypeFromString(string objectType)
    {
      // Matching is case-sensitive, so for example "table" gives NONE.
      ObjectType retVal = ObjectType.NONE;
      if (String.Equals(objectType, ObjectType.TABLE.ToString()))
      {
        retVal = ObjectType.TABLE;
      }
      if (String.Equals(objectType, ObjectType.VIEW.ToString()))
      {
        retVal = ObjectType.VIEW;
      }
      if (String.Equals(objectType, ObjectType.UDF.ToString()))
      {
        retVal = ObjectType.UDF;
      }
      if (String.Equals(objectType, ObjectType.SP.ToString()) ||
          objectType.Equals("PROCEDURE"))
      {
        retVal = ObjectType.SP;
      }
      if (String.Equals(objectType, ObjectType.INDEX.ToString()))
      {
        retVal = ObjectType.INDEX;
      }
      if (String.Equals(objectType, ObjectType.TRIGGER.ToString()))
      {
        retVal = ObjectType.TRIGGER;
      }
      return retVal;
    }

    /// <summary>
    /// Convert a string into a FilterMode.
    /// </summary>
    /// <param name="filterMode"></param>
    /// <returns></returns>
    public static FilterMode getFilterModeFromString(string filterMode)
    {
      // Matching is case-sensitive; a null or unknown mode gives NONE.
      FilterMode retVal = FilterMode.NONE;
      if (String.Equals(filterMode, FilterMode.AND.ToString()))
      {
        retVal = FilterMode.AND;
      }
      else if (String.Equals(filterMode, FilterMode.OR.ToString()))
      {
        retVal = FilterMode.OR;
      }
      return retVal;
    }

    /// <summary>
    /// Convert a string into a FilterType.
    /// </summary>
    /// <param name="filterType"></param>
    /// <returns></returns>
    public static FilterType getFilterTypeFromString(string filterType)
    {
      FilterType retVal = FilterType.NONE;
      if (String.Equals(filterType, FilterType.SCHEMA.ToString()))
      {
        retVal = FilterType.SCHEMA;
      }
      else if (String.Equals(filterType, FilterType.NAME.ToString()))
      {
        retVal = FilterType.NAME;
      }
      return retVal;
    }

    /// <summary>
    /// Given a filterNode, retrieve the Filter Object.
    /// </summary>
    /// <param name="filterNode"></param>
    /// <returns></returns>
    public static Filter setFilterFromNode(XmlNode filterNode)
    {
      Filter filter = new Filter();
      if (filterNode != null)
      {
        // A missing MODE attribute gives a null mode, so the else branch falls back to OR. The
        // same applies to the ExcludeSystemSchemas attribute below.
        string filterMode =
            filterNode.Attributes[CacheElem.MODE.ToString()] != null ? filterNode.Attributes[CacheElem.MODE.ToString()].Value : null;
        if (filterMode != null)
        {
          filter.Mode = getFilterModeFromString(filterMode);
        }
        else
        {
          filter.Mode = FilterMode.OR;
        }

        string ExcludeSystemSchemas =
            filterNode.Attributes[CacheElem.ExcludeSystemSchemas.ToString()] != null ? filterNode.Attributes[CacheElem.ExcludeSystemSchemas.ToString()].Value : null;

        // When the attribute is absent, ExcludeSystemSchemas keeps whatever value the new Filter
        // was created with.
        if (ExcludeSystemSchemas != null)
        {
          filter.ExcludeSystemSchemas = convertBoolFromString(ExcludeSystemSchemas);
        }

        // UseFilter is treated as on when the attribute is missing, which keeps files written
        // without this attribute working with filtering enabled.
        string useFilter = "true";

        if (filterNode.Attributes[CacheElem.UseFilter.ToString()] != null)
        {
          useFilter = filterNode.Attributes[CacheElem.UseFilter.ToString()].Value;
        }

        if (StringUtil.bIsStringValid(useFilter))
        {
          filter.UseFilter = convertBoolFromString(useFilter);
        }
      }

      ArrayList filterElements = new ArrayList();
      // This loop is skipped when filterNode is null, leaving the element list empty. Every child
      // is expected to carry FILTERTYPE and CRITERIA attributes; its own children's inner text
      // becomes the value list, in document order.
      if (filterNode != null)
      foreach (XmlNode filterElementNode in filterNode.ChildNodes)
      {
        string filterTypeString =
            filterElementNode.Attributes[CacheElem.FILTERTYPE.ToString()].Value;
        FilterType filterType = getFilterTypeFromString(filterTypeString);
        string criteria =
            filterElementNode.Attributes[CacheElem.CRITERIA.ToString()].Value;
        ArrayList values = new ArrayList();
        foreach (XmlNode value in filterElementNode.ChildNodes)
        {
          values.Add(value.InnerText);
        }

        FilterElement filterEle = new FilterElement(filterType,
                                                          criteria, values);
        filterElements.Add(filterEle);
      }
      filter.FilterElements = filterElements;

      return filter;
    }

    /// <summary>
    /// Given a filterNode and a filter object, set the filter
    /// object into the node's attributes.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="filter"></param>
    /// <param name="filterNode"></param>
    public static void setNodeFromFilter(XmlDocument doc,
        Filter filter, ref XmlNode filterNode)
    {
      // Attributes are appended, not looked up first, so filterNode is expected to be new.
      // Appending an attribute whose name is already present replaces the existing one in the
      // collection.
      XmlAttribute modeAttr =
          doc.CreateAttribute(CacheElem.MODE.ToString());
      // Values are written with ToString, which setFilterFromNode reads back through the matching
      // string converters; booleans are written as "True" or "False", which the case-insensitive
      // convertBoolFromString accepts.
      modeAttr.Value = filter.Mode.ToString();
      filterNode.Attributes.Append(modeAttr);

      modeAttr = doc.CreateAttribute(CacheElem.ExcludeSystemSchemas.ToString());
      modeAttr.Value = filter.ExcludeSystemSchemas.ToString();
      filterNode.Attributes.Append(modeAttr);

      modeAttr = doc.CreateAttribute(CacheElem.UseFilter.ToString());
      modeAttr.Value = filter.UseFilter.ToString();
      filterNode.Attributes.Append(modeAttr);
      
      if (filter.FilterElements != null)
      {
        foreach (FilterElement filterEle in filter.FilterElements)
        {
          // create the FilterElement Node
          XmlNode filterElementNode = doc.CreateNode("element",
              CacheElem.FILTERELEMENT.ToString(), "");
          filterNode.AppendChild(filterElementNode);

          XmlAttribute filterTypeAttr =
              doc.CreateAttribute(CacheElem.FILTERTYPE.ToString());
          filterTypeAttr.Value = filterEle.FilterType.ToString();
          filterElementNode.Attributes.Append(filterTypeAttr);

          XmlAttribute criteriaAttr =
              doc.CreateAttribute(CacheElem.CRITERIA.ToString());
          criteriaAttr.Value = filterEle.Criteria;
          filterElementNode.Attributes.Append(criteriaAttr);

          if (filterEle.Values != null)
          {
            foreach (string value in filterEle.Values)
            {
              XmlNode filterValueNode = doc.CreateNode("element",
                  CacheElem.VALUE.ToString(), "");
              filterValueNode.InnerText = value;
              filterElementNode.AppendChild(filterValueNode);
            }
          }
        }
      }
      return;
    }

    /// <summary>
    /// Convert a string containing the DbPlatformName into
    /// the DbPlatformName itself.
    /// </summary>
    /// <param name="dbPlatformNameString"></param>
    /// <returns></returns>
    public static DbPlatformName convertPlatformNameFromString(
          string dbPlatformNameString)
    {
      // Uses the exact enum names, so this reads back what setNodeFromModelConn writes.
      DbPlatformName eRet = DbPlatformName.NONE;

      if (String.Equals(DbPlatformName.UW.ToString(),
          dbPlatformNameString))
      {
        eRet = DbPlatformName.UW;
      }
      if (String.Equals(DbPlatformName.LUW.ToString(),
          dbPlatformNameString))
      {
        eRet = DbPlatformName.LUW;
      }
      if (String.Equals(DbPlatformName.AS400.ToString(),
          dbPlatformNameString))
      {
        eRet = DbPlatformName.AS400;
      }
      if (String.Equals(DbPlatformName.OS390.ToString(),
          dbPlatformNameString))
      {
        eRet = DbPlatformName.OS390;
      }
      if (String.Equals(DbPlatformName.AIX.ToString(),
          dbPlatformNameString))
      {
        eRet = DbPlatformName.AIX;
      }
      if (String.Equals(DbPlatformName.LINUX.ToString(),
          dbPlatformNameString))
      {
        eRet = DbPlatformName.LINUX;
      }
      if (String.Equals(DbPlatformName.SOLARIS.ToString(),
          dbPlatformNameString))
      {
        eRet = DbPlatformName.SOLARIS;
      }

      return eRet;
    }

    /// <summary>
    /// Convert a string containing the DbPlatformVersion into
    /// the DbPlatformVersion itself.
    /// </summary>
    /// <param name="dbPlatformVersionString"></param>
    /// <returns></returns>
    public static DbPlatformVersion convertPlatformVersionFromString(
          string dbPlatformVersionString)
    {
      // The text must match the enum name exactly, as written by setNodeFromModelConn; the dotted
      // server version format is handled by getServerVersionFromString instead.
      DbPlatformVersion retVal = DbPlatformVersion.NONE;

      if (String.Equals(DbPlatformVersion.DB_VERSION_9.ToString(),
          dbPlatformVersionString))
      {
        retVal = DbPlatformVersion.DB_VERSION_9;
      }
      else if (String.Equals(DbPlatformVersion.DB_VERSION_8.ToString(),
          dbPlatformVersionString))
      {
        retVal = DbPlatformVersion.DB_VERSION_8;
      }
      else if (String.Equals(DbPlatformVersion.DB_VERSION_7.ToString(),
          dbPlatformVersionString))
      {
        retVal = DbPlatformVersion.DB_VERSION_7;
      }
      else if (String.Equals(DbPlatformVersion.DB_VERSION_6.ToString(),
          dbPlatformVersionString))
      {
        retVal = DbPlatformVersion.DB_VERSION_6;
      }
      else if (String.Equals(DbPlatformVersion.DB_VERSION_5.ToString(),
          dbPlatformVersionString))
      {
        retVal = DbPlatformVersion.DB_VERSION_5;
      }
      return retVal;
    }

    /// <summary>
    /// This function converts a string into a boolean
    /// </summary>
    /// <param name="isOnline"></param>
    /// <returns></returns>
    public static bool convertBoolFromString(string isOnline)
    {
      bool retVal = false;
      // Only "true" in any letter case gives true; null, empty and every other text give false.
      if (String.Compare(isOnline, "true", true) == 0)
      {
        retVal = true;
      }
      return retVal;
    }

    /// <summary>
    /// Convert a connection node into a modelconn.
    /// </summary>
    /// <param name="connNode"></param>
    public static ModelConn setModelConnFromNode(XmlNode connNode)
    {
      //DBALIAS
      string DatabaseAliasName = "";
      if (connNode.Attributes["DBALIAS"] != null)
      {
        DatabaseAliasName = connNode.Attributes["DBALIAS"].Value;
      }
      //SERVER
      string ServerName = "";
      if (connNode.Attributes[CacheElem.SERVER.ToString()] != null)
      {
        ServerName = connNode.Attributes[CacheElem.SERVER.ToString()].Value;
      }
      //TIMEOUT
      int TimeOut = 0;
      if (connNode.Attributes[CacheElem.TIMEOUT.ToString()] != null)
      {
        // Convert.ToInt32 throws FormatException on text that is not a number; an empty attribute
        // string also throws.
        TimeOut =
          Convert.ToInt32(connNode.Attributes[CacheElem.TIMEOUT.ToString()].Value);
      }
      //PREFETCH
      bool Prefetch = false;
      if (connNode.Attributes[UserSettings.PrefetchCache.ToString()] != null)
      {
        // Convert.ToBoolean accepts "True" or "False" in any case, as written by
        // setNodeFromModelConn, and throws on other text.
        Prefetch =
          Convert.ToBoolean(connNode.Attributes[UserSettings.PrefetchCache.ToString()].Value);
      }
      //DBTYPE
      string DbType = "";
      if (connNode.Attributes[CacheElem.DBTYPE.ToString()] != null)
      {
        DbType = connNode.Attributes[CacheElem.DBTYPE.ToString()].Value;
      }
      //DBCONNNAME
      string ConnName = "";
      if (connNode.Attributes[CacheElem.DBCONNNAME.ToString()] != null)
      {
        ConnName = connNode.Attributes[CacheElem.DBCONNNAME.ToString()].Value;
      }
      //DBUSER
      string UserName = "";
      if (connNode.Attributes[CacheElem.DBUSER.ToString()] != null)
      {
        UserName = connNode.Attributes[CacheElem.DBUSER.ToString()].Value;
      }
      //DBPASSWORD
      string Password = "";
      if (connNode.Attributes[CacheElem.DBPASSWORD.ToString()] != null)
      {
        Password = connNode.Attributes[CacheElem.DBPASSWORD.ToString()].Value;
      }
      //DBDEFAULTOWNER
      string DefaultOwner = "";
      if (connNode.Attributes[CacheElem.DBDEFAULTOWNER.ToString()] != null)
      {
        DefaultOwner = connNode.Attributes[CacheElem.DBDEFAULTOWNER.ToString()].Value;
      }
      //DBPACKAGEOWNER
      string DefaultPackageOwner = "";
      if (connNode.Attributes[CacheElem.DBPACKAGEOWNER.ToString()] != null)
      {
        DefaultPackageOwner =
          connNode.Attributes[CacheElem.DBPACKAGEOWNER.ToString()].Value;
      }

      //DBBUILDOWNER
      string DefaultBuildOwner = "";
      if (connNode.Attributes[CacheElem.DBBUILDOWNER.ToString()] != null)
      {
        DefaultBuildOwner =
          connNode.Attributes[CacheElem.DBBUILDOWNER.ToString()].Value;
      }

      //DBCONNISONLINE
      string IsOnlinestr = "";
      if (connNode.Attributes[CacheElem.DBCONNISONLINE.ToString()] != null)
      {
        IsOnlinestr =
          connNode.Attributes[CacheElem.DBCONNISONLINE.ToString()].Value;
      }
      // IsOnline is parsed but not passed to the ModelConn constructor, so the resulting object
      // does not take the stored online flag.
      bool IsOnline = XmlObjectUtil.convertBoolFromString(IsOnlinestr);

      //DBPLATFORMNAME
      DbPlatformName PlatformName = DbPlatformName.NONE;
      DbPlatformVersion PlatformVersion = DbPlatformVersion.NONE;
      if (connNode.Attributes[CacheElem.DBPLATFORMNAME.ToString()] != null)
      {
        string PlatformNamestr =
         connNode.Attributes[CacheElem.DBPLATFORMNAME.ToString()].Value;
        PlatformName = XmlObjectUtil.convertPlatformNameFromString(PlatformNamestr);
      }
      //DBPLATFORMVERSION
      if (connNode.Attributes[CacheElem.DBPLATFORMVERSION.ToString()] != null)
      {
        String PlatformVersionstr =
          connNode.Attributes[CacheElem.DBPLATFORMVERSION.ToString()].Value;
        PlatformVersion =
          XmlObjectUtil.convertPlatformVersionFromString(PlatformVersionstr);
      }
      //DBCONNSTRING
      string ConnString = "";
      if (connNode.Attributes[CacheElem.DBCONNSTRING.ToString()] != null)
      {
        ConnString =
          connNode.Attributes[CacheElem.DBCONNSTRING.ToString()].Value;
      }

      ModelConn inMdConn = new ModelConn(ConnName,
                                            DatabaseAliasName,
                                            DbType,
                                            TimeOut,
                                            Prefetch,
                                            ServerName,
                                            UserName,
                                            Password,
                                            DefaultOwner,
                                            PlatformName,
                                            PlatformVersion,
                                            ConnString,
                                            DefaultPackageOwner,
                                            DefaultBuildOwner);

      //DBDEFSCHEMA
      string defaultSchema = "";
      if (connNode.Attributes[CacheElem.DBDEFSCHEMA.ToString()] != null)
      {
        defaultSchema = connNode.Attributes[CacheElem.DBDEFSCHEMA.ToString()].Value;
        // DefaultSchema is only assigned when the attribute exists, so otherwise it keeps whatever
        // value the constructor gives it.
        inMdConn.DefaultSchema = defaultSchema;
      }
      return inMdConn;
    }

    /// <summary>
    /// Convert a connection xml string into a modelconn.
    /// </summary>
    /// <param name="xml"></param>
    public static ModelConn setModelConnFromNode(string xml)
    {
      XmlDocument doc = new XmlDocument();
      // A null resolver keeps LoadXml from fetching external DTDs or entities referenced by the
      // input.
      doc.XmlResolver = null;
      // LoadXml throws on malformed or empty input, and a null string throws as well. After it
      // returns doc is never null, so the check below always passes.
      doc.LoadXml(xml);

      ModelConn inMdConn = null;
      if (doc != null)
      {
        //DBALIAS
        string DatabaseAliasName = "";
        if (doc.DocumentElement.Attributes["DBALIAS"] != null)
        {
          DatabaseAliasName = doc.DocumentElement.Attributes["DBALIAS"].Value;
        }
        //SERVER
        string ServerName = "";
        if (doc.DocumentElement.Attributes[CacheElem.SERVER.ToString()] != null)
        {
          ServerName = doc.DocumentElement.Attributes[CacheElem.SERVER.ToString()].Value;
        }
        //TIMEOUT
        int TimeOut = 0;
        if (doc.DocumentElement.Attributes[CacheElem.TIMEOUT.ToString()] != null)
        {
          TimeOut =
            Convert.ToInt32(doc.DocumentElement.Attributes[CacheElem.TIMEOUT.ToString()].Value);
        }
        //PREFETCH
        bool Prefetch = false;
        if (doc.DocumentElement.Attributes[UserSettings.PrefetchCache.ToString()] != null)
        {
          Prefetch =
            Convert.ToBoolean(doc.DocumentElement.Attributes[UserSettings.PrefetchCache.ToString()].Value);
        }
        //DBTYPE
        string DbType = "";
        if (doc.DocumentElement.Attributes[CacheElem.DBTYPE.ToString()] != null)
        {
          DbType = doc.DocumentElement.Attributes[CacheElem.DBTYPE.ToString()].Value;
        }
        //DBCONNNAME
        string ConnName = "";
        if (doc.DocumentElement.Attributes[CacheElem.DBCONNNAME.ToString()] != null)
        {
          ConnName = doc.DocumentElement.Attributes[CacheElem.DBCONNNAME.ToString()].Value;
        }
        //DBUSER
        string UserName = "";
        if (doc.DocumentElement.Attributes[CacheElem.DBUSER.ToString()] != null)
        {
          UserName = doc.DocumentElement.Attributes[CacheElem.DBUSER.ToString()].Value;
        }
        //DBPASSWORD
        string Password = "";
        if (doc.DocumentElement.Attributes[CacheElem.DBPASSWORD.ToString()] != null)
        {
          Password = doc.DocumentElement.Attributes[CacheElem.DBPASSWORD.ToString()].Value;
        }
        //DBDEFAULTOWNER
        string DefaultOwner = "";
        if (doc.DocumentElement.Attributes[CacheElem.DBDEFAULTOWNER.ToString()] != null)
        {
          DefaultOwner =
            doc.DocumentElement.Attributes[CacheElem.DBDEFAULTOWNER.ToString()].Value;
        }
        //DBPACKAGEOWNER
        string DefaultPackageOwner = "";
        if (doc.DocumentElement.Attributes[CacheElem.DBPACKAGEOWNER.ToString()] != null)
        {
          DefaultPackageOwner =
            doc.DocumentElement.Attributes[CacheElem.DBPACKAGEOWNER.ToString()].Value;
        }
        //DBBUILDOWNER
        string DefaultBuildOwner = "";
        if (doc.DocumentElement.Attributes[CacheElem.DBBUILDOWNER.ToString()] != null)
        {
          DefaultBuildOwner =
            doc.DocumentElement.Attributes[CacheElem.DBBUILDOWNER.ToString()].Value;
        }
        //DBCONNISONLINE
        string IsOnlinestr = "";
        if (doc.DocumentElement.Attributes[CacheElem.DBCONNISONLINE.ToString()] != null)
        {
          IsOnlinestr =
            doc.DocumentElement.Attributes[CacheElem.DBCONNISONLINE.ToString()].Value;
        }
        // As in the node overload, this value is not handed to ModelConn.
        bool IsOnline = XmlObjectUtil.convertBoolFromString(IsOnlinestr);

        //DBPLATFORMNAME
        DbPlatformName PlatformName = DbPlatformName.NONE;
        DbPlatformVersion PlatformVersion = DbPlatformVersion.NONE;

        if (doc.DocumentElement.Attributes[CacheElem.DBPLATFORMNAME.ToString()] != null)
        {
          string PlatformNamestr =
           doc.DocumentElement.Attributes[CacheElem.DBPLATFORMNAME.ToString()].Value;
          PlatformName = XmlObjectUtil.convertPlatformNameFromString(PlatformNamestr);
        }
        //DBPLATFORMVERSION
        if (doc.DocumentElement.Attributes[CacheElem.DBPLATFORMVERSION.ToString()] != null)
        {
          String PlatformVersionstr =
            doc.DocumentElement.Attributes[CacheElem.DBPLATFORMVERSION.ToString()].Value;
          PlatformVersion =
            XmlObjectUtil.convertPlatformVersionFromString(PlatformVersionstr);
        }
        //DBCONNSTRING
        string ConnString = "";
        if (doc.DocumentElement.Attributes[CacheElem.DBCONNSTRING.ToString()] != null)
        {
          ConnString =
            doc.DocumentElement.Attributes[CacheElem.DBCONNSTRING.ToString()].Value;
        }

        inMdConn = new ModelConn(ConnName,
                                              DatabaseAliasName,
                                              DbType,
                                              TimeOut,
                                              Prefetch,
                                              ServerName,
                                              UserName,
                                              Password,
                                              DefaultOwner,
                                              PlatformName,
                                              PlatformVersion,
                                              ConnString,
                                              DefaultPackageOwner,
                                              DefaultBuildOwner);

        //DBDEFSCHEMA
        string defaultSchema = "";
        if (doc.DocumentElement.Attributes[CacheElem.DBDEFSCHEMA.ToString()] != null)
        {
          defaultSchema = doc.DocumentElement.Attributes[CacheElem.DBDEFSCHEMA.ToString()].Value;
          inMdConn.DefaultSchema = defaultSchema;
        }
      }
      return inMdConn;
    }

    /// <summary>
    /// Set the platform name and version attributes on a connection node.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="platformName"></param>
    /// <param name="platformVersion"></param>
    /// <param name="connNode"></param>
    public static void setPlatformInfoNode(XmlDocument doc,
        string platformName, string platformVersion, ref XmlNode connNode)
    {
      // Existing attributes are reused and only missing ones are created, so repeated calls leave
      // a single name attribute and a single version attribute.
      XmlAttribute connStrAt =
          connNode.Attributes[CacheElem.DBPLATFORMNAME.ToString()];
      if (connStrAt == null)
      {
        connStrAt = doc.CreateAttribute(CacheElem.DBPLATFORMNAME.ToString());
        connNode.Attributes.Append(connStrAt);
      }
      connStrAt.Value = platformName;

      connStrAt =
          connNode.Attributes[CacheElem.DBPLATFORMVERSION.ToString()];
      if (connStrAt == null)
      {
        connStrAt = doc.CreateAttribute(CacheElem.DBPLATFORMVERSION.ToString());
        connNode.Attributes.Append(connStrAt);
      }
      connStrAt.Value = platformVersion;
    }

    public static string getPlatformNameFromNode(XmlNode connNode)
    {
      // This throws if the node has no platform name attribute.
      return connNode.Attributes[CacheElem.DBPLATFORMNAME.ToString()].Value;
    }

    /// <summary>
    /// Convert a modelconn into xml attributes on a node.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="modelConn"></param>
    /// <param name="connNode"></param>
    public static void setNodeFromModelConn(XmlDocument doc,
        ModelConn modelConn, ref XmlNode connNode)
    {
      // DBALIAS is always written, even when the alias is empty, while SERVER below is written
      // only when it is non-empty; setModelConnFromNode falls back to "" for either when it is
      // absent.
      XmlAttribute ConnAttr = doc.CreateAttribute("DBALIAS");
      ConnAttr.Value = modelConn.DatabaseAliasName;
      connNode.Attributes.Append(ConnAttr);

      //SERVER
      if (modelConn.ServerName != null && modelConn.ServerName.Length > 0)
      {
        ConnAttr = doc.CreateAttribute(CacheElem.SERVER.ToString());
        ConnAttr.Value = modelConn.ServerName;
        connNode.Attributes.Append(ConnAttr);
      }

      //TIMEOUT
      ConnAttr = doc.CreateAttribute(CacheElem.TIMEOUT.ToString());
      ConnAttr.Value = Convert.ToString(modelConn.Timeout);
      connNode.Attributes.Append(ConnAttr);

      //PREFETCH
      ConnAttr = doc.CreateAttribute(UserSettings.PrefetchCache.ToString());
      ConnAttr.Value = Convert.ToString(modelConn.Prefetch);
      connNode.Attributes.Append(ConnAttr);

      //TYPE
      ConnAttr = doc.CreateAttribute(CacheElem.DBTYPE.ToString());
      ConnAttr.Value = modelConn.DbType;
      connNode.Attributes.Append(ConnAttr);

      //NAME
      ConnAttr = doc.CreateAttribute(CacheElem.DBCONNNAME.ToString());
      ConnAttr.Value = modelConn.ConnName;
      connNode.Attributes.Append(ConnAttr);

      //USER
      ConnAttr = doc.CreateAttribute(CacheElem.DBUSER.ToString());
      ConnAttr.Value = modelConn.UserName;
      connNode.Attributes.Append(ConnAttr);

      //PASSWORD
      ConnAttr = doc.CreateAttribute(CacheElem.DBPASSWORD.ToString());
      // The password is written in plain text; removePasswords is what blanks it before a file is
      // saved.
      ConnAttr.Value = modelConn.Password;
      connNode.Attributes.Append(ConnAttr);

      //DBCONNSTRING
      ConnAttr = doc.CreateAttribute(CacheElem.DBCONNSTRING.ToString());
      ConnAttr.Value = modelConn.ConnString;
      connNode.Attributes.Append(ConnAttr);

      //DBPLATFORMNAME
      ConnAttr = doc.CreateAttribute(CacheElem.DBPLATFORMNAME.ToString());
      ConnAttr.Value = modelConn.PlatformName.ToString();
      connNode.Attributes.Append(ConnAttr);

      //DBPLATFORMVERSION
      ConnAttr = doc.CreateAttribute(CacheElem.DBPLATFORMVERSION.ToString());
      ConnAttr.Value = modelConn.PlatformVersion.ToString();
      connNode.Attributes.Append(ConnAttr);

      //DEFAULTQUALIFIER
      ConnAttr = doc.CreateAttribute(CacheElem.DBDEFAULTOWNER.ToString());
      ConnAttr.Value = modelConn.DefaultOwner;
      connNode.Attributes.Append(ConnAttr);

      //DBPACKAGEOWNER
      ConnAttr = doc.CreateAttribute(CacheElem.DBPACKAGEOWNER.ToString());
      ConnAttr.Value = modelConn.DefaultPackageOwner;
      connNode.Attributes.Append(ConnAttr);

      //DBBUILDOWNER
      ConnAttr = doc.CreateAttribute(CacheElem.DBBUILDOWNER.ToString());
      ConnAttr.Value = modelConn.DefaultBuildOwner;
      connNode.Attributes.Append(ConnAttr);


      //DBCONNISONLINE
      ConnAttr = doc.CreateAttribute(CacheElem.DBCONNISONLINE.ToString());
      // IsOnline is written as "True" or "False", which convertBoolFromString reads back without
      // regard to case.
      ConnAttr.Value = modelConn.IsOnline.ToString();
      connNode.Attributes.Append(ConnAttr);

      //DBDEFSCHEMA
      ConnAttr = doc.CreateAttribute(CacheElem.DBDEFSCHEMA.ToString());
      ConnAttr.Value = modelConn.DefaultSchema;
      connNode.Attributes.Append(ConnAttr);
    }

    /// <summary>
    /// Always returns false with defSchema null, whatever xmlConn holds.
    /// </summary>
    public static bool getDefaultSchema(string xmlConn, out string defSchema)
    {
      defSchema = null;
      return false;
    }

    /// <summary>
    /// Pads the object name to 18 characters for OS390 version 6 and 7.
    /// </summary>
    /// <param name="modelConn"></param>
    /// <param name="objName"></param>
    public static bool getPaddedName(ModelConn modelConn,
        ref string objName)
    {
      bool bRet = false;
      try
      {
        // Returns false for a null connection or an invalid name, and leaves objName unchanged in
        // that case.
        if (modelConn != null && StringUtil.bIsStringValid(objName))
        {
          // if its zos v6 or v7. pad it to 18
          if ((modelConn.PlatformName == DbPlatformName.OS390 &&
             modelConn.PlatformVersion == DbPlatformVersion.DB_VERSION_6) ||
              (modelConn.PlatformName == DbPlatformName.OS390 &&
             modelConn.PlatformVersion == DbPlatformVersion.DB_VERSION_7))
          {
            // PadRight leaves names of 18 or more characters unchanged. Example: "T1" becomes "T1"
            // followed by 16 spaces.
            objName = objName.PadRight(18, ' ');
          }
          bRet = true;
        }
      }
      catch
      {
        bRet = false;
      }
      return bRet;
    }

    /// <summary>
    /// Returns the connection names found in the given xml, stopping at
    /// the first node without a valid connection name.
    /// </summary>
    /// <param name="xml"></param>
    public static ArrayList getConnectionNamesFromXml(string xml)
    {
      ArrayList connNameList = new ArrayList();
      if (xml != null && xml.Length > 0)
      {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        // Only direct children of the root are visited. A comment or text node has null
        // Attributes, so it stops the scan like a nameless node does, and all later siblings are
        // skipped.
        XmlNode connNode = doc.DocumentElement.FirstChild;
        while (connNode != null)
        {
          // check for connName attribute
          if (connNode.Attributes == null ||
              connNode.Attributes[CacheElem.DBCONNNAME.ToString()] == null ||
              !StringUtil.bIsStringValid(
                connNode.Attributes[CacheElem.DBCONNNAME.ToString()].Value))
          {
            // invalid connection string
            break;
          }
          // add to the connection Name List
          connNameList.Add(
              connNode.Attributes[CacheElem.DBCONNNAME.ToString()].Value);
          connNode = connNode.NextSibling;
        }
      }

      return connNameList;
    }

    /// <summary>
    /// This function takes in the object type and returns the users language
    /// appropriate display name.
    /// </summary>
    /// <param name="objectType"></param>
    /// <returns></returns>
    public static string getObjectTypeDisplayName(ObjectType objectType)
    {
      // Object types not listed below, including NONE, give an empty string.
      string objDisplayName = "";
      switch (objectType)
      {
        case ObjectType.TABLE:
          {
            objDisplayName = CNLS.loadString("TABLES");
            break;
          }
        case ObjectType.VIEW:
          {
            objDisplayName = CNLS.loadString("VIEWS");
            break;
          }
        case ObjectType.SP:
          {
            objDisplayName = CNLS.loadString("SPS");
            break;
          }
        case ObjectType.UDF:
          {
            objDisplayName = CNLS.loadString("FUNCTIONS");
            break;
          }
        case ObjectType.INDEX:
          {
            objDisplayName = CNLS.loadString("INDEXS");
            break;
          }
        case ObjectType.TRIGGER:
          {
            objDisplayName = CNLS.loadString("TRIGGERS");
            break;
          }
      }
      return objDisplayName;
    }

    /// <summary>
    /// This function takes in the object type and returns the string
    /// that can be used with the ShowProjectOptions user control for
    /// the header's title.
    /// </summary>
    /// <param name="objectType"></param>
    /// <returns></returns>
    public static string getObjectNameForProjectOptions(ObjectType objectType)
    {
      string objDisplayName = "";
      // These names are the forms getObjectTypeFromString accepts; "PROCEDURE" maps back to SP
      // there, but "FUNCTION" does not map back to UDF.
      switch (objectType)
      {
        case ObjectType.TABLE:
        case ObjectType.VIEW:
        case ObjectType.TRIGGER:
        case ObjectType.INDEX:
          {
            objDisplayName = objectType.ToString();
            break;
          }
        case ObjectType.SP:
          {
            objDisplayName = "PROCEDURE";
            break;
          }
        case ObjectType.UDF:
          {
            objDisplayName = "FUNCTION";
            break;
          }
      }
      return objDisplayName;
    }
  } // end of class
} // end of namespace
