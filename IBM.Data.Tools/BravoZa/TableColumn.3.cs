/*
 * Adds table-only settings to DbColumn: primary key, persisted, identity seed and increment,
 * generated values, formula and order. It keeps its own default value in place of the one DbColumn
 * stores in cd. A static constructor sets class-wide defaults, and the instance constructor copies
 * the persisted and identity ones. GetString builds "name type clause" after blanking any name
 * that fails the XML name check. GetGenerationClause returns the first that applies of a default,
 * a formula or an identity clause.
 */
using System;

using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.BravoZa
{
	public partial class TableColumn : DbColumn, ITableColumn
	{
		/// <summary>
		/// Runs once before the type is first used; these values are shared by every instance.
		/// </summary>
		static TableColumn()
		{
			defIsIdentity = false;
			defIsPersisted = true;
			defIdentitySeed = 0;
			defIdentityIncrement = 1;
			defCacheSize = 20;
		}

		public TableColumn(VSConnection oConnection) : base(oConnection)
		{
			m_bIsPersisted = defIsPersisted;
			m_bIsIdentity = defIsIdentity;
		}
		#region ITableColumn Properties
        bool ITableColumn.IsPrimaryKey
        {
            get { return m_bIsPrimaryKey; }
            set { m_bIsPrimaryKey = value; }
        }
        bool ITableColumn.IsPersisted
        {
            get { return m_bIsPersisted; }
            set { m_bIsPersisted = value; }
        }
        bool ITableColumn.IsIdentity
        {
            get { return m_bIsIdentity; }
            set { m_bIsIdentity = value; }
        }
        int ITableColumn.NumRowsToPersist
        {
            get { return m_nNumRowsToPersist; }
            set { m_nNumRowsToPersist = value; }
        }
        string ITableColumn.Formula
        {
            get { return m_strFormula; }
            set
            {
                // Blank text is stored as null so GetGenerationClause skips the formula; other
                // text goes through DoubleUpChars.
                if (value == null || value.Trim().Length == 0)
                    m_strFormula = null;
                else
                    m_strFormula = NguiUtilities.DoubleUpChars(value);
            }
        }
        /// <summary>
        /// DefaultValue
        /// </summary>
        public override string GetDefaultValue()
        {
            // The override reads m_strDefaultValue, not cd.DataType, so table column defaults are
            // not in the column definition.
            return m_strDefaultValue;
        }

        public override void SetDefaultValue(string value)
        {
            // Blank becomes null; other text is stored as given, without the DoubleUpChars step
            // used for Formula.
            if (value == null || value.Trim().Length == 0)
                m_strDefaultValue = null;
            else
                m_strDefaultValue = value;
        }
        int ITableColumn.IdentityIncrement
        {
            get { return m_nIdentityIncrement; }
            set { m_nIdentityIncrement = value; }
        }
        int ITableColumn.IdentitySeed
        {
            get { return m_nIdentitySeed; }
            set { m_nIdentitySeed = value; }
        }
        string ITableColumn.DataType
        {
            get
            {
                if (cd == null) return "";
                return SQLIdentifierFormatter.FormatUserIdentifier(cd.GetCompleteName());
            }
            set { cd.SetCompleteName(value); }
        }
        bool ITableColumn.GenValues
        {
            get { return m_bGenValues; }
            set { m_bGenValues = value; }
        }
		
		public string GetString(VSConnection connection, out string ErrorString)
		{
		 	string strCol = "";
		 	ErrorString = "";
 	 	
		 	// Failing names are both reported and blanked, so output is still built; a blanked
		 	// Name makes the string start with a space.
		 	if (!XmlNameChecks.IsSafe(Name))
			{
                ErrorString = ErrorString + CNLS.loadString("USER_ERROR_COLUMN_NAME") + "\r\n";
				Name = "";
			}
			if (!XmlNameChecks.IsSafe(_CompleteName))
			{
                ErrorString = ErrorString + CNLS.loadString("USER_ERROR_COLUMN_DATATYPE") + "\r\n";
				_CompleteName = "";
			}
			// True here appends NOT NULL for non-nullable columns; a null generation clause joins
			// as empty, leaving a trailing space.
			strCol = Name + " " + GetColumnDeclaration(connection, true) + " " + GetGenerationClause();
			
			return strCol;
		}
		#endregion
		
		#region Other methods

    	public string GetGenerationClause()
    	{
    		string retString = null;
			// A non-empty default wins even when a formula or identity is also set, giving "WITH
			// DEFAULT " plus the formatted default.
			if (GetDefaultValue() != null && GetDefaultValue().Length != 0)
			{
				retString = "WITH DEFAULT " + SQLIdentifierFormatter.FormatUserIdentifier(GetDefaultValue());
				return retString;
			}
			if (Formula != null && Formula.Length != 0)
			{
				retString = "GENERATED ALWAYS AS (" + SQLIdentifierFormatter.FormatUserIdentifier(Formula) + ")";
				return retString;
			}
			// With no default, no formula and no identity, there is no clause.
			if (IsIdentity == false)
			{
				return null;
			}
			retString = "GENERATED ";
			// GenerateFlag false gives ALWAYS; true gives BY DEFAULT.
			if (GenerateFlag == false)
			{
				retString += "ALWAYS AS IDENTITY "; 
			}
			else
			{
				retString += "BY DEFAULT AS IDENTITY ";
			}
			// Example: seed 1, increment 1, cache on with size 20 gives "GENERATED ALWAYS AS
			// IDENTITY (START WITH 1, INCREMENT BY 1, CACHE 20)".
			retString += "(START WITH " + SeedValue 
				+ ", INCREMENT BY " + IncrementalValue;
			if (UseCache == false)
			{
				retString += ", NO CACHE ";
			}
			else
			{
				retString += ", CACHE " + CacheSize;
			}
			retString += ")";
			return retString;
    	}
	    #endregion

        /// <summary>
        /// Explicit implementation, reachable only through an ITableColumn reference.
        /// </summary>
        string ITableColumn.Order
        {
            get { return m_strOrder; }
            set { m_strOrder = value; }
        }
	}
}
