using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// Holds the images of the mapping designer's schema trees (Img), one per kind of schema
	/// object in MappingXSD's TreeViewImages order: schema, element, simple type, complex type,
	/// annotation, documentation, application information, attribute and facet. The images are
	/// blank placeholders.
	/// </summary>
	public class frmGraphics : Form
	{
		private const int IMAGE_COUNT = 9;
		public ImageList Img;

		public frmGraphics()
		{
			this.Img = new ImageList();
			this.Img.ImageSize = new Size(16, 16);
			this.Img.ColorDepth = ColorDepth.Depth32Bit;
			for (int i = 0; i < IMAGE_COUNT; i++)
				this.Img.Images.Add(new Bitmap(16, 16));
			this.Name = "frmGraphics";
		}
	}
}
