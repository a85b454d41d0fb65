using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.DB2;

using IBM.Data.Tools.ModelExtension.Common;

using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	public class ViewColumn : MExtensionBase
	{
		public ViewColumn() : base()
		{
		}

		/// <summary>
		/// Always reports view columns as valid; no check is made here.
		/// </summary>
		public override bool Validate() 
		{
			return true;
		}   
	}
}
