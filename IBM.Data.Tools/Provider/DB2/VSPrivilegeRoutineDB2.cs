/*
 * Routine privilege class that hands the connection to VSPrivilegeDB2 and adds no members of its
 * own.
 */
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;


namespace IBM.Data.Tools.Provider.DB2
{
   public class VSPrivilegeRoutineDB2 : VSPrivilegeDB2

    {
      
      public VSPrivilegeRoutineDB2( VSConnection vsConnection): base (vsConnection)
      {
      }
   }                 
  }
