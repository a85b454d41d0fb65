/*
 * Generates DB2 SQL text for the create-table wizard from the state of the wizard widget held in
 * Manager. GetBodyStatement builds the CREATE TABLE statement from the columns, primary key,
 * unique keys, foreign keys, check constraints and an optional tablespace. As a side effect it
 * refills the position-ordered check-constraint list. GetComments reads that list, so constraint
 * comments match the last body build, and before any body build the list is empty.
 * GetGrantStatement appends the GetComments output to a GRANT to PUBLIC, and GetDropStatement
 * emits a DROP TABLE.
 */
using System;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.GUI;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Widgets;

namespace IBM.Data.Tools.db2vwiz.ctable.gui
{
	using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

	/// <summary>
	/// Create Table code generator
	/// </summary>
	internal class IBMVSCreateTableCodeGenerator : IBMVSBaseCodeGenerator
	{
		/// <summary>
		/// Holds the check constraints keyed by their Position; GetBodyStatement replaces it on
		/// each call and GetComments reads it.
		/// </summary>
		private System.Collections.SortedList constraintListByOrderPosition = new System.Collections.SortedList();

		public IBMVSCreateTableCodeGenerator()
		{
		}
		
		/// <summary>
		/// Get comments aligned to objects build by this script
		/// </summary>
		/// <returns>String contatining SQL 'comment on' statements</returns>
		public string GetComments()
		{
			// Stays null when there is no table, column or constraint comment, so callers may get
			// null back; each statement added is prefixed by a CRLF, the separator and another
			// CRLF.
			string comments = null;
			IBMVSWizCreateTblWidget  IBMVSWizCreateTblWidgetObj = (IBMVSWizCreateTblWidget)this.Manager;
			
			if ((IBMVSWizCreateTblWidgetObj.idCommentTextBox.Text != null) && (IBMVSWizCreateTblWidgetObj.idCommentTextBox.Text.Trim().Length != 0))
			{
				// Single quotes are doubled to escape them inside the SQL literal, so It's becomes
				// It''s.
				comments += "\r\n" + this.StatementSeparator + "\r\n" +
					"COMMENT ON TABLE " + Utilities.CombineTheNames(IBMVSWizCreateTblWidgetObj.idSchemaNameComboBox.DB2SchemaName,IBMVSWizCreateTblWidgetObj.idTableNameTextBox.Text,null) +
					" IS '" + IBMVSWizCreateTblWidgetObj.idCommentTextBox.Text.Replace("'", "''") + "'"; 
			}

			string colComments = null;
			for(int i = 0; i < IBMVSWizCreateTblWidgetObj.m_cListByPosition.Count ; i++)
			{
				TableColumn tc = (TableColumn)IBMVSWizCreateTblWidgetObj.m_cListByPosition[i];
				if((tc.Comment != null) && (tc.Comment.Trim().Length != 0))
				{ 
					// Collects "NAME IS 'text', " pieces that go into one multi-column COMMENT ON
					// statement rather than one statement per column.
					colComments += tc.Name + " IS '" + tc.Comment.Replace("'", "''") + "', ";
				}


			}

			if(colComments != null)
			{
				// Drops the trailing ", ", so "A IS 'x', B IS 'y', " becomes "A IS 'x', B IS 'y'".
				colComments = colComments.Substring(0,colComments.Length - 2);
				colComments = "\r\n" + this.StatementSeparator + "\r\nCOMMENT ON  "  +
					Utilities.CombineTheNames(IBMVSWizCreateTblWidgetObj.idSchemaNameComboBox.DB2SchemaName,IBMVSWizCreateTblWidgetObj.idTableNameTextBox.Text,null) + " (" + colComments + ")";
				comments += colComments;
			}

			string consComments = null;
			
			for(int i =0;i < constraintListByOrderPosition.Count;i++)
			{
				// The SortedList indexer takes i as a key, that is, a constraint Position, not as
				// a list index.
				CheckConstraints con = (CheckConstraints)constraintListByOrderPosition[i];
				if((con.ConstraintComment != null) && (con.ConstraintComment.Trim().Length != 0))
				{
					consComments += "\r\n" + this.StatementSeparator + "\r\nCOMMENT ON CONSTRAINT "  +
						Utilities.CombineTheNames(IBMVSWizCreateTblWidgetObj.idSchemaNameComboBox.DB2SchemaName,IBMVSWizCreateTblWidgetObj.idTableNameTextBox.Text,con.ConstraintName) +
						" IS '" + con.ConstraintComment.Replace("'", "''") + "'";	 
				}

			}

			if(consComments != null)
			{
				comments += consComments;
			}
			return comments;
		}

		/// <summary>
		/// Get Grant statement code
		/// </summary>
		/// <returns>String of Grant SQL statement</returns>
		public override string GetGrantStatement()
		{
			IBMVSWizCreateTblWidget  IBMVSWizCreateTblWidgetObj = (IBMVSWizCreateTblWidget)this.Manager;
			
			string stmt = "GRANT ALL ON TABLE " + 
				Utilities.CombineTheNames(IBMVSWizCreateTblWidgetObj.idSchemaNameComboBox.DB2SchemaName,IBMVSWizCreateTblWidgetObj.idTableNameTextBox.Text,null) + " TO PUBLIC";
			// Concatenating a null GetComments result adds nothing, so the GRANT stands alone when
			// there are no comments.
			return( stmt + GetComments() );
		}

		/// <summary>
		/// Get drop statement code
		/// </summary>
		/// <returns>String of Drop SQL statement</returns>
		public override string GetDropStatement()
		{
			IBMVSWizCreateTblWidget  IBMVSWizCreateTblWidgetObj = (IBMVSWizCreateTblWidget)this.Manager;
			
			string stmt = "DROP TABLE " + 
				Utilities.CombineTheNames(IBMVSWizCreateTblWidgetObj.idSchemaNameComboBox.DB2SchemaName,IBMVSWizCreateTblWidgetObj.idTableNameTextBox.Text,null);

			return( stmt );
		}

		/// <summary>
		/// Get body code	
		/// </summary>
		/// <returns>String of body SQL statement</returns>
		public override string GetBodyStatement()
		{
			IBMVSWizCreateTblWidget  IBMVSWizCreateTblWidgetObj = (IBMVSWizCreateTblWidget)this.Manager;
			TableColumn col = null;

			// Runs before m_primaryKeys is read, so the key reflects the current wizard
			// selections.
			IBMVSWizCreateTblWidgetObj.createThePrimaryKey();

			string bodyStmt = "CREATE TABLE " + 
				Utilities.CombineTheNames(IBMVSWizCreateTblWidgetObj.idSchemaNameComboBox.DB2SchemaName,IBMVSWizCreateTblWidgetObj.idTableNameTextBox.Text,null) + " (";
			
			for(int i=0;i<IBMVSWizCreateTblWidgetObj.m_cListByPosition.Count;i++)
			{
				col = (TableColumn) IBMVSWizCreateTblWidgetObj.m_cListByPosition[i];
				bodyStmt += "\r\n\t" + col.ToString() + ", ";
			}
			
			// Removes the ", " after the last column definition.
			bodyStmt = bodyStmt.Substring(0,bodyStmt.Length - 2);
			
			if(IBMVSWizCreateTblWidgetObj.m_primaryKeys != null)
			{
				string pkStr;
				// GetPKCodeGen returns null when the key has no columns, and leaves out the
				// CONSTRAINT name clause when the connection is the UW platform at version 6.
				pkStr = IBMVSWizCreateTblWidgetObj.m_primaryKeys.GetPKCodeGen(((IBMVSWidgetManager)IBMVSWizCreateTblWidgetObj).DataConnectionXML);
				if(pkStr != null)
					bodyStmt += ", " + pkStr;
			}

			if (IBMVSWizCreateTblWidgetObj.m_ukList.Count > 0)
			{
				// ", " is added before the loop and the last two characters are cut after it; if
				// no key yields text, that cut removes this leading separator, so nothing is
				// appended.
				bodyStmt += ", ";
				//add unique constraints
				for (int i = 0 ; i < IBMVSWizCreateTblWidgetObj.m_ukList.Count ; i++)
				{
					// GetByIndex walks the list by sorted position, unlike the key-based indexer
					// used for the check constraints.
					KeyColumns keyCol = (KeyColumns) IBMVSWizCreateTblWidgetObj.m_ukList.GetByIndex(i);
					string ukStr;
				    ukStr = keyCol.GetUKCodeGen(((IBMVSWidgetManager)IBMVSWizCreateTblWidgetObj).DataConnectionXML);
					if((ukStr != null) && (ukStr.Trim().Length != 0))
					{
						bodyStmt += ukStr + ", ";
					}
				}
				bodyStmt = bodyStmt.Substring(0,bodyStmt.Length - 2);
			}

			if (IBMVSWizCreateTblWidgetObj.ibmvsDb2ForeignKeyWidget1.ListOfForeignKeys.Count > 0)
			{
				// Uses the same separator scheme as the unique keys: if every key returns null,
				// the cut at the end removes this ", ".
				bodyStmt += ", ";
				//add constraint code
				for(int i=0;i < IBMVSWizCreateTblWidgetObj.ibmvsDb2ForeignKeyWidget1.ListOfForeignKeys.Count;i++)
				{
					ForeignKeyClass fk = (ForeignKeyClass) IBMVSWizCreateTblWidgetObj.ibmvsDb2ForeignKeyWidget1.ListOfForeignKeys.GetByIndex(i);
					string fkStr = fk.GetFKCodeGen();
					if(fkStr != null)
					{
						bodyStmt += fkStr + ", ";
					}
				}
				bodyStmt = bodyStmt.Substring(0,bodyStmt.Length - 2);
			}

			string conStmt = null;

			// Rebuilt on every call so that stale constraints are not carried over; when two
			// constraints share a Position, only the first one enumerated is kept.
			constraintListByOrderPosition = new System.Collections.SortedList();
			
			System.Collections.IEnumerator enumerCon = IBMVSWizCreateTblWidgetObj.GetCheckConstraintList().Keys.GetEnumerator();
			
			while(enumerCon.MoveNext())
			{
				CheckConstraints checkCons = 
					(CheckConstraints)IBMVSWizCreateTblWidgetObj.GetCheckConstraintList()[enumerCon.Current];
			
				if(constraintListByOrderPosition.Contains(checkCons.Position) == false)
				{
					constraintListByOrderPosition.Add(checkCons.Position,
						checkCons);
				}	
			}
			
			for(int i =0;i < constraintListByOrderPosition.Count;i++)
			{
				CheckConstraints c = (CheckConstraints)constraintListByOrderPosition[i];
				// Constraints with a blank name are left out of the CREATE TABLE text.
				if((c.ConstraintName != null) && (c.ConstraintName.Trim().Length != 0))
				{
					conStmt += c.GetConstraintCode() + ", ";	 
				}
			}
			
			if(conStmt != null)
			{
				// The leading ", " joins the constraints to the elements written before them.
				conStmt = ", " + conStmt.Substring(0,conStmt.Length - 2);
				bodyStmt += conStmt;
			}
				
			bodyStmt +=")";

			// The IN clause follows the closing parenthesis and is added only when the tablespace
			// text is not blank.
			if(IBMVSWizCreateTblWidgetObj.tablespaceComboBox.Text != null && IBMVSWizCreateTblWidgetObj.tablespaceComboBox.Text.Trim().Length != 0)
				bodyStmt += "\r\n\tIN " + Utilities.FormatUserIdentifier(IBMVSWizCreateTblWidgetObj.tablespaceComboBox.Text);
					
			return( bodyStmt );			
		}
	}
}
