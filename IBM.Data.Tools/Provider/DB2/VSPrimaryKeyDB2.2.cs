/*
 * Produces the DDL text for primary keys. The drop text is a fixed clause. The create text is a
 * CONSTRAINT clause naming the key and its columns. The alter text joins the two as a drop
 * followed by ADD and a create, and each part ends with CRLF. GetCreateDDL is virtual, so when
 * GetAlterCodeGen builds the ADD part, it uses the text of whichever subclass is running. Check
 * failures in the create path are gathered and raised together as a VSCreateDDLException that also
 * carries the statement built so far.
 */
namespace IBM.Data.Tools.Provider.DB2
{
  using System;
  using IBM.Data.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.BravoZa.Impl;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Property.Impl;

  public class VSPrimaryKeyDB2 : VSPrimaryKey
  {
    private string m_statementSep;

    // CONSTRUCTORS
    public VSPrimaryKeyDB2 ( VSConnection vsConnection ) : base ( vsConnection )
    {
      m_statementSep = Core.StatementSeparator;
    }

    #region implements VSAbstractPrimaryKey

    #region new methods
    public override void CreateUIParamPropertyInst()
    {
      UIParamPropertiesInst = new PrimaryKeyPropertiesDB2();
    }

    #endregion

    #endregion
    /// <summary>
    /// The argument is ignored, so every key gives the same clause. The clause has no ALTER TABLE
    /// prefix.
    /// </summary>
    public override string GetDropDDL(IPrimaryKey obj)
    {
      string strDropDDL = "";
      strDropDDL = "DROP PRIMARY KEY" ;
      return strDropDDL;
    }

    public override string GetDropSource(IPrimaryKey dbObject)
    {
      return this.WrapDropSource( this.GetDropDDL(dbObject));
    }

    public override string GetCreateDDL(IPrimaryKey dbObject)
    {
      string retVal = "";

      // Any object that is not a VSPrimaryKeyBase gives an empty string.
      VSPrimaryKeyBase vsObj = dbObject as VSPrimaryKeyBase;

      if (vsObj != null)
      {
            retVal = GetCreateCodeGen(vsObj);
      }
      return retVal;
    }

    /// <summary>
    /// Each failed check adds a line to message and the statement is still built. For example, a
    /// key with no name sets Name to "" and gives "CONSTRAINT  PRIMARY KEY (cols)", and the
    /// exception is then thrown with that text attached. An exception raised while building is only
    /// traced, so sql_stmt keeps whatever it held.
    /// </summary>
    private string GetCreateCodeGen(VSPrimaryKeyBase primaryKey)
    {
			string retVal = "";
			string sql_stmt = "";
			string message="";
			try
			{
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PRIMARYKEY).TraceInfo);
				if (primaryKey == null) return null;
				if( primaryKey.Name == null || 
					DB2CommandHelper.IsNullOrEmpty( primaryKey.Name ) )
				{
					message = message + CNLS.loadString("USER_ERROR_PKEY_NO_NAME") + "\r\n";
					primaryKey.Name = "";
				}
				if( primaryKey.ListOfColumns == null ||
					primaryKey.ListOfColumns.Count <= 0 )
				{
					message = message + CNLS.loadString("USER_ERROR_PKEY_NO_COLUMNS") + "\r\n";
				}
				retVal = primaryKey.GetListOfColumnNames();
				string constraintName = primaryKey.Name;
				sql_stmt = "\r\n	CONSTRAINT " + constraintName + " PRIMARY KEY (" + retVal + ")";
			}
			catch (Exception ex)
			{
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIMARYKEY).TraceError, ex.Message );
			}
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIMARYKEY).TraceError, sql_stmt );
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PRIMARYKEY).TraceInfo);
			if ( message == null || message.Length == 0) 
				return sql_stmt;
			else throw new VSCreateDDLException( message, sql_stmt );
    }

    public override string GetAlterDDL(IPrimaryKey oldObj, IPrimaryKey newObj)
    {
      string gen = "";
      
      VSPrimaryKeyBase oldOV = oldObj as VSPrimaryKeyBase;
      VSPrimaryKeyBase newOV = newObj as VSPrimaryKeyBase;

      // Only one of the two keys has to be present. A drop alone or an add alone is allowed.
      if ( oldOV != null || newOV != null )
      {
        string gen2 = GetAlterCodeGen(oldOV, newOV);
        
        if ( gen2 != null && gen2.Length > 0 )
        {
           gen = gen2;
        }
        // The extra CRLF follows the CRLF that GetAlterCodeGen already added, so a non-empty
        // result ends with a blank line.
        if ( gen != null && gen.Length > 0 )
        {
           gen += "\r\n";
        }
      }

      return gen;
    }

    private string GetAlterCodeGen(VSPrimaryKeyBase oldKey, VSPrimaryKeyBase newKey)
    {
			// sql_stmt starts as null. This still works because C# treats null as empty when it
			// concatenates. If both keys are null, the method returns null and GetAlterDDL returns
			// "".
			string sql_stmt=null;
			VSTrace.EnterIf( VSTrace.GetTraceSwitch(VSComponent.PRIMARYKEY).TraceInfo );
			if ( oldKey != null )
			{
				sql_stmt += GetDropDDL(oldKey);
				sql_stmt += "\r\n";
			}
			if ( newKey != null )
			{
				sql_stmt = sql_stmt + " ADD " + GetCreateDDL( newKey);
				sql_stmt += "\r\n";
			}
			return sql_stmt;        
    }
  }
}
