/*
 * Holds one shared ImageList of five 16x16, 32-bit images for the built-in toolbar items, created
 * on first use. The property and each Get method go through the lazy initializer, so no setup call
 * is needed first. Each Get method returns the image at its own fixed index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// The images of the designers' built-in toolbar items, in one image list. The art is not in
    /// the tree: each image is a blank 16x16 placeholder.
    /// </summary>
    public static class IBMVSDesignerGraphics
    {
        /// <summary>
        /// These are indexes into the list, in the order the loop adds images. ImageCount must
        /// cover every index, or getImage goes out of range.
        /// </summary>
        private const int MainDesignerActivateImage = 0;
        private const int DesignerViewActivateImage = 1;
        private const int DefaultAllPurposeImage = 2;
        private const int ShowScriptImage = 3;
        private const int AddToProjectImage = 4;
        private const int ImageCount = 5;

        private static ImageList s_builtInToolBarItemImageList = null;

        /// <summary>
        /// Makes the image list once.
        /// </summary>
        public static void InitializeTheBuiltInToolBarItemImageList()
        {
            // Repeat calls return here, so every caller shares the one list built first.
            if (s_builtInToolBarItemImageList != null)
                return;
            ImageList list = new ImageList();
            list.ColorDepth = ColorDepth.Depth32Bit;
            list.ImageSize = new Size(16, 16);
            list.TransparentColor = Color.Transparent;
            for (int i = 0; i < ImageCount; i++)
                list.Images.Add(new Bitmap(16, 16));
            s_builtInToolBarItemImageList = list;
        }

        public static ImageList BuiltInToolBarItemImageList
        {
            get
            {
                // Building on demand lets callers skip InitializeTheBuiltInToolBarItemImageList.
                InitializeTheBuiltInToolBarItemImageList();
                return s_builtInToolBarItemImageList;
            }
        }

        public static Image GetMainDesignerActivateImage()
        {
            return getImage(MainDesignerActivateImage);
        }

        public static Image GetDesignerViewActivateImage()
        {
            return getImage(DesignerViewActivateImage);
        }

        public static Image GetDefaultAllPurposeImage()
        {
            return getImage(DefaultAllPurposeImage);
        }

        public static Image GetShowScripttImage()
        {
            return getImage(ShowScriptImage);
        }

        public static Image GetAddToProjectImage()
        {
            return getImage(AddToProjectImage);
        }

        private static Image getImage(int index)
        {
            return BuiltInToolBarItemImageList.Images[index];
        }
    }
}
