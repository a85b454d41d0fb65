// Stand-in for Actipro's WizardWelcomePage (ActiproSoftware.Wizard.WinForms), written from the
// add-in's calls: the first page of a wizard. Unless it is made an interior page it shows
// without the wizard's header, over a watermark: a background fill or image covering the page
// and an image drawn at a given place and size.
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.Drawing;

namespace ActiproSoftware.Wizard
{
    public class WizardWelcomePage : WizardPage
    {
        private bool isInteriorPage;
        private WizardButtonEnabledDefault helpButtonEnabled = WizardButtonEnabledDefault.Default;
        private ImageBackgroundFill watermarkBackgroundFill;
        private Image watermarkBackgroundImage;
        private Image watermarkImage;
        private Point watermarkImageLocation;
        private Size watermarkImageSize;

        public WizardWelcomePage()
        {
            BackColor = SystemColors.Window;
        }

        public bool IsInteriorPage
        {
            get { return isInteriorPage; }
            set { isInteriorPage = value; OnPageChanged(); }
        }

        /// <summary>Whether Help is enabled while this page shows; Default leaves it enabled.</summary>
        public WizardButtonEnabledDefault HelpButtonEnabled
        {
            get { return helpButtonEnabled; }
            set { helpButtonEnabled = value; OnPageChanged(); }
        }

        public ImageBackgroundFill WatermarkBackgroundFill
        {
            get { return watermarkBackgroundFill; }
            set { watermarkBackgroundFill = value; Invalidate(); }
        }

        public Image WatermarkBackgroundImage
        {
            get { return watermarkBackgroundImage; }
            set { watermarkBackgroundImage = value; Invalidate(); }
        }

        public Image WatermarkImage
        {
            get { return watermarkImage; }
            set { watermarkImage = value; Invalidate(); }
        }

        public Point WatermarkImageLocation
        {
            get { return watermarkImageLocation; }
            set { watermarkImageLocation = value; Invalidate(); }
        }

        /// <summary>Size the watermark image is drawn at; empty means its own size.</summary>
        public Size WatermarkImageSize
        {
            get { return watermarkImageSize; }
            set { watermarkImageSize = value; Invalidate(); }
        }

        internal override bool IsInterior
        {
            get { return isInteriorPage; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (isInteriorPage)
                return;
            if (watermarkBackgroundFill != null)
                watermarkBackgroundFill.Draw(e.Graphics, ClientRectangle);
            if (watermarkBackgroundImage != null)
                e.Graphics.DrawImage(watermarkBackgroundImage, ClientRectangle);
            if (watermarkImage != null)
            {
                Size size = watermarkImageSize.IsEmpty ? watermarkImage.Size : watermarkImageSize;
                e.Graphics.DrawImage(watermarkImage, new Rectangle(watermarkImageLocation, size));
            }
        }
    }
}
