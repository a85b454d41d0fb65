/*
 * Turns the wizard's settings, read through GetValueRelativePath, into the drop, create and grant
 * statements for a view. Each statement method calls init first, so the view name always matches
 * the current schema and name settings.
 */
using System;
using IBM.Data.Tools.db2vcnui ;
using IBM.Data.Tools.Utilities.Common ;
using IBM.Data.Tools.db2vcmui.nongui.utilities ;

namespace IBM.Data.Tools.Db2Wizard.view.gui
{
	/// 	<summary>
	/// Generates the SQL statements for the view defined in the view wizard.
	/// </summary>
	public class ViewScriptGenerator : IBM.Data.Tools.db2vcnui.IBMVSBaseCodeGenerator
	{
		/// <summary>
		/// Schema-qualified view name, set by init before every statement is built.
		/// </summary>
		private string viewName ;
		public ViewScriptGenerator ()
		{
		}
		public override string DropStatement()
		{
			init () ;
			string strStmt = "-- " + CNLS.loadString ("VIEW_WIZ_DROPVIEW_COMMENT") + "\r\n" ;
			strStmt = strStmt + "DROP VIEW " + viewName ;
			return strStmt ;
		}
		public override string CreateStatement()
		{
			init () ;	
			string strStmt = "-- " + CNLS.loadString ("VIEW_WIZ_CREATEVIEW_COMMENT") + "\r\n" ;
			strStmt = strStmt + "CREATE VIEW " + viewName + " AS\r\n" ;
			strStmt = strStmt + "       " + GetValueRelativePath ("VIEW_SQLST") ;
			string strCheckOption = GetValueRelativePath ("VIEW_CHECKOPTIONS") ;
			// The setting is compared with localized strings, so only an exact match for the
			// cascaded or local text adds a check clause; any other value adds none.
			if (strCheckOption.CompareTo (CNLS.loadString ("VIEW_WIZ_CHKCONSTRAINTS_CASCADED")) == 0)
				strStmt = strStmt + "\r\n       WITH CASCADED CHECK OPTION";
			else if (strCheckOption.CompareTo (CNLS.loadString ("VIEW_WIZ_CHKCONSTRAINTS_LOCAL")) == 0)
				strStmt = strStmt + "\r\n       WITH LOCAL CHECK OPTION";
			string strComment = GetValueRelativePath ("VIEW_COMMENT") ;
			if (strComment != null && strComment != "")
			{
				// The comment becomes a second statement after StatementSeparator, and only when
				// the comment text is non-empty.
				strStmt = strStmt + "\r\n" + StatementSeparator + "\r\nCOMMENT ON TABLE " + viewName ;
				// Doubling single quotes keeps the comment inside the literal; it's becomes it''s.
				strStmt = strStmt +" IS '"+ strComment.Replace ("'", "''") + "'";
			}	
			return strStmt ;
		}
		public override string GrantStatement()
		{
			init () ;
			string strStmt = "-- " + CNLS.loadString ("VIEW_WIZ_GRANTVIEW_COMMENT") + "\r\n" ;
			strStmt = strStmt + "GRANT ALL ON " + viewName + " TO PUBLIC" ;
			return strStmt ;
		}
		private void init()
		{
			string strSchema = NameUtilities.getQualifiedIdentifier(GetValueRelativePath ("VIEW_SCHEMA")) ;
			string strName = NameUtilities.getQualifiedIdentifier(GetValueRelativePath ("VIEW_NAME")) ;
			// A null or whitespace-only schema leaves the name unqualified; otherwise the two
			// identifier results are joined with a dot.
			if (strSchema != null && strSchema.Trim() != "")
				viewName = strSchema + "." + strName ;
			else 
				viewName = strName ;
		}
	}
}
