/*
 * Treats view columns as always valid: Validate returns true and performs no checks.
 */
using IBM.Data.Tools.Provider.Common;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.ModelExtension.Common;
using Microsoft.VisualStudio.Data.AdoDotNet;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class ViewColumn : MExtensionBase
    {
        public ViewColumn()
            : base()
        {
        }

        public override bool Validate()
        {
            return true;
        }
    }
}
