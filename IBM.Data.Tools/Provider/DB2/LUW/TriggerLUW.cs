using System;
using System.Data.Common;


using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
   /// <summary>
   /// Description for TriggerLUW.
   /// </summary>
   public class TriggerLUW : VSTriggerDB2
   {
      public TriggerLUW(VSConnection vsConnection) : base(vsConnection) {}

      /// <summary>
      /// Property editing for triggers on this platform uses the LUW-specific properties class over
      /// the same data connection.
      /// </summary>
      public override void CreateUIParamPropertyInst()
      {
         UIParamPropertiesInst = new TriggerPropertiesLUW(VsConnectionInst.DataConn);
      }

      /// <summary>
      /// Returns all triggers on one table, oldest first by CREATE_TIME. Both names must be
      /// non-empty or an ArgumentException is thrown after tracing.
      /// </summary>
      public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
      {
         if ((schemaName == null || schemaName.Length == 0) || (uniqueName == null ||
             uniqueName.Length == 0))
         {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.LUWProvider).TraceError,
                                "ArgumentException: GetDbObjectDetails");

            VsaiDB2Trace.FncData(595, 1,
                                 "ArgumentException: GetDbObjectDetails");

            throw new ArgumentException("GetDbObjectDetails");
         }

         // Quotes are doubled so names such as O'Brien stay inside their literals.
         string sFilter = " where tabschema='" + schemaName.Replace("'", "''") + "' and tabname = '" 
                          + uniqueName.Replace("'", "''") + "'";

         return GetSQLCommand(getSQLDetails(sFilter));
      }

      /// <summary>
      /// The filter must supply its own "where", since it is placed straight after the FROM clause.
      /// </summary>
      private string getSQLDetails(string aFilter)
      {

         string sSQL=null;

         try
         {
            sSQL="SELECT TRIGSCHEMA, TRIGNAME, DEFINER, QUALIFIER, TABSCHEMA, TABNAME, "
               + "TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS, CREATE_TIME "
               + "FROM SYSCAT.TRIGGERS " + aFilter + " ORDER BY CREATE_TIME";
         }
         catch (Exception ex)
         {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UIProvider).TraceError,
                                ex.StackTrace);

            VsaiDB2Trace.FncData(594, 1,
                                 ex.StackTrace);
         }

         // The full SQL text is written to both trace channels, so traced output contains the
         // schema and table names.
         VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UIProvider).TraceError,
                             "LUWCatalogQuery");

         VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UIProvider).TraceError,
                             sSQL);

         VsaiDB2Trace.FncData(594, 2, sSQL);

         return sSQL;
      }
   }
}
