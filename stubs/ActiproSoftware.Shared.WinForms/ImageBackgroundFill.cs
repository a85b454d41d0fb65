// Stand-in for Actipro's ImageBackgroundFill (ActiproSoftware.Shared.WinForms), written from the
// add-in's calls: a fill that paints an area with an image. The wizards hand one to a welcome
// page's watermark.
using System.Drawing;

namespace ActiproSoftware.Drawing
{
    public class ImageBackgroundFill
    {
        public ImageBackgroundFill()
        {
        }

        /// <summary>The image the area is painted with; with no image nothing is painted.</summary>
        public Image Image { get; set; }

        /// <summary>Stretches the image over the given area.</summary>
        internal void Draw(Graphics g, Rectangle bounds)
        {
            if (Image != null && bounds.Width > 0 && bounds.Height > 0)
                g.DrawImage(Image, bounds);
        }
    }
}
