using System;
using System.Windows.Forms;
using System.Collections;
using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.Widgets
{
	using IBM.Data.Tools.db2vcmui.nongui.utilities;
	/// <summary>
	/// Summary description for ForeignKeyClass.
	/// </summary>
	public class ForeignKeyClass
	{


		public int MaxCharsAllowed = 128; //this is for internal table/schema objects -- 128 by default

		public const string FKEY_PREFIX = "_FK";
		public const string NO_ACTION= "NO ACTION";
		public const string RESTRICT = "RESTRICT";
		public const string CASCADE  = "CASCADE";
		public const string SET_NULL = "SET NULL";



		public ForeignKeyClass(int maxChars)
		{
			MaxCharsAllowed = maxChars;
			// Both lists are keyed by ordinal number, starting at 0.
			m_externalPrimaryKeys = new SortedList(); //key is ordinal number -  value is column name
			m_mappedTableColumns = new SortedList(); //key is ordinal number - value is column name
			OnDelete = NO_ACTION;
			OnUpdate = NO_ACTION;
		}

		public ForeignKeyClass(string name, string preFix, int maxChars)
		{
			MaxCharsAllowed = maxChars;
			m_externalPrimaryKeys = new SortedList(); //key is ordinal number -  value is column name
			m_mappedTableColumns = new SortedList(); //key is ordinal number - value is column name
			// The name is formatted before the rules are set. Both rules always start as NO
			// ACTION.
			internalInitialization(name, preFix);
			OnDelete = NO_ACTION;
			OnUpdate = NO_ACTION;
		}

		private void internalInitialization(string name, string postFix)
		{
			if((name != null) &&
				(name.Trim().Length != 0)&&
				(postFix != null))
			{
				// m_id is static, so the counter is shared by every instance and each generated
				// name gets a new number. For example, with the prefix "_FK" and m_id going from 2
				// to 3, the suffix appended to the parsed name is "_FK3".
				m_id++;
				postFix += m_id;
				//get it's parsed version
				m_name = Utilities.FormatUserIdentifier(Utilities.FormatModelIdentifier(Utilities.ParseUserIdentifier(name) + postFix));
			}
			else if((name != null) && (name.Trim().Length != 0))
			{
				m_name = name;
			}
			else
			{
				// No usable name was given, so one is generated, such as FKEY4, from the shared
				// counter.
				m_id++;
				m_name = "FKEY" + m_id;
			}
			
			// postFix already holds the id when the first branch ran. Normalization then fits the
			// name within MaxCharsAllowed.
			m_name = Utilities.NormalizeTheName(m_name, postFix, MaxCharsAllowed); //m_name is now properly formatted
			m_externalPrimaryKeys = new SortedList(); //key is ordinal number -  value is column name
			m_mappedTableColumns = new SortedList(); //key is ordinal number - value is column name
		}

		/// <summary>
		/// Get/set the externaltable
		/// </summary>
		public TableObject ExternalTable
		{
			get{ return m_Externaltable;}
			set{m_Externaltable = value;}
		}


		
		/// <summary>
		/// get/set the name of the foreign key
		/// </summary>
		public string ForeignKeyName
		{
			get{ return m_name;}
			set{
				m_name = Utilities.FormatUserIdentifier(value);
				m_name = Utilities.FormatModelIdentifier(value);
			}
		}

		/// <summary>
		/// get/set the schema name - this changes the external table name.
		/// </summary>
		public string SchemaName
		{
			get{ return m_schemaName;}
			set{ m_schemaName = Utilities.FormatUserIdentifier(value);}
		}

		/// <summary>
		/// get/set the table name, this changes the external table name.
		/// </summary>
		public string TableName
		{
			get{ return m_tableName;}
			set{ m_tableName = Utilities.FormatUserIdentifier(value);}
		}

		/// <summary>
		/// get/set the constraint name - this is required
		/// </summary>
		public string ConstraintName
		{
			get{ return m_constraintName;}
			set{ m_constraintName = Utilities.FormatUserIdentifier(value);}
		}

		/// <summary>
		/// get/set the on delete
		/// </summary>
		public string OnDelete
		{
			get{ return m_onDelete;}
			set{
					// A null rule is stored as NO ACTION, so the generated SQL never prints an
					// empty ON DELETE clause.
					if(value == null)//then return no action
					{
						value = NO_ACTION;
					}
					m_onDelete = value;
			}
		}

		/// <summary>
		/// get/set the 'on update'
		/// </summary>
		public string OnUpdate
		{
			get{ return m_onUpdate;}
			set{
					// A null rule is stored as NO ACTION, for the same reason as OnDelete.
					if(value == null)//then return no action
					{
						value = NO_ACTION;
					}
					m_onUpdate = value;
				}
		}

		/// <summary>
		/// get the external PK columns (primary key)
		/// </summary>
		public SortedList ExternalPrimaryKeys
		{
			get{ return m_externalPrimaryKeys;}
			set{ m_externalPrimaryKeys = value;}
		}

		/// <summary>
		/// get/set the mapped columns
		/// </summary>
		public SortedList MappedTableColumns
		{
			get{return m_mappedTableColumns;}
			set{m_mappedTableColumns = value; }
		}

		/// <summary>
		/// get the foreign key string to create generating code.  if any error occurs - then we return 
		/// a null to the caller - this means there is something wrong with the information 
		/// inside of the class and the user must rectify the information to get back the SQL
		/// string.
		/// </summary>
		/// <returns>a string containing the foreign key specification minus the ', ' </returns>
		public string GetFKCodeGen()
		{
			//do a little error checking to make sure we have enough info
			if((MappedTableColumns == null)||
				(MappedTableColumns.Count == 0))
			{
				// A constraint with no local columns cannot be declared, so null tells the caller
				// to ask the user for more information.
				return null;//can't do a fk
			}

			//now we need to list all columns on here
			string listCols = ToString();

			if(listCols == null)
			{
				return null;
			}
			// Schema and name of the referenced table come from this object, not from SchemaName
			// or TableName.
			if(ExternalTable == null)
			{
				return null;
			}
			// Produces, for example, a new line and tab, then CONSTRAINT name FOREIGN KEY (A, B),
			// and then indented REFERENCES S.T (X, Y), ON DELETE and ON UPDATE lines. There is no
			// leading comma, so the caller joins it into the column list.
			string codeGenStr = "" + "\r\n\t" +
				"CONSTRAINT " + ForeignKeyName +
				" FOREIGN KEY " + listCols + 
				"\r\n\t\tREFERENCES " + ExternalTable.SchemaName + 
				"." + ExternalTable.Name + " " + ListPKCols() +
				"\r\n\t\tON DELETE " + OnDelete + 
				"\r\n\t\tON UPDATE " + OnUpdate;

			return codeGenStr;

		}

		/// <summary>
		/// this uses the mapped list to generate the colunm names in this table (not external)
		/// </summary>
		/// <returns>a comma seperated, ) enclosed string of table columns to use for FK creation.</returns>
		public override string ToString()
		{
			int i;
			string cols = null;
			for(i = 0; i < MappedTableColumns.Count; i++)
			{
				// The SortedList indexer looks up by key, not position, so keys must be the ints 0
				// to Count-1 in column order.
				string colName = (string)MappedTableColumns[i];
				cols += colName + ", ";
			}

			if(cols != null) //then we got something
				cols = cols.Substring(0, cols.Length -2);//take off the last ', '

			// With no columns, cols is still null and the result is "()".
			cols = "(" + cols + ")";

			return cols;
		}

		/// <summary>
		/// list the pk cols on the external table
		/// </summary>
		public string ListPKCols()
		{
			int i;
			string pkCols = "(";

			for(i = 0; i < ExternalPrimaryKeys.Count; i++)
			{
				// Keys must be ordinal ints from 0, matching the order of MappedTableColumns, so
				// local and referenced columns pair up.
				string colName = (string)ExternalPrimaryKeys[i];
				pkCols += colName + ", ";
			}

			// The trailing ", " is trimmed only when at least one column was added. An empty list
			// yields "()".
			if((ExternalPrimaryKeys.Count != 0) && (pkCols != null))
				pkCols = pkCols.Substring(0, pkCols.Length -2);

			pkCols += ")";


			return pkCols;
		}

		private SortedList m_externalPrimaryKeys; //the pk for this fkey
		private SortedList m_mappedTableColumns; //key is ordinal number - value is the table/view column name
		private string m_schemaName; //the schema name for the external table
		private string m_tableName; //the table name for the external table
		private string m_name; //the fKey name for the table on which this model will sit
		private TableObject m_Externaltable; //the complete definition of the external table
		public static int m_id = 0; //for ensuring no column objects have the same no.
		private string m_constraintName; //the constraint name (if required)
		private string m_onDelete; //the ondelete
		private string m_onUpdate; //the onupdate

	}
}
