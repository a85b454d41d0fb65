/*
 * Builds the SQL text for check constraints: the CONSTRAINT ... CHECK clause for creation, the
 * DROP CHECK clause, ALTER clauses chosen by the constraint's action flag, and a COMMENT ON
 * CONSTRAINT statement. Each public method takes a general IConstraint and acts only when it is an
 * af, otherwise returning an empty or null result. GetAlterDDL relies on GetCheckAlterDDL, which
 * calls GetCreateDDL and GetDropDDL; for a drop-and-add it sets the shared useOriginalNameForDrop
 * flag around the drop call. GetConstraintCode throws VSCreateDDLException carrying the partial
 * text when the name or expression fails f.b.
 */
using System;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcxml;
using ibmobx = IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Summary description for VSConstraint.
	/// </summary>
	public class VSConstraintDB2 : VSConstraint
	{
		string statementSeparator;
		/// <summary>
		/// When true, GetDropDDL uses b() instead of Name; GetCheckAlterDDL turns it on for one
		/// drop call and then off again.
		/// </summary>
		protected bool useOriginalNameForDrop;
		public VSConstraintDB2(VSConnection vsConnection) : base(vsConnection)
		{			
			statementSeparator = ibmobx.Core.StatementSeparator;
		}

		public override void CreateUIParamPropertyInst() 		
		{
			UIParamPropertiesInst = new IBM.Data.Tools.Provider.DB2.CheckConstraintPropertiesDB2();
		}

		public override string GetDropDDL(IBM.Data.Tools.BravoZa.IConstraint dbObject)
		{
			string str = "";
			
			IBM.Data.Tools.BravoZa.af c = dbObject as IBM.Data.Tools.BravoZa.af;
			if (c != null)
			{
				if(useOriginalNameForDrop)
				{
					str = "DROP CHECK " + c.b();
				}
				else
					str = "DROP CHECK " + c.Name;
			}
			return str;		
		}

		public override string GetDropSource(IBM.Data.Tools.BravoZa.IConstraint dbObject)
		{
			string terminator = null;
			// If p.r does not supply a terminator, "@" is used, giving e.g. "-- DROP CHECK
			// CK1\r\n@\r\n", with the drop written as a SQL comment line.
			if (!IBM.Data.Tools.db2vcxml.p.r(ref terminator)) terminator = "@";
			return ("-- " + GetDropDDL(dbObject) + "\r\n" + terminator + "\r\n");
		}

		public override string GetCreateDDL(IBM.Data.Tools.BravoZa.IConstraint dbObject)
		{
			string str = "";
			IBM.Data.Tools.BravoZa.af ibmcc=dbObject as IBM.Data.Tools.BravoZa.af;
			if( ibmcc != null)
				str = GetConstraintCode(ibmcc);			
			return str;
		}

		public override string GetAlterDDL(IBM.Data.Tools.BravoZa.IConstraint oldDbObject, IBM.Data.Tools.BravoZa.IConstraint newDbObject) 
		{		
			string alterDDL = "";
			IBM.Data.Tools.BravoZa.af oldcc=oldDbObject as IBM.Data.Tools.BravoZa.af;
			IBM.Data.Tools.BravoZa.af newcc=newDbObject as IBM.Data.Tools.BravoZa.af;
			// newDbObject must be an af: if newcc is null, the ac() call in GetCheckAlterDDL
			// throws.
			string chkStr = GetCheckAlterDDL(oldcc, newcc);
			if (chkStr != null && chkStr.Length != 0) 
			{
				alterDDL = chkStr;
				// GetCheckAlterDDL already ends its text with a line break, so the result ends
				// with two, e.g. " ADD \r\n\tCONSTRAINT CK1 CHECK (X>0)\r\n\r\n".
				if (alterDDL.Length != 0) 					
					alterDDL += "\r\n";				
			}
			return alterDDL;
		}		
		
		//Get the DDL for the definition of a Check Constraint.
		public string GetConstraintCode(IBM.Data.Tools.BravoZa.af ck)
		{
			string code = "";						
			string errors = "";
			
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Constraint).TraceInfo);
				if (ck == null)	return null;
							
				// Each failed check adds a message and blanks that field on ck itself, so both
				// problems are reported together and text such as "\r\n\tCONSTRAINT  CHECK ()" is
				// still built and passed in the exception.
				if (!IBM.Data.Tools.db2vcxml.f.b(ck.Name))
				{
					errors += CNLS.loadString("USER_ERROR_CCHK_NO_NAME")+ "\r\n";
					ck.Name = "";
				}
				if (!IBM.Data.Tools.db2vcxml.f.b(ck.c()))
				{
					errors += CNLS.loadString("USER_ERROR_CCHK_NO_EXP") + "\r\n";
					ck.a("");
				}		
				string cname=ck.Name;
				code = "\r\n\tCONSTRAINT " + cname+" CHECK ("+ck.c()+")";				
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Constraint).TraceError, e.Message);
			}
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Constraint).TraceError, code);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Constraint).TraceInfo);
			if (errors != null && errors.Length != 0)
			{				
				throw new VSCreateDDLException(errors, code);
			}
			return code;
		}				

		//Get the DDLs to add, drop or alter a Check Constraint, each followed by a line break.
		private string GetCheckAlterDDL(IBM.Data.Tools.BravoZa.af oldCheck, IBM.Data.Tools.BravoZa.af newCheck)
		{			
			string ddl = null;

			// The action flag is stored as text and compared against the enum member names.
			if (newCheck.ac() == ibmobx.c.ACTION_FLAG.ADD.ToString())
			{				
				// ddl starts as null, and concatenating null yields an empty string, so the result
				// begins with " ADD ".
				ddl = ddl + " ADD " + GetCreateDDL(newCheck);
				if (ddl != null && ddl.Length != 0)
					ddl += "\r\n";					
			}
			else if (newCheck.ac() == ibmobx.c.ACTION_FLAG.DELETE.ToString())
			{
				ddl += GetDropDDL(newCheck);
				if (ddl != null && ddl.Length != 0)
					ddl += "\r\n";					
			}
			else if (newCheck.ac() == ibmobx.c.ACTION_FLAG.DROP_ADD.ToString())
			{
				// An unchanged DROP_ADD returns null, which GetAlterDDL turns into an empty
				// string.
				if (!IsModified(oldCheck, newCheck))
					return ddl;

				// The drop names the constraint by b(), while the re-add below uses the current
				// Name.
				useOriginalNameForDrop = true;
				ddl += GetDropDDL(newCheck);
				useOriginalNameForDrop = false;
				if (ddl != null && ddl.Length != 0)
					ddl += "\r\n";
				ddl = ddl + " ADD " + GetCreateDDL(newCheck);					
				if (ddl != null && ddl.Length != 0)
					ddl += "\r\n";	
			}
			return ddl;
		}

		//Check whether the name or the expression of the Check Constraint has changed.
		private bool IsModified(IBM.Data.Tools.BravoZa.af oldCheck, IBM.Data.Tools.BravoZa.af newCheck)
		{
			try
			{
				if (oldCheck == null && newCheck == null)
					return false;
				if (oldCheck == null || newCheck == null)
					return true;
				// The comparison is case-sensitive, so renaming CK1 to ck1 counts as a change; two
				// null names compare equal.
				if (string.Compare(oldCheck.Name, newCheck.Name, false) != 0)
					return true;
				if (string.Compare(oldCheck.c(), newCheck.c(), false) != 0)
					return true;
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Constraint).TraceError, e.Message);
			}
			return false;
		}
		
		//Get the comment statement for the constraint.
		public override string GetComments(IBM.Data.Tools.BravoZa.IConstraint dbObject)
		{
			string scs=null;
			try
			{
				IBM.Data.Tools.BravoZa.af ck=dbObject as IBM.Data.Tools.BravoZa.af;
				if(ck!=null)
				{					
					IBM.Data.Tools.BravoZa.aa tb=ck.Parent as IBM.Data.Tools.BravoZa.aa;
					if (tb != null)
					{
						// The statement is emitted for every DROP_ADD, even with a blank comment,
						// and otherwise only for a non-blank comment; a null Comment outside
						// DROP_ADD makes Trim throw, the catch below swallows it and null is
						// returned.
						if (ck.ac().Equals(IBM.Data.Tools.BravoZa.c.ACTION_FLAG.DROP_ADD.ToString()) || (ck.Comment.Trim() != ""))
						{
							// scs starts as null, so the text begins with a line break and the
							// statement separator.
							scs = scs + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator +"\r\n";							
							scs = scs + "COMMENT ON CONSTRAINT "; 
							// The target name is built in two a.a calls: first from the table's
							// ab() and Name, then from that result and the constraint name.
							string f=IBM.Data.Tools.db2vcmui.nongui.utilities.a.a(tb.ab(), tb.Name,null);
							scs=scs +IBM.Data.Tools.db2vcmui.nongui.utilities.a.a(f,ck.Name,null);
							// The comment goes through FormatUserComment before it is placed
							// inside single quotes.
							scs = scs + " IS '" +IBM.Data.Tools.Utilities.Common.SQLIdentifierFormatter.FormatUserComment(ck.Comment)+"'";			
							scs = scs + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator +"\r\n";
						}
					}
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Constraint).TraceError, e.StackTrace);
			}
			return scs;
		}
	}
}
