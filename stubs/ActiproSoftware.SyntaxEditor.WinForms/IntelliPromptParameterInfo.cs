// Stand-in for Actipro's IntelliPromptParameterInfo (ActiproSoftware.SyntaxEditor.WinForms),
// written from the add-in's calls: a tip listing the strings of Info, one per line, shown below
// the character at a given offset. <br/> in a string starts a new line; other tags such as <b>
// are dropped.
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class IntelliPromptParameterInfo
    {
        private readonly SyntaxEditor editor;
        private readonly StringCollection info = new StringCollection();
        private Label tip;

        internal IntelliPromptParameterInfo(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        public StringCollection Info
        {
            get { return info; }
        }

        public void Show(int offset)
        {
            if (info.Count == 0)
            {
                Hide();
                return;
            }
            if (tip == null)
            {
                tip = new Label();
                tip.AutoSize = true;
                tip.BorderStyle = BorderStyle.FixedSingle;
                tip.BackColor = SystemColors.Info;
                tip.ForeColor = SystemColors.InfoText;
                tip.Padding = new Padding(2);
                editor.Controls.Add(tip);
            }
            string[] lines = new string[info.Count];
            for (int i = 0; i < info.Count; i++)
                lines[i] = Regex.Replace(Regex.Replace(info[i] ?? string.Empty, "<br\\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", string.Empty);
            tip.Text = string.Join("\n", lines);
            tip.Location = editor.PopupLocation(offset, tip.PreferredSize);
            tip.Visible = true;
            tip.BringToFront();
        }

        public void Hide()
        {
            if (tip != null)
                tip.Visible = false;
        }
    }
}
