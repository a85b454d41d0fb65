namespace IBM.Data.Tools.Widgets
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using IBM.Data.Tools;
	using IBM.Data.Tools.Utilities.Common;
		
	/// <summary>
	/// Summary description for sqlValidationResult.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
	public class sqlValidationResult : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Panel txtPanel;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		ToolTip closeButtonTextTip = new ToolTip();
		private System.Windows.Forms.RichTextBox richTexBox;
		private System.Windows.Forms.CheckBox wordWrapCheckBox1;

		public sqlValidationResult(string valid_result)
		{
			InitializeComponent();
			this.InitializeNLS();
			setResult(valid_result);
			StartPosition = FormStartPosition.CenterScreen;										
			ResumeLayout(false);
		}

		/// <summary>
		/// Initializes all NLS Strings
		/// </summary>
		private void InitializeNLS()			
		{
			this.Text = CNLS.loadString("SQL_VALIDATION_SUCCESS_TITLE"); 
			this.btnClose.Text = CNLS.loadString("CLOSE");
			closeButtonTextTip.SetToolTip(this.btnClose,CNLS.loadString("CLOSE"));
		}
		
		
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
			Dispose();
		}
		
		private void setResult(string valid_result)
		{	// try to clean up the resulting string as the C# Statement Analysis does not return those nice newlines
			try
			{
				WriteTextToRichTextBox(valid_result);				
								richTexBox.UseWaitCursor = false;			
			}
			catch
			{
			}
			return;
		}


		private void WriteTextToRichTextBox(string valid_result)
		{
			int posStart= 0;
			int posEnd = 0;
		
			string delimit = "______________________________________________________________________________";

			try
			{
				richTexBox.SelectionColor = Color.Black;
				richTexBox.SelectedText = delimit + "\r\n\r\n";

				do
				{

				posStart = valid_result.IndexOf("SQL Validation:");
				if (posStart == -1)
				{
					break;
				}
				posEnd = valid_result.IndexOf(delimit, posStart);
				if (posEnd == -1)
				{
					posEnd = valid_result.Length;
				}
												
				// Get the string starting with "SQL Validation:"					
					string partOfString = valid_result.Substring(posStart, posEnd - posStart);

				// Cut out that partial string from the main string (will contain remainder after finished with partial)
					valid_result = posEnd < valid_result.Length ? valid_result.Substring(posEnd + delimit.Length) : "";

					if (partOfString.IndexOf("SQL statement validation passed successfully")== -1)
					{
						richTexBox.SelectionColor = Color.Red;
					}
					else
					{
						richTexBox.SelectionColor = Color.Green;
					}

				// Make sure that the 4 underscores chararacters do not appear
					partOfString = partOfString.Replace("____","");
					richTexBox.SelectedText = partOfString + "\r\n";
					richTexBox.SelectionColor = Color.Black;

				// Display the delimiter
					richTexBox.SelectedText = delimit + "\r\n\r\n";
				} while (posStart > -1);
			}
			catch(Exception _) 
			{
				return;
			}
		}

		private void wordWrapCheckBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			richTexBox.WordWrap = wordWrapCheckBox1.Checked;
		}

				
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				closeButtonTextTip.Dispose();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainPanel = new System.Windows.Forms.Panel();
			this.txtPanel = new System.Windows.Forms.Panel();
			this.richTexBox = new System.Windows.Forms.RichTextBox();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.btnClose = new System.Windows.Forms.Button();
			this.wordWrapCheckBox1 = new System.Windows.Forms.CheckBox();
			this.mainPanel.SuspendLayout();
			this.txtPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainPanel
			// 
			this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.mainPanel.Controls.Add(this.txtPanel);
			this.mainPanel.Controls.Add(this.bottomPanel);
			this.mainPanel.Location = new System.Drawing.Point(2, 2);
			this.mainPanel.Margin = new System.Windows.Forms.Padding(2);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(660, 364);
			this.mainPanel.TabIndex = 0;
			// 
			// txtPanel
			// 
			this.txtPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.txtPanel.AutoScroll = true;
			this.txtPanel.Controls.Add(this.richTexBox);
			this.txtPanel.Location = new System.Drawing.Point(3, 2);
			this.txtPanel.Margin = new System.Windows.Forms.Padding(2);
			this.txtPanel.Name = "txtPanel";
			this.txtPanel.Size = new System.Drawing.Size(655, 314);
			this.txtPanel.TabIndex = 1;
			// 
			// richTexBox
			// 
			this.richTexBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.richTexBox.BackColor = System.Drawing.SystemColors.Window;
			this.richTexBox.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.richTexBox.Location = new System.Drawing.Point(0, 0);
			this.richTexBox.Margin = new System.Windows.Forms.Padding(2);
			this.richTexBox.Name = "richTexBox";
			this.richTexBox.ReadOnly = true;
			this.richTexBox.Size = new System.Drawing.Size(653, 310);
			this.richTexBox.TabIndex = 3;
			this.richTexBox.Text = "";
			// 
			// bottomPanel
			// 
			this.bottomPanel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.bottomPanel.Controls.Add(this.wordWrapCheckBox1);
			this.bottomPanel.Controls.Add(this.btnClose);
			this.bottomPanel.Location = new System.Drawing.Point(3, 321);
			this.bottomPanel.Margin = new System.Windows.Forms.Padding(2);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(655, 41);
			this.bottomPanel.TabIndex = 0;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.btnClose.Location = new System.Drawing.Point(566, 11);
			this.btnClose.Margin = new System.Windows.Forms.Padding(2);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(82, 24);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// wordWrapCheckBox1
			// 
			this.wordWrapCheckBox1.AutoSize = true;
			this.wordWrapCheckBox1.Checked = true;
			this.wordWrapCheckBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.wordWrapCheckBox1.Location = new System.Drawing.Point(8, 11);
			this.wordWrapCheckBox1.Name = "wordWrapCheckBox1";
			this.wordWrapCheckBox1.Size = new System.Drawing.Size(81, 17);
			this.wordWrapCheckBox1.TabIndex = 1;
			this.wordWrapCheckBox1.Text = "Word Wrap";
			this.wordWrapCheckBox1.UseVisualStyleBackColor = true;
			this.wordWrapCheckBox1.CheckedChanged += new System.EventHandler(this.wordWrapCheckBox1_CheckedChanged);
			// 
			// sqlValidationResult
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(662, 366);
			this.Controls.Add(this.mainPanel);
			this.Margin = new System.Windows.Forms.Padding(2);			
			this.Name = "sqlValidationResult";
			this.ShowIcon = false;
			this.Text = "SQL Validation";
			this.mainPanel.ResumeLayout(false);
			this.txtPanel.ResumeLayout(false);
			this.bottomPanel.ResumeLayout(false);
			this.bottomPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
