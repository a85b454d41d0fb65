using System.ComponentModel;
using System.Data.Sql;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.Widgets;

namespace LandaNex
{
	/// <summary>
	/// A widget with no child controls; its only component container is created empty and released
	/// in Dispose.
	/// </summary>
	public class SQLSignatureBodyWidget : IBMVSWidgetManager
	{
		private System.ComponentModel.IContainer components;

		public SQLSignatureBodyWidget()
		{
			InitializeComponent();
		}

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
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
