// Stand-in for Actipro's SolidColorBackgroundFill (ActiproSoftware.Shared.WinForms), written from
// the add-in's calls: a fill of one colour. The SQL displayers hand one to their editor's
// renderer as the text area's background.
using System.Drawing;

namespace ActiproSoftware.Drawing
{
    public class SolidColorBackgroundFill
    {
        public SolidColorBackgroundFill(Color color)
        {
            Color = color;
        }

        internal Color Color { get; private set; }
    }
}
