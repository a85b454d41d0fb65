/*
 * Builds the text of a DB2 SQL CREATE PROCEDURE script, along with its DROP, GRANT and COMMENT ON
 * statements, from a procedure's parameters, SQL statement objects, chosen error handling,
 * optional fragment files and platform settings. Init must run first: it resets state, stores the
 * inputs, prepares each SQL statement object, and precomputes the signature and parameter comments
 * that later generators read. Each Generate method produces one section of the script. Every piece
 * of output goes through writeCode, which both returns the text and appends it to the buffer
 * exposed as SPGeneratedCode. The order in which a caller invokes the generators therefore fixes
 * the order of the script, and calling a generator twice writes its text twice. A non-null m_os390
 * selects OS/390 syntax, m_as400 selects AS/400 syntax, and otherwise the default syntax is used;
 * virtual properties let subclasses swap keywords and comment texts.
 */
namespace IBM.Data.Tools.GUI.Designers.SP
{
   using IBM.Data.Tools.Utilities.Common;
   using IBM.Data.Tools.db2vcxml;
   using IBM.Data.Tools.BravoZa;
   using IBM.Data.Tools.db2vcmui.nongui.utilities;
   using IBM.Data.Tools.db2vcmui.nongui;
   
   using System.Runtime.InteropServices;
   using System;
   using System.Web.Services;
   using System.Windows.Forms;
   using EnvDTE;
   using System.Collections;
 
/// <summary>
/// Holds the generator state between Init and the Generate calls, so one instance builds one
/// procedure script at a time.
/// </summary>
[Guid("937AF596-06D1-4aaf-9F84-08686CCE281A")]
[System.Reflection.Obfuscation(Feature="renaming", Exclude=true, ApplyToMembers=false)]

public class VSSPCodeGenManager
{               
      /// <summary>
      /// Creates a parameter object from a name and an origin; here it is used only to build the
      /// SQLSTATE_OUT and SQLCODE_OUT error parameters, with a null origin.
      /// </summary>
      public delegate IBMSPParamObject ParamClassFactory(string name, string origin);

      /// <summary>
      /// When this is null, the handle methods add no error parameters, variable declarations or
      /// assignments.
      /// </summary>
      public ParamClassFactory ParameterInstanceFactory;

      /// <summary>
      /// Accumulates every piece of text passed to writeCode; preInit resets it to an empty string,
      /// and SPGeneratedCode exposes it.
      /// </summary>
      protected string m_procCode;
      protected String m_procSignature;
      protected String m_specificName;
      protected String m_procComment;
      /// <summary>
      /// The four fragments below are file contents read in _init; each generator emits a fragment
      /// only when it is not null, preceded by a comment naming its file.
      /// </summary>
      protected String m_varDeclFrag;
      protected String m_exceptionFrag;
      protected String m_headerFrag;
      protected String m_preReturnFrag;
      protected String m_sqlDDLHeader;
      protected String m_sqlDDLTrailer;
      protected String m_headerFragFileName;
      protected String m_preReturnFileName;
      protected String m_sqlDDLHeaderFileName;
      protected String m_sqlDDLTrailerFileName;
      protected String m_exceptionFragFileName;
      protected String m_varDeclFileName;
      /// <summary>
      /// Built by procSignature as name plus comment blocks; it stays null when no parameter has a
      /// non-blank comment, which suppresses the parameter-comment header.
      /// </summary>
      protected string m_paramComments;
      /// <summary>
      /// Emitted as a RESULT SETS or DYNAMIC RESULT SETS clause only when it is non-zero.
      /// </summary>
      private int m_numReturnCursors;
      protected string m_schemaName;
      protected string m_spName;
      protected bool m_as400;
      static String SQL_ERROR_STATE_OUT_NAME = "SQLSTATE_OUT";
      static String SQL_ERROR_CODE_OUT_NAME = "SQLCODE_OUT";
      /// <summary>
      /// These four strings are built by the handle methods and stay null when no SQLSTATE or
      /// SQLCODE output was requested; preInit clears them so a repeated Init does not append to
      /// the previous run.
      /// </summary>
      private String m_SQLErrorBody;
      private String m_SQLErrorVarDeclStmnt;
      private String m_SQLErrorParameters;
      private String m_SQLErrorVarAssignment;
      
      /// <summary>
      /// Non-null switches the header, drop, grant and comment statements to OS/390 syntax and
      /// enables the WLM script option.
      /// </summary>
      protected OS390Settings m_os390;
      /// <summary>
      /// Both lists are read by index, so parameters and statements are emitted in the lists' key
      /// order.
      /// </summary>
      protected SortedList m_parameters;
      protected SortedList m_SQLStatements;
      
      /// <summary>
      /// Sets the same starting values as preInit; the list fields remain null, so Init must be
      /// called before any generator.
      /// </summary>
      public VSSPCodeGenManager()
      {
         m_procCode = "";
         m_paramComments = null;
         m_numReturnCursors = 0;

         m_SQLErrorBody = null;
         m_SQLErrorVarDeclStmnt = null;
         m_SQLErrorParameters = null;
         m_SQLErrorVarAssignment = null;
      }
      
      
      /// <summary>
      /// Adds a CHAR(5) OUT parameter named SQLSTATE_OUT, a local SQLSTATE declaration, an exit
      /// handler that copies SQLSTATE into it, and a matching end-of-body assignment.
      /// </summary>
      private void handleSQLStateError()
      {
        if(ParameterInstanceFactory != null)
        {
          IBMSPParamObject param = ParameterInstanceFactory.Invoke(SQL_ERROR_STATE_OUT_NAME, null);
          param.Type = IBMDB2DataType.SQL_TYPE_CHARACTER;
          // Length 5 with default '00000' matches the five-character SQLSTATE value, whose
          // successful-completion code is all zeros.
          param.paramLength = 5;
          param.DefaultValue = "\'00000\'";
          param.paramMode = "OUT";
          // The trailing comma is part of the contract with procSignature, which appends this text
          // to the parameter list and strips the final character.
          m_SQLErrorParameters = m_SQLErrorParameters + "\r\n\t\t" + param.GetDB2ParamDecl() + ",";
          m_SQLErrorVarDeclStmnt = m_SQLErrorVarDeclStmnt + 
                                	 "\r\nDECLARE SQLSTATE " + param.GetDataTypeFormalDesc(true, true) + ";";
         // The handler body is assigned rather than appended, so only the last handle method to
         // run decides its text.
         m_SQLErrorBody = "\r\nDECLARE EXIT HANDLER FOR SQLEXCEPTION" + 
                           "\r\n\t\tSET " + SQL_ERROR_STATE_OUT_NAME + " = SQLSTATE;";

	   	 m_SQLErrorVarAssignment = m_SQLErrorVarAssignment + "\r\nSET " + SQL_ERROR_STATE_OUT_NAME + " = SQLSTATE;";
		}
      }
      
      /// <summary>
      /// Does the same as handleSQLStateError for an INTEGER OUT parameter named SQLCODE_OUT fed
      /// from SQLCODE, with no length or default.
      /// </summary>
      private void handleSQLCodeError()
      {
        if(ParameterInstanceFactory != null)
        {
          IBMSPParamObject param = ParameterInstanceFactory.Invoke(SQL_ERROR_CODE_OUT_NAME, null);
          param.Type = IBMDB2DataType.SQL_TYPE_INTEGER;
          param.paramMode = "OUT";
          m_SQLErrorParameters = m_SQLErrorParameters + "\r\n\t\t" + param.GetDB2ParamDecl() + ",";
          m_SQLErrorVarDeclStmnt = m_SQLErrorVarDeclStmnt + 
                                 "\r\nDECLARE SQLCODE " + param.GetDataTypeFormalDesc(true, true) + ";";
         m_SQLErrorBody = "\r\nDECLARE EXIT HANDLER FOR SQLEXCEPTION" + 
                          "\r\n\tSET " + SQL_ERROR_CODE_OUT_NAME + " = SQLCODE;";
         m_SQLErrorVarAssignment = m_SQLErrorVarAssignment + 
                                 "\r\nSET " + SQL_ERROR_CODE_OUT_NAME + " = SQLCODE;";
        }
      }
      /// <summary>
      /// Runs both single handlers so that both parameters, declarations and assignments are added.
      /// It then replaces their handler bodies with one SELECT INTO from SYSIBM.SYSDUMMY1 that sets
      /// both outputs in one statement. This body is set even when ParameterInstanceFactory is
      /// null.
      /// </summary>
      private void handleSQLStateAndCodeError()
      {
        handleSQLStateError();
        handleSQLCodeError();
        m_SQLErrorBody = " DECLARE EXIT HANDLER FOR SQLEXCEPTION" + 
                                "\r\n\tSELECT SQLSTATE, SQLCODE INTO " + SQL_ERROR_STATE_OUT_NAME + 
                                ", " + SQL_ERROR_CODE_OUT_NAME + "\r\n\t\tFROM SYSIBM.SYSDUMMY1;";
      }
                                                      
      /// <summary>
      /// Dispatches on the error-type constants; any other value leaves all error strings null, and
      /// a null errorType throws on Equals.
      /// </summary>
      private void handleSPError(String errorType)
      {
        if(errorType.Equals(VSSPManager.SP_SQL_STATE_CODE_ERROR))
        {
          handleSQLStateAndCodeError();
          return;
        }
        if(errorType.Equals(VSSPManager.SP_SQL_STATE_ERROR))
        {
          handleSQLStateError();
          return;
        }
        if(errorType.Equals(VSSPManager.SP_SQL_CODE_ERROR))
        {
          handleSQLCodeError();
          return;
        }
      }
      
      /// <summary>
      /// Passes setItAnyway as true, so the DDL header and trailer are always replaced, including
      /// with nulls.
      /// </summary>
      public virtual void Init(String spName, String specificName, String schemaName, 
                               SortedList paramList, SortedList SQLList, 
                               String comment, String errorsType, 
                               String varDeclFile ,String exceptionFile, String headerFile, 
                               String preReturnFile, int numOpenCursors,
                               OS390Settings os390, String headerDDL, String trailerDDL,
                               bool as400)
      {
         _init(spName, specificName, schemaName, paramList, SQLList, comment, errorsType, 
                  varDeclFile, exceptionFile, headerFile, preReturnFile, numOpenCursors,
                  os390, headerDDL, trailerDDL, true, as400);
      }
      /// <summary>
      /// Resets only the per-run outputs; the DDL header and trailer fields are left as they are,
      /// so the overload without DDL arguments keeps earlier values.
      /// </summary>
      private void preInit()
      {
         m_procCode = "";
         m_paramComments = null;
         m_numReturnCursors = 0;

         m_SQLErrorBody = null;
         m_SQLErrorVarDeclStmnt = null;
         m_SQLErrorParameters = null;
         m_SQLErrorVarAssignment = null;
      }
      /// <summary>
      /// Passes setItAnyway as false, so any DDL header and trailer set by an earlier Init or by
      /// SetHeaderAndTrailerDDL stay in effect.
      /// </summary>
      public virtual void Init(String spName, String specificName, String schemaName, 
                              SortedList paramList, SortedList SQLList, 
                              String comment, String errorsType, 
                              String varDeclFile ,String exceptionFile, String headerFile, 
                              String preReturnFile, int numOpenCursors,
                              OS390Settings os390,
                              bool as400)
      {
         _init(spName, specificName, schemaName, paramList, SQLList, comment, errorsType, 
                  varDeclFile, exceptionFile, headerFile, preReturnFile, numOpenCursors,
                  os390, null, null, false, as400);
      }
      private void _init(String spName, String specificName, String schemaName, 
                               SortedList paramList, SortedList SQLList, 
                               String comment, String errorsType, 
                               String varDeclFile ,String exceptionFile, String headerFile, 
                               String preReturnFile, int numOpenCursors,
                               OS390Settings os390, 
                               String headerDDL, String trailerDDL,
                               bool setItAnyway, bool as400)
      {
         // The order matters: error handling must run before procSignature, which appends
         // m_SQLErrorParameters, and m_parameters and m_spName must be stored before the
         // statements replace their question marks. A null errorsType throws at the
         // SP_SQL_EXCEPTION_ERROR check, and that error type itself adds no handler.
         preInit();

         m_os390 = os390;
         m_parameters = paramList;
         m_SQLStatements = SQLList;
         m_numReturnCursors = numOpenCursors;
         m_schemaName = schemaName;
         m_spName = spName;
         
         //info from additional Page 1 of the SP wizard
         m_specificName = specificName;
         m_as400 = as400;
         // add the relevant SQLCode, SQLState parameters.
         if(!errorsType.Equals(VSSPManager.SP_SQL_EXCEPTION_ERROR))
            handleSPError(errorsType);
         
         //set up the cursor requirements.
         for(int i=0; i<SQLList.Count; i++)
         {
            // Each statement is cast to IBMSPSQLStmntObject, so the list must hold only that type;
            // its code-generation variables are initialised before any other use.
            IBMSPSQLStmntObject sqlStmnt = (IBMSPSQLStmntObject)SQLList[i];
            sqlStmnt.InitSQLStmntCodeGenVars(); 
            String SQLStmntString = sqlStmnt.SQLStatement;
            
            // Blank or null statements are still initialised but skip question-mark replacement
            // and cursor setup, so they later add no cursor, body or handler text.
            if((SQLStmntString == null) || 
               (SQLStmntString.Trim() == ""))continue;
               
            //handle the ?
            sqlStmnt.ReplaceTheQuestionMarks(m_parameters, m_spName);  
            // Fills the statement's cursor declaration, body, special variable declarations and
            // handlers, which the later generators collect.
            sqlStmnt.SetUpCursorsAndSQLStmntBody();
         }
         
         // Also fills m_paramComments as a side effect, which GenerateTheCommentSections reads
         // later.
         m_procSignature = procSignature(); 
         m_procComment = comment;

         m_headerFragFileName = headerFile;
         m_preReturnFileName = preReturnFile;
         m_exceptionFragFileName = exceptionFile;
         m_varDeclFileName = varDeclFile;

         // Stores both the file names, for the "imported file" comment, and their contents.
         m_varDeclFrag = Utilities.ReadFromTheFile(varDeclFile);
         m_exceptionFrag = Utilities.ReadFromTheFile(exceptionFile);
         m_headerFrag = Utilities.ReadFromTheFile(headerFile);
         m_preReturnFrag = Utilities.ReadFromTheFile(preReturnFile);
         
         if(setItAnyway)
            SetHeaderAndTrailerDDL(headerDDL, trailerDDL);
      }
        /// <summary>
	/// Set HeaderAndTrailerDDL method implementation
	/// </summary>
	public void SetHeaderAndTrailerDDL(String headerDDL, String trailerDDL)
      {
         // The file names are kept for the imported-file comment that writeTheFrag emits.
         m_sqlDDLHeaderFileName = headerDDL;
		m_sqlDDLTrailerFileName = trailerDDL;
         m_sqlDDLHeader = Utilities.ReadFromTheFile(headerDDL);
         m_sqlDDLTrailer = Utilities.ReadFromTheFile(trailerDDL);
      }         
      
      protected virtual String DefaultCodeGenHeaderComment
      {
         get
         {
            return CNLS.loadString("CODE_GEN_DEFAULT_SPPROC_COMMENT");
         }
      }
      
      /// <summary>
      /// Returns the schema with a trailing dot, or null for a blank schema; string concatenation
      /// turns null into nothing, which leaves the object name unqualified.
      /// </summary>
      protected virtual String SchemaTokenName
      {
         get
         {
             if((m_schemaName == null) ||
                (m_schemaName.Trim().Length == 0))
              return null;
             return Utilities.SpecialUppercaseHandling(m_schemaName) + ".";
         }
      }
      
      /// <summary>
      /// A subclass can override this to change how each parameter appears in the signature.
      /// </summary>
      protected virtual String GetProcParamDeclaration(IBMSPParamObject param)
      {
         return param.GetDB2ParamDecl();
      }
      
      /// <summary>
      /// Builds "PROCEDURE [SCHEMA.]NAME(decls)", where each declaration sits on its own
      /// double-tabbed line. The declarations are user parameters in list order, followed by the
      /// error parameters.
      /// </summary>
      private String procSignature()
      {
         int i;

         String paramDecl = "";
         String paramDesc = "";
         SortedList paramList = m_parameters;

         String returnValue = "";
         String spName = m_spName;
         
         for(i=0; i<paramList.Count; i++)
         {
            IBMSPParamObject param = (IBMSPParamObject)paramList[i];
            
            paramDecl += "\r\n\t\t" + GetProcParamDeclaration(param);
            if((param.paramComment != null) &&
               (param.paramComment.Trim() != ""))
               paramDesc += "\r\n" + handleComments(param.paramComment, 1);
            
            paramDecl += ",";
            
            // Collects each commented parameter as "name:" followed by its comment and a blank
            // line, for the header comment block.
            if((param.paramComment != null) &&
               (param.paramComment.Trim() != ""))
               m_paramComments = m_paramComments + param.paramName + ": \r\n" +
                            param.paramComment + "\r\n\r\n";
         }
         
         // The error parameters already end with commas, so after this every declaration,
         // including the last, is followed by a comma.
         paramDecl += m_SQLErrorParameters;          
            
         // Drops the final comma. For example, ",\r\n\t\tA INT," becomes ",\r\n\t\tA INT"; with no
         // parameters at all the text stays empty and the signature ends in "()".
         if(paramDecl.Length > 1)
            paramDecl = paramDecl.Substring(0, paramDecl.Length-1);    
            
         returnValue = returnValue + 
                       CodeGenCreateTokenID + " " +
                       SchemaTokenName +
                       Utilities.FormatUserIdentifier(spName) +
                       "(" + paramDecl + ")";
         return returnValue;
      }
      
      /// <summary>
      /// The object keyword used in CREATE, DROP, GRANT and COMMENT statements; a subclass can
      /// override it to generate a different object type.
      /// </summary>
      protected virtual String CodeGenCreateTokenID
      {
         get
         {
            return "PROCEDURE";
         }
      }
      
      protected virtual string GrantPermComment
      {
         get
         {
            return CNLS.loadString("CODE_CMNT_SP_GRNT_ACCESS");
         }
      }
      
      /// <summary>
      /// Uses the separator from user settings when one is set, and otherwise "@".
      /// </summary>
      public String StatementSeparator{ 
        get{ 
          String retVal;
          bool statementSeparatorSet = IBM.Data.Tools.db2vcxml.UserSettingsUtil.getStatementSeparator(out retVal);
          if(statementSeparatorSet)
             return retVal;
          return ("@");
       }
      }
      
      /// <summary>
      /// Produces output only for OS/390: a separator and a script-option comment carrying the WLM
      /// environment name.
      /// </summary>
      public virtual String GeneateTheWLMEnvScriptOption()
      {
        if(m_os390 == null) return null;
        return writeCode(StatementSeparator + "\r\n-- " + 
                         "<ScriptOptions WLMRefresh=\"" + m_os390.OS390WLMEnv + "\" />");
      }
      
      /// <summary>
      /// Returns null and writes nothing when the procedure comment is blank; otherwise it writes a
      /// separator and a COMMENT ON statement.
      /// </summary>
      public virtual String GenerateTheCommentStatement()
      {
        
         String retValue = null;
         if(   (m_procComment == null) ||
               (m_procComment.Trim().Length == 0)) return retValue;

         retValue += writeCode(StatementSeparator);
         if(m_os390 == null)
         {
            if(!m_as400)
            {
               // The default platform addresses the procedure by its specific name, using the "
               // SPECIFIC " token. Single quotes in the comment are doubled for the SQL literal,
               // so "it's" becomes 'it''s'.
               retValue = retValue +  writeCode("COMMENT ON " + SpecificToken+ CodeGenCreateTokenID +" " + 
                                         SchemaTokenName +
                                         Utilities.SpecialUppercaseHandling(m_specificName) +
                                         " IS '" + m_procComment.Replace("'", "''") + "'");
            }
            else
            {
               // AS/400 addresses the procedure by its name, because SpecificToken is null there
               // and no specific name is used.
               retValue = retValue +  writeCode("COMMENT ON " + 
                                         CodeGenCreateTokenID +" " + 
                                         SchemaTokenName +
                                         Utilities.SpecialUppercaseHandling(m_spName) +
                                         " IS '" + m_procComment.Replace("'", "''") + "'");
            }
         }
         else
          retValue += writeCode("COMMENT ON " + 
                                  CodeGenCreateTokenID + " " +
                                  SchemaTokenName +
                                  Utilities.FormatUserIdentifier(m_spName) +
                                  " IS '" + m_procComment.Replace("'", "''") + "'");
         return retValue;
      }
      
  
 
      
      /// <summary>
      /// Null on AS/400, so concatenating it adds nothing; otherwise it is padded with spaces on
      /// both sides.
      /// </summary>
      protected virtual String SpecificToken
      {
         get
         {
            if(m_as400) return null;
            return " SPECIFIC ";
         }
      }
      
      /// <summary>
      /// Writes an optional separator, a comment line, and a GRANT EXECUTE ... TO PUBLIC, choosing
      /// the specific name or the procedure name by the same platform rules as the COMMENT ON
      /// statement.
      /// </summary>
      public virtual string  GenGrantPermissionStatement(bool genStmntSep)
      {
         String retValue = null;
         if(genStmntSep)      
            retValue += writeCode(StatementSeparator);
         retValue += writeCode("-- " + GrantPermComment);
         if(m_os390 == null)
         {
            if(!m_as400)
            {
               retValue = retValue + writeCode("GRANT EXECUTE ON "+ SpecificToken + CodeGenCreateTokenID + " " + 
                                            SchemaTokenName +
                                            Utilities.FormatUserIdentifier(m_specificName) +
                                            " TO PUBLIC");
            }
            else
            {
               retValue = retValue + writeCode("GRANT EXECUTE ON " + 
                                            CodeGenCreateTokenID + " " + 
                                            SchemaTokenName +
                                            Utilities.FormatUserIdentifier(m_spName) +
                                            " TO PUBLIC");
            }
         }
         else
         retValue = retValue + writeCode("GRANT EXECUTE ON " + 
                                      CodeGenCreateTokenID + " " + 
                                      SchemaTokenName +
                                      Utilities.FormatUserIdentifier(m_spName) +
                                      " TO PUBLIC");
         return retValue;
      }
      
      protected virtual String DropStatementComment
      {
         get
         {
            return CNLS.loadString("CODE_DROP_PROC_COMMENT");          
         }
      }
      
      public virtual void GenerateSeparatorStatement()
      {
       writeCode("-- <ScriptOptions statementSeparator=\"" + StatementSeparator + "\"/>");
      }
      
      /// <summary>
      /// Writes a comment and a DROP statement chosen by platform; only the OS/390 form follows the
      /// drop with a separator and a COMMIT.
      /// </summary>
      private String genDrop()
      {
         String retValue = null;
         retValue += writeCode("-- " + DropStatementComment);
         if(m_os390 == null)
         {
            if(!m_as400)
            {
               retValue = retValue +  writeCode("DROP "+SpecificToken + CodeGenCreateTokenID + " " + SchemaTokenName +
                                         Utilities.FormatUserIdentifier(m_specificName));
            }
            else
            {
               retValue = retValue +  writeCode("DROP " + 
                                         CodeGenCreateTokenID + " " + 
                                         SchemaTokenName +
                                         Utilities.FormatUserIdentifier(m_spName));
            }
         }
         else
         {
            retValue = retValue +  writeCode("DROP  " + 
                                      CodeGenCreateTokenID + " " + 
                                      SchemaTokenName +
                                      Utilities.FormatUserIdentifier(m_spName));
            retValue += writeCode(StatementSeparator);
            retValue += writeCode("COMMIT");
         }
         return retValue;
      }
      
      /// <summary>
      /// Without separators this is just the drop; with them, the drop is bracketed by script
      /// options that turn error reporting off before it and back on after it.
      /// </summary>
      public virtual String  GenerateDropProcStatement(bool genStmntSep)
      {
         String retValue = null;
         if(!genStmntSep)
         {
            return genDrop();
         }
         else // genStatementSeparator ist TRUE
         {
            retValue += writeCode(StatementSeparator);
            retValue += writeCode("-- <ScriptOptions errors=\"off\"/>");
            retValue += writeCode(StatementSeparator);
            retValue += genDrop();
            retValue += writeCode(StatementSeparator);
            retValue += writeCode("-- <ScriptOptions errors=\"on\"/>");
         }
         return retValue;
      }      
      
      /// <summary>
      /// Called only when m_os390 is non-null. It emits the OS/390 clauses in a fixed order: result
      /// sets, external name, LANGUAGE SQL, COLLID, WLM environment, stay resident, security and
      /// run options.
      /// </summary>
      private String generateTheOS390SpecificHeaderCode()
      {
         String retValue = null;
         
         if(m_numReturnCursors != 0)
           retValue += writeCode("\tRESULT SETS " + m_numReturnCursors);
        
         if(   (m_os390.OS390ExternalName != null) &&
               (m_os390.OS390ExternalName.Trim().Length != 0))
           retValue += writeCode("\tEXTERNAL NAME '" + m_os390.OS390ExternalName + "'");

         retValue += writeCode("\tLANGUAGE SQL");

         retValue += writeCode("\tCOLLID " + m_os390.OS390ColID);
         // A blank WLM environment produces NO WLM ENVIRONMENT instead of an empty name.
         if(   (m_os390.OS390WLMEnv == null) ||
               (m_os390.OS390WLMEnv.Trim().Length == 0) )
            retValue += writeCode("\tNO WLM ENVIRONMENT ");
         else
         retValue += writeCode("\tWLM ENVIRONMENT " + m_os390.OS390WLMEnv);
         
           if(m_os390.OS390StayResident)
           retValue += writeCode("\tSTAY RESIDENT YES");

        // SECURITY is written only for a non-blank utility that differs from
        // OS390Settings.CTL_UTIL_DB2.
        if(   (m_os390.OS390ExternalUtility != null) &&
              (m_os390.OS390ExternalUtility.Trim().Length != 0) &&
              (!m_os390.OS390ExternalUtility.Equals(OS390Settings.CTL_UTIL_DB2)))
           retValue += writeCode("\tSECURITY " + m_os390.OS390ExternalUtility);
           
         // RUN OPTIONS is always written, even when the run-time options are empty, which yields
         // ''.
         retValue += writeCode("\tRUN OPTIONS '" + m_os390.OS390RunTimeOptions + "'");

         return retValue;
      }
      
      protected virtual String CreateProcHeaderComment
      {
         get
         {
            return CNLS.loadString("DB2_WIZ_CREATE_SP_CMNT");
         }
      }
      
      /// <summary>
      /// Writes a separator, a comment line and CREATE with the stored signature, then the platform
      /// clauses, the post-specific hook and the comment sections.
      /// </summary>
      public virtual String GenerateProcHeader()
      {
         String retValue = null;
         retValue += writeCode(StatementSeparator);
         retValue += writeCode("-- " + CreateProcHeaderComment);
         
         retValue += writeCode("CREATE " + m_procSignature);
         if(m_os390 != null)
            retValue += generateTheOS390SpecificHeaderCode();
         else
         {
            retValue += GenerateTheSpecificNameSection();
            // AS/400 writes RESULT SETS plus LANGUAGE SQL here, and only when cursors are
            // returned; other non-OS/390 platforms write DYNAMIC RESULT SETS.
            if(m_numReturnCursors != 0)
            {
               if(!m_as400)
                  retValue += writeCode("\tDYNAMIC RESULT SETS " + m_numReturnCursors);
               else
               {
                  retValue += writeCode("\tRESULT SETS " + m_numReturnCursors);
                  retValue += writeCode("\tLANGUAGE SQL");
               }
            }
         }
         retValue += GeneratePostSpecificNameSection();
         retValue += GenerateTheCommentSections();
         return retValue;
      }
      
      /// <summary>
      /// A hook for subclasses to add clauses after the specific-name section; the base class adds
      /// nothing.
      /// </summary>
      public virtual String GeneratePostSpecificNameSection()
      {
         return null;
      }
      /// <summary>
      /// Writes a SPECIFIC clause only off AS/400 and only for a non-empty specific name, qualified
      /// by the schema when one is set.
      /// </summary>
      public String GenerateTheSpecificNameSection()
      {
         if((!m_as400) &&
            (m_specificName != null) &&
            (m_specificName.Length != 0))
         {
            String fmSp = Utilities.FormatUserIdentifier(m_specificName);
            return writeCode("\tSPECIFIC " + SchemaTokenName + fmSp);
         }
         return null;
      }
      
      /// <summary>
      /// Writes a comment block between breaker lines: the procedure comment, or the default text
      /// when it is blank, then any parameter comments indented one tab. The header fragment
      /// follows the block.
      /// </summary>
      public virtual String GenerateTheCommentSections()
      {
         String retValue = null;
         string procComment = m_procComment;
         
         if((procComment == null) ||
            (procComment.Trim().Length == 0))
            procComment = DefaultCodeGenHeaderComment;
         retValue  += writeCode("--" + CNLS.loadString("CODE_GEN_BREAKER_LINE"));
         retValue += writeCode(handleComments(procComment, 0));
         if(m_paramComments != null)
         {
            retValue += writeCode("--" + CNLS.loadString("CODE_GEN_PARAM_COMMENT_HDR") + "\r\n");
            retValue += writeCode(handleComments(m_paramComments, 1));
         }
         retValue += writeCode("--" + CNLS.loadString("CODE_GEN_BREAKER_LINE")  + "\r\n");
         
         if(m_headerFrag != null)
            retValue += writeTheFrag(m_headerFrag, m_headerFragFileName);
         return retValue;
      }
      
      /// <summary>
      /// The P1 label opened here must match the "END P1" written by GenerateTheEndBeginLabel.
      /// </summary>
      public virtual String GenerateTheBeginLabel()
      {
         return writeCode("P1: BEGIN\r\n");
      }
      
      /// <summary>
      /// The exception fragment is placed just before END P1, so it lands at the end of the
      /// compound statement.
      /// </summary>
      public virtual String GenerateTheEndBeginLabel()
      {
         String retValue = null;
         if(m_exceptionFrag != null)
            retValue = retValue + writeTheFrag(m_exceptionFrag, m_exceptionFragFileName);
         retValue = retValue + writeCode("END P1");
         return retValue;
      }
      
      /// <summary>
      /// Collects special variable declarations from the statements, a NAME_TMP variable for each
      /// OUT parameter, and the error SQLSTATE/SQLCODE declarations, then appends the imported
      /// declaration fragment.
      /// </summary>
      public virtual String GenerateTheVariableDecl()
      {
         String retValue = null;
         
         int i;
         String frag = null;
         String fragmentHardCodedToReturnTemporaries = null;
         for(i=0; i<m_SQLStatements.Count; i++)
         {
            IBMSPSQLStmntObject sqlStmnt = (IBMSPSQLStmntObject)m_SQLStatements[i];
            if(sqlStmnt.SQLSpecialVariableDecls != null)
               frag = frag + sqlStmnt.SQLSpecialVariableDecls + "\r\n";
         }
         
         // declare a temporary for each OUT parameter
         for(i=0; i<m_parameters.Count; i++)
         {
            IBMSPParamObject spTempParameter = (IBMSPParamObject)m_parameters[i];
            // Only mode "OUT" gets a temporary; other modes, INOUT included, are skipped.
            if(!(spTempParameter.ParamXMLMode.Equals("OUT")))
               continue;
            fragmentHardCodedToReturnTemporaries = fragmentHardCodedToReturnTemporaries + 
                                                   "DECLARE\t" +
                                                   Utilities.ParseUserIdentifier(spTempParameter.paramName) +
                                                   "_TMP\t" + 
                                                   spTempParameter.GetDataTypeFormalDesc(true, true) +
                                                   ";\r\n";
         }
         
         // Concatenating null strings in C# yields "", so with nothing to declare the result is
         // empty and the declarations header is skipped.
         fragmentHardCodedToReturnTemporaries = fragmentHardCodedToReturnTemporaries + frag + m_SQLErrorVarDeclStmnt;
         if(!String.IsNullOrEmpty(fragmentHardCodedToReturnTemporaries))         
         {
            retValue += writeCode("-- " + CNLS.loadString("CODE_GEN_VARIABLE_DECLARATIONS"));
            retValue += writeCode(fragmentHardCodedToReturnTemporaries);            
         }
         
         if(m_varDeclFrag != null)
            retValue = retValue + writeTheFrag(m_varDeclFrag, m_varDeclFileName);
            
         // A blank line is always written, even when nothing was declared.
         retValue += writeCode("\r\n");
         return retValue;
      }
      
      /// <summary>
      /// Each fragment is preceded by a comment naming its source file, and both lines go into the
      /// accumulated code.
      /// </summary>
      protected String writeTheFrag(String frag, String fileName)
      {
         String retValue = null;
         retValue += writeCode("-- " + CNLS.loadString("CODEGEN_IMPORTED_FILE_NAME") + " " + fileName);
         retValue += writeCode(frag);
         return retValue;
      }
      
      /// <summary>
      /// Writes the error-variable assignments, then for each OUT parameter "SET NAME = NAME_TMP;",
      /// pairing with the temporaries declared in GenerateTheVariableDecl.
      /// </summary>
      public string GenerateTheParamOutAssignments()
      {
         String retValue = null;
         retValue += writeCode("--");
         if(m_SQLErrorVarAssignment != null)
            retValue += writeCode(m_SQLErrorVarAssignment);
		 // With no parameters it returns after the error assignments; with parameters but none
		 // marked OUT, writeCode receives null and writes only an empty line.
		 if((m_parameters == null) || 
		    (m_parameters.Count == 0)) 
			 return retValue;
         int i;
         String fragmentHardCodedToAssignTemporariesToOuts = null;
         for(i=0; i<m_parameters.Count; i++)
         {
            IBMSPParamObject spTempParameter = (IBMSPParamObject)m_parameters[i];
            if(!spTempParameter.ParamXMLMode.Equals("OUT"))
               continue;
            fragmentHardCodedToAssignTemporariesToOuts = 
                                       fragmentHardCodedToAssignTemporariesToOuts + 
                                       "SET " +
                                       Utilities.ParseUserIdentifier(spTempParameter.paramName) +
                                       " =  " + 
                                       Utilities.ParseUserIdentifier(spTempParameter.paramName) +
                                       "_TMP;\r\n";
         }
         retValue += writeCode(fragmentHardCodedToAssignTemporariesToOuts);
         return retValue;
      }
      
      /// <summary>
      /// Returns null and writes nothing when no statement has a cursor declaration; otherwise it
      /// writes a header comment and all the declarations in list order.
      /// </summary>
      public String GenerateTheCursorDecl()
      {
         String retValue = null;
         SortedList sqlStmntList = m_SQLStatements;
                  
         int i;
         String frag = null;
         for(i=0; i<sqlStmntList.Count; i++)
         {
            IBMSPSQLStmntObject sqlStmnt = (IBMSPSQLStmntObject)sqlStmntList[i];
            if(sqlStmnt.SQLCursorDecl != null)
               frag = frag + sqlStmnt.SQLCursorDecl + "\r\n";
         }
         if(frag == null) return retValue;
         retValue += writeCode("\r\n-- " + CNLS.loadString("CODE_GEN_DECLARE_CURSORS"));
         retValue += writeCode(frag);
         return retValue;
      }
      
      /// <summary>
      /// Returns null when no SQLSTATE or SQLCODE output was requested, so no handler is declared.
      /// </summary>
      public String GenerateTheErrorHandlerDecl()
      {
         if(m_SQLErrorBody == null) return null;
         String retValue = null;
         retValue += writeCode("\r\n-- " + CNLS.loadString("CODE_GEN_ERROR_HANDLER_CMNT"));
         retValue += writeCode(m_SQLErrorBody);
         return retValue;
      }
      
      /// <summary>
      /// Writes directly to the accumulated code and returns nothing; the separator and header are
      /// written only when a DDL header exists.
      /// </summary>
      public virtual void  GenerateSQLDDLHeader()
      {
         if(m_sqlDDLHeader != null)
         {
            writeCode(StatementSeparator);
            writeTheFrag(m_sqlDDLHeader, m_sqlDDLHeaderFileName);
         }
      }
      
      /// <summary>
      /// The leading separator is always written; the trailer and its closing separator are written
      /// only when a trailer exists.
      /// </summary>
      public virtual void GenerateSQLDDLTrailer()
      {
         writeCode(StatementSeparator);
         if(m_sqlDDLTrailer != null)
         {
            writeTheFrag(m_sqlDDLTrailer, m_sqlDDLTrailerFileName);
            writeCode(StatementSeparator);
         }
      }
      
      /// <summary>
      /// Writes the pre-return fragment and a "--" line, then each statement body followed by a
      /// blank line; blank statements have no body and are skipped.
      /// </summary>
      public virtual String GenerateTheProcBodyStatements()
      {
         int i;
         String frag = null;
         String retValue = null;
         if(m_preReturnFrag != null)
            retValue = retValue + writeTheFrag(m_preReturnFrag, m_preReturnFileName);
         retValue = retValue + writeCode("--");
         for(i=0; i<m_SQLStatements.Count; i++)
         {
            IBMSPSQLStmntObject sqlStmnt = (IBMSPSQLStmntObject)m_SQLStatements[i];
            if(sqlStmnt.SQLStmntBody != null)
               frag = frag + sqlStmnt.SQLStmntBody + "\r\n\r\n";
         }
         if(frag == null) return retValue;
         retValue = retValue + writeCode(frag);
         return retValue;
      }
      
      /// <summary>
      /// Writes only to the accumulated code; the special handlers are collected from the
      /// statements in list order, and nothing is written when there are none.
      /// </summary>
      public void GenerateTheSQLOtherHandlers()
      {
         int i;
         String frag = null;
         for(i=0; i<m_SQLStatements.Count; i++)
         {
            IBMSPSQLStmntObject sqlStmnt = (IBMSPSQLStmntObject)m_SQLStatements[i];
            if(sqlStmnt.SQLSpecialHandlers != null)
               frag = frag + sqlStmnt.SQLSpecialHandlers + "\r\n";
         }
         if(frag == null) return;
         writeCode(frag);
      }
      
      /// <summary>
      /// Reading returns everything writeCode has appended since the last Init; setting it replaces
      /// that buffer.
      /// </summary>
      public String SPGeneratedCode
      { 
          get{return m_procCode;}
          set{ m_procCode = value;}
      }
      
      /// <summary>
      /// Turns free text into SQL "--" comment lines with the given tab indent; null or blank input
      /// gives a bare "-- " plus tabs.
      /// </summary>
      protected String handleComments(String comnt, int tabs)
      {
         int i, numSplits, start;
         String comntTemp;

         String commentsEB = null;

         if(comnt == null)
         {
            return "-- " + genTabString(tabs);
         }

         comntTemp = comnt.Trim();
         if(comntTemp == "")
         {
            return "-- " + genTabString(tabs);
         }

         // Short text is not wrapped; each embedded line break gets a "-- " prefix, but only the
         // first line gets the tab indent.
         if(comntTemp.Length <= 80)
         {
            comntTemp = comntTemp.Replace("\r\n", "\r\n-- ");
            return "-- " + genTabString(tabs) + comntTemp;
         }
         
         i =0;
         start=0;
         SortedList splits = new SortedList();
         numSplits = comntTemp.IndexOf("\r\n");
         while(numSplits != -1)
         {
            splits.Add(i++, comntTemp.Substring(start, numSplits -start));
            start = numSplits + 1;
            numSplits = comntTemp.IndexOf("\r\n", start);
         }
         splits.Add(i++, comntTemp.Substring(start, comntTemp.Length-start));

         i = 0;
         while (i < splits.Count)
         {
            comntTemp = (string)splits[i];
            comntTemp = comntTemp.Replace("\n", " ");
            commentsEB += _handleComments(comntTemp, tabs);
            ++i;
         }

         return commentsEB;
      }

      /// <summary>
      /// Word-wraps one line at 80 characters, breaking after the last space within the window and
      /// writing each piece with the "-- " prefix and tabs.
      /// </summary>
      private String _handleComments(String cmnt, int tabs)
      {
         int i, commentLen, start, end;
         String substr;
         String ret = "";
         String comntTemp;
                  
         // TrimEnd with an empty array trims trailing white space.
         comntTemp = cmnt.TrimEnd(new char [] {});
         commentLen = comntTemp.Length;
         start = 0;
         end = 80;
         
         
         while(end < commentLen)
         {
            // Scans backward from the window's last character for a space. For a 100-character
            // line with its last space in the window at index 70, the first piece is characters 0
            // to 70, the next window starts at 71, and the loop ends with 29 characters left.
            i = end-1;
            for(; i>start; i--)
               if(comntTemp[i] == (' '))
                  break;   
            // No space in the window: cut hard at 80 characters.
            if(i == start)
               i = end-1;
            substr = comntTemp.Substring(start, i-start+1).TrimEnd(new char [] {});
            ret = ret + "-- " + genTabString(tabs) + substr + "\r\n";
            start += i-start+1;
            end = start + 80;            
         }
         
         // After the loop end equals start plus 80, so this recovers the start of the remainder;
         // with no wrapping, end is 80 and start is 0.
         start = end-80;
         substr = comntTemp.Substring(start, commentLen-start).TrimEnd(new char [] {});
         ret = ret + "-- " + genTabString(tabs) + substr + "\r\n";
         return ret;
      }
      
      /// <summary>
      /// Returns the given number of tab characters; zero or a negative count gives an empty
      /// string.
      /// </summary>
      protected String genTabString(int numTabs)
      {
         int i;
         String tabString = "";
         for(i=0; i<numTabs; i++)
            tabString += "\t";
         return tabString;
      }

      /// <summary>
      /// Every generator's output passes through here: the code gets a CRLF, is appended to
      /// m_procCode and is returned. A subclass can override it to redirect or alter all output.
      /// </summary>
      protected virtual String writeCode(String code)
      {
         String ret = code;
         ret += "\r\n";
         m_procCode += ret;
         return ret;
      }
} // end class VSSPCodeGenManager
}// end namespace
