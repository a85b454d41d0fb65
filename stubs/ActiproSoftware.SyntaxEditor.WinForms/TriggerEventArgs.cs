// Stand-in for Actipro's TriggerEventArgs and TriggerEventHandler
// (ActiproSoftware.SyntaxEditor.WinForms), written from the add-in's calls: the event a
// SyntaxEditor raises after a trigger character was typed.
using System;

namespace ActiproSoftware.SyntaxEditor
{
    public class TriggerEventArgs : EventArgs
    {
        internal TriggerEventArgs(Trigger trigger)
        {
            Trigger = trigger;
        }

        public Trigger Trigger { get; private set; }
    }

    public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);
}
