using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// A widget manager that shows the controls given to it one under the other, each in a
    /// section of its own: a title bar with a button that collapses and expands the section.
    /// The procedure run options (ProcParamDataView) put their commit choice, scripts, parameter
    /// grid and collection in it. Sections are known by the key AddSection hands back.
    /// </summary>
    public class IBMVSCollapsingControlUIManager : IBMVSWidgetManager
    {
        private const int HeaderHeight = 20;

        private class Section
        {
            public Panel Panel;
            public Button Button;
            public Control Control;
            public bool Collapsed;
        }

        private readonly Panel m_scroller;
        private readonly TableLayoutPanel m_table;
        private readonly Dictionary<string, Section> m_sections = new Dictionary<string, Section>();
        private int m_nextKey = 0;
        private bool m_isForDialog = false;

        public IBMVSCollapsingControlUIManager()
        {
            m_scroller = new Panel();
            m_scroller.Dock = DockStyle.Fill;
            m_scroller.AutoScroll = true;

            m_table = new TableLayoutPanel();
            m_table.Dock = DockStyle.Top;
            m_table.AutoSize = true;
            m_table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_table.ColumnCount = 1;
            m_table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_table.RowCount = 0;

            m_scroller.Controls.Add(m_table);
            this.Controls.Add(m_scroller);
            applyColors();
        }

        /// <summary>
        /// Set when the manager sits in a dialog: the sections take the dialog's colour instead
        /// of the editor's white.
        /// </summary>
        public bool IsForDialog
        {
            get { return m_isForDialog; }
            set
            {
                m_isForDialog = value;
                applyColors();
            }
        }

        private void applyColors()
        {
            Color back = m_isForDialog ? SystemColors.Control : SystemColors.Window;
            m_scroller.BackColor = back;
            m_table.BackColor = back;
        }

        /// <summary>
        /// Adds the control at the bottom, in a section titled with the text (ampersands are
        /// not shown). The section starts collapsed when asked. CollapseExpandButton is the new
        /// section's button until the next section is added; key names the section for
        /// RemoveSection.
        /// </summary>
        public void AddSection(string title, Control control, out string key, bool collapsed)
        {
            if (control == null)
                throw new ArgumentNullException("control");

            key = "SECTION" + (m_nextKey++).ToString();

            Section section = new Section();
            section.Control = control;

            Panel panel = new Panel();
            panel.Margin = new Padding(0, 0, 0, 2);
            panel.Dock = DockStyle.Fill;

            Panel header = new Panel();
            header.Dock = DockStyle.Top;
            header.Height = HeaderHeight;
            header.BackColor = SystemColors.ControlLight;

            Button button = new Button();
            button.FlatStyle = FlatStyle.Flat;
            button.Size = new Size(HeaderHeight - 4, HeaderHeight - 4);
            button.Location = new Point(2, 2);
            button.TabStop = true;
            string text = title == null ? "" : title.Replace("&", "");
            button.AccessibleName = text;

            Label label = new Label();
            label.AutoSize = false;
            label.Dock = DockStyle.Fill;
            label.Padding = new Padding(HeaderHeight, 0, 0, 0);
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Font = new Font(this.Font, FontStyle.Bold);
            label.Text = text;

            header.Controls.Add(button);
            header.Controls.Add(label);

            // The control keeps its own height (a widget may grow once it is filled) and takes
            // the section's width.
            control.Anchor = AnchorStyles.None;
            control.Dock = DockStyle.Top;
            control.Location = new Point(0, HeaderHeight);

            panel.Controls.Add(control);
            panel.Controls.Add(header);
            header.SendToBack();

            section.Panel = panel;
            section.Button = button;

            button.Click += delegate(object sender, EventArgs e)
            {
                setCollapsed(section, !section.Collapsed);
            };
            control.SizeChanged += delegate(object sender, EventArgs e)
            {
                setCollapsed(section, section.Collapsed);
            };

            m_table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            m_table.Controls.Add(panel, 0, m_table.RowCount);
            m_table.RowCount = m_table.RowCount + 1;

            m_sections[key] = section;
            setCollapsed(section, collapsed);
            this.CollapseExpandButton = button;
        }

        /// <summary>
        /// Takes the section out; an unknown key throws ArgumentException.
        /// </summary>
        public void RemoveSection(string key)
        {
            Section section;
            if (key == null || !m_sections.TryGetValue(key, out section))
                throw new ArgumentException("IBMVSCollapsingControlUIManager: no section " + key);
            m_sections.Remove(key);
            m_table.Controls.Remove(section.Panel);
            section.Panel.Controls.Remove(section.Control);
        }

        /// <summary>
        /// Collapses (or expands) the section.
        /// </summary>
        public void Collapse(string key, bool collapse)
        {
            Section section;
            if (key != null && m_sections.TryGetValue(key, out section))
                setCollapsed(section, collapse);
        }

        /// <summary>
        /// Whether the section is collapsed.
        /// </summary>
        public bool IsCollapsed(string key)
        {
            Section section;
            return key != null && m_sections.TryGetValue(key, out section) && section.Collapsed;
        }

        private void setCollapsed(Section section, bool collapsed)
        {
            section.Collapsed = collapsed;
            section.Control.Visible = !collapsed;
            section.Panel.Height = collapsed ? HeaderHeight : HeaderHeight + section.Control.Height;
            section.Button.Text = collapsed ? "+" : "-";
            section.Button.AccessibleDescription = collapsed ? "collapsed" : "expanded";
        }
    }
}
