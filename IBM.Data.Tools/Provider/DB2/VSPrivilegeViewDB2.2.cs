/*
 * View privilege class that only hands the connection to VSPrivilegeDB2; PrivilegeViewIfx builds
 * on it.
 */
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2
{
   public class VSPrivilegeViewDB2 : VSPrivilegeDB2
   
    {
      
      public VSPrivilegeViewDB2( VSConnection vsConnection): base (vsConnection)
      {
      }                
  }
 
}
