// Stand-in for Actipro's IntelliPrompt (ActiproSoftware.SyntaxEditor.WinForms), written from the
// add-in's calls: a SyntaxEditor's pop-ups, the member list and the parameter tip.
namespace ActiproSoftware.SyntaxEditor
{
    public class IntelliPrompt
    {
        private readonly IntelliPromptMemberList memberList;
        private readonly IntelliPromptParameterInfo parameterInfo;

        internal IntelliPrompt(SyntaxEditor editor)
        {
            memberList = new IntelliPromptMemberList(editor);
            parameterInfo = new IntelliPromptParameterInfo(editor);
        }

        public IntelliPromptMemberList MemberList
        {
            get { return memberList; }
        }

        public IntelliPromptParameterInfo ParameterInfo
        {
            get { return parameterInfo; }
        }
    }
}
