/*
 * Generates DDL fragments for foreign keys: a constraint clause for creation, a DROP FOREIGN KEY
 * clause, and alter text that combines them according to the new key's ActionFlag. GetAlterDDL
 * calls GetFKAlterStatement, which calls GetDropDDL and GetCreateDDL; GetCreateDDL goes through
 * GetFKCodeGen, which uses ListPKCols for the parent columns. FKeyHasChanged decides whether a
 * drop-and-create pair is needed at all. The connection given to the constructor supplies the
 * statement separator and the feature list.
 */
using System;
using System.Collections;
using System.Data.Common;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2
{
    public class VSForeignKeyDB2 : VSForeignKey
    {
        private String fkeyStmtSeparator = Core.StatementSeparator;

        protected VSConnection vsConn = null;
        
        //Flags
        protected bool useOriginalNameForDrop = false;

        public VSForeignKeyDB2(VSConnection vsConnection) :
            base(vsConnection)
        {
            this.vsConn = vsConnection;
        }
        
        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new ForeignKeyPropertiesDB2();
        }

        /// <summary>
        /// Returns an empty string for anything that is not a ForeignKey; the clause carries no
        /// table name of its own.
        /// </summary>
        public override String GetDropDDL(IForeignKey dbObject)
        {
            string retVal = "";
            ForeignKey fk = dbObject as ForeignKey;
            if (fk != null)
            {
				if (useOriginalNameForDrop)
				{
					retVal = "DROP FOREIGN KEY " + fk.GetDB2Name();
				}
				else
				{
					retVal = "DROP FOREIGN KEY " + fk.Name;
				}
            }
            return retVal; 
        }

        /// <summary>
        /// Emits the drop as an SQL comment line followed by the separator: with the default "@"
        /// and a key FK1 the result is "-- DROP FOREIGN KEY FK1", a line break, "@" and another
        /// line break. The separator comes from the connection properties when KEY_STMTSEP is
        /// present.
        /// </summary>
        public override String GetDropSource(IForeignKey dbObject)
        {
            string stmtSep = "";
            if (vsConn.ListOfProperties.TryGetValue(VSConnection.KEY_STMTSEP, out stmtSep)==false)	stmtSep = "@";
            return "-- "+ GetDropDDL(dbObject) + "\r\n" + stmtSep + "\r\n";
        }

        public override String GetCreateDDL(IForeignKey dbObject)
        {
            string stmt = "";
            ForeignKey fkey = dbObject as ForeignKey;
			if (fkey != null)
			{
				stmt = GetFKCodeGen(fkey);
			}
            return stmt; 
        }

        /// <summary>
        /// Collects every problem with the name, columns and parent table in errorMsg instead of
        /// stopping at the first one. Missing values become empty strings so the partial text can
        /// still be built, and when any problem was found VSCreateDDLException carries both the
        /// messages and that partial text. Exceptions raised while building are only traced.
        /// </summary>
        public String GetFKCodeGen(ForeignKey fk)
        {
            string colStr = null;
            string retCodeStr = null;
            string errorMsg = "";

            try
            {
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.BRNG).TraceInfo);

                if (fk == null) return null;

                if (Core.IsNullOrEmpty(fk.Name))
                {
                    errorMsg += CNLS.loadString("USER_ERROR_FKEY_NO_NAME") + "\r\n";
                    fk.Name = "";
                }
				
                if (fk.ListOfColumns == null)
                {
                    errorMsg += CNLS.loadString("USER_ERROR_FKEY_NO_COLUMNS")
                        + "\r\n";
                }
				else if (fk.ListOfColumns.Count > 0)
                {
                    colStr = fk.GetListOfColumns();
                }
                
                // A null column list and an empty one both leave colStr empty, but only a null
                // list is reported as an error.
                if (colStr == null)
                {
                    colStr = "";
                }

                // Without a parent table no constraint text is built and retCodeStr stays null; an
                // ON DELETE clause added later then starts the text, since concatenating with null
                // yields just the appended part.
                if (fk.ReferentialTable == null || fk.ReferentialTable.Length == 0)
                {
                    errorMsg += CNLS.loadString("USER_ERROR_FKEY_NO_TABLENAME") + "\r\n";
                    fk.ReferentialTable = "";
                }
                else
                {
                    // For key FK1 where GetListOfColumns returned "(DEPTNO)", referencing S.DEPT
                    // with parent column DEPTNO, this gives "CONSTRAINT FK1 FOREIGN KEY (DEPTNO)"
                    // and, on a further indented line, "REFERENCES S.DEPT (DEPTNO)".
                    retCodeStr = 
                    "\r\n\t" + "CONSTRAINT " + fk.Name + 
                    " FOREIGN KEY " +  colStr + "\r\n\t\tREFERENCES " + fk.ReferentialSchema + "." + fk.ReferentialTable + " " + 
                    ListPKCols(fk);
                }

                if (fk.DeleteRule != null && fk.DeleteRule.Length > 0)
                {
                    retCodeStr = retCodeStr + "\r\n\t\tON DELETE " + fk.DeleteRule;
                }
                // ON UPDATE is written only when the connection lists the ON_UPDATE_NO_ACTION
                // feature, and then only for a non-empty rule.
                if (vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.ON_UPDATE_NO_ACTION))
                {
                    // update rule can be empty
                    // update rule only applicable when update is done on primary key only
                    if (fk.UpdateRule != null && fk.UpdateRule.Length > 0)
                    {
                        retCodeStr += "\r\n\t\tON UPDATE " + fk.UpdateRule;
                    }
                }
            }

            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BRNG).TraceError, ex.Message);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BRNG).TraceError, retCodeStr);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.BRNG).TraceInfo);

            if (errorMsg.Length > 0)
            {
                throw new VSCreateDDLException(errorMsg, retCodeStr);
            }

            return retCodeStr;
        }


        /// <summary>
        /// Wraps the values of ReferentialColumns in parentheses in the order the key collection
        /// enumerates them: values ID and CODE give "(ID, CODE, " and the last two characters are
        /// cut to leave "(ID, CODE)". With no entries nothing is cut and the result is "()".
        /// </summary>
        public String ListPKCols(ForeignKey fk)
        {
            String retStr = "(";

            IEnumerator primaryReferenceTable = fk.ReferentialColumns.Keys.GetEnumerator();
            String columnName;

                while (primaryReferenceTable.MoveNext())
                {
                    columnName = (String) fk.ReferentialColumns[primaryReferenceTable.Current];
                    retStr +=  columnName + ", ";
                }

            if (fk.ReferentialColumns.Count > 0 && retStr != null)
            {
                retStr = retStr.Substring(0, retStr.Length - 2);
            }

            retStr = retStr + ")";

            return retStr;
        }

        /// <summary>
        /// A null or empty statement from GetFKAlterStatement becomes an empty string; any other
        /// text gets one more line break at the end.
        /// </summary>
        public override String GetAlterDDL(IForeignKey oldObj, IForeignKey newObj)
        {
            string retCodeStr = "";
            ForeignKey oldFK = oldObj as ForeignKey;
            ForeignKey newFK = newObj as ForeignKey;
            string stmtStr = GetFKAlterStatement(oldFK, newFK);

            if (stmtStr != null)
            {
                if (!(stmtStr.Length == 0))
                {
					retCodeStr = stmtStr;
                }
            }
			if (retCodeStr.Length > 0)
			{
				retCodeStr += "\r\n";
			}
            return retCodeStr; 
        }

        /// <summary>
        /// Dispatches on the new key's ActionFlag, compared as a string with the enum names. retStr
        /// starts null and grows by concatenation, which treats null as empty, so a DROP gives
        /// "DROP FOREIGN KEY FK1" plus a line break. Any other flag, or DROP_CREATE with no
        /// detected change, returns null. Errors are traced; a VSCreateDDLException, which carries
        /// the validation messages, is thrown on, and after any other the text built so far is
        /// returned.
        /// </summary>
        private String GetFKAlterStatement(ForeignKey oldFK, ForeignKey newFK)
        {
            String retStr = null;

            try
            {
                if (newFK.ActionFlag == ForeignKey.ACTION_FLAG.DROP.ToString())
                {
                    retStr += GetDropDDL(newFK);
                    retStr += "\r\n";
                }
                else if (newFK.ActionFlag == ForeignKey.ACTION_FLAG.CREATE.ToString())
                {
                    retStr = retStr + " ADD " + GetCreateDDL(newFK);
                    retStr += "\r\n";
                }
                else if (newFK.ActionFlag == ForeignKey.ACTION_FLAG.DROP_CREATE.ToString())
                {
                    // The drop uses the name GetDB2Name returns rather than Name, since
                    // FKeyHasChanged also reports a key whose Name differs between old and new.
                    if (FKeyHasChanged(oldFK, newFK))
                    {
                        useOriginalNameForDrop = true;
                        retStr += GetDropDDL(newFK);
                        useOriginalNameForDrop = false;
                        retStr += "\r\n"; 
                        retStr = retStr + " ADD " + GetCreateDDL(newFK);
                        retStr += "\r\n";
                    }
                }
            }

            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BRNG).TraceError, e.Message);
                if (e is VSCreateDDLException) throw;
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.BRNG).TraceInfo);

            return retStr;
        }

        /// <summary>
        /// Compares name, parent schema and table, parent columns, delete and update rules, and
        /// foreign-key columns, all case-sensitively. One null side counts as a change, two nulls
        /// as none. retValue is never set to true, so reaching the end, or any exception, which is
        /// only traced, means no change.
        /// </summary>
        private bool FKeyHasChanged(ForeignKey oldFK, ForeignKey newFK)
        {
            bool retValue = false;

            try
            {
                if (oldFK == null && newFK == null)
                {
                    return false;
                }

                if (oldFK == null)
                {
                    return true;
                }

                if (newFK == null)
                {
                    return true;
                }

                if (string.Compare(oldFK.Name, newFK.Name, false) != 0)
                {
                    return true;
                }

                if (string.Compare(oldFK.ReferentialTable, newFK.ReferentialTable, false) != 0)
                {
                    return true;
                }

                if (string.Compare(oldFK.ReferentialSchema, newFK.ReferentialSchema, false) != 0)
                {
                    return true;
                }

                if (oldFK.ReferentialColumns.Count != newFK.ReferentialColumns.Count)
                {
                    return true;
                }

                IEnumerator keysEnum = newFK.ReferentialColumns.Keys.GetEnumerator();

                while (keysEnum.MoveNext())
                {
                    // A key missing from the old map leaves col2 as an empty string, so any
                    // non-empty new value counts as a change.
                    string col1 = null, col2 = "";
                    string key = keysEnum.Current as string;

                    col1 = newFK.ReferentialColumns[key] as string;

                    if (oldFK.ReferentialColumns[key] != null)
                    {
                        col2 = oldFK.ReferentialColumns[key] as string;
                    }

                    /* If the column entry do not exist in the old database version, then it might be new */
                    if (string.Compare(col1, col2, false) == 0)
                    {
                        continue;
                    }

                    return true;
                }

                if (string.Compare(oldFK.DeleteRule, newFK.DeleteRule, false) != 0)
                {
                    return true;
                }

                if (string.Compare(oldFK.UpdateRule, newFK.UpdateRule, false) != 0)
                {
                    return true;
                }

                if (oldFK.ListOfColumns.Count != newFK.ListOfColumns.Count)
                {
                    return true;
                }

                //Check the columns of foreign key

                keysEnum = newFK.ListOfColumns.Keys.GetEnumerator();

                while (keysEnum.MoveNext())
                {
                    // Here a missing old key leaves col2 null, and string.Compare orders null
                    // before any string, so the pair differs unless the new value is null too.
                    string col1 = null, col2 = null;
                    string key = keysEnum.Current as string;

                    col1 = newFK.ListOfColumns[key] as string;

                    if (oldFK.ListOfColumns[key] != null)
                    {
                        col2 = oldFK.ListOfColumns[key] as string;
                    }

                    /* If the column entry do not exist in the old database version, then it might be new */

                    if (string.Compare(col1, col2, false) == 0)
                    {
                        continue;
                    }

                    return true;
                }
            }

            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BRNG).TraceError, e.Message);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.BRNG).TraceInfo);

            return retValue;
        }
    }
}
