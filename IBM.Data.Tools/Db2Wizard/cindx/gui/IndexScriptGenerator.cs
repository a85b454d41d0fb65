/*
 * Builds the drop, create and grant SQL for an index from the values held by the create-index
 * widget. Configure must run first: it caches the schema-qualified index name that every statement
 * reuses. GetCreateStatement sends the CREATE INDEX text out through WriteCode. It returns only
 * the optional COMMENT ON statement, or null. The platform read from the connection XML decides
 * which storage clauses appear and whether a grant is produced.
 */
using System;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Db2Wizard.cindx.gui
{
	/// <summary>
	/// Generates the SQL script for the "Create Index" wizard.
	/// </summary>
	internal class IndexScriptGenerator : IBMVSBaseCodeGenerator
	{
		/// <summary>
		/// Null until Configure runs; after that it names the index for DROP, CREATE, COMMENT ON
		/// and GRANT, so all the statements agree.
		/// </summary>
		string dropIndexFullyQualifiedName;

		public override void Configure(IBMVSWidgetManager handler)
		{
			base.Initialize(handler);
			// Manager is read only after base.Initialize has been given the handler.
			CreateIndexWidget currentmanager = (CreateIndexWidget)Manager;
			
			dropIndexFullyQualifiedName = NameUtilities.getIndexFullName(currentmanager.indexSchemaCombo.DB2SchemaName,
				currentmanager.indexNameTextBox.Text, null);
		}

		/**
 *Generates the SQL code for the "Drop Index" statement.
 */
		public override string GetDropStatement()	
		{
			return "DROP INDEX " + dropIndexFullyQualifiedName;
		}

		/**
 *Generates the SQL code for the "Create Index" statement.
 */
		public override string GetCreateStatement()
		{
			CreateIndexWidget currentmanager = (CreateIndexWidget)Manager;
			
			string MAINSQL = "CREATE ";
			if(currentmanager.uniqueCheckBox.Checked)
				MAINSQL += " UNIQUE ";
			
			MAINSQL += " INDEX " + dropIndexFullyQualifiedName + 
				" ON " + currentmanager.tableSchemaCombo.DB2SchemaName +
				"." + currentmanager.tableNameCombo.Text + "(" + currentmanager.orderClause + ")"; 


			if (currentmanager.specificationOnlyCheckBox.Checked)
			{
				MAINSQL += " SPECIFICATION ONLY ";
			}
			DbPlatformName db2Platform = DbPlatformResolver.GetConnectionInfo(currentmanager.DataConnectionXML).GetPlatformName();
			// iSeries gets no PCTFREE, CLUSTER, MINPCTUSED or reverse-scan clauses at all.
			if (!db2Platform.Equals(DbPlatformName.iSeries))
			{
				string minPctUsed = " MINPCTUSED " + currentmanager.usedSpace.ToString();
				// On zOS the null is concatenated as empty text, so only PCTFREE is kept. On other
				// platforms, with freeSpace 10, usedSpace 20 and clustering on, this gives "
				// CLUSTER PCTFREE 10 MINPCTUSED 20".
				if (db2Platform.Equals(DbPlatformName.zOS))
					minPctUsed = null;

				if (currentmanager.clusterIndex)
					MAINSQL += " CLUSTER PCTFREE " + currentmanager.freeSpace.ToString() + minPctUsed;
				else
					MAINSQL += " PCTFREE " + currentmanager.freeSpace.ToString() + minPctUsed;

				if (currentmanager.reverseScans)
				{
					MAINSQL += " ALLOW REVERSE SCANS ";
				}
			}

			// The CREATE text leaves through WriteCode, not the return value; resetting MAINSQL
			// means the return holds only the comment statement.
			WriteCode(MAINSQL); MAINSQL = null;

			// A blank or whitespace-only comment writes no separator and returns null. Single
			// quotes are doubled, so O'Brien becomes 'O''Brien'.
			if (currentmanager.commentTextBox.Text != null && currentmanager.commentTextBox.Text.Trim().Length != 0)
			{
				WriteCode(StatementSeparator);
				MAINSQL += " COMMENT ON INDEX " + dropIndexFullyQualifiedName+ 
					" IS '" + currentmanager.commentTextBox.Text.Trim().Replace("'", "''") + "' ";
			}
			
			return MAINSQL;
		}

		/**
 *Generates the SQL code for the "Grant Privileges" statement.
 */
		public override string GetGrantStatement()
		{
			CreateIndexWidget currentmanager = (CreateIndexWidget)Manager;
			// When Manager is null the platform check is skipped and the grant is still returned;
			// zOS and iSeries return null, meaning no grant statement.
			if (currentmanager != null)							
			{
				DbPlatformName db2Platform= DbPlatformResolver.GetConnectionInfo(currentmanager.DataConnectionXML).GetPlatformName();
				if (db2Platform.Equals(DbPlatformName.zOS) || db2Platform.Equals(DbPlatformName.iSeries))
				{
					return null;
				}
			}
			return ("GRANT CONTROL ON INDEX " +
				dropIndexFullyQualifiedName + 
				" TO PUBLIC");
		}

	}
}
