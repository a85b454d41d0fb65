/*
 * Builds a user control offering a late-binding check box and two radio buttons that choose the
 * Web service response size; the controls are public so the hosting code can read them.
 */
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.Widgets
{
	public class AdvancedOptionsWS : IBMVSWidgetManager
	{
		private System.ComponentModel.IContainer components = null;
		public CheckBox latebindingCheckBox;
		public RadioButton wsSOAPEnvRdBtn1;
		public RadioButton wsSOAPEnvRdBtn2;
		public Label specifyOptionsLbl;

		public AdvancedOptionsWS()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			// This must follow InitializeComponent, which creates the buttons. Both buttons share
			// this container, so the choice defaults to the first (≤ 3000 characters) option.
			wsSOAPEnvRdBtn1.Checked = true;
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.latebindingCheckBox = new CheckBox();
			this.wsSOAPEnvRdBtn1 = new RadioButton();
			this.wsSOAPEnvRdBtn2 = new RadioButton();
			this.specifyOptionsLbl = new Label();
			this.SuspendLayout();
			// 
			// latebindingCheckBox
			// 
			this.latebindingCheckBox.AutoSize = true;
			this.latebindingCheckBox.Location = new System.Drawing.Point(3, 3);
			this.latebindingCheckBox.Name = "latebindingCheckBox";
			this.latebindingCheckBox.Size = new System.Drawing.Size(367, 17);
			this.latebindingCheckBox.TabIndex = 0;
			this.latebindingCheckBox.Text = "Create a function with dynamic access to the Web service ( late binding)";
			this.latebindingCheckBox.UseVisualStyleBackColor = true;
			// 
			// wsSOAPEnvRdBtn1
			// 
			this.wsSOAPEnvRdBtn1.AutoSize = true;
			this.wsSOAPEnvRdBtn1.Location = new System.Drawing.Point(4, 55);
			this.wsSOAPEnvRdBtn1.Name = "wsSOAPEnvRdBtn1";
			this.wsSOAPEnvRdBtn1.Size = new System.Drawing.Size(458, 17);
			this.wsSOAPEnvRdBtn1.TabIndex = 1;
			this.wsSOAPEnvRdBtn1.TabStop = true;
			this.wsSOAPEnvRdBtn1.Text = "The Web service response message is always a small SOAP envelope (<= 3000 characters)";
			this.wsSOAPEnvRdBtn1.UseVisualStyleBackColor = true;
			// 
			// wsSOAPEnvRdBtn2
			// 
			this.wsSOAPEnvRdBtn2.AutoSize = true;
			this.wsSOAPEnvRdBtn2.Location = new System.Drawing.Point(4, 78);
			this.wsSOAPEnvRdBtn2.Name = "wsSOAPEnvRdBtn2";
			this.wsSOAPEnvRdBtn2.Size = new System.Drawing.Size(455, 17);
			this.wsSOAPEnvRdBtn2.TabIndex = 2;
			this.wsSOAPEnvRdBtn2.TabStop = true;
			this.wsSOAPEnvRdBtn2.Text = "The Web service response message is always a small SOAP envelope ( > 3000 characters)";
			this.wsSOAPEnvRdBtn2.UseVisualStyleBackColor = true;
			// 
			// specifyOptionsLbl
			// 
			this.specifyOptionsLbl.AutoSize = true;
			this.specifyOptionsLbl.Location = new System.Drawing.Point(4, 36);
			this.specifyOptionsLbl.Name = "specifyOptionsLbl";
			this.specifyOptionsLbl.Size = new System.Drawing.Size(158, 13);
			this.specifyOptionsLbl.TabIndex = 3;
			this.specifyOptionsLbl.Text = "Web service response message";
			// 
			// AdvancedOptionsWS
			// 
			this.Controls.Add(this.specifyOptionsLbl);
			this.Controls.Add(this.wsSOAPEnvRdBtn2);
			this.Controls.Add(this.wsSOAPEnvRdBtn1);
			this.Controls.Add(this.latebindingCheckBox);
			this.Name = "AdvancedOptionsWS";
			this.Size = new System.Drawing.Size(482, 100);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
