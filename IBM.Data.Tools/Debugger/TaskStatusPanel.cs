/*
 * A user control with a status label and a cancel button, whose values callers read and write
 * through cached fields guarded by _syncRoot. Setters store the value under the lock, then Invoke
 * SetData to copy both cached fields onto the controls on the control's own thread. Getters first
 * Invoke GetData to refresh the cache from the controls, then return the cached value. Clicking
 * the button raises the handlers added through StatusChanged.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Debugger {
  [System.Runtime.InteropServices.ComVisible(false)]
  public class TaskStatusPanel : UserControl {
    private EventHandler _cancelButtonClicked;
    private string _taskStatusText = "";
    private bool _isCancelEnabled;
    private object _syncRoot = new object();
    private System.ComponentModel.IContainer components = null;
    private Label _taskStatusLabel;
    private Button _cancelButton;

    public TaskStatusPanel() {
      InitializeComponent();
      _taskStatusLabel.Text = ResourceIDs.TaskStatusNoTaskDescription;
      _cancelButton.Text = ResourceIDs.TaskStatusCancelButtonLabel;
      // The button stays disabled until a caller sets CancelEnabled.
      _cancelButton.Enabled = false;

      ControlThemer.a(this);
      ControlInitializer.a(this);
    }

    public string Description {
      get {
        // Invoke blocks until GetData has run on the control's thread, so the value returned
        // reflects the label at the time of the call.
        this.Invoke(new MethodInvoker(GetData));
        lock (_syncRoot) {
          return _taskStatusText; 
        }
      }
      set {
        lock (_syncRoot) {
          _taskStatusText = value; 
        }
        // SetData pushes both cached values, so setting Description also reapplies the last cached
        // CancelEnabled value.
        this.Invoke(new MethodInvoker(SetData));
      }
    }

    public bool CancelEnabled {
      get {
        this.Invoke(new MethodInvoker(GetData));
        lock (_syncRoot) {
          return _isCancelEnabled; 
        }
      }
      set {
        lock (_syncRoot) {
          _isCancelEnabled = value; 
        }
        this.Invoke(new MethodInvoker(SetData));
      }
    }

    private void _cancelButton_Click(object sender, EventArgs e) {
      if(this._cancelButtonClicked != null) this._cancelButtonClicked(this, new EventArgs());
    }

    /// <summary>
    /// Handlers are kept in a private delegate field that _cancelButton_Click raises with this
    /// panel as sender.
    /// </summary>
    public event EventHandler StatusChanged {
      add { _cancelButtonClicked += value; }
      remove { _cancelButtonClicked -= value; }
    }

    private void GetData() {
      lock (_syncRoot) {
        _taskStatusText = this._taskStatusLabel.Text;
        _isCancelEnabled = this._cancelButton.Enabled;
      }
    }

    private void SetData() {
      lock (_syncRoot) {
        _taskStatusLabel.Text = _taskStatusText;
        _cancelButton.Enabled = _isCancelEnabled;
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this._taskStatusLabel = new System.Windows.Forms.Label();
      this._cancelButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // _taskStatusLabel
      // 
      this._taskStatusLabel.AutoSize = true;
      this._taskStatusLabel.Location = new System.Drawing.Point(12, 11);
      this._taskStatusLabel.Name = "_taskStatusLabel";
      this._taskStatusLabel.Size = new System.Drawing.Size(92, 13);
      this._taskStatusLabel.TabIndex = 0;
      this._taskStatusLabel.Text = "";
      // 
      // _cancelButton
      // 
      this._cancelButton.Location = new System.Drawing.Point(13, 34);
      this._cancelButton.Name = "_cancelButton";
      this._cancelButton.Size = new System.Drawing.Size(90, 28);
      this._cancelButton.TabIndex = 1;
      this._cancelButton.Text = "";
      this._cancelButton.UseVisualStyleBackColor = true;
      this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
      // 
      // TaskStatusPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._cancelButton);
      this.Controls.Add(this._taskStatusLabel);
      this.Name = "TaskStatusPanel";
      this.Size = new System.Drawing.Size(504, 150);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
