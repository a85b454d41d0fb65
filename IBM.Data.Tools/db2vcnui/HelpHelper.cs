/*
 * Binds an F1 help keyword to a Windows Forms control. The constructor stores the keyword and
 * subscribes to HelpRequested, and the handler shows help for that keyword. The instance
 * RegisterDynamicHelp creates stays reachable through that subscription.
 */
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using System.Windows.Forms;

namespace IBM.Data.Tools.db2vcnui
{
	public class HelpHelper
	{
		private string m_f1keyword;

		public static void RegisterDynamicHelp(Control control, string f1keyword)
		{
			new HelpHelper(control, f1keyword);
		}

		
		private void control_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			db2vcmui.nongui.utilities.Utilities.HelpDisplayHelpFromKeyword(m_f1keyword);
		}
		
		public HelpHelper(Control control, string f1keyword)
		{
			m_f1keyword = f1keyword;
			control.HelpRequested += new HelpEventHandler(control_HelpRequested);
		}
	}
}
