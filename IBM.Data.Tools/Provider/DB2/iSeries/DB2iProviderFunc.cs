/*
 * Trace function ids of the IBM i object providers, after the numbers the other functions use.
 */
namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	internal enum DB2iProviderFunc
	{
		UNIQUE_KEY_PROVIDER_GET_DB_OBJ_DET = 960,
		UNIQUE_KEY_PROVIDER_PRODUCE_CREATE_DDL,
		TP_DB2_LUW_SOURCE
	}
}
