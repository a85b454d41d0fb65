/*
 * Derives from UIPropertyClass with only an empty public parameterless constructor.
 */
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;

namespace IBM.Data.Tools.Property
{
    public class UDFProperties : UIPropertyClass
    {
        public UDFProperties()
        { }
    }
}
