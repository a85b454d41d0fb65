using System;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming.WinForms;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// The mapping designer's preview: a small window inside the designer showing the whole
	/// diagram scaled down, redrawn whenever the diagram view paints.
	/// </summary>
	public class OverviewForm : Form
	{
		private DiagramView m_view;

		public OverviewForm()
		{
			this.TopLevel = false;
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.Size = new Size(200, 150);
			this.Text = "Overview";
			this.Name = "OverviewForm";
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// The diagram view to show.
		/// </summary>
		public void SetDocument(DiagramView view)
		{
			if (m_view != null)
				m_view.Paint -= new PaintEventHandler(this.view_Paint);
			m_view = view;
			if (m_view != null)
				m_view.Paint += new PaintEventHandler(this.view_Paint);
			this.BringToFront();
			this.Invalidate();
		}

		private void view_Paint(object sender, PaintEventArgs e)
		{
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_view == null || m_view.Width <= 0 || m_view.Height <= 0)
				return;
			using (Bitmap image = new Bitmap(m_view.Width, m_view.Height))
			{
				m_view.DrawToBitmap(image, new Rectangle(0, 0, m_view.Width, m_view.Height));
				float scale = Math.Min((float)this.ClientSize.Width / image.Width, (float)this.ClientSize.Height / image.Height);
				e.Graphics.DrawImage(image, 0, 0, image.Width * scale, image.Height * scale);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.Invalidate();
		}

		/// <summary>
		/// Closing only hides the preview, so the designer can show it again.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
			base.OnFormClosing(e);
		}
	}
}
