/*
 * Generates a DB2 CREATE FUNCTION script by overriding the stored-procedure generator's pieces:
 * header, RETURNS clause, begin label, declarations, body, end, grant and drop. Every piece goes
 * through writeCode, which appends a line to m_procCode and returns that line, so callers can also
 * build the piece as a string. The target platform is read from m_os390 (non-null) and m_as400. On
 * those platforms the ATOMIC block is left out, and comment lines are dropped from the point
 * m_ignoreComments is set after the CREATE line until GenerateTheEndBeginLabel clears it. Because
 * of this the header must be generated before the body, and the end label after it.
 */
using System;
using System.Collections;

using IBM.Data.Tools;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;


namespace IBM.Data.Tools.GUI.Designers.SP {
	/// <summary>
	/// Class VSUDFCodeGenManager derives from VSSPCodeGenManager and generates code
	/// for creating new DB2 user-defined functions.
	/// </summary>
    [System.Runtime.InteropServices.GuidAttribute("09F442F8-DF23-4cb6-B7CE-D6A2AF505416")]
    public class VSUDFCodeGenManager : VSSPCodeGenManager {

		/// <summary>
		/// While true on OS/390 or AS/400, writeCode skips any line whose trimmed text starts with
		/// "--".
		/// </summary>
		private bool m_ignoreComments;
		/// <summary>
		/// Default constructor.
        /// </summary>
		public VSUDFCodeGenManager() {
            m_ignoreComments = false;
		}

        protected override System.String DefaultCodeGenHeaderComment
        {
            get
            {
                return CNLS.loadString("CODE_GEN_DEFAULT_UDF_COMMENT");
            }

        }
        protected override System.String DropStatementComment
        {
            get
            {
                return CNLS.loadString("CODE_DROP_UDF_COMMENT");
            }

        }
        /// <summary>
        /// This keyword is placed into the GRANT and DROP statements, for example "DROP SPECIFIC
        /// FUNCTION schema.name".
        /// </summary>
        protected override System.String CodeGenCreateTokenID
        {
            get
            {
                return "FUNCTION";
            }
        }

        /// <summary>
        /// Generates a create proc statement header.
        /// </summary>
        /// <returns>The header fragment.</returns>
        public override System.String GenerateProcHeader() {
            // Starts as null; appending to a null string in C# treats it as empty, and a null
            // returned by a skipped writeCode adds nothing.
            System.String statement = null;

            statement += writeCode(StatementSeparator);

            // The header comment is written only for platforms other than OS/390 and AS/400.
            if (!m_as400 && m_os390 == null)
            {
                statement += writeCode("--" + CreateProcHeaderComment);
            }
            
            statement += writeCode("CREATE " + m_procSignature);
            
            // Set after the CREATE line, so every comment written from here until the end label is
            // dropped on these platforms.
            if (m_os390 != null
                    || m_as400)
            {
                m_ignoreComments = true;
            }

            // On AS/400 the LANGUAGE and SPECIFIC clauses follow the CREATE line directly.
            if (m_as400)
            {
                statement += writeCode("\tLANGUAGE SQL");
                statement += writeCode("\tSPECIFIC " + SchemaTokenName + m_spName);
            }
            
            return statement;
        }


        /// <summary>
        /// Generates a create function statement header.
        /// </summary>
        /// <param name="returnDataTypes">UDF return types</param>
        /// <param name="outputType">UDF return type</param>
        public void GenerateAS400ProcHeader(SortedList returnDataTypes,
                                        Enum outputType
										)
		{
			// The return values are discarded, so this header reaches the script only through
			// m_procCode. The order is separator, CREATE, RETURNS, LANGUAGE SQL, SPECIFIC.
			writeCode(StatementSeparator);
			writeCode("CREATE " + m_procSignature);
            
            if (m_os390 != null
                || m_as400)
            {
                m_ignoreComments = true;
            }
            GenerateUDFReturnStatement(returnDataTypes,
									   outputType
									   );
			writeCode("\tLANGUAGE SQL");
			writeCode("\tSPECIFIC " + SchemaTokenName + m_spName);
            
        }

        public void GenerateUDFReturnStatement(SortedList returnDataTypes,
                                              Enum outputType)
        {
            // Builds the whole RETURNS clause as one string and writes it as a single line. A
            // scalar function with no entries gets "RETURNS INTEGER", and a table function with no
            // entries gets "RETURNS TABLE ()".
            String statement = "\tRETURNS ";
            Boolean hasTable = outputType.Equals(VSSPManager.UDFOutPutType.TABLE);

            if (hasTable)
            {
                statement += "TABLE (";
            }
            else
            {
                if (returnDataTypes.Count == 0)
                {
                    statement += "INTEGER";
                    writeCode(statement);
                    return;
                }
            }
            int i;

           
            int nParams = 0;
            // Used so that no comma is added after the last entry.
            int lastParamIndex = returnDataTypes.Count - 1;
            bool wrapLine = true;
            // For a table of columns A and B the result is "\tRETURNS TABLE (\r\n\t\tA <type>,
            // \r\n\t\tB <type>)". Each column starts its own indented line because nParams is
            // reset after every column. For a scalar function the type texts of the entries are
            // appended with no separator between them.
            for (i = 0; i < returnDataTypes.Count; ++i)
            {
                // The SortedList indexer looks up by key, so this expects integer keys from 0 to
                // Count-1, each mapped to an IBMSPParamObject.
                IBMSPParamObject param =
                    (IBMSPParamObject)returnDataTypes[i];

                if (hasTable)
                {
                    if (wrapLine)
                    {
                        statement += "\r\n\t\t";
                        wrapLine = false;
                    }
                    statement += param.paramName + " ";
                    nParams++;
                }

                statement += param.GetDataTypeFormalDesc(true, false);

                if (i != lastParamIndex)
                {
                    if (hasTable)
                    {

                        statement += ", ";
                        if (nParams == 1)
                        {
                            nParams = 0;
                            wrapLine = true;
                        }
                    }
                }
            }
            if (hasTable)
            {
                statement += ")";
            }
            writeCode(statement);
        }

		/// <summary>
		///  Generates a begin block label.
		/// </summary>
		/// <returns>The label fragment.</returns>
		public override System.String GenerateTheBeginLabel() {
            // The ATOMIC block label is written only for platforms other than OS/390 and AS/400.
            // On those two platforms nothing is written and null is returned.
            if (null == m_os390 &&
                !m_as400
                )
            {
                return writeCode("F1: BEGIN ATOMIC");
            }
            return null;
		}

		/// <summary>
		///  Generates variable declarations.
		/// </summary>
		/// <returns>The declaration statements fragment.</returns>
		public override System.String GenerateTheVariableDecl() {
            String statement = null;
            if (this.m_varDeclFrag != null)
            {
                // Each writeCode("\r\n") appends "\r\n\r\n", which puts blank lines around the
                // declaration fragment.
                statement += writeCode("\r\n");
                statement += writeCode(m_varDeclFrag);
                statement += writeCode("\r\n");
            }
			return statement;
		}

        protected override String SpecificToken
        {
            get
            {
                return " SPECIFIC ";
            }
        }
		/// <summary>
		///  Generates UDF body statements.
		/// </summary>
		/// <returns>The body statements fragment.</returns>
		public override System.String GenerateTheProcBodyStatements() {
            int i;
			String statements = null;
            String stmntStatement = null;
            // The pre-return fragment is written ahead of the "--" line and the statements.
            if (this.m_preReturnFrag != null)
            {
                stmntStatement += writeCode(this.m_preReturnFrag);
            }

            // On OS/390 and AS/400 this line is dropped, because m_ignoreComments is already true
            // after the header.
            stmntStatement += writeCode("--");
            for (i = 0; i < this.m_SQLStatements.Count; i++) {
				IBMSPSQLStmntObject stmnt = (IBMSPSQLStmntObject) this.m_SQLStatements[i];
				if (stmnt.SQLStmntBody != null) {
					// The statement chosen for the return value is prefixed with "RETURN ".
					if (stmnt.SelectedStatementForReturn) {
						statements += "RETURN ";
					}
					System.String separator = null;
					System.String body = stmnt.SQLStmntBody;
					// On other platforms ";" is appended when the trimmed body lacks one, and the
					// body keeps its original spacing. For example, "SELECT 1 FROM T" becomes
					// "RETURN SELECT 1 FROM T;" when it is the return statement. On OS/390 and
					// AS/400 the body is trimmed and gets no separator. A blank body is written as
					// it is.
					if (stmnt.SQLStmntBody != null && stmnt.SQLStmntBody.Trim().Length != 0) {
						if (!stmnt.SQLStmntBody.Trim().EndsWith(";")) {
							separator = ";";
						}
						//UDF cannot contain certain db2 utility sql/statements
						if ((null != m_os390) || m_as400)
						{
							separator = null;
							// The body is trimmed before it is written.
							body = stmnt.SQLStmntBody.Trim();
						}

					}
					statements += body + separator + "\r\n";
				}               
			}

            // When no statement has a body, the function gets a bare "RETURN ;".
            if (statements == null)
            {
                statements = "RETURN ;";
            }

            // All statements are written as one block, so writeCode checks only the start of the
            // whole block for a leading "--".
            stmntStatement += writeCode(statements);
			return stmntStatement;
		}

		/// <summary>
		/// Generates end block body statements.
		/// </summary>
		/// <returns>The end block statement fragment.</returns>
		public override System.String GenerateTheEndBeginLabel() {
			System.String statement = null;
            if (this.m_exceptionFrag != null)
            {

                // The exception fragment, when present, comes before END.
                statement += writeCode(m_exceptionFrag);
            }
            if (null == m_os390 &&
                !m_as400
                )
            {
                 // END closes the "F1: BEGIN ATOMIC" block, so it is written under the same
                 // platform condition.
                 statement += writeCode("\r\nEND");
            }
            // Turns comment suppression off, so the grant and drop comment lines that follow are
            // written.
            m_ignoreComments = false;
			return statement;
		}
        /// <summary>
        /// Generates parameter declaration.
        /// </summary>
        /// <param name="param">Parameter Object.</param>
        /// <returns>A formatted parameter declaration.</returns>
        protected override System.String GetProcParamDeclaration(IBMSPParamObject param)
        {
            return param.GetDB2ParamDecl(false);
        }

        /// <summary>
        /// Other platforms grant on the specific name with the SPECIFIC keyword. AS/400 and OS/390
        /// grant on m_spName without it. The "--" comment line is still dropped if m_ignoreComments
        /// has not been cleared yet.
        /// </summary>
        public override System.String GenGrantPermissionStatement(bool genStmntSep) {
			System.String statement = null;
            if (genStmntSep)
            {
                statement += writeCode(StatementSeparator);
            }

            statement += writeCode("-- " + GrantPermComment);

			if (null == m_os390) {
				if (!m_as400)
				{
                    statement += writeCode("GRANT EXECUTE ON " + SpecificToken + CodeGenCreateTokenID
                                    + " " + SchemaTokenName
                                    + db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(m_specificName) + " TO PUBLIC");
				}
				else
				{
                    statement += writeCode("GRANT EXECUTE ON " + CodeGenCreateTokenID
                                    + " " + SchemaTokenName
                                    + db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(m_spName) + " TO PUBLIC");
                }
			}
			else {
                statement += writeCode("GRANT EXECUTE ON " + CodeGenCreateTokenID
                                + " " + SchemaTokenName
                                + db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(m_spName) + " TO PUBLIC");
			}

			return statement;
		}

        protected override System.String GrantPermComment
        {
            get
            {
                return CNLS.loadString("CODE_CMNT_UDF_GRNT_ACCESS");
            }

        }
        protected override System.String CreateProcHeaderComment
        {
            get
            {
                return CNLS.loadString("DB2_WIZ_CREATE_UDF_CMNT");
            }

        }
        public override void GenerateSeparatorStatement() {
            // Writes a script-options comment that declares the statement separator; the returned
            // line is not used.
            this.writeCode("-- <ScriptOptions statementSeparator=\"" + this.StatementSeparator + "\"/>");
		}

        /// <summary>
        /// Generates a drop process statement.
        /// </summary>
        /// <returns>A drop process statement.</returns>
        private System.String genDrop()
        {
            System.String statement = null;
            statement += writeCode("-- " + DropStatementComment);
            // AS/400 drops the function by m_spName, and every other platform drops it by
            // m_specificName with SPECIFIC. OS/390 then adds a separator and a COMMIT.
            if (!m_as400)
            {
                statement += writeCode("DROP SPECIFIC " + CodeGenCreateTokenID
                                + " " + SchemaTokenName 
                                + db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(m_specificName));
            }
            else
            {
                statement += writeCode("DROP " + CodeGenCreateTokenID
                                + " " + SchemaTokenName 
                                + db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(m_spName));
            }
            
            if (m_os390 != null)
            {
                statement += writeCode(StatementSeparator);
                statement += writeCode("COMMIT");
            }

            return statement;
        }
        public override System.String GenerateDropProcStatement(bool genStmntSep)
        {
            // With genStmntSep, the drop is placed between script options that turn errors off and
            // back on, each set off by the separator. Without it, only the drop itself is
            // produced.
            if (!genStmntSep)
            {
                return genDrop();
            }
            System.String statement = null;
            statement += writeCode(StatementSeparator);
            statement += writeCode("-- <ScriptOptions errors=\"off\"/>");
            statement += writeCode(StatementSeparator);
            statement += genDrop();
            statement += writeCode(StatementSeparator);
            statement += writeCode("-- <ScriptOptions errors=\"on\"/>"); 
            return statement;
        }

        /// <summary>
        /// Appends a line to the generated code, skipping comment lines
        /// while comments are suppressed on OS/390 and AS/400.
        /// </summary>
        /// <param name="code">The line to append.</param>
        /// <returns>The appended line, or null if it was skipped.</returns>
        protected override System.String writeCode(System.String code)
        {
            if (m_os390 != null
                || m_as400)
            {
                if (m_ignoreComments && code.Trim().StartsWith("--"))
                {
                    return null;
                }
            }
            // The line ending is added here, so callers pass text without it. The returned string
            // is exactly what was appended to m_procCode.
            System.String line = code;
            line += "\r\n";
            m_procCode += line;
            return line;
        }

	}
}
