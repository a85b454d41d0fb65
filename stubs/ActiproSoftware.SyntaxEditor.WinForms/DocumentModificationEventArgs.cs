// Stand-in for Actipro's DocumentModificationEventArgs and DocumentModificationEventHandler
// (ActiproSoftware.SyntaxEditor.WinForms), written from the add-in's calls: the event a
// SyntaxEditor raises after its text changed.
using System;

namespace ActiproSoftware.SyntaxEditor
{
    public class DocumentModificationEventArgs : EventArgs
    {
        internal DocumentModificationEventArgs()
        {
        }
    }

    public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);
}
