/*
 * A SQL editor control built on the intellisense editor base. It stores a DB2SQLParserAnalyzer,
 * created from a connection XML string, as the base's analyzer, and adds focus and accessibility
 * helpers for the inherited editor widget.
 */
using System.Resources;

using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;



namespace IBM.Data.Tools.db2vcmui.gui
{
	public class IBMVSSQLEditor : IBMIntellisenseEditor
	{
		private System.ComponentModel.IContainer components = null;

		public IBMVSSQLEditor()
		{
			InitializeComponent();									
		}

		/// <summary>
		/// The getter casts the base IBMSQLAnalyzer with "as", so it returns null when the stored
		/// analyzer is some other type.
		/// </summary>
		public DB2SQLParserAnalyzer DB2SQLAnalyzer
		{
			get { return IBMSQLAnalyzer as DB2SQLParserAnalyzer; }
			set { IBMSQLAnalyzer = value; }
		}

		public void SetFocus()
		{
			this.db2IntellisenseEditorWidget.Focus();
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
		#region Windows Form Designer generated code		
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// db2IntellisenseEditorWidget
			// 
			this.db2IntellisenseEditorWidget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.db2IntellisenseEditorWidget.Dock = System.Windows.Forms.DockStyle.Fill;
			this.db2IntellisenseEditorWidget.UnicodeEnabled = true;
			// 
			// IBMVSSQLEditor
			// 
			this.Name = "IBMVSSQLEditor";
			this.ResumeLayout(false);

        }
		#endregion
		public override void Initialize(string connXML)
        {
			// Goes through the setter, so any earlier analyzer held by the base is replaced.
			this.DB2SQLAnalyzer = new DB2SQLParserAnalyzer(connXML);
		}
		public override void Accesselize() 
		{
			// Name and description both take TitleCaption, so assistive tools announce the
			// editor's caption.
			this.db2IntellisenseEditorWidget.AccessibleName = TitleCaption;
			this.db2IntellisenseEditorWidget.AccessibleDescription = TitleCaption;
		}
	}
}
