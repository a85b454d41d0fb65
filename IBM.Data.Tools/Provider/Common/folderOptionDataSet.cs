using System.Data;

namespace IBM.Data.Tools.Provider.Common
{
	/// <summary>
	/// The folder options of a connection's filter: one row per Server Explorer folder, with
	/// whether the folder shows (column 0), its name (column 1) and its name filter (column 2).
	/// </summary>
	public class folderOptionDataSet : DataSet
	{
		public folderOptionDataSet()
		{
			DataSetName = "folderOptionDataSet";
			DataTable folders = Tables.Add("FolderOption");
			folders.Columns.Add("Visible", typeof(bool));
			folders.Columns.Add("Folder", typeof(string));
			folders.Columns.Add("Filter", typeof(string));
		}
	}
}
