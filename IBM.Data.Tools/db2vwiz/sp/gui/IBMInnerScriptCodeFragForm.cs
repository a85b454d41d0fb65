using System;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vwiz.sp.gui
{
	using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

	/// <summary>
	/// The code options dialog of the routine wizards: the files whose script fragments go into the
	/// generated routine (header, variable declarations, exception handler, before the return).
	/// Initialize takes the widget and six items in this order: the four file names, the help file
	/// and the help keyword. On OK the four names are written under the widget's node as
	/// HEADER_FRAG_FILE, VAR_DEL_FRAG_FILE, EXCEPTION_FRAG_FILE and PRE_RETURN_FRAG_FILE, where
	/// the widget reads them back.
	/// </summary>
	public class IBMInnerScriptCodeFragForm : System.Windows.Forms.Form
	{
		private static readonly string[] FragNodeNames =
			{ "HEADER_FRAG_FILE", "VAR_DEL_FRAG_FILE", "EXCEPTION_FRAG_FILE", "PRE_RETURN_FRAG_FILE" };

		public System.Windows.Forms.Label DescriptionLabel;
		private System.Windows.Forms.Label[] fragLabels;
		private System.Windows.Forms.TextBox[] fragFields;
		private System.Windows.Forms.Button[] fragFileButtons;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.HelpProvider helpProvider;
		private IBMVSWidgetCore m_widget;

		public IBMInnerScriptCodeFragForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Takes the widget whose node receives the file names, and the four file names, the help
		/// file and the help keyword.
		/// </summary>
		public void Initialize(IBMVSWidgetCore widget, object[] data)
		{
			m_widget = widget;
			for (int i = 0; i < fragFields.Length; i++)
			{
				fragFields[i].Text = (data != null && data.Length > i) ? (string)data[i] : null;
			}
			if (data != null && data.Length > 5)
			{
				helpProvider.HelpNamespace = (string)data[4];
				helpProvider.SetHelpKeyword(this, (string)data[5]);
				helpProvider.SetHelpNavigator(this, HelpNavigator.KeywordIndex);
			}
		}

		private void InitializeComponent()
		{
			string[] labels = { "Header fragment file", "Variable declaration fragment file",
								  "Exception handler fragment file", "Fragment file before the return" };
			this.DescriptionLabel = new System.Windows.Forms.Label();
			this.fragLabels = new System.Windows.Forms.Label[4];
			this.fragFields = new System.Windows.Forms.TextBox[4];
			this.fragFileButtons = new System.Windows.Forms.Button[4];
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// DescriptionLabel
			// 
			this.DescriptionLabel.Location = new System.Drawing.Point(8, 8);
			this.DescriptionLabel.Name = "DescriptionLabel";
			this.DescriptionLabel.Size = new System.Drawing.Size(448, 32);
			this.DescriptionLabel.TabIndex = 0;
			this.Controls.Add(this.DescriptionLabel);
			for (int i = 0; i < 4; i++)
			{
				this.fragLabels[i] = new System.Windows.Forms.Label();
				this.fragLabels[i].Location = new System.Drawing.Point(8, 48 + i * 48);
				this.fragLabels[i].Name = "fragLabel" + i;
				this.fragLabels[i].Size = new System.Drawing.Size(448, 16);
				this.fragLabels[i].TabIndex = 1 + i * 3;
				this.fragLabels[i].Text = labels[i];
				this.fragFields[i] = new System.Windows.Forms.TextBox();
				this.fragFields[i].Location = new System.Drawing.Point(8, 66 + i * 48);
				this.fragFields[i].Name = "fragField" + i;
				this.fragFields[i].Size = new System.Drawing.Size(412, 20);
				this.fragFields[i].TabIndex = 2 + i * 3;
				this.fragFields[i].AccessibleName = labels[i];
				this.fragFileButtons[i] = new System.Windows.Forms.Button();
				this.fragFileButtons[i].Location = new System.Drawing.Point(424, 65 + i * 48);
				this.fragFileButtons[i].Name = "fragFileButton" + i;
				this.fragFileButtons[i].Size = new System.Drawing.Size(32, 22);
				this.fragFileButtons[i].TabIndex = 3 + i * 3;
				this.fragFileButtons[i].Text = "...";
				this.fragFileButtons[i].Tag = this.fragFields[i];
				this.fragFileButtons[i].Click += new System.EventHandler(this.fragFileButton_Click);
				this.Controls.Add(this.fragLabels[i]);
				this.Controls.Add(this.fragFields[i]);
				this.Controls.Add(this.fragFileButtons[i]);
			}
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(288, 248);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 13;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(376, 248);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 14;
			this.cancelButton.Text = "Cancel";
			// 
			// IBMInnerScriptCodeFragForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(464, 282);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IBMInnerScriptCodeFragForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		private void fragFileButton_Click(object sender, System.EventArgs e)
		{
			TextBox field = (TextBox)((Button)sender).Tag;
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.FileName = field.Text;
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				field.Text = dialog.FileName;
			}
		}

		/// <summary>
		/// Every named file must exist (as the script options page asks of its header and trailer
		/// files); then the names go to the widget's node and the dialog closes with OK.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			string[] names = new string[fragFields.Length];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = fragFields[i].Text.Trim();
			}
			string missing = Utilities.validateTheFileExistence(names);
			if (missing != null)
			{
				MessageBox.Show(CNLS.loadString("CLR_WIZ_FILE_NOT_THERE", new string[] { missing }), CNLS.loadString("ERR_FILE_NOT_FOUND"));
				return;
			}
			if (m_widget != null)
			{
				for (int i = 0; i < names.Length; i++)
				{
					m_widget.SetXmlNodeValueRelative(FragNodeNames[i], names[i]);
				}
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
