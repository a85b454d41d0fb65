/*
 * Dialog that lists candidate root names and returns the user's pick: PopulateRoots fills the
 * list, and OK, Enter or a double-click record the selected index, while Cancel records -1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenbeVio.XML
{
    /// <summary>
    /// Lets the user pick the root element of a schema that has several top-level elements.
    /// SelectedRootIndex is the index of the chosen one in the order PopulateRoots added them, or
    /// -1 when none was chosen.
    /// </summary>
    public class RootSelectionForm : Form
    {
        private Label rootsLabel;
        private ListBox rootsListBox;
        private Button okButton;
        private Button cancelButton;
        /// <summary>
        /// Stays -1 until OK or a double-click stores a choice.
        /// </summary>
        private int m_selectedRootIndex = -1;

        public RootSelectionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds a root element to the list.
        /// </summary>
        public void PopulateRoots(string rootName)
        {
            rootsListBox.Items.Add(rootName);
            // When the first name is added, it is preselected, so pressing OK straight away
            // returns index 0.
            if (rootsListBox.SelectedIndex == -1)
                rootsListBox.SelectedIndex = 0;
        }

        public int SelectedRootIndex
        {
            get { return m_selectedRootIndex; }
            set { m_selectedRootIndex = value; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The OK button's DialogResult closes the form after this handler runs.
            m_selectedRootIndex = rootsListBox.SelectedIndex;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            m_selectedRootIndex = -1;
        }

        private void rootsListBox_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicks while nothing is selected are ignored.
            if (rootsListBox.SelectedIndex == -1)
                return;
            m_selectedRootIndex = rootsListBox.SelectedIndex;
            // Setting DialogResult closes a modally shown form, just as OK does.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.rootsLabel = new Label();
            this.rootsListBox = new ListBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.rootsLabel.Location = new Point(12, 9);
            this.rootsLabel.Size = new Size(300, 20);
            this.rootsLabel.Text = "&Root element:";
            this.rootsListBox.Location = new Point(12, 32);
            this.rootsListBox.Size = new Size(300, 160);
            this.rootsListBox.TabIndex = 0;
            this.rootsListBox.DoubleClick += new EventHandler(this.rootsListBox_DoubleClick);
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(156, 204);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.TabIndex = 1;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(237, 204);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(324, 239);
            this.Controls.Add(this.rootsLabel);
            this.Controls.Add(this.rootsListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "RootSelectionForm";
            this.Text = "Select the Root Element";
            this.ResumeLayout(false);
        }
    }
}
