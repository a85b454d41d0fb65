/*
 * Shows a wizard's summary as a two-column list of setting and value rows, with a button that
 * displays generated code in a highlighted message dialog. Callers fill the list row by row or
 * from a flat array of pairs, and may bracket bulk adds with BeginUpdate and EndUpdate. The code
 * is not stored here: each click asks the subscribers of OnShowGeneratedCodeButtonClick for it.
 * InitializeTheChildren empties the list and sizes the columns, and NLSize replaces the designer
 * texts with localized strings.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing.Design;

using System.Drawing;
using System.Windows.Forms;

using EnvDTE;
using Microsoft.VisualStudio.Data;

using System.Collections.Generic;
using IBM.Data.Tools.GUI.Designers;
using System.Windows.Forms.Design;
using CommonUtil = IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// Summary description for IBMVSSummaryPageWidget.
	/// </summary>
	public class IBMVSSummaryPageWidget : IBMVSBaseUIWidget
	{	
		/// <summary>
		/// A handler returns the code to display and may fill the dialog title and the status bar
		/// object name through the ref parameters, which start as empty strings.
		/// </summary>
		public delegate string IBMVSWizShowGenBtnClickEventHandler (object sender, ref string title, ref string statusBarObjectName);
		private string m_titleForShowGeneratedCodeDlg;
		public string TitleForShowGeneratedCodeDlg
		{
			get { return m_titleForShowGeneratedCodeDlg;}
			// A null assignment is stored as "...", and InitializeTheChildren assigns null to
			// reset the title to that placeholder.
			set
			{
				if (value == null)
					value = "...";
				m_titleForShowGeneratedCodeDlg = value;
			}
		}

		public event IBMVSWizShowGenBtnClickEventHandler OnShowGeneratedCodeButtonClick;

		public ListView summaryListView;
		private System.Windows.Forms.ColumnHeader settingColumnHeader;
		private System.Windows.Forms.ColumnHeader valueColumnHeader;
		private System.Windows.Forms.Button showGeneratedCodebutton;
		private System.ComponentModel.Container components = null;

		public IBMVSSummaryPageWidget()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Handed to the code dialog as extra keywords to highlight, since the click handler turns
		/// colouring on.
		/// </summary>
		public static string[] SPUDFKeyWords = {
			"ACCESS","ATOMIC","BEGIN","CALLER","CLOSE","COLLID",
			"COMMENT","CURSOR","DATA","DECLARE","DYNAMIC","END","ENVIRONMENT",
			"EXECUTE","EXIT","FUNCTION","HANDLER","INOUT","IN","LANGUAGE",
			"NOTES","OPEN","OPTIONS","OUT","PRIVILAGES","PROCEDURE",
			"PUBLIC","RESIDENT","RESULT","RETURN","RETURNS","RUN",
			"SETS","SPECIFIC","SQL","SQLEXCEPTION","STAY","PROCEDURE",
			"WLM","JAVA","DOTNET", "PARAMETER", "STYLE","NO","DBINFO",
			"FENCED", "MODIFIES", "PROGRAM","TYPE","SUB","EXTERNAL","NAME",
			"ByRef","ByValue","AS", "READS", "CONTAINS"
		};
		/// <summary>
		/// Handed to the code dialog as its GrayedOutCode list, next to the keyword list.
		/// </summary>
		public static string[] GrayedOutCode = {
											
											   "-- <ScriptOptions"
											   };

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSSummaryPageWidget));
			this.summaryListView = new System.Windows.Forms.ListView();
			this.settingColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.valueColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.showGeneratedCodebutton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// summaryListView
			// 
			this.summaryListView.AccessibleDescription = resources.GetString("summaryListView.AccessibleDescription");
			this.summaryListView.AccessibleName = resources.GetString("summaryListView.AccessibleName");
			this.summaryListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("summaryListView.Alignment")));
			this.summaryListView.AllowColumnReorder = true;
			this.summaryListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("summaryListView.Anchor")));
			this.summaryListView.BackColor = System.Drawing.SystemColors.Info;
			this.summaryListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("summaryListView.BackgroundImage")));
			this.summaryListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.settingColumnHeader,
																							   this.valueColumnHeader});
			this.summaryListView.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.summaryListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("summaryListView.Dock")));
			this.summaryListView.Enabled = ((bool)(resources.GetObject("summaryListView.Enabled")));
			this.summaryListView.Font = ((System.Drawing.Font)(resources.GetObject("summaryListView.Font")));
			this.summaryListView.GridLines = true;
			this.summaryListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.summaryListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("summaryListView.ImeMode")));
			this.summaryListView.LabelWrap = ((bool)(resources.GetObject("summaryListView.LabelWrap")));
			this.summaryListView.Location = ((System.Drawing.Point)(resources.GetObject("summaryListView.Location")));
			this.summaryListView.MultiSelect = false;
			this.summaryListView.Name = "summaryListView";
			this.summaryListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("summaryListView.RightToLeft")));
			this.summaryListView.Size = ((System.Drawing.Size)(resources.GetObject("summaryListView.Size")));
			this.summaryListView.TabIndex = ((int)(resources.GetObject("summaryListView.TabIndex")));
			this.summaryListView.Text = resources.GetString("summaryListView.Text");
			this.summaryListView.View = System.Windows.Forms.View.Details;
			this.summaryListView.Visible = ((bool)(resources.GetObject("summaryListView.Visible")));
			// 
			// settingColumnHeader
			// 
			this.settingColumnHeader.Text = resources.GetString("settingColumnHeader.Text");
			this.settingColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("settingColumnHeader.TextAlign")));
			this.settingColumnHeader.Width = ((int)(resources.GetObject("settingColumnHeader.Width")));
			// 
			// valueColumnHeader
			// 
			this.valueColumnHeader.Text = resources.GetString("valueColumnHeader.Text");
			this.valueColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("valueColumnHeader.TextAlign")));
			this.valueColumnHeader.Width = ((int)(resources.GetObject("valueColumnHeader.Width")));
			// 
			// showGeneratedCodebutton
			// 
			this.showGeneratedCodebutton.AccessibleDescription = resources.GetString("showGeneratedCodebutton.AccessibleDescription");
			this.showGeneratedCodebutton.AccessibleName = resources.GetString("showGeneratedCodebutton.AccessibleName");
			this.showGeneratedCodebutton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("showGeneratedCodebutton.Anchor")));
			this.showGeneratedCodebutton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("showGeneratedCodebutton.BackgroundImage")));
			this.showGeneratedCodebutton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("showGeneratedCodebutton.Dock")));
			this.showGeneratedCodebutton.Enabled = ((bool)(resources.GetObject("showGeneratedCodebutton.Enabled")));
			this.showGeneratedCodebutton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("showGeneratedCodebutton.FlatStyle")));
			this.showGeneratedCodebutton.Font = ((System.Drawing.Font)(resources.GetObject("showGeneratedCodebutton.Font")));
			this.showGeneratedCodebutton.Image = ((System.Drawing.Image)(resources.GetObject("showGeneratedCodebutton.Image")));
			this.showGeneratedCodebutton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("showGeneratedCodebutton.ImageAlign")));
			this.showGeneratedCodebutton.ImageIndex = ((int)(resources.GetObject("showGeneratedCodebutton.ImageIndex")));
			this.showGeneratedCodebutton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("showGeneratedCodebutton.ImeMode")));
			this.showGeneratedCodebutton.Location = ((System.Drawing.Point)(resources.GetObject("showGeneratedCodebutton.Location")));
			this.showGeneratedCodebutton.Name = "showGeneratedCodebutton";
			this.showGeneratedCodebutton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("showGeneratedCodebutton.RightToLeft")));
			this.showGeneratedCodebutton.Size = ((System.Drawing.Size)(resources.GetObject("showGeneratedCodebutton.Size")));
			this.showGeneratedCodebutton.TabIndex = ((int)(resources.GetObject("showGeneratedCodebutton.TabIndex")));
			this.showGeneratedCodebutton.Text = resources.GetString("showGeneratedCodebutton.Text");
			this.showGeneratedCodebutton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("showGeneratedCodebutton.TextAlign")));
			this.showGeneratedCodebutton.Visible = ((bool)(resources.GetObject("showGeneratedCodebutton.Visible")));
			this.showGeneratedCodebutton.Click += new System.EventHandler(this.showGeneratedCodebutton_Click);
			// 
			// IBMVSSummaryPageWidget
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.showGeneratedCodebutton);
			this.Controls.Add(this.summaryListView);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "IBMVSSummaryPageWidget";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}
		#endregion
		//=============================================================
		private void showGeneratedCodebutton_Click( System.Object sender, System.EventArgs e)
		{
			// With no subscriber the click does nothing, not even a cursor change.
			if ( OnShowGeneratedCodeButtonClick == null)
				return;

			Cursor saveCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			string title = "";  
			string statusBarObjectName = "";  

			// If several handlers are attached, the ref strings pass from one handler to the next
			// and the returned code is the last handler's.
			string generatedCode = OnShowGeneratedCodeButtonClick(this, ref title, ref statusBarObjectName);

			// A null or blank title from the handler falls back to "...", so "  " becomes "...".
			if ( title == null || title.Trim().Length == 0)
				title = "...";

            IBMVSNetMessageBox dlg = new IBMVSNetMessageBox();
            dlg.MakeITColorfull = true;
            dlg.UserDefinedKeyWords = SPUDFKeyWords;
            dlg.GrayedOutCode = GrayedOutCode;	
            dlg.Message = generatedCode;
			dlg.OKButtonText = CommonUtil.CNLS.loadString("SP_WIZ_OK");
			dlg.MsgTitle = title;
			string uname = System.Environment.UserName;
            
			// The object name, the current Windows user name and a timestamp are passed to the
			// localized status message in this order.
			string[] mparams = {statusBarObjectName, uname, db2vcxml.DiscoveryUtil.getCurrentTimeStamp()};
			dlg.StatusBarMessage.Text= CommonUtil.CNLS.loadString("WZ_SP_STATUS_MSG_GENERATED_CODE", mparams);
			// The cursor is restored before ShowDialog, so the wait cursor covers only code
			// generation and dialog setup.
			Cursor.Current = saveCursor; 
			dlg.StartPosition = FormStartPosition.CenterParent;
			dlg.FormBorderStyle = FormBorderStyle.FixedDialog;

			dlg.ShowDialog(this);
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// once the modal call returns.
			dlg.Dispose();
		}
		//============================================================
		public void BeginUpdate()
		{
			// Suspends repainting of the list until EndUpdate, so calls should be paired around
			// bulk adds.
			this.summaryListView.BeginUpdate();
		}
		//============================================================
		public void EndUpdate()
		{
			this.summaryListView.EndUpdate();
		}
		//============================================================
		public void Clear()
		{
			if ( this.summaryListView.Items != null)	
				this.summaryListView.Items.Clear();
		}
		//============================================================
		public void PopulateTheListView( string attr, string val)
		{
			//Because of PTM 26227, we have to escape out any ampersands in the attrs

			attr = gutilities.GUtilities.replaceAmpersand(attr);

			// Only the setting text is escaped, and the value is added as given. The two-element
			// array gives the row text and one subitem for the value column.
			string[] attrsAndVal = new string[2];
			attrsAndVal[0]=attr;
			attrsAndVal[1]=val;

			ListViewItem item = new ListViewItem(attrsAndVal);
			this.summaryListView.Items.Add(item);
		}
		//===========================================================
		public void PopulateTheListView( string[] attrAndValues )
		{
			// Clearing first makes this call replace all rows, and a null or empty array leaves
			// the list empty.
			this.Clear();
			if ( attrAndValues == null || attrAndValues.Length == 0)
				return;
			int i=0;
			// The array must hold alternating setting and value entries, so its length must be
			// even: {"Name","P1","Schema","S1"} yields two rows, Name/P1 and Schema/S1.
			while ( i < attrAndValues.Length)
			{
				string attr = attrAndValues[i++];
				string val  = attrAndValues[i++];
				this.PopulateTheListView(attr,val);
			}

		}
		//==============================================================================

		protected override void InitializeTheChildren(IBMVSWidgetManager manager, String xPath)
		{
			this.Clear();
			// Resets the title to "..." through the setter's null rule, and the manager and xPath
			// arguments are not used.
			this.TitleForShowGeneratedCodeDlg = null;

			// Splits the list width between the columns, with the value column 4 pixels narrower:
			// a width of 400 gives 200 and 196.
			settingColumnHeader.Width = summaryListView.Width/2;  
			valueColumnHeader.Width = summaryListView.Width/2 -4; 
		}
		//===============================================================================
		public override void NLSize()
		{
			this.settingColumnHeader.Text = CommonUtil.CNLS.loadString("WIZ_SUMMARY_SETTING_COL");   
			this.valueColumnHeader.Text = CommonUtil.CNLS.loadString("Value");   
			this.showGeneratedCodebutton.Text = CommonUtil.CNLS.loadString("WIZ_SHOW_GEN_CODE_BTN");   
			// The accessible name and description copy the localized button text, so they must be
			// set after it.
			this.showGeneratedCodebutton.AccessibleDescription = this.showGeneratedCodebutton.Text;
			this.showGeneratedCodebutton.AccessibleName = this.showGeneratedCodebutton.Text;
		}
	}
}
