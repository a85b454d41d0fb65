/*
 * Reads the table of registered ADO.NET provider factories once, at construction, and answers
 * whether a provider with a given invariant name is registered. CheckProvider walks the rows and
 * uses CheckProviderWithInvariantName to pick rows whose InvariantName column equals the name.
 * When a version is given, it also uses CheckProviderVersion to require that version inside the
 * row's AssemblyQualifiedName.
 */
using System;
using System.Data;
using System.Data.Common;

namespace DbProvidersEnum.Name
{
    class DbProvidersEnum
    {
        DataTable dt=null;

        /// <summary>
        /// Constructor
        /// </summary>
        public DbProvidersEnum()
        {
            // The table is a snapshot, so providers registered after construction are not seen.
            dt = DbProviderFactories.GetFactoryClasses();
        }

        public bool CheckProvider(string InvariantName)
        {
            return CheckProvider(InvariantName, null);
        }

        /// <summary>
        /// This procedure checks whether the wished provider is registered
        /// </summary>
        /// <param name="InvariantName">Invariant name of your provider</param> 
        /// <param name="Version">Required assembly version, or null for any</param> 
        /// <returns> True if the provider is registered </returns> 
        public bool CheckProvider(string InvariantName, string Version)
        {
            if (dt == null) throw new ArgumentNullException();

            foreach (DataRow row in dt.Rows)
            {

                // A row with the right name but the wrong version does not end the scan; later
                // rows are still tried.
                if (CheckProviderWithInvariantName(row, InvariantName))
                {
                    if (Version == null)
                    {
                        return true;
                    }
                    else if (CheckProviderVersion(row, Version))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool CheckProviderWithInvariantName(DataRow TheRow, string InvariantName)
        {
            foreach (DataColumn column in dt.Columns)
            {
                string columnName = column.ColumnName.ToString();
                if (columnName == "InvariantName")
                {
                    string columnValue = null;
                    columnValue = TheRow[column].ToString();
                    // String.Compare with two strings is case-sensitive and culture-aware, so
                    // names that differ only in case do not match.
                    if (String.Compare(columnValue, InvariantName) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool CheckProviderVersion(DataRow TheRow, string Version)
        {
            foreach (DataColumn column in dt.Columns)
            {
                string columnName = column.ColumnName.ToString();
                if (columnName == "AssemblyQualifiedName")
                {
                    string columnValue = TheRow[column].ToString();
                    string versionText = "Version=" + Version;
                    int versionIndex = columnValue.IndexOf(versionText, StringComparison.Ordinal);
                    int versionEnd = versionIndex + versionText.Length;
                    if (versionIndex >= 0 && (versionEnd == columnValue.Length || !Char.IsDigit(columnValue[versionEnd])))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
