/*
 * Localizes the dialog's caption and buttons when it loads and hands the property widget a new
 * debugging-settings object to edit; OK saves the user settings through db2vcxml.UserSettingsUtil
 * and then closes, while Cancel only closes.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vcmui.gui
{
	public partial class DB2DebuggerSettingsDlgWindow : Form
	{
		public delegate void DB2DebuggerSettingsDlgWindowEventHandler(object sender, bool canceled);

		public DB2DebuggerSettingsDlgWindow()
		{
			InitializeComponent();
		}

		private void HelpBtn_Click(object sender, System.EventArgs e)
		{
		}

		private void CancelButtonn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
            // The save finishes before Close is called, so it runs while the dialog is still open.
            db2vcxml.UserSettingsUtil.DoSave();
            this.Close();
		}

		private void DB2DebuggerSettingsDlgWindow_Load(object sender, System.EventArgs e)
		{
			// The designer sets only the form's name as its caption, and this replaces it with the
			// string from the CNLS key.
			Text = CNLS.loadString("DIALOG_CAPTION");
			OKButton.Text = CNLS.loadString("OK_BUTTON");
			CancelButtonn.Text =CNLS.loadString("CANCEL_BUTTON");
			HlpBtn.Text = CNLS.loadString("HELP_BUTTON");

			// Screen readers get the same localized label as both the accessible name and the
			// description.
			OKButton.AccessibleName = CNLS.loadString("OK_BUTTON");
			OKButton.AccessibleDescription = CNLS.loadString("OK_BUTTON");
			
			CancelButtonn.AccessibleName = CNLS.loadString("CANCEL_BUTTON");
			CancelButtonn.AccessibleDescription = CNLS.loadString("CANCEL_BUTTON");
			
			HlpBtn.AccessibleName = CNLS.loadString("HELP_BUTTON");
			HlpBtn.AccessibleDescription = CNLS.loadString("HELP_BUTTON");
			
			// A new properties object is built on each Load.
			IBM.Data.Tools.GUI.Designers.Db2DebuggingSettingsProperties mProps = new Db2DebuggingSettingsProperties();

			this.mProp.PropertyClass = mProps;
		}
	}
}
