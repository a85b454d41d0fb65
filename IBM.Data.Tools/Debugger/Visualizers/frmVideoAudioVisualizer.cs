/*
 * Shows a value as audio or video by copying a source file into a folder under a name built from
 * the chosen extension, then loading a small generated HTML page that embeds that file in a
 * WebBrowser control. Every format radio button leads to initFileFormat with its extension; that
 * method unchecks the other buttons, copies the media file, writes the HTML page if it is missing,
 * and rebuilds the browser to navigate to the page. Both format boxes stay disabled from
 * construction until setVideo or a format selection enables them. Other code drives the progress
 * label through UpdateProgressBar and ResetProgressBar and reaches the expression box through
 * getTxtExpression.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using IBM.Data.Tools.Utilities.Common;
namespace IBM.Data.Tools.Debugger.Visualizers
{
    /// <summary>
    /// Audio / video visualizer for large object values
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class frmVideoAudioVisualizer : System.Windows.Forms.Form
    {
        #region component fields
        private IContainer components = null;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.TextBox txtExpression;
        private System.Windows.Forms.Label lblExpression;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel centralPanel;
        private System.Windows.Forms.GroupBox audioBox;
        private System.Windows.Forms.RadioButton rdbWma;
        private System.Windows.Forms.RadioButton rdbWav;
        private System.Windows.Forms.RadioButton rdbRa;
        private System.Windows.Forms.RadioButton rdbMpa;
        private System.Windows.Forms.RadioButton rdbMp3;
        private System.Windows.Forms.RadioButton rdbMid;
        private System.Windows.Forms.RadioButton rdbM3u;
        private System.Windows.Forms.RadioButton rdbIff;
        private System.Windows.Forms.RadioButton rdbAif;
        private System.Windows.Forms.RadioButton rdbAac;
        private System.Windows.Forms.GroupBox videoBox;
        private System.Windows.Forms.RadioButton rdbWmv;
        private System.Windows.Forms.RadioButton rdbVob;
        private System.Windows.Forms.RadioButton rdbSwf;
        private System.Windows.Forms.RadioButton rdbRm;
        private System.Windows.Forms.RadioButton rdbMpg;
        private System.Windows.Forms.RadioButton rdbMp4;
        private System.Windows.Forms.RadioButton rdbFlv;
        private System.Windows.Forms.RadioButton rdbAvi;
        private System.Windows.Forms.RadioButton rdbAsx;
        private System.Windows.Forms.RadioButton rdbAsf;
        private System.Windows.Forms.Panel mediaPanel;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.Label lblFileFormat;
        /// <summary>
        /// Created when the field is initialized, before the constructor body runs; its text is set
        /// in InitializeNLS.
        /// </summary>
        private System.Windows.Forms.ToolTip closeButtonTextTip = new System.Windows.Forms.ToolTip();
        #endregion
        #region constructor,initialization,and dispose
        /// <summary>
        /// Constructor for the form
        /// </summary>
        public frmVideoAudioVisualizer()
        {
            // InitializeComponent must run first, because InitializeNLS and the next lines write
            // to controls that only exist after it has run.
            InitializeComponent();
            InitializeNLS();
            // The format boxes start disabled, so no copy or navigation can be triggered until
            // setVideo or initFileFormat turns them on.
            audioBox.Enabled = false;
            videoBox.Enabled = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
        /// <summary>
        /// Initializes NLS
        /// </summary>
        private void InitializeNLS()
        {
            //Set the title
            this.Text = CNLS.loadString("DB2VDBGC_VIDEO_VISUALIZER");
            // Localized strings replace the English defaults that InitializeComponent assigned to
            // the same controls.
            lblExpression.Text = CNLS.loadString("CHK_CONST_EXPRESSION") + ":";
            lblFileFormat.Text = CNLS.loadString("DB2VDBGC_SEL_FORMAT");
            audioBox.Text = CNLS.loadString("DB2VDBGC_AUDIO_FORMATS");
            videoBox.Text = CNLS.loadString("DB2VDBGC_VIDEO_FORMATS");
            btnClose.Text = CNLS.loadString("CLOSE");
            // The trailing space separates the text from the bars that UpdateProgressBar appends.
            lblProgress.Text = CNLS.loadString("DB2VDBGC_RETRIEVING_VALUE") + " ";
            closeButtonTextTip.SetToolTip(btnClose, CNLS.loadString("CLOSE"));
        }
        #endregion
        #region method
        /// <summary>
        /// Updates progressbar status
        /// </summary>
        public void UpdateProgressBar()
        {
            // Each call appends one "|" to the current label text. The length check runs before
            // the append, so once the text grows past 180 characters it restarts from the base
            // text, and the displayed text never goes beyond 181 characters.
            string progressBar = this.lblProgress.Text;
            if (progressBar.Length > 180)
                progressBar = CNLS.loadString("DB2VDBGC_RETRIEVING_VALUE") + " ";
            lblProgress.Text = progressBar + "|";
            // Update and Refresh make the label repaint at once instead of waiting for the next
            // paint message.
            lblProgress.Update();
            lblProgress.Refresh();
        }
        /// <summary>
        /// Returns the live TextBox itself, so callers read or set the shown expression directly on
        /// the control.
        /// </summary>
        public TextBox getTxtExpression()
        {
            return this.txtExpression;
        }
        public void setVideo()
        {
            try
            {
                // Only audioBox is tested because the two boxes are always enabled together. Any
                // exception is ignored.
                if (audioBox.Enabled == false)
                {
                    audioBox.Enabled = true;
                    videoBox.Enabled = true;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Copies the source file to the location folder as LOB_VIS_&lt;ext&gt;.&lt;ext&gt;; for
        /// example, ext "mp3" gives "LOB_VIS_mp3.mp3". Exceptions from the copy are not caught
        /// here; they pass through initFileFormat to the CheckedChanged handler.
        /// </summary>
        private void createMediaFormat(string ext)
        {
            string varValue01 = DB2DebugCustomViewer.getVarValueSource();
            string varValue02 = DB2DebugCustomViewer.getImageSourceLocation() +
                    @"\LOB_VIS_" + ext + "." + ext;
            // File.Copy without the overwrite flag throws IOException when the destination exists,
            // so an existing file is copied with overwrite set to true.
            if (System.IO.File.Exists(varValue02))
            {
                System.IO.File.Copy(varValue01, varValue02, true);
            }
            else
            {
                System.IO.File.Copy(varValue01, varValue02);
            }
        }
        /// <summary>
        /// Returns the path of LOB_VIS_&lt;ext&gt;.html in the same folder as the media file; for
        /// example, "wav" gives "LOB_VIS_wav.html". The page is written only when it does not exist
        /// yet, so later selections of the same extension reuse the existing page.
        /// </summary>
        private string getHtmlFormat(string ext)
        {
            string fileName = DB2DebugCustomViewer.getImageSourceLocation() +
                    @"\LOB_VIS_" + ext + ".html";
            if (!System.IO.File.Exists(fileName))
            {
                FileStream htmlStream = System.IO.File.Create(fileName);
                if (htmlStream != null)
                {
                    StreamWriter htmlWriter = new StreamWriter(htmlStream);
                    htmlWriter.Write(CreateHtml(ext));
                    // Closing the writer flushes the buffered HTML to the file before the stream
                    // is closed.
                    htmlWriter.Close();
                    htmlStream.Close();
                    htmlWriter = null;
                    htmlStream = null;
                }
                else
                {
                    return null;
                }
            }
            return fileName;
        }
        /// <summary>
        /// Builds a page with one embed element whose src is the bare media file name, such as
        /// "LOB_VIS_wav.wav". The browser resolves that relative name against the folder of the
        /// HTML file, so the page and the media file must sit side by side.
        /// </summary>
        private String CreateHtml(string ext)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<HTML>\r\n");
            sb.Append("<BODY align='center'>\r\n");
            sb.Append("<table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n");
            sb.Append("    <tr>\r\n");
            sb.Append("        <td colspan=\"2\" align=\"center\" valign=\"middle\">\r\n");
            sb.Append("            <embed src=\"LOB_VIS_" + ext + "." + ext + "\" /> \r\n");
            sb.Append("        </td>\r\n");
            sb.Append("    </tr>\r\n");
            sb.Append("</table>\r\n");
            sb.Append("</BODY>\r\n");
            sb.Append("</HTML>\r\n");
            return sb.ToString();
        }
        /// <summary>
        /// Resets progressbar
        /// </summary>
        internal void ResetProgressBar()
        {
            // Replaces the bar text with the completion message. A later UpdateProgressBar call
            // would append bars to this message until it passes 180 characters.
            lblProgress.Text = CNLS.loadString("CompletedSuccessfully");
            lblProgress.Update();
            lblProgress.Refresh();
        }
        #endregion
        #region event handlers
        /// <summary>
        /// Closes the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Disposes the browser, closes the form and disposes it. Any exception from these
            // steps is ignored.
            try
            {
                webBrowser.Dispose();
                this.Close();
                this.Dispose();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Disposes the browser on every close path, including the title-bar button and calls to
        /// Close from elsewhere.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            webBrowser.Dispose();
            base.OnClosed(e);
        }
        #endregion

        /// <summary>
        /// Writes two lowercase hex digits per byte; for example, {0x0A, 0xFF} gives "0aff". An
        /// empty array gives an empty string.
        /// </summary>
        private static String ByteArrayToString1(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }
        /// <summary>
        /// Same as ByteArrayToString1 but with uppercase digits, so {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        public static string ByteArrayToString2(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            for (int i = 0; i < ba.Length; i++)
                hex.Append(ba[i].ToString("X2"));
            return hex.ToString();
        }

        /// <summary>
        /// The twenty buttons sit in two GroupBoxes, and WinForms makes radio buttons exclusive
        /// only within one container, so each button other than the chosen one is unchecked here.
        /// Unchecking raises CheckedChanged on those buttons, but every handler acts only when its
        /// button is checked, so this does not recurse.
        /// </summary>
        private void initFileFormat(RadioButton radioButton, string sFormat)
        {
            if (radioButton != this.rdbAsf)
            {
                this.rdbAsf.Checked = false;
            }
            if (radioButton != this.rdbAsx)
            {
                this.rdbAsx.Checked = false;
            }
            if (radioButton != this.rdbAvi)
            {
                this.rdbAvi.Checked = false;
            }
            if (radioButton != this.rdbFlv)
            {
                this.rdbFlv.Checked = false;
            }
            if (radioButton != this.rdbMp4)
            {
                this.rdbMp4.Checked = false;
            }
            if (radioButton != this.rdbMpg)
            {
                this.rdbMpg.Checked = false;
            }
            if (radioButton != this.rdbRm)
            {
                this.rdbRm.Checked = false;
            }
            if (radioButton != this.rdbSwf)
            {
                this.rdbSwf.Checked = false;
            }
            if (radioButton != this.rdbVob)
            {
                this.rdbVob.Checked = false;
            }
            if (radioButton != this.rdbWmv)
            {
                this.rdbWmv.Checked = false;
            }
            if (radioButton != this.rdbAac)
            {
                this.rdbAac.Checked = false;
            }
            if (radioButton != this.rdbAif)
            {
                this.rdbAif.Checked = false;
            }
            if (radioButton != this.rdbIff)
            {
                this.rdbIff.Checked = false;
            }
            if (radioButton != this.rdbM3u)
            {
                this.rdbM3u.Checked = false;
            }
            if (radioButton != this.rdbMid)
            {
                this.rdbMid.Checked = false;
            }
            if (radioButton != this.rdbMp3)
            {
                this.rdbMp3.Checked = false;
            }
            if (radioButton != this.rdbMpa)
            {
                this.rdbMpa.Checked = false;
            }
            if (radioButton != this.rdbRa)
            {
                this.rdbRa.Checked = false;
            }
            if (radioButton != this.rdbWav)
            {
                this.rdbWav.Checked = false;
            }
            if (radioButton != this.rdbWma)
            {
                this.rdbWma.Checked = false;
            }

            // The media file must be in place before the page that embeds it is written and
            // loaded.
            createMediaFormat(sFormat);
            String fileName = getHtmlFormat(sFormat);

            // With a null path nothing is loaded, but the boxes and the label are still updated
            // below.
            if (fileName != null)
            {
                try
                {
                    initWebBrowser(fileName);
                }
                catch (UriFormatException uriEx)
                {
                    MessageBox.Show(uriEx.Message, "UriFormatException",
                       MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            // Enables both boxes the first time a format is chosen, matching setVideo.
            if (audioBox.Enabled == false)
            {
                audioBox.Enabled = true;
                videoBox.Enabled = true;
            }
            // The extension is passed as a format argument; for example, "mp3" passes "(.mp3)".
            lblFileFormat.Text = CNLS.loadString("DB2VDBGC_FILE_FORMAT", new String[] { "(." + sFormat + ")" });
        }

        /// <summary>
        /// Instead of reusing the browser, this removes and disposes it, then adds a new control
        /// with the designer's layout values and navigates it. A new Uri made from the absolute
        /// local path becomes a file URI. Any exception is ignored, so a failure partway through
        /// can leave the panel without a browser.
        /// </summary>
        private void initWebBrowser(string url)
        {
            try
            {
                mediaPanel.Controls.Remove(this.webBrowser);
                webBrowser.Dispose();
                webBrowser = new System.Windows.Forms.WebBrowser();
                webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right));
                // These values repeat the designer settings so the new browser takes the same
                // place and size as the old one.
                webBrowser.Location = new System.Drawing.Point(3, 4);
                webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
                webBrowser.Name = "webBrowser";
                webBrowser.Size = new System.Drawing.Size(867, 337);
                webBrowser.TabIndex = 1;
                mediaPanel.Controls.Add(this.webBrowser);
                webBrowser.Navigate(new Uri(url));
            }
            catch (Exception)
            {
            }
        }
        private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Shows the browser's current URL in the file-format label in place of the format
            // text.
            lblFileFormat.Text = webBrowser.Url.ToString();
        }
        /// <summary>
        /// Each format handler reacts only when its button becomes checked, not when it becomes
        /// unchecked, and passes its own button with its extension in lowercase.
        /// </summary>
        private void rdbAsf_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbAsf, "asf");
            }
        }
        private void rdbAsx_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbAsx, "asx");
            }
        }
        private void rdbAvi_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbAvi, "avi");
            }
        }
        private void rdbFlv_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbFlv, "flv");
            }
        }
        private void rdbMp4_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbMp4, "mp4");
            }
        }
        private void rdbMpg_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbMpg, "mpg");
            }
        }
        private void rdbRm_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbRm, "rm");
            }
        }
        private void rdbSwf_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbSwf, "swf");
            }
        }
        private void rdbVob_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbVob, "vob");
            }
        }
        private void rdbWmv_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbWmv, "wmv");
            }
        }
        private void rdbAac_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbAac, "aac");
            }
        }
        private void rdbAif_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbAif, "aif");
            }
        }
        private void rdbIff_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbIff, "iff");
            }
        }
        private void rdbM3u_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbM3u, "m3u");
            }
        }
        private void rdbMid_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbMid, "mid");
            }
        }
        private void rdbMp3_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbMp3, "mp3");
            }
        }
        private void rdbMpa_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbMpa, "mpa");
            }
        }
        private void rdbRa_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbRa, "ra");
            }
        }
        private void rdbWav_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbWav, "wav");
            }
        }

        /// <summary>
        /// Same pattern as the other format handlers, for the "wma" extension.
        /// </summary>
        private void rdbWma_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if (rdb.Checked)
            {
                initFileFormat(rdbWma, "wma");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call and only when it has been
            // created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainPanel = new System.Windows.Forms.Panel();
            this.centralPanel = new System.Windows.Forms.Panel();
            this.audioBox = new System.Windows.Forms.GroupBox();
            this.rdbWma = new System.Windows.Forms.RadioButton();
            this.rdbWav = new System.Windows.Forms.RadioButton();
            this.rdbRa = new System.Windows.Forms.RadioButton();
            this.rdbMpa = new System.Windows.Forms.RadioButton();
            this.rdbMp3 = new System.Windows.Forms.RadioButton();
            this.rdbMid = new System.Windows.Forms.RadioButton();
            this.rdbM3u = new System.Windows.Forms.RadioButton();
            this.rdbIff = new System.Windows.Forms.RadioButton();
            this.rdbAif = new System.Windows.Forms.RadioButton();
            this.rdbAac = new System.Windows.Forms.RadioButton();
            this.videoBox = new System.Windows.Forms.GroupBox();
            this.rdbWmv = new System.Windows.Forms.RadioButton();
            this.rdbVob = new System.Windows.Forms.RadioButton();
            this.rdbSwf = new System.Windows.Forms.RadioButton();
            this.rdbRm = new System.Windows.Forms.RadioButton();
            this.rdbMpg = new System.Windows.Forms.RadioButton();
            this.rdbMp4 = new System.Windows.Forms.RadioButton();
            this.rdbFlv = new System.Windows.Forms.RadioButton();
            this.rdbAvi = new System.Windows.Forms.RadioButton();
            this.rdbAsx = new System.Windows.Forms.RadioButton();
            this.rdbAsf = new System.Windows.Forms.RadioButton();
            this.mediaPanel = new System.Windows.Forms.Panel();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.lblFileFormat = new System.Windows.Forms.Label();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.lblProgress = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.txtExpression = new System.Windows.Forms.TextBox();
            this.lblExpression = new System.Windows.Forms.Label();
            this.mainPanel.SuspendLayout();
            this.centralPanel.SuspendLayout();
            this.audioBox.SuspendLayout();
            this.videoBox.SuspendLayout();
            this.mediaPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mainPanel.Controls.Add(this.centralPanel);
            this.mainPanel.Controls.Add(this.bottomPanel);
            this.mainPanel.Location = new System.Drawing.Point(2, 2);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(889, 658);
            this.mainPanel.TabIndex = 0;
            // 
            // centralPanel
            // 
            this.centralPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.centralPanel.AutoScroll = true;
            this.centralPanel.Controls.Add(this.audioBox);
            this.centralPanel.Controls.Add(this.videoBox);
            this.centralPanel.Controls.Add(this.mediaPanel);
            this.centralPanel.Location = new System.Drawing.Point(3, 55);
            this.centralPanel.Name = "centralPanel";
            this.centralPanel.Size = new System.Drawing.Size(882, 546);
            this.centralPanel.TabIndex = 1;
            // 
            // audioBox
            // 
            this.audioBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.audioBox.Controls.Add(this.rdbWma);
            this.audioBox.Controls.Add(this.rdbWav);
            this.audioBox.Controls.Add(this.rdbRa);
            this.audioBox.Controls.Add(this.rdbMpa);
            this.audioBox.Controls.Add(this.rdbMp3);
            this.audioBox.Controls.Add(this.rdbMid);
            this.audioBox.Controls.Add(this.rdbM3u);
            this.audioBox.Controls.Add(this.rdbIff);
            this.audioBox.Controls.Add(this.rdbAif);
            this.audioBox.Controls.Add(this.rdbAac);
            this.audioBox.Location = new System.Drawing.Point(270, 381);
            this.audioBox.Name = "audioBox";
            this.audioBox.Size = new System.Drawing.Size(250, 160);
            this.audioBox.TabIndex = 2;
            this.audioBox.TabStop = false;
            this.audioBox.Text = "Audio Formats";
            // 
            // rdbWma
            // 
            this.rdbWma.AutoSize = true;
            this.rdbWma.Location = new System.Drawing.Point(120, 125);
            this.rdbWma.Name = "rdbWma";
            this.rdbWma.Size = new System.Drawing.Size(58, 21);
            this.rdbWma.TabIndex = 9;
            this.rdbWma.TabStop = true;
            this.rdbWma.Text = ".wma";
            this.rdbWma.UseVisualStyleBackColor = true;
            this.rdbWma.CheckedChanged += new System.EventHandler(rdbWma_CheckedChanged);
            // 
            // rdbWav
            // 
            this.rdbWav.AutoSize = true;
            this.rdbWav.Location = new System.Drawing.Point(120, 100);
            this.rdbWav.Name = "rdbWav";
            this.rdbWav.Size = new System.Drawing.Size(54, 21);
            this.rdbWav.TabIndex = 8;
            this.rdbWav.TabStop = true;
            this.rdbWav.Text = ".wav";
            this.rdbWav.UseVisualStyleBackColor = true;
            this.rdbWav.CheckedChanged += new System.EventHandler(rdbWav_CheckedChanged);
            // 
            // rdbRa
            // 
            this.rdbRa.AutoSize = true;
            this.rdbRa.Location = new System.Drawing.Point(120, 75);
            this.rdbRa.Name = "rdbRa";
            this.rdbRa.Size = new System.Drawing.Size(43, 21);
            this.rdbRa.TabIndex = 7;
            this.rdbRa.TabStop = true;
            this.rdbRa.Text = ".ra";
            this.rdbRa.UseVisualStyleBackColor = true;
            this.rdbRa.CheckedChanged += new System.EventHandler(rdbRa_CheckedChanged);
            // 
            // rdbMpa
            // 
            this.rdbMpa.AutoSize = true;
            this.rdbMpa.Location = new System.Drawing.Point(120, 50);
            this.rdbMpa.Name = "rdbMpa";
            this.rdbMpa.Size = new System.Drawing.Size(57, 21);
            this.rdbMpa.TabIndex = 6;
            this.rdbMpa.TabStop = true;
            this.rdbMpa.Text = ".mpa";
            this.rdbMpa.UseVisualStyleBackColor = true;
            this.rdbMpa.CheckedChanged += new System.EventHandler(rdbMpa_CheckedChanged);
            // 
            // rdbMp3
            // 
            this.rdbMp3.AutoSize = true;
            this.rdbMp3.Location = new System.Drawing.Point(120, 25);
            this.rdbMp3.Name = "rdbMp3";
            this.rdbMp3.Size = new System.Drawing.Size(57, 21);
            this.rdbMp3.TabIndex = 5;
            this.rdbMp3.TabStop = true;
            this.rdbMp3.Text = ".mp3";
            this.rdbMp3.UseVisualStyleBackColor = true;
            this.rdbMp3.CheckedChanged += new System.EventHandler(rdbMp3_CheckedChanged);
            // 
            // rdbMid
            // 
            this.rdbMid.AutoSize = true;
            this.rdbMid.Location = new System.Drawing.Point(15, 125);
            this.rdbMid.Name = "rdbMid";
            this.rdbMid.Size = new System.Drawing.Size(52, 21);
            this.rdbMid.TabIndex = 4;
            this.rdbMid.TabStop = true;
            this.rdbMid.Text = ".mid";
            this.rdbMid.UseVisualStyleBackColor = true;
            this.rdbMid.CheckedChanged += new System.EventHandler(rdbMid_CheckedChanged);
            // 
            // rdbM3u
            // 
            this.rdbM3u.AutoSize = true;
            this.rdbM3u.Location = new System.Drawing.Point(15, 100);
            this.rdbM3u.Name = "rdbM3u";
            this.rdbM3u.Size = new System.Drawing.Size(57, 21);
            this.rdbM3u.TabIndex = 3;
            this.rdbM3u.TabStop = true;
            this.rdbM3u.Text = ".m3u";
            this.rdbM3u.UseVisualStyleBackColor = true;
            this.rdbM3u.CheckedChanged += new System.EventHandler(rdbM3u_CheckedChanged);
            // 
            // rdbIff
            // 
            this.rdbIff.AutoSize = true;
            this.rdbIff.Location = new System.Drawing.Point(15, 75);
            this.rdbIff.Name = "rdbIff";
            this.rdbIff.Size = new System.Drawing.Size(41, 21);
            this.rdbIff.TabIndex = 2;
            this.rdbIff.TabStop = true;
            this.rdbIff.Text = ".iff";
            this.rdbIff.UseVisualStyleBackColor = true;
            this.rdbIff.CheckedChanged += new System.EventHandler(rdbIff_CheckedChanged);
            // 
            // rdbAif
            // 
            this.rdbAif.AutoSize = true;
            this.rdbAif.Location = new System.Drawing.Point(15, 50);
            this.rdbAif.Name = "rdbAif";
            this.rdbAif.Size = new System.Drawing.Size(45, 21);
            this.rdbAif.TabIndex = 1;
            this.rdbAif.TabStop = true;
            this.rdbAif.Text = ".aif";
            this.rdbAif.UseVisualStyleBackColor = true;
            this.rdbAif.CheckedChanged += new System.EventHandler(rdbAif_CheckedChanged);
            // 
            // rdbAac
            // 
            this.rdbAac.AutoSize = true;
            this.rdbAac.Location = new System.Drawing.Point(15, 25);
            this.rdbAac.Name = "rdbAac";
            this.rdbAac.Size = new System.Drawing.Size(53, 21);
            this.rdbAac.TabIndex = 0;
            this.rdbAac.TabStop = true;
            this.rdbAac.Text = ".aac";
            this.rdbAac.UseVisualStyleBackColor = true;
            this.rdbAac.CheckedChanged += new System.EventHandler(rdbAac_CheckedChanged);
            // 
            // videoBox
            // 
            this.videoBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.videoBox.Controls.Add(this.rdbWmv);
            this.videoBox.Controls.Add(this.rdbVob);
            this.videoBox.Controls.Add(this.rdbSwf);
            this.videoBox.Controls.Add(this.rdbRm);
            this.videoBox.Controls.Add(this.rdbMpg);
            this.videoBox.Controls.Add(this.rdbMp4);
            this.videoBox.Controls.Add(this.rdbFlv);
            this.videoBox.Controls.Add(this.rdbAvi);
            this.videoBox.Controls.Add(this.rdbAsx);
            this.videoBox.Controls.Add(this.rdbAsf);
            this.videoBox.Location = new System.Drawing.Point(10, 381);
            this.videoBox.Name = "videoBox";
            this.videoBox.Size = new System.Drawing.Size(250, 160);
            this.videoBox.TabIndex = 1;
            this.videoBox.TabStop = false;
            this.videoBox.Text = "Video Formats";
            // 
            // rdbWmv
            // 
            this.rdbWmv.AutoSize = true;
            this.rdbWmv.Location = new System.Drawing.Point(120, 125);
            this.rdbWmv.Name = "rdbWmv";
            this.rdbWmv.Size = new System.Drawing.Size(57, 21);
            this.rdbWmv.TabIndex = 9;
            this.rdbWmv.TabStop = true;
            this.rdbWmv.Text = ".wmv";
            this.rdbWmv.UseVisualStyleBackColor = true;
            this.rdbWmv.CheckedChanged += new System.EventHandler(rdbWmv_CheckedChanged);
            // 
            // rdbVob
            // 
            this.rdbVob.AutoSize = true;
            this.rdbVob.Location = new System.Drawing.Point(120, 100);
            this.rdbVob.Name = "rdbVob";
            this.rdbVob.Size = new System.Drawing.Size(53, 21);
            this.rdbVob.TabIndex = 8;
            this.rdbVob.TabStop = true;
            this.rdbVob.Text = ".vob";
            this.rdbVob.UseVisualStyleBackColor = true;
            this.rdbVob.CheckedChanged += new System.EventHandler(rdbVob_CheckedChanged);
            // 
            // rdbSwf
            // 
            this.rdbSwf.AutoSize = true;
            this.rdbSwf.Location = new System.Drawing.Point(120, 75);
            this.rdbSwf.Name = "rdbSwf";
            this.rdbSwf.Size = new System.Drawing.Size(50, 21);
            this.rdbSwf.TabIndex = 7;
            this.rdbSwf.TabStop = true;
            this.rdbSwf.Text = ".swf";
            this.rdbSwf.UseVisualStyleBackColor = true;
            this.rdbSwf.CheckedChanged += new System.EventHandler(rdbSwf_CheckedChanged);
            // 
            // rdbRm
            // 
            this.rdbRm.AutoSize = true;
            this.rdbRm.Location = new System.Drawing.Point(120, 50);
            this.rdbRm.Name = "rdbRm";
            this.rdbRm.Size = new System.Drawing.Size(46, 21);
            this.rdbRm.TabIndex = 6;
            this.rdbRm.TabStop = true;
            this.rdbRm.Text = ".rm";
            this.rdbRm.UseVisualStyleBackColor = true;
            this.rdbRm.CheckedChanged += new System.EventHandler(rdbRm_CheckedChanged);
            // 
            // rdbMpg
            // 
            this.rdbMpg.AutoSize = true;
            this.rdbMpg.Location = new System.Drawing.Point(120, 25);
            this.rdbMpg.Name = "rdbMpg";
            this.rdbMpg.Size = new System.Drawing.Size(57, 21);
            this.rdbMpg.TabIndex = 5;
            this.rdbMpg.TabStop = true;
            this.rdbMpg.Text = ".mpg";
            this.rdbMpg.UseVisualStyleBackColor = true;
            this.rdbMpg.CheckedChanged += new System.EventHandler(rdbMpg_CheckedChanged);
            // 
            // rdbMp4
            // 
            this.rdbMp4.AutoSize = true;
            this.rdbMp4.Location = new System.Drawing.Point(15, 125);
            this.rdbMp4.Name = "rdbMp4";
            this.rdbMp4.Size = new System.Drawing.Size(57, 21);
            this.rdbMp4.TabIndex = 4;
            this.rdbMp4.TabStop = true;
            this.rdbMp4.Text = ".mp4";
            this.rdbMp4.UseVisualStyleBackColor = true;
            this.rdbMp4.CheckedChanged += new System.EventHandler(rdbMp4_CheckedChanged);
            // 
            // rdbFlv
            // 
            this.rdbFlv.AutoSize = true;
            this.rdbFlv.Location = new System.Drawing.Point(15, 100);
            this.rdbFlv.Name = "rdbFlv";
            this.rdbFlv.Size = new System.Drawing.Size(44, 21);
            this.rdbFlv.TabIndex = 3;
            this.rdbFlv.TabStop = true;
            this.rdbFlv.Text = ".flv";
            this.rdbFlv.UseVisualStyleBackColor = true;
            this.rdbFlv.CheckedChanged += new System.EventHandler(rdbFlv_CheckedChanged);
            // 
            // rdbAvi
            // 
            this.rdbAvi.AutoSize = true;
            this.rdbAvi.Location = new System.Drawing.Point(15, 75);
            this.rdbAvi.Name = "rdbAvi";
            this.rdbAvi.Size = new System.Drawing.Size(48, 21);
            this.rdbAvi.TabIndex = 2;
            this.rdbAvi.TabStop = true;
            this.rdbAvi.Text = ".avi";
            this.rdbAvi.UseVisualStyleBackColor = true;
            this.rdbAvi.CheckedChanged += new System.EventHandler(rdbAvi_CheckedChanged);
            // 
            // rdbAsx
            // 
            this.rdbAsx.AutoSize = true;
            this.rdbAsx.Location = new System.Drawing.Point(15, 50);
            this.rdbAsx.Name = "rdbAsx";
            this.rdbAsx.Size = new System.Drawing.Size(51, 21);
            this.rdbAsx.TabIndex = 1;
            this.rdbAsx.TabStop = true;
            this.rdbAsx.Text = ".asx";
            this.rdbAsx.UseVisualStyleBackColor = true;
            this.rdbAsx.CheckedChanged += new System.EventHandler(rdbAsx_CheckedChanged);
            // 
            // rdbAsf
            // 
            this.rdbAsf.AutoSize = true;
            this.rdbAsf.Location = new System.Drawing.Point(15, 25);
            this.rdbAsf.Name = "rdbAsf";
            this.rdbAsf.Size = new System.Drawing.Size(49, 21);
            this.rdbAsf.TabIndex = 0;
            this.rdbAsf.TabStop = true;
            this.rdbAsf.Text = ".asf";
            this.rdbAsf.UseVisualStyleBackColor = true;
            this.rdbAsf.CheckedChanged += new System.EventHandler(rdbAsf_CheckedChanged);
            // 
            // mediaPanel
            // 
            this.mediaPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mediaPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mediaPanel.Controls.Add(this.webBrowser);
            this.mediaPanel.Controls.Add(this.lblFileFormat);
            this.mediaPanel.Location = new System.Drawing.Point(2, 2);
            this.mediaPanel.Name = "mediaPanel";
            this.mediaPanel.Size = new System.Drawing.Size(877, 373);
            this.mediaPanel.TabIndex = 0;
            // 
            // webBrowser
            // 
            this.webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser.Location = new System.Drawing.Point(3, 4);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(867, 337);
            this.webBrowser.TabIndex = 1;
            // 
            // lblFileFormat
            // 
            this.lblFileFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileFormat.AutoSize = true;
            this.lblFileFormat.Location = new System.Drawing.Point(5, 345);
            this.lblFileFormat.Name = "lblFileFormat";
            this.lblFileFormat.Size = new System.Drawing.Size(113, 17);
            this.lblFileFormat.TabIndex = 0;
            this.lblFileFormat.Text = "Select file format";
            // 
            // bottomPanel
            // 
            this.bottomPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bottomPanel.Controls.Add(this.lblProgress);
            this.bottomPanel.Controls.Add(this.btnClose);
            this.bottomPanel.Location = new System.Drawing.Point(3, 605);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(882, 50);
            this.bottomPanel.TabIndex = 0;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(6, 14);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(171, 17);
            this.lblProgress.TabIndex = 1;
            this.lblProgress.Text = "Retrieving complete value";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(764, 14);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(110, 30);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // topPanel
            // 
            this.topPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.topPanel.Controls.Add(this.txtExpression);
            this.topPanel.Controls.Add(this.lblExpression);
            this.topPanel.Location = new System.Drawing.Point(5, 2);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(882, 50);
            this.topPanel.TabIndex = 0;
            // 
            // txtExpression
            // 
            this.txtExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExpression.Location = new System.Drawing.Point(115, 11);
            this.txtExpression.Name = "txtExpression";
            this.txtExpression.Size = new System.Drawing.Size(759, 22);
            this.txtExpression.TabIndex = 1;
            // 
            // lblExpression
            // 
            this.lblExpression.AutoSize = true;
            this.lblExpression.Location = new System.Drawing.Point(6, 14);
            this.lblExpression.Name = "lblExpression";
            this.lblExpression.Size = new System.Drawing.Size(81, 17);
            this.lblExpression.TabIndex = 0;
            this.lblExpression.Text = "Expression:";
            // 
            // frmVideoAudioVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(892, 661);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.mainPanel);
            this.Name = "frmVideoAudioVisualizer";
            this.ShowIcon = false;
            this.Text = "Audio / Video Visualizer";
            this.mainPanel.ResumeLayout(false);
            this.centralPanel.ResumeLayout(false);
            this.audioBox.ResumeLayout(false);
            this.audioBox.PerformLayout();
            this.videoBox.ResumeLayout(false);
            this.videoBox.PerformLayout();
            this.mediaPanel.ResumeLayout(false);
            this.mediaPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
