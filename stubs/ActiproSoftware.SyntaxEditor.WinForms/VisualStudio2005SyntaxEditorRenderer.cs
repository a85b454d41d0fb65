// Stand-in for Actipro's VisualStudio2005SyntaxEditorRenderer
// (ActiproSoftware.SyntaxEditor.WinForms), written from the add-in's calls: how a SyntaxEditor
// draws its text area; the stand-in draws it in the colour of TextAreaBackgroundFill.
using System;
using ActiproSoftware.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
    public class VisualStudio2005SyntaxEditorRenderer
    {
        private SolidColorBackgroundFill textAreaBackgroundFill;

        public VisualStudio2005SyntaxEditorRenderer()
        {
        }

        public SolidColorBackgroundFill TextAreaBackgroundFill
        {
            get { return textAreaBackgroundFill; }
            set
            {
                textAreaBackgroundFill = value;
                EventHandler handler = Changed;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        internal event EventHandler Changed;
    }
}
