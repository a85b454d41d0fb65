// Stand-in for Actipro's EditorView (ActiproSoftware.SyntaxEditor.WinForms), written from the
// add-in's calls: the view of a SyntaxEditor's document, with its selection and the clipboard
// commands. Cut, Paste and Delete leave a read-only document alone.
namespace ActiproSoftware.SyntaxEditor
{
    public class EditorView
    {
        private readonly SyntaxEditor editor;
        private readonly Selection selection;

        internal EditorView(SyntaxEditor editor)
        {
            this.editor = editor;
            selection = new Selection(this);
        }

        internal SyntaxEditor Editor
        {
            get { return editor; }
        }

        public Selection Selection
        {
            get { return selection; }
        }

        public string SelectedText
        {
            get { return editor.TextBox.SelectedText; }
            set { editor.TextBox.SelectedText = value ?? string.Empty; }
        }

        public void CopyToClipboard()
        {
            editor.TextBox.Copy();
        }

        public void CutToClipboard()
        {
            if (!editor.TextBox.ReadOnly)
                editor.TextBox.Cut();
        }

        public void PasteFromClipboard()
        {
            if (!editor.TextBox.ReadOnly)
                editor.TextBox.Paste();
        }

        /// <summary>Deletes the selection or, with none, the character after the caret.</summary>
        public void Delete()
        {
            if (editor.TextBox.ReadOnly)
                return;
            if (editor.TextBox.SelectionLength == 0)
            {
                if (editor.TextBox.SelectionStart >= editor.TextBox.TextLength)
                    return;
                editor.TextBox.SelectionLength = 1;
            }
            editor.TextBox.SelectedText = string.Empty;
        }
    }
}
