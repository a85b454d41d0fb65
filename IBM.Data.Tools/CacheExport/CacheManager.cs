/*
 * Keeps one shared XML document that caches database connections, their object filters and the
 * object metadata read from servers, and persists it together with the user options and stored
 * passwords. TryLoadCache must run first: it fills the static cacheDocument, loads the options and
 * passwords, and hands the document to DbObjectFinder. FindConnectionSettings or ImportConnection
 * then selects a connection by setting databaseMetaData, connectionName and serverFilesLocation.
 * The object lookups, the DDL file writers and ProcessResult build their XPaths and folders from
 * those fields. ProcessResult merges each server task's DataSet into the document, and
 * SaveCacheDocument writes it back.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vutlx;
namespace IBM.Data.Tools.CacheExport
{
	/// <summary>
	/// Instances hold the selected connection's state in fields, while the document itself is
	/// static, so every instance and the static helpers read and change one shared cache.
	/// </summary>
	public class CacheManager
	{
		string cacheRootXPath;
		string databaseMetaData;
		/// <summary>
		/// Full path of the cache file, set by TryLoadCache; once it is non-empty, later
		/// TryLoadCache calls return early, and SaveCacheDocument writes only while it is set.
		/// </summary>
		string cPlatformCacheLocation;
		/// <summary>
		/// Folder holding the local source and DDL files of the selected connection, under
		/// server_files with a file-friendly connection name; DeleteCacheFiles removes it.
		/// </summary>
		string serverFilesLocation;
		/// <summary>
		/// Unquoted name of the selected connection; EnsureCacheFolder and AddDdlContents use it
		/// for the connection's folder and element.
		/// </summary>
		string connectionName;
		/// <summary>
		/// Static, so replacing it in TryLoadCache, ImportConnection or CopyCacheFrom changes the
		/// cache for every instance; DbObjectFinder keeps the reference it was given in
		/// TryLoadCache and sees a replacement only after TryLoadCache runs again.
		/// </summary>
		public static XmlDocument cacheDocument;
		/// <summary>
		/// Source for BackupCache; the backup file is written from this document, not from
		/// cacheDocument.
		/// </summary>
		public static XmlDocument cacheBackupDocument;
		internal XmlDocument localDocument;
		/// <summary>
		/// Shared by all instances; ProcessResult writes its entry, data and exit records here.
		/// </summary>
		private static TraceLog trace = new TraceLog();
		
		/// <summary>
		/// Leaves the selected-connection fields null; FindConnectionSettings or ImportConnection
		/// must run before any method that builds paths from databaseMetaData.
		/// </summary>
		public CacheManager ()
		{
			cacheRootXPath = CacheElem.DBCONNECTION.ToString() + "S/" + CacheElem.DBCONNECTION.ToString();
			databaseMetaData = null;
			connectionName = null;
		}
		
		/// <summary>
		/// Appends the declaration and an empty DBCONNECTIONS root to cacheDocument; the document
		/// must have no root yet, because XmlDocument throws when a second document element is
		/// added.
		/// </summary>
		internal void ResetCacheDocument() { InitializeCacheDocument(ref cacheDocument); }
		
		/// <summary>
		/// Gives doc the skeleton every cache file starts with: an XML declaration with the system
		/// character set, or ISO-8859-1 when none is reported, and a DBCONNECTIONS root carrying
		/// VERSION, GENERATEDBY and COMMENT attributes. doc must be empty on entry.
		/// </summary>
		internal void InitializeCacheDocument(ref XmlDocument doc)
		{
			string systemCharSet = CacheLocator.GetCharSet();
			if (systemCharSet == null || systemCharSet.Length == 0) systemCharSet = "ISO-8859-1";
			XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", systemCharSet, "");
			if (dec != null)
				doc.AppendChild((XmlNode) dec);  // always add declaration first... otherwise it goes after root node
			XmlNode xRootNode;
			XmlAttribute xAttrib;

			xRootNode = doc.CreateNode(XmlNodeType.Element, CacheElem.DBCONNECTIONS.ToString(), "");
			xAttrib = doc.CreateAttribute(CacheElem.VERSION.ToString());
			if (xAttrib != null) {  
				xAttrib.Value = "2";
				xRootNode.Attributes.Append(xAttrib); 
			}  
			xAttrib = doc.CreateAttribute(CacheElem.GENERATEDBY.ToString());
			if (xAttrib != null) {
				xAttrib.Value = "IBM DB2 Development Add-In";
				xRootNode.Attributes.Append(xAttrib); 
			}  
			xAttrib = doc.CreateAttribute(CacheElem.COMMENT.ToString());
			if (xAttrib != null) {
				xAttrib.Value ="IBM DB2 User Cache";
				xRootNode.Attributes.Append(xAttrib); 
			}  
			doc.AppendChild(xRootNode);
		}
		
		/// <summary>
		/// Ignores the incoming value of connectionNode and always replaces it with a new FILTER
		/// element owned by cacheDocument, filled from detailsObj when given; a null detailsObj
		/// leaves the FILTER empty.
		/// </summary>
		private void addOptions390Node(ObjectSettings detailsObj, ref XmlNode connectionNode)
		{	
			connectionNode = cacheDocument.CreateNode(XmlNodeType.Element, CacheElem.FILTER.ToString(), "");
			
			if (detailsObj != null)
				CatalogNodeReader.WriteSettings(cacheDocument, detailsObj, ref connectionNode); 
		} // addOptions390Node()	
		
		/// <summary>
		/// Builds a new DBCONNECTION element, appends it to the cache root at once, and fills it
		/// with a connection-level FILTER plus one container per object kind, each holding its own
		/// FILTER. The element carries no connection attributes; GetObjectXml writes those
		/// afterwards.
		/// </summary>
		private XmlNode createConnectionNode(ObjectSettings detailsObj, ConnectionSettings detailsEntry)
		{
			XmlNode docNode = cacheDocument.CreateNode(XmlNodeType.Element, CacheElem.DBCONNECTION.ToString(), "");
			
			cacheDocument.DocumentElement.AppendChild(docNode); //Cached file

			XmlNode aTemp = null;
			// aTemp is replaced by a fresh node on every call, so each container receives its own
			// FILTER; appending the same node twice would only move it from one parent to the
			// next.
			addOptions390Node( detailsObj, ref aTemp);
			docNode.AppendChild(aTemp);			
						
			// Tables
			addOptions390Node( detailsObj, ref aTemp);
			XmlNode xDBNode = cacheDocument.CreateNode(XmlNodeType.Element, CacheElem.TABLES.ToString(), ""); 
			xDBNode.AppendChild(aTemp);
			docNode.AppendChild(xDBNode);

			// Views
			addOptions390Node( detailsObj, ref aTemp);
			xDBNode = cacheDocument.CreateNode(XmlNodeType.Element, CacheElem.VIEWS.ToString(), ""); 
			xDBNode.AppendChild(aTemp);
			docNode.AppendChild(xDBNode);

			// Procedures
			addOptions390Node( detailsObj, ref aTemp);
			xDBNode = cacheDocument.CreateNode(XmlNodeType.Element, CacheElem.PROCEDURES.ToString(), ""); 
			xDBNode.AppendChild(aTemp);
			docNode.AppendChild(xDBNode);
			
			// Functions
			addOptions390Node(detailsObj,ref aTemp);
			xDBNode = cacheDocument.CreateNode(XmlNodeType.Element, CacheElem.FUNCTIONS.ToString(), ""); 
			xDBNode.AppendChild(aTemp);
			docNode.AppendChild(xDBNode);	
			
			//Schemas
			addOptions390Node(new ObjectSettings(),ref aTemp);
			xDBNode = cacheDocument.CreateNode(XmlNodeType.Element, "SCHEMAS", "");
			xDBNode.AppendChild(aTemp);
			docNode.AppendChild(xDBNode);	
			
			//Tablespaces
			addOptions390Node(new ObjectSettings(),ref aTemp);
			xDBNode = cacheDocument.CreateNode(XmlNodeType.Element, "TABLESPACES", "");
			xDBNode.AppendChild(aTemp);
			docNode.AppendChild(xDBNode);		
    
			// Only OS390 connections get an OPTIONS390 child, holding one element per user option
			// read from UserOptionsStore.
			if( detailsEntry.getDBPlatform() == DbPlatformName.OS390 )
			{
				string sTextValue;

				XmlNode optAll = cacheDocument.CreateNode(XmlNodeType.Element, Options390.OPTIONS390.ToString(),""); 
				if (optAll != null)
					docNode.AppendChild(optAll);
				
				sTextValue = "";
				// A getter that fails resets the text to empty, so the value of the previous
				// option is never written into the next element.
				if( !UserOptionsStore.getObjectOwner(ref sTextValue) ) sTextValue = "";
				XmlNode optObjectOwner = cacheDocument.CreateNode(XmlNodeType.Element, Options390.OBJECT_OWNER.ToString(),"");
				optObjectOwner.InnerText = sTextValue;					
				optAll.AppendChild(optObjectOwner);						

				if( !UserOptionsStore.getSchemaQualifier(ref sTextValue) ) sTextValue = "";
				XmlNode optSchemaQualifier = cacheDocument.CreateNode(XmlNodeType.Element, Options390.SCHEMA_QUALIFIER.ToString(),"");
				optSchemaQualifier.InnerText = sTextValue;
				optAll.AppendChild(optSchemaQualifier);

				if( !UserOptionsStore.getPartitionQualifier(ref sTextValue) ) sTextValue = "";
				XmlNode optPartitionQualifier = cacheDocument.CreateNode(XmlNodeType.Element, Options390.PARTITION_QUALIFIER.ToString(),"");
				optPartitionQualifier.InnerText = sTextValue;
				optAll.AppendChild(optPartitionQualifier);

				if( !UserOptionsStore.getCreator(ref sTextValue) ) sTextValue = "";
				XmlNode optCreator = cacheDocument.CreateNode(XmlNodeType.Element, Options390.CREATOR.ToString(),"");
				optCreator.InnerText = sTextValue;					
				optAll.AppendChild(optCreator);				

				bool boolValue = false;
				// The flag is stored as bool.ToString(), that is True or False, and as empty text
				// when the option is absent.
				if( UserOptionsStore.isOmitAuxiliaryObjects(ref boolValue) ) sTextValue = boolValue.ToString();
				else sTextValue = "";
				XmlNode optOmitAuxiliaryObjects = cacheDocument.CreateNode(XmlNodeType.Element, Options390.OMIT_AUXILIARY_OBJECTS.ToString(),"");
				optOmitAuxiliaryObjects.InnerText = sTextValue;					
				optAll.AppendChild(optOmitAuxiliaryObjects);			

				if( !UserOptionsStore.getSearchQual(ref sTextValue) ) sTextValue = "";
				XmlNode optSearchQual = cacheDocument.CreateNode(XmlNodeType.Element, Options390.SEARCH_QUAL.ToString(),"");
				optSearchQual.InnerText = sTextValue;
				optAll.AppendChild(optSearchQual);	

				if( !UserOptionsStore.getColumnsAlwaysAdded(ref sTextValue) ) sTextValue = "";
				XmlNode optColumnsAlwaysAdded = cacheDocument.CreateNode(XmlNodeType.Element, Options390.COLUMNS_ALWAYS_ADDED.ToString(),"");
				optColumnsAlwaysAdded.InnerText = sTextValue;					
				optAll.AppendChild(optColumnsAlwaysAdded);				

				if( !UserOptionsStore.getColumnsTBCreated(ref sTextValue) ) sTextValue = "";
				XmlNode optColumnsTBCreated = cacheDocument.CreateNode(XmlNodeType.Element, Options390.COLUMNS_TB_CREATED.ToString(),"");
				optColumnsTBCreated.InnerText = sTextValue;					
				optAll.AppendChild(optColumnsTBCreated);				

				if( !UserOptionsStore.getColumnsTSCreated(ref sTextValue) ) sTextValue = "";
				XmlNode optColumnsTSCreated = cacheDocument.CreateNode(XmlNodeType.Element, Options390.COLUMNS_TS_CREATED.ToString(),"");
				optColumnsTSCreated.InnerText = sTextValue;					
				optAll.AppendChild(optColumnsTSCreated);

				if( !UserOptionsStore.getColumnsUsedInPK(ref sTextValue) ) sTextValue = "";
				XmlNode optColumnsUsedInPK = cacheDocument.CreateNode(XmlNodeType.Element, Options390.COLUMNS_USED_IN_PK.ToString(),"");
				optColumnsUsedInPK.InnerText = sTextValue;					
				optAll.AppendChild(optColumnsUsedInPK);				

				if( !UserOptionsStore.getColumnsUsedInUIX(ref sTextValue) ) sTextValue = "";
				XmlNode optColumnsUsedInUIX = cacheDocument.CreateNode(XmlNodeType.Element, Options390.COLUMNS_USED_IN_UIX.ToString(),"");
				optColumnsUsedInUIX.InnerText = sTextValue;					
				optAll.AppendChild(optColumnsUsedInUIX);				

				if( !UserOptionsStore.getColObjectOwner(ref sTextValue) ) sTextValue = "";
				XmlNode optColObjectOwner = cacheDocument.CreateNode(XmlNodeType.Element, Options390.COL_OBJECT_OWNER.ToString(),"");
				optColObjectOwner.InnerText = sTextValue;					
				optAll.AppendChild(optColObjectOwner);				
			} // if zOs
			
			return docNode;				
		 } //createConnectionNode			
		
		/// <summary>
		/// Loads user options, the cache file and stored passwords, then publishes the cache to
		/// DbObjectFinder. Returns true on success; any exception anywhere makes it false.
		/// Until cPlatformCacheLocation is set, cacheDocument is replaced by a new empty document
		/// before anything is read; later calls keep the loaded cache.
		/// </summary>
		internal bool TryLoadCache()
		{
			bool res=false;
			if( cPlatformCacheLocation == null || cPlatformCacheLocation.Length == 0 )
			{
				cacheDocument = new XmlDocument();
				// A null resolver keeps Load from fetching external DTDs or entities; every
				// document loaded in this method sets it.
				cacheDocument.XmlResolver = null;
			}
			try
			{
				string cacheFileLoc = FileUtil.getDefaultRegFileLocation(true);
				
				// Without the registration file location no options are loaded and the result
				// starts as false, but the cache file is still loaded below.
				if( cacheFileLoc == null || cacheFileLoc.Length == 0 )
				{
					res = false;
				}
				else
				{
					try
					{
						string propertiesFilePath = FileUtil.getDefaultCacheLocation(false) + "\\userOptions.xml"; 
						bool isOlder=false;
						FileUtil.olderFileExists(propertiesFilePath, UserSettings.OPTIONS.ToString(), out isOlder);
						// A userOptions.xml that exists and is not older than the registration
						// entry is loaded as is; otherwise the options are rebuilt from the
						// registration file.
						if( File.Exists(propertiesFilePath) && !isOlder ) 
						{
							UserOptionsStore.GetDocument().XmlResolver = null;
							UserOptionsStore.GetDocument().Load(propertiesFilePath);
						}
						else
						{
							XmlDocument cacheDoc=null;
							// An outdated options file is still read so its values can be merged
							// into the rebuilt options; if it fails to parse, the rebuild goes on
							// without it.
							if( File.Exists(propertiesFilePath) )
							{
								try
								{
									cacheDoc = new XmlDocument();
									cacheDoc.XmlResolver = null;
									cacheDoc.Load(propertiesFilePath);
								}
								catch
								{//continue on catch
								}
							}
							
							XmlDocument xTempDoc = new XmlDocument();
							xTempDoc.XmlResolver = null;
							xTempDoc.Load(cacheFileLoc);
					
							// The options live at /PROFILEDETAILS/OPTIONS in the registration
							// file; without that node the result is false.
							string xPath = "/" + UserSettings.PROFILEDETAILS.ToString()
								 + "/" + UserSettings.OPTIONS.ToString();
							XmlNode xSearchNode = xTempDoc.SelectSingleNode(xPath);
					
							if( xSearchNode == null )
							{
								res = false;
							}
							else
							{				
								XmlDocument aNewDoc = new XmlDocument();
								XmlDocument optionsDoc = new XmlDocument();
								// The node is imported into a fresh document so the helper
								// converts it on its own; only a successful conversion replaces
								// the stored options and sets the result to true.
								XmlNode xUserCacheNode = aNewDoc.ImportNode(xSearchNode,true);
								if( xUserCacheNode != null )
								{
									aNewDoc.AppendChild(xUserCacheNode);
									if( XmlHelper.ConvertDocument(aNewDoc, ref optionsDoc) )
									{
										if( cacheDoc != null )
											XmlHelper.MergeDocuments(cacheDoc, optionsDoc);
										UserOptionsStore.SetDocument(optionsDoc);
										res = true;
									}
								}
							}
						}
					}
					catch(Exception)
					{
						res = false;
					}
				}

				// Once the cache file location is known, later calls stop here and return true.
				if( cPlatformCacheLocation != null && cPlatformCacheLocation.Length != 0 )
					return true;

				cPlatformCacheLocation = FileUtil.getDefaultCacheLocation(true);
				if( File.Exists(cPlatformCacheLocation) )
				{
					// Passwords are kept in a separate passwords.txt and applied to the loaded
					// document; a failed password load or apply makes the result false even though
					// the cache itself loaded.
					cacheDocument.Load(cPlatformCacheLocation);
					string passwordFile = FileUtil.getDefaultCacheLocation(false) + "\\passwords.txt";
					string passwords = null;
					res = PasswordStore.Load(passwordFile, out passwords);
					if( res && passwords != null && passwords.Length != 0 )
						res = CatalogNodeReader.ApplyPasswords(passwords, ref cacheDocument);
				}
				else if( EnsureCacheFolder(false) )
				{
					// With no cache file yet, the folder is created and an empty skeleton document
					// is used.
					ResetCacheDocument();
					res = true;
				}

				// DbObjectFinder, which the Find methods search, gets the root path and this
				// document only on success.
				if( res )
				{
					DbObjectFinder.ConnectionRootPath = cacheRootXPath;
					DbObjectFinder.ModelDocument = cacheDocument;
				}
			} catch(Exception)
			{
				res = false;
			}	
			return res;
		}	
	
		/// <summary>
		/// Looks up a connection by its DBCONNNAME and, when found and readable, makes it the
		/// selected connection by setting databaseMetaData, connectionName and serverFilesLocation.
		/// settings stays null when the node is missing or unreadable, and the fields then keep
		/// their previous values.
		/// </summary>
		internal void FindConnectionSettings( String uniqueID, out ConnectionSettings settings )
		{
			settings = null;
			string aQuote = "\"";
			// The helper picks the quote character for the literal; uniqueID is passed by value
			// and keeps its text for the XPath below.
			XmlHelper.cleanForXPath(uniqueID, out aQuote);
											
			String cacheConnXPath;
			// Example: uniqueID SAMPLE gives DBCONNECTIONS/DBCONNECTION[@DBCONNNAME="SAMPLE"].
			cacheConnXPath = cacheRootXPath + "[@DBCONNNAME=" + aQuote + uniqueID + aQuote + "]" ;

			XmlNode docNode = cacheDocument.SelectSingleNode(cacheConnXPath);
			if( docNode == null )
				return;

			settings = CatalogNodeReader.ReadConnection(docNode);
			if( settings == null )
				return;

			databaseMetaData = cacheConnXPath;
			connectionName = uniqueID;

			if( !StringHelper.IsNotEmpty(cPlatformCacheLocation) )
				return;
			// Takes the folder part of the cache file path: for C:\data\cache.xml this is C:\data,
			// and serverFilesLocation becomes C:\data\server_files\SAMPLE when the helper leaves
			// SAMPLE unchanged.
			string cacheLocation = cPlatformCacheLocation.Substring(0,cPlatformCacheLocation.LastIndexOf("\\"));
			if( !StringHelper.IsNotEmpty(uniqueID) )
				return;
  				
			// The file-friendly conversion runs after the XPath and connectionName were set, so
			// only the folder name uses the converted form.
			FileUtil.fixNameToFileFriendly(ref uniqueID);
			serverFilesLocation = cacheLocation + "\\server_files\\" + uniqueID; 
		}
				
		/// <summary>
		/// Replaces the shared cacheDocument with a new one holding only the named connection
		/// copied from xDoc, then selects it as FindConnectionSettings does. The new document has a
		/// bare DBCONNECTIONS root with no declaration or attributes. When xDoc lacks the
		/// connection, the cache is still replaced and left empty.
		/// </summary>
		internal void ImportConnection( XmlDocument xDoc,
                                             String uniqueID, out ConnectionSettings settings )
		{
			settings = null;

			cacheDocument = new XmlDocument();
			XmlNode oRootNode = cacheDocument.CreateNode(XmlNodeType.Element, CacheElem.DBCONNECTIONS.ToString(), "");
			cacheDocument.AppendChild(oRootNode);
			
			String aQuote = "\"";
			XmlHelper.cleanForXPath(uniqueID, out aQuote);
											
			String cacheConnXPath;
			cacheConnXPath = cacheRootXPath + "[@DBCONNNAME=" + aQuote + uniqueID + aQuote + "]" ;
		
			XmlNode docNode = xDoc.SelectSingleNode(cacheConnXPath);	
			if( docNode == null )
			{	
				return;
			}
			
			// ImportNode makes a deep copy owned by cacheDocument; a node belonging to xDoc could
			// not be appended here directly.
			XmlNode aNode = cacheDocument.ImportNode(docNode, true);	
			if (aNode == null) return;
			cacheDocument.DocumentElement.AppendChild(aNode);

			settings = CatalogNodeReader.ReadConnection(aNode);
			if( settings == null )
			{
				return;
			}

			databaseMetaData = cacheConnXPath;
			connectionName = uniqueID;
			
			FileUtil.fixNameToFileFriendly(ref uniqueID);			
			serverFilesLocation = FileUtil.getDefaultCacheLocation(false)+ "\\server_files\\" + uniqueID; 
		}
		
		/// <summary>
		/// Replaces the shared cache with deep copies of every child of doc's root under a new bare
		/// DBCONNECTIONS root; doc must have a root element.
		/// </summary>
		internal void CopyCacheFrom( XmlDocument doc ) // used by GetAllConnection's refresh	
		{
			XmlNode rootNode;
			cacheDocument = new XmlDocument();
			rootNode = cacheDocument.CreateNode(XmlNodeType.Element, CacheElem.DBCONNECTIONS.ToString(), "");
			cacheDocument.AppendChild(rootNode); 

			XmlNode importNode;
			foreach( XmlNode exportNode in doc.DocumentElement.ChildNodes)
			{
				importNode = cacheDocument.ImportNode(exportNode, true);
				cacheDocument.DocumentElement.AppendChild(importNode);
			}
		}		
		
		/// <summary>
		/// Returns the container of the selected connection for objType as XML, e.g. the TABLES
		/// element for TABLE, but only when it holds at least one object element; a container
		/// holding only its FILTER gives null.
		/// </summary>
		internal string GetObjectsXml( ObjectType objType, ObjectSettings settings )
		{
			string objContainerXPath = databaseMetaData + "/" + objType.ToString() + "S/" + objType.ToString();
			XmlNodeList nodes = cacheDocument.SelectNodes(objContainerXPath);
			if( nodes.Count != 0 ) return nodes[0].ParentNode.OuterXml;
			return null;
		} //GetObjectsXml
		
		/// <summary>
		/// Returns the outer XML of the first node at xPath anywhere in the cache, or null for a
		/// null, empty or unmatched path.
		/// </summary>
		internal string GetNodeXml( ObjectType objType, ObjectSettings settings, string xPath )
		{
			if( xPath == null) return null;	
			if( xPath.Length == 0) return null;			
			XmlNode xFound = cacheDocument.SelectSingleNode(xPath);
			if( xFound == null) return null;
			return xFound.OuterXml;
		} //GetNodeXml
		
		/// <summary>
		/// Returns the outer XML of the cached object whose schema and name columns match and which
		/// has at least one COLUMNS/COLUMN. It gets there by stepping from the first column up two
		/// levels to the object element; null when no column is cached.
		/// </summary>
		internal string GetColumnsXml( ObjectType objType, string schema, string name,
			ConnectionSettings detailsObj)
		{
			// When the caller's settings have no platform yet, it is read from the cached
			// connection element and written into detailsObj, so the caller sees the change; the
			// platform decides which column names identify the object.
			if( detailsObj.getDBPlatform() == DbPlatformName.UNKNOWN )
			{
				XmlNode connNode = cacheDocument.SelectSingleNode(databaseMetaData);
				string platformName = null;
				if( connNode != null )
					platformName = CatalogNodeReader.ReadPlatform(connNode);
				if( platformName != null )
					detailsObj.setDBPlatform(CatalogNodeReader.ParsePlatform(platformName));
			}

			string schemaCol;
			string nameCol;
			GetObjectColumnNames(objType, detailsObj.getDBPlatform(), out schemaCol, out nameCol);
			string schemaQuote = "\"";
			string nameQuote = "\"";
			// XPath 1.0 literals have no escape, so a value containing a double quote is wrapped
			// in single quotes instead; e.g. schema A"B gives TABSCHEMA='A"B'.
			if( schema.IndexOf("\"") >= 0 ) schemaQuote = "'";
			if( name.IndexOf("\"") >= 0 ) nameQuote = "'";

			// Example for a LUW table S.T: .../TABLES/TABLE[TABSCHEMA="S" and
			// TABNAME="T"]/COLUMNS/COLUMN.
			string objContainerXPath = databaseMetaData + "/" + objType.ToString() + "S/" + objType.ToString()
				+ "[" + schemaCol
				+ "=" + schemaQuote + schema + schemaQuote
				+ " and " + nameCol
				+ "=" + nameQuote + name + nameQuote
				+ "]/COLUMNS/COLUMN"; 
				
			XmlNodeList columns = cacheDocument.SelectNodes(objContainerXPath);
			if( columns.Count == 0 ) return null;
			return columns[0].ParentNode.ParentNode.OuterXml;
		} //GetColumnsXml		
		
		/// <summary>
		/// Returns the local source file recorded in the matched object's LOCALSRCDB2 attribute,
		/// but only while that file exists; otherwise null.
		/// </summary>
		internal string getCacheFile( ObjectType type, string schema, string name, 
			ConnectionSettings detailsObj)
		{
			string res = null;
			if( detailsObj.getDBPlatform() == DbPlatformName.UNKNOWN )
			{
				XmlNode connNode = cacheDocument.SelectSingleNode(databaseMetaData);
				string platformName = null;
				if( connNode != null )
					platformName = CatalogNodeReader.ReadPlatform(connNode);
				if( platformName != null )
					detailsObj.setDBPlatform(CatalogNodeReader.ParsePlatform(platformName));
			}

			string schemaCol;
			string nameCol;
			GetObjectColumnNames(type, detailsObj.getDBPlatform(), out schemaCol, out nameCol);
			string schemaQuote = "\"";
			string nameQuote = "\"";
			if( schema.IndexOf("\"") >= 0 ) schemaQuote = "'";
			if( name.IndexOf("\"") >= 0 ) nameQuote = "'";

			string objContainerXPath = databaseMetaData + "/" + type.ToString() + "S/" + type.ToString()
				+ "[" + schemaCol
				+ "=" + schemaQuote + schema + schemaQuote
				+ " and " + nameCol
				+ "=" + nameQuote + name + nameQuote
				+ "]"; 
			
			XmlNode xFound= cacheDocument.SelectSingleNode(objContainerXPath);
			if( xFound == null) return res;
			
			XmlAttribute attrib = xFound.Attributes[CacheElem.LOCALSRCDB2.ToString()];
			if( attrib != null && StringHelper.IsNotEmpty(attrib.Value) && File.Exists(attrib.Value))
			{
				res = attrib.Value;			       	
 			}
			
			return res;
		} //getCacheFile
		
		/// <summary>
		/// Writes a routine's source from the server DataSet to a new file in the selected
		/// connection's folder and records its path in the object's LOCALSRCDB2 attribute. Returns
		/// the file path, or null when the DataSet is empty, the object isn't cached, the folder or
		/// file can't be created, or anything throws.
		/// </summary>
		internal string getDDLForCommandBeingProcessed(DataSet ds, ObjectType type, DbPlatformName platform,
			string schema, string name, string specificName)
		{
			string res = null;	
			try
			{
				if ( ds != null && StringHelper.IsNotEmpty(ds.GetXml()))
				{
					string schemaCol = null;
					string nameCol = null;
					GetObjectContainerColumns(type, platform, out schemaCol, out nameCol);
					string schemaQuote = "\"";
					string nameQuote = "\"";
					if( schema.IndexOf("\"") >= 0 ) schemaQuote = "'";
					if( name.IndexOf("\"") >= 0 ) nameQuote = "'";

					string objContainerXPath = databaseMetaData + "/" + type.ToString() + "S/" + type.ToString()
						+ "[" + schemaCol
						+ "=" + schemaQuote + schema + schemaQuote
						+ " and " + nameCol
						+ "=" + nameQuote + name + nameQuote
						+ "]";
					XmlNode objNode = cacheDocument.SelectSingleNode(objContainerXPath);
					if( objNode == null ) return null;

					// The attribute is created when missing and set once the file exists, so a
					// repeated call points the object at the newest file.
					XmlAttribute fileAttrib = objNode.Attributes[CacheElem.LOCALSRCDB2.ToString()];
					if( fileAttrib == null )
					{
						fileAttrib = cacheDocument.CreateAttribute(CacheElem.LOCALSRCDB2.ToString());
						objNode.Attributes.Append(fileAttrib);
					}
					if( !EnsureCacheFolder(true) ) return null;

					// Only procedures and functions get a file type; other kinds pass an empty one
					// to the file helper.
					string fileType = "";
					switch( type )
					{
						case ObjectType.PROCEDURE:
							fileType = CacheElem.SP.ToString();
							break;
						case ObjectType.FUNCTION:
							fileType = CacheElem.UDF.ToString();
							break;
					}

					FileStream fileOut = null;
					// Files go in a subfolder named after the type plus S, e.g.
					// server_files\SAMPLE\PROCEDURES.
					string folder = serverFilesLocation + "\\" + type.ToString() + "S";
					if( !Directory.Exists(folder) )
						Directory.CreateDirectory(folder);
					FileUtil.createUniqueFileRoutine(folder, specificName, name, fileType, out fileOut);		
					if (fileOut == null) return null;

					fileAttrib.Value = fileOut.Name;
					StreamWriter fsHandle = new StreamWriter(fileOut);
					XmlDocument rstTemp = new XmlDocument();
					rstTemp.LoadXml(ds.GetXml());
					// Non-OS390 results carry the source in a TEXT column, OS390 results in
					// CREATESTMT; when neither is found an empty file is still written and its
					// path returned.
					if( platform != DbPlatformName.OS390 )
						objContainerXPath = "/NewDataSet/" + type.ToString() + "/TEXT";
					else
						objContainerXPath = "/NewDataSet/" + type.ToString() + "/CREATESTMT";
					
					XmlNode xFound = rstTemp.SelectSingleNode(objContainerXPath);
					if (xFound != null)
					{
						fsHandle.Write(xFound.InnerText);
					}
					// Closing the writer flushes its buffer into the stream; fileOut.Name stays
					// readable after the stream is closed.
					fsHandle.Close();
					fileOut.Close();
					res = fileOut.Name;
				}
			}
			catch
			{
			}
  			return res;
		} //getDDLForCommandBeingProcessed

		/// <summary>
		/// Uses the same mapping as GetObjectColumnNames.
		/// </summary>
		private void GetObjectContainerColumns(ObjectType type, DbPlatformName platform, out string schemaCol, out string nameCol)
		{
			GetObjectColumnNames(type, platform, out schemaCol, out nameCol);
		}

		/// <summary>
		/// Finds the PROCEDURE element, in any cached connection, whose LOCALSRCDB2 attribute
		/// equals the given file path; returns null for an empty path, no match, or any exception
		/// during the lookup, which is swallowed.
		/// </summary>
		internal XmlNode FindCacheNode( string sourceFileName )
		{
			XmlNode nodeReturn = null;
			try
			{
				if (StringHelper.IsNotEmpty(sourceFileName))
				{
					// Example:
					// DBCONNECTIONS/DBCONNECTION/PROCEDURES/PROCEDURE[@LOCALSRCDB2="C:\f.db2"];
					// only procedures are searched, not functions.
					string objContainerXPath = CacheElem.DBCONNECTIONS.ToString()
						+ "/" + CacheElem.DBCONNECTION.ToString()
						+ "/" + ObjectType.PROCEDURE.ToString() + "S/" + ObjectType.PROCEDURE.ToString()
						+ "[@" + CacheElem.LOCALSRCDB2.ToString()
						+ "=\"" + sourceFileName + "\"]";
					XmlNode oRoot = cacheDocument.SelectSingleNode(objContainerXPath);
					if (oRoot != null)
						nodeReturn = oRoot;
				}
			}
			catch
			{
			}
			return nodeReturn;
		}
		
		/// <summary>
		/// Returns the object's cached DDL wrapped into filterXML by AddDdlContents when filterXML
		/// parses. It returns an empty string when the object or its LOCALDDL attribute is missing,
		/// when the recorded file is gone, or when the file is empty. A gone file also has its
		/// attribute removed, so later calls skip the file check. The bare file path comes back
		/// when filterXML is not XML.
		/// </summary>
		internal string getCacheFile( ObjectType type, string schema, string name, 
			ConnectionSettings detailsObj, string filterXML)
		{
			string res = "";
			string fileName = null;
			string missing = null;
			if( detailsObj.getDBPlatform() == DbPlatformName.UNKNOWN )
			{
				XmlNode connNode = cacheDocument.SelectSingleNode(databaseMetaData);
				string platformName = null;
				if( connNode != null )
					platformName = CatalogNodeReader.ReadPlatform(connNode);
				if( platformName != null )
					detailsObj.setDBPlatform(CatalogNodeReader.ParsePlatform(platformName));
			}

			string schemaCol;
			string nameCol;
			GetObjectColumnNames(type, detailsObj.getDBPlatform(), out schemaCol, out nameCol);
			string schemaQuote = "\"";
			string nameQuote = "\"";
			if( schema.IndexOf("\"") >= 0 ) schemaQuote = "'";
			if( name.IndexOf("\"") >= 0 ) nameQuote = "'";

			string objContainerXPath = databaseMetaData + "/" + type.ToString() + "S/" + type.ToString()
				+ "[" + schemaCol
				+ "=" + schemaQuote + schema + schemaQuote
				+ " and " + nameCol
				+ "=" + nameQuote + name + nameQuote
				+ "]"; 
			
			XmlNode xFound= cacheDocument.SelectSingleNode(objContainerXPath);
			if( xFound == null) return res;
			
			XmlAttribute attrib = xFound.Attributes[CacheElem.LOCALDDL.ToString()];
			if( attrib == null ) return res;

			fileName = attrib.Value;
			if( !File.Exists(fileName) )
			{
				xFound.Attributes.Remove(attrib);
				missing = "";
				return missing;
			}

			XmlDocument filterDoc = null;
			string ddlText = Utilities.ReadFile(fileName);
			if( !XmlHelper.TryLoadXml(filterXML, out filterDoc) )
			{
				res = fileName;
				return res;
			}
			if( !StringHelper.IsNotEmpty(ddlText) ) return res;

			res = AddDdlContents(filterXML, ddlText, type);
			return res;
		} //getCacheFile
		
		/// <summary>
		/// Reads the global objects area: kind 0 returns the whole GLOBALOBJECTS element, kind 1
		/// the OBJECTDATA of the entry named entryName, and any other kind null.
		/// </summary>
		internal string GetXmlByType(int kind, string entryName)
		{
			string res = null;
			if (kind == 0)
				res = GetDocumentXml();
			else if (kind == 1)
				res = GetObjectXmlByName(entryName);
			return res;
		}

		/// <summary>
		/// Returns the names the reader extracts from the attributes-only connection list of
		/// GetCacheXml, or null when the cache has no connections.
		/// </summary>
		public ArrayList GetConnectionNames()
		{
			string cacheXml = GetCacheXml();
			ArrayList names = null;
			if (cacheXml != null && cacheXml.Length != 0)
				names = CatalogNodeReader.ReadConnectionNames(cacheXml);
			return names;
		}

		/// <summary>
		/// Exact, case-sensitive match on the enum member names of the four main types; e.g. table
		/// in lower case yields UNKNOWN.
		/// </summary>
		public void GetObjectType(string typeName, out ObjectType type)
		{
			type = ObjectType.UNKNOWN;
			if (string.Compare(typeName, ObjectType.TABLE.ToString()) == 0)
				type = ObjectType.TABLE;
			if (string.Compare(typeName, ObjectType.VIEW.ToString()) == 0)
				type = ObjectType.VIEW;
			if (string.Compare(typeName, ObjectType.PROCEDURE.ToString()) == 0)
				type = ObjectType.PROCEDURE;
			if (string.Compare(typeName, ObjectType.FUNCTION.ToString()) == 0)
				type = ObjectType.FUNCTION;
		}

		/// <summary>
		/// Case-insensitive match on enum member names; e.g. os390 gives OS390, and unmatched or
		/// null text gives UNKNOWN.
		/// </summary>
		public DbPlatformName ParsePlatformName(string platformName)
		{
			DbPlatformName platform = DbPlatformName.UNKNOWN;
			if (string.Compare(platformName, DbPlatformName.LUW.ToString(), true) == 0)
				platform = DbPlatformName.LUW;
			if (string.Compare(platformName, DbPlatformName.OS390.ToString(), true) == 0)
				platform = DbPlatformName.OS390;
			if (string.Compare(platformName, DbPlatformName.I5OS.ToString(), true) == 0)
				platform = DbPlatformName.I5OS;
			if (string.Compare(platformName, DbPlatformName.VSE.ToString(), true) == 0)
				platform = DbPlatformName.VSE;
			if (string.Compare(platformName, DbPlatformName.VM.ToString(), true) == 0)
				platform = DbPlatformName.VM;
			if (string.Compare(platformName, DbPlatformName.IDS.ToString(), true) == 0)
				platform = DbPlatformName.IDS;
			return platform;
		}
				
		/// <summary>
		/// Maps an object type and platform to the element names that hold its schema and name in
		/// cached rows, which the XPath predicates elsewhere compare. All platforms share the
		/// mapping except that OS390 procedures are named by PROCNAME instead of SPECIFICNAME. An
		/// unknown platform, or a type other than table, view, procedure, function, index and
		/// trigger, leaves both outputs null.
		/// </summary>
		public void GetObjectColumnNames(
			ObjectType objTypeConstName,
			DbPlatformName platformName,
			out String schemaColumn,
			out String nameColumn	)
		{
			schemaColumn = null;
			nameColumn = null;			
			
			switch (platformName)
			{
				case DbPlatformName.I5OS:
				case DbPlatformName.LUW:
				case DbPlatformName.VSE:
				case DbPlatformName.VM:
				case DbPlatformName.IDS:
					if (objTypeConstName == ObjectType.TABLE || objTypeConstName == ObjectType.VIEW)
					{
						schemaColumn = "TABSCHEMA";
						nameColumn = "TABNAME";
					}
					else if (objTypeConstName == ObjectType.PROCEDURE)
					{
						schemaColumn = "PROCSCHEMA";
						nameColumn = "SPECIFICNAME";
					}
					else if (objTypeConstName == ObjectType.FUNCTION)
					{
						schemaColumn = "FUNCSCHEMA";
						nameColumn = "SPECIFICNAME";
					}
					else if (objTypeConstName == ObjectType.INDEX)
					{
						schemaColumn = "INDSCHEMA";
						nameColumn = "INDNAME";
					}
					else if (objTypeConstName == ObjectType.TRIGGER)
					{
						schemaColumn = "TRIGSCHEMA";
						nameColumn = "TRIGNAME";
					}
					break;
				case DbPlatformName.OS390:
					if (objTypeConstName == ObjectType.TABLE || objTypeConstName == ObjectType.VIEW)
					{
						schemaColumn = "TABSCHEMA";
						nameColumn = "TABNAME";
					}
					else if (objTypeConstName == ObjectType.PROCEDURE)
					{
						schemaColumn = "PROCSCHEMA";
						nameColumn = "PROCNAME";
					}
					else if (objTypeConstName == ObjectType.FUNCTION)
					{
						schemaColumn = "FUNCSCHEMA";
						nameColumn = "SPECIFICNAME";
					}
					else if (objTypeConstName == ObjectType.INDEX)
					{
						schemaColumn = "INDSCHEMA";
						nameColumn = "INDNAME";
					}
					else if (objTypeConstName == ObjectType.TRIGGER)
					{
						schemaColumn = "TRIGSCHEMA";
						nameColumn = "TRIGNAME";
					}
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// Returns the OPTIONS390 element of the named connection as XML, or null when the
		/// connection or its options are absent; createConnectionNode adds that element only for
		/// OS390 connections.
		/// </summary>
		internal string GetConnectionOptionsXml(string uniqueID)
		{
			string res = null;
			string aQuote = "\"";
			XmlHelper.cleanForXPath(uniqueID, out aQuote);
			string tgtXPath = cacheRootXPath + "[@DBCONNNAME=" + aQuote + uniqueID + aQuote + "]/"
				+ Options390.OPTIONS390.ToString();
			XmlNode xFound = cacheDocument.SelectSingleNode(tgtXPath);
			if (xFound != null) res = xFound.OuterXml;
			return res;
		}

		/// <summary>
		/// Replaces the connection's OPTIONS390 element with the root of optionsXml. Returns false
		/// when the XML doesn't parse, the connection has no options element to replace, or
		/// anything throws; no options element is created here.
		/// </summary>
		internal bool UpdateConnectionOptions(string uniqueID, string optionsXml)
		{
			bool res = false;
			try
			{
				XmlDocument optionsDoc = new XmlDocument();
				if (XmlHelper.TryLoadXml(optionsXml, out optionsDoc))
				{
					string aQuote = "\"";
					XmlHelper.cleanForXPath(uniqueID, out aQuote);
					string tgtXPath = cacheRootXPath + "[@DBCONNNAME=" + aQuote + uniqueID + aQuote + "]/"
						+ Options390.OPTIONS390.ToString();
					XmlNode oldNode = cacheDocument.SelectSingleNode(tgtXPath);
					if (oldNode != null)
					{
						XmlNode newNode = cacheDocument.ImportNode((XmlNode)optionsDoc.DocumentElement, true);
						if (newNode != null)
						{
							oldNode.ParentNode.ReplaceChild(newNode, oldNode);
							res = true;
						}
					}
				}
			}
			catch (Exception)
			{
				res = false;
			}
			return res;
		}

		/// <summary>
		/// Copies the connection element within the same document and returns its XML: deep false
		/// gives only the element with its attributes, deep true includes all cached objects. The
		/// copy is never attached, so the cache is unchanged.
		/// </summary>
		internal string ExportConnectionXml(string uniqueID, bool deep)
		{
			string res = null;
			string aQuote = "\"";
			XmlHelper.cleanForXPath(uniqueID, out aQuote);
			string tgtXPath = cacheRootXPath + "[@DBCONNNAME=" + aQuote + uniqueID + aQuote + "]";
			XmlNode connNode = cacheDocument.SelectSingleNode(tgtXPath);
			if (connNode != null)
			{
				XmlNode exportNode = cacheDocument.ImportNode(connNode, deep);
				res = exportNode.OuterXml;
			}
			return res;
		}

		/// <summary>
		/// Reads the settings of the named connection without selecting it; settings is null when
		/// the connection is absent.
		/// </summary>
		internal void LoadConnection(string uniqueID, out ConnectionSettings settings)
		{
			string aQuote = "\"";
			XmlHelper.cleanForXPath(uniqueID, out aQuote);
			string tgtXPath = cacheRootXPath + "[@DBCONNNAME=" + aQuote + uniqueID + aQuote + "]";
			settings = null;
			XmlNode connNode = cacheDocument.SelectSingleNode(tgtXPath);
			if (connNode != null) settings = CatalogNodeReader.ReadConnection(connNode);
		}

		/// <summary>
		/// Rewrites the attributes of the connection whose identifier matches settings, dropping
		/// any attribute the writer doesn't set, and returns the element's attributes-only XML;
		/// null when no such connection is cached.
		/// </summary>
		internal string UpdateConnectionXml(ConnectionSettings settings)
		{
			string res = null;
			string aQuote = "\"";
			XmlHelper.cleanForXPath(connectionName, out aQuote);
			string tgtXPath = cacheRootXPath + "[@DBCONNNAME=" + aQuote + settings.getIdentifier() + aQuote + "]";
			XmlNode connNode = cacheDocument.SelectSingleNode(tgtXPath);
			if (connNode != null)
			{
				connNode.Attributes.RemoveAll();
				CatalogNodeReader.WriteConnection(cacheDocument, settings, ref connNode);
				XmlNode exportNode = cacheDocument.ImportNode(connNode, false);
				res = exportNode.OuterXml;
			}
			return res;
		}

		/// <summary>
		/// Performs the same attribute rewrite as UpdateConnectionXml for the connection named
		/// uniqueID, then calls BackupCache; the backup runs only when the connection exists.
		/// </summary>
		internal string SaveConnectionXml(string uniqueID, ConnectionSettings settings)
		{
			string res = null;
			string aQuote = "\"";
			XmlHelper.cleanForXPath(connectionName, out aQuote);
			string tgtXPath = cacheRootXPath + "[@DBCONNNAME=" + aQuote + uniqueID + aQuote + "]";
			XmlNode connNode = cacheDocument.SelectSingleNode(tgtXPath);
			if (connNode != null)
			{
				connNode.Attributes.RemoveAll();
				CatalogNodeReader.WriteConnection(cacheDocument, settings, ref connNode);
				XmlNode exportNode = cacheDocument.ImportNode(connNode, false);
				res = exportNode.OuterXml;
				BackupCache();
			}
			return res;
		}

		/// <summary>
		/// Builds a DBCONNECTIONS document listing every connection element with its attributes but
		/// without children, e.g. two connections give &lt;DBCONNECTIONS&gt;&lt;DBCONNECTION
		/// .../&gt;&lt;DBCONNECTION .../&gt;&lt;/DBCONNECTIONS&gt;; null when the helper finds
		/// nothing.
		/// </summary>
		internal string GetCacheXml()
		{
			string res = XmlHelper.GetNodesXml(cacheDocument, cacheRootXPath);
			if (res == null) return null;

			XmlDocument sourceDoc = new XmlDocument();
			sourceDoc.LoadXml(res);
			XmlDocument outDoc = new XmlDocument();
			XmlElement rootNode = outDoc.CreateElement(CacheElem.DBCONNECTIONS.ToString());
			outDoc.AppendChild((XmlNode)rootNode);
			XmlNode importNode = null;
			if (sourceDoc != null)
			{
				string connTag = CacheElem.DBCONNECTION.ToString();
				// The helper's output is reparsed and only the DBCONNECTION children of its root
				// are copied; ImportNode with deep false drops their object trees.
				XmlNodeList connNodes = sourceDoc.DocumentElement.SelectNodes(connTag);
				if (connNodes != null)
				{
					foreach (XmlNode connNode in connNodes)
					{
						importNode = outDoc.ImportNode(connNode, false);
						rootNode.AppendChild(importNode);
					}
				}
				if (outDoc != null)
					res = outDoc.OuterXml;
			}
			return res;
		}

		/// <summary>
		/// Returns settings for every connection the reader can parse, skipping the rest; null only
		/// when the helper returns no node list.
		/// </summary>
		internal ArrayList GetConnectionList()
		{
			XmlNodeList connNodes = XmlHelper.SelectNodes(cacheDocument, cacheRootXPath);
			ArrayList res = null;
			if (connNodes != null)
			{
				res = new ArrayList();
				foreach (XmlNode connNode in connNodes)
				{
					ConnectionSettings settings = CatalogNodeReader.ReadConnection(connNode);
					if (settings != null) res.Add(settings);
				}
			}
			return res;
		}

		/// <summary>
		/// Works like GetConnectionList, but each connection passes through ConnectionNameResolver.
		/// A connection that comes back with a message is saved back, which also writes a backup.
		/// All messages are concatenated into messages, which stays null when there are none.
		/// </summary>
		internal ArrayList GetConnectionsAndNames(out string messages)
		{
			messages = null;
			XmlNodeList connNodes = XmlHelper.SelectNodes(cacheDocument, cacheRootXPath);
			ArrayList res = null;
			if (connNodes != null)
			{
				res = new ArrayList();
				foreach (XmlNode connNode in connNodes)
				{
					string message = null;
					ConnectionSettings settings = CatalogNodeReader.ReadConnection(connNode);
					ConnectionNameResolver.Resolve(ref settings, ref message);
					if (settings == null) continue;
					res.Add(settings);
					if (StringHelper.IsNotEmpty(message))
					{
						SaveConnectionXml(settings.getIdentifier(), settings);
						messages = messages + message;
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Creates a new connection element in the cache with the given filters, writes the
		/// connection attributes onto it, and returns its attributes-only XML. The element stays in
		/// cacheDocument, so each call adds one more connection.
		/// </summary>
		internal string GetObjectXml(ConnectionSettings connection, ObjectSettings settings)
		{
			XmlNode connectionNode = createConnectionNode(settings, connection);
			CatalogNodeReader.WriteConnection(cacheDocument, connection, ref connectionNode);
			XmlNode exportNode = cacheDocument.ImportNode(connectionNode, false);
			return exportNode.OuterXml;
		}

		/// <summary>
		/// Removes the named connection element, then deletes the server files folder held in
		/// serverFilesLocation, which belongs to the currently selected connection, only when that
		/// connection is the one removed.
		/// </summary>
		internal void RemoveConnection(string uniqueID)
		{
			string aQuote = "\"";
			XmlHelper.cleanForXPath(uniqueID, out aQuote);
			string tgtXPath = cacheRootXPath + "[@DBCONNNAME=" + aQuote + uniqueID + aQuote + "]";
			XmlNode connNode = cacheDocument.SelectSingleNode(tgtXPath);
			if (connNode != null) connNode.ParentNode.RemoveChild(connNode);
			if (uniqueID == connectionName) DeleteCacheFiles();
		}

		/// <summary>
		/// Deletes every file in serverFilesLocation and in its direct subfolders, then removes the
		/// folder tree; a null or missing folder does nothing, and any IO error is swallowed, which
		/// can leave part of the files in place.
		/// </summary>
		internal void DeleteCacheFiles()
		{
			try
			{
				if (serverFilesLocation != null && Directory.Exists(serverFilesLocation))
				{
					foreach (string file in Directory.GetFiles(serverFilesLocation))
						File.Delete(file);
					foreach (string folder in Directory.GetDirectories(serverFilesLocation))
					{
						foreach (string file in Directory.GetFiles(folder))
							File.Delete(file);
					}
					Directory.Delete(serverFilesLocation, true);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Changes the DBCONNNAME attribute of the connection named oldName; nothing happens when
		/// it isn't found, and selection fields such as connectionName keep their values.
		/// </summary>
		internal void SetConnectionName(string oldName, string newName)
		{
			string aQuote = "\"";
			XmlHelper.cleanForXPath(connectionName, out aQuote);
			string tgtXPath = cacheRootXPath + "[@DBCONNNAME=" + aQuote + oldName + aQuote + "]";
			XmlNode connNode = cacheDocument.SelectSingleNode(tgtXPath);
			if (connNode != null) connNode.Attributes[CacheElem.DBCONNNAME.ToString()].Value = newName;
		}

		/// <summary>
		/// Drops cached objects so they are fetched again. For DATABASE, every container of the
		/// selected connection is emptied except its FILTER, and the local server files are
		/// deleted. For other types, only the one matching object element is removed.
		/// </summary>
		internal void UpdateObjectNode(string schema, string name, ObjectType type, string uniqueID)
		{
			ConnectionSettings detailsObj = null;
			LoadConnection(uniqueID, out detailsObj);
			if (type == ObjectType.DATABASE)
			{
				ObjectType[] containerTypes = { ObjectType.TABLE, ObjectType.VIEW, ObjectType.PROCEDURE,
					ObjectType.FUNCTION, ObjectType.SCHEMA, ObjectType.TABLESPACE };
				foreach (ObjectType containerType in containerTypes)
				{
					string containerXPath = databaseMetaData + "/" + containerType.ToString() + "S";
					XmlNode containerNode = cacheDocument.SelectSingleNode(containerXPath);
					if (containerNode == null) continue;
					XmlNode filterNode = cacheDocument.SelectSingleNode(containerXPath + "/" + CacheElem.FILTER.ToString());
					XmlNode filterCopy = null;
					// ImportNode within the same document makes a detached copy, so the filter
					// survives RemoveAll, which clears the container's attributes, such as
					// REFRESHKEY, and all its children.
					if (filterNode != null) filterCopy = cacheDocument.ImportNode(filterNode, true);
					containerNode.RemoveAll();
					if (filterCopy != null) containerNode.AppendChild(filterCopy);
				}
				DeleteCacheFiles();
				return;
			}

			string schemaCol = null;
			string nameCol = null;
			// The platform in detailsObj, filled from the cached connection when unknown, picks
			// the column names for the predicate.
			if (detailsObj.getDBPlatform() == DbPlatformName.UNKNOWN)
			{
				XmlNode connNode = cacheDocument.SelectSingleNode(databaseMetaData);
				string platformName = null;
				if (connNode != null)
					platformName = CatalogNodeReader.ReadPlatform(connNode);
				if (platformName != null && platformName.Length != 0)
					detailsObj.setDBPlatform(CatalogNodeReader.ParsePlatform(platformName));
			}
			GetObjectColumnNames(type, detailsObj.getDBPlatform(), out schemaCol, out nameCol);
			string schemaQuote = "\"";
			string nameQuote = "\"";
			if (schema.IndexOf("\"") >= 0) schemaQuote = "'";
			if (name.IndexOf("\"") >= 0) nameQuote = "'";

			string objContainerXPath = databaseMetaData + "/" + type.ToString() + "S/" + type.ToString()
				+ "[" + schemaCol + "=" + schemaQuote + schema + schemaQuote
				+ " and " + nameCol + "=" + nameQuote + name + nameQuote
				+ " ]";
			XmlNode objNode = cacheDocument.SelectSingleNode(objContainerXPath);
			if (objNode != null) objNode.ParentNode.RemoveChild(objNode);
		}

		/// <summary>
		/// Removes a child object, for example an index or trigger, cached under a parent object,
		/// matching both on their own schema and name columns.
		/// </summary>
		internal void MoveObjectNode(string schema, string name, ObjectType type, ObjectType parentType,
			ConnectionSettings detailsObj, string parentSchema, string parentName)
		{
			string schemaCol = null;
			string nameCol = null;
			string parentSchemaCol = null;
			string parentNameCol = null;
			if (detailsObj.getDBPlatform() == DbPlatformName.UNKNOWN)
			{
				XmlNode connNode = cacheDocument.SelectSingleNode(databaseMetaData);
				string platformName = null;
				if (connNode != null)
					platformName = CatalogNodeReader.ReadPlatform(connNode);
				if (platformName != null && platformName.Length != 0)
					detailsObj.setDBPlatform(CatalogNodeReader.ParsePlatform(platformName));
			}
			GetObjectColumnNames(parentType, detailsObj.getDBPlatform(), out parentSchemaCol, out parentNameCol);
			GetObjectColumnNames(type, detailsObj.getDBPlatform(), out schemaCol, out nameCol);
			string schemaQuote = "\"";
			string nameQuote = "\"";
			string parentSchemaQuote = "\"";
			string parentNameQuote = "\"";
			if (schema.IndexOf("\"") >= 0) schemaQuote = "'";
			if (name.IndexOf("\"") >= 0) nameQuote = "'";
			if (parentSchema.IndexOf("\"") >= 0) parentSchemaQuote = "'";
			if (parentName.IndexOf("\"") >= 0) parentNameQuote = "'";

			// Example: .../TABLES/TABLE[TABSCHEMA="S" and TABNAME="T"]/INDEXS/INDEX[INDSCHEMA="S"
			// and INDNAME="I" ]; each container name is the type name plus S.
			string objContainerXPath = databaseMetaData + "/" + parentType.ToString() + "S/" + parentType.ToString()
				+ "[" + parentSchemaCol + "=" + parentSchemaQuote + parentSchema + parentSchemaQuote
				+ " and " + parentNameCol + "=" + parentNameQuote + parentName + parentNameQuote
				+ "]/" + type.ToString() + "S/" + type.ToString()
				+ "[" + schemaCol + "=" + schemaQuote + schema + schemaQuote
				+ " and " + nameCol + "=" + nameQuote + name + nameQuote
				+ " ]";
			XmlNode objNode = cacheDocument.SelectSingleNode(objContainerXPath);
			if (objNode != null) objNode.ParentNode.RemoveChild(objNode);
		}

		/// <summary>
		/// Returns the filter of the selected connection for a type. DATABASE and SCHEMA read the
		/// connection-level FILTER, other types the FILTER inside their container, and default
		/// settings are returned when none is cached.
		/// </summary>
		internal ObjectSettings GetObjectSettings(ObjectType type)
		{
			string filterXPath = null;
			XmlNode filterNode = null;
			if (type == ObjectType.DATABASE || type == ObjectType.SCHEMA)
				filterXPath = databaseMetaData + "/" + CacheElem.FILTER.ToString();
			else
				filterXPath = databaseMetaData + "/" + type.ToString() + "S/" + CacheElem.FILTER.ToString();
			filterNode = cacheDocument.SelectSingleNode(filterXPath);
			ObjectSettings settings = new ObjectSettings();
			if (filterNode != null)
				settings = CatalogNodeReader.ReadSettings(filterNode);
			return settings;
		}

		/// <summary>
		/// Swaps the matching FILTER for a new one written from settings; when no FILTER exists,
		/// nothing is added.
		/// </summary>
		internal void ReplaceObjectNode(ObjectType type, ObjectSettings settings)
		{
			XmlNode filterNode = null;
			string filterXPath = null;
			if (type == ObjectType.DATABASE || type == ObjectType.SCHEMA)
				filterXPath = databaseMetaData + "/" + CacheElem.FILTER.ToString();
			else
				filterXPath = databaseMetaData + "/" + type.ToString() + "S/" + CacheElem.FILTER.ToString();
			filterNode = cacheDocument.SelectSingleNode(filterXPath);
			if (filterNode == null) return;
			XmlNode newNode = null;
			addOptions390Node(settings, ref newNode);
			filterNode.ParentNode.ReplaceChild(newNode, filterNode);
		}

		/// <summary>
		/// Creates the application-data cache folder and its fixed subfolders one level at a time.
		/// With includeConnection it also creates server_files and, when a connection is selected,
		/// that connection's file-friendly folder. Returns false only when no application-data
		/// location is known; directory errors propagate as exceptions.
		/// </summary>
		internal bool EnsureCacheFolder(bool includeConnection)
		{
			string location = FileUtil.getAppDataLocation();
			if (location == null || location.Length == 0)
				return false;
			if (!Directory.Exists(location))
				Directory.CreateDirectory(location);
			location += "\\IBM";
			if (!Directory.Exists(location))
				Directory.CreateDirectory(location);
			location += "\\vsnet2005";
			if (!Directory.Exists(location))
				Directory.CreateDirectory(location);
			if (!includeConnection)
				return true;
			location += "\\server_files";
			if (!Directory.Exists(location))
				Directory.CreateDirectory(location);
			if (!StringHelper.IsNotEmpty(connectionName))
				return true;
			string folderName = connectionName;
			FileUtil.fixNameToFileFriendly(ref folderName);
			location = location + "\\" + folderName;
			if (!Directory.Exists(location))
				Directory.CreateDirectory(location);
			return true;
		}

		/// <summary>
		/// Returns the same connection XPath that FindConnectionSettings builds; GetConnectionXPath
		/// below gives an identical result.
		/// </summary>
		internal string BuildConnectionXPath(string uniqueID)
		{
			string aQuote = "\"";
			XmlHelper.cleanForXPath(uniqueID, out aQuote);
			return cacheRootXPath + "[@DBCONNNAME=" + aQuote + uniqueID + aQuote + "]";
		}

		/// <summary>
		/// Writes platform and version onto the node at xPath through the reader; no effect when
		/// the path matches nothing.
		/// </summary>
		internal void SetPlatformVersion(string xPath, DbPlatformName platform, DbPlatformVersion version)
		{
			XmlNode connNode = cacheDocument.SelectSingleNode(xPath);
			if (connNode != null)
				CatalogNodeReader.WritePlatform(cacheDocument, platform.ToString(), version.ToString(), ref connNode);
		}

		internal string GetConnectionXPath(string uniqueID)
		{
			string aQuote = "\"";
			XmlHelper.cleanForXPath(uniqueID, out aQuote);
			return cacheRootXPath + "[@DBCONNNAME=" + aQuote + uniqueID + aQuote + "]";
		}

		/// <summary>
		/// Merges the DataSet a server task returned into the cache and returns a DbObjectInfo
		/// describing what changed. It returns null when nothing was produced or a required value
		/// is missing. A ConnectionTask first records its platform and version on its connection.
		/// The task kind then picks the handler by the task class it casts to. Refreshed elements
		/// get a REFRESHKEY from ServerKeyProvider.
		/// </summary>
		internal DbObjectInfo ProcessResult(ServerTask task, DataSet result)
		{
			trace.Enter("ProcessResult", TraceLog.TraceLevel.Function, 1, "CacheUtil.cs", 10);
			trace.Data(12, result.GetXml());
			XmlDocument resultDoc = new XmlDocument();
			resultDoc.LoadXml(result.GetXml());
			string xPath = null;
			ObjectType objType = ObjectType.UNKNOWN;
			ObjectType parentType;
			string parentName = null;
			string parentSchema = null;
			string schema = null;
			string name = null;
			string resultXml = null;
			DbObjectInfo info = null;
			string optionsXml = null;
			DbPlatformName platform = DbPlatformName.UNKNOWN;
			ConnectionTask connTask = task as ConnectionTask;
			string connName = null;
			string schemaCol;
			string nameCol;
			XmlNode objNode;
			bool failed;
			string schemaQuote;
			string nameQuote;

			if (connTask != null)
			{
				connName = connTask.GetConnectionName();
				// A connection task without a name ends processing with null.
				if (!StringHelper.IsNotEmpty(connName)) return null;
				platform = connTask.GetPlatform();
				// The connection's platform and version are written only when the platform is
				// known.
				if (connTask.GetPlatform() != DbPlatformName.UNKNOWN)
					SetPlatformVersion(GetConnectionXPath(connName), connTask.GetPlatform(), connTask.GetPlatformVersion());
			}

			objNode = null;
			failed = true;
			schemaQuote = "\"";
			nameQuote = "\"";
			switch (task.GetTaskKind())
			{
				// SourceTask: writes the routine source to a new file, records it in LOCALSRCDB2
				// on the cached object, and reports the file path.
				case 3:
				{
					SourceTask sourceTask = (SourceTask)task;
					objType = sourceTask.GetObjectType();
					schema = sourceTask.GetSchema();
					name = sourceTask.GetName();
					GetObjectColumnNames(objType, platform, out schemaCol, out nameCol);
					schemaQuote = "\"";
					nameQuote = "\"";
					if (schema.IndexOf("\"") >= 0) schemaQuote = "'";
					if (name.IndexOf("\"") >= 0) nameQuote = "'";
					xPath = GetConnectionXPath(connName) + "/" + objType.ToString() + "S/" + objType.ToString()
						+ "[" + schemaCol + "=" + schemaQuote + schema + schemaQuote
						+ " and " + nameCol + "=" + nameQuote + name + nameQuote + "]";
					XmlNode sourceNode = cacheDocument.SelectSingleNode(xPath);
					if (sourceNode == null) break;
					XmlAttribute fileAttrib = sourceNode.Attributes[CacheElem.LOCALSRCDB2.ToString()];
					if (fileAttrib == null)
					{
						fileAttrib = cacheDocument.CreateAttribute(CacheElem.LOCALSRCDB2.ToString());
						sourceNode.Attributes.Append(fileAttrib);
					}
					// The cache folder is created through FileUtil for connName, while the file
					// itself goes under serverFilesLocation of the selected connection.
					if (!FileUtil.createCacheLocation(true, connName)) return null;
					string fileType = "";
					switch (objType)
					{
						case ObjectType.PROCEDURE:
							fileType = CacheElem.SP.ToString();
							break;
						case ObjectType.FUNCTION:
							fileType = CacheElem.UDF.ToString();
							break;
					}
					FileStream fileOut = null;
					string folder = serverFilesLocation + "\\" + objType.ToString() + "S";
					if (!Directory.Exists(folder))
						Directory.CreateDirectory(folder);
					string specificName = sourceTask.GetSpecificName();
					// Without a specific name, the object name is used for both name arguments of
					// the file helper.
					if (!StringHelper.IsNotEmpty(specificName))
						FileUtil.createUniqueFileRoutine(folder, name, name, fileType, out fileOut);
					else
						FileUtil.createUniqueFileRoutine(folder, specificName, name, fileType, out fileOut);
					if (fileOut == null) break;
					fileAttrib.Value = fileOut.Name;
					StreamWriter fsHandle = new StreamWriter(fileOut);
					XmlDocument ddlDoc = new XmlDocument();
					if (result != null)
					{
						ddlDoc.LoadXml(result.GetXml());
						if (platform != DbPlatformName.OS390)
							xPath = "/NewDataSet/" + objType.ToString() + "/TEXT";
						else
							xPath = "/NewDataSet/" + objType.ToString() + "/CREATESTMT";
						XmlNode textNode = ddlDoc.SelectSingleNode(xPath);
						if (textNode != null)
						{
							// resultXml becomes the file path only when source text was found, so
							// an empty result produces no DbObjectInfo.
							resultXml = textNode.InnerText;
							fsHandle.Write(resultXml);
							resultXml = fileOut.Name;
						}
					}
					fsHandle.Close();
					fileOut.Close();
					break;
				}
				// DdlTask: generated DDL is written to a new file recorded in LOCALDDL. The
				// platform is set to LUW here, which picks the LUW column names and the DDLOUTPUT
				// result path.
				case 4:
				{
					DdlTask ddlTask = (DdlTask)task;
					objType = ddlTask.GetObjectType();
					schema = ddlTask.GetSchema();
					name = ddlTask.GetName();
					platform = DbPlatformName.LUW;
					optionsXml = ddlTask.GetOptionsXml();
					GetObjectColumnNames(objType, platform, out schemaCol, out nameCol);
					// Types without a column mapping end processing with null.
					if (!StringHelper.IsNotEmpty(schemaCol)) return null;
					if (!StringHelper.IsNotEmpty(nameCol)) return null;
					schemaQuote = "\"";
					nameQuote = "\"";
					if (schema.IndexOf("\"") >= 0) schemaQuote = "'";
					if (name.IndexOf("\"") >= 0) nameQuote = "'";
					xPath = databaseMetaData + "/" + objType.ToString() + "S/" + objType.ToString()
						+ "[" + schemaCol + "=" + schemaQuote + schema + schemaQuote
						+ " and " + nameCol + "=" + nameQuote + name + nameQuote + "]";
					if (cacheDocument == null) break;
					XmlNode ddlNode = cacheDocument.SelectSingleNode(xPath);
					if (ddlNode == null) break;
					XmlAttribute ddlAttrib = ddlNode.Attributes[CacheElem.LOCALDDL.ToString()];
					if (ddlAttrib == null)
					{
						ddlAttrib = cacheDocument.CreateAttribute(CacheElem.LOCALDDL.ToString());
						ddlNode.Attributes.Append(ddlAttrib);
					}
					if (!FileUtil.createCacheLocation(true, connectionName)) return null;
					string filePrefix = "";
					// Tables and views get their own file prefixes; any other type passes an empty
					// prefix.
					if (string.Compare(objType.ToString(), ObjectType.TABLE.ToString(), false) == 0)
						filePrefix = "ibmdbtbl";
					else if (string.Compare(objType.ToString(), ObjectType.VIEW.ToString(), false) == 0)
						filePrefix = "ibmdbvw";
					if (!StringHelper.IsNotEmpty(serverFilesLocation)) break;
					string folder = serverFilesLocation + "\\" + objType.ToString() + "S";
					if (!Directory.Exists(folder))
						Directory.CreateDirectory(folder);
					XmlDocument ddlDoc = new XmlDocument();
					if (result == null) break;
					if (!XmlHelper.TryLoadXml(result.GetXml(), out ddlDoc)) break;
					if (platform != DbPlatformName.OS390)
						xPath = "/NewDataSet/DDLOUTPUT/DDLOUTPUT";
					else
						xPath = "/NewDataSet/" + objType.ToString() + "/CREATESTMT";
					XmlNode ddlOutput = ddlDoc.SelectSingleNode(xPath);
					if (ddlOutput == null) break;
					resultXml = ddlOutput.InnerText;
					FileStream fileOut = null;
					FileUtil.createUniqueFile(folder, objType, filePrefix, out fileOut);
					if (fileOut == null) break;
					ddlAttrib.Value = fileOut.Name;
					string ddlText = resultXml;
					// With no options XML the result is the file path; otherwise it is the options
					// document with the DDL text, type and connection element appended. The file
					// always receives the raw DDL.
					if (optionsXml == null || optionsXml.Length == 0)
						resultXml = fileOut.Name;
					else
						resultXml = AddDdlContents(optionsXml, ddlText, objType);
					StreamWriter fsHandle = new StreamWriter(fileOut);
					fsHandle.Write(ddlText);
					fsHandle.Close();
					fileOut.Close();
					break;
				}
				// GlobalObjectsTask: kind 0 rebuilds the whole GLOBALOBJECTS area from the task's
				// objects, and kind 1 replaces one entry's data; resultXml is whatever XML those
				// builders return.
				case 5:
				{
					GlobalObjectsTask globalTask = (GlobalObjectsTask)task;
					int kind = globalTask.GetKind();
					string entryName = "";
					string cacheXml = "";
					if (kind == 0)
					{
						ArrayList objects = globalTask.Objects;
						cacheXml = BuildCacheXml(objects);
					}
					else if (kind == 1)
					{
						ArrayList entries = globalTask.Entries;
						entryName = globalTask.GetEntryName();
						cacheXml = UpdateCacheXml(entryName, entries);
					}
					// The folder check comes after the document change, so the cache is updated
					// even when null is returned.
					if (!EnsureCacheFolder(false)) return null;
					resultXml = cacheXml;
					break;
				}
				// RoutineTask: the result rows replace the content of the DETAILS child of the
				// matching routine, creating that child when missing, and the whole routine
				// element is returned.
				case 6:
				{
					RoutineTask routineTask = (RoutineTask)task;
					objType = routineTask.GetObjectType();
					schema = routineTask.GetSchema();
					name = routineTask.GetName();
					GetObjectColumnNames(objType, platform, out schemaCol, out nameCol);
					schemaQuote = "\"";
					nameQuote = "\"";
					if (schema.IndexOf("\"") >= 0) schemaQuote = "'";
					if (name.IndexOf("\"") >= 0) nameQuote = "'";
					xPath = GetConnectionXPath(connName) + "/" + objType.ToString() + "S/" + objType.ToString()
						+ "[" + schemaCol + "=" + schemaQuote + schema + schemaQuote
						+ " and " + nameCol + "=" + nameQuote + name + nameQuote + "]";
					// failed records an exception from SelectSingleNode; a miss or an exception
					// ends the case with no result.
					failed = false;
					try
					{
						objNode = cacheDocument.SelectSingleNode(xPath);
					}
					catch
					{
						failed = true;
					}
					if (objNode == null) break;
					if (failed) break;
					xPath = xPath + "/" + CacheElem.DETAILS.ToString();
					XmlNode detailsNode = cacheDocument.SelectSingleNode(xPath);
					if (detailsNode == null)
					{
						XmlElement newDetails = cacheDocument.CreateElement(CacheElem.DETAILS.ToString());
						objNode.AppendChild((XmlNode)newDetails);
						detailsNode = newDetails;
					}
					else
					{
						// RemoveAll also drops the old REFRESHKEY attribute, which is added back
						// below.
						detailsNode.RemoveAll();
					}
					XmlAttribute keyAttrib = cacheDocument.CreateAttribute(CacheElem.REFRESHKEY.ToString());
					keyAttrib.Value = ServerKeyProvider.GetKey();
					detailsNode.Attributes.Append(keyAttrib);
					foreach (XmlNode row in resultDoc.DocumentElement.ChildNodes)
					{
						XmlNode imported = cacheDocument.ImportNode(row, true);
						if (imported != null) detailsNode.AppendChild(imported);
					}
					resultXml = objNode.OuterXml;
					break;
				}
				// ChildObjectTask: for indexes and triggers the rows replace the child container
				// under the parent object; for other types the connection-level container is
				// refilled, keeping its FILTER.
				case 7:
				{
					ChildObjectTask childTask = (ChildObjectTask)task;
					objType = childTask.GetObjectType();
					if (objType == ObjectType.INDEX || objType == ObjectType.TRIGGER)
					{
						parentType = childTask.GetParentType();
						parentName = childTask.GetParentName();
						parentSchema = childTask.GetParentSchema();
						if (resultDoc == null) break;
						if (resultDoc.DocumentElement == null) break;
						// Parent columns come from ConnectionNameResolver; the parent predicate
						// always uses double quotes and lists name before schema.
						ConnectionNameResolver.GetColumnNames(parentType, platform, out schemaCol, out nameCol);
						if (!StringHelper.IsNotEmpty(parentSchema)) return null;
						if (!StringHelper.IsNotEmpty(parentName)) return null;
						if (!StringHelper.IsNotEmpty(schemaCol)) return null;
						if (!StringHelper.IsNotEmpty(nameCol)) return null;
						string parentXPath = GetConnectionXPath(connName) + "/" + parentType.ToString() + "S/" + parentType.ToString()
							+ "[" + nameCol + "=\"" + parentName + "\" and " + schemaCol + "=\"" + parentSchema + "\"]";
						xPath = parentXPath + "/" + objType.ToString() + "S";
						objNode = cacheDocument.SelectSingleNode(xPath);
						if (objNode != null)
						{
							// Clearing removes rows, attributes and any FILTER, so the container
							// ends with only the new rows and a fresh REFRESHKEY.
							objNode.RemoveAll();
							XmlAttribute keyAttrib = cacheDocument.CreateAttribute(CacheElem.REFRESHKEY.ToString());
							keyAttrib.Value = ServerKeyProvider.GetKey();
							objNode.Attributes.Append(keyAttrib);
							foreach (XmlNode row in resultDoc.DocumentElement.ChildNodes)
							{
								XmlNode imported = cacheDocument.ImportNode(row, true);
								if (imported != null) objNode.AppendChild(imported);
							}
							objNode = cacheDocument.SelectSingleNode(xPath);
						}
						else
						{
							// With no container yet, a new one named type plus S, e.g. INDEXS, is
							// built with the rows and key and attached to the parent; a missing
							// parent leaves the cache unchanged with no result.
							XmlNode parentNode = cacheDocument.SelectSingleNode(parentXPath);
							if (parentNode != null)
							{
								XmlElement container = cacheDocument.CreateElement(objType.ToString() + "S");
								XmlAttribute keyAttrib = cacheDocument.CreateAttribute(CacheElem.REFRESHKEY.ToString());
								keyAttrib.Value = ServerKeyProvider.GetKey();
								container.Attributes.Append(keyAttrib);
								foreach (XmlNode row in resultDoc.DocumentElement.ChildNodes)
								{
									XmlNode imported = cacheDocument.ImportNode(row, true);
									if (imported != null) container.AppendChild(imported);
								}
								parentNode.AppendChild((XmlNode)container);
								objNode = cacheDocument.SelectSingleNode(xPath);
							}
						}
						if (objNode != null) resultXml = objNode.OuterXml;
					}
					else
					{
						xPath = GetConnectionXPath(connName) + "/" + objType.ToString() + "S";
						// The FILTER is copied before RemoveAll so it can be put back as the
						// container's first child.
						XmlNode filterNode = cacheDocument.SelectSingleNode(xPath + "/FILTER");
						XmlNode filterCopy = null;
						if (filterNode != null) filterCopy = cacheDocument.ImportNode(filterNode, true);
						objNode = cacheDocument.SelectSingleNode(xPath);
						if (objNode == null) break;
						// Before routine rows are dropped, the local source files their
						// LOCALSRCDB2 attributes point at are deleted, so the refresh leaves no
						// files behind for routines no longer listed.
						if (objType == ObjectType.PROCEDURE || objType == ObjectType.FUNCTION)
						{
							XmlNode cachedNode = objNode.FirstChild;
							while (cachedNode != null)
							{
								if (string.Compare(cachedNode.Name, CacheElem.FILTER.ToString()) != 0)
								{
									XmlAttribute fileAttrib = cachedNode.Attributes[CacheElem.LOCALSRCDB2.ToString()];
									if (fileAttrib != null)
									{
										string fileName = cachedNode.Attributes[CacheElem.LOCALSRCDB2.ToString()].Value;
										if (fileName != null && fileName.Length != 0 && File.Exists(fileName))
											File.Delete(fileName);
									}
								}
								cachedNode = cachedNode.NextSibling;
							}
						}
						objNode.RemoveAll();
						objNode.AppendChild(filterCopy);
						foreach (XmlNode row in resultDoc.DocumentElement.ChildNodes)
						{
							XmlNode imported = cacheDocument.ImportNode(row, true);
							objNode.AppendChild(imported);
						}
						XmlAttribute keyAttrib = cacheDocument.CreateAttribute(CacheElem.REFRESHKEY.ToString());
						keyAttrib.Value = ServerKeyProvider.GetKey();
						objNode.Attributes.Append(keyAttrib);
						resultXml = objNode.OuterXml;
					}
					break;
				}
				// DependencyTask: refreshes one object from the server rows. Indexes and triggers
				// are located under the parent named in the task's create-info XML, while other
				// types are replaced at connection level.
				case 8:
				{
					DependencyTask depTask = (DependencyTask)task;
					objType = depTask.GetObjectType();
					schema = depTask.GetSchema();
					name = depTask.GetName();
					string createInfoXml = depTask.GetCreateInfoXml();
					string invObjType = "";
					GetObjectColumnNames(objType, platform, out schemaCol, out nameCol);
					schemaQuote = "\"";
					nameQuote = "\"";
					if (schema.IndexOf("\"") >= 0) schemaQuote = "'";
					if (name.IndexOf("\"") >= 0) nameQuote = "'";
					if (objType == ObjectType.INDEX || objType == ObjectType.TRIGGER)
					{
						XmlDocument createInfoDoc = new XmlDocument();
						if (!XmlHelper.TryLoadXml(createInfoXml, out createInfoDoc)) break;
						if (createInfoDoc.DocumentElement == null) break;
						// The create info must have a root element named after the object type,
						// e.g. INDEX, with a CREATEINFO child; the root's INV_OBJTYPE,
						// INV_OBJSCHEMA and INV_OBJNAME attributes name the parent object.
						XmlNode createInfo = createInfoDoc.DocumentElement.SelectSingleNode("CREATEINFO");
						XmlNode invalidNode = null;
						if (createInfo != null)
							invalidNode = createInfoDoc.SelectSingleNode(objType.ToString());
						if (createInfo == null) return null;
						if (invalidNode == null) return null;
						if (invalidNode.Attributes.Count == 0) break;
						XmlHelper.GetAttribute(invalidNode, "INV_OBJTYPE", out invObjType);
						XmlHelper.GetAttribute(invalidNode, "INV_OBJSCHEMA", out parentSchema);
						XmlHelper.GetAttribute(invalidNode, "INV_OBJNAME", out parentName);
						parentType = CatalogNodeReader.ParseObjectType(invObjType);
						string parentSchemaCol = "";
						string parentNameCol = "";
						GetObjectColumnNames(parentType, platform, out parentSchemaCol, out parentNameCol);
						if (!StringHelper.IsNotEmpty(parentSchemaCol)) return null;
						if (!StringHelper.IsNotEmpty(parentNameCol)) return null;
						string parentXPath = GetConnectionXPath(connName) + "/" + parentType.ToString() + "S/" + parentType.ToString()
							+ "[" + parentNameCol + "=\"" + parentName + "\" and " + parentSchemaCol + "=\"" + parentSchema + "\"]";
						string objXPath = parentXPath + "/" + objType.ToString() + "S/" + objType.ToString()
							+ "[" + schemaCol + "=" + schemaQuote + schema + schemaQuote
							+ " and " + nameCol + "=" + nameQuote + name + nameQuote + "]";
						if (cacheDocument == null) return null;
						objNode = cacheDocument.SelectSingleNode(objXPath);
						// A cached child is replaced by the first result row only, which then
						// carries a fresh REFRESHKEY.
						if (objNode != null)
						{
							objNode.RemoveAll();
							if (resultDoc == null) return null;
							if (resultDoc.DocumentElement == null) return null;
							if (resultDoc.DocumentElement.ChildNodes.Count == 0) return null;
							XmlNode first = resultDoc.DocumentElement.ChildNodes.Item(0);
							if (first == null) break;
							XmlNode imported = cacheDocument.ImportNode(first, true);
							if (imported != null)
								objNode.ParentNode.ReplaceChild(imported, objNode);
							XmlAttribute keyAttrib = cacheDocument.CreateAttribute(CacheElem.REFRESHKEY.ToString());
							keyAttrib.Value = ServerKeyProvider.GetKey();
							imported.Attributes.Append(keyAttrib);
							resultXml = imported.OuterXml;
						}
						else
						{
							// When the child isn't cached, an existing container only has its
							// REFRESHKEY renewed while the rows are appended to the parent
							// element; without a container, a new one holding the rows is added to
							// the parent.
							objNode = cacheDocument.SelectSingleNode(parentXPath);
							if (objNode == null) break;
							xPath = parentXPath + "/" + objType.ToString() + "S";
							XmlNode containerNode = cacheDocument.SelectSingleNode(xPath);
							if (containerNode != null)
							{
								foreach (XmlAttribute attrib in containerNode.Attributes)
								{
									if (string.Compare(attrib.Name, CacheElem.REFRESHKEY.ToString(), false) == 0)
										attrib.InnerText = ServerKeyProvider.GetKey();
								}
								foreach (XmlNode row in resultDoc.DocumentElement.ChildNodes)
								{
									XmlNode imported = cacheDocument.ImportNode(row, true);
									if (imported != null)
									{
										objNode.AppendChild(imported);
										resultXml = imported.OuterXml;
									}
								}
							}
							else
							{
								XmlElement container = cacheDocument.CreateElement(objType.ToString() + "S");
								XmlAttribute keyAttrib = cacheDocument.CreateAttribute(CacheElem.REFRESHKEY.ToString());
								keyAttrib.Value = ServerKeyProvider.GetKey();
								container.Attributes.Append(keyAttrib);
								foreach (XmlNode row in resultDoc.DocumentElement.ChildNodes)
								{
									XmlNode imported = cacheDocument.ImportNode(row, true);
									if (imported != null) container.AppendChild(imported);
								}
								objNode.AppendChild((XmlNode)container);
								resultXml = container.OuterXml;
							}
						}
					}
					else
					{
						failed = false;
						xPath = GetConnectionXPath(connName) + "/" + objType.ToString() + "S/" + objType.ToString()
							+ "[" + schemaCol + "=" + schemaQuote + schema + schemaQuote
							+ " and " + nameCol + "=" + nameQuote + name + nameQuote + "]";
						try
						{
							objNode = cacheDocument.SelectSingleNode(xPath);
						}
						catch
						{
							failed = true;
						}
						if (failed) break;
						if (objNode != null)
						{
							// For tables and views, the cached INDEXS and TRIGGERS are cloned
							// before the element is cleared and attached to the new element, so a
							// refresh keeps them.
							if (objType == ObjectType.TABLE || objType == ObjectType.VIEW)
							{
								XmlNode indexes = null;
								XmlNode found = cacheDocument.SelectSingleNode(xPath + "/INDEXS");
								if (found != null) indexes = found.Clone();
								XmlNode triggers = null;
								found = cacheDocument.SelectSingleNode(xPath + "/TRIGGERS");
								if (found != null) triggers = found.Clone();
								objNode.RemoveAll();
								if (resultDoc == null) return null;
								if (resultDoc.DocumentElement == null) return null;
								if (resultDoc.DocumentElement.ChildNodes.Count == 0) return null;
								XmlNode first = resultDoc.DocumentElement.ChildNodes.Item(0);
								if (first == null) break;
								XmlNode imported = cacheDocument.ImportNode(first, true);
								if (imported == null) break;
								if (indexes != null) imported.AppendChild(indexes);
								if (triggers != null) imported.AppendChild(triggers);
								if (objNode != null && objNode.ParentNode != null)
									objNode.ParentNode.ReplaceChild(imported, objNode);
								XmlAttribute keyAttrib = cacheDocument.CreateAttribute(CacheElem.REFRESHKEY.ToString());
								keyAttrib.Value = ServerKeyProvider.GetKey();
								imported.Attributes.Append(keyAttrib);
								resultXml = imported.OuterXml;
							}
							else
							{
								objNode.RemoveAll();
								XmlNode first = resultDoc.DocumentElement.ChildNodes.Item(0);
								if (first == null) break;
								XmlNode imported = cacheDocument.ImportNode(first, true);
								if (imported == null) break;
								if (objNode == null) break;
								if (objNode.ParentNode == null) break;
								objNode.ParentNode.ReplaceChild(imported, objNode);
								XmlAttribute keyAttrib = cacheDocument.CreateAttribute(CacheElem.REFRESHKEY.ToString());
								keyAttrib.Value = ServerKeyProvider.GetKey();
								imported.Attributes.Append(keyAttrib);
								resultXml = imported.OuterXml;
							}
						}
						else
						{
							// When the object isn't cached yet, the first row is appended to the
							// connection-level container with a fresh key; any further rows are
							// ignored.
							xPath = GetConnectionXPath(connName) + "/" + objType.ToString() + "S";
							objNode = cacheDocument.SelectSingleNode(xPath);
							if (objNode == null) break;
							XmlNode first = resultDoc.DocumentElement.ChildNodes.Item(0);
							if (first == null) break;
							XmlNode imported = cacheDocument.ImportNode(first, true);
							if (imported == null) break;
							objNode.AppendChild(imported);
							XmlAttribute keyAttrib = cacheDocument.CreateAttribute(CacheElem.REFRESHKEY.ToString());
							keyAttrib.Value = ServerKeyProvider.GetKey();
							imported.Attributes.Append(keyAttrib);
							resultXml = imported.OuterXml;
						}
					}
					break;
				}
				// This task kind changes nothing and yields no result.
				case 9:
					break;
				// ObjectDetailsTask: each row is matched to its cached object by the schema and
				// name columns and stored in that object's DETAILS.
				case 10:
				{
					trace.Info(14, "GET_SERVEROBJECTSDETAILS");
					objType = ((ObjectDetailsTask)task).GetObjectType();
					GetObjectColumnNames(objType, platform, out schemaCol, out nameCol);
					// The first pass empties the DETAILS of every object named in the result, so
					// the second pass can append several rows for one object without wiping
					// earlier ones.
					foreach (XmlNode row in resultDoc.DocumentElement.ChildNodes)
					{
						failed = false;
						// Columns are found by element name; a row lacking them keeps schema and
						// name from the previous row.
						foreach (XmlNode column in row)
						{
							if (column.Name.Equals(schemaCol)) schema = column.InnerText;
							if (column.Name.Equals(nameCol)) name = column.InnerText;
						}
						trace.Info(15, schema + ":" + name);
						schemaQuote = "\"";
						nameQuote = "\"";
						if (schema.IndexOf("\"") >= 0) schemaQuote = "'";
						if (name.IndexOf("\"") >= 0) nameQuote = "'";
						xPath = GetConnectionXPath(connName) + "/" + objType.ToString() + "S/" + objType.ToString()
							+ "[" + schemaCol + "=" + schemaQuote + schema + schemaQuote
							+ " and " + nameCol + "=" + nameQuote + name + nameQuote + "]";
						try
						{
							objNode = cacheDocument.SelectSingleNode(xPath);
						}
						catch
						{
							failed = true;
						}
						if (objNode == null) continue;
						if (failed) continue;
						trace.Data(16, objNode.InnerXml);
						xPath = xPath + "/" + CacheElem.DETAILS.ToString();
						XmlNode detailsNode = cacheDocument.SelectSingleNode(xPath);
						if (detailsNode != null) detailsNode.RemoveAll();
					}
					XmlNode containerNode = null;
					foreach (XmlNode row in resultDoc.DocumentElement.ChildNodes)
					{
						failed = false;
						foreach (XmlNode column in row)
						{
							if (column.Name.Equals(schemaCol)) schema = column.InnerText;
							if (column.Name.Equals(nameCol)) name = column.InnerText;
						}
						trace.Info(15, schema + ":" + name);
						schemaQuote = "\"";
						nameQuote = "\"";
						if (schema.IndexOf("\"") >= 0) schemaQuote = "'";
						if (name.IndexOf("\"") >= 0) nameQuote = "'";
						xPath = GetConnectionXPath(connName) + "/" + objType.ToString() + "S/" + objType.ToString()
							+ "[" + schemaCol + "=" + schemaQuote + schema + schemaQuote
							+ " and " + nameCol + "=" + nameQuote + name + nameQuote + "]";
						try
						{
							objNode = cacheDocument.SelectSingleNode(xPath);
						}
						catch
						{
							failed = true;
						}
						if (objNode == null) continue;
						if (failed) continue;
						containerNode = objNode.ParentNode;
						trace.Data(16, objNode.InnerXml);
						xPath = xPath + "/" + CacheElem.DETAILS.ToString();
						XmlNode detailsNode = cacheDocument.SelectSingleNode(xPath);
						if (detailsNode == null)
						{
							XmlElement newDetails = cacheDocument.CreateElement(CacheElem.DETAILS.ToString());
							objNode.AppendChild((XmlNode)newDetails);
							detailsNode = newDetails;
						}
						// Appending an attribute whose name already exists replaces it, so DETAILS
						// ends with one REFRESHKEY holding the latest key.
						XmlAttribute keyAttrib = cacheDocument.CreateAttribute(CacheElem.REFRESHKEY.ToString());
						keyAttrib.Value = ServerKeyProvider.GetKey();
						detailsNode.Attributes.Append(keyAttrib);
						XmlNode imported = cacheDocument.ImportNode(row, true);
						if (imported != null) detailsNode.AppendChild(imported);
						trace.Data(18, objNode.OuterXml);
					}
					// objNode now holds the lookup for the last row. When that missed, the
					// container of the last matched object is returned; otherwise the last object
					// gets a fresh key and its container is returned.
					if (objNode == null)
					{
						if (containerNode != null)
						{
							resultXml = containerNode.OuterXml;
							if (resultXml != null && resultXml.Length != 0)
								trace.Data(20, resultXml);
						}
					}
					else
					{
						XmlAttribute keyAttrib = cacheDocument.CreateAttribute(CacheElem.REFRESHKEY.ToString());
						keyAttrib.Value = ServerKeyProvider.GetKey();
						objNode.Attributes.Append(keyAttrib);
						resultXml = objNode.ParentNode.OuterXml;
						if (resultXml != null && resultXml.Length != 0)
							trace.Data(20, resultXml);
					}
					// The result covers many objects, so DbObjectInfo gets empty schema and name.
					schema = "";
					name = "";
					break;
				}
				default:
					break;
			}

			// No DbObjectInfo is built unless a handler set resultXml.
			if (resultXml != null)
			{
				info = new DbObjectInfo(resultXml, schema, name, objType, connName, platform);
				trace.Data(23, resultXml);
			}
			trace.Exit(24, 0);
			return info;
		}

		/// <summary>
		/// Appends to the root of xmlString a DDLCONTENTS element with ddlText, a DDL_OBJECTTYPE
		/// element with the type name, and an attributes-only copy of the selected connection
		/// element. Example: &lt;OPTS/&gt; for a table becomes
		/// &lt;OPTS&gt;&lt;DDLCONTENTS&gt;...&lt;/DDLCONTENTS&gt;&lt;DDL_OBJECTTYPE&gt;TABLE&lt;/DDL_OBJECTTYPE&gt;&lt;DBCONNECTION
		/// .../&gt;&lt;/OPTS&gt;. Input that doesn't parse is returned unchanged, and a parsed
		/// document without a root gives null.
		/// </summary>
		public string AddDdlContents(string xmlString, string ddlText, ObjectType type)
		{
			string res = xmlString;
			XmlDocument xmlDoc = new XmlDocument();
			if (XmlHelper.TryLoadXml(xmlString, out xmlDoc))
			{
				if (xmlDoc.DocumentElement == null) return null;
				XmlElement newElement = xmlDoc.CreateElement("DDLCONTENTS");
				// InnerText escapes markup characters, so the DDL is stored as text whatever it
				// contains.
				newElement.InnerText = ddlText;
				xmlDoc.DocumentElement.AppendChild((XmlNode)newElement);
				newElement = xmlDoc.CreateElement("DDL_OBJECTTYPE");
				newElement.InnerText = type.ToString();
				xmlDoc.DocumentElement.AppendChild((XmlNode)newElement);

				string aQuote = "\"";
				XmlHelper.cleanForXPath(connectionName, out aQuote);
				string tgtXPath = cacheRootXPath + "[@DBCONNNAME=" + aQuote + connectionName + aQuote + "]";
				XmlNode connNode = cacheDocument.SelectSingleNode(tgtXPath);
				if (connNode != null)
				{
					XmlNode importNode = xmlDoc.ImportNode(connNode, false);
					if (importNode != null)
						xmlDoc.DocumentElement.AppendChild(importNode);
				}
				res = xmlDoc.OuterXml;
			}
			return res;
		}

		/// <summary>
		/// Adds a REFRESHKEY attribute holding the current key; element must belong to
		/// cacheDocument, because an attribute created by one document can't be appended to an
		/// element of another.
		/// </summary>
		public XmlElement AddRefreshKey(XmlElement element)
		{
			XmlAttribute attrib = cacheDocument.CreateAttribute(CacheElem.REFRESHKEY.ToString());
			attrib.Value = ServerKeyProvider.GetKey();
			element.Attributes.Append(attrib);
			return element;
		}

		/// <summary>
		/// Builds target as a fresh cache skeleton, with declaration and root attributes, holding
		/// deep copies of source's top-level children; a source without a root gives just the
		/// skeleton.
		/// </summary>
		internal void CopyToNewDocument(XmlDocument source, out XmlDocument target)
		{
			target = new XmlDocument();
			InitializeCacheDocument(ref target);
			if (source.DocumentElement != null)
			{
				foreach (XmlNode exportNode in source.DocumentElement.ChildNodes)
				{
					XmlNode importNode = target.ImportNode(exportNode, true);
					target.DocumentElement.AppendChild(importNode);
				}
			}
		}

		/// <summary>
		/// Writes cacheBackupDocument to userCacheBackup.xml, with passwords moved to
		/// passwordsBackup.txt. The extraction works on a copy, so the backup document in memory is
		/// not passed to it. Returns true only when passwords were found and saved; a backup
		/// without passwords returns false even though the XML was written, and any exception gives
		/// false.
		/// </summary>
		internal bool BackupCache()
		{
			bool res = false;
			try
			{
				string backupFile = FileUtil.getDefaultCacheLocation(false);
				if (StringHelper.IsNotEmpty(backupFile))
					backupFile += "\\userCacheBackup.xml";
				if (StringHelper.IsNotEmpty(backupFile) && cacheBackupDocument != null && cacheBackupDocument.OuterXml != null)
				{
					string passwords = null;
					XmlDocument backupDoc = null;
					CopyToNewDocument(cacheBackupDocument, out backupDoc);
					CatalogNodeReader.ExtractPasswords(ref backupDoc, ref passwords);
					backupDoc.Save(backupFile);
					if (passwords != null && passwords.Length != 0)
					{
						string passwordFile = FileUtil.getDefaultCacheLocation(false) + "\\passwordsBackup.txt";
						res = PasswordStore.Save(passwordFile, passwords);
					}
				}
			}
			catch
			{
				res = false;
			}
			return res;
		}

		/// <summary>
		/// Saves the cache to cPlatformCacheLocation with passwords split into passwords.txt, then
		/// saves the user options whatever happened before. Returns true only when passwords were
		/// saved; exceptions are not caught here.
		/// </summary>
		internal bool SaveCacheDocument()
		{
			bool res = false;
			if (EnsureCacheFolder(false))
			{
				if (cPlatformCacheLocation != null && cPlatformCacheLocation.Length != 0
					&& cacheDocument != null && cacheDocument.OuterXml != null && cacheDocument.OuterXml.Length != 0)
				{
					string passwords = null;
					// The passwords are taken out of a copy, so the cache in memory keeps them.
					XmlDocument saveDoc = (XmlDocument)cacheDocument.CloneNode(true);
					CatalogNodeReader.ExtractPasswords(ref saveDoc, ref passwords);
					saveDoc.Save(cPlatformCacheLocation);
					if (passwords != null && passwords.Length != 0)
					{
						string passwordFile = FileUtil.getDefaultCacheLocation(false) + "\\passwords.txt";
						res = PasswordStore.Save(passwordFile, passwords);
					}
				}
			}
			// Options are saved even when the cache folder check failed.
			if (UserOptionsStore.GetDocument() != null)
			{
				string propertiesFilePath = FileUtil.getDefaultCacheLocation(false) + "\\userOptions.xml";
				UserOptionsStore.GetDocument().Save(propertiesFilePath);
			}
			return res;
		}

		/// <summary>
		/// Returns the GLOBALOBJECTS element under the root as XML. It gives null when there is no
		/// cache or an error occurs, with the error shown in a message box, and an empty string
		/// when the element is absent.
		/// </summary>
		public static string GetDocumentXml()
		{
			string res = null;
			string xPath = null;
			try
			{
				XmlDocument doc = cacheDocument;
				if (cacheDocument == null) return null;
				xPath = "/" + CacheElem.DBCONNECTIONS.ToString() + "/" + CacheElem.GLOBALOBJECTS.ToString();
				XmlNode aNode = doc.SelectSingleNode(xPath);
				if (aNode == null) return "";
				res = aNode.OuterXml;
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			return res;
		}

		/// <summary>
		/// Rebuilds the GLOBALOBJECTS area from a DataSet made of objects and returns its XML. It
		/// gives null for no cache, no objects, an empty DataSet or an error, with the error shown
		/// in a message box. An existing area is removed and replaced.
		/// </summary>
		public static string BuildCacheXml(ArrayList objects)
		{
			string res = null;
			string xPath = null;
			try
			{
				XmlDocument doc = cacheDocument;
				DataSet ds = null;
				if (cacheDocument != null && objects != null && objects.Count != 0)
				{
					ds = ServerKeyProvider.CreateKeyDataSet(objects);
					if (ds != null && ds.Tables.Count != 0)
					{
						XmlDocument dsDoc = new XmlDocument();
						if (XmlHelper.TryLoadXml(ds.GetXml(), out dsDoc))
						{
							if (dsDoc.DocumentElement == null) return null;
							// The DataSet's root element is copied into the cache; the lookups
							// after insertion find it only when that root is named GLOBALOBJECTS.
							XmlNode importNode = doc.ImportNode((XmlNode)dsDoc.DocumentElement, true);
							if (importNode != null)
							{
								xPath = "/" + CacheElem.DBCONNECTIONS.ToString() + "/" + CacheElem.GLOBALOBJECTS.ToString();
								XmlNode aNode = doc.SelectSingleNode(xPath);
								if (aNode != null)
								{
									XmlNode parent = aNode.ParentNode;
									parent.RemoveChild(aNode);
									parent.AppendChild(importNode.Clone());
								}
								else
								{
									xPath = "/" + CacheElem.DBCONNECTIONS.ToString();
									aNode = doc.SelectSingleNode(xPath);
									aNode.AppendChild(importNode);
								}
								xPath = "/" + CacheElem.DBCONNECTIONS.ToString() + "/" + CacheElem.GLOBALOBJECTS.ToString();
								aNode = doc.SelectSingleNode(xPath);
								// SCOPE=GLOBAL and a fresh REFRESHKEY mark the area; appending
								// replaces any attribute of the same name.
								XmlAttribute attrib = doc.CreateAttribute(CacheElem.SCOPE.ToString());
								attrib.Value = CacheElem.GLOBAL.ToString();
								aNode.Attributes.Append(attrib);
								attrib = doc.CreateAttribute(CacheElem.REFRESHKEY.ToString());
								attrib.Value = ServerKeyProvider.GetKey();
								aNode.Attributes.Append(attrib);
								res = aNode.OuterXml;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			return res;
		}

		/// <summary>
		/// Returns the OBJECTDATA of the OBJECTENTRY whose ENTRYNAME equals entryName, e.g.
		/// .../OBJECTENTRY[ENTRYNAME='MyList']/OBJECTDATA, with the name in single quotes; null
		/// when absent or on an error.
		/// </summary>
		public static string GetObjectXmlByName(string entryName)
		{
			string res = null;
			string xPath = null;
			try
			{
				XmlDocument doc = cacheDocument;
				if (cacheDocument == null) return null;
				xPath = "/" + CacheElem.DBCONNECTIONS.ToString() + "/" + CacheElem.GLOBALOBJECTS.ToString()
					+ "/" + CacheElem.OBJECTENTRY.ToString()
					+ "[" + CacheElem.ENTRYNAME.ToString() + "='" + entryName + "']";
				XmlNode dataNode = null;
				XmlNode entryNode = doc.SelectSingleNode(xPath);
				if (entryNode != null)
				{
					string dataXPath = xPath + "/" + CacheElem.OBJECTDATA.ToString();
					dataNode = doc.SelectSingleNode(dataXPath);
					if (dataNode != null)
						res = dataNode.OuterXml;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			return res;
		}

		/// <summary>
		/// Stores entries as the OBJECTDATA of the entry named entryName and returns that data
		/// element with a fresh REFRESHKEY. Existing data is replaced, and a missing entry is
		/// created. The GLOBALOBJECTS area, with SCOPE=GLOBAL, is created first when it is absent.
		/// </summary>
		public static string UpdateCacheXml(string entryName, ArrayList entries)
		{
			string res = null;
			string entryXPath = null;
			string dataXPath = null;
			string rootXPath = null;
			XmlAttribute attrib = null;
			XmlElement newElement = null;
			try
			{
				XmlDocument doc = cacheDocument;
				if (cacheDocument == null) return null;
				DataSet ds = null;
				if (!StringHelper.IsNotEmpty(entryName)) return null;
				if (entries != null && entries.Count != 0)
				{
					ds = ServerKeyProvider.CreateDataSet(entries);
					XmlDocument dsDoc = new XmlDocument();
					if (XmlHelper.TryLoadXml(ds.GetXml(), out dsDoc))
					{
						if (dsDoc.DocumentElement == null) return null;
						// The imported root must be named OBJECTDATA for the final lookup at
						// dataXPath to find it and set its key.
						XmlNode importNode = doc.ImportNode((XmlNode)dsDoc.DocumentElement, true);
						if (importNode != null)
						{
							rootXPath = "/" + CacheElem.DBCONNECTIONS.ToString();
							entryXPath = "/" + CacheElem.DBCONNECTIONS.ToString() + "/" + CacheElem.GLOBALOBJECTS.ToString()
								+ "/" + CacheElem.OBJECTENTRY.ToString()
								+ "[" + CacheElem.ENTRYNAME.ToString() + "='" + entryName + "']";
							dataXPath = entryXPath + "/" + CacheElem.OBJECTDATA.ToString();
							XmlNode aNode = doc.SelectSingleNode(dataXPath);
							if (aNode != null)
							{
								if (aNode.ParentNode != null)
								{
									XmlNode parent = aNode.ParentNode;
									parent.RemoveChild(aNode);
									parent.AppendChild(importNode.Clone());
								}
							}
							else
							{
								aNode = doc.SelectSingleNode(entryXPath);
								if (aNode != null)
								{
									aNode.AppendChild(importNode);
								}
								else
								{
									aNode = doc.SelectSingleNode(rootXPath + "/" + CacheElem.GLOBALOBJECTS.ToString());
									if (aNode == null)
									{
										aNode = doc.SelectSingleNode(rootXPath);
										newElement = doc.CreateElement(CacheElem.GLOBALOBJECTS.ToString());
										attrib = doc.CreateAttribute(CacheElem.SCOPE.ToString());
										attrib.InnerText = CacheElem.GLOBAL.ToString();
										newElement.Attributes.Append(attrib);
										aNode.AppendChild((XmlNode)newElement);
									}
									aNode = doc.SelectSingleNode(rootXPath + "/" + CacheElem.GLOBALOBJECTS.ToString());
									newElement = doc.CreateElement(CacheElem.OBJECTENTRY.ToString());
									XmlElement nameElement = doc.CreateElement(CacheElem.ENTRYNAME.ToString());
									nameElement.InnerText = entryName;
									newElement.AppendChild((XmlNode)nameElement);
									newElement.AppendChild(importNode);
									aNode.AppendChild((XmlNode)newElement);
								}
							}
							aNode = doc.SelectSingleNode(dataXPath);
							if (aNode != null)
							{
								XmlAttribute keyAttrib = doc.CreateAttribute(CacheElem.REFRESHKEY.ToString());
								keyAttrib.Value = ServerKeyProvider.GetKey();
								aNode.Attributes.Append(keyAttrib);
								res = aNode.OuterXml;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			return res;
		}

		/// <summary>
		/// Searches cached objects in all connections, or only in connName when it is a known
		/// connection; an unknown connName searches all. One name part is treated as a schema, and
		/// two parts as schema and name. Returns the finder's result, with matches sorted by
		/// ObjectNameComparer on getName.
		/// </summary>
		public bool FindObjects(string objectName, string connName, DbObjectType[] types, out ArrayList found)
		{
			bool res = false;
			found = new ArrayList();
			if (!StringHelper.IsNotEmpty(objectName)) return res;
			ArrayList connections = GetConnectionNames();
			if (connections == null) return res;
			if (connections.Count == 0) return res;
			if (StringHelper.IsNotEmpty(connName) && connections.Contains(connName))
			{
				connections = new ArrayList();
				connections.Add(connName);
			}
			// Name forms with other than one or two parts return false with an empty list.
			ArrayList nameParts = Utilities.ParseName(objectName);
			if (nameParts == null) return res;
			switch (nameParts.Count)
			{
				case 1:
					if (StringHelper.IsNotEmpty((string)nameParts[0]))
						res = DbObjectFinder.CollectObjectsForSchemas((string)nameParts[0], types, connections, ref found);
					break;
				case 2:
					if (StringHelper.IsNotEmpty((string)nameParts[0]) && StringHelper.IsNotEmpty((string)nameParts[1]))
						res = DbObjectFinder.CollectNamedObjectsOfTypes((string)nameParts[0], (string)nameParts[1], types, connections, ref found);
					break;
				default:
					break;
			}
			if (res)
				found.Sort(new ObjectNameComparer("getName", "DSC"));
			return res;
		}

		/// <summary>
		/// Chooses connections the same way as FindObjects. A single part is a routine name
		/// searched in any schema, passed as a null schema, and two parts are schema and name.
		/// </summary>
		public bool FindRoutines(string objectName, string connName, RoutineType[] types, out ArrayList found)
		{
			bool res = false;
			found = new ArrayList();
			if (!StringHelper.IsNotEmpty(objectName)) return res;
			ArrayList connections = GetConnectionNames();
			if (connections == null) return res;
			if (connections.Count == 0) return res;
			if (StringHelper.IsNotEmpty(connName) && connections.Contains(connName))
			{
				connections = new ArrayList();
				connections.Add(connName);
			}
			ArrayList nameParts = Utilities.ParseName(objectName);
			if (nameParts == null) return res;
			switch (nameParts.Count)
			{
				case 1:
					if (StringHelper.IsNotEmpty((string)nameParts[0]))
						res = DbObjectFinder.CollectRoutinesOfTypes((string)null, (string)nameParts[0], types, connections, ref found);
					break;
				case 2:
					if (StringHelper.IsNotEmpty((string)nameParts[0]) && StringHelper.IsNotEmpty((string)nameParts[1]))
						res = DbObjectFinder.CollectRoutinesOfTypes((string)nameParts[0], (string)nameParts[1], types, connections, ref found);
					break;
				default:
					break;
			}
			if (res)
				found.Sort(new ObjectNameComparer("getName", "DSC"));
			return res;
		}

		/// <summary>
		/// Needs two or three name parts; with three, only the first two reach the finder, so the
		/// third only has to be non-empty.
		/// </summary>
		public bool FindObjectsByType(string objectName, string connName, DbObjectType[] types, out ArrayList found)
		{
			bool res = false;
			found = new ArrayList();
			if (!StringHelper.IsNotEmpty(objectName)) return res;
			ArrayList connections = GetConnectionNames();
			if (connections == null) return res;
			if (connections.Count == 0) return res;
			if (StringHelper.IsNotEmpty(connName) && connections.Contains(connName))
			{
				connections = new ArrayList();
				connections.Add(connName);
			}
			ArrayList nameParts = Utilities.ParseName(objectName);
			if (nameParts == null) return res;
			switch (nameParts.Count)
			{
				case 2:
					if (StringHelper.IsNotEmpty((string)nameParts[0]) && StringHelper.IsNotEmpty((string)nameParts[1]))
						res = DbObjectFinder.CollectObjectsOfTypesForNames((string)nameParts[0], (string)nameParts[1], types, connections, ref found);
					break;
				case 3:
					if (StringHelper.IsNotEmpty((string)nameParts[0]) && StringHelper.IsNotEmpty((string)nameParts[1])
						&& StringHelper.IsNotEmpty((string)nameParts[2]))
						res = DbObjectFinder.CollectObjectsOfTypesForNames((string)nameParts[0], (string)nameParts[1], types, connections, ref found);
					break;
				default:
					break;
			}
			if (res)
				found.Sort(new ObjectNameComparer("getName", "DSC"));
			return res;
		}

		/// <summary>
		/// Takes schema and name separately and normalizes both; they are checked again afterwards
		/// because normalizing can leave an empty value.
		/// </summary>
		public bool FindObjectsInSchema(string schema, string name, string connName, DbObjectType[] types, out ArrayList found)
		{
			bool res = false;
			found = new ArrayList();
			if (!StringHelper.IsNotEmpty(schema)) return res;
			if (!StringHelper.IsNotEmpty(name)) return res;
			schema = Utilities.NormalizeName(schema);
			name = Utilities.NormalizeName(name);
			if (!StringHelper.IsNotEmpty(schema)) return res;
			if (!StringHelper.IsNotEmpty(name)) return res;
			ArrayList connections = GetConnectionNames();
			if (connections == null) return res;
			if (connections.Count == 0) return res;
			if (StringHelper.IsNotEmpty(connName) && connections.Contains(connName))
			{
				connections = new ArrayList();
				connections.Add(connName);
			}
			found = new ArrayList();
			res = DbObjectFinder.CollectObjectsOfTypesForNames(schema, name, types, connections, ref found);
			if (res)
				found.Sort(new ObjectNameComparer("getName", "DSC"));
			return res;
		}
	}
}
