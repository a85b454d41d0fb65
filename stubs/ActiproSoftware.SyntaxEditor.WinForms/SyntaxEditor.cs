// Stand-in for Actipro's SyntaxEditor control (ActiproSoftware.SyntaxEditor.WinForms), written from
// the add-in's calls: a code editor over a multi-line TextBox. It keeps its text in a Document
// (with undo/redo: Ctrl+Z / Ctrl+Y), reports its selection through SelectedView, raises
// DocumentTextChanged after each change and TriggerActivated after a character the loaded
// language names as a trigger is typed, and shows the member list and parameter tip its
// IntelliPrompt is given. The keys, focus and context menu of the TextBox are the editor's own.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>
    /// Edits text in one multi-line TextBox docked inside the control. EditorTextBox sends keys
    /// first to the member list and then to undo/redo. Each text change is copied into the Document
    /// before DocumentTextChanged and then TriggerActivated are raised. Actipro's SyntaxEditor
    /// colours each token by its language's highlighting styles, but this stub paints all text in
    /// one foreground and background colour pair, taken from the renderer's fill or the language's
    /// first style.
    /// </summary>
    public class SyntaxEditor : ScrollableControl
    {
        private readonly EditorTextBox textBox;
        private readonly Document document;
        private readonly EditorView selectedView;
        private readonly IntelliPrompt intelliPrompt;
        private VisualStudio2005SyntaxEditorRenderer renderer;
        private WordWrapType wordWrap = WordWrapType.None;
        private bool indicatorMarginVisible = true;
        private int indicatorMarginWidth;
        private int lineNumberMarginWidth;
        private int selectionMarginWidth;
        private bool unicodeEnabled = true;
        private Trigger typedTrigger;
        private bool textBoxLostFocus;

        public SyntaxEditor()
        {
            SetStyle(ControlStyles.Selectable, false);
            textBox = new EditorTextBox(this);
            textBox.Multiline = true;
            textBox.AcceptsReturn = true;
            textBox.AcceptsTab = true;
            textBox.HideSelection = false;
            textBox.BorderStyle = BorderStyle.None;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            textBox.Dock = DockStyle.Fill;
            textBox.TextChanged += OnTextBoxTextChanged;
            textBox.KeyPress += OnTextBoxKeyPress;
            textBox.KeyUp += delegate(object sender, KeyEventArgs e) { OnKeyUp(e); };
            textBox.LostFocus += OnTextBoxLostFocus;
            document = new Document(this);
            selectedView = new EditorView(this);
            intelliPrompt = new IntelliPrompt(this);
            Renderer = new VisualStudio2005SyntaxEditorRenderer();
            Controls.Add(textBox);
            Size = new Size(200, 100);
        }

        #region Events

        public event DocumentModificationEventHandler DocumentTextChanged;
        public event TriggerEventHandler TriggerActivated;
        public event EventHandler IntelliPromptMemberListSelectedItemChanged;

        #endregion

        #region Document, view and pop-ups

        public Document Document
        {
            get { return document; }
        }

        public EditorView SelectedView
        {
            get { return selectedView; }
        }

        public IntelliPrompt IntelliPrompt
        {
            get { return intelliPrompt; }
        }

        public override string Text
        {
            get { return document == null ? string.Empty : document.Text; }
            set { if (document != null) document.Text = value; }
        }

        internal TextBox TextBox
        {
            get { return textBox; }
        }

        internal void OnIntelliPromptMemberListSelectedItemChanged()
        {
            EventHandler handler = IntelliPromptMemberListSelectedItemChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>Where a pop-up of the given size goes: below the character at the offset, kept
        /// inside the editor.</summary>
        internal Point PopupLocation(int offset, Size size)
        {
            offset = Math.Max(0, Math.Min(offset, textBox.TextLength));
            Point point = offset < textBox.TextLength || offset == 0
                ? textBox.GetPositionFromCharIndex(offset)
                : textBox.GetPositionFromCharIndex(offset - 1);
            point = PointToClient(textBox.PointToScreen(point));
            point.Y += textBox.Font.Height + 2;
            point.X = Math.Max(0, Math.Min(point.X, ClientSize.Width - size.Width));
            if (point.Y + size.Height > ClientSize.Height)
                point.Y = Math.Max(0, point.Y - size.Height - textBox.Font.Height - 4);
            return point;
        }

        #endregion

        #region Appearance

        public VisualStudio2005SyntaxEditorRenderer Renderer
        {
            get { return renderer; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (renderer != null)
                    renderer.Changed -= OnRendererChanged;
                renderer = value;
                renderer.Changed += OnRendererChanged;
                OnRendererChanged(renderer, EventArgs.Empty);
            }
        }

        private void OnRendererChanged(object sender, EventArgs e)
        {
            if (renderer.TextAreaBackgroundFill != null)
                textBox.BackColor = renderer.TextAreaBackgroundFill.Color;
        }

        /// <summary>Shows the language's first style (its default text) in the text area.</summary>
        internal void ApplyLanguageStyle()
        {
            if (document.Language.HighlightingStyles.Count == 0)
                return;
            HighlightingStyle style = document.Language.HighlightingStyles[0];
            if (!style.ForeColor.IsEmpty)
                textBox.ForeColor = style.ForeColor;
            if (!style.BackColor.IsEmpty)
                textBox.BackColor = style.BackColor;
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (textBox != null)
                textBox.BackColor = BackColor;
        }

        protected override void OnContextMenuChanged(EventArgs e)
        {
            base.OnContextMenuChanged(e);
            if (textBox != null)
                textBox.ContextMenu = ContextMenu;
        }

        public bool AcceptsTab
        {
            get { return textBox.AcceptsTab; }
            set { textBox.AcceptsTab = value; }
        }

        public WordWrapType WordWrap
        {
            get { return wordWrap; }
            set
            {
                wordWrap = value;
                // In this stub, every WordWrapType other than None only switches on the TextBox's
                // word wrapping, so all wrapping modes behave alike.
                textBox.WordWrap = value != WordWrapType.None;
                textBox.ScrollBars = value != WordWrapType.None ? ScrollBars.Vertical : ScrollBars.Both;
            }
        }

        /// <summary>When false, characters beyond U+00FF are not taken from the keyboard.</summary>
        public bool UnicodeEnabled
        {
            get { return unicodeEnabled; }
            set { unicodeEnabled = value; }
        }

        public bool IndicatorMarginVisible
        {
            get { return indicatorMarginVisible; }
            set { indicatorMarginVisible = value; UpdateMargins(); }
        }

        public int IndicatorMarginWidth
        {
            get { return indicatorMarginWidth; }
            set { indicatorMarginWidth = value; UpdateMargins(); }
        }

        public int LineNumberMarginWidth
        {
            get { return lineNumberMarginWidth; }
            set { lineNumberMarginWidth = value; UpdateMargins(); }
        }

        public int SelectionMarginWidth
        {
            get { return selectionMarginWidth; }
            set { selectionMarginWidth = value; UpdateMargins(); }
        }

        /// <summary>The margins are blank space to the left of the text.</summary>
        private void UpdateMargins()
        {
            // In this stub the margins only pad the text on the left; nothing, such as line
            // numbers or indicators, is drawn in them, unlike Actipro's editor.
            int left = (indicatorMarginVisible ? indicatorMarginWidth : 0) + lineNumberMarginWidth + selectionMarginWidth;
            Padding = new Padding(Math.Max(0, left), 0, 0, 0);
        }

        #endregion

        #region Text box events

        private void OnTextBoxTextChanged(object sender, EventArgs e)
        {
            document.OnTextBoxChanged();
            OnTextChanged(EventArgs.Empty);
            DocumentModificationEventHandler handler = DocumentTextChanged;
            if (handler != null)
                handler(this, new DocumentModificationEventArgs());
            Trigger trigger = typedTrigger;
            typedTrigger = null;
            if (trigger != null && TriggerActivated != null)
                TriggerActivated(this, new TriggerEventArgs(trigger));
        }

        private void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!unicodeEnabled && e.KeyChar > '\u00FF')
            {
                e.Handled = true;
                return;
            }
            OnKeyPress(e);
            typedTrigger = null;
            if (e.Handled || textBox.ReadOnly)
                return;
            foreach (Trigger trigger in document.Language.Triggers)
            {
                if (trigger.Character == e.KeyChar)
                {
                    typedTrigger = trigger;
                    break;
                }
            }
        }

        private void OnTextBoxLostFocus(object sender, EventArgs e)
        {
            textBoxLostFocus = true;
            try
            {
                OnLostFocus(e);
            }
            finally
            {
                textBoxLostFocus = false;
            }
            BeginInvokeIfCreated(delegate
            {
                if (!ContainsFocus)
                {
                    intelliPrompt.MemberList.Hide();
                    intelliPrompt.ParameterInfo.Hide();
                }
            });
        }

        private void BeginInvokeIfCreated(MethodInvoker method)
        {
            if (IsHandleCreated)
                BeginInvoke(method);
        }

        /// <summary>Focus given to the editor goes to its text.</summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (textBox != null)
                textBox.Focus();
        }

        /// <summary>LostFocus is raised when the text loses the focus, not when the editor passes it on.</summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (textBoxLostFocus)
                base.OnLostFocus(e);
        }

        /// <summary>The TextBox under the editor: Ctrl+Z / Ctrl+Y go to the document's undo/redo, and
        /// the member list takes its keys while it shows.</summary>
        private sealed class EditorTextBox : TextBox
        {
            private readonly SyntaxEditor editor;

            public EditorTextBox(SyntaxEditor editor)
            {
                this.editor = editor;
            }

            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if (editor.intelliPrompt.MemberList.ProcessKey(keyData))
                    return true;
                if (keyData == (Keys.Control | Keys.Z))
                {
                    editor.document.UndoRedo.Undo();
                    return true;
                }
                if (keyData == (Keys.Control | Keys.Y))
                {
                    editor.document.UndoRedo.Redo();
                    return true;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }

            protected override bool IsInputKey(Keys keyData)
            {
                if (editor.intelliPrompt.MemberList.Visible
                    && (keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Enter || keyData == Keys.Tab || keyData == Keys.Escape))
                    return true;
                return base.IsInputKey(keyData);
            }
        }

        #endregion
    }
}
