using IBM.Data.DB2;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// The connection XML (the DATACONNECTION element the analyzers and mapping widgets read) of a
	/// command's connection, composed as the connection string editor composes it for the wizard.
	/// </summary>
	internal static class nmpCmdTxtEditorWidget
	{
		public static string ConnXMLFromConnString(DB2Command cmd)
		{
			if (cmd == null || cmd.Connection == null)
				return null;
			using (DB2ConStringEditorWidget editor = new DB2ConStringEditorWidget())
			{
				editor.SetTheConnectionInstance(null, cmd.Connection);
				return editor.ConnectionStringXML;
			}
		}
	}
}
