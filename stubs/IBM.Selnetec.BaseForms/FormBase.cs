// Stand-in for the installer framework's page forms (IBM.Selnetec.BaseForms), which can't be had:
// the base forms GimInstaller's pages derive from, written from those pages.
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Selnetec.BaseForms
{
	/// <summary>
	/// The layout every installer page shares: a white banner across the top (panelTop) for the
	/// page's title, and a strip along the bottom (groupBoxBottom) with the Next button. The Next
	/// button leaves the page's DialogResult to the page: a page with a check sets Yes or None in
	/// its own Click handler, a page without one gives the button DialogResult.Yes (Mono closes a
	/// modal form as soon as the button sets it, before any Click handler runs).
	/// </summary>
	public class FormBase : FormRoot
	{
		protected Panel panelTop;
		protected GroupBox groupBoxBottom;
		protected Button buttonNext;

		public FormBase()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.panelTop = new System.Windows.Forms.Panel();
			this.groupBoxBottom = new System.Windows.Forms.GroupBox();
			this.buttonNext = new System.Windows.Forms.Button();
			this.groupBoxBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.BackColor = System.Drawing.Color.White;
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(674, 60);
			this.panelTop.TabIndex = 0;
			// 
			// groupBoxBottom
			// 
			this.groupBoxBottom.Controls.Add(this.buttonNext);
			this.groupBoxBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBoxBottom.Name = "groupBoxBottom";
			this.groupBoxBottom.Size = new System.Drawing.Size(674, 52);
			this.groupBoxBottom.TabIndex = 1;
			this.groupBoxBottom.TabStop = false;
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNext.Location = new System.Drawing.Point(548, 16);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(110, 28);
			this.buttonNext.TabIndex = 0;
			this.buttonNext.Text = "Next >";
			this.buttonNext.UseVisualStyleBackColor = true;
			// 
			// FormBase
			// 
			this.ClientSize = new System.Drawing.Size(674, 392);
			this.Controls.Add(this.groupBoxBottom);
			this.Controls.Add(this.panelTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "FormBase";
			this.groupBoxBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}	// End of Class "FormBase"
}
