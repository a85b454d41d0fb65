/*
 * Builds DB2 DDL text for the create-index wizard (a DROP, the CREATE INDEX body with an optional
 * comment, and a GRANT) from the wizard widget that serves as the manager. Initialize must run
 * first, because it caches the qualified index name that each statement uses. The body and the
 * grant vary with the connection's platform: iSeries gets no storage clauses, and neither iSeries
 * nor Informix gets a grant.
 */
using System;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.db2vwiz.cindx.gui
{
	//IBMVSCreateIndexCodeGenerator
	internal class IBMVSCreateIndexCodeGenerator : IBMVSBaseCodeGenerator
	{
		//----------------------------------------------------------------
		string m_indexFullName;

		//----------------------------------------------------------------
		public override void Initialize(IBMVSWidgetManager mngr)
		{
			base.Initialize(mngr);

			IBMVSWizCreateIndexWidget ciw = (IBMVSWizCreateIndexWidget)(this.Manager);

			// Caches the index schema and name, combined, for reuse by every generated statement.
			m_indexFullName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(ciw.indexSchemaComboBox.DB2SchemaName, ciw.indexNameTextBox.Text, null);
		}

		//----------------------------------------------------------------
		public override string GetDropStatement()
		{
			return "DROP INDEX " + m_indexFullName;
		}

		//----------------------------------------------------------------
		public override string GetBodyStatement()
		{
			IBMVSWizCreateIndexWidget ciw = (IBMVSWizCreateIndexWidget)(this.Manager);

			string stmt = "CREATE ";

			// Unique?
			if (ciw.uniqueCheckBox.Checked)
				stmt += " UNIQUE ";

			string tSchemaName;
			// A blank table schema falls back to the index schema; for example, table schema
			// empty, index schema X and table T give "ON X.T".
			if (ciw.TableSchemaComboBox.DB2SchemaName == null ||
				ciw.TableSchemaComboBox.DB2SchemaName.Trim().Length == 0)
			{
				tSchemaName = ciw.indexSchemaComboBox.DB2SchemaName;
			}
			else
			{
				tSchemaName = ciw.TableSchemaComboBox.DB2SchemaName;
			}

			stmt += " INDEX " + m_indexFullName +
					" ON " + tSchemaName + "."
					+ ciw.tableNameComboBox.Text +
					"(" + ciw.m_formattedColumnList + ")";

			if (ciw.SpecificationOnlyCheckBox.Checked)
				stmt += " SPECIFICATION ONLY ";

			ModelConn modelConn = XmlObjectUtil.setModelConnFromNode(ciw.DataConnectionXML);

			// Add in the index-level stuff 

			if (!modelConn.PlatformName.Equals(DbPlatformName.AS400))	// Not iSeries
			{
				string minPctUsedClause;

				minPctUsedClause = " MINPCTUSED " + ciw.m_usedSpace.ToString();

				// Informix keeps PCTFREE but omits MINPCTUSED; the null clause concatenates as
				// empty text.
				if (modelConn.PlatformName.Equals(DbPlatformName.IDS))
					minPctUsedClause = null;

				if (ciw.m_cluster)
				{
					stmt += " CLUSTER PCTFREE " + ciw.m_freeSpace.ToString() + minPctUsedClause;
				}
				else
				{
					stmt += " PCTFREE " + ciw.m_freeSpace.ToString() + minPctUsedClause;
				}
				if (ciw.m_reverseScans) stmt += " ALLOW REVERSE SCANS ";

			}

			// The CREATE statement is written out here, so the returned string holds only the
			// comment statement, or null when there is no comment.
			this.WriteCode(stmt);

			stmt = null;

			if (ciw.commentTextBox.Text != null && ciw.commentTextBox.Text.Trim().Length != 0)
			{
				this.WriteCode(this.StatementSeparator);

				// Single quotes are doubled, so a comment of it's becomes 'it''s'; concatenating
				// onto the null stmt starts from empty text.
				stmt += " COMMENT ON INDEX " + m_indexFullName + " IS '" + ciw.commentTextBox.Text.Trim().Replace("'", "''") + "' ";
			}

			return stmt;
		}

		//----------------------------------------------------------------
		public override string GetGrantStatement()
		{
			IBMVSWizCreateIndexWidget ciw = (IBMVSWizCreateIndexWidget)(this.Manager);

			// A null manager yields the grant without any platform check.
			if ((ciw) == null)
			{
				return "GRANT CONTROL ON INDEX " + m_indexFullName + " TO PUBLIC";
			}

			ModelConn modelConn = XmlObjectUtil.setModelConnFromNode(ciw.DataConnectionXML);

			// No grant for Informix or iSeries
			if (modelConn.PlatformName.Equals(DbPlatformName.IDS) ||
				modelConn.PlatformName.Equals(DbPlatformName.AS400))
			{
				return null;
			}
			else
			{
				return "GRANT CONTROL ON INDEX " + m_indexFullName + " TO PUBLIC";
			}
		}
	}
}
