/*
 * Schemas adds only a public constructor to MExtension and an override of SignUpFeatureList that
 * does nothing beyond calling the base version.
 */
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.ModelExtension.Common;

using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    /// <summary>
    /// Schemas returns a list of all schemas.
    /// </summary>
    public class Schemas : MExtension
    {

        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
        }

        public Schemas() : base()
        {
        }

    }
}
