using System.Windows.Forms;
using IBM.Data.Tools.Designer;
using IBM.Data.Tools.Provider.Common;



namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	/// <summary>
	/// A pass thru properties object that we can set up for attributes in a ForeignKey.
	/// </summary>

	public class ForeignKeyPropertiesZ : ForeignKeyPropertiesDB2
    {
        
        public ForeignKeyPropertiesZ() :
            base()
		{}

        public ForeignKeyPropertiesZ(IBM.Data.Tools.BravoZa.ForeignKey fk) :
            base(fk)
		{}

        /// <summary>
        /// New foreign key names are built from the localized default key name resource.
        /// </summary>
        public override string GetANewName()
        {
            return IBM.Data.Tools.Utilities.Common.UIUtilities.
                GetANewName_ShortVersion (Utilities.Common.CNLS.loadString("DEFAULT_FKEY_NAME"));
        }

    }





}
