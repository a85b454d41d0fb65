/*
 * Represents one item the DB2 SQL parser works with, such as a table, column, routine, literal or
 * parameter. It holds the item's names, item type, data type and the model and parser XML nodes it
 * came from. ClassFactory picks the subclass for an ItemType. Both constructors run
 * internalInitialization, which resets names and type, calls the overridable
 * InternalInitialization hook, then sets up the data type. It then calls InitializeFromModel or
 * InitializeFromSQLParserModel, depending on whether a model node exists. Are2NamesTheSame matches
 * quoted identifiers exactly and unquoted ones case-insensitively.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// DB2SQLParserItmObject corresponds to the class for various
	/// objects accepted by the DB2 SQL Parser interface. It mostly contains
	/// a reference to the xml namespace object from the SQL
	/// parser interface and provides
	/// methods for easy conversions from and to types understood by the
	/// parser and Identifier browser manipulations.
	/// </summary>

	[Guid("C2CFCA8D-F94E-4c7f-8FA8-479E29AEA559")]
	public class DB2SQLParserItemObject
	{
		public const string DEFAULT_PNAME = "_Param";

		public const string DEFAULT_COLUMN_NAME = "COLUMN_NAME";
		public const string DEFAULT_TABLE_NAME = "TABLE_NAME";
		public const string DEFAULT_VIEW_NAME = "VIEW_NAME";
		public const string DEFAULT_ITEM_NAME = "SomeUniqueName";

		// Item types
		public enum ItemType
		{
			TABLE,
				COLUMN,
				FUNCTION,
				EXPRESSION,
				PARAMETER,
				LITERAL,
				SPECIAL_VERB,
				UNKNOWN,
				SP,
				UDF,
				EMPTY,
				VIEW,
				SCHEMA,
				CASE
		};


		private string m_name;
		private string m_SchemaName;
		private string m_aliasName;
		private string m_specificName;

		// Returns an instance of the class
		public static DB2SQLParserItemObject ClassFactory(ItemType type, System.Xml.XmlNode modelNode, System.Xml.XmlNode parserNode)
		{
			// Create an instance of the appropriate class
			if(type.Equals(ItemType.TABLE))
				return new DB2SQLParserTableObjectClass(modelNode, parserNode);
			else if (type.Equals(ItemType.COLUMN))
				return new DB2SQLParserColumnObjectClass(modelNode, parserNode);
			else if (type.Equals(ItemType.UDF))
				return new DB2SQLParserUDFObjectClass(modelNode, parserNode);
			else if (type.Equals(ItemType.SP))
				return new DB2SQLParserSPObjectClass(modelNode, parserNode);
			else if (type.Equals(ItemType.LITERAL))
				return new DB2SQLParserLiteralObjectClass(modelNode, parserNode);
			else if (type.Equals(ItemType.SPECIAL_VERB))
				return new DB2SQLParserSpecRegObjectClass(modelNode, parserNode);
			else if (type.Equals(ItemType.PARAMETER))
				return new DB2SQLParserParameterObjectClass(modelNode, parserNode);
			else if (type.Equals(ItemType.FUNCTION))
				return new DB2SQLParserFunctionObjectClass(modelNode, parserNode);

			// Types without a subclass here, such as EXPRESSION, VIEW, SCHEMA, CASE, EMPTY and
			// UNKNOWN, get a plain base item.
			return new DB2SQLParserItemObject(modelNode, parserNode);
		}


		/// <summary>
		/// Blank or null on either side gives false. A quoted name compared with an unquoted one
		/// loses its first and last characters and is then compared case-sensitively. Two quoted
		/// names must match exactly, and two unquoted names compare case-insensitively. Example:
		/// "Abc" in quotes matches Abc but not ABC, while abc matches ABC.
		/// </summary>
		public static bool Are2NamesTheSame(string name1, string name2)
		{
			if ((name1 == null || name1.Trim().Length == 0) && (name2 == null || name2.Trim().Length == 0))
				return false;

			if ((name1 == null || name1.Trim().Length == 0) && (name2 != null && name2.Trim().Length != 0))
				return false;

			if ((name2 == null || name2.Trim().Length == 0) && (name1 != null && name1.Trim().Length != 0))
				return false;

			name1 = name1.Trim();
			name2 = name2.Trim();

			if(name1.StartsWith("\""))
			{
				if(name2.StartsWith("\""))
					return name1.Equals(name2);
				else
				{
					name1 = name1.Substring(1, name1.Length-2);
					return name1.Equals(name2);
				}
			}

			if(name2.StartsWith("\""))
			{
				name2 = name2.Substring(1, name2.Length-2);
				return name2.Equals(name1);
			}
			
			// None of them start with a '"'
			return name1.ToUpperInvariant().Equals(name2.ToUpperInvariant());
		}

		public DB2SQLParserItemObject()
		{
			// ID is a shared counter that increases on each parameterless construction;
			// internalInitialization then assigns Name again.
			this.Name = DEFAULT_ITEM_NAME + ID++;
			this.internalInitialization(null, null);
		}

		public virtual string GetDescription()
		{
			return this.FullName;
		}

		// This constructor is particularily useful from the
		// factory method.
		public DB2SQLParserItemObject(System.Xml.XmlNode modelNode, System.Xml.XmlNode sqlParserNode)
		{
			this.internalInitialization(modelNode, sqlParserNode);
		}

		protected virtual void InternalInitialization()
		{
			// Does nothing, not for this class at least
		}

		public virtual DB2SQLParserItemObject Clone()
		{
			return null;
		}

		/// <summary>
		/// Order matters: NoNameChangedAllowed is cleared before the names are assigned so the Name
		/// setter is not blocked, and AliasName is set after Name so that a null alias copies the
		/// new Name.
		/// </summary>
		private void internalInitialization(System.Xml.XmlNode modelNode, System.Xml.XmlNode sqlParserNode)
		{
			this.NoNameChangedAllowed = false;
            SystemObject = false;
			this.ModelXMLNode = modelNode;
			this.SQLParserNode = sqlParserNode;

			Name = null;
			AliasName = null;
			SpecificName = null;

			this.Type = ItemType.UNKNOWN;

			// Virtual hooks called from here run subclass overrides before any subclass
			// constructor body has executed.
			this.InternalInitialization();

			if(this.ModelXMLNode != null)
			{
				// SetTheDataType(XmlNode) calls SelfInitialize on the existing DB2DataType, so an
				// instance must exist first.
				DB2DataType = new IBMDB2DataType();
				SetTheDataType(ModelXMLNode);
				InitializeFromModel();
			}
			else
			{
				// Without a model node the item defaults to VARCHAR with length 256.
				DB2DataType = IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_VARCHAR);
				DB2DataType.Length = 256;
				InitializeFromSQLParserModel();
			}
		}

		public void SetError(string nlsMsg, string[] p)
		{
			Error = CNLS.loadString(nlsMsg, p);
		}

		// Properties
		public string Name
		{
			get
			{
				return this.m_name;
			}
			set
			{
				// The prefix check runs on the formatted value. A name starting with ':' or '@' is
				// stored without that character and locks the name, so later assignments are
				// ignored.
				if(NoNameChangedAllowed) return;

				this.m_name = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
				if(this.m_name != null)
				{
					if(this.m_name.StartsWith(":") || this.m_name.StartsWith("@"))
					{
						NoNameChangedAllowed = true;
						this.m_name = this.m_name.Substring(1);
					}
				}
			}
		}

		protected bool m_withColon;

		public virtual bool NoNameChangedAllowed
		{
			set
			{
				m_withColon = value;
			}
			get
			{
				return m_withColon;
			}
		}

		public string AliasName
		{
			get
			{
				return this.m_aliasName;
			}
			set
			{
				// A null alias takes the current Name as it stands, without formatting it again.
				if(value == null)
				{
					this.m_aliasName = this.Name;
				}
				else
					this.m_aliasName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
			}
		}

		public string SpecificName
		{
			get
			{
				return this.m_specificName;
			}
			set
			{
				this.m_specificName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
			}
		}

		public virtual void SetTheDataType( string type)
		{
			this.DB2DataType = IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.ClassFactory(type);
		}

		public virtual void SetTheDataType(System.Xml.XmlNode node)
		{
			this.DB2DataType =  this.DB2DataType.SelfInitialize(node);
		}

		public virtual string FullName
		{
            get
            {
                return Name;
            }
		}

		public string SchemaName
		{
			get
			{
				return m_SchemaName;
			}
			set
			{
				m_SchemaName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
			}
		}

		public ItemType Type;
		
		// This doesn't necessarily have to be this way, but for now, just the one datatype available
		// May not work for all items!!!!
		
		public IBMDB2DataType DB2DataType;

		public System.Xml.XmlNode ModelXMLNode;
		
		public System.Xml.XmlNode SQLParserNode;

		public string Error;

		public bool SystemObject;
		
		public virtual void InitializeFromModel()
		{
		}

		public virtual void InitializeFromSQLParserModel()
		{
		}

		public virtual void ReSet()
		{
			this.Error = null;
		}

		protected static int ID = 0;
	}
}
