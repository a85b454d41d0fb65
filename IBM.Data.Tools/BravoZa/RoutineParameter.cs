/*
 * Treats a routine parameter as a DbColumn that also has a name, mode and ordinal position.
 * LoadFromXml fills one from an XML element: name and mode from attributes, then type name,
 * schema, length, scale, comment, binary flag, precision and units from child elements. Some
 * numeric text is parsed without a guard, so bad input can stop a load partway. BuildDeclaration
 * joins mode, name and the column's type declaration into one string. It reports a bad name
 * through ErrorString instead of throwing. FormatDeclaration is the common call of it, and
 * GetStringDefinition returns the bare type with its first parentheses emptied.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;

using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Language;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.BravoZa
{
    [Guid("B41C9CF5-4412-432b-ABEC-94AD77723740")]
	public partial class RoutineParameter : DbColumn, IParameter
	{
		#region Constructors
		public RoutineParameter( VSConnection oConnection ) : base( oConnection )
		{
            this.Name = "";
		}
		#endregion

        #region Public Methods
        
        /// <summary>
        /// Returns a String declaration for this parameter
        /// including the param mode and name
        /// </summary>
        /// <returns></returns>
        public string FormatDeclaration(VSConnection connection, out string ErrorString)
        {
            // Mode is included with single spaces and no ordinal forcing; bForDbName is false, and
            // because it becomes the NOT NULL switch, NOT NULL is never added here.
            return BuildDeclaration(true, false, false, connection, false, out ErrorString);
        }

        /// <summary>
        /// Returns the formal declaration of the data type
        /// with the contents of the first pair of parentheses removed
        /// </summary>
		public string GetStringDefinition(VSConnection connection)
		{
            string strParm = null;

            strParm = cd.DataType.GetFormalDecl(false, false);
            // trim whitespaces from both ends
            if (strParm != null && strParm.Length != 0)
            {
                strParm = strParm.Trim();
                
                // empty the first pair of parentheses
                int nLeftParen = strParm.IndexOf("(", 0);
                int nRightParen = strParm.IndexOf(")", 0);
                // Example: "DECIMAL(10, 2)" gives left 7 and right 13, so the text becomes
                // "DECIMAL(" + ")" + "" = "DECIMAL()"; text without parentheses has both at -1 and
                // is left unchanged, as is "CHAR()" where the gap is 1.
                if (nRightParen - nLeftParen > 1)
                {
                    strParm = strParm.Substring(0, nLeftParen+1) + ")" + strParm.Substring(nRightParen+1, (strParm.Length - (nRightParen + 1)) );
                }
            }
           
            return strParm;
		}
		
		/// <summary>
		/// Returns String for Parameter.
		/// </summary>
		/// <param name="bIncludeMode">whether to include the parameter mode in string. True - include.</param>
        /// <returns>the string definition.</returns>
        public string BuildDeclaration(bool bIncludeMode, 
			bool bIncludeExtraSpaces, 
			bool bForceOrdinal, VSConnection connection,
            bool bForDbName,
			out string ErrorString)
		{
			ErrorString = "";
			string strParm = null;
			
			// Without the mode, the declaration starts directly with the name.
			if (bIncludeMode)
			{
				strParm = Mode.ToString();
				if (bForceOrdinal == true)
				{
					strParm = NguiHelpers.ForceOrdinal(Mode.ToString());
				}
				// Extra spaces means tab separators, for aligned output: one tab after the mode
				// and two after the name.
				if (bIncludeExtraSpaces)
				{
					strParm += "\t";	
				}
				else
				{
					strParm += " ";
				}
			}
			else
			{
				strParm = "";
			}
			// A failing name is still appended; only a message is added, each ending in CR LF, so
			// callers must check ErrorString themselves.
			if (!XmlNameChecks.IsSafe(Name))
			{
                ErrorString = ErrorString + CNLS.loadString("USER_ERROR_PARAM_NAME") + "\r\n";
			}
			strParm += Name;
			if (bIncludeExtraSpaces)
			{
				strParm += "\t\t";	
			}
			else
			{
				strParm += " ";
			}
            // With a null connection the text ends after the name and its separator, with no type.
            if (connection != null)
            {
                // bForDbName is passed on as the include-NOT-NULL switch of GetColumnDeclaration.
                strParm += GetColumnDeclaration(connection, bForDbName);
            }

			return strParm;
		}
		#endregion

		#region Properties

		public string GetIdentifier()
		{
			// A missing definition yields the empty string rather than an exception.
			if (cd == null) return "";
			return SQLIdentifierFormatter.FormatUserIdentifier(cd.GetCompleteName());
		}

		public void SetIdentifier(string value)
		{
			cd.SetCompleteName(value);
		}
		
    	public void LoadFromXml(XmlNode xmlParm)
    	{
    		this.Name = NguiUtilities.QuickLoadAttribute(xmlParm, "PARMNAME");
			this.Name = SQLIdentifierFormatter.FormatModelIdentifier(this.Name);
			
			// determine mode
			string mode = NguiUtilities.QuickLoadAttribute(xmlParm, "PARM_MODE");
			// A missing PARM_MODE leaves Mode unchanged; any value other than IN or OUT, compared
			// after upper-casing, becomes INOUT.
			if (mode != null) 
			{
				mode = mode.ToUpper();
				if (mode.Equals("IN"))
					Mode = ParamMode.IN;
				else if (mode.Equals("OUT"))
					Mode = ParamMode.OUT;
				else
					Mode = ParamMode.INOUT;
			}
			
			// int.Parse throws on non-integer text, which aborts the load with the fields set
			// above already changed.
			ordinalPosition = int.Parse(NguiUtilities.QuickLoadAttributeNotNull(xmlParm, "ORDINAL"));
			
			string strTypename = NguiUtilities.QuickLoadAttribute(xmlParm, "TYPENAME");
			// The long type spellings are shortened before storage, so later GetIdentifier
			// comparisons such as the binary and precision checks see the short names.
			SetIdentifier(CorrectTypeName(strTypename));
			XmlNode typeSchema = null;
			typeSchema = xmlParm.SelectSingleNode("UDSCHEMA");
			if (typeSchema != null)
			{
				DataTypeSchema = SQLIdentifierFormatter.FormatModelIdentifier(typeSchema.InnerXml);
			}
			XmlNode xmlLength = null;

			xmlLength = xmlParm.SelectSingleNode("LENGTH");
			if (xmlLength != null)
				SetLength(System.Convert.ToInt32(xmlLength.InnerXml));
				
			xmlLength = null;
			xmlLength = xmlParm.SelectSingleNode("SCALE");
			if (xmlLength != null)
				SetScale(System.Convert.ToInt32(xmlLength.InnerXml));

			// define the comments for this parm
		    xmlLength = null;
			xmlLength = xmlParm.SelectSingleNode("COMMENT");
			if (xmlLength != null)
			{
				// A whitespace-only comment is ignored and Comment keeps its previous value.
				if (xmlLength.InnerXml.Trim().Length != 0)
				{
					string str = xmlLength.InnerXml;
					UIUtilities.CleanupSpecialChars(ref str);
					this.Comment = str;
				}
			}

			xmlLength = null;
			xmlLength = xmlParm.SelectSingleNode("ISBINARYDATA");
			if (xmlLength != null)
				SetForBitData(IsValidLength(GetIdentifier(), xmlLength.InnerXml));

			xmlLength = null;
			bool bPrecisionSet = false;
			xmlLength = xmlParm.SelectSingleNode("PRECISION");
			// An empty PRECISION element counts as absent.
			if (xmlLength != null && xmlLength.InnerXml.Length != 0)
			{
				SetPrecision(System.Convert.ToInt32(xmlLength.InnerXml));
				bPrecisionSet = true;
			}
				
			xmlLength = null;
			xmlLength = xmlParm.SelectSingleNode("UNITS");
			if (xmlLength != null)
				SetUnit(xmlLength.InnerXml);

			// UNITS is read before this return, so units are loaded whether or not precision was
			// given.
			if (bPrecisionSet)
				return;
				
			// Fallback for DECIMAL, FLOAT and NUMERIC without precision: a LENGTH of 10 and no
			// PRECISION gives precision 10.
			if (GetIdentifier().Equals(VSDataType.SQL_TYPE_DECIMAL) 
				|| GetIdentifier().Equals(VSDataType.SQL_TYPE_FLOAT)
				|| GetIdentifier().Equals(VSDataType.SQL_TYPE_NUMERIC))
			{
				SetPrecision(GetLength());
			}
    	}
    	
    	/// <summary>
    	/// Matching trims and ignores case; an unmatched name is returned untrimmed, and null
    	/// passes through.
    	/// </summary>
    	private string CorrectTypeName(string type)
    	{
    		string tName = type;
			if (type != null)
			{
				if (String.Compare(type.Trim(), "GRAPHIC VARYING", true) == 0)
				{
					tName = "VARGRAPHIC";
				}
				else if (String.Compare(type.Trim(), "DOUBLE-BYTE CHARACTER LARGE OBJECT", true) == 0)
				{
					tName = "DBCLOB";
				}
				else if (String.Compare(type.Trim(), "CHARACTER LARGE OBJECT", true) == 0)
				{
					tName = "CLOB";
				}
				else if (String.Compare(type.Trim(), "BINARY LARGE OBJECT", true) == 0)
				{
					tName = "BLOB";
				}
			}
			return tName;
    	}
    	
    	/// <summary>
    	/// True for the character types when the text parses to 0, -2 or -3, or for any type when
    	/// the text is "B" in either case; text that fails to parse is caught and only the "B" test
    	/// applies.
    	/// </summary>
    	public bool IsValidLength(string type, string strPrecision)
		{
			if (strPrecision == null)
			{
				return false;
			}
			if (strPrecision.Length == 0)
			{
				return false;
			}
			try
			{
				int val = System.Convert.ToInt32(strPrecision);
				if (String.Compare(type, VSDataType.SQL_TYPE_CHAR, true) == 0 || 
				    String.Compare(type, VSDataType.SQL_TYPE_CHARACTER, true) == 0 ||
				    String.Compare(type, VSDataType.SQL_TYPE_VARCHAR, true) == 0 ||
				    String.Compare(type, VSDataType.SQL_TYPE_LONGVARCHAR, true) == 0 ||
				    String.Compare(type, VSDataType.SQL_TYPE_LONGVARCHAR_NOSPACE, true) == 0
				    )
			    {
				    if (val == 0 || val == -2)
				    {
				    	return true;
				    }
				    else if (val == -3)
				    {
				    	return true;
				    }
			    }
			}
			catch
			{}
			if (String.Compare(strPrecision, "B", true) == 0)
			{
				return true;
			}
			return false;
		}
		
		public bool IsYesValue(string strValue)
		{
			if ( strValue != null )
			{
				if ( strValue.Length > 0 )
				{
					// Comparison ignores case, so "yes", "Y" and "Yes" all count; null or empty is
					// false.
					if ( String.Compare( strValue.ToUpper(), "YES", true ) == 0 || String.Compare( strValue.ToUpper(), "Y", true ) == 0 )
					{
						return true;
					}
				}
			}
			return false;
		}
		#endregion
	}
}
