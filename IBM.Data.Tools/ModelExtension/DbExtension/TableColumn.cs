/*
 * Table column model extension built on the shared extension base, with validation that never
 * rejects.
 */
using IBM.Data.Tools.ModelExtension.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class TableColumn : MExtensionBase
    {
        public TableColumn()
        { 
        
        }

        /// <summary>
        /// No checks run here, so every column passes validation regardless of its state.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }
        



    }
}
