/*
 * Wraps a DB2Parameter for the provider. The constructor builds it from every argument and stores
 * it in the inherited dbParameter.
 */
using System.Data;
using System.Data.SqlTypes;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.Common
{
	public class VSParameterDB2 : VSParameter
	{
		/// <summary>
		/// IsNullable, Precision and Scale read and write the wrapped DB2Parameter, which the
		/// constructor builds from its nullable, precision and scale arguments.
		/// </summary>
		bool includeNullable=false;
		byte parmPrecision=0;
		byte parmScale=0;
		public VSParameterDB2(string szName, DbType vsType, int size, ParameterDirection pdir,
								bool nullable, byte precision, byte scale, 
								string colName, DataRowVersion dRowVersion, object val)
										: base(szName, vsType, size, pdir)
		{
			dbParameter = new DB2Parameter(szName, vsType, size, pdir, nullable, precision, scale, 
				colName, dRowVersion, val);
		}
		
		public bool IsNullable
		{
			get{return ((DB2Parameter)dbParameter).IsNullable;}
			set{((DB2Parameter)dbParameter).IsNullable = value;}
		}

		public byte Precision
		{
			get{return ((DB2Parameter)dbParameter).Precision;}
			set{((DB2Parameter)dbParameter).Precision = value;}
		}

		public byte Scale
		{
			get{return ((DB2Parameter)dbParameter).Scale;}
			set{((DB2Parameter)dbParameter).Scale = value;}
		}

	}
}
