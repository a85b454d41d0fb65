using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Property;

namespace IBM.Data.Tools.GUI.Widgets
{
	/// <summary>
	/// Widget for editing the formula text of a table column.
	/// </summary>
	public class TextEditorWidget : IBMVSWidgetManager
	{
	
		public System.Windows.Forms.TextBox txtEditor;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private TableColumnProperties tidx;

		
		public TextEditorWidget() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set after InitializeComponent so the root tag name is in place before the XML model
			// is built.
			this.XMLManagerRootTagName = "TEXT_EDITOR_ROOT";
		}
		
		public TableColumnProperties ContainedProperties
		{
			get
			{
				return this.tidx;
			}
			set
			{			
				tidx = value;
				// Assumes a non-null value: the formula is read at once. Setting the text here
				// does not write back; only leaving the box copies it to Formula.
				txtEditor.Text = tidx.Formula;
			}

		}

		protected override void InitializeTheMasterDomModel(string xPath)
		{
			// Creates an empty section; ToXML and FromXML put nothing into it.
			this.CreateAndAppendNode("TEXT_CONTENTS", null);
		}

	  
		public override void ToXML()
		{
			Debug.Assert(this.MasterModelDOM != null, "Have not initialized the Master XML DOM");        
		}

		public override void FromXML()
		{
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
			this.txtEditor = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtEditor
			// 
			this.txtEditor.AutoSize = false;
			this.txtEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtEditor.Location = new System.Drawing.Point(0, 0);
			this.txtEditor.Multiline = true;
			this.txtEditor.Name = "txtEditor";
			this.txtEditor.Size = new System.Drawing.Size(246, 79);
			this.txtEditor.TabIndex = 0;
			this.txtEditor.Leave += new System.EventHandler(this.txtEditor_Leave);
			this.txtEditor.TextChanged += new System.EventHandler(this.txtEditor_TextChanged);
			// 
			// TextEditorWidget
			// 
			this.Controls.Add(this.txtEditor);
			this.Name = "TextEditorWidget";
			this.Size = new System.Drawing.Size(246, 79);
			this.ResumeLayout(false);

		}
		#endregion

		private void txtEditor_TextChanged(object sender, System.EventArgs e)
		{

		}

		private void txtEditor_Leave(object sender, System.EventArgs e)
		{
			// Throws if the box loses focus before ContainedProperties has been set, since tidx is
			// still null. Edits reach the column only when focus leaves the box.
			tidx.Formula = txtEditor.Text;
		}


	}
}
