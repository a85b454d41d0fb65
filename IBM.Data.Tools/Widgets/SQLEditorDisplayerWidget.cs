/*
 * Shows SQL text read-only in a user control that is filled completely by a syntax-editor
 * displayer control. The designer code sets ReadOnlyMode to false, and the constructor then sets
 * it to true after InitializeComponent, so the control ends up read-only. SetText is the only way
 * to change what is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Widgets
{
	/// <summary>
	/// The fixed Guid attribute gives this type a stable COM identity.
	/// </summary>
	[Guid("F0145B33-2318-4f97-B878-F11E9406E899")]
	public class SQLEditorDisplayerWidget : IBMVSWidgetManager
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IBM.Data.Tools.GUI.Designers.IBMVSSQLDisplayerControl ibmvssqlDisplayerControl1;
		private System.ComponentModel.IContainer components;

		public SQLEditorDisplayerWidget()
		{
			InitializeComponent();
			this.ibmvssqlDisplayerControl1.ReadOnlyMode = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ibmvssqlDisplayerControl1 = new IBM.Data.Tools.GUI.Designers.IBMVSSQLDisplayerControl();
			this.SuspendLayout();
			// 
			// ibmvssqlDisplayerControl1
			// 
			this.ibmvssqlDisplayerControl1.AcceptsTab = false;
			this.ibmvssqlDisplayerControl1.AutoScroll = true;
			this.ibmvssqlDisplayerControl1.AutoSize = true;
			this.ibmvssqlDisplayerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ibmvssqlDisplayerControl1.Font = new System.Drawing.Font("Arial", 8.25F);
			this.ibmvssqlDisplayerControl1.IndicatorMarginVisible = false;
			this.ibmvssqlDisplayerControl1.IndicatorMarginWidth = 0;
			this.ibmvssqlDisplayerControl1.Location = new System.Drawing.Point(0, 0);
			this.ibmvssqlDisplayerControl1.Name = "ibmvssqlDisplayerControl1";
			this.ibmvssqlDisplayerControl1.ReadOnlyMode = false;
			((ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer)this.ibmvssqlDisplayerControl1.Renderer).TextAreaBackgroundFill = new ActiproSoftware.Drawing.SolidColorBackgroundFill(System.Drawing.Color.White);
			this.ibmvssqlDisplayerControl1.SelectionMarginWidth = 0;
			this.ibmvssqlDisplayerControl1.Size = new System.Drawing.Size(548, 268);
			this.ibmvssqlDisplayerControl1.TabIndex = 0;
			this.ibmvssqlDisplayerControl1.WordWrap = ActiproSoftware.SyntaxEditor.WordWrapType.AtCharacterWithDelimiter;
			// 
			// SQLEditorDisplayerWidget
			// 
			this.Controls.Add(this.ibmvssqlDisplayerControl1);
			this.Name = "SQLEditorDisplayerWidget";
			this.Size = new System.Drawing.Size(548, 268);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Replaces all of the displayed text with the given string.
		/// </summary>
		public void SetText(string text)
		{
			this.ibmvssqlDisplayerControl1.Text = text;
		}

	}
}
