/*
 * Writes database object metadata text into uniquely named files under a per-server cache folder,
 * and turns cached XML back into a one-table DataSet together with its refresh time stamp.
 * WriteToCacheFile builds the folder path from the default cache location and the server name,
 * then creates a per-type subfolder before it writes. ConvertXmlStringToDataSet makes two passes
 * over the same XML nodes: the first chooses a fixed column layout from the requested element
 * name, and the second fills one row per matching element. Both methods show any exception in a
 * message box instead of throwing it.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vcxml
{
	#region DbMetadataCache
	public class DbMetadataCache
	{
		#region ConstructorAndDestructor
		public DbMetadataCache() {}
		#endregion ConstructorAndDestructor

		/// <summary>
		/// Returns the full path of the written file, or null when serverName has no text, the
		/// cache location cannot be created, or no file stream is obtained. Server files go one
		/// folder above the default cache location, under server_files and the file-friendly server
		/// name.
		/// </summary>
		public static string WriteToCacheFile(string objectTypeName, string content, string serverName)
		{
			string filePath = null;
			string serverFolder = null;
			string prefix;
			string path;
			ObjectType objectType;
			FileStream fileStream;
			StreamWriter streamWriter;
			try
			{
				if (!StringUtils.HasText(serverName))
				{
					return null;
				}
				path = FileUtil.getDefaultCacheLocation(true);
				if (StringUtils.HasText(path))
				{
					// Drops the last path segment, so a location such as A\B\C becomes A\B.
					string parentLocation = path.Substring(0, path.LastIndexOf("\\"));
					FileUtil.fixNameToFileFriendly(ref serverName);
					serverFolder = string.Concat(parentLocation, "\\server_files\\", serverName);
				}
				if (!FileUtil.createCacheLocation(true, serverName))
				{
					return null;
				}
				// Only TABLE and VIEW get a prefix; any other type name leaves the prefix empty.
				// The comparison is case-sensitive.
				prefix = "";
				if (string.Compare(objectTypeName, ObjectType.TABLE.ToString()) == 0)
				{
					prefix = "ibmdbtbl";
				}
				else if (string.Compare(objectTypeName, ObjectType.VIEW.ToString()) == 0)
				{
					prefix = "ibmdbvw";
				}
				// If the default cache location had no text, the folder is left null and nothing
				// is written, so the method returns null.
				if (StringUtils.HasText(serverFolder))
				{
					string typeFolder = string.Concat(serverFolder, "\\", objectTypeName);
					// The subfolder is the type name plus S, so TABLE becomes TABLES.
					typeFolder = string.Concat(typeFolder, "S");
					if (!Directory.Exists(typeFolder))
					{
						Directory.CreateDirectory(typeFolder);
					}
					objectType = DbConfigXml.ParseObjectType(objectTypeName);
					fileStream = null;
					FileUtil.createUniqueFile(typeFolder, objectType, prefix, "_tmp", out fileStream);
					if (fileStream == null)
					{
						return null;
					}
					streamWriter = null;
					try
					{
						streamWriter = new StreamWriter(fileStream);
						// The stream's Name is the path that the method returns.
						filePath = fileStream.Name;
						streamWriter.Write(content);
					}
					finally
					{
						try
						{
							if (streamWriter != null)
							{
								streamWriter.Close();
							}
						}
						finally
						{
							fileStream.Close();
						}
					}
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message);
			}
			return filePath;
		}

		/// <summary>
		/// Strips the folder and extension from fileName, so dir\abc.xml gives abc. Null or empty
		/// input gives an empty string.
		/// </summary>
		public static string GetCacheName(string fileName)
		{
			string cacheName = "";
			try
			{
				if (StringUtils.HasText(fileName))
				{
					cacheName = Path.GetFileNameWithoutExtension(fileName);
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message);
			}
			return cacheName;
		}

		/// <summary>
		/// Returns null for empty XML, XML that does not parse, an empty elementName, or a root
		/// with no child nodes. timeStamp stays empty when none of these steps reaches the
		/// attribute.
		/// </summary>
		public static DataSet ConvertXmlStringToDataSet(string elementName, string xmlString, out string timeStamp)
		{
			timeStamp = "";
			XmlNodeList childNodes = null;
			XmlDocument xmlDocument = new XmlDocument();
			DataSet dataSet = null;
			try
			{
				if (!StringUtils.HasText(xmlString))
				{
					return dataSet;
				}
				if (!XmlSettingsHelper.TryParseXml(xmlString, out xmlDocument) || xmlDocument == null || xmlDocument.DocumentElement == null)
				{
					return dataSet;
				}
				string rootName = xmlDocument.DocumentElement.Name.ToString();
				if (elementName == null || elementName.Length == 0)
				{
					return null;
				}
				DataTable dataTable = new DataTable(elementName);
				XmlNodeList entries = null;
				// The root name is matched without regard to case. Tables and views keep their
				// entries under a COLUMNS child, and other roots keep them directly below the
				// root.
				bool isTableOrView = string.Compare(rootName, "TABLE", true) == 0 || string.Compare(rootName, "VIEW", true) == 0;
				if (isTableOrView)
				{
					XmlNode columnsElement = xmlDocument.DocumentElement.SelectSingleNode("COLUMNS");
					if (columnsElement != null)
					{
						// The time stamp is read from the COLUMNS element, not from the root.
						timeStamp = XmlSettingsHelper.GetAttributeValueFromXml(columnsElement.OuterXml, CacheElem.refreshTimeStamp.ToString());
						entries = columnsElement.ChildNodes;
					}
				}
				else
				{
					timeStamp = XmlSettingsHelper.GetAttributeValueFromXml(xmlDocument.DocumentElement.OuterXml, CacheElem.refreshTimeStamp.ToString());
					entries = xmlDocument.DocumentElement.ChildNodes;
				}

				if (entries != null && entries.Count != 0)
				{
					// Only the first element whose name matches decides the layout, and the break
					// stops the scan there. If nothing matches, the table gets no columns and no
					// rows.
					foreach (XmlNode entry in entries)
					{
						if (string.Compare(entry.Name, elementName, false) != 0)
						{
							continue;
						}
						// INDEX and TRIGGER get their own layouts. Any other element name gets the
						// column-description layout.
						if (string.Compare("INDEX", elementName, false) == 0)
						{
							dataTable.Columns.Add(CNLS.loadString("INDNAME"));
							dataTable.Columns.Add(CNLS.loadString("INDSCHEMA"));
							dataTable.Columns.Add(CNLS.loadString("COLNAMES"));
							dataTable.Columns.Add(CNLS.loadString("UNIQUERULE"));
							dataTable.Columns.Add(CNLS.loadString("INDEXTYPE"));
							dataTable.Columns.Add(CNLS.loadString("COLCOUNT"));
							dataTable.Columns.Add(CNLS.loadString("REMARKS"));
						}
						else if (string.Compare("TRIGGER", elementName, false) == 0)
						{
							dataTable.Columns.Add(CNLS.loadString("TRIGSCHEMA"));
							dataTable.Columns.Add(CNLS.loadString("TRIGNAME"));
							dataTable.Columns.Add(CNLS.loadString("DEFINER"));
							dataTable.Columns.Add(CNLS.loadString("TRIGTIME"));
							dataTable.Columns.Add(CNLS.loadString("TRIGEVENT"));
							dataTable.Columns.Add(CNLS.loadString("GRANULARITY"));
							dataTable.Columns.Add(CNLS.loadString("TEXT"));
							dataTable.Columns.Add(CNLS.loadString("REMARKS"));
						}
						else
						{
							dataTable.Columns.Add(CNLS.loadString("COLNAME"));
							dataTable.Columns.Add(CNLS.loadString("COLNO"));
							dataTable.Columns.Add(CNLS.loadString("UDSCHEMA"));
							dataTable.Columns.Add(CNLS.loadString("TYPENAME"));
							dataTable.Columns.Add(CNLS.loadString("LENGTH"));
							dataTable.Columns.Add(CNLS.loadString("SOURCETYPE"));
							dataTable.Columns.Add(CNLS.loadString("SCALE"));
							dataTable.Columns.Add(CNLS.loadString("NULLS"));
							dataTable.Columns.Add(CNLS.loadString("KEYSEQ"));
							dataTable.Columns.Add(CNLS.loadString("IDENTITY"));
							dataTable.Columns.Add(CNLS.loadString("REMARKS"));
							dataTable.Columns.Add(CNLS.loadString("SOURCETYPEID"));
							dataTable.Columns.Add(CNLS.loadString("DATATYPEID"));
							dataTable.Columns.Add(CNLS.loadString("ORDINAL_POSITION"));
						}
						break;
					}
				}

				// Selects the same node list again for the row pass.
				if (isTableOrView)
				{
					XmlNode columnsNode = xmlDocument.DocumentElement.SelectSingleNode("COLUMNS");
					if (columnsNode != null)
					{
						entries = columnsNode.ChildNodes;
					}
				}
				else
				{
					entries = xmlDocument.DocumentElement.ChildNodes;
				}
				if (entries == null || entries.Count == 0)
				{
					return dataSet;
				}

				foreach (XmlNode entry in entries)
				{
					if (string.Compare(entry.Name, elementName, false) != 0)
					{
						continue;
					}
					childNodes = entry.ChildNodes;
					// Each matching element becomes one row. Its child element names are mapped
					// through CNLS.loadString to column names.
					DataRow dataRow = dataTable.NewRow();
					foreach (XmlNode child in childNodes)
					{
						string innerText = child.InnerText;
						string childName = child.Name;
						string columnName = CNLS.loadString(childName);
						if (string.Compare("INDEX", elementName, false) == 0)
						{
							// Inside INDEX elements, CREATOR fills the schema column and NAME
							// fills the index-name column.
							if (string.Compare(childName, "CREATOR", false) == 0)
							{
								columnName = CNLS.loadString("INDSCHEMA");
							}
							else if (string.Compare(childName, "NAME", false) == 0)
							{
								columnName = CNLS.loadString("INDNAME");
							}
						}
						// UDTYPE is stored under the type-name column for every element kind.
						if (string.Compare(childName, "UDTYPE", false) == 0)
						{
							columnName = CNLS.loadString("TYPENAME");
						}
						// Children with no matching column are dropped, so extra XML elements
						// never add columns.
						if (!dataTable.Columns.Contains(columnName) || innerText == null)
						{
							continue;
						}
						if (!StringUtils.HasText(childName) || !StringUtils.HasText(columnName))
						{
							continue;
						}
						// TABNAME and TABSCHEMA values are always skipped, even when a column with
						// the mapped name exists.
						if (string.Compare(childName, "TABNAME", false) == 0 || string.Compare(childName, "TABSCHEMA", false) == 0)
						{
							continue;
						}
						dataRow[columnName] = innerText;
					}
					dataTable.Rows.Add(dataRow);
				}
				// The DataSet takes the root element's name, and its single table takes
				// elementName.
				dataSet = new DataSet(rootName);
				dataSet.Tables.Add(dataTable);
			}
			catch (Exception exception)
			{
				MessageBox.Show(string.Concat("In convertXmlStringToDataSet: ", exception.Message));
			}
			return dataSet;
		}
	}
	#endregion DbMetadataCache
}
