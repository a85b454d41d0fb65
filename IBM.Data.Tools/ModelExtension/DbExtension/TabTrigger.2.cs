/*
 * TabTrigger adds only a parameterless constructor and inherits all else from MExtensionBase.
 */
using IBM.Data.Tools.ModelExtension.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class TabTrigger : MExtensionBase
    {
        public TabTrigger()
            : base()
        {
        }
    }
}
