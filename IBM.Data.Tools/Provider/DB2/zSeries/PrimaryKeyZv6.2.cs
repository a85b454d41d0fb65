/*
 * Uses the older primary key form, an unnamed PRIMARY KEY clause that is built only for new keys.
 * It keeps the same catalog lookup as PrimaryKeyZ. GetCreateDDL is overridden here, so the alter
 * text inherited from VSPrimaryKeyDB2 also uses this form after ADD. GetQuery in the base class is
 * private, so this class needs its own copy for GetDbObjectDetails to call.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  using System;
  using IBM.Data.Tools.Provider.Common;
  using IBM.Data.Tools.Property.Impl;
  using IBM.Data.Tools.Utilities.Common;
  using IBM.Data.Tools.Provider.DB2;

	public class PrimaryKeyZv6 : PrimaryKeyZ
	{
		#region Constructors 
		public PrimaryKeyZv6( VSConnection vsConnection ): base(vsConnection) {}		
		#endregion
    	public override string GetCreateDDL(IBM.Data.Tools.BravoZa.IPrimaryKey dbObject)
	  {
	    string retVal="";
	    VSPrimaryKeyBase vsObj = dbObject as VSPrimaryKeyBase;
	    // If the object is not a VSPrimaryKeyBase, the result stays "". If GetCreateCodeGen
	    // returns null, that null is passed on.
	    if (vsObj != null) retVal = GetCreateCodeGen(vsObj);
	    return retVal;  
	  }

    /// <summary>
    /// The column list comes from this object's ToString. An exception is shown in a message box
    /// instead of being thrown, and the method then returns null.
    /// </summary>
    private string GetCreateCodeGen (VSPrimaryKeyBase primaryKey) 
    {
      string codeGenPK = null;
      string retVal_1=null;
      try
      {
        // A key that already exists gives null. Inside the inherited alter text, that null adds
        // nothing after " ADD ".
        if ( primaryKey.IsNewObject() == false )
          return null;

        codeGenPK = this.ToString();
        if (codeGenPK == null)
          return null ;
        retVal_1 = "\r\n	PRIMARY KEY ("+codeGenPK+")";
      }
      catch(Exception exc)
      {
        System.Windows.Forms.MessageBox.Show("In VSPrimaryKeyZv6 - GetPKCodeGen: " + exc.Message);
      }
      return retVal_1;
    }

    public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		{
			if( schemaName == null || 
				schemaName.Length == 0 || 
				uniqueName == null ||
				uniqueName.Length == 0 )
			{
        VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.PRIMARYKEY).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new System.ArgumentException("GetDbObjectDetails");
			} 

			// Quotes are escaped the same way as in PrimaryKeyZ. The leading "and" follows
			// GetQuery's own conditions.
			string sql_where = " and a.TBCREATOR='" + schemaName.Replace("'", "''") + "'and a.TBNAME = '" + uniqueName.Replace("'", "''") + "'";
			return base.GetSQLCommand( this.GetQuery(sql_where) );
		}

    private string GetQuery(  string where_stmt )
    {
      string sql_stmt = "SELECT a.CONSTNAME, a.TBCREATOR AS TABSCHEMA, a.TBNAME AS TABNAME, a.CREATOR AS DEFINER, a.TYPE, c.TYPENAME , b.COLNAME, b.COLSEQ  " +
        " FROM SYSIBM.SYSTABCONST a, SYSIBM.SYSKEYCOLUSE b , SYSIBM.SYSCOLUMNS c " +
        " WHERE a.TBCREATOR = b.TBCREATOR AND  a.TBNAME = b.TBNAME " +        
        " AND  a.CONSTNAME = b.CONSTNAME AND a.TYPE IN ('P') " +        
        " AND b.TBCREATOR = c.TBCREATOR AND b.TBNAME = c.TBNAME AND b.COLNAME = c.NAME ";
        
      string sql_order = " ORDER BY a.CONSTNAME, COLSEQ" ;

      return sql_stmt + where_stmt + sql_order;
    }     

	}
}
