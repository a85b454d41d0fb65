/*
 * Converts designer object identifiers between part arrays and display or SQL text, and produces
 * check-constraint DDL and catalog queries for an Informix server. IfxObjectIdentifierConverter
 * overrides the ADO.NET converter hooks: BuildString joins parts, FormatPart quotes one part, and
 * UnformatPart parses user text back. For procedures, a three-part BuildString call stores the
 * schema and name in static fields on ProviderCommon, and later two-part calls read them back, so
 * the three-part call must come first. VSConstraintIfx turns Ifx_CheckConstraint model objects
 * into CHECK clauses. GetAlterDDL goes through GetCount, which picks drop, add or drop-then-add
 * from the new object's ActionFlag.
 */
using Microsoft.VisualStudio.Data;
using System;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcxml;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data.AdoDotNet;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    /// Converts object identifiers into strings and back
    /// </summary>
    public sealed class IfxObjectIdentifierConverter
        : AdoDotNetObjectIdentifierConverter
    {
        #region Constructor /Destructor
        /// <summary>
        /// Initializes a new instance of the IfxObjectIdentifierConverter class.
        /// </summary>
        public IfxObjectIdentifierConverter( DataConnection connection )
            : base( connection)
        {
        }

        /// <summary>
        /// For "Procedure", the display form is only the second part. Non-display three parts such
        /// as {"s","p","x"} give "s.p" and store "s" and "p" for later two-part calls.
        /// </summary>
        protected override string BuildString( string typeName, string[] identifierParts, bool forDisplay )
        {
            string str = null;
            int i;
            if( typeName == "Procedure" )
            {
                if (forDisplay)
                {
                    str = identifierParts[1];
                }
                else if (identifierParts.Length == 3)
                {
                    // These static values are shared by every converter instance and stay until
                    // the next three-part procedure call overwrites them.
                    ProviderCommon.SchemaNameHack = identifierParts[0];
                    ProviderCommon.SpNameHack = identifierParts[1];
                    str = identifierParts[0] + "." + identifierParts[1];
                }
                else if (identifierParts.Length == 2)
                {
                    // Two parts that match ignoring case, as in {"p","P"}: "p" equals the stored
                    // SpNameHack "p", so the stored "s.p" is rebuilt. A value that matches neither
                    // stored name returns just the first part.
                    if (string.Compare(identifierParts[0], identifierParts[1], true) == 0)
                    {
                        str = (identifierParts[0] == ProviderCommon.SchemaNameHack) ? ( ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack ) : ((identifierParts[0] == ProviderCommon.SpNameHack) ? ( ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack ) : identifierParts[0]);
                    }
                    else if (string.Compare(identifierParts[0], ProviderCommon.SpNameHack, false) == 0)
                    {
                        // The first part matches the stored procedure name case-sensitively, so
                        // the stored schema-qualified form is used instead of the given parts.
                        str = ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack;
                    }
                    else
                    {
                        str = identifierParts[0] + "." + identifierParts[1];
                    }
                }
                else
                {
                    str = identifierParts[0];
                }
            }
            else if (identifierParts != null && identifierParts.Length > 0)
            {
                // For other types, a single part such as {"t"} yields "\"t\"".
                str = "\"" + identifierParts[0] + "\"";
                for (i = 1; i < identifierParts.Length; ++i)
                {
                    str = forDisplay ? base.BuildString(typeName, identifierParts, forDisplay) : str + ".\"" + identifierParts[i] + "\"";
                }
            }
            // Null for a non-procedure type whose parts are null or empty.
            return  str;
        }

        /// <summary>
        /// Quoting uses the Informix model-identifier formatter on the part's ToString; the
        /// unquoted form comes from the base converter.
        /// </summary>
        protected override string FormatPart( string typeName, object identifierPart, bool withQuotes )
        {
            string str = string.Empty;
            try
            {
                if (withQuotes)
                    str = SQLIdentifierFormatter.FormatModelIdentifierIDS(identifierPart.ToString());
                else
                    str = base.FormatPart(typeName, identifierPart, withQuotes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return str;
        }

        /// <summary>
        /// Splitting is left entirely to the base converter.
        /// </summary>
        protected override string[] SplitIntoParts( string typeName, string identifier)
        {
            return base.SplitIntoParts(typeName, identifier);
        }

        public string ConvertToString(string typeName, object[] identifier, DataObjectIdentifierFormat format)
        {
            string str = null;
            try {
                str = base.ConvertToString(typeName, identifier, format);
            }
            catch (Exception ex) {
                throw ex;
            }
            return str;
        }



        /// <summary>
        /// Inverse of quoted FormatPart: the user-entered text is parsed into an identifier value,
        /// whatever the typeName.
        /// </summary>
        protected override object UnformatPart(string typeName, string identifierPart)
        {
            object obj = null;
            obj = SQLIdentifierFormatter.ParseUserIdentifier(identifierPart);
            return obj;
        }

        #endregion // Overriden AdoDotNetObjectIdentifierConverter Methods

    }    // IfxObjectIdentifierConverter class

    #region InformixCatalog Constraint Classes

    /// <summary>
    /// DDL generator and catalog reader for table check constraints. It only acts on
    /// Ifx_CheckConstraint objects; other constraint types yield empty DDL.
    /// </summary>
    public class VSConstraintIfx : VSConstraint
    {
        private string statementSeparator = null;

        #region Constructor/Destructor
        public VSConstraintIfx(VSConnection vsConnection) : base(vsConnection)
        {
            statementSeparator = IBM.Data.Tools.BravoZa.Core.StatementSeparator;
        }
        #endregion // Constructor/Destructor

        /// <summary>
        /// When true, GetDropDDL names the constraint by OriginalName. GetCount sets it only around
        /// the drop of an UPDATE, so a renamed constraint is dropped under its old name.
        /// </summary>
        protected bool useOriginalNameForDrop;


        #region Overridden VSProviderObjectBase<IConstraint> Methods


        public override void CreateUIParamPropertyInst()
        {
            // Supplies the check-constraint property set used by the designer UI.
            UIParamPropertiesInst = new CheckConstraintPropertiesIfx();

        }

        /// <summary>
        /// Returns "" for a null or non-check object; otherwise for example "DROP CHECK ck1".
        /// </summary>
        public override string GetDropDDL(IBM.Data.Tools.BravoZa.IConstraint dbObject)
        {
            string ddl = "";

            IBM.Data.Tools.BravoZa.Ifx_CheckConstraint objCheckCons = (dbObject as IBM.Data.Tools.BravoZa.Ifx_CheckConstraint);

            if (objCheckCons != null)
            {
                if (useOriginalNameForDrop == true)
                    ddl = "DROP CHECK " + objCheckCons.OriginalName;
                else
                    ddl = "DROP CHECK " + objCheckCons.Name;
            }

            return ddl;
        }

        public override string GetDropSource(IBM.Data.Tools.BravoZa.IConstraint dbObject)
        {

            // The drop statement is emitted commented out, e.g. "-- DROP CHECK ck1\r\n" followed
            // by the separator line.
            return "-- " + GetDropDDL(dbObject) + "\r\n" + IBM.Data.Tools.BravoZa.Core.StatementSeparator + "\r\n";
        }


        /// <summary>
        /// GetConstraintCode may throw VSCreateDDLException when the check expression is blank.
        /// </summary>
        public override string GetCreateDDL(IBM.Data.Tools.BravoZa.IConstraint dbObject)
        {
            string ddl = "";

            IBM.Data.Tools.BravoZa.Ifx_CheckConstraint objCheckCons = (dbObject as IBM.Data.Tools.BravoZa.Ifx_CheckConstraint);
            if (objCheckCons != null)
                ddl = GetConstraintCode(objCheckCons);

            return ddl;
        }

        public override string GetAlterDDL(IBM.Data.Tools.BravoZa.IConstraint oldDbObject, IBM.Data.Tools.BravoZa.IConstraint newDbObject)
        {
            string ddl = "";

            IBM.Data.Tools.BravoZa.Ifx_CheckConstraint origConstraint = (oldDbObject as IBM.Data.Tools.BravoZa.Ifx_CheckConstraint);


            IBM.Data.Tools.BravoZa.Ifx_CheckConstraint newConstraint = ( newDbObject as IBM.Data.Tools.BravoZa.Ifx_CheckConstraint);

            // newDbObject must be an Ifx_CheckConstraint, because GetCount reads its ActionFlag
            // without a null check; the old object may be null.
            string constraint_code = GetCount(origConstraint, newConstraint);

            if (constraint_code != null)
            {
                if (constraint_code.Length != 0)
                    ddl = constraint_code;
            }

            // A trailing newline is added only to non-empty DDL. An unchanged UPDATE or an unknown
            // flag therefore yields "".
            if (ddl != null)
            {
                if (ddl.Length != 0)
                    ddl += "\r\n";
            }

            return ddl;

        }



        #endregion

        #region Helper Methods
        /// <summary>
        /// The method returns the create SQL DDL for the Constraint
        /// </summary>
        /// <param name="ck">Constraint object as a Ifx_CheckConstraint</param>
        /// <returns>A string representing the SQL DDL used to create the Constraint, or null if no constraint is given. </returns>
        public string GetConstraintCode(IBM.Data.Tools.BravoZa.Ifx_CheckConstraint ck)
        {
            // Errors collect here and are thrown after tracing, so the trace records the generated
            // text even when creation fails.
            string ddl = "";
            string errors = "";
            try
            {

                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Constraint).TraceInfo);

                // A null constraint returns null before any validation, so no exception is raised
                // for it.
                if (ck == null)
                    return null;

                // A blank expression queues a localized error. Text is reset to "" so a clause can
                // still be built and carried in the exception.
                if (IBMDataUtil.IsNullOrEmptyTrim(ck.Text))
                {
                    errors += CNLS.loadString("USER_ERROR_CCHK_NO_EXP") + "\r\n";
                    ck.Text = "";
                }

                string name = ck.Name;

                // Unnamed: "CHECK (x > 0)". Named ck1: " \r\n\tCHECK (x > 0) CONSTRAINT ck1", with
                // the name placed after the check as Informix expects.
                if (IBMDataUtil.IsNullOrEmptyTrim(name))
                {
                    ddl = "CHECK (" + ck.Text + ")";
                }
                else
                {
                    ddl = " \r\n" +
                        "\tCHECK (" + ck.Text + ") CONSTRAINT " + name;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Constraint).TraceError, e.Message);
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Constraint).TraceError, ddl);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Constraint).TraceInfo);
            // The exception carries both the error text and the partial DDL.
            if (errors != null)
            {
                if (errors.Length != 0)
                    throw new VSCreateDDLException(errors, ddl);
            }
            return ddl;

        } // end of method GetConstraintCode

        /// <summary>
        /// The method compares the old constraint to the new constraint, and
        /// writes out the appropriate DDL based on their diffs.
        /// This method depends on the action flags set on the new constraint.
        /// </summary>

        private string GetCount(IBM.Data.Tools.BravoZa.Ifx_CheckConstraint origConstraint, IBM.Data.Tools.BravoZa.Ifx_CheckConstraint newConstraint)
        {
            // ddl starts null. C# string concatenation treats null as empty, so a DROP of ck1
            // gives "DROP CHECK ck1\r\n".
            string ddl = null;

            if (newConstraint.ActionFlag == IBM.Data.Tools.BravoZa.ModelObject.ACTION_FLAG.DROP.ToString())
            {
                //DROP
                ddl += this.GetDropDDL(newConstraint);
                if (ddl != null)
                {
                    if (ddl.Length != 0)
                        ddl += "\r\n";
                }
            }
            else
                if (newConstraint.ActionFlag == IBM.Data.Tools.BravoZa.ModelObject.ACTION_FLAG.ADD.ToString())
                {
                    //ADD
                    ddl = ddl + (" ADD " + GetCreateDDL(newConstraint));

                    if (ddl != null)
                    {
                        if (ddl.Length != 0)
                            ddl += "\r\n";
                    }
                }
                else
                    if (newConstraint.ActionFlag == IBM.Data.Tools.BravoZa.ModelObject.ACTION_FLAG.UPDATE.ToString())
                    {
                        //drop and add  UPDATE
                        if (compareConstraintObject(origConstraint, newConstraint))
                        {
                            // The flag is reset right after the drop so later drops use the
                            // current name. Renaming ck1 to ck2 with text x>0 gives "DROP CHECK
                            // ck1\r\n ADD \r\n\tCHECK (x>0) CONSTRAINT ck2\r\n".
                            useOriginalNameForDrop = true;
                            ddl += this.GetDropDDL(newConstraint);
                            useOriginalNameForDrop = false;
                            if (ddl != null)
                            {
                                if (ddl.Length != 0)
                                    ddl += "\r\n";
                            }
                            ddl = ddl + (" ADD " + GetCreateDDL(newConstraint));
                            if (ddl != null)
                            {
                                if (ddl.Length != 0)
                                    ddl += "\r\n";
                            }
                        }
                    }


            return ddl;
        }

        /// <summary>
        /// Returns true when the constraints differ: exactly one is null, or Name or Text differ
        /// under a case-sensitive comparison. Both null counts as equal. An exception is traced and
        /// reported as no difference.
        /// </summary>
        private bool compareConstraintObject(IBM.Data.Tools.BravoZa.Ifx_CheckConstraint origConstraint, IBM.Data.Tools.BravoZa.Ifx_CheckConstraint newConstraint)
        {
            bool diffExist = false;
            try
            {
                if (origConstraint == null && newConstraint == null) return false;

                if (origConstraint == null && newConstraint != null) return true;

                if (origConstraint != null && newConstraint == null) return true;

                if (string.Compare(origConstraint.Name, newConstraint.Name, false) != 0)
                    return true;

                if (string.Compare(origConstraint.Text, newConstraint.Text, false) != 0)
                    return true;

            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Constraint).TraceError, e.Message);
            }

            return diffExist;
        }

        #endregion Helper methods

        #region Stuff for not supporting DB2 comments on CHECK constraints
        /// <summary>
        /// No comment DDL is produced for check constraints.
        /// </summary>
        public override string GetComments(IBM.Data.Tools.BravoZa.IConstraint dbObject)
        {
            return null;
        }

        #endregion

        #region Catalog specific methods

        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            // Both schema and table name are required; an empty or null value is traced and
            // rejected with ArgumentException.
            if (schemaName == null || schemaName.Length == 0 ||
                uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.General).TraceError,
                    "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }

            string strWhereClause;
            // Single quotes are doubled so the names fit inside SQL string literals, e.g. O'Brien
            // becomes 'O''Brien'.
            strWhereClause = " and b.owner='" + schemaName.Replace("'", "''") + "' and b.tabname = '" + uniqueName.Replace("'", "''") + "'";
            return base.GetSQLCommand(GetCheckConstraintAndDetailsQuery(strWhereClause));
        }

        #endregion //catalog API


        string GetCheckConstraintAndDetailsQuery(string whereClause)
        {

            // Joins sysconstraints to systables by tabid and to syschecks by constrid. The query
            // keeps constrtype 'C' rows and syschecks rows of type 'T', returning constraint name,
            // owner, table and trimmed check text.
            string query = @"select a.constrname as ""CONSTNAME"", 
							   b.owner as ""TABSCHEMA"", 
								b.tabname as ""TABNAME"",
								TRIM(c.checktext) as ""TEXT"" 
							from sysconstraints a, systables b, syschecks c 
							where a.tabid = b.tabid and a.constrtype = 'C' and a.constrid = c.constrid and c.type = 'T' ";

            // whereClause is appended directly after the fixed conditions, so it must begin with "
            // and".
            query += whereClause;
            query += "ORDER BY b.owner, b.tabname, a.constrname";

            return query;
        }
    }
    #endregion
}
