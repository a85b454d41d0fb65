/*
 * Treats procedure columns as always valid: Validate returns true without inspecting anything.
 */
using IBM.Data.Tools.Provider.Common;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.ModelExtension.Common;
using System.Windows.Forms;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class ProcedureColumn : MExtensionBase
    {
        public ProcedureColumn()
            : base()
        {
        }



        public override bool Validate()
        {
            return true;
        }
    }
}
