using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.LanguageService
{
    /// <summary>
    /// The DB2 SQL language service's service that finds where the body of a CREATE PROCEDURE
    /// statement starts; the designers ask the package for it, and the package the shell, by this
    /// interface's GUID.
    /// </summary>
    [Guid("bb47cd41-5c93-4d78-b248-d86fec800c33")]
    public interface IDB2ProcedureBodyLocator
    {
        /// <summary>
        /// The character offset of the body in the statement.
        /// </summary>
        long FindStoredProcedureBody(string procedureStatement);
    }
}
