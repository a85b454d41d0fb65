/*
 * Builds a collapsible panel with a clickable header label and a read-only rich text box under it
 * that callers fill through getDecimalTextBox. Clicking the header runs DoScroll, which changes
 * Height in ScrollInterval steps, pumping messages between steps so each frame paints. It then
 * snaps to the exact target and swaps the header image. The expanded target is FixedHeight, which
 * the constructor or setFixedHeight sets, but Load overwrites it with the current Height, so only
 * calls made after Load decide the expanded size.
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
    /// Displays Integer or Fixed Length Data in a Textbox
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true, Exclude = true)]
    [System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true, Exclude = true)]
    public class ScrollableDecimalPanel : UserControl
    {
        /// <summary>
        /// Owns the scroll-icon image list, so Dispose releases it through this container.
        /// </summary>
        private IContainer components;
        private Label lblTop;
        private ImageList imglstScroll;
        private RichTextBox decimalTextBox;

        /// <summary>
        /// Height at which this panel will remain stable.
        /// </summary>
        private int FixedHeight = 490;

        /// <summary>
        /// Number of pixels that this panel will scroll each frame.
        /// </summary>
        private int ScrollIntervalValue = 100;
        /// <summary>
        /// Applied to the header on Load and by the HeaderHeight setter, replacing the 30-pixel
        /// height from InitializeComponent.
        /// </summary>
        private int HeaderHeightValue = 33;

        /// <summary>
        /// Parameterless constructor for the ScrollablePanel.
        /// </summary>
        public ScrollableDecimalPanel()
        {
            InitializeComponent();
        }

        public ScrollableDecimalPanel(int fh)
        {
            InitializeComponent();
            // Load later replaces this with the control's Height at that moment.
            FixedHeight = fh;
        }

        public RichTextBox getDecimalTextBox ()
        {
            return decimalTextBox;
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
            set
            {
                HeaderHeightValue = value;
                // This also moves the collapsed height, because DoScroll collapses to
                // lblTop.Height.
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
                // ScrollInterval must be positive for this loop to end.
                while (this.Height > lblTop.Height)
                {
                    Application.DoEvents();
                    this.Height -= ScrollIntervalValue;
                }
                // Index 1 marks the collapsed state, and index 0 is restored on expanding.
                lblTop.ImageIndex = 1;
                this.Height = lblTop.Height;
            }
            else if (this.Height == lblTop.Height) //otherwise, assume we are scrolling up, and scroll back to the intial height
            {
                int FinalHeight = this.FixedHeight;

                // From a collapsed 33 with FixedHeight 365 and a step of 100, heights go 133, 233,
                // 333, 433. The loop runs while at or below the target, so it overshoots and the
                // next line snaps back to 365.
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
            // Takes the designed or parent-given height as the expand target.
            FixedHeight = this.Height;

            lblTop.Height = HeaderHeightValue;
        }

        //SQLChange: Scrolls only to the specified size.
        public void lblTop_Click(object sender, EventArgs e)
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ScrollableDecimalPanel));
            this.lblTop = new Label();
            this.imglstScroll = new ImageList(this.components);
            this.decimalTextBox = new RichTextBox();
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
            this.lblTop.Size = new Size(773, 30);
            this.lblTop.TabIndex = 0;
            this.lblTop.Text = "Decimal Value";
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
            // decimalTextBox
            // 
            this.decimalTextBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.decimalTextBox.BackColor = SystemColors.Window;
            this.decimalTextBox.Location = new Point(0, 30);
            this.decimalTextBox.Name = "decimalTextBox";
            this.decimalTextBox.ReadOnly = true;
            this.decimalTextBox.Size = new Size(772, 337);
            this.decimalTextBox.TabIndex = 1;
            this.decimalTextBox.Text = "";
            // 
            // ScrollableDecimalPanel
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightGray;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.decimalTextBox);
            this.Controls.Add(this.lblTop);
            this.Margin = new Padding(4);
            this.Name = "ScrollableDecimalPanel";
            this.Size = new Size(776, 365);
            this.Load += new EventHandler(this.ScrollablePanel_Load);
            this.Resize += new EventHandler(this.ScrollablePanel_Resize);
            this.ResumeLayout(false);
        }
    }
}
