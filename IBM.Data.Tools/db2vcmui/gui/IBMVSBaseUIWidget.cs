using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// Base of the widgets the wizards and designers of db2vcmui share (project selection, summary
	/// page, generated-code button, foreign keys): a widget that also knows whether it is hosted in
	/// a designer rather than a wizard, as its manager (IBMVSBaseUIManager) does.
	/// </summary>
	public class IBMVSBaseUIWidget : IBMVSWidgetCore
	{
		private bool m_inDesignerMode;

		public bool InDesignerMode
		{
			get { return m_inDesignerMode; }
			set { m_inDesignerMode = value; }
		}
	}
}
