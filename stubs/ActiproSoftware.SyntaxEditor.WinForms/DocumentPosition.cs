// Stand-in for Actipro's DocumentPosition (ActiproSoftware.SyntaxEditor.WinForms), written from the
// add-in's calls: a place in a document's text; Character is its column on its line (from 0).
namespace ActiproSoftware.SyntaxEditor
{
    public struct DocumentPosition
    {
        private readonly int character;

        internal DocumentPosition(int character)
        {
            this.character = character;
        }

        public int Character
        {
            get { return character; }
        }
    }
}
