/*
 * Generates DDL clauses that add, drop and alter unique-key constraints. GetAlterDDL reads the new
 * key's action flag through GetAllUniqueKeyOptions. A drop yields a DROP UNIQUE clause, and an add
 * yields ADD plus the CONSTRAINT clause from GetCreateDDL. A modify yields both, but only when
 * HasUniqueKeyChanged finds a difference. The protected useOriginalNameForDrop flag is shared
 * state: it is set just before GetDropDDL so that a renamed key is dropped under its old name, and
 * it is cleared right after.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2
{
    public class VSUniqueKeyDB2 : VSUniqueKey
    {
        private string stmtSeparator;
        /// <summary>
        /// When true, GetDropDDL uses OriginalName instead of Name. It stays false except around
        /// the drop in a modify.
        /// </summary>
        protected bool useOriginalNameForDrop = false;

        public VSUniqueKeyDB2(VSConnection vsConnection)
            : base(vsConnection)
        {
            this.stmtSeparator = IBM.Data.Tools.BravoZa.Core.StatementSeparator;

        }
        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new UniqueKeyPropertiesDB2();
        }

        public override string GetDropDDL(IUniqueKey dbObject)
        {
            string dropDDLstmt = "";
            UniqueKey uniquekey = dbObject as UniqueKey;
            if (uniquekey != null)
            {
                // The result is a bare clause such as DROP UNIQUE UK1, with no table or
                // terminator. Input that is not a UniqueKey gives an empty string.
                if ( ! useOriginalNameForDrop )
                    dropDDLstmt = "DROP UNIQUE " + uniquekey.Name;
                else
                    dropDDLstmt = "DROP UNIQUE " + uniquekey.OriginalName;

            }
            return dropDDLstmt;
        }

        public override string GetDropSource(IUniqueKey dbObject)
        {
            // Falls back to "@" when no statement separator is loaded. The drop clause itself is
            // written as an SQL comment line.
            string endl = this.stmtSeparator;

            if (null == endl)
                endl = "@";

            return "-- " + GetDropDDL(dbObject) + CNLS.EndOfLine + endl + CNLS.EndOfLine;
        }

        public override string GetCreateDDL(IUniqueKey dbObject)
        {

            string sql = "";
            UniqueKey uk = dbObject as UniqueKey;
            if (uk != null)
                sql = GetUKCodeGen(uk);

            return sql;
        }


        public string GetUKCodeGen(UniqueKey uk)
        {
            string columns = null;
            string statement = null;

            string userErrors = "";

            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceInfo);

                if (uk == null)
                    return null;

                // A missing name and missing columns are both collected rather than returned at
                // once, so the user sees every problem in one message. The name is set to empty so
                // that a statement can still be built.
                if (uk.Name == "" || uk.Name == null)
                {
                    userErrors += CNLS.loadString("USER_ERROR_UKEY_NO_NAME") + "\r\n";
                    uk.Name = "";
                }

                if (uk.ListOfColumns == null || uk.ListOfColumns.Count == 0)
                {
                    userErrors += CNLS.loadString("USER_ERROR_UKEY_NO_COLUMNS") + "\r\n";
                }

                // A null column text returns null straight away, before any collected user errors
                // are raised.
                columns = uk.GetAllColumns();

                String KeyName = uk.Name;

                if ((columns == null))
                {
                    return null;
                }
                else
                {

                    // Example: name UK1 with column text C1, C2 gives a new line, a tab, then
                    // CONSTRAINT UK1 UNIQUE (C1, C2).
                    statement =
                        Environment.NewLine + '\t' +
                        "CONSTRAINT " + KeyName +
                        " UNIQUE " +
                        "(" + columns + ")";

                }

            }
            catch (Exception e)
            {
                // Exceptions are only traced, and statement keeps whatever had been built,
                // possibly null.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, e.Message);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, statement);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceInfo);

            if ((userErrors == null) || (userErrors.Length == 0))
                return statement;

            // The exception carries the partial statement along with the error text, so callers
            // can still show what was generated.
            throw new VSCreateDDLException(userErrors, statement);
        }

        public override string GetAlterDDL(IUniqueKey oldObj, IUniqueKey newObj)
        {
            string ret = "";
            UniqueKey originalUK = oldObj as UniqueKey;
            UniqueKey newUK = newObj as UniqueKey;

            // A missing new key yields an empty string. A missing original is passed on and
            // matters only in the modify case, where HasUniqueKeyChanged treats it as a change.
            if (newUK == null)
            {
                return ret;
            }

            string uniqueKeyDDL = GetAllUniqueKeyOptions(originalUK, newUK);
            if (uniqueKeyDDL != null && uniqueKeyDDL.Length > 0)
            {
                ret = uniqueKeyDDL;
            }
            // A trailing line break is added only when some DDL was produced, so an unchanged key
            // contributes nothing.
            if (ret != null && ret.Length > 0)
            {
                ret += "\r\n";
            }
            return ret;
        }


        private string GetAllUniqueKeyOptions(UniqueKey originalUK, UniqueKey newUK)
        {
            string ddl = null;

            // ActionFlag holds text, so each enum value is compared as its integer written as a
            // string. ddl starts null; in C#, adding text to null yields that text. A flag that
            // matches none of the cases returns null.
            if (newUK.ActionFlag == ((int)IBMObjectBase.ACTION_FLAG.ACTION_DROP).ToString())
            {
                ddl += GetDropDDL(newUK);
                ddl += "\r\n";
            }
            else if (newUK.ActionFlag == ((int)IBMObjectBase.ACTION_FLAG.ACTION_ADD).ToString())	// ADD
            {
                ddl += " ADD " + GetCreateDDL(newUK);
                ddl += "\r\n";
            }
            else if (newUK.ActionFlag == ((int)IBMObjectBase.ACTION_FLAG.ACTION_MODIFY).ToString())	// MODIFY
            {
                if (HasUniqueKeyChanged(originalUK, newUK))
                {
                    // The drop uses the original name
                    this.useOriginalNameForDrop = true;
                    ddl += GetDropDDL(newUK);
                    // Reset at once so that later GetDropDDL calls, such as for ACTION_DROP, use
                    // the current name.
                    this.useOriginalNameForDrop = false;
                    ddl += "\r\n";

                    ddl += " ADD " + GetCreateDDL(newUK);
                    ddl += "\r\n";
                }
            }

            return ddl;
        }

        private bool HasUniqueKeyChanged(Core p_a, Core p_b)
        {
            bool changed = false;

            try
            {
                UniqueKey pOriginalUK = p_a as UniqueKey;
                UniqueKey pNewUK = p_b as UniqueKey;

                System.Collections.IEnumerator colListEnum;

                if ((pOriginalUK != null) && (pNewUK != null))
                {
                    // Names are compared case-sensitively (ignoreCase false), so renaming uk1 to
                    // UK1 counts as a change.
                    if (String.Compare(p_a.Name, p_b.Name, false) != 0)
                        return true;

                    // A difference in column count settles the result before any per-column check.
                    if (pOriginalUK.ListOfColumns.Count != pNewUK.ListOfColumns.Count)
                        return true;

                    // Each key of the new column list is looked up in both lists. A key missing
                    // from the original list counts as a change; otherwise columns present in both
                    // are compared by name.
                    colListEnum =
                        pNewUK.ListOfColumns.Keys.GetEnumerator();
                    while (colListEnum.MoveNext())
                    {
                        Core origCol =
                            pOriginalUK.ListOfColumns[colListEnum.Current] as Core;
                        Core newCol =
                            pNewUK.ListOfColumns[colListEnum.Current] as Core;

                        if ((origCol == null) && (newCol != null))
                            return true;
                        if ((origCol == null) || (newCol == null))
                            continue;

                        if (String.Compare(origCol.Name, newCol.Name,
                                           false) != 0)
                            return true;
                    }
                }
                else if (pOriginalUK != null)
                {
                    // p_a is not null but p_b is!
                    return true;
                }
                else if (pNewUK != null)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, e.Message);
                changed = true;
            }

            // Reached when no difference was found or when both inputs were null, giving false, or
            // after a traced exception, giving true.
            return changed;
        }

    }
}
