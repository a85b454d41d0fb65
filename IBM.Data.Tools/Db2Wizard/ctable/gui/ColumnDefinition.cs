/*
 * Holds one column of the table being defined: its name, nullability, comment, data type, position
 * and how its value is supplied. Names always pass through NameUtilities.normalizeName, and the
 * constructor numbers each new column from the static ColumnSequence so it starts with a distinct
 * generated name. GetColumnDefinition and GetDefaultOrIdentityClause build the column's SQL text,
 * and ToString joins them after the name. AppendToXmlNode and LoadFromXmlNode write and read NAME,
 * COMMENT, NULLABLE and COLNO plus the data type; WriteXml writes the same items without COLNO.
 */
using System;
using System.Xml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Db2Wizard.ctable.gui
{
	/// <summary>
	/// Represents a column in the create table wizard.
	/// </summary>
	internal class ColumnDefinition
	{
		/// <summary>
		/// Represents the type of default value to be assigned to this column
		/// </summary>
		public enum ColumnDefaultKind
		{
			/// <summary>
			/// None is the first member, so it is the kind of every new column. Default gives "WITH
			/// DEFAULT", Expression gives "GENERATED ALWAYS AS (...)", Identity gives an identity
			/// clause and None gives no clause.
			/// </summary>
			None, Default, Expression, Identity
		}
		/// <summary>
		/// Represents the name of the column.
		/// </summary>
		string columnName;
		/// <summary>
		/// Represents if the column is nullable.
		/// </summary>
		bool nullable;
		/// <summary>
		/// Represents a comment to be associated with the column.
		/// </summary>
		string columnComment;
		/// <summary>
		/// Represents the data type of the column.
		/// </summary>
		DataTypeInfo dataType;
		/// <summary>
		/// Represents the number of columns in the create table wizard.
		/// </summary>
		internal static int ColumnSequence = 0;
		/// <summary>
		/// Represents the position of the column relative to the left-most
		/// column in the table.
		/// </summary>
		int colPos;
		/// <summary>
		/// Represents the type of default value specified for this column
		/// </summary>
		ColumnDefaultKind defaultKind;
		/// <summary>
		/// Represents the default value or expression.
		/// </summary>
		string defaultValue;
		/// <summary>
		/// Kept as text and put into the identity clause exactly as stored.
		/// </summary>
		string identityStart;
		/// <summary>
		/// Kept as text and put into the identity clause exactly as stored.
		/// </summary>
		string identityIncrement;
		/// <summary>
		/// Decides whether ", CACHE" and cacheSize are added to the identity clause.
		/// </summary>
		bool hasCache;
		/// <summary>
		/// false by default, which gives "ALWAYS AS IDENTITY" until SetIsByDefault(true) is called.
		/// </summary>
		bool isByDefault;
		/// <summary>
		/// Used only when hasCache is true.
		/// </summary>
		string cacheSize;
		
		/// <summary>
		/// Constructor for the ColumnDefinition
		/// </summary>
		/// <remarks>makes sure the column gets a unique name</remarks>
		public ColumnDefinition()
		{
			// The counter is raised before the name is built, so the first column after a reset to
			// 0 ends in 1. The counter is static and shared by every instance, including those
			// created while loading XML.
			ColumnSequence++ ;
			SetColumnName(CNLS.loadString("INDX_WIZ_KEY_LIST_COLUMNS").ToUpper() + ColumnDefinition.ColumnSequence);
			SetIsNullable(true);
			// New columns start nullable, as VARCHAR of size 256, at position 0.
			SetDataType(DataTypeInfo.FromName(DataTypeInfo.VARCHAR));
			DataType().setSize(256);
			SetPosition(0);
		}

		/// <summary>
		/// This function generates the definition for a column
		/// </summary>
		/// <returns>the definition for a column</returns>
		public string GetColumnDefinition()
		{
			//prepare the create table column definition
			string qq = DataType().SToString(false, false);

			// Only NOT NULL is ever added; a nullable column gets no keyword.
			if (!IsNullable())
				qq = qq + " NOT NULL";

			return qq;
		}//end of definition function

		/// <summary>
		/// This function returns the default, expression or identity clause of the column
		/// </summary>
		/// <returns>the clause, or null if the column has none</returns>
		public string GetDefaultOrIdentityClause()
		{
			// The value is inserted exactly as stored, without quoting. A default of "0" gives
			// "WITH DEFAULT 0", and an expression "C1 + 1" gives "GENERATED ALWAYS AS (C1 + 1)".
			string definition = null;

			if (DefaultKind() == ColumnDefaultKind.Default)
			{
				definition = "WITH DEFAULT " + DefaultValue();
				return definition;
			}
			else if (DefaultKind() == ColumnDefaultKind.None)
			{
				return null;
			}
			else if (DefaultKind() == ColumnDefaultKind.Expression)
			{
				definition = "GENERATED ALWAYS AS (" + DefaultValue() + ")";
				return definition;
			}
			else if (DefaultKind() != ColumnDefaultKind.Identity)
			{
				return null;
			}

			//we come here only if kind is Identity
			definition = "GENERATED ";
			// Start "1", increment "1", cache on with size "20" and isByDefault false give
			// "GENERATED ALWAYS AS IDENTITY (START WITH 1, INCREMENT BY 1, CACHE 20)".
			if (IsByDefault())
				definition += "BY DEFAULT AS IDENTITY ";
			else
				definition += "ALWAYS AS IDENTITY ";

			definition += "(START WITH " + IdentityStart() + ", INCREMENT BY " + IdentityIncrement();
			if (HasCache())
			{
				definition = definition + ", CACHE " + CacheSize();
			}
			
			definition = definition + ")";
			return definition;
		}//end of function

		//accessor functions
		#region accessors
		/// <summary>
		/// getter for the default kind of this column
		/// </summary>
		/// <returns>the default value kind of this column.</returns>
		public ColumnDefaultKind DefaultKind()
		{
			return defaultKind;
		}
		/// <summary>
		/// setter for the default kind of the column
		/// </summary>
		/// <param name="nm">the default kind of the column</param>
		public void SetDefaultKind(ColumnDefaultKind nm)
		{
			defaultKind = nm;
		}

		/// <summary>
		/// This function returns the cache size of the identity column
		/// </summary>
		/// <returns>cache size of the identity column</returns>
		public string CacheSize()
		{	
			return cacheSize;
		}

		/// <summary>
		/// sets the cache size of the identity column
		/// </summary>
		/// <param name="be">cache size of the identity column</param>
		public void SetCacheSize(string be)
		{
			cacheSize = be ;
		}
		
		/// <summary>
		/// gets the startwith attribute for the identity column
		/// </summary>
		/// <returns>startwith attribute for the identity column</returns>
		public string IdentityStart()
		{
			return identityStart;
		}

		/// <summary>
		/// sets the startwith attribute for the identity column
		/// </summary>
		/// <param name="be">startwith attribute for the identity column</param>
		public void SetIdentityStart(string be)
		{
			identityStart = be;	
		}
		
		/// <summary>
		/// gets the increment attribute for the identity column
		/// </summary>
		/// <returns>increment attribute for the identity column</returns>
		public string IdentityIncrement()
		{
			return identityIncrement;
		}

		/// <summary>
		/// sets the increment attribute for the identity column
		/// </summary>
		/// <param name="be">increment attribute for the identity column</param>
		public void SetIdentityIncrement(string be)
		{
			identityIncrement = be;
		}

		/// <summary>
		/// getter for whether the identity column keeps a cache
		/// </summary>
		/// <returns>true if the identity column keeps a cache</returns>
		public bool HasCache()
		{
			return hasCache;
		}

		/// <summary>
		/// setter for whether the identity column keeps a cache
		/// </summary>
		/// <param name="be">true if the identity column keeps a cache</param>
		public void SetHasCache(bool be)
		{
			hasCache = be;
		}

		/// <summary>
		/// getter for whether the identity column is generated by default
		/// </summary>
		/// <returns>true if the identity column is generated by default</returns>
		public bool IsByDefault()
		{
			return isByDefault;
		}

		/// <summary>
		/// setter for whether the identity column is generated by default
		/// </summary>
		/// <param name="be">true if the identity column is generated by default</param>
		public void SetIsByDefault(bool be)
		{
			isByDefault = be;
		}

		/// <summary>
		/// getter for the default value of this column.
		/// </summary>
		/// <returns>default value of this column.</returns>
		public string DefaultValue()
		{
			return defaultValue;
		}
		/// <summary>
		/// setter for the default value of this column.
		/// </summary>
		/// <param name="nm">the default value of this column.</param>
		public void SetDefaultValue(string nm)
		{
			defaultValue = nm;
		}
		/// <summary>
		/// getter for the column position
		/// </summary>
		/// <returns>the position of the column</returns>
		public int Position()
		{
			return colPos;
		}
		/// <summary>
		/// setter for the column position in the create table wizard
		/// </summary>
		/// <param name="nm">the position of the column</param>
		public void SetPosition(int nm)
		{
			colPos = nm;
		}
		/// <summary>
		/// getter for the column name
		/// </summary>
		/// <returns>name of the column</returns>
		public string ColumnName()
		{
			return columnName;
		}
		/// <summary>
		/// setter for the column name
		/// </summary>
		/// <param name="nm">name of the column</param>
		public void SetColumnName(string nm)
		{
			// Every set is normalized, including those from the constructor and from XML, so
			// ColumnName can differ from the text passed in.
			columnName = NameUtilities.normalizeName(nm);
		}
		/// <summary>
		/// getter for the column nullability
		/// </summary>
		/// <returns>nullability of the column</returns>
		public bool IsNullable()
		{
			return nullable;
		}
		/// <summary>
		/// setter for the column nullability
		/// </summary>
		/// <param name="nm">column nullability</param>
		public void SetIsNullable(bool nm)
		{
			nullable = nm;
		}
		/// <summary>
		/// getter for the column comment
		/// </summary>
		/// <returns>comment for the column</returns>
		public string Comment()
		{
			return columnComment;
		}
		/// <summary>
		/// setter for the column comment
		/// </summary>
		/// <param name="nm">column comment</param>
		public void SetComment(string nm)
		{
			columnComment = nm;
		}
		/// <summary>
		/// getter for the data type of the column
		/// </summary>
		/// <returns>data type of the column</returns>
		public DataTypeInfo DataType()
		{
			return dataType;
		}
		/// <summary>
		/// setter for the data type of the column
		/// </summary>
		/// <param name="nm">data type of the column</param>
		public void SetDataType(DataTypeInfo nm)
		{
			dataType = nm;
		}
		#endregion accessors

		/// <summary>
		/// Returns the name, the definition and the default clause of the column.
		/// </summary>
		/// <returns>the full text of the column</returns>
		public override string ToString()
		{
			// Parts are joined by single spaces. When there is no clause, null concatenates as
			// empty, so the text ends in a space.
			return ColumnName() + " " + GetColumnDefinition() + " " + GetDefaultOrIdentityClause();
		}//end of ToString

		public void WriteXml(XmlTextWriter aa)
		{
			// The name is written with quotes added and nullability as bool text, "True" or
			// "False". Position and default settings are not written.
			aa.WriteStartElement("COLUMN");
			aa.WriteElementString("NAME", NameUtilities.addLeadingQuotes(ColumnName()));
			aa.WriteElementString("NULLABLE", IsNullable().ToString());
			aa.WriteElementString("COMMENT", Comment());
			DataType().printToXml(aa);
			aa.WriteEndElement();
		}//end of function

		public void AppendToXmlNode(XmlNode whereToSave)
		{
			// New elements are created through whereToSave.OwnerDocument, so whereToSave must be a
			// node inside a document. They are appended in the order NAME, COMMENT, NULLABLE,
			// COLNO, then the data type. Default settings are not written.
			XmlNode namenode = whereToSave.OwnerDocument.CreateNode(XmlNodeType.Element, "NAME", "");
			namenode.InnerText = NameUtilities.addLeadingQuotes(ColumnName());
			whereToSave.AppendChild(namenode);

			XmlNode commentnode = whereToSave.OwnerDocument.CreateNode(XmlNodeType.Element, "COMMENT", "");
			commentnode.InnerText = Comment();
			whereToSave.AppendChild(commentnode);

			XmlNode nullablenode = whereToSave.OwnerDocument.CreateNode(XmlNodeType.Element, "NULLABLE", "");
			nullablenode.InnerText = IsNullable().ToString();
			whereToSave.AppendChild(nullablenode);

			XmlNode cposnode = whereToSave.OwnerDocument.CreateNode(XmlNodeType.Element, "COLNO", "");
			cposnode.InnerText = Position().ToString();
			whereToSave.AppendChild(cposnode);

			DataType().serialize(whereToSave);
		}//end of serialize function

		public void LoadFromXmlNode(XmlNode input)
		{
			// Quotes are removed before the name is normalized. Boolean.Parse and Int32.Parse
			// throw on text they cannot read; COLNO becomes the position the page uses as a
			// sorting key.
			SetColumnName(NameUtilities.removeLeadingQuotes(NameUtilities.readvalue(input, "NAME")));
			SetIsNullable(Boolean.Parse(NameUtilities.readBooleanValue(input, "NULLABLE")));
			SetComment(NameUtilities.readvalue(input, "COMMENT"));
			SetPosition(Int32.Parse(NameUtilities.readIntegerValue(input, "COLNO")));
			// deserialize is called on the instance DataType() returns, so a new DataTypeInfo must
			// be set first; the result then replaces it. Default kind and values are not read, so
			// a loaded column keeps the kind None.
			SetDataType(new DataTypeInfo());
			SetDataType(DataType().deserialize(input.SelectSingleNode("DB2_DATA_TYPE_SPECIFICS")));
		}//end of deserialize function
	}//end of class
	
}
