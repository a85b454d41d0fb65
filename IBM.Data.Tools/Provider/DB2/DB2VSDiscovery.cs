/*
 * Provides the DB2-specific discovery type by subclassing VSDiscovery without adding any behavior.
 * All discovery logic comes from the base class; the only step taken here is passing the given
 * VSProvider through to the base constructor.
 */
using IBM.Data.DB2;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.Tools;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Property;
using System.Data.OleDb;
using IBM.Data.Tools.BravoZa;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using IBM.Data.Tools.Utilities;
using System.Drawing.Design;


namespace IBM.Data.Tools.Provider.DB2
{
    public class DB2VSDiscovery : VSDiscovery
    {
        /// <summary>
        /// Adds no initialization of its own, so the object's state is whatever the base
        /// constructor builds from vsProvider.
        /// </summary>
        public DB2VSDiscovery(VSProvider vsProvider): base(vsProvider)
        {
           
        }
    }

}
