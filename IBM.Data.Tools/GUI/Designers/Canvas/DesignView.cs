using System;
using System.Windows.Forms;

namespace IBM.Data.Tools.GUI.Designers.Canvas
{
    /// <summary>
    /// The design surface of a designer's window: the multi-view editor adds the designer's views
    /// to it and shows one at a time.
    /// </summary>
    public class DesignView : UserControl
    {
        internal MultiViewEditor m_editor;

        public DesignView(MultiViewEditor editor)
        {
            m_editor = editor;
        }
    }
}
