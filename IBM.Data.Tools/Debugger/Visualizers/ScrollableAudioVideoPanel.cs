/*
 * Provides a collapsible panel that previews a value as audio or video in an embedded web browser.
 * Clicking the header label animates the control between its full height and the header height.
 * Checking one of the twenty extension radio buttons copies the value's source file into the image
 * directory under a name built from that extension. It then writes a small HTML page that embeds
 * the file and navigates the browser to that page. The host reaches the inner controls through
 * getter methods and sets sizes through properties and setFixedHeight.
 */
namespace IBM.Data.Tools.Debugger.Visualizers
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Diagnostics;
  using System.Windows.Forms;
  using System.Text;
  using System.IO;

  using IBM.Data.Tools.Utilities.Common;

  /// <summary>
  /// User control whose own height is animated by DoScroll, with the header label acting as the
  /// toggle and the central panel holding the format choices and the browser.
  /// </summary>
  [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
  [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
  public class ScrollableAudioVideoPanel : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Owns the image list created in InitializeComponent, so Dispose releases it through this
    /// container.
    /// </summary>
    private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblTop;
    private System.Windows.Forms.ImageList imglstScroll;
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
    private System.Windows.Forms.Panel browserPanel;
    private System.Windows.Forms.WebBrowser webBrowser;
    private System.Windows.Forms.Label lblFileFormat;


    /// <summary>
    /// Expanded height that DoScroll grows back to; the Load handler replaces the 490 default with
    /// the control's height at load time.
    /// </summary>
    private int FixedHeight = 490;
    /// <summary>
    /// Pixels added or removed per animation step in DoScroll.
    /// </summary>
    private int ScrollIntervalValue = 100;
    /// <summary>
    /// Collapsed height; DoScroll treats the control as collapsed when its height equals the header
    /// label's height.
    /// </summary>
    private int HeaderHeightValue = 33;

    public ScrollableAudioVideoPanel()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    public ScrollableAudioVideoPanel(int fh)
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      // Load later overwrites this with the current height, so a value passed here does not
      // survive loading unless setFixedHeight is called afterwards.
      this.FixedHeight = fh;
    }

    /* Public methods */
    public System.Windows.Forms.Label getLabelTop()
    {
      // Exposes the header so the host can change its text or look.
      return this.lblTop;
    }

    public int ScrollInterval
    {
      set
      {
        this.ScrollIntervalValue = value;
      }
      get
      {
        return this.ScrollIntervalValue;
      }
    }

    public int HeaderHeight
    {
      set
      {
        this.HeaderHeightValue = value;
        // Resizes the label at once, because DoScroll compares against the label's height, not
        // against this field.
        this.lblTop.Height = this.HeaderHeightValue;
      }
      get
      {
        return this.HeaderHeightValue;
      }
    
    }

    private void DoScroll()
    {
      // Taller than the header means expanded, so collapse; exactly equal means collapsed, so
      // expand; a height below the header matches neither branch and nothing happens.
      if (this.Height > this.lblTop.Height)
      {
        while (this.Height > this.lblTop.Height)
        {
          // Processes pending messages so each intermediate height is painted, which is what makes
          // the change visible as an animation.
          Application.DoEvents();
          this.Height -= ScrollIntervalValue;
        }
        this.lblTop.ImageIndex = 1;
        // The loop stops at the first step at or below the header, so this sets the exact
        // collapsed height.
        this.Height = this.lblTop.Height;
      }
      else
        if (this.Height == this.lblTop.Height)
      {
        int voyTo = this.FixedHeight;
        // With header 33, fixed height 490 and step 100, the height goes 133, 233, 333, 433, 533;
        // 533 ends the loop and the next line trims it back to 490.
        while (this.Height <= voyTo)
        {
          Application.DoEvents();
          this.Height += ScrollIntervalValue;
        }
        // Image 0 is shown while expanded and image 1 while collapsed.
        this.lblTop.ImageIndex = 0;
        this.Height = voyTo;
      }
    }

    private void ScrollablePanel_Load(object sender, System.EventArgs e)
    {
      // Takes the designed or host-assigned size as the expanded height, and sets the header to
      // the configured height, replacing its designer height of 30.
      FixedHeight = this.Height;
      this.lblTop.Height = HeaderHeightValue;
    }

    public void lblTop_Click(object sender, System.EventArgs e)
    {
      DoScroll();
    }

    private void ScrollablePanel_Resize(object sender, System.EventArgs e)
    {
      // Keeps the header spanning the full width when the host resizes the control.
      this.lblTop.Width = this.Width;
    }
    /* Public methods */
    public void setFixedHeight(int h)
    {
      // Sets the height that the next expand animation ends at.
      this.FixedHeight = h;
    }

    public System.Windows.Forms.Label getFileFormat()
    {
      return this.lblFileFormat;
    }

    public System.Windows.Forms.GroupBox getAudioBox()
    {
      return this.audioBox;
    }

    public System.Windows.Forms.GroupBox getVideoBox()
    {
      return this.videoBox;
    }

    public System.Windows.Forms.WebBrowser getWebBrowser()
    {
      return this.webBrowser;
    }

    /// <summary>
    /// Enables both format boxes, keyed only on the audio box's state; any exception is ignored.
    /// </summary>
    public void setVideo()
    {
      try
      {
        if (!audioBox.Enabled)
        {
          audioBox.Enabled = true;
          videoBox.Enabled = true;
        }
      }
      catch { }
    }

    /// <summary>
    /// This function copies the data into a LOB_VIS_extension.extension file inside the image source directory
    /// </summary>
    /// <param name="ext">
    /// The extension to create.
    /// Valid extensions are:
    /// .asf, .asx, .avi, .flv, .mp4, .mpa .mpg .rm .swf .vob .wmv 
    /// .aac, .aif, .iff, .m3u, .mid, .mp3, .ra, .wav, .wma
    /// </param>
    private void createMediaFormat(string ext)
    {
      // Copies the value's source file to <image dir>\LOB_VIS_<ext>.<ext>, for example
      // LOB_VIS_mp3.mp3 for "mp3".
      string copyFrom = DB2DebugCustomViewer.getVarValueSource();
      string copyTo = DB2DebugCustomViewer.getImageSourceLocation() + "\\LOB_VIS_" + ext + "." + ext;
      
      // File.Copy without the overwrite flag throws when the target exists, so an existing file is
      // replaced through the overwrite overload.
      if (File.Exists(copyTo))
      {
        File.Copy(copyFrom, copyTo, true);
      }
      else
      {
        File.Copy(copyFrom, copyTo);
      }
    }

    private string getHtmlFormat(string ext)
    {
      // Page path is <image dir>\LOB_VIS_<ext>.html; an existing page is reused as is, because its
      // content depends only on the extension.
      string extension = DB2DebugCustomViewer.getImageSourceLocation() + "\\LOB_VIS_" + ext + ".html";
      if (!File.Exists(extension))
      {
        FileStream fs = File.Create(extension);
        if (fs == null)
        {
          return null;
        }
        StreamWriter sw = new StreamWriter(fs);
        // The page names the media file by a relative path, so it must stay in the same directory
        // as the file copied by createMediaFormat.
        sw.Write(CreateHtml(ext));
        sw.Close();
        fs.Close();
				// Ensure we don't leak resources, when we don't need them anymore (DB2LUWDEVEC-11702/DLT-10920)
				sw = null;
				fs = null;
      }
      return extension;
    }

    /// <summary>
    /// creates the html format depending on the extension
    /// </summary>
    /// <param name="ext">
    /// The extension to create
    /// Valid extensions are:
    /// .asf, .asx, .avi, .flv, .mp4, .mpa .mpg .rm .swf .vob .wmv 
    /// .aac, .aif, .iff, .m3u, .mid, .mp3, .ra, .wav, .wma
    /// </param>
    /// <returns>the string containing the html file created</returns>
    private string CreateHtml(string ext)
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("<HTML>\r\n");

      sb.Append("<BODY align='center'>\r\n");

      sb.Append("<table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n");
      sb.Append("    <tr>\r\n");
      sb.Append("        <td colspan=\"2\" align=\"center\" valign=\"middle\">\r\n");
      // For "wav" this emits src="LOB_VIS_wav.wav", which the browser resolves against the page's
      // own directory.
      sb.Append("            <embed src=\"LOB_VIS_" + ext + "." + ext + "\" /> \r\n");
      sb.Append("        </td>\r\n");
      sb.Append("    </tr>\r\n");
      sb.Append("</table>\r\n");

      sb.Append("</BODY>\r\n");
      sb.Append("</HTML>\r\n");
      
      return sb.ToString();
    }

    private void initFileFormat(RadioButton radioButton, string sFormat) 
    {
      #region releasing all the other buttons

      // Radio buttons are only mutually exclusive inside one container, and these sit in two group
      // boxes, so every other button is cleared by hand. Clearing raises their CheckedChanged, but
      // those handlers act only on a checked button.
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

      #endregion

      // Order matters: the media file and the page must exist before the browser navigates to the
      // page.
      createMediaFormat(sFormat);

      string extension = getHtmlFormat(sFormat);

      // A failed navigation is reported with its message, and the boxes and the label are still
      // updated below.
      if (extension != null)
      {
        try
        {
          initWebBrowser(extension);
        }
        catch (UriFormatException ex)
        {
          MessageBox.Show(ex.Message, "UriFormatException", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }

      if (!audioBox.Enabled)
      {
        audioBox.Enabled = true;
        videoBox.Enabled = true;
      }
      
      // The label text comes from CNLS.loadString with the key DB2VDBGC_FILE_FORMAT and the
      // extension as "(.ext)", for example "(.avi)".
      this.lblFileFormat.Text = CNLS.loadString("DB2VDBGC_FILE_FORMAT", new string[] { "(." + sFormat + ")" });
    }

    private void initWebBrowser(string url)
    {
      try
      {
        // The argument is an absolute local path, which Uri turns into a file URI.
        this.webBrowser.Navigate(new Uri(url));
      }
      catch (UriFormatException)
      {
        // Passes URI errors up so initFileFormat can report them under a "UriFormatException"
        // title; other errors are shown here with the exception type name as the title.
        throw;
      }
      catch (Exception ex)
      {
        string curmen = ex.Message;
        MessageBox.Show(curmen, ex.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
    {
      // Shows the address the browser ended up on in the format label.
      this.lblFileFormat.Text = this.webBrowser.Url.ToString();
    }

    private void rdbAsf_CheckedChanged(object sender, System.EventArgs e)
    {
      // Every format handler follows this pattern: it ignores the event when its button is being
      // cleared, and passes its own button and extension to initFileFormat.
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbAsf, "asf");
        }
    }

    private void rdbAsx_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbAsx, "asx");
        }
    }

    private void rdbAvi_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbAvi, "avi");
        }
    }

    private void rdbFlv_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbFlv, "flv");
        }
    }

    private void rdbMp4_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbMp4, "mp4");
        }
    }

    private void rdbMpg_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbMpg, "mpg");
        }
    }

    private void rdbRm_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbRm, "rm");
        }
    }

    private void rdbSwf_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbSwf, "swf");
        }
    }

    private void rdbVob_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbVob, "vob");
        }
    }

    private void rdbWmv_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbWmv, "wmv");
        }
    }

    private void rdbAac_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          // Audio handlers use the same path as the video ones; the only difference is which group
          // box the button sits in.
          initFileFormat(this.rdbAac, "aac");
        }
    }

    private void rdbAif_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbAif, "aif");
        }
    }

    private void rdbIff_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbIff, "iff");
        }
    }

    private void rdbM3u_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbM3u, "m3u");
        }
    }

    private void rdbMid_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbMid, "mid");
        }
    }

    private void rdbMp3_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbMp3, "mp3");
        }
    }

    private void rdbMpa_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbMpa, "mpa");
        }
    }

    private void rdbRa_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbRa, "ra");
        }
    }

    private void rdbWav_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          initFileFormat(this.rdbWav, "wav");
        }
    }

    private void rdbWma_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = sender as RadioButton;
        if (rb.Checked)
        {
          // The extension string here becomes part of both generated file names, so it must match
          // the file suffix the embed tag points at.
          initFileFormat(this.rdbWma, "wma");
        }
    }
    
    #region Component Designer generated code
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
	    // Managed components are released only on an explicit dispose; base.Dispose then disposes
	    // the child controls.
	    if( disposing )
      {
		    if (components != null) 
		    {
			    components.Dispose();
		    }
	    }
	    base.Dispose( disposing );
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScrollableAudioVideoPanel));
        this.lblTop = new System.Windows.Forms.Label();
        this.imglstScroll = new System.Windows.Forms.ImageList(this.components);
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
        this.browserPanel = new System.Windows.Forms.Panel();
        this.webBrowser = new System.Windows.Forms.WebBrowser();
        this.lblFileFormat = new System.Windows.Forms.Label();
        this.centralPanel.SuspendLayout();
        this.audioBox.SuspendLayout();
        this.videoBox.SuspendLayout();
        this.mediaPanel.SuspendLayout();
        this.browserPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // lblTop
        // 
        this.lblTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.lblTop.BackColor = System.Drawing.Color.AliceBlue;
        this.lblTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.lblTop.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lblTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblTop.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.lblTop.ImageIndex = 0;
        this.lblTop.ImageList = this.imglstScroll;
        this.lblTop.Location = new System.Drawing.Point(0, 0);
        this.lblTop.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblTop.Name = "lblTop";
        this.lblTop.Size = new System.Drawing.Size(847, 30);
        this.lblTop.TabIndex = 0;
        this.lblTop.Text = "Audio / Video";
        this.lblTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblTop.Click += new System.EventHandler(this.lblTop_Click);
        // 
        // imglstScroll
        // 
        
        this.imglstScroll.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstScroll.ImageStream")));
        this.imglstScroll.TransparentColor = System.Drawing.Color.Transparent;
        this.imglstScroll.Images.SetKeyName(0, "icon_up.GIF");
        this.imglstScroll.Images.SetKeyName(1, "icon_down.GIF");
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
        this.centralPanel.Location = new System.Drawing.Point(1, 30);
        this.centralPanel.Name = "centralPanel";
        this.centralPanel.Size = new System.Drawing.Size(846, 597);
        this.centralPanel.TabIndex = 4;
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
        this.audioBox.Location = new System.Drawing.Point(270, 426);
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
        this.rdbWma.CheckedChanged += new System.EventHandler(this.rdbWma_CheckedChanged);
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
        this.rdbWav.CheckedChanged += new System.EventHandler(this.rdbWav_CheckedChanged);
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
        this.rdbRa.CheckedChanged += new System.EventHandler(this.rdbRa_CheckedChanged);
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
        this.rdbMpa.CheckedChanged += new System.EventHandler(this.rdbMpa_CheckedChanged);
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
        this.rdbMp3.CheckedChanged += new System.EventHandler(this.rdbMp3_CheckedChanged);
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
        this.rdbMid.CheckedChanged += new System.EventHandler(this.rdbMid_CheckedChanged);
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
        this.rdbM3u.CheckedChanged += new System.EventHandler(this.rdbM3u_CheckedChanged);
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
        this.rdbIff.CheckedChanged += new System.EventHandler(this.rdbIff_CheckedChanged);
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
        this.rdbAif.CheckedChanged += new System.EventHandler(this.rdbAif_CheckedChanged);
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
        this.rdbAac.CheckedChanged += new System.EventHandler(this.rdbAac_CheckedChanged);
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
        this.videoBox.Location = new System.Drawing.Point(10, 426);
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
        this.rdbWmv.CheckedChanged += new System.EventHandler(this.rdbWmv_CheckedChanged);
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
        this.rdbVob.CheckedChanged += new System.EventHandler(this.rdbVob_CheckedChanged);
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
        this.rdbSwf.CheckedChanged += new System.EventHandler(this.rdbSwf_CheckedChanged);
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
        this.rdbRm.CheckedChanged += new System.EventHandler(this.rdbRm_CheckedChanged);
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
        this.rdbMpg.CheckedChanged += new System.EventHandler(this.rdbMpg_CheckedChanged);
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
        this.rdbMp4.CheckedChanged += new System.EventHandler(this.rdbMp4_CheckedChanged);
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
        this.rdbFlv.CheckedChanged += new System.EventHandler(this.rdbFlv_CheckedChanged);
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
        this.rdbAvi.CheckedChanged += new System.EventHandler(this.rdbAvi_CheckedChanged);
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
        this.rdbAsx.CheckedChanged += new System.EventHandler(this.rdbAsx_CheckedChanged);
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
        this.rdbAsf.CheckedChanged += new System.EventHandler(this.rdbAsf_CheckedChanged);
        // 
        // mediaPanel
        // 
        this.mediaPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.mediaPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.mediaPanel.Controls.Add(this.browserPanel);
        this.mediaPanel.Controls.Add(this.lblFileFormat);
        this.mediaPanel.Location = new System.Drawing.Point(2, 2);
        this.mediaPanel.Name = "mediaPanel";
        this.mediaPanel.Size = new System.Drawing.Size(841, 408);
        this.mediaPanel.TabIndex = 0;
        // 
        // browserPanel
        // 
        this.browserPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.browserPanel.Controls.Add(this.webBrowser);
        this.browserPanel.Location = new System.Drawing.Point(1, 1);
        this.browserPanel.Name = "browserPanel";
        this.browserPanel.Size = new System.Drawing.Size(833, 371);
        this.browserPanel.TabIndex = 1;
        // 
        // webBrowser
        // 
        this.webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.webBrowser.Location = new System.Drawing.Point(1, 1);
        this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
        this.webBrowser.Name = "webBrowser";
        this.webBrowser.Size = new System.Drawing.Size(829, 364);
        this.webBrowser.TabIndex = 0;
        // 
        // lblFileFormat
        // 
        this.lblFileFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.lblFileFormat.AutoSize = true;
        this.lblFileFormat.Location = new System.Drawing.Point(3, 378);
        this.lblFileFormat.Name = "lblFileFormat";
        this.lblFileFormat.Size = new System.Drawing.Size(113, 17);
        this.lblFileFormat.TabIndex = 0;
        this.lblFileFormat.Text = "Select file format";
        // 
        // ScrollableAudioVideoPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.LightGray;
        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.Controls.Add(this.centralPanel);
        this.Controls.Add(this.lblTop);
        this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.Name = "ScrollableAudioVideoPanel";
        this.Size = new System.Drawing.Size(850, 630);
        this.Load += new System.EventHandler(this.ScrollablePanel_Load);
        this.Resize += new System.EventHandler(this.ScrollablePanel_Resize);
        this.centralPanel.ResumeLayout(false);
        this.audioBox.ResumeLayout(false);
        this.audioBox.PerformLayout();
        this.videoBox.ResumeLayout(false);
        this.videoBox.PerformLayout();
        this.mediaPanel.ResumeLayout(false);
        this.mediaPanel.PerformLayout();
        this.browserPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion
  }
}
