// Stand-in for Actipro's WindowsClassicWizardRenderer (ActiproSoftware.Wizard.WinForms), written
// from the add-in's calls: what a wizard's header shows on interior pages: the image at its right
// and the fonts and top offsets of the page caption and description. The wizard's HeaderImage,
// PageCaptionFont/Offset and PageDescriptionFont/Offset read and write these same values.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.Wizard
{
    public class WindowsClassicWizardRenderer
    {
        private Image headerImage;
        private Font captionFont = new Font(Control.DefaultFont, FontStyle.Bold);
        private Font descriptionFont = Control.DefaultFont;
        private int captionOffset = 12;
        private int descriptionOffset = 28;

        public WindowsClassicWizardRenderer()
        {
        }

        public Image WizardInteriorPageHeaderDefaultImage
        {
            get { return headerImage; }
            set { headerImage = value; OnChanged(); }
        }

        public Font WizardPageCaptionFont
        {
            get { return captionFont; }
            set { captionFont = value ?? new Font(Control.DefaultFont, FontStyle.Bold); OnChanged(); }
        }

        /// <summary>Distance in pixels from the top of the header to the caption.</summary>
        public int WizardPageCaptionOffset
        {
            get { return captionOffset; }
            set { captionOffset = value; OnChanged(); }
        }

        public Font WizardPageDescriptionFont
        {
            get { return descriptionFont; }
            set { descriptionFont = value ?? Control.DefaultFont; OnChanged(); }
        }

        /// <summary>Distance in pixels from the top of the header to the description.</summary>
        public int WizardPageDescriptionOffset
        {
            get { return descriptionOffset; }
            set { descriptionOffset = value; OnChanged(); }
        }

        /// <summary>Raised when a value changes, so the wizard using this renderer repaints.</summary>
        internal event EventHandler Changed;

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>Paints the header of an interior page: a white band with the image at the right,
        /// the caption and, indented below it, the description, and an etched line at the bottom.</summary>
        internal void DrawHeader(Graphics g, Rectangle bounds, WizardPage page)
        {
            g.FillRectangle(SystemBrushes.Window, bounds);
            int textRight = bounds.Right - 8;
            if (headerImage != null)
            {
                int x = bounds.Right - headerImage.Width - 4;
                int y = bounds.Top + Math.Max(0, (bounds.Height - headerImage.Height) / 2);
                g.DrawImage(headerImage, x, y, headerImage.Width, headerImage.Height);
                textRight = x - 8;
            }
            if (page != null)
            {
                Rectangle caption = new Rectangle(bounds.Left + 16, bounds.Top + captionOffset,
                    Math.Max(0, textRight - bounds.Left - 16), captionFont.Height);
                TextRenderer.DrawText(g, page.PageCaption, captionFont, caption, SystemColors.WindowText,
                    TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                Rectangle description = new Rectangle(bounds.Left + 32, bounds.Top + descriptionOffset,
                    Math.Max(0, textRight - bounds.Left - 32), Math.Max(0, bounds.Bottom - 2 - bounds.Top - descriptionOffset));
                TextRenderer.DrawText(g, page.PageDescription, descriptionFont, description, SystemColors.WindowText,
                    TextFormatFlags.Left | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            g.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Bottom - 2, bounds.Right, bounds.Bottom - 2);
            g.DrawLine(SystemPens.ControlLightLight, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
        }
    }
}
