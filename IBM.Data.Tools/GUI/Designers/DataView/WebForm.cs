using System;
using System.Windows.Forms;
using System.Xml;

namespace IBM.Data.Tools.GUI.Designers.DataView
{
    /// <summary>
    /// The preview window of an XML cell value: the views save the value to a file and show it
    /// here in a browser (SQLViewMainView, ScriptViewMain).
    /// </summary>
    public class WebForm : Form
    {
        private WebBrowser webBrowser1;
        private XmlDocument m_sourceDocument;

        public WebForm()
        {
            this.webBrowser1 = new WebBrowser();
            this.SuspendLayout();
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Name = "webBrowser1";
            this.Controls.Add(this.webBrowser1);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.Size = new System.Drawing.Size(300, 250);
            this.Name = "WebForm";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The document shown; its root element names the window.
        /// </summary>
        public XmlDocument SourceDocument
        {
            get { return m_sourceDocument; }
            set
            {
                m_sourceDocument = value;
                if (value != null && value.DocumentElement != null)
                    this.Text = value.DocumentElement.Name;
            }
        }

        /// <summary>
        /// Shows the file or address in the browser.
        /// </summary>
        public void NavigateTo(string url)
        {
            this.webBrowser1.Navigate(url);
        }
    }
}
