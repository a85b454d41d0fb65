/*
 * Wraps two DadxUtil conversions so neither override lets an exception escape, falling back to a
 * fixed default type name instead.
 */
namespace IBM.Data.Tools.WebService.DB2
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.WebService.Common;

	internal class c : IBMWebServiceConsumer
	{
		public c(VSConnection connection)
			: base(connection)
		{
		}

		public override string b(string xsdType)
		{
			// Null or empty input, or any exception thrown by DadxUtil.b, leaves this default as
			// the result.
			string sqlType = "VARCHAR";
			try
			{
				if (xsdType != null && xsdType.Length != 0)
				{
					sqlType = DadxUtil.b(xsdType);
				}
			}
			catch
			{
			}

			return sqlType;
		}

		public override string a(string sqlType)
		{
			// Same fallback rule as b, applied to DadxUtil.c.
			string xsdType = "xsd:String";
			try
			{
				if (sqlType != null && sqlType.Length != 0)
				{
					xsdType = DadxUtil.c(sqlType);
				}
			}
			catch
			{
			}

			return xsdType;
		}
	}
}
