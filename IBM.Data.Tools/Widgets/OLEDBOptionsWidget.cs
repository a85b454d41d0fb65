/*
 * Lays out a WinForms options panel with two independent choices, creating a table function view
 * and creating a table to import the function data into, each a checkbox guarding a name box and a
 * comment box. The constructor builds the controls. NLSize swaps the designer captions for
 * localized strings. Accesselize derives accessibility names and hot keys from whatever label text
 * is present when it runs, so running NLSize first gives localized results. The text boxes start
 * disabled and follow their checkbox through the CheckedChanged handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Widgets
{
  public class OLEDBOptionsWidget : IBMVSWidgetManager
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// These controls are public fields, so code outside the class can read the entered names and
    /// comments and the checkbox states directly.
    /// </summary>
    public Label lblTblName;
    public TextBox txtTblComment;
    public CheckBox checkBoxView;
    public CheckBox checkBoxTbl;
    public Label lblViewName;
    public TextBox txtViewName;
    public TextBox txtTblName;
    public Label lblViewComment;
    public TextBox txtViewComment;
    public Label lblTblComment;

    public OLEDBOptionsWidget()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    //for globalization
    public override void NLSize()
    {
      // Each caption is looked up by resource key; TitleCaption is inherited and receives the
      // section title.
      this.checkBoxView.Text = CNLS.loadString("OLEDBOPTIONS_WGT_CREATE_VIEW"); // Create a corresponding table function view
      this.lblViewName.Text = CNLS.loadString("VIEW_WIZ_IDENTIFICATION_VIEWNAME"); //View name
      this.lblViewComment.Text = CNLS.loadString("OLEDBOPTION_WGT_VIEW_COMMENT"); //Comment
      this.checkBoxTbl.Text = CNLS.loadString("OLEDBOPTIONS_WGT_CREATE_TBL"); // Create a new table and import the function data into it
      this.lblTblName.Text = CNLS.loadString("INDX_WIZ_TABLENAME"); // Table Name
      this.lblTblComment.Text = CNLS.loadString("OLEDBOPTION_WGT_TBL_COMMENT"); // Comment
      TitleCaption = CNLS.loadString("OLEDBOPTIONS_WGT_SECTION_TITLE");
    }

    public override void Accesselize()
    {
      // Stripping "&" removes the mnemonic marker from the accessible name, so "&View name"
      // becomes "View name". AssignTheHotKey still receives the unstripped text.
      string strViewNameAccess = this.lblViewName.Text.Replace("&", "");
      this.txtViewName.AccessibleName = strViewNameAccess;
      this.txtViewName.AccessibleDescription = strViewNameAccess;
      AssignTheHotKey(this.lblViewName.Text, this.txtViewName);

      string strViewCommentAccess = this.lblViewComment.Text.Replace("&", "");
      this.txtViewComment.AccessibleName = strViewCommentAccess;
      this.txtViewComment.AccessibleDescription = strViewCommentAccess;
      AssignTheHotKey(this.lblViewComment.Text, this.txtViewComment);

      string strTblNameAccess = this.lblTblName.Text.Replace("&", "");
      this.txtTblName.AccessibleName = strTblNameAccess;
      this.txtTblName.AccessibleDescription = strTblNameAccess;
      AssignTheHotKey(this.lblTblName.Text, this.txtTblName);

      string strTblCommentAccess = this.lblTblComment.Text.Replace("&", "");
      this.txtTblComment.AccessibleName = strTblCommentAccess;
      this.txtTblComment.AccessibleDescription = strTblCommentAccess;
      AssignTheHotKey(this.lblTblComment.Text, this.txtTblComment);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The components field is initialized to null and InitializeComponent never assigns it, so
      // the null check keeps this from throwing.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }


    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblTblName = new System.Windows.Forms.Label();
      this.txtTblComment = new System.Windows.Forms.TextBox();
      this.lblTblComment = new System.Windows.Forms.Label();
      this.checkBoxView = new System.Windows.Forms.CheckBox();
      this.checkBoxTbl = new System.Windows.Forms.CheckBox();
      this.lblViewName = new System.Windows.Forms.Label();
      this.txtViewName = new System.Windows.Forms.TextBox();
      this.txtTblName = new System.Windows.Forms.TextBox();
      this.lblViewComment = new System.Windows.Forms.Label();
      this.txtViewComment = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      //
      // lblTblName
      //
      this.lblTblName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right));
      this.lblTblName.Location = new System.Drawing.Point(41, 146);
      this.lblTblName.Name = "lblTblName";
      this.lblTblName.Size = new System.Drawing.Size(107, 13);
      this.lblTblName.TabIndex = 6;
      this.lblTblName.Text = "Table name";
      //
      // txtTblComment
      //
      this.txtTblComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right));
      this.txtTblComment.Enabled = false;
      this.txtTblComment.Location = new System.Drawing.Point(154, 176);
      this.txtTblComment.Name = "txtTblComment";
      this.txtTblComment.Size = new System.Drawing.Size(272, 20);
      this.txtTblComment.TabIndex = 9;
      //
      // lblTblComment
      //
      this.lblTblComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right));
      this.lblTblComment.Location = new System.Drawing.Point(43, 178);
      this.lblTblComment.Name = "lblTblComment";
      this.lblTblComment.Size = new System.Drawing.Size(105, 13);
      this.lblTblComment.TabIndex = 8;
      this.lblTblComment.Text = "Comment";
      //
      // checkBoxView
      //
      this.checkBoxView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right));
      this.checkBoxView.AutoSize = true;
      this.checkBoxView.Location = new System.Drawing.Point(10, 12);
      this.checkBoxView.Name = "checkBoxView";
      this.checkBoxView.Size = new System.Drawing.Size(228, 17);
      this.checkBoxView.TabIndex = 0;
      this.checkBoxView.Text = "Create a corresponding table function view";
      this.checkBoxView.UseVisualStyleBackColor = true;
      this.checkBoxView.CheckedChanged += new System.EventHandler(this.checkBoxView_CheckedChanged);
      //
      // checkBoxTbl
      //
      this.checkBoxTbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right));
      this.checkBoxTbl.AutoSize = true;
      this.checkBoxTbl.Location = new System.Drawing.Point(10, 113);
      this.checkBoxTbl.Name = "checkBoxTbl";
      this.checkBoxTbl.Size = new System.Drawing.Size(278, 17);
      this.checkBoxTbl.TabIndex = 5;
      this.checkBoxTbl.Text = "Create a new table and import the function data into it";
      this.checkBoxTbl.UseVisualStyleBackColor = true;
      this.checkBoxTbl.CheckedChanged += new System.EventHandler(this.checkBoxTbl_CheckedChanged);
      //
      // lblViewName
      //
      this.lblViewName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right));
      this.lblViewName.AutoSize = true;
      this.lblViewName.Location = new System.Drawing.Point(40, 46);
      this.lblViewName.Name = "lblViewName";
      this.lblViewName.Size = new System.Drawing.Size(104, 13);
      this.lblViewName.TabIndex = 3;
      this.lblViewName.Text = "View name               ";
      //
      // txtViewName
      //
      this.txtViewName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right));
      this.txtViewName.Enabled = false;
      this.txtViewName.Location = new System.Drawing.Point(154, 46);
      this.txtViewName.Name = "txtViewName";
      this.txtViewName.Size = new System.Drawing.Size(272, 20);
      this.txtViewName.TabIndex = 2;
      //
      // txtTblName
      //
      this.txtTblName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right));
      this.txtTblName.Enabled = false;
      this.txtTblName.Location = new System.Drawing.Point(154, 143);
      this.txtTblName.Name = "txtTblName";
      this.txtTblName.Size = new System.Drawing.Size(272, 20);
      this.txtTblName.TabIndex = 7;
      //
      // lblViewComment
      //
      this.lblViewComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right));
      this.lblViewComment.AutoSize = true;
      this.lblViewComment.Location = new System.Drawing.Point(40, 78);
      this.lblViewComment.Name = "lblViewComment";
      this.lblViewComment.Size = new System.Drawing.Size(105, 13);
      this.lblViewComment.TabIndex = 3;
      this.lblViewComment.Text = "Comment                  ";
      //
      // txtViewComment
      //
      this.txtViewComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right));
      this.txtViewComment.Enabled = false;
      this.txtViewComment.Location = new System.Drawing.Point(154, 78);
      this.txtViewComment.Name = "txtViewComment";
      this.txtViewComment.Size = new System.Drawing.Size(272, 20);
      this.txtViewComment.TabIndex = 4;
      //
      // OLEDBOptionsWidget
      //
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.Controls.Add(this.txtTblComment);
      this.Controls.Add(this.lblTblComment);
      this.Controls.Add(this.txtViewComment);
      this.Controls.Add(this.lblViewComment);
      this.Controls.Add(this.txtTblName);
      this.Controls.Add(this.lblTblName);
      this.Controls.Add(this.txtViewName);
      this.Controls.Add(this.lblViewName);
      this.Controls.Add(this.checkBoxTbl);
      this.Controls.Add(this.checkBoxView);
      this.Name = "OLEDBOptionsWidget";
      this.Size = new System.Drawing.Size(435, 199);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #region Event handlers

    public delegate void ButtonClickedEventHandler(Object sender, EventArgs e);

    private void checkBoxView_CheckedChanged(object sender, EventArgs e)
    {
      // Passes the checkbox state straight through: checked enables the view name and comment
      // boxes, unchecked disables them.
      if (this.checkBoxView.Checked)
        this.EnableDisableViewControls(true);
      else
        this.EnableDisableViewControls(false);
    }

    /// <summary>
    /// Sets only the two view text boxes and leaves checkBoxView unchanged, so a direct call can
    /// leave the boxes out of step with the checkbox.
    /// </summary>
    public void EnableDisableViewControls(bool enable)
    {
      if (enable == true)
      {
        this.txtViewName.Enabled = true;
        this.txtViewComment.Enabled = true;
      }
      else
      {
        this.txtViewName.Enabled = false;
        this.txtViewComment.Enabled = false;
      }
    }

    private void checkBoxTbl_CheckedChanged(object sender, EventArgs e)
    {
      // Mirrors the view handler for the table name and table comment boxes.
      if (this.checkBoxTbl.Checked)
        this.EnableDisableTblControls(true);
      else
        this.EnableDisableTblControls(false);
    }

    /// <summary>
    /// Like the view method, this changes only the table text boxes and never checkBoxTbl.
    /// </summary>
    public void EnableDisableTblControls(bool enable)
    {
      if (enable == true)
      {
        this.txtTblName.Enabled = true;
        this.txtTblComment.Enabled = true;
      }
      else
      {
        this.txtTblName.Enabled = false;
        this.txtTblComment.Enabled = false;
      }
    }

    #endregion
  }
}
