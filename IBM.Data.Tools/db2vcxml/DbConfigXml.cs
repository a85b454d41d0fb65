/*
 * Converts between the tool's connection and filter settings and their XML form, and between
 * stored text and the platform, version, object-type, filter and parameter-direction enums. Every
 * member is static and keeps no state, so calls can come in any order. Reader and writer methods
 * come in pairs that use the same CacheElem attribute names, so a node written by one reads back
 * through the other. TryExtractPasswords and TryInjectPasswords form a pair as well: the first
 * blanks passwords in a connection-list document and returns them as text, and the second puts
 * that text back into a loaded document.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;
using System.Windows.Forms;

using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// Holds no fields; each method takes everything it needs as arguments and works only on the
	/// nodes or strings passed in.
	/// </summary>
	public class DbConfigXml
	{

		#region Object Methods
		/// <summary>
		/// Reads only the text before the first dot, and that text must match a two-digit form
		/// exactly. "09.01.0000" splits into {"09","01","0000"}, giving DB_VERSION_9, while "9.1"
		/// or a string with no dot stays NONE.
		/// </summary>
		public static DbPlatformVersion ParseVersionNumber(string ver)
		{
			DbPlatformVersion versionConn=DbPlatformVersion.NONE;
			if ((ver != null) && (ver.Length != 0))
			{
				// Needs at least two pieces, so a bare "08" without a dot is not recognised.
				string [] verInput= ver.Split(new char[] {'.'});
				if (verInput.Length > 1)
				{
					if (string.Equals("09",verInput[0]))
						versionConn=DbPlatformVersion.DB_VERSION_9;
					else if (string.Equals("08",verInput[0]))
						versionConn=DbPlatformVersion.DB_VERSION_8;
					else if (string.Equals("06",verInput[0]))
						versionConn=DbPlatformVersion.DB_VERSION_6;
					else if (string.Equals("07",verInput[0]))
						versionConn=DbPlatformVersion.DB_VERSION_7;
					else if (string.Equals("05",verInput[0]))
						versionConn=DbPlatformVersion.DB_VERSION_5;
				}
			}
			return versionConn;
		}
		/// <summary>
		/// Matches exact, case-sensitive enum names; null, empty or unknown text gives NONE.
		/// </summary>
		public static DbPlatformName ParsePlatformNameText(string plat)
		{
			DbPlatformName platformConn=DbPlatformName.NONE;
			if ((plat != null) && (plat.Length != 0))
			{
				// The text form "LUW" is stored as UW, the value ParsePlatformName and
				// TryPadNameForPlatform work with.
				if (string.Equals(DbPlatformName.LUW.ToString(),plat))
					platformConn=DbPlatformName.UW;
				else if (string.Equals(DbPlatformName.OS390.ToString(),plat))
					platformConn=DbPlatformName.OS390;
				else if (string.Equals(DbPlatformName.AS400.ToString(),plat))
					platformConn=DbPlatformName.AS400;
			}
			return platformConn;
		}
		/// <summary>
		/// Compares without regard to case; null or any unmatched text leaves the default Input, so
		/// callers cannot tell an unknown direction from a real input.
		/// </summary>
		public static ParameterDirection ParseParameterDirection(string pDirection)
		{
			ParameterDirection pd=ParameterDirection.Input;
			if (0==string.Compare(CacheElem.IN.ToString(),pDirection,true))
				pd=ParameterDirection.Input;
			else if (0==string.Compare(CacheElem.OUT.ToString(),pDirection,true))
				pd=ParameterDirection.Output;
			else if (0==string.Compare(CacheElem.RETURN.ToString(),pDirection,true))
				pd=ParameterDirection.ReturnValue;
			else if (0==string.Compare(CacheElem.INOUT.ToString(),pDirection,true))
				pd=ParameterDirection.InputOutput;
			else if (0==string.Compare(CacheElem.R.ToString(),pDirection,true))
				pd=ParameterDirection.ReturnValue;
			else if (0==string.Compare(CacheElem.C.ToString(),pDirection,true))
				pd=ParameterDirection.ReturnValue;
			else if (0==string.Compare(CacheElem.P.ToString(),pDirection,true))
				pd=ParameterDirection.Input;

			return pd;
		}

		/// <summary>
		/// Needs a non-null string, because Equals is called on it. The match is case-sensitive and
		/// unknown names give NONE.
		/// </summary>
		public static ObjectType ParseObjectType(string strObjectType)
		{
			ObjectType objType=ObjectType.NONE;
			if (strObjectType.Equals(ObjectType.TABLE.ToString()))
				objType = ObjectType.TABLE;
			else if (strObjectType.Equals(ObjectType.VIEW.ToString()))
				objType = ObjectType.VIEW;
			else if (strObjectType.Equals(ObjectType.SP.ToString()))
				objType = ObjectType.SP;
			else if (strObjectType.Equals("PROCEDURE"))
				objType = ObjectType.SP;
			else if (strObjectType.Equals(ObjectType.UDF.ToString()))
				objType = ObjectType.UDF;
			else if (strObjectType.Equals(ObjectType.TRIGGER.ToString()))
				objType = ObjectType.TRIGGER;
			else if (strObjectType.Equals(ObjectType.INDEX.ToString()))
				objType = ObjectType.INDEX;


            return objType;
		}

		/// <summary>
		/// Exact, case-sensitive match on the enum names; anything else, including null, gives
		/// NONE.
		/// </summary>
		public static FilterMode ParseFilterMode(string strFilterMode)
		{
			FilterMode mode=FilterMode.NONE;
			if (string.Equals(strFilterMode, FilterMode.AND.ToString()))
				mode=FilterMode.AND;
			else if (string.Equals(strFilterMode, FilterMode.OR.ToString()))
				mode=FilterMode.OR;

			return mode;
		}

		/// <summary>
		/// Exact, case-sensitive match on SCHEMA or NAME; anything else gives NONE.
		/// </summary>
		public static FilterType ParseFilterType(string strFilterType)
		{
			FilterType typ=FilterType.NONE;
			if (string.Equals(strFilterType, FilterType.SCHEMA.ToString()))
				typ=FilterType.SCHEMA;
			else if (string.Equals(strFilterType, FilterType.NAME.ToString()))
				typ=FilterType.NAME;

			return typ;
		}

		/// <summary>
		/// Rebuilds a FilterSet from the node shape WriteFilterSettings produces. A null node
		/// returns a FilterSet straight from its constructor. The MODE and ExcludeSystemSchemas
		/// attributes must be present, because their Value is read without a null check. Every
		/// child node must be an element carrying FILTERTYPE and CRITERIA, since all child nodes
		/// are read, whatever their names.
		/// </summary>
		public static FilterSet ReadFilterSettings(XmlNode oNode)
		{
			FilterSet objFilter=new FilterSet();
			string strVal;
			if (oNode!=null)
			{
                //MODE
                strVal=oNode.Attributes[CacheElem.MODE.ToString()].Value;
				if (strVal != null)
					objFilter.FilterType = ParseFilterMode(strVal);
				else
					objFilter.FilterType = FilterMode.OR;
				//EXCLUDE System Schema
                strVal = oNode.Attributes[CacheElem.ExcludeSystemSchemas.ToString()].Value;
				if (strVal != null)
					objFilter.IsEnabled = ParseBool(strVal);

				//USE FILTER
                strVal = "true";//DEFAULT: no filter string
                // UseFilter is the only optional attribute; when it is absent the filter is
                // treated as in use.
                if (oNode.Attributes[CacheElem.UseFilter.ToString()] != null)
                    strVal = oNode.Attributes[CacheElem.UseFilter.ToString()].Value;
				if (StringUtils.HasText(strVal))
					objFilter.UseFilter = ParseBool(strVal);

				//ELEMENTS
				ArrayList oElements=new ArrayList();
                // Each child becomes one FilterClause, and the inner text of each of its own
                // children becomes one value, kept in document order.
                foreach (XmlNode oElem in oNode.ChildNodes)
				{
                    string strFilterType = oElem.Attributes[CacheElem.FILTERTYPE.ToString()].Value;
					FilterType type=ParseFilterType(strFilterType);
                    string criteria = oElem.Attributes[CacheElem.CRITERIA.ToString()].Value;
					ArrayList arrValues=new ArrayList();
					foreach (XmlNode oValue in oElem.ChildNodes)
					{
						string strValue=oValue.InnerText;
						arrValues.Add(strValue);
					}

					FilterClause dbfe=new FilterClause(type,criteria,arrValues);
					oElements.Add(dbfe);
				}
				objFilter.Filters = oElements;

			}

			return objFilter;
		}

		/// <summary>
		/// Writes three attributes, then one FILTERELEMENT child per clause, holding FILTERTYPE and
		/// CRITERIA attributes and one VALUE child per value. Children are appended and never
		/// cleared, so the node should not already hold filter elements or they will build up.
		/// </summary>
		public static void WriteFilterSettings(XmlDocument oDoc, FilterSet objFilter, ref XmlNode oNode)
		{
            XmlAttribute mode = oDoc.CreateAttribute(CacheElem.MODE.ToString());
			mode.Value=objFilter.FilterType.ToString();
			oNode.Attributes.Append(mode);
            XmlAttribute exclude = oDoc.CreateAttribute(CacheElem.ExcludeSystemSchemas.ToString());
			// The ExcludeSystemSchemas attribute takes its value from IsEnabled, and the enum
			// and bool values are written as their ToString text. ParseBool reads the resulting
			// "True" or "False" without regard to case.
			exclude.Value=objFilter.IsEnabled.ToString();
			oNode.Attributes.Append(exclude);

            XmlAttribute use = oDoc.CreateAttribute(CacheElem.UseFilter.ToString());
			use.Value=objFilter.UseFilter.ToString();
			oNode.Attributes.Append(use);
			
			if (objFilter.Filters != null)
			{
				foreach (FilterClause element in objFilter.Filters)
				{
                    XmlNode eNode = oDoc.CreateNode(XmlNodeType.Element, CacheElem.FILTERELEMENT.ToString(), "");
					oNode.AppendChild(eNode);
                    XmlAttribute typeatt = oDoc.CreateAttribute(CacheElem.FILTERTYPE.ToString());
					typeatt.Value=element.Type.ToString();
					eNode.Attributes.Append(typeatt);
                    XmlAttribute critAtt = oDoc.CreateAttribute(CacheElem.CRITERIA.ToString());
					critAtt.Value=element.Name;
					eNode.Attributes.Append(critAtt);
					if (element.Matches != null)
					{
                        foreach (string sValue in element.Matches)
						{
                            XmlNode vNode = oDoc.CreateNode(XmlNodeType.Element, CacheElem.VALUE.ToString(), "");
							vNode.InnerText=sValue;
							eNode.AppendChild(vNode);
                        }
					}
				}
			}
		}
		
		/// <summary>
		/// Reads the enum names written by WriteDbSettings through dbPlatformName.ToString(). The
		/// match is exact and case-sensitive, and anything else, including "LUW", gives NONE.
		/// </summary>
		public static DbPlatformName ParsePlatformName(string plat)
		{
			DbPlatformName platformConn=DbPlatformName.NONE;
			if (string.Equals(DbPlatformName.UW.ToString(),plat))
				platformConn=DbPlatformName.UW;
			else if (string.Equals(DbPlatformName.LINUX.ToString(),plat))
				platformConn=DbPlatformName.LINUX;
			else if (string.Equals(DbPlatformName.AIX.ToString(),plat))
				platformConn=DbPlatformName.AIX;
			else if (string.Equals(DbPlatformName.SOLARIS.ToString(),plat))
				platformConn=DbPlatformName.SOLARIS;
			else if (string.Equals(DbPlatformName.OS390.ToString(),plat))
				platformConn=DbPlatformName.OS390;
			else if (string.Equals(DbPlatformName.AS400.ToString(),plat))
				platformConn=DbPlatformName.AS400;
			return platformConn;
		}


		/// <summary>
		/// Reads names such as "DB_VERSION_8" as written by WriteDbSettings, not dotted numbers;
		/// use ParseVersionNumber for those.
		/// </summary>
		public static DbPlatformVersion ParsePlatformVersion(string ver)
		{
			DbPlatformVersion versionConn=DbPlatformVersion.NONE;
			if (string.Equals(DbPlatformVersion.DB_VERSION_5.ToString(),ver))
				versionConn=DbPlatformVersion.DB_VERSION_5;
			else if (string.Equals(DbPlatformVersion.DB_VERSION_6.ToString(),ver))
				versionConn=DbPlatformVersion.DB_VERSION_6;
			else if (string.Equals(DbPlatformVersion.DB_VERSION_7.ToString(),ver))
				versionConn=DbPlatformVersion.DB_VERSION_7;
			else if (string.Equals(DbPlatformVersion.DB_VERSION_8.ToString(),ver))
				versionConn=DbPlatformVersion.DB_VERSION_8;
			else if (string.Equals(DbPlatformVersion.DB_VERSION_9.ToString(),ver))
				versionConn=DbPlatformVersion.DB_VERSION_9;
			return versionConn;
		}

		/// <summary>
		/// Only "true" in any case counts as true; null, "1", "yes" and every other value give
		/// false.
		/// </summary>
		public static bool ParseBool(string strVal)
		{
			bool b=false;
			if (0==string.Compare(strVal,"true",true))
				b=true;
			return b;
		}

		/// <summary>
		/// Looks up a localized label by a fixed resource key for each type; NONE and other values
		/// return an empty string.
		/// </summary>
		public static string GetObjectTypeDisplayName(ObjectType objType)
		{
			string strName="";
			switch (objType)
			{
				case ObjectType.UDF:
					strName=CNLS.loadString("FUNCTIONS");
					break;
				case ObjectType.SP:
					strName=CNLS.loadString("SPS");
					break;
				case ObjectType.TABLE:
					strName=CNLS.loadString("TABLES");
					break;
				case ObjectType.TRIGGER:
					strName=CNLS.loadString("TRIGGERS");
					break;
				case ObjectType.INDEX:
					strName=CNLS.loadString("INDEXS");
					break;
				case ObjectType.VIEW:
					strName=CNLS.loadString("VIEWS");
					break;
				default:
					break;
			}
			return strName;
		}

		/// <summary>
		/// Gives the SQL object keyword, such as "PROCEDURE" for SP and "FUNCTION" for UDF; the
		/// other four types use their enum names, and anything else gives an empty string.
		/// </summary>
		public static string GetObjectTypeKeyword(ObjectType objType)
		{
			string strKeyword="";
			switch (objType)
			{
				case ObjectType.SP:
					strKeyword="PROCEDURE";
					break;
				case ObjectType.TABLE:
				case ObjectType.VIEW:
				case ObjectType.TRIGGER:
				case ObjectType.INDEX:
					strKeyword=objType.ToString();
					break;
				case ObjectType.UDF:
					strKeyword="FUNCTION";
					break;
				default:
					break;
			}
			return strKeyword;
		}

		#endregion
		#region XML access by platform methods

		/// <summary>
		/// Converts a DBConnection xml element node into a dbconnection object.
		/// </summary>
		/// <param name="node">DBConnection xml element node</param>
		/// <returns>DBConnection object</returns>
		public static ConnectionSettings ReadDbSettings(XmlNode node)
		{
			// Every attribute is optional. A missing string becomes empty, a missing TIMEOUT
			// becomes 0 and a missing PrefetchCache becomes false. A present TIMEOUT or
			// PrefetchCache that is not a valid number or bool throws a FormatException from
			// Convert.
			string dbAlias= ((node.Attributes["DBALIAS"] != null)?node.Attributes["DBALIAS"].Value:"");
			string ipAddress=((node.Attributes[CacheElem.SERVER.ToString()] != null)?node.Attributes[CacheElem.SERVER.ToString()].Value:"");
			int timeout = ((node.Attributes[CacheElem.TIMEOUT.ToString()] != null)?Convert.ToInt32(node.Attributes[CacheElem.TIMEOUT.ToString()].Value):0);
			bool cache = ((node.Attributes[UserSettings.PrefetchCache.ToString()] != null)?Convert.ToBoolean(node.Attributes[UserSettings.PrefetchCache.ToString()].Value):false);
			string dbType=((node.Attributes[CacheElem.DBTYPE.ToString()] != null)?node.Attributes[CacheElem.DBTYPE.ToString()].Value:"");
			string name = ((node.Attributes[CacheElem.DBCONNNAME.ToString()] != null)?node.Attributes[CacheElem.DBCONNNAME.ToString()].Value:"");
			string userID = ((node.Attributes[CacheElem.DBUSER.ToString()] != null)?node.Attributes[CacheElem.DBUSER.ToString()].Value:"");
			string password = ((node.Attributes[CacheElem.DBPASSWORD.ToString()] != null)?node.Attributes[CacheElem.DBPASSWORD.ToString()].Value:"");
            string defschema = ((node.Attributes[CacheElem.DBDEFAULTOWNER.ToString()] != null) ? node.Attributes[CacheElem.DBDEFAULTOWNER.ToString()].Value : "");
            string packageOwner = ((node.Attributes[CacheElem.DBPACKAGEOWNER.ToString()] != null) ? node.Attributes[CacheElem.DBPACKAGEOWNER.ToString()].Value : "");
            string buildOwner = ((node.Attributes[CacheElem.DBBUILDOWNER.ToString()] != null) ? node.Attributes[CacheElem.DBBUILDOWNER.ToString()].Value : "");
			string connstring =((node.Attributes[CacheElem.DBCONNSTRING.ToString()] != null)?node.Attributes[CacheElem.DBCONNSTRING.ToString()].Value:"");
			bool isonline =false;
            string strVal = ((node.Attributes[CacheElem.DBCONNISONLINE.ToString()] != null) ? node.Attributes[CacheElem.DBCONNISONLINE.ToString()].Value : "");
			isonline=ParseBool(strVal);
			DbPlatformName plat=DbPlatformName.NONE;
			DbPlatformVersion ver=DbPlatformVersion.NONE;
            // Platform and version stay NONE when absent and are parsed by enum name when present.
            if (node.Attributes[CacheElem.DBPLATFORMNAME.ToString()] != null)
			{
                string strPlatName = node.Attributes[CacheElem.DBPLATFORMNAME.ToString()].Value;
				plat=ParsePlatformName(strPlatName);
			}
            if (node.Attributes[CacheElem.DBPLATFORMVERSION.ToString()] != null)
			{
                string strPlatVer = node.Attributes[CacheElem.DBPLATFORMVERSION.ToString()].Value;
				ver=ParsePlatformVersion(strPlatVer);
			}

			ConnectionSettings dbconn = new ConnectionSettings(name,dbAlias,dbType,timeout,cache,ipAddress,userID,password,defschema,plat,ver,connstring,packageOwner,buildOwner);
            // DBDEFSCHEMA is passed in through Password only when the attribute exists, after
            // the object is built.
            if (node.Attributes[CacheElem.DBDEFSCHEMA.ToString()] != null)
            {
                string strScheVal = node.Attributes[CacheElem.DBDEFSCHEMA.ToString()].Value;
                dbconn.Password = strScheVal;
            }
			return dbconn;
		}

		/// <summary>
		/// Converts a DBConnection xml document into a dbconnection object.
		/// </summary>
		/// <param name="strxml">DBConnection xml document</param>
		/// <returns>DBConnection object</returns>
		public static ConnectionSettings ReadDbSettingsXml(string strxml)
		{
			XmlDocument doc=new XmlDocument();
			doc.LoadXml(strxml);
			ConnectionSettings conn = null;
			if (doc != null)
			{
                string dbAlias = ((doc.DocumentElement.Attributes["DBALIAS"] != null) ? doc.DocumentElement.Attributes["DBALIAS"].Value : "");
                string ipAddress = ((doc.DocumentElement.Attributes[CacheElem.SERVER.ToString()] != null) ? doc.DocumentElement.Attributes[CacheElem.SERVER.ToString()].Value : "");
                int timeout = ((doc.DocumentElement.Attributes[CacheElem.TIMEOUT.ToString()] != null) ? Convert.ToInt32(doc.DocumentElement.Attributes[CacheElem.TIMEOUT.ToString()].Value) : 0);
                bool cache = ((doc.DocumentElement.Attributes[UserSettings.PrefetchCache.ToString()] != null) ? Convert.ToBoolean(doc.DocumentElement.Attributes[UserSettings.PrefetchCache.ToString()].Value) : false);
                string dbType = ((doc.DocumentElement.Attributes[CacheElem.DBTYPE.ToString()] != null) ? doc.DocumentElement.Attributes[CacheElem.DBTYPE.ToString()].Value : "");
                string name = ((doc.DocumentElement.Attributes[CacheElem.DBCONNNAME.ToString()] != null) ? doc.DocumentElement.Attributes[CacheElem.DBCONNNAME.ToString()].Value : "");
                string userID = ((doc.DocumentElement.Attributes[CacheElem.DBUSER.ToString()] != null) ? doc.DocumentElement.Attributes[CacheElem.DBUSER.ToString()].Value : "");
                string password = ((doc.DocumentElement.Attributes[CacheElem.DBPASSWORD.ToString()] != null) ? doc.DocumentElement.Attributes[CacheElem.DBPASSWORD.ToString()].Value : "");
                string defschema = ((doc.DocumentElement.Attributes[CacheElem.DBDEFAULTOWNER.ToString()] != null) ? doc.DocumentElement.Attributes[CacheElem.DBDEFAULTOWNER.ToString()].Value : "");
                string packageOwner = ((doc.DocumentElement.Attributes[CacheElem.DBPACKAGEOWNER.ToString()] != null) ? doc.DocumentElement.Attributes[CacheElem.DBPACKAGEOWNER.ToString()].Value : "");
                string buildOwner =((doc.DocumentElement.Attributes[CacheElem.DBBUILDOWNER.ToString()] != null) ? doc.DocumentElement.Attributes[CacheElem.DBBUILDOWNER.ToString()].Value : "");
				
                string connstring = ((doc.DocumentElement.Attributes[CacheElem.DBCONNSTRING.ToString()] != null) ? doc.DocumentElement.Attributes[CacheElem.DBCONNSTRING.ToString()].Value : "");
                string strVal = ((doc.DocumentElement.Attributes[CacheElem.DBCONNISONLINE.ToString()] != null) ? doc.DocumentElement.Attributes[CacheElem.DBCONNISONLINE.ToString()].Value : "");
				bool isonline=ParseBool(strVal);
				DbPlatformName plat=DbPlatformName.NONE;
				DbPlatformVersion ver=DbPlatformVersion.NONE;
                if (doc.DocumentElement.Attributes[CacheElem.DBPLATFORMNAME.ToString()] != null)
				{
                    string strPlatName = doc.DocumentElement.Attributes[CacheElem.DBPLATFORMNAME.ToString()].Value;
					plat=ParsePlatformName(strPlatName);
				}
                if (doc.DocumentElement.Attributes[CacheElem.DBPLATFORMVERSION.ToString()] != null)
				{
                    string strPlatVer = doc.DocumentElement.Attributes[CacheElem.DBPLATFORMVERSION.ToString()].Value;
					ver=ParsePlatformVersion(strPlatVer);
				}
                conn = new ConnectionSettings(name, dbAlias, dbType, timeout, cache, ipAddress, userID, password, defschema, plat, ver, connstring, packageOwner, buildOwner);
                string strScheVal = "";
                if (doc.DocumentElement.Attributes[CacheElem.DBDEFSCHEMA.ToString()] != null)
                {
                    strScheVal = doc.DocumentElement.Attributes[CacheElem.DBDEFSCHEMA.ToString()].Value;
                    conn.Password = strScheVal;
                }

			}
			return conn;
		}

		/// <summary>
		/// Writes the attributes that ReadDbSettings reads, so the node can be read back. The
		/// values come from the connection's properties in pairs: Server goes to DBALIAS, Schema
		/// to DBTYPE, UserName to DBCONNNAME, ServerVersion to DBUSER, dbUser to DBPASSWORD,
		/// ClientName to DBCONNSTRING, Options to DBDEFAULTOWNER, Domain to DBPACKAGEOWNER, Realm to
		/// DBBUILDOWNER and Password to DBDEFSCHEMA.
		/// </summary>
		public static void WriteDbSettings(XmlDocument oDoc, ConnectionSettings dbConn, ref XmlNode node)
		{
			XmlAttribute att=oDoc.CreateAttribute("DBALIAS");
			att.Value=dbConn.Server;
			node.Attributes.Append(att);
			// SERVER is the only attribute left out when its source is null or empty; on reading,
			// a missing SERVER becomes an empty string.
			if (dbConn.Database!= null)
			{
				if (dbConn.Database.Length>0)
				{
                    att = oDoc.CreateAttribute(CacheElem.SERVER.ToString());
					att.Value=dbConn.Database;
					node.Attributes.Append(att);
				}
			}
            // Convert.ToString writes the timeout as plain digits, which Convert.ToInt32 in the
            // readers parses back.
            att = oDoc.CreateAttribute(CacheElem.TIMEOUT.ToString());
			att.Value=Convert.ToString(dbConn.dbUID);
			node.Attributes.Append(att);

            att = oDoc.CreateAttribute(UserSettings.PrefetchCache.ToString());
            att.Value = Convert.ToString((dbConn.dbEnc));
			node.Attributes.Append(att);
            att = oDoc.CreateAttribute(CacheElem.DBTYPE.ToString());
			att.Value=dbConn.Schema;
			node.Attributes.Append(att);

            att = oDoc.CreateAttribute(CacheElem.DBCONNNAME.ToString());
			att.Value=dbConn.UserName;
			node.Attributes.Append(att);

            att = oDoc.CreateAttribute(CacheElem.DBUSER.ToString());
            att.Value = dbConn.ServerVersion;
            node.Attributes.Append(att);
            att = oDoc.CreateAttribute(CacheElem.DBPASSWORD.ToString());
			att.Value=dbConn.dbUser;
			node.Attributes.Append(att);
            att = oDoc.CreateAttribute(CacheElem.DBCONNSTRING.ToString());
			att.Value=dbConn.ClientName;
			node.Attributes.Append(att);
            // Platform and version are written as enum names, the form ParsePlatformName and
            // ParsePlatformVersion expect.
            att = oDoc.CreateAttribute(CacheElem.DBPLATFORMNAME.ToString());
			att.Value=dbConn.dbPlatformName.ToString();
			node.Attributes.Append(att);
            att = oDoc.CreateAttribute(CacheElem.DBPLATFORMVERSION.ToString());
			att.Value=dbConn.dbPlatformVersion.ToString();
			node.Attributes.Append(att);
            att = oDoc.CreateAttribute(CacheElem.DBDEFAULTOWNER.ToString());
			att.Value=dbConn.Options;
			node.Attributes.Append(att);
            att = oDoc.CreateAttribute(CacheElem.DBPACKAGEOWNER.ToString());
			att.Value=dbConn.Domain;
			node.Attributes.Append(att);
            att = oDoc.CreateAttribute(CacheElem.DBBUILDOWNER.ToString());
			att.Value=dbConn.Realm;
			node.Attributes.Append(att);
            att = oDoc.CreateAttribute(CacheElem.DBCONNISONLINE.ToString());
			att.Value=((dbConn.dbConnectionValid).ToString());
			node.Attributes.Append(att);
            att = oDoc.CreateAttribute(CacheElem.DBDEFSCHEMA.ToString());
            att.Value = dbConn.Password;
            node.Attributes.Append(att);
			
		}

		/// <summary>
		/// Updates an xml string with the platform and version.
		/// </summary>
		/// <param name="xmldoc">Xml document to modify.</param>
		/// <param name="strPlatform">Platform enum string value</param>
		/// <param name="strVersion">Version enum string value.</param>
		public static void WritePlatformAttributes(XmlDocument xmldoc,string strPlatform,string strVersion, ref XmlNode node)
		{
            XmlAttribute att = node.Attributes[CacheElem.DBPLATFORMNAME.ToString()];
			if (att==null)
			{
                att = xmldoc.CreateAttribute(CacheElem.DBPLATFORMNAME.ToString());
				node.Attributes.Append(att);
			}
			att.Value=strPlatform;
            att = node.Attributes[CacheElem.DBPLATFORMVERSION.ToString()];
			if (att==null)
			{
                att = xmldoc.CreateAttribute(CacheElem.DBPLATFORMVERSION.ToString());
				node.Attributes.Append(att);
			}
			att.Value=strVersion;
		}
		/// <summary>
		/// Returns the raw DBPLATFORMNAME text without parsing it, and throws if the attribute is
		/// missing.
		/// </summary>
		public static string ReadPlatformName(XmlNode node)
		{
            return node.Attributes[CacheElem.DBPLATFORMNAME.ToString()].Value;
		}
		/// <summary>
		/// Always returns false with a null password, whatever name is passed.
		/// </summary>
		public static bool TryGetPlainPassword(string strName, out string strPassword)
		{
			strPassword = null;
			return false;
		}
		/// <summary>
		/// Pads the name with spaces to 18 characters only for OS390 connections at version 6 or 7.
		/// For example, "SAMPLE" (6 characters) gains 12 trailing spaces. PadRight never truncates,
		/// so names of 18 or more characters are unchanged.
		/// </summary>
		public static bool TryPadNameForPlatform(ConnectionSettings testConnectionObj, ref string AliasName)
		{
			bool TestAliasSuccess=false;
			try
			{
				if (testConnectionObj != null)
				{
                    if (StringUtils.HasText(AliasName))
                    {
                        if ((testConnectionObj.dbPlatformName == DbPlatformName.OS390)
                            && ((testConnectionObj.dbPlatformVersion == DbPlatformVersion.DB_VERSION_6)
                            || (testConnectionObj.dbPlatformVersion == DbPlatformVersion.DB_VERSION_7)))
                            AliasName = AliasName.PadRight(18, ' ');
                        // Success means the connection was given and the name has text, whether or
                        // not padding was applied.
                        TestAliasSuccess=true;
                    }
				}
			}
			catch (Exception ex)
			{
				TestAliasSuccess = false;
			}
			return TestAliasSuccess;
		}

		/// <summary>
		/// Collects DBCONNNAME values from the root element's children in document order, and
		/// returns an empty list for null or empty input. LoadXml throws on malformed text.
		/// </summary>
		public static ArrayList ReadConnectionNames(string strConn)
		{
			ArrayList arrConn = new ArrayList();
			if (strConn != null)
			{
				if (strConn.Length > 0)
				{
					XmlDocument doc = new XmlDocument();
					doc.LoadXml(strConn);
					XmlNode tmpNode =  doc.DocumentElement.FirstChild;
                    // The walk ends at the first child without attributes, such as a text or
                    // comment node, or without a non-empty DBCONNNAME. Children A, B with no name,
                    // and C give just [A].
                    while (tmpNode != null)
                    {
                        if (tmpNode.Attributes != null)
                        {
                            if (tmpNode.Attributes[CacheElem.DBCONNNAME.ToString()] != null)
                            {
                                if (StringUtils.HasText(tmpNode.Attributes[CacheElem.DBCONNNAME.ToString()].Value))
                                {
                                    arrConn.Add(tmpNode.Attributes[CacheElem.DBCONNNAME.ToString()].Value);
                                    tmpNode = tmpNode.NextSibling;
                                    continue;
                                }
                            }
                        }
                        break;
                    }
				}
			}
			return arrConn;
		}	
		#endregion

        #region XML Security Methods
        /// <summary>
        /// Blanks the password attribute of every DATACONNECTION under a DATACONNECTIONS root and
        /// cuts the password out of its connection string. It returns the removed values in ret so
        /// TryInjectPasswords can restore them. Any exception makes it return false, and changes
        /// already made to earlier nodes are kept.
        /// </summary>
        public static bool TryExtractPasswords(ref XmlDocument xmldoc, out string ret)
        {
            bool success = false;
            // The first line of ret has no semicolon, so TryInjectPasswords skips it when parsing.
            ret = "dummypassword" + "\n";
            // An enum name with "S/" appended makes the relative path
            // "DATACONNECTIONS/DATACONNECTION", which from the document node matches connection
            // elements under a root of that name.
            string strxpath = CacheElem.DATACONNECTION.ToString() + "S/" + CacheElem.DATACONNECTION.ToString();
            string input;
            bool assumePackageOwner = true;
            // This flag decides the output. When it is true, each line is "name;password". When it
            // is false, the line is "name;" with no password, and user IDs are stripped as well
            // below.
            UserSettingsUtil.GetSaveUserInfo(out assumePackageOwner);
            try
            {
                if (xmldoc != null)
                {
                    XmlNodeList oNodes = xmldoc.SelectNodes(strxpath);
                    foreach (XmlNode node in oNodes)
                    {
                        //set password value = empty 
                        if (node != null)
                        {
                            XmlAttribute password = node.Attributes[CacheElem.DBPASSWORD.ToString()];
                            XmlAttribute dbconn=node.Attributes[CacheElem.DBCONNNAME.ToString()];
                            XmlAttribute connstr = node.Attributes[CacheElem.DBCONNSTRING.ToString()];
                            if ((dbconn != null) && (password != null))
                            {
                                if (!assumePackageOwner)
                                    ret = ret + dbconn.Value + ";\n";
                                else
                                    ret = ret + dbconn.Value + ";" + password.Value + "\n";
                                password.Value = "";
                                // The connection-string attribute must exist on any node that has
                                // a name and password; otherwise the Value read throws and the
                                // method returns false.
                                input = connstr.Value;
                                int passwordIndex = input.IndexOf(";Password");
                                if (passwordIndex < 0)
                                    passwordIndex = input.IndexOf(";password");
                                // Removes the text from ";Password" up to, but not including, the
                                // next semicolon. "Database=X;Password=abc;Timeout=5" becomes
                                // "Database=X;Timeout=5". With no later semicolon, everything from
                                // ";Password" onward is dropped. A match at index 0 is left alone.
                                if (passwordIndex > 0)
                                {
                                    int nextKeyIndex = input.IndexOf(";", passwordIndex + 1);
                                    string beforePassword = input.Substring(0, passwordIndex);
                                    string afterPassword = null;
                                    if (nextKeyIndex > 0)//connectiontimeout is after
                                        afterPassword = input.Substring(nextKeyIndex, input.Length - nextKeyIndex);
                                    connstr.Value = beforePassword + afterPassword;
                                }
                            }
                            // Runs after the password cut. The match is case-sensitive on ";user"
                            // and truncates at it, so "Database=X;user=bob;Timeout=5" becomes
                            // "Database=X", and whatever followed the user part is lost too.
                            if (!assumePackageOwner)
                            {
                                XmlAttribute user = node.Attributes[CacheElem.DBUSER.ToString()];
                                connstr = node.Attributes[CacheElem.DBCONNSTRING.ToString()];
                                if ((user != null) && (connstr != null))
                                {
                                    user.Value = "";
                                    input = connstr.Value;
                                    int i = input.IndexOf(";user");
                                    if (i > 0)
                                    {
                                        input = input.Substring(0, i);
                                        connstr.Value=input;
                                    }
                                }
                            }
                        }
                    }
                    success = true;
                }
            }
            catch (Exception exc)
            {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Reverses TryExtractPasswords. Each "name;password" line in val is matched to the
        /// DATACONNECTION with that DBCONNNAME, and the password attribute is set from it. The
        /// password is added to the connection string unless it is blank or the string already has
        /// one. It returns false on any exception, keeping the updates already made.
        /// </summary>
        public static bool TryInjectPasswords(string val, ref XmlDocument xmldoc)
        {
            bool success = false;
            string strxpath = CacheElem.DATACONNECTION.ToString() + "S/" + CacheElem.DATACONNECTION.ToString();
            string sTmpVal;
            XmlNode oNode;
            try
            {
                if (xmldoc != null)
                {
                    ArrayList names=new ArrayList();
                    ArrayList pws=new ArrayList();
                    if ((val != null) && (val.Length != 0))
                    {
                        string[] cols = val.Split('\n');
                        foreach (string element in cols)
                        {
                            if (element.Length == 0)
                                continue;
                            // Lines without a semicolon, such as the header line, are skipped.
                            // Only the first two fields are used, so a password containing a
                            // semicolon is cut short: "conn;pa;ss" restores "pa".
                            string[] pair = element.Split(';');
                            if (pair.Length > 1)
                            {
                                names.Add(pair[0]);
                                pws.Add(pair[1]);
                            }
                        }
                    }

                    XmlAttribute oNodeAtt;
                    foreach (string name in names)
                    {
                        if ((name == null) || (name.Length == 0))
                            continue;
                        sTmpVal = "\"";
                        // The quote character wraps the name inside the XPath literal, with a
                        // double quote as the starting value. A name with no matching node is
                        // skipped.
                        XmlSettingsHelper.TryGetQuoteChar(name, out sTmpVal);
                        string strdbconn = strxpath + "[@DBCONNNAME=" + sTmpVal + name + sTmpVal + "]";
                        oNode = xmldoc.SelectSingleNode(strdbconn);

                        if (oNode != null)
                        {
                            oNodeAtt = oNode.Attributes[CacheElem.DBPASSWORD.ToString()];
                            XmlAttribute connstr = oNode.Attributes[CacheElem.DBCONNSTRING.ToString()];
                            if (oNodeAtt != null)
                            {
                                // IndexOf finds the first entry, so when a name appears on several
                                // lines, its first line's password is used.
                                int i = names.IndexOf(name);
                                oNodeAtt.Value = (string)pws[i];
                                string input = connstr.Value;
                                int passwordIndex = input.IndexOf(";Password");
                                if (passwordIndex < 0)
                                    passwordIndex = input.IndexOf(";password");
                                // An existing ";Password" or ";password" is not repeated. A blank
                                // restored password still clears the attribute but adds nothing to
                                // the connection string.
                                if (passwordIndex > 0)
                                    continue;
                                if ((pws[i] == null) || (pws[i].ToString().Trim().Length == 0))
                                    continue;
                                connstr.Value = input + ";Password=" + pws[i];
                            }
                        }
                    }

                    success = true;
                }
            }
            catch (Exception exc)
            {
                success = false;
            }
            return success;
        }
        #endregion

        #region Associatsions between Xpath items


        /// <summary>
        /// Uses sID directly as an XPath relative to oParent. It returns null when either argument
        /// is missing, nothing matches, or the match has no inner text; otherwise it pairs the
        /// parent with that text.
        /// </summary>
        public static NamedXmlNode SelectConfigEntry(XmlNode oParent, string sID)
        {
            NamedXmlNode txml = null;
            if ((oParent != null) && (StringUtils.HasText(sID)))
            {
                string xpath = sID;
                XmlNode oNode = oParent.SelectSingleNode(xpath);
                if ((oNode != null) && (StringUtils.HasText(oNode.InnerText)))
                    txml = new NamedXmlNode(oParent, oNode.InnerText);
            }
            return txml;
        }

        #endregion
    }
}
