using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// This class gets the list of groups on DB2/Z
    /// </summary>
    public class PrivilegeGroupZ : PrivilegeGroupDB2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrivilegeGroupZ"/> class.
        /// </summary>
        /// <param name="vsConnection">The VS connection.</param>
        public PrivilegeGroupZ(VSConnection vsConnection)
            : base(vsConnection)
        {
        }
    }
}
