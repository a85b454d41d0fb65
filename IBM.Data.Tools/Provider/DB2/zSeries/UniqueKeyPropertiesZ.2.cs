/*
 * Gives mainframe unique keys a shorter default name; all other property behaviour is inherited
 * from the DB2 wrapper.
 */
#region Import


using IBM.Data.Tools.Property;
using IBM.Data.Tools.BravoZa;
#endregion Import

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class UniqueKeyPropertiesZ : UniqueKeyPropertiesDB2
    {
        public UniqueKeyPropertiesZ()
            : base()
        {
        }
        public UniqueKeyPropertiesZ(UniqueKey uk)
            : base(uk)
        {
        }
        /// <summary>
        /// Also reached from the base parameterless constructor, because that constructor calls
        /// this virtual method.
        /// </summary>
        override public string GetANewName()
        {
            return Utilities.Common.UIUtilities.GetANewName_ShortVersion(Utilities.Common.CNLS.loadString("DEFAULT_UKEY_NAME"));
        }
    }
}
