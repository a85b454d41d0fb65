/*
 * Two setting-section names, WebServices and ToolsSettings, kept as string constants.
 */
namespace IBM.Data.Tools.db2vcxml
{
	public class ServiceSettingNames
	{
		public const string WebServices = "WebServices";
		public const string ToolsSettings = "ToolsSettings";		
	}
}
