/*
 * Specializes SqlStatement for user-defined function bodies. Statements get the DB2_UDF_SQL
 * prefix, start from a per-platform default chosen by their own static ChooseDefaultQuery, and use
 * raw SQL so BuildParameterList describes their result. Setting Sql also sets Query, and BuildSql
 * only trims it and drops colons instead of generating cursor code.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.BravoZa
{
	[Guid("C198E71C-6ECD-4acb-AF6D-79E51AFE0A6E")]
	public class UdfStatement : SqlStatement
	{
		#region Values
		private static string c_udfName = "DB2_UDF_SQL";
		public static string TableCountQuery = "SELECT COUNT(*) FROM SYSIBM.SYSTABLES AS TABLES";
		public static string TableListQuery = "SELECT NAME, CREATOR, TYPE, CTIME FROM SYSIBM.SYSTABLES";
		public static string Db2ScalarQuery = "ABS(-10)";
		public static string DefaultScalarQuery = "ABS(-10)";
		private static string s_platformUDFList = TableCountQuery;

		public enum UdfKind
		{
			None,
			Scalar,
			Table
		}
		#endregion

		//get the appropriate udf list based on the backend type
		public static new void ChooseDefaultQuery(DbPlatformName type)
		{
			string backendSPList = null;
			// Declared new, so it hides the base method and fills a separate static. z/OS gets the
			// SYSTABLES count query; other platforms get ABS(-10), which BuildParameterList wraps
			// because it is not a statement.
			if(ObjectTypeHelper.a(type, ObjectType.UserDefinedFunction, ref backendSPList))
			{
				s_platformUDFList = backendSPList;
			}
			else
			{
				if(type.Equals(DbPlatformName.zOS) || type.Equals(DbPlatformName.zOS9))
				{
					s_platformUDFList = TableCountQuery;
				}
				else if(type.Equals(DbPlatformName.iSeries))
				{	
					s_platformUDFList = Db2ScalarQuery;
				}
				else
				{	
					s_platformUDFList = DefaultScalarQuery;
				}
			}
		}

		public UdfStatement()
		{
			base.Order = 1;
			UseRawSql = true;
			this.ReturnType = NoneReturnValue;
		}

		public UdfStatement(XmlNode inNode):base(inNode)
		{
			// The base XML constructor sets SqlText without the Sql setter, so Query stays null
			// and BuildSql returns null until Sql is assigned.
			UseRawSql = true;
		}

		#region Properties

		protected override string DefaultQuery
		{
			get { return s_platformUDFList; }
		}

		protected override string NamePrefix
		{
			get { return c_udfName; }
		}

		public override string Sql
		{
			get { return SqlText; }
			set
			{
				// Trailing semicolons are not stripped here, and Query mirrors the text so
				// BuildSql needs no BindParameters.
				this.SqlText=value;
				this.Query=value;
			}
		}

		public override string BuildSql()
		{
			this.CursorDeclaration=null;
			string newResult=this.Query;

			if(newResult==null)
				return null;
			
			if(newResult.Trim().Length==0)
				return null;
			
			newResult=newResult.Trim();
			
			newResult=newResult.Replace(":"," ");
			this.Query=newResult;
			return newResult;
		}

		/// <summary>
		/// Determines if the current UDF is valid
		/// </summary>
		/// <returns>an error message if the udf is not valid, null otherwise</returns>
		public override string GetValidationError(Enum kind)
		{
			// StatementKind comes from DetectStatementKind, so that must run first. DML is
			// rejected, and any other text, such as VALUES 1, fails only for Table kind.
			if(this.StatementKind.Equals(StatementType.Empty))
			{
				return null;
			}

			if(this.StatementKind.Equals(StatementType.Select))
			{
				return null;
			}

			if(this.StatementKind.Equals(StatementType.Delete) ||
				this.StatementKind.Equals(StatementType.Insert) ||
				this.StatementKind.Equals(StatementType.Update))
			{
				if(kind.Equals(UdfKind.Table))
					return ResourceStrings.loadString("ERR_ONLY_SELECT_ALLOWED_FOR_UDF_TBLS");

				return ResourceStrings.loadString("ERR_ONLY_SELECT_ALLOWED_FOR_UDF");
			}

			if(kind.Equals(UdfKind.Table))
				return ResourceStrings.loadString("ERR_INVALID_SQL_FOR_TBL_UDF");

			return null;
		}

		#endregion
	}
}
