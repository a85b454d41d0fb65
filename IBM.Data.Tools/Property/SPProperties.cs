/*
 * Adds nothing to UIPropertyClass except a public parameterless constructor.
 */
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;

namespace IBM.Data.Tools.Property
{
    public class SPProperties : UIPropertyClass
    {
        public SPProperties()
        { }
    }
}
