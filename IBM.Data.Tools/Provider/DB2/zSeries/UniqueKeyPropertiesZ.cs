namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	using System.Windows.Forms;
	using System.Drawing.Design;
	using EnvDTE;
	using IBM.Data.Tools.BravoZa;
	using IBM.Data.Tools.Utilities.Common;
	
	/// <summary>
	/// Property wrapper for a unique key on a mainframe-hosted table; it only changes how a default
	/// name is proposed for a new key.
	/// </summary>
	public class UniqueKeyPropertiesZ : UniqueKeyPropertiesDB2
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public UniqueKeyPropertiesZ()
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="uk"></param>
		public UniqueKeyPropertiesZ(UniqueKey uk) : base (uk)
		{
		}
		
		/// <summary>
		/// Used for generating a unique descriptive name using the object type name and a number.
		/// The dlg uses this to create a default name in the name textbox when creating a new object.
		/// </summary>
		public override string GetANewName()
		{
			// Builds the proposed name from a localized resource string through the short-form
			// helper.
			return UIUtilities.GetANewName_ShortVersion(CNLS.loadString("DEFAULT_UKEY_NAME"));
		}
	}
}
