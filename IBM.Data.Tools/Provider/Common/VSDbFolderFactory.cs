/*
 * Returns one of the folder providers held by the given connection, chosen by a case-insensitive
 * prefix of the identifier, or null when no prefix matches.
 */
using System;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Data;

namespace IBM.Data.Tools.Provider.Common
{
    using IBM.Data.Tools.BravoZa;

    public class VSDbFolderFactory
    {
        public static VSDbProviderObjectBase CreateDbFolder(VSConnection vsConnection, String identifier)
        {
            // The tests run in order and the first match wins, so "Column..." identifiers also get
            // the tables folder. "Proc..." gets the EDM procedure provider only when it exists and
            // reports ISEDM, and otherwise falls through to ProceduresFolderProvider.
            if (identifier.StartsWith("Table", true, null)) return vsConnection.TablesFolderProvider;
            else if (identifier.StartsWith("Column", true, null)) return vsConnection.TablesFolderProvider;
            else if (identifier.StartsWith("View", true, null)) return vsConnection.ViewsFolderProvider;
            else if ((identifier.StartsWith("Proc", true, null)) && (vsConnection.EDMProcedureFolderProvider != null) && vsConnection.EDMProcedureFolderProvider.ISEDM) return vsConnection.EDMProcedureFolderProvider;
            else if (identifier.StartsWith("Proc", true, null)) return vsConnection.ProceduresFolderProvider;
            else if (identifier.StartsWith("Func", true, null)) return vsConnection.FuncFolderProvider;
            return null;
        }

    }
}
