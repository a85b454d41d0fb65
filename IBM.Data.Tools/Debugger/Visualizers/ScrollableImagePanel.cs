/*
 * Builds a collapsible panel that shows a picture under a clickable header. The header collapses
 * or expands the panel through DoScroll, which steps Height by ScrollInterval with message pumping
 * between frames, then sets the exact final height and the header icon. FixedHeight is the
 * expanded height, and Load overwrites any constructor value with the current Height. The picture
 * sits in picPanel and sizes itself to its image. Two scroll bars move it by setting its Top or
 * Left to the negative scroll value, and callers reach the picture, bars and panel through the
 * getters.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace IBM.Data.Tools.Debugger.Visualizers
{
    /// <summary>
    /// A panel that will scroll down to show its contents and scroll back up when
    /// the user is finished viewing them.
    /// Displays Image Data in a picturebox
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true, Exclude = true)]
    [System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true, Exclude = true)]
    public class ScrollableImagePanel : UserControl
    {
        private IContainer components;
        private Label lblTop;
        private ImageList imglstScroll;
        /// <summary>
        /// Hosts the picture and the horizontal bar, and its AutoScroll also lets it scroll an
        /// oversized picture itself.
        /// </summary>
        private Panel picPanel;
        private HScrollBar hScrollBar1;
        private VScrollBar vScrollBar1;
        private PictureBox pictureBox;

        /// <summary>
        /// Height at which this panel will remain stable.
        /// </summary>
        private int FixedHeight = 490;

        /// <summary>
        /// Number of pixels that this panel will scroll each frame.
        /// </summary>
        private int ScrollIntervalValue = 5;
        private int HeaderHeightValue = 33;

        /// <summary>
        /// Parameterless constructor for the ScrollableImagePanel.
        /// </summary>
        public ScrollableImagePanel()
        {
            InitializeComponent();
        }

        public ScrollableImagePanel(int fh)
        {
            InitializeComponent();
            FixedHeight = fh;
        }

        /// <summary>
        /// Returns the AutoSize picture box, so any image set on it resizes the box.
        /// </summary>
        public PictureBox getPictureBox()
        {
           return pictureBox;
        }

        public Label getLabelTop()
        {
            return lblTop;
        }

        //SQLChange: gets more specific heights
        public int ScrollInterval
        {
            get { return ScrollIntervalValue; }
            set { ScrollIntervalValue = value; }
        }

        public int HeaderHeight
        {
            get { return HeaderHeightValue; }
            set {   HeaderHeightValue = value;
                    // The header height is also the collapsed height in DoScroll.
                    lblTop.Height = HeaderHeightValue;
                }
        }

        //SQLChange: modified this function to take into account specific heights
        /// <summary>
        /// Animates the scrolling control.
        /// </summary>
        private void DoScroll()
        {
            //If this control is still above its final state, keep scrolling down
            if (this.Height > lblTop.Height)
            {
                while (this.Height > lblTop.Height)
                {
                    Application.DoEvents();
                    this.Height -= ScrollIntervalValue;
                }
                lblTop.ImageIndex = 1;
                this.Height = lblTop.Height;
            }
            else if (this.Height == lblTop.Height) //otherwise, assume we are scrolling up, and scroll back to the intial height
            {
                int FinalHeight = this.FixedHeight;

                // Loops while at or below the target, so the last step overshoots by up to
                // ScrollInterval before the next lines reset it.
                while (this.Height <= FinalHeight)
                {
                    Application.DoEvents();
                    this.Height += ScrollIntervalValue;
                }
                lblTop.ImageIndex = 0;
                this.Height = FinalHeight;
            }
        }

        //SQLChange: Scrolls only to the specified size.
        private void ScrollablePanel_Load(object sender, EventArgs e)
        {
            // The expand target becomes whatever height the control has when it loads.
            FixedHeight = this.Height;

            lblTop.Height = HeaderHeightValue;
        }

        //SQLChange: Scrolls only to the specified size.
        private void lblTop_Click(object sender, EventArgs e)
        {
            DoScroll();
        }

        //SQLChange: Resizing header to match
        private void ScrollablePanel_Resize(object sender, EventArgs e)
        {
            lblTop.Width = this.Width;
        }

        public void setFixedHeight (int h)
        {
            FixedHeight = h;
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // A bar value of 120 sets Top to -120, which shifts the picture up so its lower part
            // shows.
            pictureBox.Top = -vScrollBar1.Value;
        }

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // A bar value of 40 sets Left to -40, which shows content further to the right.
            pictureBox.Left = -hScrollBar1.Value;
        }

        public HScrollBar getHScrollBar ()
        {
            return hScrollBar1;
        }

        public VScrollBar getVScrollBar()
        {
            return vScrollBar1;
        }

        public Panel getPanel()
        {
            return picPanel;
        }

        /// <summary>
        /// components holds the image list, and base.Dispose handles the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the header, icon list, picture panel, bars and picture box, suspending layout so
        /// the settings apply together. It wires the click, scroll, Load and Resize handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ScrollableImagePanel));
            this.lblTop = new Label();
            this.imglstScroll = new ImageList(this.components);
            this.picPanel = new Panel();
            this.vScrollBar1 = new VScrollBar();
            this.hScrollBar1 = new HScrollBar();
            this.pictureBox = new PictureBox();
            this.picPanel.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTop
            // 
            this.lblTop.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblTop.BackColor = Color.AliceBlue;
            this.lblTop.BorderStyle = BorderStyle.Fixed3D;
            this.lblTop.Cursor = Cursors.Hand;
            this.lblTop.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTop.ImageAlign = ContentAlignment.MiddleRight;
            this.lblTop.ImageIndex = 0;
            this.lblTop.ImageList = this.imglstScroll;
            this.lblTop.Location = new Point(0, 0);
            this.lblTop.Margin = new Padding(4, 0, 4, 0);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new Size(804, 30);
            this.lblTop.TabIndex = 0;
            this.lblTop.Text = "Image";
            this.lblTop.TextAlign = ContentAlignment.MiddleLeft;
            this.lblTop.Click += new EventHandler(this.lblTop_Click);
            // 
            // imglstScroll
            // 
            this.imglstScroll.ImageStream = ((ImageListStreamer)(resources.GetObject("imglstScroll.ImageStream")));
            this.imglstScroll.TransparentColor = Color.Transparent;
            this.imglstScroll.Images.SetKeyName(0, "icon_up.GIF");
            this.imglstScroll.Images.SetKeyName(1, "icon_down.GIF");
            // 
            // picPanel
            // 
            this.picPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.picPanel.AutoScroll = true;
            this.picPanel.Controls.Add(this.hScrollBar1);
            this.picPanel.Controls.Add(this.pictureBox);
            this.picPanel.Location = new Point(3, 33);
            this.picPanel.Name = "picPanel";
            this.picPanel.Size = new Size(801, 509);
            this.picPanel.TabIndex = 1;
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.hScrollBar1.Location = new Point(1, 1095);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new Size(1173, 21);
            this.hScrollBar1.TabIndex = 2;
            this.hScrollBar1.Scroll += new ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            this.vScrollBar1.Location = new Point(1278, -3);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new Size(21, 960);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.Scroll += new ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // pictureBox
            // 
            this.pictureBox.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox.InitialImage = null;
            this.pictureBox.Location = new Point(3, 3);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(800, 500);
            this.pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // ScrollableImagePanel
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightGray;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.picPanel);
            this.Controls.Add(this.lblTop);
            this.Margin = new Padding(4);
            this.Name = "ScrollableImagePanel";
            this.Size = new Size(807, 545);
            this.Load += new EventHandler(this.ScrollablePanel_Load);
            this.Resize += new EventHandler(this.ScrollablePanel_Resize);
            this.picPanel.ResumeLayout(false);
            this.picPanel.PerformLayout();
            ((ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
