/*
 * Declares a column type on MExtensionBase whose Validate override ignores all state.
 */
using IBM.Data.Tools.ModelExtension.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class TableColumn : MExtensionBase
    {
        public TableColumn()
        {
        }

        public override bool Validate()
        {
            // Every column passes regardless of its settings.
            return true;
        }
    }
}
