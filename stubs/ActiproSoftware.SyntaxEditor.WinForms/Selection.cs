// Stand-in for Actipro's Selection (ActiproSoftware.SyntaxEditor.WinForms), written from the
// add-in's calls: the selected range of an editor view; its end is where the caret is.
namespace ActiproSoftware.SyntaxEditor
{
    public class Selection
    {
        private readonly EditorView view;

        internal Selection(EditorView view)
        {
            this.view = view;
        }

        public EditorView View
        {
            get { return view; }
        }

        public int EndOffset
        {
            get { return view.Editor.Document.Caret; }
        }

        public DocumentPosition EndDocumentPosition
        {
            get
            {
                int end = EndOffset;
                string text = view.Editor.Document.Text;
                int lineStart = end == 0 ? 0 : text.LastIndexOf('\n', end - 1) + 1;
                return new DocumentPosition(end - lineStart);
            }
        }
    }
}
