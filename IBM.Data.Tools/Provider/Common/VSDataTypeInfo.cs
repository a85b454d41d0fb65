/*
 * Mutable descriptor for one database column type: it holds the ADO.NET DbType, a .NET Type, the
 * type name as a string, size figures (length, precision, scale, unit) and a set of boolean flags
 * and defaults. Only the DbType and length come from the constructor, so every other member stays
 * null, zero or false until its setter is called.
 */
using System;
using System.Data;

namespace IBM.Data.Tools.Provider.Common
{
	public class VSDataTypeInfo
	{
		private DbType dbTypeInst;
		public DbType DbTypeInst
		{
			get { return dbTypeInst; }
			set { dbTypeInst = value; }
		}

		/// <summary>
		/// Kept as a System.Type object, while ListOfDatabaseTypeToFrameworkType maps type names to
		/// strings.
		/// </summary>
		private Type frameworkType;
		public Type FrameworkType
		{
			get { return frameworkType; }
			set { frameworkType = value; }
		}

		private string databaseTypeAsStr;
		public string DatabaseTypeAsStr
		{
			get { return databaseTypeAsStr; }
			set { databaseTypeAsStr = value; }
		}

		private int length;

		/// <summary>
		/// Both arguments are stored as given with no range check, so a zero or negative length is
		/// kept unchanged.
		/// </summary>
		public VSDataTypeInfo(DbType dbType, int length)
		{
			dbTypeInst = dbType;
			this.length = length;
		}

		public int Length
		{
			get { return length; }
			set { length = value; }
		}

		private int precision;
		public int Precision
		{
			get { return precision; }
			set { precision = value; }
		}

		private int scale;
		public int Scale
		{
			get { return scale; }
			set { scale = value; }
		}

		private bool aSCIISchema;
		public bool ASCIISchema
		{
			get { return aSCIISchema; }
			set { aSCIISchema = value; }
		}

		private bool clsid;
		public bool Clsid
		{
			get { return clsid; }
			set { clsid = value; }
		}

		/// <summary>
		/// Independent of the Clsid flag, so setting one does not change the other.
		/// </summary>
		private int clsidLength;
		public int ClsidLength
		{
			get { return clsidLength; }
			set { clsidLength = value; }
		}

		private string defaultSchema;
		public string DefaultSchema
		{
			get { return defaultSchema; }
			set { defaultSchema = value; }
		}

		private bool eBCDICSchema;
		public bool EBCDICSchema
		{
			get { return eBCDICSchema; }
			set { eBCDICSchema = value; }
		}

		private bool forBitData;
		public bool ForBitData
		{
			get { return forBitData; }
			set { forBitData = value; }
		}

		private bool forMixedData;
		public bool ForMixedData
		{
			get { return forMixedData; }
			set { forMixedData = value; }
		}

		private bool forSBCSData;
		public bool ForSBCSData
		{
			get { return forSBCSData; }
			set { forSBCSData = value; }
		}

		private bool noCharSubType;
		public bool NoCharSubType
		{
			get { return noCharSubType; }
			set { noCharSubType = value; }
		}

		private int unit;
		public int Unit
		{
			get { return unit; }
			set { unit = value;	}
		}

		private string defaultValue;
		public string DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = value; }
		}
	}
}
