/*
 * Lays out a resizable panel with a grid that stretches in both directions, a label below it, one
 * button at the bottom left and three at the bottom right.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using IBM.Data.Tools.Provider.Common;

namespace RenbeVio.XML
{
    /// <summary>
    /// The XML column editor's schema part: the registered XML schemas (XSR objects) of the
    /// connection to validate the document against, a status line, and the buttons of the editor.
    /// </summary>
    public class DB2XSRControl : UserControl
    {
        public Label lbl;
        public C1FlexGrid c1FlexGrid1;
        public Button btnOpenFile;
        public Button btnOK;
        public Button btnCancel;
        public Button btnhelp;
        public VSConnection vsConn;

        public DB2XSRControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The positions fit the 480 by 178 size set at the end, leaving a 3 pixel margin that the
        /// anchors keep as the control resizes.
        /// </summary>
        private void InitializeComponent()
        {
            this.c1FlexGrid1 = new C1FlexGrid();
            this.lbl = new Label();
            this.btnOpenFile = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.btnhelp = new Button();
            this.SuspendLayout();
            this.c1FlexGrid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.c1FlexGrid1.Location = new Point(3, 3);
            this.c1FlexGrid1.Size = new Size(474, 120);
            this.c1FlexGrid1.TabIndex = 0;
            this.lbl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbl.Location = new Point(3, 128);
            this.lbl.Size = new Size(474, 20);
            this.btnOpenFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnOpenFile.Location = new Point(3, 152);
            this.btnOpenFile.Size = new Size(100, 23);
            this.btnOpenFile.TabIndex = 1;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(240, 152);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(321, 152);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnhelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnhelp.Location = new Point(402, 152);
            this.btnhelp.Size = new Size(75, 23);
            this.btnhelp.TabIndex = 4;
            this.Controls.Add(this.c1FlexGrid1);
            this.Controls.Add(this.lbl);
            this.Controls.Add(this.btnOpenFile);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnhelp);
            this.Name = "DB2XSRControl";
            this.Size = new Size(480, 178);
            this.ResumeLayout(false);
        }
    }
}
