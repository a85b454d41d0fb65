/*
 * Shows a byte array in a resizable form as a decimal listing and an uppercase hex listing, plus a
 * picture when the file at a given path decodes as an image, alongside an audio/video panel. The
 * constructor stacks four scrolling panels inside dataPanel and turns on their wait cursors;
 * setBinary then fills them and clears those cursors. UpdateProgressBar, setInfo and
 * ResetProgressBar drive the status label while data arrives. The close, closed, resize and
 * Dispose paths keep the loaded Image released and the panels sized. Static helpers convert
 * between bytes and hex text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Debugger.Visualizers
{
    [System.Reflection.Obfuscation(ApplyToMembers=true, Feature="renaming", Exclude=true)] 
    public class frmBinaryVisualizer : System.Windows.Forms.Form
    {
        ScrollableDecimalPanel scrollableDecimalPanel;
        ScrollableHexPanel scrollableHexPanel;
        ScrollableImagePanel scrollableImagePanel;
        ScrollableAudioVideoPanel scrollableAudioVideoPanel;
        /// <summary>
        /// Holds the array last passed to setBinary; the hex listing is built from this field.
        /// </summary>
        byte[] binData;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.TextBox txtExpression;
        private System.Windows.Forms.Label lblExpression;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel dataPanel;
        #region ToolTips
        /// <summary>
        /// One ToolTip per form; InitializeNLS sets its text for btnClose.
        /// </summary>
        private ToolTip closeButtonTextTip = new ToolTip();
        #endregion



        public frmBinaryVisualizer()
        {
            //
            // Required for Windows Form Designer support
            //
            try
            {
                // Failures here are swallowed; dataPanel would then be null, so the next try block
                // fails on its first line and the form is left without its data panels.
                InitializeComponent();
            }
            catch
            {
            }
            try
            {
                // Panels sit at y = 1, 40, 80 and 120, with heights of dataPanel.Height minus 2,
                // 42, 82 and 122, so each reaches near the bottom of dataPanel; at the designer
                // height of 583 the heights are 581, 541, 501 and 461.
                scrollableDecimalPanel = new ScrollableDecimalPanel(dataPanel.Height - 2);
                // Anchored top, left and right only, so height is not stretched by anchoring;
                // frmBinaryVisualizer_Resize reapplies the same offsets through setFixedHeight.
                scrollableDecimalPanel.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right)) ;
                scrollableDecimalPanel.Location = new System.Drawing.Point(1, 1);
                scrollableDecimalPanel.Size = new System.Drawing.Size(dataPanel.Width - 2, dataPanel.Height - 2);
                scrollableDecimalPanel.TabIndex = 0;
                this.dataPanel.Controls.Add(this.scrollableDecimalPanel);
                scrollableHexPanel = new ScrollableHexPanel(dataPanel.Height - 42);
                scrollableHexPanel.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right)) ;
                scrollableHexPanel.Location = new System.Drawing.Point(1, 40);
                scrollableHexPanel.Size = new System.Drawing.Size(dataPanel.Width - 2, dataPanel.Height - 42);
                scrollableHexPanel.TabIndex = 1;
                this.dataPanel.Controls.Add(this.scrollableHexPanel);
                scrollableAudioVideoPanel = new ScrollableAudioVideoPanel(dataPanel.Height - 82);
                scrollableAudioVideoPanel.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right)) ;
                scrollableAudioVideoPanel.Location = new System.Drawing.Point(1, 80);
                scrollableAudioVideoPanel.Size = new System.Drawing.Size(dataPanel.Width - 2, dataPanel.Height - 82);
                scrollableAudioVideoPanel.TabIndex = 2;
                this.dataPanel.Controls.Add(this.scrollableAudioVideoPanel);
                scrollableImagePanel = new ScrollableImagePanel(dataPanel.Height - 122);
                scrollableImagePanel.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                            | AnchorStyles.Right));
                scrollableImagePanel.Location = new System.Drawing.Point(1, 120);
                scrollableImagePanel.Size = new System.Drawing.Size(dataPanel.Width - 2, dataPanel.Height - 122);
                scrollableImagePanel.TabIndex = 2;
                this.dataPanel.Controls.Add(this.scrollableImagePanel);
                // Must run after the panels exist, because it sets their top labels.
                InitializeNLS();
                StartPosition = FormStartPosition.CenterScreen;  //// - Center the Form

                this.ResumeLayout(false);

                // The wait cursors stay on both text views until setBinary fills each of them.
                scrollableHexPanel.getHexadecimalTextBox().UseWaitCursor = true;
                scrollableDecimalPanel.getDecimalTextBox().UseWaitCursor = true;
            }
            catch 
            {
            }
        }

        private void InitializeNLS()
        {
                // Every visible caption is loaded through CNLS.loadString, overwriting the
                // designer defaults set in InitializeComponent.
                this.Text = CNLS.loadString("DB2VDBGC_BINARY_VISUALIZER");
                lblExpression.Text = CNLS.loadString("CHK_CONST_EXPRESSION") + ":";
				scrollableDecimalPanel.getLabelTop().Text = CNLS.loadString("DB2VDBGC_DEC_VALUE");
                scrollableHexPanel.getLabelTop().Text = CNLS.loadString("DB2VDBGC_HEX_VALUE");
                if (scrollableImagePanel != null)
                {
                    scrollableImagePanel.getLabelTop().Text = CNLS.loadString("DB2VDBGC_IMAGE_VALUE");
                }
                if (scrollableAudioVideoPanel != null)
                {
                    scrollableAudioVideoPanel.getLabelTop().Text = CNLS.loadString("DB2VDBGC_VIDEO_AUDIO_VALUE");
                    scrollableAudioVideoPanel.getFileFormat().Text = CNLS.loadString("DB2VDBGC_SEL_FORMAT");
                    scrollableAudioVideoPanel.getAudioBox().Text = CNLS.loadString("DB2VDBGC_AUDIO_FORMATS");
                    scrollableAudioVideoPanel.getVideoBox().Text = CNLS.loadString("DB2VDBGC_VIDEO_FORMATS");

                }
				btnClose.Text = CNLS.loadString("CLOSE");
                // The trailing space separates the caption from the bars that UpdateProgressBar
                // appends.
                lblProgress.Text = CNLS.loadString("DB2VDBGC_RETRIEVING_VALUE") + " ";
                #region ToolTips
                closeButtonTextTip.SetToolTip(this.btnClose, CNLS.loadString("CLOSE"));
                #endregion
        }
        /// <summary>
        /// Releases the picture first, then the decimal, hex and audio/video panels, disposing the
        /// audio/video panel's web browser before the panel itself. Errors are ignored so that
        /// Close and Dispose still run; the image panel is left to Dispose(bool).
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (scrollableImagePanel != null 
                    && scrollableImagePanel.getPictureBox().Image != null)
                {
                    scrollableImagePanel.getPictureBox().Image.Dispose();
                    scrollableImagePanel.getPictureBox().Image = null;
                }
                if (scrollableDecimalPanel != null)
                {
                    scrollableDecimalPanel.Dispose();
                }
                if (scrollableHexPanel != null)
                {
                    scrollableHexPanel.Dispose();
                }
                if (scrollableAudioVideoPanel != null)
                {
                    scrollableAudioVideoPanel.getWebBrowser().Dispose();
                    scrollableAudioVideoPanel.Dispose();
                }
            }
            catch 
            {
            }
            Close();
            Dispose();
        }

        /// <summary>
        /// Image.FromFile keeps the source file open until the Image is disposed, so the picture is
        /// released however the form closes, not only through btnClose.
        /// </summary>
        protected override void OnClosed(System.EventArgs e)
        {
            if (scrollableImagePanel != null && scrollableImagePanel.getPictureBox().Image != null)
            {
                scrollableImagePanel.getPictureBox().Image.Dispose();
                scrollableImagePanel.getPictureBox().Image = null;
            }
            base.OnClosed(e);
        }
        /// <summary>
        /// Each call appends one "|". Once the text exceeds 180 characters, the next call restarts
        /// from the caption plus one bar; with a 20-character caption, 161 bars build up before the
        /// reset. Update and Refresh repaint at once instead of waiting for the message loop.
        /// </summary>
        public void UpdateProgressBar()
        {
			string slRetrv = lblProgress.Text;
            if (slRetrv.Length > 180)
			{
				slRetrv = CNLS.loadString("DB2VDBGC_RETRIEVING_VALUE") + " ";
			}
            lblProgress.Text = slRetrv + "|";
            lblProgress.Update();
            lblProgress.Refresh();
        }

        /// <summary>
        /// Lets code holding the form read or fill the expression box in the top panel.
        /// </summary>
        public TextBox getTxtExpression()
        {
            return txtExpression;
        }

        /// <summary>
        /// The decimal, hex and image steps each have their own try block, so a failure in one
        /// still lets the later ones run. Each text view clears its wait cursor only when its step
        /// succeeds, while the picture box clears its cursor in finally every time.
        /// </summary>
        public void setBinary(byte[] bytes, string sPath)
        {
            
            binData=bytes;
            //===============================================
            //  - Decimal Value
            //-------------------------------------------
            try
            {
                setInfo(CNLS.loadString("DB2VDBGC_CONVERT_DEC_VALUE"));
                scrollableDecimalPanel.getDecimalTextBox().Text = getBytes(bytes);
                scrollableDecimalPanel.getDecimalTextBox().UseWaitCursor = false;
                scrollableDecimalPanel.getDecimalTextBox().Update();
                scrollableDecimalPanel.getDecimalTextBox().Refresh();
                scrollableDecimalPanel.lblTop_Click(null, null);
            }
            catch (System.Exception e)
            {
                string msg = e.Message;
            }

            //===============================================
            //  - Hexadecimal Value
            //-------------------------------------------
            try
            {
                setInfo(CNLS.loadString("DB2VDBGC_CONVERT_HEX_VALUE"));
                scrollableHexPanel.getHexadecimalTextBox().Text = ByteArrayToHex(binData);
                scrollableHexPanel.getHexadecimalTextBox().UseWaitCursor = false;
                scrollableHexPanel.getHexadecimalTextBox().Update();
                scrollableHexPanel.getHexadecimalTextBox().Refresh();
                scrollableHexPanel.lblTop_Click(null, null);
            }
            catch 
            {
            }

            //===============================================
            //  - Image
            //-------------------------------------------
                    try
                    {
                        // sPath names a file read independently of bytes; a missing file or one
                        // GDI+ cannot decode throws here, and the catch branch then removes the
                        // image panel.
                        Image image = Image.FromFile(sPath);
                        if (image != null)
                        {
                            scrollableImagePanel.getPictureBox().SizeMode = PictureBoxSizeMode.AutoSize;
                            scrollableImagePanel.getPictureBox().Image = image;
                            scrollableImagePanel.getPictureBox().Update();
                            scrollableImagePanel.getPictureBox().Refresh();
                            // Scroll maxima are the image size minus the visible panel size: a
                            // 1200 x 900 image in an 861 x 400 panel gives 339 and 500.
                            scrollableImagePanel.getHScrollBar().Maximum = scrollableImagePanel.getPictureBox().Image.Width - scrollableImagePanel.getPanel().Width;
                            scrollableImagePanel.getVScrollBar().Maximum = scrollableImagePanel.getPictureBox().Image.Height - scrollableImagePanel.getPanel().Height;
                        }
                        // The audio/video panel's label handler runs only when the image loaded
                        // without an exception.
                        scrollableAudioVideoPanel.lblTop_Click(null, null);
                    }
                    catch (System.Exception exception)
                    {
                        string msg = exception.Message;
                        if (scrollableImagePanel != null)
                        {
                            // The panel leaves dataPanel but stays in the field, so the resize
                            // handler still sizes it and Dispose(bool) still disposes it.
                            this.dataPanel.Controls.Remove(this.scrollableImagePanel);
                            if (scrollableImagePanel.getPictureBox().Image != null)
                            {
                                scrollableImagePanel.getPictureBox().Image.Dispose();
                                scrollableImagePanel.getPictureBox().Image = null;
                            }
                        }
                        this.dataPanel.Update();
                        this.dataPanel.Refresh();
                    }
                    finally
                    {
                        scrollableImagePanel.getPictureBox().UseWaitCursor = false;
                    }
        }

        /// <summary>
        /// Writes each byte as a decimal number followed by two spaces: {7, 255} gives "7  255  ",
        /// and an empty array gives "".
        /// </summary>
        private string getBytes(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                sb.Append(bytes[i] + "  ");

            }
            return sb.ToString();
        }
      

        /// <summary>
        /// Replaces the accumulated bars with the localized completion message.
        /// </summary>
        internal void ResetProgressBar()
        {
            lblProgress.Text = CNLS.loadString("CompletedSuccessfully");
            lblProgress.Update();
            lblProgress.Refresh();
        }

        internal void setInfo(string s)
        {
            lblProgress.Text = s;
            lblProgress.Update();
            lblProgress.Refresh();
        }

        /// <summary>
        /// Emits three characters per byte: high nibble, low nibble, then a space. Values 0 to 9
        /// map to 0x30 + n ('0' to '9') and 10 to 15 map to 0x37 + n ('A' to 'F'), so {0x0F, 0xA0}
        /// gives "0F A0 " with a trailing space.
        /// </summary>
        private static string ByteArrayToHex(byte[] barray)
        {

            char[] c = new char[barray.Length * 3];

            byte b;

            int i = 0;
            for (int l = 0; l < barray.Length; ++l)
            {
                b = (byte)(barray[l] >> 4);
                c[i++] = (char)(b > 9 ? b + 0x37 : b + 0x30);

                b = (byte)(barray[l] & 0xF);
                c[i++] = (char)(b > 9 ? b + 0x37 : b + 0x30);

                c[i++] = ' ';
                
                
            }
            return new string(c);

        }

        /// <summary>
        /// Uses the same nibble mapping as ByteArrayToHex but writes two characters per byte with
        /// no separator: {0x0F, 0xA0} gives "0FA0".
        /// </summary>
        public static string ToHexString2(byte[] data)
        {
            byte b;
            int i, j, k;
            int l = data.Length;
            char[] c = new char[l * 2];
            i = 0; j = 0;
            for (; i < l; i++)
            {
                b = data[i];
                
                k = b >> 4;
                c[j++] = (char)(k > 9 ? k + 0x37 : k + 0x30);
                k = b & 0xF;
                c[j++] = (char)(k > 9 ? k + 0x37 : k + 0x30);
            }
            return new string(c);
        }

        /// <summary>
        /// Output length is hex.Length / 2, so an odd final character is ignored. Characters above
        /// 'F' count as lowercase (minus 0x57, so 'a' gives 10), those above '9' as uppercase
        /// (minus 0x37), and the rest as digits: "0fA0" gives {0x0F, 0xA0}. Input must hold only
        /// hex digits, so ToHexString2 output round-trips but ByteArrayToHex output, with its
        /// spaces, does not.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {

            byte[] arr = new byte[hex.Length / 2];

            for (int index = 0, i = 0; index < arr.Length; index++, i += 2)
            {

                arr[index] = (byte)((((hex[i] > 'F') ? (hex[i] - 0x57) : (hex[i] > '9') ? (hex[i] - 0x37) : (hex[i] - 0x30)) << 4));
                arr[index] |= (byte)((hex[i + 1] > 'F') ? (hex[i + 1] - 0x57) : (hex[i + 1] > '9') ? (hex[i + 1] - 0x37) : (hex[i + 1] - 0x30));

            }

            return arr;
        }
        private void frmBinaryVisualizer_Load(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Reapplies the constructor's height offsets, since the panels are not bottom-anchored,
        /// and recomputes the picture's scroll maxima for the new panel size; any exception is
        /// swallowed.
        /// </summary>
        private void frmBinaryVisualizer_Resize(object sender, System.EventArgs e)
        {
            try
            {
                scrollableDecimalPanel.setFixedHeight(dataPanel.Height - 2);
                scrollableHexPanel.setFixedHeight(dataPanel.Height - 42);
              scrollableDecimalPanel.Update();
              scrollableDecimalPanel.Refresh();
            scrollableHexPanel.Update();
            scrollableHexPanel.Refresh();
            if (scrollableImagePanel != null)
            {
                scrollableImagePanel.setFixedHeight(dataPanel.Height - 122);
                if (scrollableImagePanel.getPictureBox().Image != null)
                {
                    scrollableImagePanel.getHScrollBar().Maximum = scrollableImagePanel.getPictureBox().Image.Width - scrollableImagePanel.getPanel().Width;
                    scrollableImagePanel.getVScrollBar().Maximum = scrollableImagePanel.getPictureBox().Image.Height - scrollableImagePanel.getPanel().Height;
                }
                scrollableImagePanel.Update();
                scrollableImagePanel.Refresh();
            }
            if (scrollableAudioVideoPanel != null)
            {
                scrollableAudioVideoPanel.setFixedHeight(dataPanel.Height - 82);
                scrollableAudioVideoPanel.Update();
                scrollableAudioVideoPanel.Refresh();
            }
            dataPanel.Update();
			dataPanel.Refresh();
            this.Update();
            this.Refresh();
            }
            catch 
            {
            }

        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The sub-panels are not members of components; btnClose_Click disposes them, and the
            // image panel is disposed here because it may have been removed from dataPanel.
            if (disposing)
            {
                if (scrollableImagePanel != null)
                {
                    scrollableImagePanel.Dispose();
                }
                if (components != null) 
                {
                    components.Dispose();
                }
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
            this.dataPanel = new System.Windows.Forms.Panel();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.lblProgress = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.txtExpression = new System.Windows.Forms.TextBox();
            this.lblExpression = new System.Windows.Forms.Label();
            this.mainPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.mainPanel.Controls.Add(this.dataPanel);
            this.mainPanel.Controls.Add(this.bottomPanel);
            this.mainPanel.Location = new System.Drawing.Point(2, 2);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(889, 695);
            this.mainPanel.TabIndex = 0;
            // 
            // dataPanel
            // 
            this.dataPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.dataPanel.Location = new System.Drawing.Point(3, 56);
            this.dataPanel.Name = "dataPanel";
            this.dataPanel.Size = new System.Drawing.Size(882, 583);
            this.dataPanel.TabIndex = 1;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.bottomPanel.Controls.Add(this.lblProgress);
            this.bottomPanel.Controls.Add(this.btnClose);
            this.bottomPanel.Location = new System.Drawing.Point(3, 642);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(882, 50);
            this.bottomPanel.TabIndex = 0;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left);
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
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right);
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
            this.topPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.topPanel.Controls.Add(this.txtExpression);
            this.topPanel.Controls.Add(this.lblExpression);
            this.topPanel.Location = new System.Drawing.Point(5, 2);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(882, 50);
            this.topPanel.TabIndex = 0;
            // 
            // txtExpression
            // 
            this.txtExpression.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.txtExpression.Location = new System.Drawing.Point(115, 11);
            this.txtExpression.Name = "txtExpression";
            this.txtExpression.Size = new System.Drawing.Size(764, 22);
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
            // frmBinaryVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(892, 695);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.mainPanel);
            this.Name = "frmBinaryVisualizer";
            this.ShowIcon = false;
            this.Text = "Binary Visualizer";
            this.Load += new System.EventHandler(this.frmBinaryVisualizer_Load);
            this.Resize += new System.EventHandler(this.frmBinaryVisualizer_Resize);
            this.mainPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);
		}
		#endregion
    }
}
