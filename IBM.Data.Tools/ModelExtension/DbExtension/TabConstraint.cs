namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	using IBM.Data.Tools.Extension.Common;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.ModelExtension.Common;

	/// <summary>Extensions to support IBM Constraint</summary>
	public class TabConstraint: IBM.Data.Tools.ModelExtension.Common.MExtensionBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TabConstraint()
		{
		}
	}
}
