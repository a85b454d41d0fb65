using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace IBM.Data.Tools.GUI.Designers.XMLSchema
{

	/// <summary>
	/// Lets the user pick a folder.
	/// </summary>
	public class DirBrowser : FolderNameEditor
	{
		#region Member Variables
		// Global FolderNameEditor.FolderBrowser class object
		private FolderNameEditor.FolderBrowser fb = new FolderNameEditor.FolderBrowser();
		// Dialog description, default to "Choose Directory"
		private String _description = "Choose Directory";
		// User's select fully qualified path.
		private String _returnPath = String.Empty;
		#endregion

		#region Constructor
		/// <summary>
		/// The constructor.
		/// </summary>
		public DirBrowser() { }
		#endregion

		#region ShowDialog
		/// <summary>
		/// Opens the Folder select dialog where the user
		/// will select a folder.
		/// </summary>
		/// <returns>The DialogResult value returned from the
		/// displayed dialog.</returns>
		public DialogResult ShowDialog()
		{
			// The description is applied on every call, so a change to Description takes effect
			// the next time the dialog opens.
			fb.Description = _description;
			fb.StartLocation = FolderNameEditor.FolderBrowserFolder.MyComputer;
			DialogResult dlgResult = fb.ShowDialog();

			// Any result other than OK clears ReturnPath, so a cancelled dialog never leaves a
			// path from an earlier pick.
			if (dlgResult == DialogResult.OK)
				_returnPath = fb.DirectoryPath;
			else
				_returnPath = String.Empty;

			// Callers should check this result before reading ReturnPath, which is empty unless
			// the result was OK.
			return dlgResult;
		}
		#endregion

		#region Get/Set Properties
		/// <summary>
		/// Gets/Sets the dialog description text.
		/// </summary>
		public String Description
		{
			get { return _description; }
			set { _description = value; }	
		}

		/// <summary>
		/// Gets the full qualified directory name 
		/// the user selected.
		/// </summary>
		public String ReturnPath
		{
			// Empty until ShowDialog has returned OK at least once.
			get { return _returnPath; }
		}
		#endregion

	}
}
