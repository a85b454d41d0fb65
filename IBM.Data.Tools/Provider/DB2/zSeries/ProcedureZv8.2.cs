/*
 * Chooses how one server version handles stored-procedure debugging and document identity, based
 * on the connection's feature list. Each public override tests the UnifiedDebugger feature first
 * and sends the work either to the unified-debugger helpers or to the older debugger path.
 * QueryStatusDebug decides whether the debug command is visible and enabled. LaunchDebugger starts
 * the matching debugger. GenerateMoniker hands the base class a different specific name depending
 * on the same feature. All three read the same VsConnectionInst, so the status, launch and moniker
 * choices follow that connection's features.
 */
using System;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    ///   Provides z/OS V8-specific implementation of IBM.Data.Tools.Provider.Common.VSProc.
    /// </summary>
    public class ProcedureZv8 : ProcedureZ
    {
        #region Constructors

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="vsConnection">
        ///   A &lt;see cref="IBM.Data.Tools.Provider.Common.VSConnection"/&gt; that specifies the 
        ///   connection that owns the routine. Must not be null.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if vsConnection parameter is null.
        /// </exception>
        public ProcedureZv8(Common.VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        ///   Determines whether The Start Server Side Debug menu item
        ///   should be visible/enabled for the given Routine.
        /// </summary>
        /// <param name="procedureName">
        ///   Stored Procedure name.
        /// </param>
        /// <param name="procedureSchema">
        ///   Stored Procedure's Schema name.
        /// </param>
        /// <param name="specificName">Stored Procedure's Specific name.</param>
        /// <param name="visible">
        ///   Set to true on return if command should be visible.
        /// </param>
        /// <param name="enabled">
        ///   Set to true on return if command should be enabled.
        /// </param>
        public override void QueryStatusDebug(string procedureName, string procedureSchema, string specificName, out bool visible, out bool enabled)
        {
            // Initialize out parameters
            visible = enabled = false;

            // The unified check comes first, so when a server reports both features the unified
            // debugger wins. When neither feature is supported, no branch runs and the command
            // stays hidden and disabled from the initial assignment.
            if (this.VsConnectionInst.ListOfFeatures.IsFeatureSupported(Common.ProviderFeature.UnifiedDebugger))
            {
                // The unified helper receives this procedure object, while the older path receives
                // only the connection; both fill visible and enabled directly through their out
                // parameters.
                DebugLaunch.QueryStatusLaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName, out visible, out enabled);
            }
            else if (this.VsConnectionInst.ListOfFeatures.IsFeatureSupported(Common.ProviderFeature.AccessToSPDebugger))
            {
                // The debugger of zOSV7 had different format of SP name, schema name than V8. This following 
                //method enables the debugger for zOSV7.
                DebugLaunch.QueryStatusDebug(this.VsConnectionInst, procedureName, procedureSchema,specificName, out visible, out enabled);
            }
        }

        /// <summary>
        /// Launch the Debugger window for this procedure
        /// </summary>
        /// <param name="procedureName">Stored Procedure name.</param>
        /// <param name="procedureSchema">Stored Procedure's Schema name.</param>
        /// <param name="specificName">Stored Procedure's Specific name.</param>
        public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName )
        {
            // The same feature test as QueryStatusDebug picks the debugger. The else branch has no
            // AccessToSPDebugger check, so it runs whenever UnifiedDebugger is not supported.
            if (this.VsConnectionInst.ListOfFeatures.IsFeatureSupported(Common.ProviderFeature.UnifiedDebugger))
            {
                // As in QueryStatusDebug, the unified helper takes the procedure object and the
                // older helper takes the connection.
                DebugLaunch.LaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName);
            }
            else
            {
                DebugLaunch.LaunchDebugger(this.VsConnectionInst, procedureName, procedureSchema, procedureName);
            }
        }

        /// <summary>
        /// Generates the name for the uniquely identifying moniker based on following rule:
        ///     MS_00000650#DB2#user@server#SYSPUBLIC#SP10#SPECIFIC_0105184636
        /// </summary>
        /// <param name="name">Procedure Name</param>
        /// <param name="schema">Procedure Schema</param>
        /// <param name="specificName">Procedure Specific Name, generated by server.</param>
        /// <param name="connectionGuid">Connection Guid</param>
        /// <param name="providerName">Provider Name</param>
        /// <param name="specificSchema">Specific Schema, not used for DB2.</param>
        /// <param name="version">Version</param>
        /// <returns>string in one of these format:
        ///     US_[datasetname][datetimestamp]#[server]#[instance]#[schemaname][routinename][type]#[uniquestring]#[version]
        ///     MS_[datasetname][datetimestamp]#[server]#[instance]#[schemaname][routinename][type]#[uniquestring]#[version]
        /// </returns> 
        public override string GenerateMoniker(string name, string schema, string specificName, string connectionGuid,
                            string providerName, string specificSchema, string version)
        {
            // Uses the same feature test as the debug methods, so a procedure's moniker form
            // matches the debugger path chosen for that connection.
            if (this.VsConnectionInst.ListOfFeatures.IsFeatureSupported(Common.ProviderFeature.UnifiedDebugger))
            {
                // With the unified debugger, the server-generated specific name is passed through
                // unchanged.
                return base.GenerateMoniker(name, schema, specificName, connectionGuid, providerName, specificSchema, version);
            }
            else
            {
                // Without the unified debugger, the specific name is replaced by schema and name
                // joined with a dot. For example, schema SYSPUBLIC and name SP10 give
                // SYSPUBLIC.SP10, so the moniker no longer depends on the specific name the server
                // generated.
                return base.GenerateMoniker(name, schema, schema+"."+name, connectionGuid, providerName, specificSchema, version);
            }
        }
        #endregion
    }
}
