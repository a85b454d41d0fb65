// Stand-in for Actipro's Document (ActiproSoftware.SyntaxEditor.WinForms), written from the
// add-in's calls: the text a SyntaxEditor edits, its language, read-only state and undo/redo.
// The text is kept as a string beside the editor's TextBox, so that GetSubstring and
// GetTextStream may be called from a worker thread.
using System;

namespace ActiproSoftware.SyntaxEditor
{
    public class Document
    {
        private readonly SyntaxEditor editor;
        private readonly UndoRedoStack undoRedo;
        private SyntaxLanguage language = new SyntaxLanguage();
        private volatile string text = string.Empty;
        private int caretAfterChange;
        private bool restoring;

        internal Document(SyntaxEditor editor)
        {
            this.editor = editor;
            undoRedo = new UndoRedoStack(this);
        }

        public bool ReadOnly
        {
            get { return editor.TextBox.ReadOnly; }
            set { editor.TextBox.ReadOnly = value; }
        }

        public SyntaxLanguage Language
        {
            get { return language; }
        }

        public UndoRedoStack UndoRedo
        {
            get { return undoRedo; }
        }

        public string GetSubstring(int offset, int length)
        {
            return text.Substring(offset, length);
        }

        public TextStream GetTextStream(int offset)
        {
            return new TextStream(text, offset);
        }

        /// <summary>Reads the language from a definition file (its form: see SyntaxLanguage) and
        /// shows the document in it. The second argument is accepted and not used.</summary>
        public void LoadLanguageFromXml(string path, int options)
        {
            language.StylesChanged -= OnLanguageStylesChanged;
            language = SyntaxLanguage.Load(path);
            language.StylesChanged += OnLanguageStylesChanged;
            editor.ApplyLanguageStyle();
        }

        internal string Text
        {
            get { return text; }
            set { editor.TextBox.Text = value ?? string.Empty; }
        }

        internal int Caret
        {
            get { return editor.TextBox.SelectionStart + editor.TextBox.SelectionLength; }
        }

        /// <summary>Called by the editor after its TextBox's text changed.</summary>
        internal void OnTextBoxChanged()
        {
            string previous = text;
            text = editor.TextBox.Text;
            if (!restoring && previous != text)
                undoRedo.Record(previous, caretAfterChange);
            caretAfterChange = Caret;
        }

        internal void Restore(string value, int caret)
        {
            restoring = true;
            try
            {
                editor.TextBox.Text = value;
                editor.TextBox.Select(Math.Min(caret, value.Length), 0);
            }
            finally
            {
                restoring = false;
            }
        }

        private void OnLanguageStylesChanged(object sender, EventArgs e)
        {
            editor.ApplyLanguageStyle();
        }
    }
}
