using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Debugger
{
	/// <summary>
	/// Control that shows the current debugger task and lets the user cancel it
	/// </summary>
	[ComVisible( false )]
	public class DebuggerTaskStatusWindowControl : UserControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DebuggerTaskStatusWindowControl()
		{
			// The designer text is replaced at once by resource strings, and the button starts
			// disabled until a task reports that it can be cancelled.
			InitializeComponent();

			currentTask.Text = (string)ResourceIDs.TaskStatusNoTaskDescription;
			cancelButton.Text = (string)ResourceIDs.TaskStatusCancelButtonLabel;
			cancelButton.Enabled = false;

			_CNLS.SetControlsImeModeProperty(this);
			UserSettingsUtil.setFontForControl(this);
		} // constructor

		/// <summary>
		/// Gets or sets the description of the current task
		/// </summary>
		public string TaskDescription
		{
			get
			{
				// The getter marshals to the UI thread and refreshes the cached fields from the
				// controls first, so it returns what is on screen rather than the last value set.
				this.Invoke(new MethodInvoker(getValues));

				lock (m_lock)
				{
					return m_description;
				}
			} // get

			set
			{
				// The field is written under the lock before marshalling, because setValues on the
				// UI thread reads it under the same lock.
				lock (m_lock)
				{
					m_description = value;
				}

				// Invoke blocks until the control is updated. It needs a created window handle, so
				// this must not be called before the control is shown.
				this.Invoke(new MethodInvoker(setValues));
			} // set
		} // TaskDescription

		/// <summary>
		/// Gets or sets whether the current task can be cancelled
		/// </summary>
		public bool CanCancel
		{
			get
			{
				this.Invoke(new MethodInvoker(getValues));

				lock (m_lock)
				{
					return m_canCancel;
				}
			} // get

			set
			{
				lock (m_lock)
				{
					m_canCancel = value;
				}

				// This has the same ordering as TaskDescription: store under the lock, then push
				// to the controls on the UI thread.
				this.Invoke(new MethodInvoker(setValues));
			} // set
		} // CanCancel

		/// <summary>
		/// Raised when the user presses the cancel button
		/// </summary>
		public event EventHandler Cancelled;

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// The event is null when no handler has been attached.
			if (Cancelled != null)
			{
				Cancelled(this, new EventArgs());
			}
		}

		/// <summary>
		/// Reads the values from the controls
		/// </summary>
		private void getValues()
		{
			lock (m_lock)
			{
				m_description = currentTask.Text;
				m_canCancel = cancelButton.Enabled;
			}
		}

		/// <summary>
		/// Writes the values to the controls
		/// </summary>
		private void setValues()
		{
			lock (m_lock)
			{
				currentTask.Text = m_description;
				cancelButton.Enabled = m_canCancel;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.currentTask = new Label();
			this.cancelButton = new Button();
			this.SuspendLayout();
			// 
			// currentTask
			// 
			this.currentTask.AutoSize = true;
			this.currentTask.Location = new Point(12, 11);
			this.currentTask.Name = "currentTask";
			this.currentTask.Size = new Size(92, 13);
			this.currentTask.TabIndex = 0;
			this.currentTask.Text = "No debugger task";
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new Point(13, 34);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(90, 28);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			// 
			// DebuggerTaskStatusWindowControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.currentTask);
			this.Name = "DebuggerTaskStatusWindowControl";
			this.Size = new Size(504, 150);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private bool m_canCancel;
		private IContainer components;
		private Label currentTask;
		private Button cancelButton;
		private string m_description = "";
		private object m_lock = new object();
	} // DebuggerTaskStatusWindowControl
} // IBM.Data.Tools.Debugger
