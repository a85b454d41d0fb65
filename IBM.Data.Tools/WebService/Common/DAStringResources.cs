/*
 * Holds string keys as public const fields; each value equals its field name, and the compiler
 * inlines them into every caller.
 */
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.WebService.Common
{
	public class DAStringResources
	{
		public const string DATA_ADAPTERS = "DATA_ADAPTERS";
		public const string DATA_ADAPTER = "DATA_ADAPTER";
		public const string WSDL_Location = "WSDL_Location";
		public const string TestUrl = "TestUrl";
		public const string WSDoc = "WSDoc";
		public const string OperationDoc = "OperationDoc";
		public const string WebServices ="WebServices";
	}
}
