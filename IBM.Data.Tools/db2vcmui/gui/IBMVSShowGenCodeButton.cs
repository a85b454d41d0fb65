/*
 * A panel holding one button. When clicked, it asks an OnShowGeneratedCodeButtonClick subscriber,
 * or else the base UI manager's summary-page handler, for generated code text, then shows that
 * text in a colour-highlighted IBMVSNetMessageBox. The handler may change the dialog caption and a
 * replacement word by reference. These fill the dialog title and a status-bar line, together with
 * the Windows user name and the current time.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.db2vcmui.gui
{
	public class IBMVSShowGenCodeButton : IBMVSBaseUIWidget
	{
		private System.Windows.Forms.Button ShowGenCodeButton;
		
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = 
				new System.Resources.ResourceManager(typeof(IBMVSShowGenCodeButton));
			this.ShowGenCodeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ShowGenCodeButton
			// 
			this.ShowGenCodeButton.AccessibleDescription = resources.GetString("ShowGenCodeButton.AccessibleDescription");
			this.ShowGenCodeButton.AccessibleName = resources.GetString("ShowGenCodeButton.AccessibleName");
			this.ShowGenCodeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ShowGenCodeButton.Anchor")));
			this.ShowGenCodeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ShowGenCodeButton.BackgroundImage")));
			this.ShowGenCodeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ShowGenCodeButton.Dock")));
			this.ShowGenCodeButton.Enabled = ((bool)(resources.GetObject("ShowGenCodeButton.Enabled")));
			this.ShowGenCodeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ShowGenCodeButton.FlatStyle")));
			this.ShowGenCodeButton.Font = ((System.Drawing.Font)(resources.GetObject("ShowGenCodeButton.Font")));
			this.ShowGenCodeButton.Image = ((System.Drawing.Image)(resources.GetObject("ShowGenCodeButton.Image")));
			this.ShowGenCodeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ShowGenCodeButton.ImageAlign")));
			this.ShowGenCodeButton.ImageIndex = ((int)(resources.GetObject("ShowGenCodeButton.ImageIndex")));
			this.ShowGenCodeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ShowGenCodeButton.ImeMode")));
			this.ShowGenCodeButton.Location = ((System.Drawing.Point)(resources.GetObject("ShowGenCodeButton.Location")));
			this.ShowGenCodeButton.Name = "ShowGenCodeButton";
			this.ShowGenCodeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ShowGenCodeButton.RightToLeft")));
			this.ShowGenCodeButton.Size = ((System.Drawing.Size)(resources.GetObject("ShowGenCodeButton.Size")));
			this.ShowGenCodeButton.TabIndex = ((int)(resources.GetObject("ShowGenCodeButton.TabIndex")));
			this.ShowGenCodeButton.Text = resources.GetString("ShowGenCodeButton.Text");
			this.ShowGenCodeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ShowGenCodeButton.TextAlign")));
			this.ShowGenCodeButton.Visible = ((bool)(resources.GetObject("ShowGenCodeButton.Visible")));
			this.ShowGenCodeButton.Click += new System.EventHandler(this.ShowGenCodeButton_Click);
			// 
			// IBMVSShowGenCodeButton
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.ShowGenCodeButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "IBMVSShowGenCodeButton";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}

		// Event stuff.
		public delegate string IBMVSShowGenCodeButtonHandler(object sender, System.EventArgs e);
		#region "event" and OverRidability
		// Let users subscribe with a function that gives as return a string value that contains the generated code
		public event IBMVSSummaryPageWidget.IBMVSWizShowGenBtnClickEventHandler OnShowGeneratedCodeButtonClick;

		#endregion
		/// <summary>
		/// Never null once the constructor runs, because the setter replaces null with the
		/// GENERATED_CODE string.
		/// </summary>
		private string m_displayMsgBoxTitle;
		#region Creation and intialization
		public IBMVSShowGenCodeButton()
		{
			InitializeComponent();
			// Passing null through the setter loads the default caption.
			DisplayMsgBoxTitle = null;
			ObjectName = null;
		}
		/// <summary>
		/// Title for the message box that shows the generated code.
		/// Setting it to null falls back to the default generated code caption.
		/// </summary>
		public string DisplayMsgBoxTitle
		{
			get { return m_displayMsgBoxTitle; }
			set 
			{
				if (value == null)
					value = CNLS.loadString("GENERATED_CODE");
				m_displayMsgBoxTitle = value; 
			}
		}

		private string m_objName;
		public string ObjectName
		{
			get { return m_objName; }
			set { m_objName = value; }
		}
		#endregion Creation and intialization
		public override void NLSize()
		{
			System.Resources.ResourceManager resources = 
				new System.Resources.ResourceManager(typeof(IBMVSShowGenCodeButton));
			// The text is reloaded from resources and reused as the accessible name and
			// description.
			ShowGenCodeButton.Text = resources.GetString("ShowGenCodeButton.Text");
			ShowGenCodeButton.AccessibleDescription = ShowGenCodeButton.Text;
			ShowGenCodeButton.AccessibleName = ShowGenCodeButton.Text;
		}

		#region Event Handlers
		protected void ShowGenCodeButton_Click(object sender, System.EventArgs e)
		{
			#region Validation
			// Clicks are ignored until a UI manager is attached, since the fallback path calls
			// into it.
			if (this.UIManager == null) return;
			#endregion
		
			handleTheShowGenButtonClick();
		}		
		#endregion
	
		private void handleTheShowGenButtonClick()
		{
			Cursor currentCursor = Cursor.Current;
			// The old cursor is restored just before the dialog opens, so the wait cursor only
			// covers fetching the code.
			Cursor.Current = Cursors.WaitCursor;						// Need to pop this over before we return.
			string dialogBoxCaption = DisplayMsgBoxTitle;
			string initialReplacementWord = null;
			string ShowGenCodeButtonTitle;
			if (OnShowGeneratedCodeButtonClick != null)
			{
				// A subscriber takes precedence; the UI manager is used only when nobody has
				// subscribed.
				ShowGenCodeButtonTitle = OnShowGeneratedCodeButtonClick(this, ref dialogBoxCaption, ref initialReplacementWord);
			}
			else
			{
				IBMVSBaseUIManager UIManager = this.UIManager as IBMVSBaseUIManager;
				ShowGenCodeButtonTitle = UIManager.SummaryPage_ShowGeneratedCodeButtonClick(this, ref dialogBoxCaption, ref initialReplacementWord);
			}
			// The handler may blank the caption by reference, so the default caption is loaded
			// again here.
			if ((dialogBoxCaption == null) || (dialogBoxCaption.Trim().Length == 0))
			{
				dialogBoxCaption = CNLS.loadString("GENERATED_CODE");
			}
			IBMVSNetMessageBox msgbox = new IBMVSNetMessageBox();
			msgbox.MakeITColorfull = true;
			msgbox.UserDefinedKeyWords = IBM.Data.Tools.db2vcmui.gui.IBMVSSummaryPageWidget.SPUDFKeyWords;
			msgbox.GrayedOutCode = IBM.Data.Tools.db2vcmui.gui.IBMVSSummaryPageWidget.GrayedOutCode;
			msgbox.Message = ShowGenCodeButtonTitle;
			msgbox.OKButtonText = CNLS.loadString("SP_WIZ_OK");

			msgbox.MsgTitle = dialogBoxCaption;
			
			string windowsUserName = System.Environment.UserName;
			// The order is replacement word, user name, then current time, matching the
			// placeholders of the status message string.
			string[] parameters = new string[3] { initialReplacementWord, windowsUserName, System.DateTime.Now.ToString() };
			msgbox.StatusBarMessage.Text = CNLS.loadString("WZ_SP_STATUS_MSG_GENERATED_CODE", parameters);

			// Change the cursor back to what it was
			Cursor.Current = currentCursor;

			msgbox.StartPosition = FormStartPosition.CenterParent;
			msgbox.FormBorderStyle = FormBorderStyle.FixedDialog;
			// The dialog is modal and owned by this control, and it is disposed once it closes.
			msgbox.ShowDialog(this);
			msgbox.Dispose();
		}
	}
}
