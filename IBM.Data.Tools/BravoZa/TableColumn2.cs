/*
 * Models a table column, keeps its key, persisted, identity, formula, sort-order and default-value
 * state behind explicit ITableColumn members, and turns that state into one column definition
 * line. GetString checks the name and data type, asks the connection whether the column default
 * clause feature is supported, then joins the name, the text from BuildColumnDefinition and the
 * clause from BuildIdentityClause. That feature answer is kept in CacheSupported and read by
 * BuildIdentityClause, so calling BuildIdentityClause on its own uses whatever the last GetString
 * call stored, or false if GetString has never run.
 */
using System;
using System.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;
//This file defines all the Classes, Methods and Properties of Table Column
//Object
namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// The TableColumn2 class defines system independent properties and methods
	/// specific to a DBMS Table Column.
	/// </summary>
	public class TableColumn2 : TableColumn, ITableColumn
	{
		protected string FormulaText;
		protected bool PrimaryKeyFlag;
		protected int RowsToPersist;
		protected int IdentityStep;
		protected int SeedValue;
		protected bool GenerateValuesFlag;
		protected string SortOrderText;
		protected bool GeneratedFlag;
		protected bool CacheSupported;
		/// <summary>
		/// Holds either null or a string with non-blank content, because SetDefaultValue turns null
		/// and whitespace-only input into null.
		/// </summary>
		private string defaultValue;
		/// <summary>
		/// These initializers read the static defaults when each instance is built, so changing
		/// DefaultPersisted or DefaultIdentity later affects only columns created afterwards.
		/// </summary>
		protected bool PersistedFlag = DefaultPersisted;
		protected bool IdentityFlag = DefaultIdentity;

		/// <summary>
		/// Public, static and writable, so one change applies to every column in the process.
		/// </summary>
		public static bool DefaultIdentity = false;
		public static bool DefaultPersisted = true;
		public static int DefaultRowsToPersist = 0;
		public static int DefaultIdentityStep = 1;
		public static int DefaultCacheSize = 20;

		public TableColumn2(VSConnection objVSConnInst)
			: base(objVSConnInst)
		{
		}

		/// <summary>
		/// Gets or sets a boolean to indicate if the column is part of the primary key.
		/// </summary>
		bool ITableColumn.IsPrimaryKey
		{
			get { return PrimaryKeyFlag; }
			set { PrimaryKeyFlag = value; }
		}

		/// <summary>
		/// Gets or sets a boolean to indicate if the column is persisted.
		/// </summary>
		bool ITableColumn.IsPersisted
		{
			get { return PersistedFlag; }
			set { PersistedFlag = value; }
		}

		public bool GetGeneratedFlag()
		{
			return GeneratedFlag;
		}

		public void SetGeneratedFlag(bool value)
		{
			GeneratedFlag = value;
		}

		/// <summary>
		/// Gets or sets a boolean to indicate if the column is an identity or not.
		/// </summary>
		bool ITableColumn.IsIdentity
		{
			get { return IdentityFlag; }
			set { IdentityFlag = value; }
		}

		int ITableColumn.NumRowsToPersist
		{
			get { return RowsToPersist; }
			set { RowsToPersist = value; }
		}

		/// <summary>
		/// Gets or sets the formula for this tablecolumn.
		/// Default is null.
		/// </summary>
		string ITableColumn.Formula
		{
			get { return FormulaText; }
			set
			{
				// Blank input is stored as null, so the getter yields either null or normalized
				// text; for example "   " becomes null.
				if (value == null)
					FormulaText = null;
				else if (value.Trim().Length == 0)
					FormulaText = null;
				else
					FormulaText = SqlPatternBuilder.Normalize(value);
			}
		}

		public override string GetDefaultValue()
		{
			return defaultValue;
		}

		public override void SetDefaultValue(string value)
		{
			if (value == null)
				defaultValue = null;
			else if (value.Trim().Length == 0)
				defaultValue = null;
			else
				defaultValue = value;
		}

		/// <summary>
		/// Gets or sets increment for this tablecolumn.
		/// </summary>
		int ITableColumn.IdentityIncrement
		{
			get { return IdentityStep; }
			set { IdentityStep = value; }
		}

		/// <summary>
		/// Gets or sets the identity start for this tablecolumn.
		/// </summary>
		int ITableColumn.IdentitySeed
		{
			get { return SeedValue; }
			set { SeedValue = value; }
		}

		/// <summary>
		/// Gets or sets the data type string for this tablecolumn.
		/// </summary>
		string ITableColumn.DataType
		{
			get
			{
				// A missing DataType object reads as an empty string rather than throwing, but the
				// setter has no such check and needs DataType to exist.
				if (DataType == null)
					return "";
				else
					return SQLIdentifierFormatter.FormatUserIdentifier(DataType.GetString());
			}
			set
			{
				DataType.SetString(value);
			}
		}

		bool ITableColumn.GenValues
		{
			get { return GenerateValuesFlag; }
			set { GenerateValuesFlag = value; }
		}

		/// <summary>
		/// Returns the Identity String for this TableColumn Object.
		/// </summary>
		/// <returns>Returns the Identity String.</returns>
		public string BuildIdentityClause()
		{
			// Precedence is default value first, then generated expression, then identity; with
			// none of them set the result is null.
			string strIdentity = null;

			if (GetDefaultValue() == null || GetDefaultValue().Length == 0)
			{
				if (GetGeneratedExpression() != null && GetGeneratedExpression().Length != 0)
				{
					strIdentity = "GENERATED ALWAYS AS (" + SQLIdentifierFormatter.FormatUserIdentifier(GetGeneratedExpression()) + ")";
					return strIdentity;
				}

				if (!this.IsGeneratedAlways())
					return null;

				strIdentity = "GENERATED ";
				if (this.IsByDefaultAs())
					strIdentity += "BY DEFAULT AS IDENTITY ";
				else
					strIdentity += "ALWAYS AS IDENTITY ";

				// For example, seed 1, increment 5 and a cached column whose GetIdentityCache
				// returns 20 give "GENERATED ALWAYS AS IDENTITY (START WITH 1, INCREMENT BY 5,
				// CACHE 20)".
				strIdentity += "(START WITH " + GetIdentitySeed() + ", INCREMENT BY " + this.GetIdentityIncrement();

				if (IsCached())
					strIdentity += ", CACHE " + this.GetIdentityCache();
				else
					strIdentity += ", NO CACHE ";
				strIdentity += ")";
				return strIdentity;
			}

			// A default value skips all identity text; with the feature flag set the clause is
			// "DEFAULT " plus the formatted value, otherwise "WITH DEFAULT " plus it.
			if (CacheSupported)
				strIdentity = "DEFAULT " + SQLIdentifierFormatter.FormatUserIdentifier(GetDefaultValue());
			else
				strIdentity = "WITH DEFAULT " + SQLIdentifierFormatter.FormatUserIdentifier(GetDefaultValue());
			return strIdentity;
		}
        
		/// <summary>
		/// Gets the TableColumn String for this Object. This represents the 
		/// Create DDL statement to create the column.
		/// </summary>
		/// <param name="objVSConnInst">A Connection Object that holds the Connection 
		/// parameters specified by the user and the ProviderComponents.</param>
		/// <param name="strErrors">A string containing the errors related to this Column</param>
		/// <returns>TableColum String</returns>
		public new string GetString(VSConnection objVSConnInst, out string strErrors)
		{
			// Errors are collected one per line instead of thrown, and an invalid name or data
			// type is blanked so a result string is still built.
			string retVal = "";
			strErrors = "";
			if (!NameValidator.IsValid(Name))
			{
				strErrors = strErrors + ResourceStrings.loadString("USER_ERROR_COLUMN_NAME") + "\r\n";
				Name = "";
			}
			if (!NameValidator.IsValid(this.GetDataType()))
			{
				strErrors = strErrors + ResourceStrings.loadString("USER_ERROR_COLUMN_DATATYPE") + "\r\n";
				this.SetDataType("");
			}

			// With a null connection the flag keeps the value from an earlier call.
			if (objVSConnInst != null)
				CacheSupported = objVSConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ColumnDefaultClause);

			// When the feature is not supported, BuildColumnDefinition gets true as its second
			// argument, and no NOT NULL or time-qualifier check is added here.
			if (!CacheSupported)
			{
				retVal = Name + " " + BuildColumnDefinition(objVSConnInst, true) + " " + BuildIdentityClause();
			}
			else
			{
				retVal = Name + " " + BuildColumnDefinition(objVSConnInst, false) + " " + BuildIdentityClause();

				if (!this.GetNullable())
					retVal += " NOT NULL";

				if (NameValidator.IsValid(this.GetDataType()))
				{
					// Interval and datetime types also need a valid time qualifier; a missing one
					// only adds an error line, and the text is still returned.
					if ((((this.GetDataType().Trim().ToUpper()).Equals(VSDataType.SQL_TYPE_INTERVAL))
						|| ((this.GetDataType().Trim().ToUpper()).Equals(VSDataType.SQL_TYPE_DATETIME)))
						&& !NameValidator.IsValid(this.GetTimeQualifierForDateTime()))
					{
						strErrors = strErrors + ResourceStrings.loadString("USER_ERROR_COLUMN_DATATYPE_DATETIME_INTERVAL") + "\r\n";
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Gets or sets the orderby attribute 
		/// </summary>
		string ITableColumn.Order
		{
			get { return SortOrderText; }
			set { SortOrderText = value; }
		}
	}
}
