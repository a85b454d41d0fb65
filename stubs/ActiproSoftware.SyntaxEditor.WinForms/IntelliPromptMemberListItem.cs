// Stand-in for Actipro's IntelliPromptMemberListItem (ActiproSoftware.SyntaxEditor.WinForms),
// written from the add-in's calls: one entry of a member list: the text shown and inserted, the
// index of its image in the list's ImageList, and a description shown as its tip.
namespace ActiproSoftware.SyntaxEditor
{
    public class IntelliPromptMemberListItem
    {
        public IntelliPromptMemberListItem(string text, int imageIndex, string description)
        {
            Text = text ?? string.Empty;
            ImageIndex = imageIndex;
            Description = description;
        }

        internal string Text { get; private set; }

        internal int ImageIndex { get; private set; }

        internal string Description { get; private set; }
    }
}
