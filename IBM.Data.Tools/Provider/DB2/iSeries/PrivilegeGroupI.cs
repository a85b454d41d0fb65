/*
 * Keeps the base group privilege behaviour, except that GetDbObject always returns null instead of
 * a command.
 */
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    public class PrivilegeGroupI : PrivilegeGroupDB2
    {
        public PrivilegeGroupI(VSConnection vsConnection) :
                                base(vsConnection)
        {
        }

        public override VSCommand GetDbObject()
        {
            return null;
        }
    }
}
