/*
 * Modal form that shows an image in an auto-sized picture box inside a fixed panel, with its own
 * scroll bars moving the picture by negative offsets. DebugThreadViewer drives it from another
 * thread through posted calls: UpdateProgressBar on each poll, then setImage and ResetProgressBar
 * once the file loads, or setInfo on failure. The form owns the image it is given and disposes it
 * when closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.Debugger.Visualizers
{
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public partial class frmImageVisualizer : Form
    {
        private Image image = null;
        private ToolTip closeButtonTextTip = new ToolTip();

        public frmImageVisualizer()
        {
            InitializeComponent();
            InitializeNLS();

            StartPosition = FormStartPosition.CenterScreen;

            this.ResumeLayout(false);

            this.Resize += new EventHandler(OnResize);
            // The wait cursor stays over the picture until setImage or DebugThreadViewer.ShowImage
            // clears it.
            this.pictureBox.UseWaitCursor = true;  
        }

        private void InitializeNLS()
        {
            this.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("DB2VDBGC_IMAGE_VISUALIZER");
            this.lblExpression.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CHK_CONST_EXPRESSION") + ":";
            this.btnClose.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLOSE");
            this.lblProgress.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("DB2VDBGC_RETRIEVING_VALUE") + " ";
            this.closeButtonTextTip.SetToolTip(this.btnClose, IBM.Data.Tools.Utilities.Common.CNLS.loadString("CLOSE"));
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (this.image != null)
            {
                this.image.Dispose();
                this.image = null;
            }
            // Close runs OnClosed, which finds the image already cleared and so does not dispose
            // it twice. Dispose then releases the form and its controls.
            Close();
            Dispose();
        }

        /// <summary>
        /// Disposes the image however the form is closed, for example from the title bar, which
        /// also releases the file that Image.FromFile holds.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (this.image != null)
            {
                this.image.Dispose();
                this.image = null;
            }
            base.OnClosed(e);
        }

        public void UpdateProgressBar()
        {
            String progressStr = this.lblProgress.Text;
            // Each tick adds one bar. With a 25-character base text the label reaches 181
            // characters after 156 ticks, so tick 157 starts again from the base text plus one
            // bar.
            if (progressStr.Length > 180)
            {
                progressStr = IBM.Data.Tools.Utilities.Common.CNLS.loadString("DB2VDBGC_RETRIEVING_VALUE") + " ";
            }
            this.lblProgress.Text = progressStr + "|";
            this.lblProgress.Update();
            this.lblProgress.Refresh();
        }

        public PictureBox getPictureBox()
        {
            return pictureBox;
        }

        public TextBox getTxtExpression()
        {
            return txtExpression;
        }
        
        public void setImage(Image image)
        {
            try
            {
                try
                {
                    this.image = image;
                    pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
                    pictureBox.Image = image;
                    pictureBox.Update();
                    pictureBox.Refresh();
                    // The range is how far the image overhangs the panel. For example, a
                    // 2000-pixel-tall image in a 492-pixel panel gives 1508. Any error here is
                    // swallowed, but the finally block still clears the wait cursor.
                    vScrollBar1.Maximum = pictureBox.Image.Height - this.picPanel.Height;
                    hScrollBar1.Maximum = pictureBox.Image.Width - this.picPanel.Width;
                }
                catch { }
            }
            finally
            {
                pictureBox.UseWaitCursor = false;
            }
        }

        internal void ResetProgressBar()
        {
            this.lblProgress.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("CompletedSuccessfully");
            this.lblProgress.Update();
            this.lblProgress.Refresh();
        }

        internal void setInfo(string s)
        {
            this.lblProgress.Text = s;
            this.lblProgress.Update();
            this.lblProgress.Refresh();
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // Moving the picture up by the scroll value shows the part of the image below the
            // panel's top edge.
            pictureBox.Top = -vScrollBar1.Value;
        }

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            pictureBox.Left = -hScrollBar1.Value;
        }

        /// <summary>
        /// picPanel is anchored on all sides, so its size follows the form. The ranges are
        /// recomputed here with the same formula as setImage.
        /// </summary>
        public void OnResize(object sender, EventArgs ee)
        {
            try
            {
                if (pictureBox.Image != null)
                {
                    vScrollBar1.Maximum = pictureBox.Image.Height - this.picPanel.Height;
                    hScrollBar1.Maximum = pictureBox.Image.Width - this.picPanel.Width;
                }
            }
            catch { }
        }
    }
}
