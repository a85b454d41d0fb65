// Part of the stand-in for Actipro's SyntaxEditor (ActiproSoftware.SyntaxEditor.WinForms), written
// from the add-in's calls: what Document.UndoRedo returns. Each change of the text is one step
// (the text and caret before and after it); Undo and Redo move through the steps. A read-only
// document is neither undone nor redone.
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    public class UndoRedoStack
    {
        private readonly Document document;
        private readonly Stack<KeyValuePair<string, int>> undo = new Stack<KeyValuePair<string, int>>();
        private readonly Stack<KeyValuePair<string, int>> redo = new Stack<KeyValuePair<string, int>>();

        internal UndoRedoStack(Document document)
        {
            this.document = document;
        }

        public void Undo()
        {
            Move(undo, redo);
        }

        public void Redo()
        {
            Move(redo, undo);
        }

        /// <summary>Records that the text was changed from the given state.</summary>
        internal void Record(string previousText, int previousCaret)
        {
            undo.Push(new KeyValuePair<string, int>(previousText, previousCaret));
            redo.Clear();
        }

        private void Move(Stack<KeyValuePair<string, int>> from, Stack<KeyValuePair<string, int>> to)
        {
            if (from.Count == 0 || document.ReadOnly)
                return;
            KeyValuePair<string, int> state = from.Pop();
            to.Push(new KeyValuePair<string, int>(document.Text, document.Caret));
            document.Restore(state.Key, state.Value);
        }
    }
}
