/*
 * Shows generated SQL in an editor control set read-only, with a status label beneath it, and
 * saves and loads both texts as SQL and STATUS_BAR_LABEL nodes under a SQL_SHOW root. The
 * overridden manager hooks create these nodes, make the editor read-only and hook its focus event,
 * and copy the two texts to and from the DOM. A mode combo box, kept hidden, lists code generator
 * modes. Changing its selection sets the parent designer's mode for one GenerateCode call, shows
 * the result, then puts the mode back.
 */
using ActiproSoftware.SyntaxEditor;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// Summary description for SQLDisplayer.
    /// </summary>
    /// 

    [System.Runtime.InteropServices.GuidAttribute("9826423B-EBD2-43be-AE92-1B9CC3ACC5F5")]

    public class SQLDisplayerWidget : IBM.Data.Tools.GUI.Designers.IBMVSWidgetManager
    {
        /// <summary>
        /// NLSize fills its text from resources, and Accesselize reuses that text as the combo
        /// box's accessible name.
        /// </summary>
        private Label ModeLabel;
        internal ComboBox ModeComboBox;
        private TableLayoutPanel tableLayoutPanel1;
        internal Label StatusBarLabel;
        private IBMVSSQLDisplayerControl ibmvssqlDisplayerControl1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SQLDisplayerWidget()
        {
            InitializeComponent();
            // Names the root node under which this widget's SQL and STATUS_BAR_LABEL nodes are
            // kept.
            XMLManagerRootTagName = "SQL_SHOW";
            // The widget takes the editor control's context menu as its own, so both share one
            // menu.
            ContextMenu = ibmvssqlDisplayerControl1.ContextMenu;
            // The combo box starts hidden, and populateModeDropDown also leaves it hidden.
            ModeComboBox.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer visualStudio2005SyntaxEditorRenderer1 = new ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer();
            this.ModeLabel = new System.Windows.Forms.Label();
            this.ModeComboBox = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.StatusBarLabel = new System.Windows.Forms.Label();
            this.ibmvssqlDisplayerControl1 = new IBM.Data.Tools.GUI.Designers.IBMVSSQLDisplayerControl();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // ModeLabel
            //
            this.ModeLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ModeLabel.AutoSize = true;
            this.ModeLabel.Location = new System.Drawing.Point(-100, -100);
            this.ModeLabel.Name = "ModeLabel";
            this.ModeLabel.Size = new System.Drawing.Size(34, 14);
            this.ModeLabel.TabIndex = 0;
            this.ModeLabel.Text = "label1";
            //
            // ModeComboBox
            //
            this.ModeComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ModeComboBox.FormattingEnabled = true;
            this.ModeComboBox.Location = new System.Drawing.Point(-100, -100);
            this.ModeComboBox.Name = "ModeComboBox";
            this.ModeComboBox.TabIndex = 1;
            this.ModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ModeComboBox_SelectedIndexChanged);
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.Controls.Add(this.StatusBarLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ibmvssqlDisplayerControl1, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 308F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(711, 338);
            this.tableLayoutPanel1.TabIndex = 1;
            //
            // StatusBarLabel
            //
            this.StatusBarLabel.AutoSize = true;
            this.StatusBarLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusBarLabel.Location = new System.Drawing.Point(3, 311);
            this.StatusBarLabel.Name = "StatusBarLabel";
            this.StatusBarLabel.Size = new System.Drawing.Size(57, 14);
            this.StatusBarLabel.TabIndex = 2;
            this.StatusBarLabel.Text = "Static b ar";
            //
            // ibmvssqlDisplayerControl1
            //
            this.ibmvssqlDisplayerControl1.AcceptsTab = false;
            this.ibmvssqlDisplayerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ibmvssqlDisplayerControl1.AutoScroll = true;
            this.ibmvssqlDisplayerControl1.AutoSize = true;
            this.ibmvssqlDisplayerControl1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.ibmvssqlDisplayerControl1.IndicatorMarginVisible = false;
            this.ibmvssqlDisplayerControl1.IndicatorMarginWidth = 0;
            this.ibmvssqlDisplayerControl1.Location = new System.Drawing.Point(3, 3);
            this.ibmvssqlDisplayerControl1.Name = "ibmvssqlDisplayerControl1";
            this.ibmvssqlDisplayerControl1.ReadOnlyMode = false;
            this.ibmvssqlDisplayerControl1.SelectionMarginWidth = 0;
            this.ibmvssqlDisplayerControl1.Size = new System.Drawing.Size(705, 302);
            this.ibmvssqlDisplayerControl1.TabIndex = 3;
            visualStudio2005SyntaxEditorRenderer1.TextAreaBackgroundFill = new ActiproSoftware.Drawing.SolidColorBackgroundFill(System.Drawing.SystemColors.Control);
            this.ibmvssqlDisplayerControl1.Renderer = visualStudio2005SyntaxEditorRenderer1;
            this.ibmvssqlDisplayerControl1.WordWrap = ActiproSoftware.SyntaxEditor.WordWrapType.Word;
            //
            // SQLDisplayerWidget
            //
            this.Controls.Add(this.ModeLabel);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.ModeComboBox);
            this.Name = "SQLDisplayerWidget";
            this.Size = new System.Drawing.Size(717, 341);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Custom Code

        // ################################ IBMVSWidgetManager Method Implementation ################################

        protected override void InitializeTheMasterDomModel(string xPath)
        {
            // These names must match the relative paths that ToXML and FromXML use.
            this.CreateAndAppendNode("SQL", null);
            this.CreateAndAppendNode("STATUS_BAR_LABEL", null);
        }

        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
            ibmvssqlDisplayerControl1.Enter += new EventHandler(this.ibmvssqlDisplayerControl1_Enter);
            // This replaces the ReadOnlyMode = false set in InitializeComponent, so the shown SQL
            // cannot be edited.
            ibmvssqlDisplayerControl1.ReadOnlyMode = true;
        }


        public override void NLSize()
        {
            this.ModeLabel.Text = CNLS.loadString("SQL_GEN_CODE_GEN_MODE_LABEL");
            this.TitleCaption = CNLS.loadString("SQL_GEN_GENERATED_CODE");
        }

        public override void Accesselize()
        {
            // Because this reads ModeLabel.Text, it should run after NLSize, or the name is the
            // designer text "label1".
            ModeComboBox.AccessibleDescription = ModeLabel.Text;
            ModeComboBox.AccessibleName = ModeLabel.Text;
        }

        internal void populateModeDropDown()
        {
            ModeComboBox.Visible = false;
            // "Alter" is offered only when Mode is ALTER, and items are added to whatever the list
            // already holds.
            if(this.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                ModeComboBox.Items.AddRange(new object[] {"Automatic", "Always Create", "Create", "Alter", "Drop"});
            else
                ModeComboBox.Items.AddRange(new object[] {"Automatic", "Always Create", "Create", "Drop"});
        }

        public override void ToXML()
        {
            // With no DOM there is nowhere to write, so the texts are left unsaved.
            if (MasterModelDOM == null)
                return;
            SetXmlNodeValueRelative("SQL", this.ibmvssqlDisplayerControl1.Text);
            SetXmlNodeValueRelative("STATUS_BAR_LABEL", this.StatusBarLabel.Text);
        }

        public override void FromXML()
        {
            this.ibmvssqlDisplayerControl1.Text = GetXmlNodeValueRelative("SQL");
            this.StatusBarLabel.Text = GetXmlNodeValueRelative("STATUS_BAR_LABEL");
        }

        /// <summary>
        /// Let accessibility programs announce to what control the focus is moving.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibmvssqlDisplayerControl1_Enter(object sender, EventArgs e)
        {
            // For example, a widget text "Generated code" and SQL "SELECT 1" give "Generated code.
            // SELECT 1".
            String newDescriptor = this.Text + ". " + ibmvssqlDisplayerControl1.Text;

            ibmvssqlDisplayerControl1.AccessibleName = newDescriptor;
            ibmvssqlDisplayerControl1.AccessibleDescription = newDescriptor;
        }


        #endregion

        #region Properties
        public String SQLDisplayText
        {
            get { return this.ibmvssqlDisplayerControl1.Text; }
            set { this.ibmvssqlDisplayerControl1.Text = value; }
        }

        public String MsgTitle
        {
            get { return this.TitleCaption; }
            set
            {
                // Screen readers announce the title for the editor and treat it as a text control.
                this.ibmvssqlDisplayerControl1.AccessibleName = value;
                this.ibmvssqlDisplayerControl1.AccessibleDescription = value;
                this.ibmvssqlDisplayerControl1.AccessibleRole = AccessibleRole.Text;

                this.TitleCaption = value;
            }
        }

        private void ModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            IBMVSDesignerView view = this.UIManager as IBMVSDesignerView;
            // The mode is read from the view but written to ParentDesigner, and this value is what
            // gets restored at the end.
            IBMVSCodeGenerator.CodeGeneratorMode oldMode = view.Mode;

            // The match is on the shown strings, which must equal those in populateModeDropDown.
            // "Automatic" matches no branch, so it generates with the current mode.
            if (ModeComboBox.Text.Equals("Create"))
                view.ParentDesigner.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            else if (ModeComboBox.Text.Equals("Alter"))
                view.ParentDesigner.Mode = IBMVSCodeGenerator.CodeGeneratorMode.ALTER;
            else if (ModeComboBox.Text.Equals("Drop"))
                view.ParentDesigner.Mode = IBMVSCodeGenerator.CodeGeneratorMode.DROP;
            else if(ModeComboBox.Text.Equals("Always Create"))
                view.ParentDesigner.Mode = IBMVSCodeGenerator.CodeGeneratorMode.ALWAYS_CREATE;

            SQLDisplayText = view.ParentDesigner.GenerateCode();
            // Putting the old mode back makes each selection a one-off preview of that mode's
            // code.
            view.ParentDesigner.Mode = oldMode;
        }
        #endregion
    }
}
