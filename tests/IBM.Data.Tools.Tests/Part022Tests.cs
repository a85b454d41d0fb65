// Part 022: the designers. Their toolbars and views take their images from one palette,
// DB2DesignerGraphics, whose image list comes from the assembly's resources.
using System.Drawing;
using IBM.Data.Tools.GUI.Designers;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part022Tests
	{
		[Fact]
		public void TheDesignersPaletteHoldsAnImageForEveryToolbarItemAndView()
		{
			DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();

			Assert.Equal(25, DB2DesignerGraphics.m_designerGraphicSingleton.graphicsImageList.Images.Count);
			Image first = DB2DesignerGraphics.GetKeysViewImage();
			Image last = DB2DesignerGraphics.GetWebSvceInfoViewImage();
			Assert.Equal(new Size(16, 16), first.Size);
			Assert.Equal(new Size(16, 16), last.Size);
		}
	}
}
