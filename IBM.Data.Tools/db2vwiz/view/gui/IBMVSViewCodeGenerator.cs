using  IBM.Data.Tools.Utilities.Common;
using  IBM.Data.Tools.db2vcnui;
using  IBM.Data.Tools.db2vcmui.nongui.utilities;


namespace IBM.Data.Tools.db2vwiz.view.gui
{
    /// <summary>
    /// Wizard frame work's Create View code generator.
    /// </summary>
    public class IBMVSViewCodeGenerator : IBMVSBaseCodeGenerator
    {
        string v_SchemaViewName;

        /// <summary>
        /// default constructor
        /// </summary>
        public IBMVSViewCodeGenerator()
            : base()
        {
        }


        /// <summary>
        /// This method is responsible for creating the SQL script to drop the specified view.
        /// </summary>
        /// <returns>SQL script to drop view</returns>
        public override string GetDropStatement()
        {
            getSchemaViewName();
            string returnVal = "-- " + CNLS.loadString("VIEW_WIZ_DROPVIEW_COMMENT") + "\r\n"; // Drops the view

            returnVal += "DROP VIEW " + this.v_SchemaViewName;
            return returnVal;

        }

        /// <summary>
        /// This method is responsible for creating core part of script to create a View.
        /// </summary>
        /// <returns>core part of create script</returns>
        public override string GetBodyStatement()
        {
            getSchemaViewName();
            string returnVal = "-- " + CNLS.loadString("VIEW_WIZ_CREATEVIEW_COMMENT") + "\r\n";             // Creates the view

            returnVal += "CREATE VIEW " + this.v_SchemaViewName + " AS\r\n";
            returnVal += "       " + base.GetValueRelativePath("VIEW_SQLST");

            string secOption = this.GetValueRelativePath("VIEW_CHECKOPTIONS");
            if (secOption.CompareTo(CNLS.loadString("VIEW_WIZ_CHKCONSTRAINTS_CASCADED")) == 0)
                returnVal += "\r\n       WITH CASCADED CHECK OPTION";
            else if (secOption.CompareTo(CNLS.loadString("VIEW_WIZ_CHKCONSTRAINTS_LOCAL")) == 0)
                returnVal += "\r\n       WITH LOCAL CHECK OPTION";

            //  Get the value of the comment text
            string commentText = this.GetValueRelativePath("VIEW_COMMENT");
            //  Add the comment text, if there is some
            if (commentText != null && commentText != "")
            {
                returnVal += "\r\n" + this.StatementSeparator;
                returnVal += "\r\nCOMMENT ON TABLE " + this.v_SchemaViewName + " IS '" + commentText.Replace("'", "''") + "'";
            }

            return returnVal;
        }

        /// <summary>
        /// This method is responsible for creating the SQL script to create the GRANT statements for the view.
        /// </summary>
        /// <returns>SQL script to create GRANTs on view</returns>
        public override string GetGrantStatement()
        {
            getSchemaViewName();
            string returnVal = "-- " + CNLS.loadString("VIEW_WIZ_GRANTVIEW_COMMENT") + "\r\n";

            returnVal += "GRANT ALL ON " + this.v_SchemaViewName + " TO PUBLIC";
            return returnVal;

        }

        /// <summary>
        /// Retrieves, formats and stores the schema(if any) / view name.
        /// </summary>
        private void getSchemaViewName()
        {
            string schemaName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(this.GetValueRelativePath("VIEW_SCHEMA"));
            string viewName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(GetValueRelativePath("VIEW_NAME"));

            if (schemaName != null && schemaName.Trim() != "")
                this.v_SchemaViewName = schemaName + "." + viewName;
            else
                this.v_SchemaViewName = viewName;
        }
    }
}
