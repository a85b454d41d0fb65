namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	using IBM.Data.Tools.Extension.Common;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.ModelExtension.Common;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.BravoZa;
	using System.Windows.Forms ;
	using Microsoft.VisualStudio.Data;

	/// <summary>Extensions to support IBM Triggers</summary>
	public class TabTrigger: IBM.Data.Tools.ModelExtension.Common.MExtensionBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TabTrigger()
		{
		}
	}

}
