/*
 * Holds a set of object-list filter settings (schema, database, table type, table, view,
 * procedure, function and XML schema filters, plus several flags) that XmlSerializer maps to a
 * root element named Filter. Each property marked XmlElement becomes a child element. The three
 * XmlIgnore properties live only in memory and are not part of the XML form. IsEqual compares two
 * instances by turning each into an XmlDocument and matching the resulting text.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Common
{
	[XmlRootAttribute("Filter", IsNullable=false)]
	public class FilterInfo
	{
		private folderOptionDataSet folderOptions;
		/// <summary>
		/// Starts true, so a filter built with the parameterless constructor excludes system
		/// schemas unless this is set to false.
		/// </summary>
		private bool excludeSystemSchemas = true;
		private string schemaFilter;
		private string dbnameFilter;
		private string schemasForUSERLBL;
		private string tableTypesFilter;
		private string tablesFilter;
		private string viewsFilter;
		private string proceduresFilter;
		private string functionsFilter;
		private string xmlSchemaFilter;
		private bool refreshOnIDELoad;
		private bool discoverResultSets;
		private bool bIsModify;
		private string passwordHack;
		private string connStr;
		private string schemaList;

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor. This one also starts with an
		/// empty folder option set, so FolderOptions is not null after plain construction.
		/// </summary>
		public FilterInfo()
		{
			folderOptions = new folderOptionDataSet();
		}

		/// <summary>
		/// SchemasForUSERLBL and SchemaList are not among the parameters and stay null here.
		/// folderOptions is stored exactly as passed, so it may be null.
		/// </summary>
		public FilterInfo(folderOptionDataSet folderOptions, bool excludeSystemSchemas, string schemaFilter, string dbnameFilter, bool bRefreshOnIDELoad, bool bDiscoverResultSets, string tableTypesFilter, string tablesFilter,
													string viewsFilter, string procedureFilter, string functionFilter, string xmlSchemaFilter)
		{
			this.folderOptions = folderOptions;
			this.excludeSystemSchemas = excludeSystemSchemas;
			this.schemaFilter = schemaFilter; 
			this.dbnameFilter = dbnameFilter;
			this.tableTypesFilter = tableTypesFilter;
			this.tablesFilter = tablesFilter;
			this.viewsFilter = viewsFilter;
			this.proceduresFilter = procedureFilter;
			this.functionsFilter = functionFilter;
			this.refreshOnIDELoad = bRefreshOnIDELoad;
			this.discoverResultSets = bDiscoverResultSets;
			// Goes through the property rather than the field; the setter only assigns, so the
			// effect is the same.
			this.XmlSchemaFilter = xmlSchemaFilter;
		}

		[XmlElement("FolderOptions")]
		public folderOptionDataSet FolderOptions
		{
			get
			{
				return folderOptions;
			}
			set
			{
				folderOptions = value;
			}
		}

		[XmlElement("ExcludeSystemSchemas")]
		public bool ExcludeSystemSchemas
		{
			get
			{
				return excludeSystemSchemas;
			}
			set
			{
				excludeSystemSchemas = value;
			}
		}

		[XmlElement("SchemaFilter")]
		public string SchemaFilter
		{
			get
			{
				return schemaFilter;
			}
			set
			{
				schemaFilter = value;
			}
		}

        [XmlElement("DbNameFilter")]
        public string DbNameFilter
        {
            get
            {
                return dbnameFilter;
            }
            set
            {
                dbnameFilter = value;
            }
        }

        [XmlElement("SchemasForUSERLBL")]
        public string SchemasForUSERLBL
        {
            get
            {
                return schemasForUSERLBL;
            }
            set
            {
                schemasForUSERLBL = value;
            }
        }

		[XmlElement("TableTypesFilter")]
		public string TableTypesFilter
		{
			get
			{
				return tableTypesFilter;
			}
			set
			{
				tableTypesFilter = value;
			}
		}

		[XmlElement("TablesFilter")]
		public string TablesFilter
		{
			get
			{
				return tablesFilter;
			}

			set
			{
				tablesFilter = value;
			}
		}

		[XmlElement("ViewsFilter")]
		public string ViewsFilter
		{
			get
			{
				return viewsFilter;
			}
			set
			{
				viewsFilter = value;
			}
		}

		[XmlElement("ProceduresFilter")]
		public string ProceduresFilter
		{
			get
			{
				return proceduresFilter;
			}

			set
			{
				proceduresFilter = value;
			}
		}

		[XmlElement("FunctionsFilter")]
		public string FunctionsFilter
		{
			get
			{
				return functionsFilter;
			}
			set
			{
				functionsFilter = value;
			}
		}

		[XmlElement("XmlSchemaFilter")]
		public string XmlSchemaFilter
		{
			get
			{
				return xmlSchemaFilter;
			}
			set
			{
				xmlSchemaFilter = value;
			}
		}

		[XmlElement("RefreshOnIDELoad")]
		public bool RefreshOnIDELoad
		{
			get
			{
				return refreshOnIDELoad;
			}
			set
			{
				refreshOnIDELoad = value;
			}
		}

		[XmlElement("DiscoverResultSets")]
		public bool DiscoverResultSets
		{
			get
			{
				return discoverResultSets;
			}
			set
			{
				discoverResultSets = value;
			}
		}

		/// <summary>
		/// XmlIgnore leaves this flag out of the serialized form. If XmlObjectUtil serializes
		/// through XmlSerializer, a difference here does not make IsEqual return false.
		/// </summary>
		[XmlIgnore()]
		public bool BIsModify
		{
			get
			{
				return bIsModify;
			}
			set
			{
				bIsModify = value;
			}
		}

		/// <summary>
		/// Like BIsModify, excluded from the XML form by XmlIgnore.
		/// </summary>
		[XmlIgnore()]
		public string PasswordHack
		{
			get
			{
				return passwordHack;
			}
			set
			{
				passwordHack = value;
			}
		}

		/// <summary>
		/// Excluded from the XML form by XmlIgnore.
		/// </summary>
		[XmlIgnore()]
		public string ConnStr
		{
			get
			{
				return connStr;
			}
			set
			{
				connStr = value;
			}
		}

		[XmlElement("SchemaList")]
		public string SchemaList
		{
			get
			{
				return schemaList;
			}
			set
			{
				schemaList = value;
			}
		}

		/// <summary>
		/// Builds an XmlDocument for this instance and for f1, then compares their OuterXml strings
		/// with an ordinal Equals. Two filters are equal only when their serialized text matches
		/// character for character, and the XmlIgnore properties take no part in the match.
		/// </summary>
		public bool IsEqual(FilterInfo f1)
		{
			bool bRet = false;

			try
			{
				XmlDocument xmlDoc1 = XmlObjectUtil.CreateXmlDocument(this);
				XmlDocument xmlDoc2 = XmlObjectUtil.CreateXmlDocument(f1);

				// Compares the raw markup, so any difference in element text, order or attributes
				// counts as unequal.
				if(xmlDoc1.OuterXml.Equals(xmlDoc2.OuterXml))
				{
					bRet = true;
				}
			}
			catch
			{
			}
			// Stays false when the documents differ or when building either document throws,
			// because the empty catch swallows every exception.
			return bRet;
		}
	}
}
