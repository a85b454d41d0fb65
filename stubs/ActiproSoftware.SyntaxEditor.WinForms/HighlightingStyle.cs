// Stand-in for Actipro's HighlightingStyle (ActiproSoftware.SyntaxEditor.WinForms), written from the
// add-in's calls: the colours of one kind of text, as the loaded language defines them. The
// stand-in editor shows the first style (the language's default text) as the text area's colours.
using System;
using System.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
    public class HighlightingStyle
    {
        private Color foreColor;
        private Color backColor;

        internal HighlightingStyle(string key, Color foreColor, Color backColor)
        {
            Key = key;
            this.foreColor = foreColor;
            this.backColor = backColor;
        }

        internal string Key { get; private set; }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; OnChanged(); }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; OnChanged(); }
        }

        internal event EventHandler Changed;

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
