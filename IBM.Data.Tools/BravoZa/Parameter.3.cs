/*
 * Models one routine parameter and turns it into SQL text for a routine's parameter list, and
 * fills it in from a catalog XML node. BuildDeclaration and BuildDefinition share one pattern: an
 * optional mode keyword, then the name, then a type part picked by DataTypeStyle, which is the
 * built-in SQL type, a LIKE column or a REFERENCES type. GetDeclaration and GetDefinition are the
 * short forms that pass IncludeFormal as the schema flag. ReadFromXml sets the name, mode, ordinal
 * and type first, because its later steps for binary data and defaults test the type name that
 * Owner holds.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Provider.Common;
using System.Xml.Serialization;
using System.Xml;
using IBM.Data.Tools.Property;
using System.Runtime.CompilerServices;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.BravoZa
{
	[Guid("B41C9CF5-4412-432b-ABEC-94AD77723740")]
	public class Parameter : TableColumn, IParameter
	{
		public static int InstanceCount  =0;

		public enum ParamMode
		{
			IN = 0,
			OUT = 1,
			INOUT = 2
		}

		[XmlElement(DataType = "ParamMode")]
		public ParamMode Mode;
		protected string m_Like_OwnerName=null;
		protected string m_Like_TableName=null;
		protected string m_Like_ColumnName=null;
		protected bool likeEnabled;
		/// <summary>
		/// Defaults to the SQL-type style, so a new parameter takes the BuildColumnDefinition
		/// branch unless the style is changed.
		/// </summary>
		protected string m_DataTypeStyle = ResourceStrings.loadString( "IDS_PARAM_SPECIFY_DTYPE_SQL" );
		protected string m_References_Type = ResourceStrings.loadString( "IDS_PARAM_REF_TEXT" );

		public bool LikeEnabled
		{
			get{ return likeEnabled;}
			set{ likeEnabled = value;}
		}

		public string DataTypeStyle
		{
			get{ return m_DataTypeStyle;}
			set{ m_DataTypeStyle = value;}
		}

		public string LikeOwnerName
		{
			get{ return m_Like_OwnerName;}
			set
			{
				// Null, empty or whitespace-only input is stored as null, so the LIKE builder's
				// null and length checks skip that part.
				if(null != value && value.Trim().Length != 0)
					m_Like_OwnerName = SqlPatternBuilder.c( value );
				else
					m_Like_OwnerName = null;
			}
		}

		public string LikeTableName
		{
			get{ return m_Like_TableName;}
			set
			{
				if(null != value && value.Trim().Length != 0)
					m_Like_TableName = SqlPatternBuilder.c( value );
				else
					m_Like_TableName = null;
			}
		}
		
		public string LikeColumnName
		{
			get{ return m_Like_ColumnName;}
			set
			{
				if(null != value && value.Trim().Length != 0)
					m_Like_ColumnName = SqlPatternBuilder.c( value );
				else
					m_Like_ColumnName = null;
			}
		}

		public string ReferencesType
		{
			get{ return m_References_Type;}
			set{ m_References_Type = value;}
		}

		/// <summary>
		/// When true, the mode keyword is written before the name. The second constructor can turn
		/// it off.
		/// </summary>
		public bool IncludeFormal = true;

		public Parameter( VSConnection conn )
		:base( conn )
		{
			// Starts as an empty string rather than null, so name validation and the string
			// concatenation always get a string.
			this.Name = "";
		}

		public Parameter( VSConnection conn, bool bShowSchema )
		:base( conn )
		{
			this.Name = "";
			IncludeFormal = bShowSchema;
		}

		// outputs the sql for creating the parameter
		public string GetDeclaration( VSConnection currentConn, out string informational )
		{
			return BuildDeclaration( IncludeFormal, false, false, currentConn, false, out informational );
		}

        // outputs the sql for creating the parameter
        public string GetDefinition(VSConnection currentConn, out string informational)
        {
            return BuildDefinition(IncludeFormal, false, false, currentConn, false, out informational);
	    }

		/// <summary>
		/// Removes what sits between the first "(" and the first ")". "VARCHAR(30)" has "(" at
		/// index 7 and ")" at index 10; the gap of 3 is more than 1, so the result is "VARCHAR(" +
		/// ")" + "" = "VARCHAR()". A string with no parentheses gives -1 for both, a gap of 0, and
		/// is returned trimmed but otherwise unchanged.
		/// </summary>
		public string getDataTypeString( VSConnection currentConn )
		{
			string str=null;
			str = DataType.GetFormalDecl(false, false);

			if(null != str)
			{
				if (!str.Equals(""))
				{
					int leftIndex;
					int rightIndex;
					str = str.Trim();
					leftIndex = str.IndexOf("(",0);
					rightIndex = str.IndexOf(")",0);
					if ((rightIndex - leftIndex) > 1)
					{
						str = str.Substring(0, leftIndex+1) + ")" + str.Substring(rightIndex+1, (str.Length - (rightIndex+1)));
					}
				}
			}

			return str;
		}

		public string BuildDeclaration( bool bShowSchema, bool bLike, bool bShowType, VSConnection currentConn, bool alterFunc, out string informational )
		{
			// Empty means the name passed validation. An invalid name adds a message line, but the
			// name is still written into the SQL.
			informational="";
			string str = null;

			if(bShowSchema)
			{
				str = Mode.ToString();

				if(bShowType)
				{
					str = IStatementIndex.a( Mode.ToString() );
				}

				// The LIKE layout uses tabs so that several declarations line up in columns. Other
				// layouts use one space.
				if(bLike)
					str += "\t";
				else
					str +=" ";
			}

			if(!NameValidator.b( Name ))
			{
				informational = informational + ResourceStrings.loadString("USER_ERROR_PARAM_NAME") + "\r\n";
			}

			// str is still null when the mode is skipped, and C# treats a null string in
			// concatenation as empty, so the result starts with the name.
			str += Name;

			if(bLike)
				str += "\t\t";
			else
				str +=" ";

			// With no connection, the result stops after the name and its separator, and no type
			// is added.
			if(!(currentConn is null))
				str+= BuildColumnDefinition( currentConn, alterFunc );

			return str;
		}

		public string BuildDefinition( bool showSchema, bool isLikeProc, bool isShowType, VSConnection currentConn, bool alterFunc, out string informational )
		{
			informational="";
			string str = null;

			if(showSchema)
			{
				if( String.Compare( Mode.ToString(), ResourceStrings.loadString("PARAM_TYPE_IN"), true ) == 1 )
				{
					str = Mode.ToString();

					if(isShowType)
					{
						str = IStatementIndex.a( Mode.ToString() );
					}

					if(isLikeProc)
						str += "\t";
					else
						str +=" ";
				}
			}

			if(!NameValidator.b( Name ))
			{
				informational = informational + ResourceStrings.loadString("USER_ERROR_PARAM_NAME") + "\r\n";
			}

			str += Name;

			if(isLikeProc)
				str += "\t\t";
			else
				str +=" ";

			if(currentConn is null)
				return str;

			// The style is compared case-insensitively with the three resource strings. If none
			// matches, no type or default is written.
			if( String.Compare( DataTypeStyle, ResourceStrings.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"), true ) == 0 )
			{
				str += BuildColumnDefinition( currentConn, alterFunc );

				if( GetDefaultValue() != null )
				{
					if( GetDefaultValue().Length > 0 )
					{
						str = str + " DEFAULT " + GetDefaultValue();
					}
				}
			}
			else if( String.Compare( DataTypeStyle, ResourceStrings.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE"), true ) == 0 )
			{
				// Each later non-empty part replaces the earlier text. With owner "S", table "T"
				// and column "C", the column gives "C", the table gives "T.C" and the owner gives
				// "S.T.C".
				string strFinalLike = "";

				if( LikeColumnName != null )
				{
					if( LikeColumnName.Length > 0 )
					{
						strFinalLike += LikeColumnName;
					}
				}

				if( LikeTableName != null )
				{
					if( LikeTableName.Length > 0 )
					{
						strFinalLike = LikeTableName + "." + LikeColumnName;
					}
				}

				if( LikeOwnerName != null )
				{
					if( LikeOwnerName.Length > 0 )
					{
						strFinalLike = LikeOwnerName + "." + LikeTableName + "." + LikeColumnName;
					}
				}

				str = str + "LIKE " + strFinalLike;

				if( GetDefaultValue() != null )
				{
					if( GetDefaultValue().Length > 0 )
					{
						str = str + " DEFAULT " + GetDefaultValue();
					}
				}
			}
			else if( String.Compare( DataTypeStyle, ResourceStrings.loadString("IDS_PARAM_SPECIFY_DTYPE_REF"), true ) == 0 )
			{
				string strRefType = "";

				if( ReferencesType != null )
				{
					if( ReferencesType.Length > 0 )
					{
						strRefType += ReferencesType;
					}
				}

				str = str + "REFERENCES " + strRefType;

				// LikeEnabled only takes effect in the REFERENCES form, where it adds DEFAULT
				// NULL.
				if( LikeEnabled == true )
				{
					str = str + " DEFAULT NULL";
				}
			}
			
			return str;
		}

		/// <summary>
		/// Builds only the type part that comes after a name. It covers the SQL-type and REFERENCES
		/// styles. A LIKE style, or a null connection, leaves just the leading separator.
		/// </summary>
		public string BuildReferencesClause( bool showSchema, VSConnection currentConn, out string informational )
		{
			informational="";
			string str = null;

			if(showSchema)
				str +="\t\t";
			else
				str +=" ";

			if(currentConn is null)
				return str;

			if( String.Compare( DataTypeStyle, ResourceStrings.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"), true ) == 0 )
			{
				str += BuildColumnDefinition( currentConn, false );
			}
			else if( String.Compare( DataTypeStyle, ResourceStrings.loadString("IDS_PARAM_SPECIFY_DTYPE_REF"), true ) == 0 )
			{
				string strRefType = "";

				if( ReferencesType != null )
				{
					if( ReferencesType.Length > 0 )
					{
						strRefType += ReferencesType;
					}
				}

				str = str + "REFERENCES " + strRefType;
			}

			return str;
		}

		/// <summary>
		/// Despite its name, this holds the parameter's data type name as a formatted identifier.
		/// ReadFromXml compares it against SQL type constants. With no DataType the getter returns
		/// an empty string.
		/// </summary>
		public string Owner
		{
			get
			{
				if (DataType == null)
					return "";

				return SQLIdentifierFormatter.FormatUserIdentifier(DataType.a());
			}
			set
			{
				DataType.a(value);
			}
		}

		public void ReadFromXml(XmlNode serializeInto)
		{
			string cleanComment;
			string temp;
			// Each element is looked up in uppercase first, and a null result falls back to the
			// lowercase spelling.
			if (SqlPatternBuilder.a(serializeInto, "PARMNAME") == null)
			{
				this.Name = SqlPatternBuilder.a(serializeInto, "parmname");
			}
			else
			{
				this.Name = SqlPatternBuilder.a(serializeInto, "PARMNAME");
			}
			this.Name = SQLIdentifierFormatter.FormatModelIdentifier(this.Name);
			string strParamMode = SqlPatternBuilder.a(serializeInto, "PARM_MODE");
			// A missing PARM_MODE element leaves Mode as it was. Any value other than IN or OUT,
			// in any case, becomes INOUT.
			if (strParamMode != null)
			{
				strParamMode = strParamMode.ToUpper();
				if (strParamMode.Equals("IN"))
				{
					this.Mode = Parameter.ParamMode.IN;
				}
				else
				{
					if (strParamMode.Equals("OUT"))
					{
						this.Mode = Parameter.ParamMode.OUT;
					}
					else
					{
						this.Mode = Parameter.ParamMode.INOUT;
					}
				}
			}
			if (SqlPatternBuilder.a(serializeInto, "ORDINAL") == null)
			{
				// int.Parse throws on non-numeric or missing text, which aborts the whole read.
				Ordinal = int.Parse(SqlPatternBuilder.c(serializeInto, "ordinal"));
			}
			else
			{
				Ordinal = int.Parse(SqlPatternBuilder.c(serializeInto, "ORDINAL"));
			}
			temp = "";
			if (SqlPatternBuilder.a(serializeInto, "TYPENAME") != null)
			{
				temp = SqlPatternBuilder.a(serializeInto, "TYPENAME");
			}
			else
			{
				temp = SqlPatternBuilder.a(serializeInto, "typename");
			}
			// The type name is set here because the ISBINARYDATA check and the final
			// DECIMAL/FLOAT/NUMERIC test both read it back through Owner.
			this.Owner = this.getParamType(temp);
			XmlNode subNode = null;
			subNode = serializeInto.SelectSingleNode("UDSCHEMA");
			if (subNode != null)
			{
				DataTypeSchema = SQLIdentifierFormatter.FormatModelIdentifier(subNode.InnerXml);
			}
			subNode = null;
			subNode = serializeInto.SelectSingleNode("LENGTH");
			if (subNode == null)
			{
				subNode = serializeInto.SelectSingleNode("length");
			}
			if (subNode != null)
			{
				SetLength(System.Convert.ToInt32(subNode.InnerXml));
			}
			subNode = null;
			subNode = serializeInto.SelectSingleNode("SCALE");
			if (subNode == null)
			{
				subNode = serializeInto.SelectSingleNode("scale");
			}
			if (subNode != null)
			{
				SetScale(System.Convert.ToInt32(subNode.InnerXml));
			}
			subNode = null;
			subNode = serializeInto.SelectSingleNode("COMMENT"); 
			if (subNode != null)
			{
				// A comment that is empty or only whitespace leaves the existing Comment
				// untouched.
				if (subNode.InnerXml.Trim().Length != 0)
				{
					cleanComment = subNode.InnerXml;
					UIUtilities.CleanupSpecialChars(ref cleanComment);
					Comment = cleanComment;
				}
			}
			subNode = null;
			subNode = serializeInto.SelectSingleNode("ISBINARYDATA");
			if (subNode != null)
			{
				// The flag is true when a character-type parameter carries a length code of 0, -2
				// or -3, or when the value is "B".
				SetForBitData(IsLengthValidForType(this.Owner, subNode.InnerXml));
			}
			subNode = null;
			bool paramDataTypeAssign = false;
			subNode = serializeInto.SelectSingleNode("PRECISION");
			if (subNode != null && subNode.InnerXml.Length != 0)
			{
				SetPrecision(System.Convert.ToInt32(subNode.InnerXml));
				paramDataTypeAssign = true;
			}
			subNode = null;
			subNode = serializeInto.SelectSingleNode("UNITS");
			if (subNode != null)
			{
				SetUnit(subNode.InnerXml);
			}
			// A non-empty PRECISION element ends the read here, so the numeric-type step below
			// runs only when precision was absent.
			if (paramDataTypeAssign)
			{
				return;
			}
			if (this.Owner.Equals(VSDataType.SQL_TYPE_DECIMAL)
				|| this.Owner.Equals(VSDataType.SQL_TYPE_FLOAT)
				|| this.Owner.Equals(VSDataType.SQL_TYPE_NUMERIC))
			{
				ReferencesType = GetDefaultValue();
			}
		}

		/// <summary>
		/// Maps the long catalog spellings to short type keywords, ignoring case and surrounding
		/// spaces, so "binary large object" becomes "BLOB". Any other name, and null, is returned
		/// exactly as given.
		/// </summary>
		private string getParamType(string strParamTypeName)
		{
			string textDataType = strParamTypeName;
			if (strParamTypeName != null)
			{
				if (String.Compare(strParamTypeName.Trim(), "GRAPHIC VARYING", true) == 0)
				{
					textDataType = "VARGRAPHIC";
				}
				else if (String.Compare(strParamTypeName.Trim(), "BINARY LARGE OBJECT", true) == 0)
				{
					textDataType = "BLOB";
				}
				else if (String.Compare(strParamTypeName.Trim(), "CHARACTER LARGE OBJECT", true) == 0)
				{
					textDataType = "CLOB";
				}
				else if (String.Compare(strParamTypeName.Trim(), "DOUBLE-BYTE CHARACTER LARGE OBJECT", true) == 0)
				{
					textDataType = "DBCLOB";
				}
			}
			return textDataType;
		}

		/// <summary>
		/// Returns true when value is "B" in either case. It also returns true when value parses to
		/// 0, -2 or -3 and the type is one of the five character-type constants. For example,
		/// ("CHAR", "B") fails to parse, the error is caught, and the final test returns true. An
		/// integer type with "0" returns false.
		/// </summary>
		public bool IsLengthValidForType(string paramdatatype, string value)
		{
			if (value == null || value.Length == 0)
			{
				return false;
			}

			int length = 0;

			try
			{
				length = Convert.ToInt32(value);
				if (String.Compare(paramdatatype, VSDataType.SQL_TYPE_CHAR, true) == 0
					|| String.Compare(paramdatatype, VSDataType.SQL_TYPE_CHARACTER, true) == 0
					|| String.Compare(paramdatatype, VSDataType.SQL_TYPE_VARCHAR, true) == 0
					|| String.Compare(paramdatatype, VSDataType.SQL_TYPE_LONGVARCHAR, true) == 0
					|| String.Compare(paramdatatype, VSDataType.SQL_TYPE_LONGVARCHAR_NOSPACE, true) == 0)
				{
					if (length == 0 || length == -2 || length == -3)
					{
						return true;
					}
				}
			}
			catch
			{
			}
			return String.Compare(value, "B", true) == 0;
		}

		/// <summary>
		/// Accepts "Y" or "YES" in any case. Null, empty and all other text give false.
		/// </summary>
		public bool ParseYesNo(string nullable)
		{
			if (nullable != null)
			{
				if (nullable.ToUpper().Equals("Y") || nullable.ToUpper().Equals("YES"))
				{
					return true;
				}
			}
			return false;
		}
	}
}
