/*
 * Queries the SYSIBM routine catalog for procedures, their parameters, source text and inactive
 * versions, and turns a procedure model into CREATE, DROP, COMMENT and grant text. GetCreateDDL
 * walks a fixed chain of getCodeFor helpers and then GetPrivilege; both share the inherited
 * validationErrors field, and any error they collect ends in a VSCreateDDLException that carries
 * the script built so far. ExecuteCreateObject and ExecuteAlterObject send a script to the
 * connection, with optional XML options, and then add a tree node. CheckDebugLevel calls a server
 * procedure once, parses its XML reply and caches the result for later calls on the same instance.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Xml;
using IBM.Data.Tools;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.BravoZa;
using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using Microsoft.VisualStudio.Data;



namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  /// <summary>
  /// Stored procedure provider for DB2 on zSeries.
  /// </summary>
  [CLSCompliant(false)]
	public class ProcedureZ : VSProcDB2
	{ 
       #region Implement IVSDBObject methods

	  /// <summary>
	  /// Constructor
	  /// </summary>
	  /// <param name="vsConnection"></param>
	  public ProcedureZ(VSConnection vsConnection) : base(vsConnection)
		{	   
		  // Ties the display name to the PROCNAME alias that the catalog queries below produce.
		  this.NameColumnName = "PROCNAME";
		  this.UIParamPropertiesInst = new SPPARAMOS390Properties(this.VsConnectionInst);
		}// ProcedureZ

	  /// <summary>
	  /// Rebuilds the parameter-properties object that the constructor also sets, against the
	  /// current VsConnectionInst.
	  /// </summary>
	  public override void CreateUIParamPropertyInst()
		{
		  this.UIParamPropertiesInst = new SPPARAMOS390Properties(this.VsConnectionInst);
		}

	  /// <summary>
	  /// doubles the single quotes of a value that is placed inside a SQL string literal
	  /// </summary>
	  /// <param name="value"></param>
	  /// <returns></returns>
	  private static string EscapeSqlLiteral(string value)
		{
		  // Doubling each quote keeps the value inside its literal, e.g. it's becomes it''s. Null
		  // stays null, and concatenating null then gives the empty literal ''.
		  return value == null ? null : value.Replace("'", "''");
		}

	  /// <summary>
	  /// Matches one procedure by schema and SPECIFICNAME rather than PROCNAME. RTRIM drops
	  /// trailing blanks from the catalog value, so a plain name compares equal.
	  /// </summary>
	  public override VSCommand GetDbObject(String schemaName, String uniqueName)
		{
			String addClause = " where RTRIM(PROCSCHEMA) = '" + EscapeSqlLiteral(schemaName) +
				"' and RTRIM(SPECIFICNAME) = '" +
				EscapeSqlLiteral(uniqueName) + "'";
			return GetZSelectProcedureCommand(addClause);
		}

		/// <summary>
		/// The inner select renames SYSIBM.SYSROUTINES columns to the PROCSCHEMA and PROCNAME
		/// aliases so that the outer addClause can filter on them. The two LEFT OUTER JOINs keep
		/// procedures that have no build options or Java options, leaving those columns null. Only
		/// ROUTINETYPE 'P' rows are returned, and addClause must be empty or start with a where.
		/// </summary>
		private VSCommand GetZSelectProcedureCommand(string addClause)
		{
			return GetSQLCommand("SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, " +
								 "FENCED, LANGUAGE, IMPLEMENTATION, CLASS, JAR_SCHEMA, JAR_ID, PARM_STYLE, " +
								 "CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, COLLID, WLM_ENVIRONMENT, "+
								 "BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, "+
								 "PRELINK_OPTS, LINK_OPTS, BIND_OPTS, JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, " +
								 "JBIND_OPTS  "+
								 ", ASUTIME, SQLDATAACCESS "+
								 ",EXTERNAL_SECURITY, STAYRESIDENT, RUNOPTS "+
								 "FROM (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, SPECIFICNAME, " +
								 "PP.CREATEDBY AS DEFINER, PARM_COUNT,  DETERMINISTIC, " +
								 "FENCED, LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, CLASS, PP.JARSCHEMA AS JAR_SCHEMA, " +
								 "PP.JAR_ID, PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL,  " +
								 "PROGRAM_TYPE, RESULT_SETS, REMARKS, PP.COLLID AS COLLID, WLM_ENVIRONMENT, "+
								 "OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, PRECOMPILE_OPTS, "+
								 "COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, OPTS.BIND_OPTS, JJ.BUILDSCHEMA AS JBUILDSCHEMA, "+
								 "JJ.BUILDNAME AS JBUILDNAME, JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS " +
								 ", PP.ASUTIME, SQL_DATA_ACCESS AS SQLDATAACCESS "+
								 ",PP.EXTERNAL_SECURITY, PP.STAYRESIDENT, PP.RUNOPTS "+
								 "FROM SYSIBM.SYSROUTINES PP " +
								 "LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS " +
								 "ON (PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = ROUTINENAME) " +
								 "LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ " +
								 "ON (PP.JARSCHEMA = JJ.JARSCHEMA AND PP.JAR_ID = JJ.JAR_ID) " +
								 " where ROUTINETYPE = 'P') AS TEMP " + addClause + " ORDER BY PROCNAME, PROCSCHEMA");
		}

		/// <summary>
		/// Lists the procedures that the optional Filter allows. With no filter, addClause stays
		/// null, which concatenates as empty, so every procedure is returned. This select list
		/// leaves out IMPLEMENTATION, ASUTIME, SQLDATAACCESS, EXTERNAL_SECURITY, STAYRESIDENT and
		/// RUNOPTS, which only the keyed lookup returns.
		/// </summary>
		public override VSCommand GetDbObject()
		{
			String addClause = null;
			if (this.Filter != null)
				addClause = Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
			return GetSQLCommand("SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, " +
								 "FENCED, LANGUAGE, CLASS, JAR_SCHEMA, JAR_ID, PARM_STYLE, " +
								 "CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, COLLID, WLM_ENVIRONMENT, "+
								 "BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, "+
								 "PRELINK_OPTS, LINK_OPTS, BIND_OPTS, JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, " +
								 "JBIND_OPTS "+
								 "FROM (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, SPECIFICNAME, " +
								 "PP.CREATEDBY AS DEFINER, PARM_COUNT,  DETERMINISTIC, " +
								 "FENCED, LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, CLASS, PP.JARSCHEMA AS JAR_SCHEMA, " +
								 "PP.JAR_ID, PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL,  " +
								 "PROGRAM_TYPE, RESULT_SETS, REMARKS, PP.COLLID AS COLLID, WLM_ENVIRONMENT, "+
								 "OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, PRECOMPILE_OPTS, "+
								 "COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, OPTS.BIND_OPTS, JJ.BUILDSCHEMA AS JBUILDSCHEMA, "+
								 "JJ.BUILDNAME AS JBUILDNAME, JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS " +
								 "FROM SYSIBM.SYSROUTINES PP " +
								 "LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS " +
								 "ON (PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = ROUTINENAME) " +
								 "LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ " +
								 "ON (PP.JARSCHEMA = JJ.JARSCHEMA AND PP.JAR_ID = JJ.JAR_ID) " +
								 " where ROUTINETYPE = 'P') AS TEMP " + addClause + " ORDER BY PROCNAME, PROCSCHEMA");
		}
	  
		/// <summary>
		/// Parameter rows for every procedure the Filter allows, or for all procedures when Filter
		/// is null.
		/// </summary>
		public override VSCommand GetDbObjectDetails()
		{
			String addClause = null;
			if (this.Filter != null)
				addClause = Filter.GetFilterString("PROCSCHEMA", "PROCNAME"); 
			return GetSQLCommand(GetSQLDetails(addClause));
		}
	  
		public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
		{
			// Both names are required; an empty schema or name throws before any SQL is built.
			if ((null == schemaName) || (schemaName.Length == 0) ||
				(null == uniqueName) || (uniqueName.Length == 0))
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.LockObjects).TraceError, "ArgumentException: GetDbObjectDetails");
				throw new ArgumentException("GetDbObjectDetails");
			}

			// Filters on PROCNAME, so every specific routine that shares the name contributes its
			// parameters.
			string querySpec =  " where RTRIM(PROCSCHEMA) = '" + EscapeSqlLiteral(schemaName) +
				"' and RTRIM(PROCNAME) = '" +
				EscapeSqlLiteral(uniqueName) + "'";
			return GetSQLCommand(GetSQLDetails(querySpec));
		}

    /// <summary>
    /// returns the SQL to get the ProcParameters based on the WHERE clause passed in
    /// </summary>
    /// <param name="whereClause"></param>
    /// <returns></returns>
	  private string GetSQLDetails(string whereClause)
	  {
	    // A null clause becomes empty, so the query runs unfiltered.
	    if (whereClause == null) 
				whereClause = "";
	    // SYSPARMS rows are paired with their routine by specific name and schema. PARM_MODE maps
	    // ROWTYPE 'P' to IN, 'O' to OUT and every other value to INOUT. Sorting by SPECIFICNAME
	    // and then ORDINAL keeps each routine's parameters together, in position order.
	    return "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, DATATYPEID, " +
				 "SOURCETYPEID, LENGTH, SCALE, PARM_MODE, COLLID, AS_LOCATOR, ENCODING_SCHEME, ROWTYPE, ORDINAL, " + 
				 "ISBINARYDATA FROM (" +
				 "SELECT PARMS.SCHEMA AS PROCSCHEMA, PARMS.NAME AS PROCNAME, PARMS.SPECIFICNAME AS SPECIFICNAME, " + 
				 "PARMNAME, TYPENAME, TYPESCHEMA AS UDSCHEMA, DATATYPEID, SOURCETYPEID, LENGTH, "+
				 "SCALE, CASE ROWTYPE WHEN 'P' THEN 'IN' WHEN 'O' THEN 'OUT' ELSE 'INOUT' END AS PARM_MODE, " +
				 "ROUT.COLLID AS COLLID, LOCATOR AS AS_LOCATOR, ENCODING_SCHEME, ROWTYPE, ORDINAL, "+
				 "PARMS.SUBTYPE AS ISBINARYDATA "+ 
				 "FROM SYSIBM.SYSPARMS PARMS, SYSIBM.SYSROUTINES ROUT WHERE ROUT.ROUTINETYPE = 'P' " + 
				 "AND ROUT.SPECIFICNAME = PARMS.SPECIFICNAME AND ROUT.SCHEMA = PARMS.SCHEMA ) AS TEMP " + whereClause +
				 " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC ";
	  }
    /// <summary>
    /// adds an ORDINAL column at the end of the data table
    /// </summary>
    /// <param name="dt"></param>
	  protected  override void customizeVSDataTableDetails(ref System.Data.DataTable dt)
	  {
	    // A null table is rejected before the base customization runs on it.
	    if (dt == null) throw new ArgumentException("customizeVSDataTable");
	    base.customizeVSDataTableDetails(ref dt);
	    // When the query already supplied ORDINAL, as GetSQLDetails does, the column and its
	    // values are left untouched.
	    if (dt.Columns["ORDINAL"] != null) return;
	    dt.Columns.Add("ORDINAL");
	    // Columns.Add with only a name creates a string column, so each existing row gets the text
	    // 0.
	    if (dt.Columns["ORDINAL"] == null) return;
      //initialize the ordinals
		foreach (DataRow row in dt.Rows) 
		  row["ORDINAL"] = 0;
	  }

    public override string GetCreateDDL(IProcedure dbObject)
    {
      // validationErrors is instance state that GetPrivilege also appends to. It must be cleared
      // before each script is built, or errors from an earlier call would end up in this one.
      validationErrors = "";

      t sp = dbObject as t;
      DataConn dataConn = sp.Parent as DataConn;

      // A missing name is recorded but generation goes on, so the final exception can carry the
      // partial script.
      if (StringUtil.IsNullOrEmpty(sp.Name))
        validationErrors += CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";

      String expDDL = "";
      // Without a schema the bare name is used; otherwise CombineTheNames joins the schema and the
      // name.
      if (StringUtil.IsNullOrEmpty(sp.SchemaName))
        expDDL = "CREATE PROCEDURE " + sp.Name + "\r\n";
      else
        expDDL = "CREATE PROCEDURE " + SQLIdentifierFormatter.CombineTheNames(sp.SchemaName, sp.Name) + "\r\n";

	  // Clauses follow a fixed order: RESULT SETS, EXTERNAL NAME, LANGUAGE SQL, COLLID, WLM
	  // ENVIRONMENT, ASUTIME, data access, run options, stay resident, security, then language
	  // options. Each helper returns an empty string when its value is absent.
	  expDDL += getCodeForResultSets(sp);
	  expDDL += getCodeForExternalName(sp);
      expDDL += "LANGUAGE SQL\r\n";

      // A blank or missing COLLID becomes NO COLLID, so exactly one of the two forms is always
      // written.
      if (sp.PROCEDURE != null && sp.PROCEDURE.COLLID != null && sp.PROCEDURE.COLLID.Trim().Length != 0)
        expDDL += "COLLID " + sp.PROCEDURE.COLLID + "\r\n";
      else
        expDDL += " NO COLLID \r\n";

      // WLM ENVIRONMENT is written only when a non-blank value exists.
      if (sp.PROCEDURE != null && sp.PROCEDURE.WLM_ENV != null && sp.PROCEDURE.WLM_ENV.Trim().Length != 0)
        expDDL += "WLM ENVIRONMENT " + sp.PROCEDURE.WLM_ENV + "\r\n";

      if (sp.PROCEDURE != null)
      {
        expDDL += getCodeForAsuTimeLimit(sp);
      }
      if (sp.PROCEDURE != null)
      {
        expDDL += getCodeForSQLDataAccess(sp);
      }

      expDDL += getCodeForRunOptions(sp);
	  expDDL += getCodeForStayResident(sp);
	  expDDL += getCodeForSecurity(sp);
      expDDL += sp.GetLanguageOptions();

      // Appended after the language options, so the WLM refresh option follows the statement as
      // its own separated block.
      expDDL += GeneateTheWLMEnvScriptOption(sp);

      //for privilege statements
      String expDDLPrivilege = GetPrivilege(dataConn, sp);
      if (StringUtil.NotEmpty(expDDLPrivilege))
        expDDL += expDDLPrivilege;

      // The exception carries both the messages and the DDL built so far, so a caller can still
      // show the script.
      if (validationErrors != null && validationErrors.Length != 0)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Div1DdlGen).TraceError, validationErrors);
        throw new VSCreateDDLException(validationErrors, expDDL);
      }
      
      return expDDL;
    }

    #region For Create Procedure Script Generation

    /// <summary>
    /// Generates the code for the wlm environment
    /// </summary>
    /// <param name="sp"></param>
    /// <returns></returns>
    public string GeneateTheWLMEnvScriptOption(t sp)
    {
      String scriptDDL = "";
      // Written whenever PROCEDURE exists, even when WLM_ENV is null, which concatenates as empty
      // and gives WLMRefresh="". The text opens with a line break, then statementSeparator on its
      // own line, the -- option line, and statementSeparator again.
      if(sp != null && sp.PROCEDURE != null)
      {
        scriptDDL = "\r\n" + statementSeparator+
          "\r\n"+
          "-- <ScriptOptions WLMRefresh=\"" +
          sp.PROCEDURE.WLM_ENV + "\" />\r\n"+
          statementSeparator;
      }
      return scriptDDL;
    }
    #endregion



    /// <summary>
    /// Gets the grant/revokes for the procedure object
    /// </summary>
    /// <param name="Z_dataConn"></param>
    /// <param name="t_procedure"></param>
    /// <returns></returns>
    private string GetPrivilege(DataConn Z_dataConn, t t_procedure)
    {
      string expDDLPrivilege = "";
      try
      {
        // Grant text comes from the connection's routine privilege provider. With no connection or
        // no provider, the result stays empty.
        if (null != Z_dataConn && Z_dataConn.VsConnInst != null)
        {
          VSPrivilege privilege = Z_dataConn.VsConnInst.PrivilegeRoutineObjectProvider;
          if (privilege != null)
            expDDLPrivilege += privilege.GetGrantRevokeStatement(t_procedure.Privilege, t_procedure);
        }
      }
      catch (VSCreateDDLException ex) //Ignore exception as it will skip doing privilege DDL generation, otherwise we will lose entire DDL generation
      {

        // A VSCreateDDLException that has a message adds a localized heading and that message to
        // validationErrors and keeps the exception's partial DDL. GetCreateDDL then both includes
        // the grants and throws.
        if (null != ex.Message && ex.Message.Length != 0)
        {
          validationErrors += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
          validationErrors += ex.Message + "\r\n";
          expDDLPrivilege += ex.DDL;
        }
        
      }
      catch (Exception ex)
      {
				// Any other failure is only traced, and whatever grant text was built is returned.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPKG).TraceError, ex.StackTrace);
      }
      return expDDLPrivilege;
    }

    /// <summary>
    /// Builds grant and revoke text from the difference between a target procedure's privilege list
    /// and a reference procedure's list. The provider is asked only when both lists exist and are
    /// non-empty. The connection comes from the reference procedure, and any exception is traced
    /// and gives an empty string.
    /// </summary>
    private string GetPrivilege(t Tgt_procedure, t Ref_procedure)
    {
      String expDDLPrivilege = "";
      DataConn dataConn = Ref_procedure.Parent as DataConn;
      //
      // Get the grant statements
      //
      try
      {
        if ((null != Tgt_procedure.Privilege) && (null != Ref_procedure.Privilege) &&
            Tgt_procedure.Privilege.Count > 0 &&
            Ref_procedure.Privilege.Count > 0)
        {
          VSPrivilege privilege = dataConn.VsConnInst.PrivilegeRoutineObjectProvider;
          if (privilege != null)
            expDDLPrivilege += privilege.GetGrantRevokeStatement(Tgt_procedure.Privilege,
                                                                 Ref_procedure.Privilege,
                                                                 Ref_procedure);
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPKG).TraceError, ex.Message);
      }
      return expDDLPrivilege;
    }

    /// <summary>
    /// gets the db2 statement to drop a procedure
    /// </summary>
    /// <param name="schemaName"></param>
    /// <param name="uniqueName"></param>
    /// <returns></returns>
    public override VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
    {
      // Both parts are required. FormatModelIdentifier is applied to each part separately before
      // they are joined with a dot.
      if (null == schemaName || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CreateObjects).TraceError, "ArgumentException: GetDbObjectDrop");
        throw new ArgumentException("GetDbObjectDrop");
      }
      string drpStmt = "drop procedure " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);
      return GetSQLCommand(drpStmt);
    }

    /// <summary>
    /// returns the DROP statement for the stored procedure
    /// This method is not being called by DB2.NET's TreeView, it internally is being used
    /// </summary>
    /// <param name="dbObject">The Stored Procedure (IProcedure) object for which
    /// the DROP statement has to be generated </param>
    /// <returns>string</returns>
    public override string GetDropDDL(IProcedure dbObject)
    {
      string stmtSep = null;
      string retDDL = "DROP ";
	  t spp = dbObject as t;
      // db2vcxml.p.r fills in the separator; when it returns false, '@' is used.
      if (!db2vcxml.p.r(ref stmtSep))
	    stmtSep = "@";
      String schema = spp.SchemaName;
      if (schema != null && schema.Trim().Length != 0)
       schema += ".";
      // E.g. schema S, name P and separator @ give DROP PROCEDURE S.P, @, COMMIT, @ on four lines.
      // The dot is added only for a non-blank schema, and a null schema concatenates as empty,
      // giving DROP PROCEDURE P.
      retDDL += "PROCEDURE " + schema + spp.Name + "\r\n" + stmtSep + "\r\nCOMMIT\r\n" + stmtSep + "\r\n";
      return retDDL;
    }

    /// <summary>
    /// returns the DROP statement for the stored procedure, the drop
    /// statement is commented
    /// 
    /// </summary>
    /// <param name="dbObject">The Stored Procedure (IProcedure) object for which
    /// the DROP statement has to be generated </param>
    /// <returns>string</returns>
    public override string GetDropSource(IProcedure dbObject)
    {
      string stmtSep = null;
      // The DROP and COMMIT lines are built with a leading --, while the separators are left as
      // plain lines.
      string retDDL = "-- Uncomment drop and commit to drop the procedure \r\n\r\n -- DROP ";
	    t spp=dbObject as t;
      // Same separator lookup and '@' fallback as GetDropDDL.
      if (!db2vcxml.p.r(ref stmtSep))
	      stmtSep = "@";
      String schema = spp.SchemaName;
      if (schema != null && schema.Trim().Length != 0)
        schema += ".";
      retDDL += "PROCEDURE " + schema + spp.Name + "\r\n" + stmtSep + "\r\n-- COMMIT\r\n" + stmtSep + "\r\n";
      return VSProviderUtil.GenerateDrop(retDDL);
    }

    /// <summary>
    /// Gets the definition/source SQL statement for the specified object.
    /// This method needs to get implemented for the Visual Studio integration features
    /// like SQL Query and Server Explorer etc to work properly
    /// </summary>
    /// <returns>VSCommand</returns>
    public override VSCommand GetSourceSQL(string owner, string uniqueName)
    {
		// Reads CREATESTMT rows from SYSIBM.SYSROUTINES_SRC for the routine name, matching owner
		// against SCHEMA. Rows with SEQNO 0 or below are skipped and the rest come back in SEQNO
		// order. Both values pass through EscapeSqlLiteral.
		string sql = "select CREATESTMT as TEXT from SYSIBM.SYSROUTINES_SRC" +
		" where ROUTINENAME = '" + EscapeSqlLiteral(uniqueName) + "'" +
		" and SCHEMA = '" + EscapeSqlLiteral(owner) + "'" + 
		" and SEQNO > 0 order by SEQNO";
		return GetSQLCommand(sql);
    }

    /// <summary>
    /// Executes the create statement for the procedure on the database and
    /// adds the new node to the tree
    /// </summary>
    /// <param name="dbObject">The procedure for which the create statement is executed</param>
    /// <param name="sql"></param>
    public override int ExecuteCreateObject(IProcedure dbObject, string sql)
    {
      // Requires the object and a non-empty script.
      if (null == dbObject || null == sql || sql.Length == 0)
        throw new ArgumentException("ExecuteCreateObject");

      try
      {
        string resultMessages = null;
        string supressvd = null;

        // Suppress-version options take priority over debug mode, so only one XML options form is
        // ever passed.
        if (null != dbObject.OPTIONS)
        {
          supressvd = dbObject.OPTIONS.GetSuppressVersionDataString(false);
        }
        if (null != supressvd)
        {
          // Loading the string first makes malformed option text fail here. Its inner XML is then
          // wrapped in a QueryDef element for ExecuteScript.
          XmlDocument req = new XmlDocument();
          req.LoadXml(supressvd);
          string queryDef = "<" + CacheElem.QueryDef.ToString() + ">" +
                              req.InnerXml +
                              "</" + CacheElem.QueryDef.ToString() + ">";
          resultMessages = VsConnectionInst.ExecuteScript(sql, queryDef);
        }
        else
        {
          // For the Debug mode
          if (0 < dbObject.IntDebugMode)
          {
            // Concatenating the bool writes True, so the DebugMode element holds the text True.
            // The request is parsed and re-serialized through OuterXml before it is sent.
            string optionsReq = "<" + CacheElem.CreateOptions.ToString() + ">" +
                                     "<" + CacheElem.DebugMode.ToString() + ">" + true + "</" + CacheElem.DebugMode.ToString() + ">" +
                                  "</" + CacheElem.CreateOptions.ToString() + ">";
            XmlDocument reqOptions = new XmlDocument();
            reqOptions.LoadXml(optionsReq);
            resultMessages = VsConnectionInst.ExecuteScript(sql, reqOptions.OuterXml);
          }
          else
            resultMessages = VsConnectionInst.ExecuteScript(sql);
        }

        // A null reply means success and a non-empty one is an error. An empty string is neither
        // and also goes on to AddNodeToTree.
        if (null == resultMessages)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CreateObjects).TraceInfo, "Successfully created ");
        }
        else if (0 < resultMessages.Length)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CreateObjects).TraceInfo, "Execute create failed  " + resultMessages);
          throw new VSExecuteDDLException("Execute create failed ", resultMessages);
        }
        return AddNodeToTree();
      }
      catch (Exception ex)
      {
        // Every failure, including the VSExecuteDDLException thrown above, is wrapped in a new
        // VSExecuteDDLException that is given the caught exception.
        throw new VSExecuteDDLException("Could not ExecuteCreateObject", ex);
      }
    } // end of ExecuteCreateObject

    /// <summary>
    /// Executes the ALTER DDL for the procedure represented by the oldDbObject based on
    /// the values in the newDbObject
    /// </summary>
    /// <param name="oldDbObject"></param>
    /// <param name="newDbObject"></param>
    /// <param name="sql"></param>
    /// <returns></returns>
    public override int ExecuteAlterObject(IProcedure oldDbObject, IProcedure newDbObject, string sql)
    {
      // Only the two objects are checked; the options for the script come from newDbObject.
      if (oldDbObject == null || newDbObject == null)
        throw new ArgumentException("ExecuteAlterObject");

      try
      {
        string resultMessages = null;
        string supressvd = null;

        // Same option handling as ExecuteCreateObject: suppress-version data first, then debug
        // mode, otherwise a plain run.
        if (null != newDbObject.OPTIONS)
        {
          supressvd = newDbObject.OPTIONS.GetSuppressVersionDataString(false);
        }
        if (null != supressvd)
        {
          XmlDocument req = new XmlDocument();
          req.LoadXml(supressvd);
          string queryDef = "<" + CacheElem.QueryDef.ToString() + ">" +
                              req.InnerXml +
                              "</" + CacheElem.QueryDef.ToString() + ">";
          resultMessages = VsConnectionInst.ExecuteScript(sql, queryDef);
        }
        else
        {
          // For the Debug mode
          if (0 < newDbObject.IntDebugMode)
          {
            string optionsReq = "<" + CacheElem.CreateOptions.ToString() + ">" +
                                     "<" + CacheElem.DebugMode.ToString() + ">" + true + "</" + CacheElem.DebugMode.ToString() + ">" +
                                  "</" + CacheElem.CreateOptions.ToString() + ">";
            XmlDocument reqOptions = new XmlDocument();
            reqOptions.LoadXml(optionsReq);
            resultMessages = VsConnectionInst.ExecuteScript(sql, reqOptions.OuterXml);
          }
          else
            resultMessages = VsConnectionInst.ExecuteScript(sql);
        }

        // A null reply is success, a non-empty reply throws, and an empty reply also reaches
        // AddNodeToTree.
        if (null == resultMessages)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.AlterObjects).TraceInfo, "Successfully created");
        }
        else if (0 < resultMessages.Length)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.AlterObjects).TraceInfo, "Execute alter failed " + resultMessages);
          throw new VSExecuteDDLException("Execute alter failed " + resultMessages);
        }
        return AddNodeToTree();
      }
      catch (Exception ex)
      {
        // All failures come out as a VSExecuteDDLException that wraps the caught exception.
        throw new VSExecuteDDLException("Could not ExecuteAlterObject", ex);
      }
    }

    /// <summary>
    /// builds and returns the comments string by comparing the 2 input dbobjects
    /// </summary>
    /// <param name="oldDbObject"></param>
    /// <param name="newDbObject"></param>
    /// <returns></returns>
    public override string GetComments(IProcedure oldDbObject, IProcedure newDbObject)
    {
      string ret = null;
      IProcedure oldDB = oldDbObject;
      IProcedure newDB = newDbObject;
      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Div1DdlGen).TraceInfo);
        // Returns null when either object is missing, before any text is built.
        if (null == oldDB || null == newDB)
        { /*Object no longer available on database*/
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Div1DdlGen).TraceError, "Procedure object is null ");
          return null;
        }
        String strDelim = null;

        // A COMMENT statement is produced only when IsPropertyChanged reports a changed Comment.
        // ret starts null, and null plus a string gives that string, so the result is either the
        // statement or null.
        if (UIUtilities.IsPropertyChanged(oldDB.Comment, newDB.Comment))
        {
          // The separator comes from db2vcxml.p.r, with '@' when the call returns false.
          if (!db2vcxml.p.r(ref strDelim))
            strDelim = "@";
          ret += GetCommentsNewValue(newDB, strDelim);
        } // if Commment gets updated
      }
      catch (Exception ex)
      {
        // Errors are traced and swallowed, so the caller gets null or the text built before the
        // failure.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Div1DdlGen).TraceError, "Error in code generation for comments");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Div1DdlGen).TraceError, ex.Message);
      }

      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Div1DdlGen).TraceError, ret);
      return ret;
    }

    /// <summary>
    /// gets the comments for dbObject
    /// </summary>
    /// <param name="dbObject"></param>
    /// <returns></returns>
    public override string GetComments(IProcedure dbObject)
    {
      string ret = null;

      try
      {
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Div1DdlGen).TraceInfo);
        IProcedure procedure = dbObject;

        if (null == procedure)
        {   /*Object no longer available on database*/
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Div1DdlGen).TraceError, "Table object is null ");
          return null;
        }

        string strDelim = null;
        // Same separator lookup and '@' fallback as the two-object overload.
        if (!db2vcxml.p.r(ref strDelim))
          strDelim = "@";

        // The statement is built only when db2vcxml.f.b accepts procedure.Comment; otherwise null
        // is returned.
        if (db2vcxml.f.b(procedure.Comment))
          ret += GetCommentsNewValue(procedure, strDelim);

      }
      catch (Exception ex)
      {
        // Errors are traced and not rethrown, so generation failures show up only as a null
        // result.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Div1DdlGen).TraceError, "Error in code generation for comments");
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Div1DdlGen).TraceError, ex.Message);
      } // catch

      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Div1DdlGen).TraceError, ret);
      return ret;
	}// end of GetComments()
    
    /// <summary>
    /// returns the SQL DDL of the comments for the given procedure object
    /// used by GetComments
    /// </summary>
    /// <param name="procedure"></param>
    /// <param name="statementDelimiter"></param>
    /// <returns></returns>
    string GetCommentsNewValue(IProcedure procedure, string statementDelimiter)
    {
      if (null == procedure && null == statementDelimiter)
        return null;
      // The result is COMMENT ON PROCEDURE, the CombineTheNames output, IS and the
      // FormatUserComment text in single quotes, followed by the delimiter on its own line.
      string expDDLComments =
          "COMMENT ON PROCEDURE " +
          SQLIdentifierFormatter.CombineTheNames(
          procedure.SchemaName, procedure.Name) +
          " IS '" + SQLIdentifierFormatter.FormatUserComment(procedure.Comment) + "'\r\n" +
          statementDelimiter + "\r\n";
      return expDDLComments;
    }


    public string getCodeForAsuTimeLimit(t sp)
    {
      string ddl = "";
      if (sp != null && sp.PROCEDURE != null)
      {
        // A zero or negative sp.PROCEDURE.ms gives ASUTIME NO LIMIT; a value of 500 gives ASUTIME
        // LIMIT 500.
        if (sp.PROCEDURE.ms <= 0)
        {
          ddl += "ASUTIME NO LIMIT \r\n";
        }
        else
        { //cpu time limit
          ddl += "ASUTIME LIMIT " + sp.PROCEDURE.ms.ToString() + "\r\n";
        }
      }
      return ddl;
    }


    public string getCodeForSQLDataAccess(t sp)
    {
      string returnMsg = "";
      // The stored value is written as is, with no keyword in front, so the clause keyword has to
      // be part of the stored text.
      if (sp != null && sp.PROCEDURE != null && sp.PROCEDURE.SQLDataAccess != null)
        returnMsg = returnMsg + sp.PROCEDURE.SQLDataAccess + "\r\n";
      return returnMsg;
    }


	public string getCodeForResultSets(t sp)
    {
      if (sp != null)
      {
		  string ddl = "";
		  // Zero result sets writes nothing; 2 writes RESULT SETS 2 with a leading space.
		  if (sp.PROCEDURE != null && sp.PROCEDURE.ResultSets != 0)
            ddl += " RESULT SETS " + sp.PROCEDURE.ResultSets.ToString() + "\r\n";
		  return ddl;
      }
      return "";
    }

   
    public string getCodeForExternalName(t sp)
    {
      string ddl = "";

	  // ImplementationLanguage supplies the EXTERNAL NAME text, which is written unquoted; a blank
	  // value adds nothing.
	  if (sp.PROCEDURE != null && sp.PROCEDURE.ImplementationLanguage != null)
      {
        if (sp.PROCEDURE.ImplementationLanguage.Trim().Length != 0)
        {
			ddl += "EXTERNAL NAME " + sp.PROCEDURE.ImplementationLanguage + " \r\n";
        }
      }

      return ddl;
    }



    public string getCodeForRunOptions(t sp)
    {
      string ddl = "";

	  if (sp.PROCEDURE != null && sp.PROCEDURE.RunOptions != null)
      {
        // Only an empty string is skipped, with no trimming, and the value goes inside single
        // quotes unchanged.
        if (sp.PROCEDURE.RunOptions.Length != 0)
        {
			ddl += "RUN OPTIONS '" + sp.PROCEDURE.RunOptions + "'\r\n";
        }
      }
      return ddl;
    }

   
    public string getCodeForSecurity(t sp)
    {
      string ddl = "";

	  if (sp.PROCEDURE != null && sp.PROCEDURE.ESECURITY != null)
      {
        // A blank ESECURITY is skipped; otherwise SECURITY and the value are written.
        if (sp.PROCEDURE.ESECURITY.Trim().Length != 0)
        {
			ddl += "SECURITY " + sp.PROCEDURE.ESECURITY + "\r\n";
        }
      }

      return ddl;
    }


    
    public string getCodeForStayResident(t sp)
    {  
      string ddl = "";

	  if (sp.PROCEDURE != null)
      {
        // One of the two clauses is written whenever PROCEDURE exists: STRES false gives NO and
        // true gives YES.
        if (sp.PROCEDURE.STRES == false)
        {
          //NO
          ddl += " STAY RESIDENT NO \r\n";
        }
        else
        {
          //YES
          ddl += " STAY RESIDENT YES\r\n";
        }
      }

      return ddl;
    }

    #region Get Version Routine Cmd
    public override VSCommand GetVersionRoutineCmd(string schemaName, string routineName, string specificName)
    {
       VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CreateObjects).TraceInfo);
       // All three names are required, and an empty one throws before the command is created.
       if (schemaName == null || schemaName.Length == 0 ||
          routineName == null || routineName.Length == 0 ||
          specificName == null || specificName.Length == 0 )
       {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CreateObjects).TraceError, "ArgumentException: GetRunRoutineCmd");
          throw new ArgumentException("GetVersionRoutineCmd");
       }

       VSCommand command = null;
       try
       {
          // Returns procedure rows for the schema and name whose ORIGIN is 'N' and ACTIVE is 'N',
          // adding DEBUG_MODE, VERSION, CREATEDTS and ACTIVE to the usual catalog columns.
          // schemaName is matched against SCHEMA, not OWNER.
          command = VsConnectionInst.CreateCommand(  
             "SELECT " + 
		 "PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, " +
		 "CREATEDBY, CREATEDTS, FENCED, LANGUAGE, " + 
		 "IMPLEMENTATION, CLASS, JAR_SCHEMA, JAR_ID, PARM_STYLE, " +
		 "CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, " +
		 "BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS, " +
		 "JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS, DEBUG_MODE, VERSION, ORIGIN, " +
		 "SPECIFICSCHEMA " +
		 ", ASUTIME, ACTIVE "+
	   ",EXTERNAL_SECURITY, STAYRESIDENT, RUNOPTS "+
	   ",BIND_OPTS, BUILDOWNER, BUILDNAME " +
	   ", COMPILE_OPTS, LINK_OPTS, PRECOMPILE_OPTS, PRELINK_OPTS "+
	   "FROM (" +
		 "SELECT " + 
		 "PP.SCHEMA AS PROCSCHEMA, " +
		 "PP.NAME AS PROCNAME, " +
		 "SPECIFICNAME, "+
		 "PP.CREATEDBY AS DEFINER, " + 
		 "PARM_COUNT, " +
		 "DETERMINISTIC, " +
		 "FENCED, "+
		 "LANGUAGE, " +
		 "EXTERNAL_NAME AS IMPLEMENTATION, " +
		 "CLASS, " +
		 "PP.JARSCHEMA AS JAR_SCHEMA, " +
		 "PP.JAR_ID, " +
		 "PARAMETER_STYLE AS PARM_STYLE, " +
		 "SQL_DATA_ACCESS AS CONTAINS_SQL, " +
		 "CREATEDBY, "+
		 "CREATEDTS, "+
		 "PROGRAM_TYPE, " +
		 "RESULT_SETS, "+
		 "REMARKS, "+
		 "PP.COLLID AS COLLID, "+
		 "WLM_ENVIRONMENT, "+
		 "OPTS.BUILDSCHEMA, "+
		 "OPTS.BUILDNAME, "+
		 "OPTS.BUILDOWNER, "+
		 "PRECOMPILE_OPTS, "+
		 "COMPILE_OPTS, "+
		 "PRELINK_OPTS, "+
		 "LINK_OPTS, "+
		 "OPTS.BIND_OPTS, "+
		 "JJ.BUILDSCHEMA AS JBUILDSCHEMA, "+
		 "JJ.BUILDNAME AS JBUILDNAME, "+
		 "JJ.BUILDOWNER AS JBUILDOWNER, "+
		 "JJ.BIND_OPTS AS JBIND_OPTS, "+
		 "PP.DEBUG_MODE, "+
		 "PP.VERSION, "+
		 "PP.ORIGIN, "+
		 "PP.SCHEMA AS SPECIFICSCHEMA "+
		 ", PP.ASUTIME, "+
		 "PP.ACTIVE "+
	   ",PP.EXTERNAL_SECURITY, PP.STAYRESIDENT, PP.RUNOPTS "+
	   "FROM " +
		 "SYSIBM.SYSROUTINES PP " +
		 "LEFT OUTER JOIN "+
		 "SYSIBM.SYSROUTINES_OPTS OPTS "+
		 "ON (PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = ROUTINENAME) "+
		 "LEFT OUTER JOIN "+
		 "SYSIBM.SYSJAVAOPTS JJ "+
		 "ON (PP.JARSCHEMA = JJ.JARSCHEMA AND PP.JAR_ID = JJ.JAR_ID) "+
		 " where PP.SCHEMA='" + EscapeSqlLiteral(schemaName) + "' and name='" + EscapeSqlLiteral(routineName) + "' and routinetype='P' and origin='N' and Active='N') " +
		 "AS TEMP  ORDER BY PROCNAME, PROCSCHEMA");
       }
       catch (System.Exception e)
       {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CreateObjects).TraceError, "GetRunRoutineCmd failed:" + e.Message);
          // Any failure while creating the command is traced and rethrown as a
          // VSProviderException, so the exit trace runs only on success.
          throw new VSProviderException("GetRunRoutineCmd failed:", e);
       }
       VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CreateObjects).TraceInfo);
       return command;
    }
    #endregion Get Version Routine Cmd

    public override bool SupportsVersion(IProcedure sp)
	{
		// Only procedures of type t that are not external support versions; other IProcedure types
		// defer to the base.
		if (sp is t) return !IsExternal((t)sp);
		return base.SupportsVersion(sp);
    }

	protected static bool IsExternal(t sp)
	{
		Boolean r=false;

		// A case-insensitive match of ImplementationLanguageType against PROCEDUREV.ab counts as
		// external.
		if (String.Compare(sp.PROCEDURE.ImplementationLanguageType,PROCEDUREV.ab, true)==0) r=true;
		return r;
	}

	public override string GetDefaultVersion(IProcedure sp)
	{
		if (sp is t)
		{
			// External procedures get an empty default version instead of the base value.
			if (IsExternal((t)sp)) return "";
		}
		return base.GetDefaultVersion(sp);
	}

	// supress specific name supports
	public override bool SupportsSpecificName()
	{
		// Returns false for every procedure, with no check of the connection.
		return false;
	}

	/// <summary>
	/// Per-instance cache of the debugger-level reply. valid starts false by default, so the first
	/// CheckDebugLevel call queries the server and later calls reuse these fields.
	/// </summary>
	struct proceduredebuglevelz
	{
		public bool valid;
		public int rc;
		public string platform;
		public string version;
		public string level;
		public string build;
	}
	proceduredebuglevelz proceduredebuglevel;

	public virtual bool CheckDebugLevel(out int rc,out string platform,out string version,out string level,out string build)
	{
        Boolean r=false;
        // The outputs start empty so that every return path leaves them assigned.
        rc = 0;
        platform = "";
        version = "";
        level = "";
        build = "";

        VSCommand command;

		if (this.proceduredebuglevel.valid==false)
		{
			command=this.buildDebuggerLevelCommand();
		}
		else
		{
			// A cached reply answers without a round trip. It returns true with the stored strings
			// only when the cached rc is 0; otherwise it returns false with the strings left
			// empty.
			if (r=(this.proceduredebuglevel.rc==0))
			{
				platform = this.proceduredebuglevel.platform;
                version = this.proceduredebuglevel.version;
                level = this.proceduredebuglevel.level;
                build = this.proceduredebuglevel.build;
			}
			return r;
		}
		try
		{
			String reply;
			// The request is an empty string. The reply XML is parsed into the outputs, which are
			// then cached.
			this.CallDebuggerLevelCommand(command,"",out reply);
			ParseDebuggerLevelResponse(reply,out rc,out platform,out version,out level,out build);
			// Cache the debuglevel for this conn
			this.proceduredebuglevel.valid=true;
			this.proceduredebuglevel.rc=rc;
			this.proceduredebuglevel.platform=platform;
			this.proceduredebuglevel.version=version;
			this.proceduredebuglevel.level=level;
			this.proceduredebuglevel.build=build;
			r=(rc==0);
		}
		catch (DbException)
		{
			// A database or invalid-operation failure returns false and leaves valid unset, so the
			// next call tries the server again.
			r=false;
		}
		catch (System.InvalidOperationException)
		{
			r=false;
		}

		return r;
	}

	private void ParseDebuggerLevelResponse(string reply,out int rc,out string platform,
		out string version,out string level, out string build)
	{
		Boolean r = false;
		rc = 0;
		platform = "";
		version = "";
		level = "";
		build = "";

		XmlDocument replyXml = new XmlDocument();
		// LoadXml throws on a reply that is not XML.
		replyXml.LoadXml(reply);

		XmlNode rc_reply_attribute = replyXml.SelectSingleNode("/PSMDReply/Reply/@rc");
		if (null != rc_reply_attribute)
		{
			String rcValue = rc_reply_attribute.Value;
			// TryParse sets rc to 0 when the attribute is not a number, and parsing then stops
			// with empty server fields.
			r = Int32.TryParse(rcValue, out rc);
		}

		if (r == false) return;	// reply cannot possibly contain server info if rc non-valid
		// A non-zero rc, e.g. rc="4", is returned with empty server fields.
		if (rc != 0) return;

		// Each ServerInfo attribute is optional; a missing one leaves its output as an empty
		// string.
		XmlNode platform_attribute = replyXml.SelectSingleNode("/PSMDReply/Reply/ServerInfo/@platform");
		if (null != platform_attribute)
			platform=platform_attribute.Value;
		XmlNode version_attribute = replyXml.SelectSingleNode("/PSMDReply/Reply/ServerInfo/@version");
		if (null != version_attribute)
			version=version_attribute.Value;
		XmlNode level_attribute = replyXml.SelectSingleNode("/PSMDReply/Reply/ServerInfo/@level");
		if (null != level_attribute)
			level=level_attribute.Value;
		XmlNode build_attribute = replyXml.SelectSingleNode("/PSMDReply/Reply/ServerInfo/@build");
		if (null != build_attribute)
			build=build_attribute.Value;

		return;
	}

	protected virtual VSCommand buildDebuggerLevelCommand()
	{
		VSCommand command;

		// Calls DB2DEBUG.DEBUGGERLEVEL as a stored procedure with an input REQUESTXML and an
		// output REPLYXML, each a VarChar of size 4000.
		command=VsConnectionInst.CreateCommand("DB2DEBUG.DEBUGGERLEVEL");
		command.DbCommandInst.CommandText = "DB2DEBUG.DEBUGGERLEVEL";
		command.DbCommandInst.CommandType = System.Data.CommandType.StoredProcedure;

		VSParameter parameter;

		parameter = command.CreateParameter();
		parameter.DbParameterInst.ParameterName = "REQUESTXML";
		((DB2Parameter)parameter.DbParameterInst).DB2Type = DB2Type.VarChar;
		parameter.DbParameterInst.Size = 4000;
		parameter.DbParameterInst.Direction = ParameterDirection.Input;
		parameter.DbParameterInst.Value = null;
		command.DbCommandInst.Parameters.Add(parameter.DbParameterInst);

		parameter = command.CreateParameter();
		parameter.DbParameterInst.ParameterName = "REPLYXML";
		((DB2Parameter)parameter.DbParameterInst).DB2Type = DB2Type.VarChar;
		parameter.DbParameterInst.Size = 4000;
		parameter.DbParameterInst.Direction = ParameterDirection.Output;
		parameter.DbParameterInst.Value = null;
		command.DbCommandInst.Parameters.Add(parameter.DbParameterInst);

		return command;
	}

	protected virtual void CallDebuggerLevelCommand(VSCommand debuggerLevelCommand,string request,out string reply)
	{
		// Sets the request and clears any earlier reply so that it is not carried into this call.
		// It then runs the procedure and reads REPLYXML as a string.
		debuggerLevelCommand.DbCommandInst.Parameters["REQUESTXML"].Value = request;
		debuggerLevelCommand.DbCommandInst.Parameters["REPLYXML"].Value = null;

		debuggerLevelCommand.DbCommandInst.ExecuteNonQuery();

		reply=(string)debuggerLevelCommand.DbCommandInst.Parameters["REPLYXML"].Value;
	}

    #endregion Implement IVSDBObject methods
  } //end of ProcedureZ
}
