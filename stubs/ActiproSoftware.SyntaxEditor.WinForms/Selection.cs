// Stand-in for Actipro's Selection (ActiproSoftware.SyntaxEditor.WinForms), written from the
// add-in's calls: the selected range of an editor view; its end is where the caret is, within the
// document's text (Mono's text box can count a selection past it, e.g. all of a text of several lines).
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
            get { return System.Math.Min(view.Editor.Document.Caret, view.Editor.Document.Text.Length); }
        }

        public DocumentPosition EndDocumentPosition
        {
            get
            {
                string text = view.Editor.Document.Text;
                int end = System.Math.Min(EndOffset, text.Length);
                int lineStart = end == 0 ? 0 : text.LastIndexOf('\n', end - 1) + 1;
                return new DocumentPosition(end - lineStart);
            }
        }
    }
}
