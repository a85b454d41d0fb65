/*
 * Adds two icon buttons for adding and removing items to the base list box control.
 * InitializeComponent loads their images, layout and visibility from this class's resources, and
 * also moves the base adder and remover buttons and sets whether they show. The constructor must
 * call it first, because it then overwrites the icons' accessible text with localized strings from
 * CNLS. Clicks and key releases on the icons run the base handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// Summary description for IBMVSListBoxSmallButtons.
	/// </summary>
	public class IBMVSListBoxSmallButtons : IBMVSNetListBox
	{
		/// <summary>
		/// Public so that containing forms can reach it. SetTheRemoveEnability drives its Enabled
		/// state.
		/// </summary>
		public System.Windows.Forms.Button RemoveButtonIcon;
		public System.Windows.Forms.Button AddButtonIcon;
		
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Runs after InitializeComponent so the localized accessible descriptions replace the ones
		/// read from resources.
		/// </summary>
		public IBMVSListBoxSmallButtons()
		{
			InitializeComponent();
			AddButtonIcon.AccessibleDescription=CNLS.loadString("CTL_ADD_BTN_LBL_TEXT");
			// The name copies the description, so both accessible properties carry the same
			// localized text.
			AddButtonIcon.AccessibleName=AddButtonIcon.AccessibleDescription;
			RemoveButtonIcon.AccessibleDescription=CNLS.loadString("CTL_REMOVE_BTN_LBL_TEXT");
			RemoveButtonIcon.AccessibleName=RemoveButtonIcon.AccessibleDescription;
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			// Runs after the owned components are disposed, for both true and false disposing.
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSListBoxSmallButtons));
			this.RemoveButtonIcon = new System.Windows.Forms.Button();
			this.AddButtonIcon = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_IBMVSListBox
			// 
			this.m_IBMVSListBox.ItemHeight = ((int)(resources.GetObject("m_IBMVSListBox.ItemHeight")));
			this.m_IBMVSListBox.Name = "m_IBMVSListBox";
			this.m_IBMVSListBox.Size = ((System.Drawing.Size)(resources.GetObject("m_IBMVSListBox.Size")));
			// 
			// ItemMoveDownButton
			// 
			this.ItemMoveDownButton.Name = "ItemMoveDownButton";
			// 
			// ItemMoveUpButton
			// 
			this.ItemMoveUpButton.Name = "ItemMoveUpButton";
			// 
			// ListBoxItemRemoverButton
			// 
			this.ListBoxItemRemoverButton.Location = ((System.Drawing.Point)(resources.GetObject("ListBoxItemRemoverButton.Location")));
			this.ListBoxItemRemoverButton.Name = "ListBoxItemRemoverButton";
			this.ListBoxItemRemoverButton.Visible = ((bool)(resources.GetObject("ListBoxItemRemoverButton.Visible")));
			// 
			// ListBoxItemAdderButton
			// 
			this.ListBoxItemAdderButton.Location = ((System.Drawing.Point)(resources.GetObject("ListBoxItemAdderButton.Location")));
			this.ListBoxItemAdderButton.Name = "ListBoxItemAdderButton";
			this.ListBoxItemAdderButton.Visible = ((bool)(resources.GetObject("ListBoxItemAdderButton.Visible")));
			// 
			// RemoveButtonIcon
			// 
			this.RemoveButtonIcon.AccessibleDescription = resources.GetString("RemoveButtonIcon.AccessibleDescription");
			this.RemoveButtonIcon.AccessibleName = resources.GetString("RemoveButtonIcon.AccessibleName");
			this.RemoveButtonIcon.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RemoveButtonIcon.Anchor")));
			this.RemoveButtonIcon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RemoveButtonIcon.BackgroundImage")));
			this.RemoveButtonIcon.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RemoveButtonIcon.Dock")));
			this.RemoveButtonIcon.Enabled = ((bool)(resources.GetObject("RemoveButtonIcon.Enabled")));
			this.RemoveButtonIcon.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RemoveButtonIcon.FlatStyle")));
			this.RemoveButtonIcon.Font = ((System.Drawing.Font)(resources.GetObject("RemoveButtonIcon.Font")));
			this.RemoveButtonIcon.Image = ((System.Drawing.Image)(resources.GetObject("RemoveButtonIcon.Image")));
			this.RemoveButtonIcon.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RemoveButtonIcon.ImageAlign")));
			this.RemoveButtonIcon.ImageIndex = ((int)(resources.GetObject("RemoveButtonIcon.ImageIndex")));
			this.RemoveButtonIcon.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RemoveButtonIcon.ImeMode")));
			this.RemoveButtonIcon.Location = ((System.Drawing.Point)(resources.GetObject("RemoveButtonIcon.Location")));
			this.RemoveButtonIcon.Name = "RemoveButtonIcon";
			this.RemoveButtonIcon.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RemoveButtonIcon.RightToLeft")));
			this.RemoveButtonIcon.Size = ((System.Drawing.Size)(resources.GetObject("RemoveButtonIcon.Size")));
			this.RemoveButtonIcon.TabIndex = ((int)(resources.GetObject("RemoveButtonIcon.TabIndex")));
			this.RemoveButtonIcon.Text = resources.GetString("RemoveButtonIcon.Text");
			this.RemoveButtonIcon.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RemoveButtonIcon.TextAlign")));
			this.RemoveButtonIcon.Visible = ((bool)(resources.GetObject("RemoveButtonIcon.Visible")));
			this.RemoveButtonIcon.Click += new System.EventHandler(this.RemoveButtonIcon_Click);
			this.RemoveButtonIcon.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RemoveButtonIcon_KeyUp);
			// 
			// AddButtonIcon
			// 
			this.AddButtonIcon.AccessibleDescription = resources.GetString("AddButtonIcon.AccessibleDescription");
			this.AddButtonIcon.AccessibleName = resources.GetString("AddButtonIcon.AccessibleName");
			this.AddButtonIcon.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("AddButtonIcon.Anchor")));
			this.AddButtonIcon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("AddButtonIcon.BackgroundImage")));
			this.AddButtonIcon.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("AddButtonIcon.Dock")));
			this.AddButtonIcon.Enabled = ((bool)(resources.GetObject("AddButtonIcon.Enabled")));
			this.AddButtonIcon.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("AddButtonIcon.FlatStyle")));
			this.AddButtonIcon.Font = ((System.Drawing.Font)(resources.GetObject("AddButtonIcon.Font")));
			this.AddButtonIcon.Image = ((System.Drawing.Image)(resources.GetObject("AddButtonIcon.Image")));
			this.AddButtonIcon.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("AddButtonIcon.ImageAlign")));
			this.AddButtonIcon.ImageIndex = ((int)(resources.GetObject("AddButtonIcon.ImageIndex")));
			this.AddButtonIcon.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("AddButtonIcon.ImeMode")));
			this.AddButtonIcon.Location = ((System.Drawing.Point)(resources.GetObject("AddButtonIcon.Location")));
			this.AddButtonIcon.Name = "AddButtonIcon";
			this.AddButtonIcon.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("AddButtonIcon.RightToLeft")));
			this.AddButtonIcon.Size = ((System.Drawing.Size)(resources.GetObject("AddButtonIcon.Size")));
			this.AddButtonIcon.TabIndex = ((int)(resources.GetObject("AddButtonIcon.TabIndex")));
			this.AddButtonIcon.Text = resources.GetString("AddButtonIcon.Text");
			this.AddButtonIcon.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("AddButtonIcon.TextAlign")));
			this.AddButtonIcon.Visible = ((bool)(resources.GetObject("AddButtonIcon.Visible")));
			this.AddButtonIcon.Click += new System.EventHandler(this.AddButtonIcon_Click);
			this.AddButtonIcon.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AddButtonIcon_KeyUp);
			// 
			// IBMVSListBoxSmallButtons
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.RemoveButtonIcon);
			this.Controls.Add(this.AddButtonIcon);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "IBMVSListBoxSmallButtons";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.ListBoxItemAdderButton, 0);
			this.Controls.SetChildIndex(this.ListBoxItemRemoverButton, 0);
			this.Controls.SetChildIndex(this.ItemMoveUpButton, 0);
			this.Controls.SetChildIndex(this.ItemMoveDownButton, 0);
			this.Controls.SetChildIndex(this.m_IBMVSListBox, 0);
			this.Controls.SetChildIndex(this.AddButtonIcon, 0);
			this.Controls.SetChildIndex(this.RemoveButtonIcon, 0);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The icon buttons forward to the base adder and remover handlers, so both button pairs
		/// behave the same.
		/// </summary>
		private void AddButtonIcon_Click(object sender, System.EventArgs e)
		{
			ListBoxItemAdderButton_Click(sender,e);			
		}

		/// <summary>
		/// Key releases on either icon button go to the list box key handler, as if the list had
		/// focus.
		/// </summary>
		private void AddButtonIcon_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            m_IBMVSListBox_KeyUp(sender,e);
		}

		private void RemoveButtonIcon_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            m_IBMVSListBox_KeyUp(sender,e);
		}

		private void RemoveButtonIcon_Click(object sender, System.EventArgs e)
		{
			// The sender passed on is the icon button, not the base remover button.
			ListBoxItemRemoverButton_Click(sender,e);
		}

		/// <summary>
		/// Only the small remove icon changes state; the base implementation is not called.
		/// </summary>
		protected override void SetTheRemoveEnability(bool enable)
		{
			RemoveButtonIcon.Enabled=enable;
		}
	}
}
