using System.Data;

namespace IBM.Data.Tools.Provider.Common
{
	/// <summary>
	/// The parameters of a routine to run: one RTNPARAM row per parameter with its name, type,
	/// direction and the value entered for it.
	/// </summary>
	public class rtnParamDataSet : DataSet
	{
		public rtnParamDataSet()
		{
			DataTable parameters = Tables.Add("RTNPARAM");
			parameters.Columns.Add("PARMNAME", typeof(string));
			parameters.Columns.Add("TYPE", typeof(string));
			parameters.Columns.Add("DIRECTION", typeof(string));
			parameters.Columns.Add("VALUE", typeof(string));
		}
	}
}
