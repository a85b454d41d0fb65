// Stand-in for Actipro's Trigger (ActiproSoftware.SyntaxEditor.WinForms), written from the add-in's
// calls: a character, defined by the loaded language, whose typing activates the trigger named
// Key (see SyntaxEditor.TriggerActivated).
namespace ActiproSoftware.SyntaxEditor
{
    public class Trigger
    {
        internal Trigger(string key, char character)
        {
            Key = key;
            Character = character;
        }

        public string Key { get; private set; }

        internal char Character { get; private set; }
    }
}
