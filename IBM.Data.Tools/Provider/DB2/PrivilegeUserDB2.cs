/*
 * Passes the connection to the common PrivilegeUser base and adds nothing; PrivilegeUserIfx
 * derives from it.
 */
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2
{
   public class PrivilegeUserDB2 : IBM.Data.Tools.Provider.Common.PrivilegeUser  
    {
      
      public PrivilegeUserDB2( VSConnection vsConnection): base (vsConnection)
      {
      }
   }
}
