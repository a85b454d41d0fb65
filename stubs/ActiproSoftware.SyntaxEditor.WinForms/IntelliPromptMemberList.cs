// Stand-in for Actipro's IntelliPromptMemberList (ActiproSoftware.SyntaxEditor.WinForms), written
// from the add-in's calls: the items given to it, shown by Show() in a list below the caret.
// Up/Down (or the mouse) choose an item, raising the editor's
// IntelliPromptMemberListSelectedItemChanged; Enter, Tab or a double-click put the item's text in
// place of what was typed since the list opened; Escape or leaving the editor closes it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>
    /// Shows its items in an owner-drawn ListBox added to the editor, filled once by Show() from
    /// the items as they are at that moment. In this stub, typing while the list shows neither
    /// narrows it nor moves the selection to a matching item, unlike Actipro's member list, which
    /// follows the typed text.
    /// </summary>
    public class IntelliPromptMemberList
    {
        private const int VisibleItems = 8;

        private readonly SyntaxEditor editor;
        private readonly List<IntelliPromptMemberListItem> items = new List<IntelliPromptMemberListItem>();
        private ListBox list;
        private ToolTip toolTip;
        private ImageList imageList;
        private Font font;
        private int startOffset;

        internal IntelliPromptMemberList(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public Font Font
        {
            get { return font ?? editor.Font; }
            set { font = value; }
        }

        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; }
        }

        public void Add(IntelliPromptMemberListItem item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
            if (list != null)
            {
                list.Items.Clear();
                list.Visible = false;
            }
        }

        public void Show()
        {
            if (items.Count == 0)
                return;
            if (list == null)
                CreateList();
            list.Font = Font;
            list.ItemHeight = Math.Max(list.Font.Height, imageList == null ? 0 : imageList.ImageSize.Height) + 2;
            list.Items.Clear();
            foreach (IntelliPromptMemberListItem item in items)
                list.Items.Add(item);
            startOffset = editor.Document.Caret;
            Size size = new Size(240, list.ItemHeight * Math.Min(VisibleItems, items.Count) + 4);
            list.Bounds = new Rectangle(editor.PopupLocation(startOffset, size), size);
            list.SelectedIndex = 0;
            list.Visible = true;
            list.BringToFront();
        }

        internal bool Visible
        {
            get { return list != null && list.Visible; }
        }

        internal void Hide()
        {
            if (list != null)
                list.Visible = false;
        }

        /// <summary>Handles the keys the list takes while it shows; true when the key was used.</summary>
        internal bool ProcessKey(Keys keyData)
        {
            if (!Visible)
                return false;
            switch (keyData)
            {
                case Keys.Up:
                    list.SelectedIndex = Math.Max(0, list.SelectedIndex - 1);
                    return true;
                case Keys.Down:
                    list.SelectedIndex = Math.Min(list.Items.Count - 1, list.SelectedIndex + 1);
                    return true;
                case Keys.Enter:
                case Keys.Tab:
                    Commit();
                    return true;
                case Keys.Escape:
                    Hide();
                    return true;
            }
            return false;
        }

        private void Commit()
        {
            IntelliPromptMemberListItem item = list.SelectedItem as IntelliPromptMemberListItem;
            Hide();
            if (item == null || editor.Document.ReadOnly)
                return;
            TextBox textBox = editor.TextBox;
            int end = editor.Document.Caret;
            int start = Math.Min(startOffset, end);
            textBox.Select(start, end - start);
            textBox.SelectedText = item.Text;
            textBox.Focus();
        }

        private void CreateList()
        {
            list = new ListBox();
            list.DrawMode = DrawMode.OwnerDrawFixed;
            list.IntegralHeight = false;
            list.TabStop = false;
            list.Visible = false;
            list.DrawItem += OnDrawItem;
            list.SelectedIndexChanged += OnSelectedIndexChanged;
            list.DoubleClick += delegate { Commit(); };
            list.KeyDown += delegate(object sender, KeyEventArgs e) { e.Handled = ProcessKey(e.KeyData); };
            toolTip = new ToolTip();
            editor.Controls.Add(list);
        }

        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;
            IntelliPromptMemberListItem item = (IntelliPromptMemberListItem)list.Items[e.Index];
            int x = e.Bounds.Left + 2;
            if (imageList != null)
            {
                if (item.ImageIndex >= 0 && item.ImageIndex < imageList.Images.Count)
                    imageList.Draw(e.Graphics, x, e.Bounds.Top + (e.Bounds.Height - imageList.ImageSize.Height) / 2, item.ImageIndex);
                x += imageList.ImageSize.Width + 3;
            }
            TextRenderer.DrawText(e.Graphics, item.Text, e.Font, new Rectangle(x, e.Bounds.Top, e.Bounds.Right - x, e.Bounds.Height),
                e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
            e.DrawFocusRectangle();
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            IntelliPromptMemberListItem item = list.SelectedItem as IntelliPromptMemberListItem;
            toolTip.SetToolTip(list, item == null ? null : item.Description);
            editor.OnIntelliPromptMemberListSelectedItemChanged();
        }
    }
}
