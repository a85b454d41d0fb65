namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	using IBM.Data.Tools.Extension.Common;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.ModelExtension.Common;

	/// <summary>Extensions to support IBM Foreign Key</summary>
	public class TabForeignKey: IBM.Data.Tools.ModelExtension.Common.MExtensionBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TabForeignKey()
		{
		}
	}
}
