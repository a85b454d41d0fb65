// Stand-in for Actipro's Token (ActiproSoftware.SyntaxEditor.WinForms), written from the add-in's
// calls: a run of a document's text of one kind. Key names the kind: WhitespaceToken,
// IdentifierToken, NumberToken, StringStartToken / StringDefaultToken / StringEndToken (a
// '...' literal), LineCommentToken (-- to the end of the line) or OperatorToken (any other
// single character).
namespace ActiproSoftware.SyntaxEditor
{
    public class Token
    {
        internal Token(string key, int startOffset, int length)
        {
            Key = key;
            StartOffset = startOffset;
            Length = length;
        }

        public string Key { get; private set; }

        internal int StartOffset { get; private set; }

        internal int Length { get; private set; }
    }
}
