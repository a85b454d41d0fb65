/*
 * Function result sets always pass validation: Validate is overridden to return true and never
 * calls the base check, so nothing about them is inspected.
 */
namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	using IBM.Data.Tools.Extension.Common;
	using IBM.Data.Tools.ModelExtension.Common;

	/// <summary>Extensions to support IBM Function Result Sets</summary>
	public class FunctionRSet: IBM.Data.Tools.ModelExtension.Common.MExtensionBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FunctionRSet()
		{
		}

		/// <summary>
		/// Function result sets are always valid
		/// </summary>
		public override bool Validate()
		{
			return true;
		}
	}
}
