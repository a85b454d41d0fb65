using System.Windows.Forms;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// The window a DB2ConStringEditorWidget keeps (m_editorForm) for editing the properties of
	/// its connection; the widget holds none yet, so nothing opens it.
	/// </summary>
	internal class DB2ConnPropEditorForm : Form
	{
	}
}
