/*
 * Handles unique-key constraints for this server. GetDbObjectDetails builds a catalog query that
 * lists every unique constraint column of one table, and GetCreateDDL produces the CONSTRAINT …
 * UNIQUE clause for a key object. Validation problems are gathered as messages and raised together
 * after the clause is built, so the caller gets both the errors and the partial DDL.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    public class UniqueKeyI : VSUniqueKeyDB2
    {
        public UniqueKeyI(VSConnection vsConnection) : base(vsConnection)
        {
            this.UIMaxLength = 128;
        }

        /// <summary>
        /// uniqueName is compared with the table name, not the constraint name, so the query
        /// returns every unique key on that table. Null or empty arguments are traced and rejected
        /// with an ArgumentException.
        /// </summary>
        public override VSCommand GetDbObjectDetails(string schemaName,
                                                string uniqueName)
        {
            if ((schemaName == null) || (uniqueName == null)
                || (schemaName.Length == 0) || (uniqueName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Indexes).TraceError, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            
            string SQLCollectionID;

            // Doubling single quotes keeps each name inside its SQL literal. For example, O'Brien
            // becomes 'O''Brien'.
            SQLCollectionID = " where TABSCHEMA ='" + schemaName.Replace("'", "''");
            SQLCollectionID += "'and TABNAME = '" + uniqueName.Replace("'", "''") + "'";

            return base.GetSQLCommand(GetDetailUK(SQLCollectionID));
        }

        /// <summary>
        /// The inner select joins key columns to constraints of type UNIQUE on name, schema and
        /// table. It left-joins column metadata, so a key column without a matching row still
        /// appears with a null type. The derived table lets the appended WHERE use the aliased
        /// names. Ordering by constraint and then position keeps each key's columns together and in
        /// sequence.
        /// </summary>
        private string GetDetailUK(string pcSQLCollectionID)
        {
            string SPQuery;

            SPQuery = "SELECT CONSTNAME, TABSCHEMA, TABNAME, COLNAME, COLSEQ, IDENTITY_GENERATION, TYPENAME " +
                                       "FROM (SELECT a.CONSTRAINT_NAME AS CONSTNAME,  a.CONSTRAINT_SCHEMA AS TABSCHEMA, a.TABLE_NAME AS TABNAME, " +
                                       " a.COLUMN_NAME AS COLNAME, a.ORDINAL_POSITION AS COLSEQ " +
                                       " , c.DATA_TYPE as TYPENAME, c.IDENTITY_GENERATION " +
                                       "  FROM QSYS2.SYSKEYCST a JOIN QSYS2.SYSCST b ON ( a.CONSTRAINT_NAME = b.CONSTRAINT_NAME AND " +
                                       " a.CONSTRAINT_SCHEMA = b.CONSTRAINT_SCHEMA AND " +
                                       " b.CONSTRAINT_TYPE = 'UNIQUE'  AND " +
                                       " a.TABLE_NAME = b.TABLE_NAME AND " +
                                       " a.TABLE_SCHEMA = b.TABLE_SCHEMA ) " +
                                       " LEFT OUTER JOIN QSYS2.SYSCOLUMNS c ON " +
                                       " ( a.TABLE_NAME = c.TABLE_NAME AND " +
                                       " a.TABLE_SCHEMA = c.TABLE_SCHEMA " +
                                       " AND a.COLUMN_NAME = c.COLUMN_NAME " +
                                       " ) ) AS TEMP ";
            string SPOrderBy = " ORDER BY CONSTNAME , COLSEQ";
            return (SPQuery + pcSQLCollectionID + SPOrderBy);
        }


        /// <summary>
        /// Returns an empty string for objects that are not an l. Otherwise it returns
        /// GetUKCodeGen's result, which can be null.
        /// </summary>
        public override string GetCreateDDL(BravoZa.IUniqueKey dbObject)
        {
            string ddl = "";
            BravoZa.l unKeyObj = (BravoZa.l)(dbObject as BravoZa.l);
            if (unKeyObj != null)
                ddl = GetUKCodeGen(unKeyObj);
            return ddl;
        }


        /// <summary>
        /// Produces a tab-indented clause fragment, not a full statement. For example, name K1 with
        /// columns "C1, C2" gives "\r\n\tCONSTRAINT K1 UNIQUE (C1, C2)". A null key, or null from
        /// z(), returns null directly, which skips the error throw at the end even when messages
        /// were gathered.
        /// </summary>
        public string GetUKCodeGen(BravoZa.l uk)
        {
            string columns = null, theRest = null, customErr = "";
            
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.UnKeys).TraceInfo);

                if (uk == null)
                    return null;

                // A name that db2vcxml.f.b rejects queues a message and is cleared, so the
                // generated clause then carries an empty name.
                if (!db2vcxml.f.b(uk.Name))
                {
                    customErr += CNLS.loadString("USER_ERROR_UKEY_NO_NAME") + "\r\n";
                    uk.Name = "";
                }

                if (((BravoZa.g)uk).ListOfColumns == null || ((BravoZa.g)uk).ListOfColumns.Count <= 0)
                    customErr += CNLS.loadString("USER_ERROR_UKEY_NO_COLUMNS") + "\r\n";

                columns = uk.z();
                string name = uk.Name;

                // The name is qualified through a.a only when the parent is an aa with a non-empty
                // ab().
                BravoZa.aa schema = uk.Parent as BravoZa.aa;
                if (schema != null && schema.ab() != null && schema.ab().Length > 0)                
                    name = db2vcmui.nongui.utilities.a.a(schema.ab(), uk.Name, null);                
                            
                if (columns != null)
                    theRest = "\r\n\tCONSTRAINT " + name + " UNIQUE (" + columns + ")";
                else
                    return null;
            }
            catch (Exception spEx)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UnKeys).TraceError, spEx.Message);
                customErr += spEx.Message + "\r\n";
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UnKeys).TraceError, theRest);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.UnKeys).TraceInfo);

            // The exception is raised after the trace exit and carries the fragment, which may be
            // null if an earlier step threw.
            if (customErr != null && customErr.Length > 0)
                throw new VSCreateDDLException(customErr, theRest);

            return theRest;
        }

    }    
}
