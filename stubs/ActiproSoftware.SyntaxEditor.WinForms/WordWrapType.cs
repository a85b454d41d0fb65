// Stand-in for Actipro's WordWrapType (ActiproSoftware.SyntaxEditor.WinForms), with the values the
// add-in writes. The TextBox under the stand-in editor wraps the same way for each of them.
namespace ActiproSoftware.SyntaxEditor
{
    public enum WordWrapType
    {
        /// <summary>Lines are not wrapped (the editor's default).</summary>
        None = 0,
        Word = 1,
        Character = 2,
        AtCharacterWithDelimiter = 3
    }
}
