/*
 * Supplies the data source information properties that the Visual Studio data tools query for a
 * DB2-family connection. The first constructor registers the catalog and index properties without
 * values, and it gives fixed values to the identifier rules: double-quote delimiters,
 * case-sensitive parts and storage case "M". The base class calls RetrieveValue to get a property
 * value. RetrieveValue briefly locks the underlying ADO.NET connection and wraps it in a
 * VSConnection. It then uses that wrapper's feature checks to answer the catalog properties and
 * passes all other names to the base implementation.
 */
using System;
using System.Data;
using System.Collections;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.Package.Common
{
    /// <summary>
    ///  This class provides the data source information, which is generic to all the providers.
    /// </summary>
    public sealed class DB2DataSourceInformation : AdoDotNetDataSourceInformation
    {
        /// <summary>
        /// Initialize the instance of DB2DataSourceInformation.
        /// </summary>
        /// <param name="connection"></param>
        public DB2DataSourceInformation(DataConnection connection)
            : base(connection)
        {
            // These five properties are added without a value, so their values are resolved
            // through RetrieveValue when requested; the properties after them are registered with
            // fixed values.
            base.AddProperty("CatalogSupported");
            base.AddProperty("CatalogSupportedInDml");
            base.AddProperty("CatalogIsSuffixed");
            base.AddProperty("DefaultCatalog");
            base.AddProperty("IndexSupported");
            // Both plain and quoted identifier parts are declared case sensitive, and "M" is given
            // as the storage case value.
            base.AddProperty("IdentifierPartsCaseSensitive", true);
            base.AddProperty("QuotedIdentifierPartsCaseSensitive", true);
            base.AddProperty("IdentifierPartsStorageCase", "M");
            // Identifiers are opened and closed with the same double-quote character.
            base.AddProperty("IdentifierCloseQuote", "\"");
            base.AddProperty("IdentifierOpenQuote", "\"");
            base.AddProperty("SupportsQuotedIdentifierParts", true);
        }
        /// <summary>
        /// Initialize the instance of DB2DataSourceInformation.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="propertyNames"></param>
        public DB2DataSourceInformation(DataConnection connection, ICollection propertyNames)
            : base(connection, propertyNames)
        {
        }
        /// <summary>
        /// Initialize the instance of DB2DataSourceInformation.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="properties"></param>
        public DB2DataSourceInformation(DataConnection connection, IDictionary properties)
           : base(connection, properties)
        {
        }

        /// <summary>
        /// Returns the data source information.
        /// </summary>
        public DataTable DataSourceInformation
        {
            get
            {
                // Exposes the base class table publicly without changing it.
                return base.DataSourceInformation;
            }
        }
        
        /// <summary>Retrieves the value of the specified data source information property.</summary>
        /// <param name="propertyName">The name of the property.</param>
        protected override object RetrieveValue(string propertyName)
        {
            // Entry is traced on two channels: the Visual Studio trace switch and the DB2 trace
            // under function id 762, which also tags the data records written below.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(762);

            DataConnection dc = this.Connection;
            VSConnection pConnection = null;

            // Without a connection, pConnection stays null and each catalog property below falls
            // back to false or to an empty string.
            if (dc != null)
            {
                System.Data.Common.DbConnection framwrkcon = null;
                try
                {
                    // The provider's connection object is obtained under a lock; the as-cast
                    // yields null when the object is not a DbConnection, and then no wrapper is
                    // built.
                    framwrkcon = dc.GetLockedProviderObject(-1) as System.Data.Common.DbConnection;

                    if (framwrkcon != null)
                    {
                        // The provider factory is chosen by the invariant name from
                        // ConnectionSupport cast to VSConnectionSupport; a failed cast or any
                        // other failure lands in the catch and leaves pConnection null.
                        pConnection = new VSProviderFactory().CreateProvider(((VSConnectionSupport)ConnectionSupport).InvariantName).CreateConnection(framwrkcon);
                    }
                }
                catch (Exception e)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "Could not get VSConnection:" + e.Message);
                    VsaiDB2Trace.FncData(762, 1, e.Message);
                }
                finally
                {
                    // The unlock sits in finally, so it also runs when building the wrapper
                    // throws.
                    if (framwrkcon != null)
                    {
                        dc.UnlockProviderObject();
                    }
                }
            }

            object retValue = null;

            // Names are compared case-sensitively, so a name that differs only in case falls
            // through to the base implementation.
            if (String.Compare(propertyName, "DataSourceName") == 0)
            {
                // The data source name is this same fixed string whatever the connection.
                retValue = "DB2/NT";
            }
            else if (String.Compare(propertyName, "CatalogSupported") == 0)
            {
                if (pConnection != null)
                {
                    retValue = pConnection.IsFeatureSupported(ProviderFeature.CatalogSupported);
                }
                else
                {
                    retValue = false;
                }
            }
            else if (String.Compare(propertyName, "CatalogSupportedInDml") == 0)
            {
                if (pConnection != null)
                {
                    retValue = pConnection.IsFeatureSupported(ProviderFeature.CatalogSupportedInDml);
                }
                else
                {
                    retValue = false;
                }
            }
            else if (String.Compare(propertyName, "CatalogIsSuffixed") == 0)
            {
                if (pConnection != null)
                {
                    retValue = pConnection.IsFeatureSupported(ProviderFeature.CatalogIsSuffixed);
                }
                else
                {
                    retValue = false;
                }
            }
            else if (String.Compare(propertyName, "DefaultCatalog") == 0)
            {
                if (pConnection != null)
                {
                    // The base lookup runs only when the provider reports the DefaultCatalog
                    // feature; when the feature is not supported, the result is an empty string.
                    if (pConnection.IsFeatureSupported(ProviderFeature.DefaultCatalog))
                    {
                        retValue = base.RetrieveValue(propertyName);
                    }
                    else
                    {
                        retValue = "";
                    }
                }
                else
                {
                    // When no connection is available, "" is returned here, as when
                    // DefaultCatalog is not supported.
                    retValue = "";
                }
            }
            else
            {
                // Every other property name is resolved by the base implementation.
                retValue = base.RetrieveValue(propertyName);
            }

            // A null result is returned without being traced.
            if (retValue != null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, propertyName + ":" + retValue.ToString());
                VsaiDB2Trace.FncData(762, 2, propertyName + ":" + retValue.ToString());
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);

            return retValue;
        }
    }
}
