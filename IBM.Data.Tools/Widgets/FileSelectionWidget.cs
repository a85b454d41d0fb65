/*
 * Lets the user type a file path or browse for an XML schema document. Browsing opens an open-file
 * dialog that starts at the current text and only accepts an existing file. Confirming the dialog
 * writes the chosen path into txtObjectName and then notifies listeners. The FileName property
 * reads and writes the same text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// A file name with a button that browses for an XML schema document. Choosing a document
    /// puts its path in txtObjectName and raises XSDDocumentSelected, then FileSelected.
    /// </summary>
    public class FileSelectionWidget : IBMVSWidgetManager
    {
        public delegate void OnFileSelectedventHandler(object sender, EventArgs e);
        public delegate void OnXSDSelectedventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised only by a confirmed browse, never by typing or by setting FileName.
        /// </summary>
        public event OnFileSelectedventHandler FileSelected;
        public event OnXSDSelectedventHandler XSDDocumentSelected;

        public TextBox txtObjectName;

        /// <summary>
        /// The button that opens the file dialog.
        /// </summary>
        public Button ObjectSelection;

        public FileSelectionWidget()
        {
            txtObjectName = new TextBox();
            ObjectSelection = new Button();
            SuspendLayout();
            txtObjectName.Name = "txtObjectName";
            // The text box is added before the button, so the button docks to the right first and
            // the filled text box takes the width left over.
            txtObjectName.Dock = DockStyle.Fill;
            ObjectSelection.Name = "ObjectSelection";
            ObjectSelection.Text = "...";
            ObjectSelection.Width = 28;
            ObjectSelection.Dock = DockStyle.Right;
            ObjectSelection.AccessibleName = "Browse";
            ObjectSelection.AccessibleDescription = "Browse";
            ObjectSelection.Click += new EventHandler(btnFileSelection_Click);
            Controls.Add(txtObjectName);
            Controls.Add(ObjectSelection);
            Name = "FileSelectionWidget";
            Size = new Size(328, 24);
            ResumeLayout(false);
        }

        public string FileName
        {
            get { return txtObjectName.Text; }
            set { txtObjectName.Text = value; }
        }

        public void btnFileSelection_Click(object sender, EventArgs e)
        {
            // The dialog is disposed before the events fire, so handlers never see it open.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "XML schema documents (*.xsd)|*.xsd|All files (*.*)|*.*";
                dialog.FileName = txtObjectName.Text;
                dialog.CheckFileExists = true;
                // Cancelling returns here and raises neither event.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                txtObjectName.Text = dialog.FileName;
            }
            // XSDDocumentSelected always fires before FileSelected, and only subscribed events are
            // raised.
            if (XSDDocumentSelected != null)
                XSDDocumentSelected(this, EventArgs.Empty);
            if (FileSelected != null)
                FileSelected(this, EventArgs.Empty);
        }
    }
}
