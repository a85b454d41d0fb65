/*
 * Reads a function's source text from SYSIBM.SYSROUTINES instead of SYSVIEWS, matching on routine
 * type F, specific name and schema. The rest follows FunctionZ, with a UDFPARAMOS390Properties
 * object set on construction and by CreateUIParamPropertyInst.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    using IBM.Data.DB2;
    using IBM.Data.Tools.Provider;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Utilities.Common;

    public class FunctionZv10 : FunctionZ
    {
        public FunctionZv10(VSConnection vsConnection) : base(vsConnection)
        {
            base.UIParamPropertiesInst = new UDFPARAMOS390Properties(base.VsConnectionInst);
        }

        public override void CreateUIParamPropertyInst()
        {
            base.UIParamPropertiesInst = new UDFPARAMOS390Properties(base.VsConnectionInst);
        }

        public override VSCommand GetSourceSQL(string owner, string uniqueName)
        {
            // Both values pass through escapeLiteral before they are placed inside the quotes.
            string filter = "SELECT TEXT FROM SYSIBM.SYSROUTINES WHERE ROUTINETYPE='F' AND SPECIFICNAME = '" + escapeLiteral(uniqueName) + "' and SCHEMA = '" + escapeLiteral(owner) + "'";
            return base.GetSQLCommand(filter);
        }
    }
}
