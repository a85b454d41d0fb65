using System;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace IBM.Data.Tools.Provider.Common
{
    using IBM.Data.Tools.Provider.Package.Common;
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.ModelExtension.Common;

    /// <summary>
    /// Enumerator that first offers each request to the model extensions, then to its own special
    /// cases, and finally to the base implementation.
    /// </summary>
    public sealed class VSEnumerator : AdoDotNetObjectEnumerator
    {
        public VSEnumerator()
            : base()
        {
        }
        public override DataReader EnumerateObjects(string typeName, object[] items, object[] restrictions, string sort, object[] parameters)
        {
            DataReader dr = null;
            DbConnection conn = null;
            //
            // If no connection parameters are supplied or connection fails
            // then the base class implementation returns a dummy datareader
            //
            if (parameters == null || parameters.Length == 0 || parameters[0] == null ||
                parameters[0].ToString() == null || parameters[0].ToString().Length == 0)
            {
                // parameters[0] selects the special case below, so a missing or empty value is
                // rejected.
                throw new System.ArgumentException("Invalid arguments to Enumerate");
            }

            try
            {
                if (Connection != null)
                {
                    // The provider connection stays locked until the finally block below. It is
                    // unlocked only when a connection was obtained.
                    conn = Connection.GetLockedProviderObject(-1) as DbConnection;

                    VSConnectionSupport csSup = Connection.ConnectionSupport as VSConnectionSupport;
                    string csType = csSup.InvariantName;                    
                    VSProvider prov = ProviderManager.GetManager().GetProvider(csType);
                    VSConnection vsConn = prov.CreateConnection(conn);                    

                    // Special case where we need to return the catalog AND schema so add an empty schema to the restrictions.
                    try
                    {
                        // A stored procedure column request with an empty third restriction is
                        // narrowed to the "RESULTSET" columns. Any failure here is ignored so
                        // enumeration goes on.
                        if (typeName.Equals("StoredProcedureColumnVal") && restrictions.Length == 3 && restrictions[2] == null)
                        {
                            restrictions[2] = "RESULTSET";
                        }
                    }
                    catch { }

                    //try to get an overridden enumerator, otherwise check for the pk/fk and Lobs
                    dr = MExtensionFactory.Enumerate(typeName, vsConn, restrictions, sort, parameters);
                    // These fallbacks run only when no extension handled the type.
                    if (dr == null)
                    {
                        if (parameters[0].ToString().StartsWith("PrimaryKey", true, null))
                        {   //key columns of a primary key for a given table
                            if (vsConn.PrimaryKeysObjectProvider != null)
                                dr = vsConn.PrimaryKeysObjectProvider.GetDataReaderDbObjectDetails(restrictions[0].ToString(), restrictions[1].ToString());
                        }
                        else if (parameters[0].ToString().StartsWith("TabForeignKeyCol", true, null))
                        {  //fk columns of a foreign key for a given table
                            if (vsConn.ForeignKeysObjectProvider != null)
                                dr = vsConn.ForeignKeysObjectProvider.GetDataReaderDbObjectDetails(restrictions[0].ToString(), restrictions[1].ToString());
                        }
                        else if (parameters[0].ToString().StartsWith("Connection", true, null))
                        {  //db name for the passed connection
                            dr = vsConn.GetDataReaderDbObject();
                        }
                        else if (typeName.StartsWith("TabIndexS", true, null))
                        {   //Indexes for the specified tables (used by the EDM)
                            if (vsConn.TablesFolderProvider != null)
                                dr = vsConn.TablesFolderProvider.GetDataReaderIndexes(restrictions[0].ToString(), restrictions[1].ToString(), "I");
                        }
                        else if (parameters[0].ToString().StartsWith("Database", true, null))
                        {   //db name for the passed connection (same us connection object)
                            if (vsConn.SchemaObjectProvider != null)
                                dr = vsConn.SchemaObjectProvider.GetDataReaderDbObject();
                        }
                    }
                    // Still null, so the base enumerator answers. It yields an empty reader when
                    // nothing is available.
                    if (dr == null)
                    {
                        //Inserted for compatibility across multiple IDE versions
                        //until GetLockedProviderObject is refactored
                        dr = base.EnumerateObjects(typeName, items, restrictions, sort, parameters);
                    }
                }
            }
            catch (Exception f)
            {
                // Errors are shown to the user and not rethrown, so the caller receives a null
                // reader.
                CreateConnectionException cce = f as CreateConnectionException;
                if (cce != null)
                {
                    System.Windows.Forms.MessageBox.Show(CNLS.loadString("ErrorEnumDbStop"), CNLS.loadString("GeneralError"));
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(CNLS.loadString("ErrorEnum"), CNLS.loadString("GeneralError"));
                }
            }
            finally
            {
                if (conn != null)
                {
                    Connection.UnlockProviderObject();
                }
            }
            return dr;
        }
    }
}
