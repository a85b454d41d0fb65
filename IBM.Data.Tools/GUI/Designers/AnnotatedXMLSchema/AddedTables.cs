using MindFusion.Diagramming;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
	/// <summary>
	/// A table of the mapping diagram (MappingXSD's listOfAddTables): its schema, its name and the
	/// diagram node that shows its columns.
	/// </summary>
	public class AddedTables
	{
		public string SchemaName;
		public string TableName;
		public TableNode TableObject;
	}
}
