using System;
using System.IO;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// The SQL editor that shows a generated script: the DB2 SQL language's highlighting, and a
    /// context menu that loads the text from a file and saves it to one. ReadOnlyMode makes it a
    /// display only. The file dialogs are shared by every SQL editor.
    /// </summary>
    public class IBMVSSQLDisplayerControl : SyntaxEditor
    {
        public static SaveFileDialog saveFileDialog1 = null;
        public static OpenFileDialog openFileDialog1 = null;

        private bool m_readOnlyMode = false;

        public IBMVSSQLDisplayerControl()
        {
            this.ContextMenu = CreateTheContextMenu(new EventHandler(this.loadFromFileClick), new EventHandler(this.saveToFileClick));
            string language = Path.Combine(ExtensionUtil.ToolsVSNetLocation, "IBMDB2.SQL") + ".language";
            if (File.Exists(language))
                this.Document.LoadLanguageFromXml(language, 1);
        }

        /// <summary>
        /// A read-only editor shows the text and cannot load another.
        /// </summary>
        public bool ReadOnlyMode
        {
            get { return m_readOnlyMode; }
            set
            {
                m_readOnlyMode = value;
                this.Document.ReadOnly = value;
                if (this.ContextMenu != null && this.ContextMenu.MenuItems.Count > 0)
                    this.ContextMenu.MenuItems[0].Enabled = !value;
            }
        }

        /// <summary>
        /// A context menu with the load-from-file and save-to-file items.
        /// </summary>
        public static ContextMenu CreateTheContextMenu(EventHandler loadFromFileClick, EventHandler saveToFileClick)
        {
            ContextMenu menu = new ContextMenu();
            MenuItem load = new MenuItem(CNLS.loadString("LOAD_FROM_FILE"));
            load.Click += loadFromFileClick;
            MenuItem save = new MenuItem(CNLS.loadString("MENU_SAVE_TO_FILE_CMD"));
            save.Click += saveToFileClick;
            menu.MenuItems.Add(load);
            menu.MenuItems.Add(save);
            return menu;
        }

        private static void createTheFileDialogs()
        {
            if (saveFileDialog1 == null)
            {
                saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.DefaultExt = "sql";
                saveFileDialog1.FilterIndex = 1;
            }
            if (openFileDialog1 == null)
            {
                openFileDialog1 = new OpenFileDialog();
                openFileDialog1.DefaultExt = "sql";
                openFileDialog1.FilterIndex = 1;
            }
            if (saveFileDialog1.Filter == null || saveFileDialog1.Filter.Length == 0)
                saveFileDialog1.Filter = "SQL (*.sql)|*.sql|*.*|*.*";
            if (openFileDialog1.Filter == null || openFileDialog1.Filter.Length == 0)
                openFileDialog1.Filter = "SQL (*.sql)|*.sql|*.*|*.*";
        }

        /// <summary>
        /// Asks for a file and puts its text in the editor; false when none is chosen or the
        /// editor is read-only.
        /// </summary>
        public static bool LoadFromFileClickHandler(object sender, EventArgs e, SyntaxEditor editor)
        {
            if (editor == null || editor.Document.ReadOnly)
                return false;
            createTheFileDialogs();
            if (openFileDialog1.ShowDialog(editor) != DialogResult.OK)
                return false;
            editor.Text = File.ReadAllText(openFileDialog1.FileName);
            return true;
        }

        /// <summary>
        /// Asks for a file and writes the editor's text to it.
        /// </summary>
        public static void SaveToFileClickHandler(object sender, EventArgs e, SyntaxEditor editor)
        {
            if (editor == null)
                return;
            createTheFileDialogs();
            if (saveFileDialog1.ShowDialog(editor) != DialogResult.OK)
                return;
            File.WriteAllText(saveFileDialog1.FileName, editor.Text);
        }

        private void loadFromFileClick(object sender, EventArgs e)
        {
            LoadFromFileClickHandler(sender, e, this);
        }

        private void saveToFileClick(object sender, EventArgs e)
        {
            SaveToFileClickHandler(sender, e, this);
        }
    }
}
