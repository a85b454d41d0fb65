/*
 * Lets the user edit a web service's settings in one three-column table: a caption or check box, a
 * wide field for a value or statement, and a narrower field for its description.
 * InitializeComponent creates each control through the NewLabel, NewCheckBox and NewTextBox
 * helpers and places it with AddRow, which fills one row per call, so rows appear in call order.
 * The public properties only pass text or check states to and from those controls. Nothing here
 * checks that an included operation has a statement or reacts when a value changes.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// The fields of an IBM (DADX) web service: its name, description and the folder its WSDL is
    /// saved to, and for each of the select, insert, update and delete operations an include flag,
    /// the statement and the operation's description. Whether the test client opens after the
    /// deploy is the last choice.
    /// </summary>
    public class IBMWebServiceCtl : UserControl
    {
        TableLayoutPanel layout;
        Label wsNameLabel;
        TextBox wsName;
        Label wsdlDescrLabel;
        TextBox wsdlDescr;
        Label wsdlLocationLabel;
        TextBox wsdlLocation;
        CheckBox inclSelChk;
        TextBox selectStmt;
        TextBox selectStmtDescr;
        CheckBox inclInsChk;
        TextBox insertStmt;
        TextBox insertStmtDescr;
        CheckBox inclUpdChk;
        TextBox updateStmt;
        TextBox updateStmtDescr;
        CheckBox inclDelChk;
        TextBox deleteStmt;
        TextBox deleteStmtDescr;
        CheckBox openTestClientChk;

        /// <summary>
        /// InitializeComponent must run first because every property dereferences a control that it
        /// creates.
        /// </summary>
        public IBMWebServiceCtl()
        {
            InitializeComponent();
        }

        public String WsNameVal
        {
            get { return wsName.Text; }
            set { wsName.Text = value; }
        }

        public String WsdlDescr
        {
            get { return wsdlDescr.Text; }
            set { wsdlDescr.Text = value; }
        }

        public String WsdlLocation
        {
            get { return wsdlLocation.Text; }
            set { wsdlLocation.Text = value; }
        }

        public Boolean OpenTestClient
        {
            get { return openTestClientChk.Checked; }
            set { openTestClientChk.Checked = value; }
        }

        public String SelectStmt
        {
            get { return selectStmt.Text; }
            set { selectStmt.Text = value; }
        }

        public String InsertStmt
        {
            get { return insertStmt.Text; }
            set { insertStmt.Text = value; }
        }

        public String UpdateStmt
        {
            get { return updateStmt.Text; }
            set { updateStmt.Text = value; }
        }

        public String DeleteStmt
        {
            get { return deleteStmt.Text; }
            set { deleteStmt.Text = value; }
        }

        /// <summary>
        /// Only the check state is reported, and SelectStmt can be read whatever this flag is.
        /// </summary>
        public Boolean IncudeSelect
        {
            get { return inclSelChk.Checked; }
            set { inclSelChk.Checked = value; }
        }

        public Boolean IncludeInsert
        {
            get { return inclInsChk.Checked; }
            set { inclInsChk.Checked = value; }
        }

        public Boolean IncludeUpdate
        {
            get { return inclUpdChk.Checked; }
            set { inclUpdChk.Checked = value; }
        }

        public Boolean IncludeDelete
        {
            get { return inclDelChk.Checked; }
            set { inclDelChk.Checked = value; }
        }

        public String SelectStmtDescr
        {
            get { return selectStmtDescr.Text; }
            set { selectStmtDescr.Text = value; }
        }

        public String InsertStmtDescr
        {
            get { return insertStmtDescr.Text; }
            set { insertStmtDescr.Text = value; }
        }

        public String UpdateStmtDescr
        {
            get { return updateStmtDescr.Text; }
            set { updateStmtDescr.Text = value; }
        }

        public String DeleteStmtDescr
        {
            get { return deleteStmtDescr.Text; }
            set { deleteStmtDescr.Text = value; }
        }

        /// <summary>
        /// The first column sizes to its widest caption or check box, and the remaining width is
        /// split 60 to 40 between statements and descriptions. For example, on the 640-pixel
        /// control with a 140-pixel first column, statements get about 300 pixels and descriptions
        /// about 200. A header row with an empty first cell labels the two right-hand columns. The
        /// final check box is spanned across all three columns so that its caption is not squeezed
        /// into the first one.
        /// </summary>
        private void InitializeComponent()
        {
            this.layout = new TableLayoutPanel();
            this.layout.Dock = DockStyle.Fill;
            this.layout.ColumnCount = 3;
            this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));

            this.wsNameLabel = NewLabel(CNLS.loadString("VWSName"));
            this.wsName = NewTextBox(false);
            this.wsdlDescrLabel = NewLabel(CNLS.loadString("IBMWSDescription"));
            this.wsdlDescr = NewTextBox(false);
            this.wsdlLocationLabel = NewLabel(CNLS.loadString("IBMWSWsdlLocation"));
            this.wsdlLocation = NewTextBox(false);
            AddRow(this.wsNameLabel, this.wsName, null);
            AddRow(this.wsdlDescrLabel, this.wsdlDescr, null);
            AddRow(this.wsdlLocationLabel, this.wsdlLocation, null);

            AddRow(null, NewLabel(CNLS.loadString("IBMWSStatement")), NewLabel(CNLS.loadString("IBMWSDescription")));
            this.inclSelChk = NewCheckBox(CNLS.loadString("IncludeSelect"));
            this.selectStmt = NewTextBox(true);
            this.selectStmtDescr = NewTextBox(true);
            AddRow(this.inclSelChk, this.selectStmt, this.selectStmtDescr);
            this.inclInsChk = NewCheckBox(CNLS.loadString("IncludeInsert"));
            this.insertStmt = NewTextBox(true);
            this.insertStmtDescr = NewTextBox(true);
            AddRow(this.inclInsChk, this.insertStmt, this.insertStmtDescr);
            this.inclUpdChk = NewCheckBox(CNLS.loadString("IncludeUpdate"));
            this.updateStmt = NewTextBox(true);
            this.updateStmtDescr = NewTextBox(true);
            AddRow(this.inclUpdChk, this.updateStmt, this.updateStmtDescr);
            this.inclDelChk = NewCheckBox(CNLS.loadString("IncludeDelete"));
            this.deleteStmt = NewTextBox(true);
            this.deleteStmtDescr = NewTextBox(true);
            AddRow(this.inclDelChk, this.deleteStmt, this.deleteStmtDescr);

            this.openTestClientChk = NewCheckBox(CNLS.loadString("IBMWSOpenTestClient"));
            AddRow(this.openTestClientChk, null, null);
            this.layout.SetColumnSpan(this.openTestClientChk, 3);

            this.Controls.Add(this.layout);
            this.Size = new System.Drawing.Size(640, 420);
        }

        /// <summary>
        /// A null argument leaves that cell empty. The header row passes null first, and the
        /// test-client row passes only its check box.
        /// </summary>
        private void AddRow(Control first, Control second, Control third)
        {
            // The new row's index is the current RowCount, and raising it before adding controls
            // keeps each call's controls on their own row.
            int row = this.layout.RowCount;
            this.layout.RowCount = row + 1;
            this.layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            if (first != null)
                this.layout.Controls.Add(first, 0, row);
            if (second != null)
                this.layout.Controls.Add(second, 1, row);
            if (third != null)
                this.layout.Controls.Add(third, 2, row);
        }

        /// <summary>
        /// Anchoring only to the left keeps the label at the cell's left edge and centres it
        /// vertically in its auto-sized row.
        /// </summary>
        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = text;
            return label;
        }

        /// <summary>
        /// AutoSize widens the check box to fit its caption, which in turn can widen the auto-sized
        /// first column.
        /// </summary>
        private static CheckBox NewCheckBox(string text)
        {
            CheckBox check = new CheckBox();
            check.AutoSize = true;
            check.Text = text;
            return check;
        }

        /// <summary>
        /// Filling the cell stretches the box to its column's width. Multi-line boxes, used for
        /// statements and their descriptions, get a 60-pixel height and a vertical scroll bar, so
        /// their auto-sized rows grow to match.
        /// </summary>
        private static TextBox NewTextBox(bool multiLine)
        {
            TextBox text = new TextBox();
            text.Dock = DockStyle.Fill;
            text.Multiline = multiLine;
            if (multiLine)
            {
                text.Height = 60;
                text.ScrollBars = ScrollBars.Vertical;
            }
            return text;
        }
    }
}
