/*
 * Function columns always pass validation: Validate is overridden to return true and never calls
 * the base check, so nothing about them is inspected.
 */
namespace IBM.Data.Tools.ModelExtension.DbExtension
{
	using IBM.Data.Tools.Extension.Common;
	using IBM.Data.Tools.ModelExtension.Common;

	/// <summary>Extensions to support IBM Function Columns</summary>
	public class FunctionColumn: IBM.Data.Tools.ModelExtension.Common.MExtensionBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FunctionColumn()
		{
		}

		/// <summary>
		/// Function columns are always valid
		/// </summary>
		public override bool Validate()
		{
			return true;
		}
	}
}
