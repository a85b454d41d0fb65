/*
 * TabForeignKey adds only a parameterless constructor and inherits everything else from
 * MExtensionBase.
 */
using IBM.Data.Tools.ModelExtension.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class TabForeignKey : MExtensionBase
    {
        public TabForeignKey()
            : base()
        {
        }
    }
}
