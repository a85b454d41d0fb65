/*
 * A user control with a toggle button and a label that collapses and re-expands another control.
 * InitializeSection records the target control and its current size, then toggles once. Because
 * bToggle starts false, that first call shrinks the target to 0x0 and shows "+". Each later button
 * click switches between restoring the recorded size with "-" and shrinking to 0x0 with "+".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenlaTec
{
    public partial class IBMVSSectionCtrl : UserControl
    {
        public IBMVSSectionCtrl()
        {
            InitializeComponent();
        }

        public string SectionLabelProperty
        {
            set { this.SectionLabel.Text = value; }
            get { return this.SectionLabel.Text; }
        }

        private Size sizeForPanelToSectionalize = new Size();
        private Control panelToSectionalize = null;
        /// <summary>
        /// True while the target is collapsed to zero size.
        /// </summary>
        private bool bToggle = false;
        private void SectionToggleBtn_Click(object sender, EventArgs e)
        {
            toggle();
        }

        private void toggle()
        {
            // Until InitializeSection has run there is no target, so button clicks do nothing.
            if (panelToSectionalize != null)
            {
                if (bToggle)
                {
                    
                    bToggle = false;
                    SectionToggleBtn.Text = "-";
                    
                    panelToSectionalize.Size = sizeForPanelToSectionalize;
                }
                else
                {
                    panelToSectionalize.Size = new Size(0, 0);
                    SectionToggleBtn.Text = "+";
                    bToggle = true;
                }
            }
        }
        /// <summary>
        /// Make calls to the embedded user control to initialize section labels and make the section expand/contract or collapse.
        /// </summary>
        /// <param name="sectionLabel"> String Label for the section</param>
        /// <param name="panelToSectionalize">The Panel that has to be Expanded or collapsed</param>
        public void InitializeSection(string sectionLabel, Control panelToSectionalize)
        {
            // The size is read before the first toggle collapses the control, so call this while
            // the control still has its full size. Calling it again while collapsed records 0x0,
            // and the next toggle then restores 0x0.
            sizeForPanelToSectionalize = panelToSectionalize.Size;
            this.panelToSectionalize = panelToSectionalize;
            this.SectionLabelProperty = sectionLabel;
            
            this.SectionToggleBtn.AccessibleName = sectionLabel;
            this.toggle();
        }
        private void panel4_Paint(object sender, PaintEventArgs e)
        {
            Application.EnableVisualStyles();
        }

        private void SectionLabel_Click(object sender, EventArgs e)
        {

        }
    }
}
