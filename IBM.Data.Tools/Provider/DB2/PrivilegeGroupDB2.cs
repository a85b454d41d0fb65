/*
 * Passes the connection to the common PrivilegeGroup base and adds nothing; PrivilegeGroupIfx
 * derives from it.
 */
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2
{
   public class PrivilegeGroupDB2 : IBM.Data.Tools.Provider.Common.PrivilegeGroup 
    {
      
      public PrivilegeGroupDB2( VSConnection vsConnection): base (vsConnection)
      {
      }
   }
}
