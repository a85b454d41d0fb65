/*
 * Returns a Windows Forms UserControl built from a VSConnection and a DataTable, for running a
 * routine.
 */
using System.Data;
using System.Windows.Forms;

namespace IBM.Data.Tools.Provider.Common
{
  public interface IRunRoutineUI
  {
    #region methods

    UserControl GetRunRoutineUI(VSConnection vsConn, DataTable dt);

    #endregion
  }
}
