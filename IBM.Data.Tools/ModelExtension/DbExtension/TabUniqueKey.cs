namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	using IBM.Data.Tools.Extension.Common;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.ModelExtension.Common;

	/// <summary>Extensions to support IBM UniqueKeys</summary>
	public class TabUniqueKey: IBM.Data.Tools.ModelExtension.Common.MExtensionBase
	{
		/// constructor
		public TabUniqueKey()
		{
		}
	}
}
