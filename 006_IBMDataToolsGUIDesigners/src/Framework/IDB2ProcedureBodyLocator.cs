using System;

namespace IBM.Data.Tools.LanguageService
{
    /// <summary>
    /// The DB2 SQL language service's service that finds where the body of a CREATE PROCEDURE
    /// statement starts; the designers ask the package for it.
    /// </summary>
    public interface IDB2ProcedureBodyLocator
    {
        /// <summary>
        /// The character offset of the body in the statement.
        /// </summary>
        long FindStoredProcedureBody(string procedureStatement);
    }
}
