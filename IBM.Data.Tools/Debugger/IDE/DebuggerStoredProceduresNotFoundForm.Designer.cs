namespace IBM.Data.Tools.Debugger.IDE
{
  partial class DebuggerStoredProceduresNotFoundForm
  {
    private System.ComponentModel.IContainer components = null;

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
      this.SPListLabel = new System.Windows.Forms.Label();
      this.SPList = new System.Windows.Forms.ListBox();
      this.ActionLabel = new System.Windows.Forms.Label();
      this.CreateProceduresButton = new System.Windows.Forms.Button();
      this.GenerateScriptButton = new System.Windows.Forms.Button();
      this.CancelDebuggingButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // SPListLabel
      // 
      this.SPListLabel.AutoSize = true;
      this.SPListLabel.Location = new System.Drawing.Point(12, 12);
      this.SPListLabel.Name = "SPListLabel";
      this.SPListLabel.Size = new System.Drawing.Size(408, 13);
      this.SPListLabel.TabIndex = 0;
      this.SPListLabel.Text = "The following stored procedures, required by the IBM SQL debugger, were not found:";
      // 
      // SPList
      // 
      this.SPList.Enabled = false;
      this.SPList.Items.AddRange(new object[] {
            "DB2DEBUG.DBG_InitializeClient",
            "DB2DEBUG.DBG_RecvClientReports",
            "DB2DEBUG.DBG_SendClientCommands",
            "DB2DEBUG.DBG_SendClientRequests",
            "DB2DEBUG.DBG_TerminateClient",
            "DB2DEBUG.DBG_EndSessionManager",
            "DB2DEBUG.DBG_PingSessionManager",
            "DB2DEBUG.PSMD_Set_DebugInfo"});
      this.SPList.Location = new System.Drawing.Point(15, 30);
      this.SPList.Name = "SPList";
      this.SPList.SelectionMode = System.Windows.Forms.SelectionMode.None;
      this.SPList.Size = new System.Drawing.Size(282, 108);
      this.SPList.TabIndex = 1;
      // 
      // ActionLabel
      // 
      this.ActionLabel.AutoSize = true;
      this.ActionLabel.Location = new System.Drawing.Point(12, 158);
      this.ActionLabel.Name = "ActionLabel";
      this.ActionLabel.Size = new System.Drawing.Size(136, 13);
      this.ActionLabel.TabIndex = 2;
      this.ActionLabel.Text = "What would you like to do?";
      // 
      // CreateProceduresButton
      // 
      this.CreateProceduresButton.Location = new System.Drawing.Point(15, 178);
      this.CreateProceduresButton.Name = "CreateProceduresButton";
      this.CreateProceduresButton.Size = new System.Drawing.Size(282, 23);
      this.CreateProceduresButton.TabIndex = 3;
      this.CreateProceduresButton.Text = "Create the procedures";
      this.CreateProceduresButton.UseVisualStyleBackColor = true;
      this.CreateProceduresButton.Click += new System.EventHandler(this.CreateProceduresButton_Click);
      // 
      // GenerateScriptButton
      // 
      this.GenerateScriptButton.Location = new System.Drawing.Point(15, 206);
      this.GenerateScriptButton.Name = "GenerateScriptButton";
      this.GenerateScriptButton.Size = new System.Drawing.Size(282, 23);
      this.GenerateScriptButton.TabIndex = 4;
      this.GenerateScriptButton.Text = "Generate a script";
      this.GenerateScriptButton.UseVisualStyleBackColor = true;
      this.GenerateScriptButton.Click += new System.EventHandler(this.GenerateScriptButton_Click);
      // 
      // CancelDebuggingButton
      // 
      this.CancelDebuggingButton.Location = new System.Drawing.Point(15, 235);
      this.CancelDebuggingButton.Name = "CancelDebuggingButton";
      this.CancelDebuggingButton.Size = new System.Drawing.Size(282, 23);
      this.CancelDebuggingButton.TabIndex = 5;
      this.CancelDebuggingButton.Text = "Cancel";
      this.CancelDebuggingButton.UseVisualStyleBackColor = true;
      this.CancelDebuggingButton.Click += new System.EventHandler(this.CancelDebuggingButton_Click);
      // 
      // DebuggerStoredProceduresNotFoundForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(434, 272);
      this.Controls.Add(this.CancelDebuggingButton);
      this.Controls.Add(this.GenerateScriptButton);
      this.Controls.Add(this.CreateProceduresButton);
      this.Controls.Add(this.ActionLabel);
      this.Controls.Add(this.SPList);
      this.Controls.Add(this.SPListLabel);
      this.Name = "DebuggerStoredProceduresNotFoundForm";
      this.Text = "Start Debugging";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label SPListLabel;
    private System.Windows.Forms.ListBox SPList;
    private System.Windows.Forms.Label ActionLabel;
    private System.Windows.Forms.Button CreateProceduresButton;
    private System.Windows.Forms.Button GenerateScriptButton;
    private System.Windows.Forms.Button CancelDebuggingButton;
  }
}
