using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    ///  This class define the interface methods to perform database constraints Operations for DB2 zSeries database
    ///   class of VSConstraint
    /// </summary>
    public class ConstraintZ : VSConstraintDB2
    {
        /// <summary>
        /// Constructor takes VSConnection as an argument which contains connection string to connect to the database
        /// </summary>
        /// <param name="vsConnection">Its a VSConnection object.It contains all connection related parameters</param>
        public ConstraintZ(VSConnection vsConnection) : base(vsConnection)
        {
        }

        /// <summary>
        /// Create the objects of CheckConstraintProperties base type to show the user control 
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            // Create an instance of class CheckConstraintPropertiesZ
            this.UIParamPropertiesInst = new CheckConstraintPropertiesZ();
        }

        /// <summary>
        /// This method returns the checkConstant name ,Tabschema,Table Name where the check constraint is created
        /// </summary>
        /// <param name="schemaName">It is a string variable.This parameter takes schema Name in which check constraint view is present </param>
        /// <param name="uniqueName">It is string variable.This parametertakes the check constraintname for which the details are required.</param>
        /// <returns>It returns VSCommand object</returns>
        public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
        {
            //parameter Validation
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Index).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(605, 1, "ArgumentException: GetDbObjectDetails");
                // Both names must be non-empty; null and empty strings are rejected before any SQL
                // is built.
                throw new System.ArgumentException("GetDbObjectDetails");
            }

            // filter string.
            string aFilter = " where TBOWNER='"+schemaName.Replace("'", "''")+"' and TBNAME = '"+uniqueName.Replace("'", "''")+"'";
            // Single quotes in the names are doubled so a name like O'NEIL stays inside its
            // literal, giving TBOWNER='O''NEIL'.
            return(base.GetSQLCommand(getSQLDetails(aFilter)));
        }

        /// <summary>
        /// This method returns the sql string for getting check constraint details
        /// </summary>
        /// <param name="aFilter">contains the where clause to filter the records</param>
        private string getSQLDetails(string aFilter)
        { 
            
           // The column aliases ConstName, TabSchema, TabName and text are the names the shared
           // constraint code reads from the result.
           string sql = "SELECT CHECKNAME AS ConstName, TBOWNER AS TabSchema, TBNAME AS TabName, CHECKCONDITION AS text " +
                                " FROM SYSIBM.SYSCHECKS ";
            string order = " ORDER BY TBOWNER, TBNAME, CHECKNAME";
            // The filter must start with its own WHERE clause and sit between FROM and ORDER BY;
            // the result is sorted by owner, table, then constraint name.
            sql = sql + aFilter + order;
            return sql;
        }        
    }    
}
