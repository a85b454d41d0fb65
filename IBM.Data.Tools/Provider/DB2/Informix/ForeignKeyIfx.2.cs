/*
 * Builds the DDL fragments for adding, dropping and altering Informix foreign keys, plus the
 * catalog query that reads existing ones. GetAlterDDL passes the old and new model objects to
 * GetAlterCodeGen, which picks drop, add, or drop-then-add from the new object's ActionFlag. The
 * add path runs through GetCreateDDL, GetFKCodeGen and ListPKCols. The useOriginalNameForDrop
 * field is instance state shared by GetAlterCodeGen and GetDropDDL. GetDbObjectDetails turns a
 * schema and table name into a filtered query through ListSqlStatement.
 */
using System;
using System.Collections;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Utilities.Common.Model;
using IBM.Data.Tools.Provider.DB2Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
 /// <summary>
 /// Specialization of the virtual class IBM.Data.Tools.Provider.Common.VSForeignKey for the Informix platform. It
 /// implements different for operations to be supported over a foreign key object.
 /// 
 /// </summary>
 public class ForeignKeyIfx:VSForeignKey
 {
  /// <summary>terminator for each ddl</summary>
  string  m_terminator;
  ///<summary>Placeholder of the VSConnection object</summary>
  protected VSConnection vsConn;
  /// <summary>
  /// When true, GetDropDDL names the constraint by originalName instead of Name; GetAlterCodeGen
  /// sets it only for the drop half of a modify and resets it straight after.
  /// </summary>
  protected bool useOriginalNameForDrop;

  /// <summary>
  /// constructor
  /// </summary>
  /// <param name="vsConnection">IBM.Data.Tools.Provider.Common.VSConnection</param>
  public ForeignKeyIfx(VSConnection vsConnection):base(vsConnection)
		 {
   m_terminator = Core.StatementSeparator;
			 // Kept so GetFKCodeGen can ask the connection whether ON UPDATE clauses are
			 // supported.
			 vsConn = vsConnection;
  }

  /// <summary>Implements VSForeignKey.CreateUIParamPropertyInst</summary>
  public override void CreateUIParamPropertyInst()
  {
   UIParamPropertiesInst = new ForeignKeyPropertiesIfx();
  }

  /// <summary>
  /// Generates the "ALTER TABLE DROP FOREIGN KEY" DDL for the input foreign key.
  /// </summary>
  /// <param name="dbObject">IBM.Data.Tools.BravoZa.IDB2ForeignKey</param>
  /// <returns>the drop ddl</returns>
  public override string GetDropDDL(IForeignKey dbObject)
		 {
   string dropDDL = "";
   // Only the concrete ForeignKey type is handled; any other IForeignKey, or null, yields an empty
   // string. The result has no ALTER TABLE prefix, so a key named FK1 gives "DROP FOREIGN KEY
   // FK1".
   IBM.Data.Tools.BravoZa.ForeignKey Iformedb2 = dbObject as IBM.Data.Tools.BravoZa.ForeignKey;
   if (Iformedb2 != null)
    if (!useOriginalNameForDrop)
     dropDDL = "DROP FOREIGN KEY " + Iformedb2.Name;
    else
     dropDDL = "DROP FOREIGN KEY " + Iformedb2.originalName;

			 return dropDDL;
  }

  /// <summary>
  /// Generates the "ALTER TABLE DROP FOREIGN KEY" DDL for the input foreign key, with the SQL
  /// statement comment prefix.
  /// </summary>
  /// <param name="dbObject">IBM.Data.Tools.BravoZa.IDB2ForeignKey</param>
  /// <returns>the drop source</returns>
  public override string GetDropSource(IForeignKey dbObject)
		 {
   string terminator;
   // The statement terminator comes from the current directive when one is set; otherwise "@" is
   // used.
   if (!Utilities.directive.hasTerminator(out terminator))
    terminator = "@";
			 // The drop text is prefixed with "--", so it comes out as an SQL comment line
			 // followed by the terminator; FK1 with "@" gives "-- DROP FOREIGN KEY FK1\r\n@\r\n".
			 return "-- " + GetDropDDL(dbObject) + "\r\n" + terminator + "\r\n";
  }

  /// <summary>
  /// Generates the "ALTER TABLE CREATE FOREIGN KEY CONSTRAINT" DDL for the input foreign key.
  /// </summary>
  /// <param name="dbObject">IBM.Data.Tools.BravoZa.IDB2ForeignKey</param>
  /// <returns>the create ddl</returns>
  public override string GetCreateDDL(IForeignKey dbObject)
		 {
   string createDDL = "";
   IBM.Data.Tools.BravoZa.ForeignKey Iformedb2 = dbObject as IBM.Data.Tools.BravoZa.ForeignKey;

			 // Inputs that are not a ForeignKey give an empty string rather than null; a
			 // VSCreateDDLException from GetFKCodeGen is not caught here and reaches the caller.
			 if (Iformedb2 != null)
				 createDDL = GetFKCodeGen(Iformedb2);

			 return createDDL;
		 }
  /// <summary>
  /// Generates the "ALTER TABLE CREATE FOREIGN KEY CONSTRAINT" DDL for the input foreign key.
  /// </summary>
  /// <param name="fk">IBM.Data.Tools.BravoZa.ForeignKey</param>
  /// <returns>the create ddl of the input foreign key</returns>
  public string GetFKCodeGen(IBM.Data.Tools.BravoZa.ForeignKey fk)
		 {
   string name = null;
   string keydata = null;
   string strErrors = "";

   // Model problems are collected in strErrors and thrown together after the exit trace; any other
   // exception is only traced, and the partial keydata is returned.
   try
   {
    VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OMODELS).TraceInfo);
    // A null key returns null at once and skips the ExitIf trace call below.
    if (fk != null)
    {
     if (fk.TableName != null && fk.TableName.Length != 0)
     {
      if (fk.ListOfColumns != null && fk.ListOfColumns.Count > 0)
      {
       // fieldName supplies the text placed after FOREIGN KEY; when it is null or empty, keydata
       // is still null at this point.
       name = fk.fieldName;
       if (name != null)
       {
        if (name.Length > 0)
         keydata = "\r\n FOREIGN KEY " + name + "\r\n\t\tREFERENCES " + fk.refByTableSchema + "." + fk.refByTableName + " " + ListPKCols(fk);
       }
      }
      else
      {
       strErrors += CNLS.loadString("USER_ERROR_FKEY_NO_COLUMNS") + "\r\n";
      }
     }
     else
     {
      strErrors += CNLS.loadString("USER_ERROR_FKEY_NO_TABLENAME") + "\r\n";
      // The missing table name is replaced with an empty string on the model object itself, so the
      // caller's object is changed.
      fk.TableName = "";
     }

     string fkName = fk.Name;

     // When the constraint has a name, keydata is rebuilt from scratch with a trailing CONSTRAINT
     // clause, replacing the text built above. For example, fieldName COL_A, referenced table S.T
     // with PK column ID and constraint FK1 give "FOREIGN KEY COL_A REFERENCES S.T (ID) CONSTRAINT
     // FK1", split over lines.
     if (!string.IsNullOrEmpty(fkName))
      keydata = "\r\n FOREIGN KEY " + name + "\r\n\t\tREFERENCES " + fk.refByTableSchema + "." + fk.refByTableName + " " + ListPKCols(fk) + " CONSTRAINT " + fkName;

     // ON DELETE is appended only for a non-empty DeleteAction, and it comes after the CONSTRAINT
     // clause.
     if (fk.DeleteAction != null)
      if (fk.DeleteAction.Length > 0)
       keydata += "\r\n\t\tON DELETE " + fk.DeleteAction;

     // ON UPDATE also requires the connection to report ReferenceIntegrityUpdateAction support;
     // without it, UpdateAction is left out of the DDL entirely.
     if ((fk.UpdateAction != null) && (vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.ReferenceIntegrityUpdateAction)))
      if (fk.UpdateAction.Length > 0)
       keydata += "\r\n\t\tON UPDATE " + fk.UpdateAction;
    }
    else
     return null;
   }
   catch(System.Exception e)
   {
    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OMODELS).TraceError, e.Message);
   }

   VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OMODELS).TraceInfo);

   // The exception carries both the messages and whatever keydata was built, so callers still
   // receive the partial DDL.
   if (strErrors.Length != 0)
    throw new VSCreateDDLException(strErrors, keydata);

			 return keydata;
  }

  /// <summary>
  /// List the reference primary keys.
  /// </summary>
  /// <param name="fk">IBM.Data.Tools.IDB2ForeignKey</param>
  /// <returns>comma separated reference primary keys</returns>
  public string ListPKCols(IBM.Data.Tools.BravoZa.ForeignKey fk)
		 {
   string cols = "(";

   // Values are appended in the order PKList.Keys enumerates them, each followed by ", ".
   foreach (string s in fk.PKList.Keys)
    cols = cols + (string)(fk.PKList[s]) + ", ";

			 // The trailing ", " is trimmed only when at least one value was added. Values ID and
			 // CODE give "(ID, CODE)", and an empty PKList gives "()".
			 if (fk.PKList.Count > 0 && cols != null)
				 cols = cols.Substring(0, cols.Length - 2);

   cols +=  ")";
   return cols;
  }

  /// <summary>
  /// Gets the alter ddl for a foreign key object against the old one to know how the DDL need to be changed
  /// </summary>
  /// <param name="oldObj">IBM.Data.Tools.BravoZa.IDB2ForeignKey</param>
  /// <param name="newObj">IBM.Data.Tools.BravoZa.IDB2ForeignKey</param>
  /// <returns>the alter ddl</returns>
  public override string GetAlterDDL(IForeignKey oldObj, IForeignKey newObj)
		 {
   string alterDDL = "";
   IBM.Data.Tools.BravoZa.ForeignKey oldFK = oldObj as IBM.Data.Tools.BravoZa.ForeignKey;
   IBM.Data.Tools.BravoZa.ForeignKey newFK = newObj as IBM.Data.Tools.BravoZa.ForeignKey;

   // Null and empty results from GetAlterCodeGen both become an empty string. Anything else gets
   // one more CRLF, so a fragment ends in two CRLFs.
   string re = GetAlterCodeGen(oldFK, newFK);
   if (re != null)
    if (re.Length != 0)
     alterDDL = re;

   if (alterDDL != null && alterDDL.Length != 0)
    alterDDL = alterDDL + "\r\n";

			 return alterDDL;
  }

  /// <summary>
  /// Gets the alter ddl for a foreign key object against the old one to know how the DDL need to be changed
  /// </summary>
  /// <param name="oldFK">IBM.Data.Tools.BravoZa.ForeignKey</param>
  /// <param name="newFK">IBM.Data.Tools.BravoZa.ForeignKey</param>
  /// <returns>the alter ddl</returns>
  private string GetAlterCodeGen(IBM.Data.Tools.BravoZa.ForeignKey oldFK, IBM.Data.Tools.BravoZa.ForeignKey newFK)
		 {
   // alter starts null, and C# concatenation treats null as empty, so the first += works. The
   // method returns null when no ActionFlag branch matches, or when a MODIFY shows no difference.
   string alter = null;
   try
   {
    // ActionFlag holds the enum member's name as a string, so it is compared against ToString() of
    // each ACTION_FLAG value.
    if (newFK.ActionFlag == IBM.Data.Tools.BravoZa.ForeignKey.ACTION_FLAG.DROP.ToString())
    {
     alter += GetDropDDL((IForeignKey) newFK);
     alter += "\r\n";
    }
    else
     if (newFK.ActionFlag == IBM.Data.Tools.BravoZa.ForeignKey.ACTION_FLAG.CREATE.ToString())
    {
     // ADD is prefixed here because GetCreateDDL returns only the constraint body.
     alter = alter + " ADD " + GetCreateDDL((IForeignKey) newFK);
     alter += "\r\n";
    }
     else
      if ((newFK.ActionFlag == IBM.Data.Tools.BravoZa.ForeignKey.ACTION_FLAG.MODIFY.ToString()) && (IsDifferentFromAll(oldFK, newFK)))
    {
     // first drop it, then add it
     useOriginalNameForDrop = true;
     // The drop uses originalName, so a renamed key is removed under its previous name; the
     // following ADD then uses the new Name.
     alter += GetDropDDL((IForeignKey) newFK);
     useOriginalNameForDrop = false;
     alter += "\r\n";
     alter = alter + " ADD " + GetCreateDDL((IForeignKey) newFK);
     alter += "\r\n";
    }
   }
   catch(VSCreateDDLException e)
   {
    // A model error from the add path is traced and passed on to the caller.
    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OMODELS).TraceError, e.Message);
    throw;
   }
   catch(System.Exception e)
   {
    // Any other failure is traced and swallowed, and the text built so far is returned.
    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OMODELS).TraceError, e.Message);
   }

   VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OMODELS).TraceInfo);
   return alter;
  }

  /// <summary>
  /// Check if the two foreign key objects have different(schema,name,reftablename,action)
  /// </summary>
  /// <param name="oldFK">IBM.Data.Tools.BravoZa.ForeignKey</param>
  /// <param name="newFK">IBM.Data.Tools.BravoZa.ForeignKey</param>
  /// <returns>true if different, false otherwise</returns>
  private bool IsDifferentFromAll(IBM.Data.Tools.BravoZa.ForeignKey oldFK, IBM.Data.Tools.BravoZa.ForeignKey newFK)
		 {
   bool dif = false;
   try
   {
    // Two nulls count as equal; exactly one null counts as different.
    if (oldFK == null && newFK == null)
     return false;

    if (oldFK == null)
     return true;

    if (newFK == null)
     return true;

    // string.Compare with ignoreCase false makes every comparison case-sensitive, so a change from
    // fk1 to FK1 alone leads to drop and re-add.
    if (string.Compare(oldFK.refByTableSchema, newFK.refByTableSchema, false) != 0)
     return true;

    if (string.Compare(oldFK.Name, newFK.Name, false) != 0)
     return true;

    if (string.Compare(oldFK.refByTableName, newFK.refByTableName, false) != 0)
     return true;

    if (oldFK.PKList.Count != newFK.PKList.Count)
     return true;

    // A key missing from the old PKList is compared as "" against the new value, so a renamed key
    // counts as a difference even when the counts match.
    foreach (string key in newFK.PKList.Keys)
    {
     string newpk, oldpk;
     newpk = (string) newFK.PKList[key];
     oldpk = "";

     if (oldFK.PKList[key] != null)
      oldpk = (string) oldFK.PKList[key];

     if (string.Compare(oldpk, newpk, false) != 0)
      return true;
    }

    IEnumerator en;
    // Only keys of the new ListOfColumns are visited; entries present only in the old list are not
    // looked at by this loop.
    en = newFK.ListOfColumns.Keys.GetEnumerator();

    while (en.MoveNext())
    {
     string newfkcol, oldfkcol;
     newfkcol = null;
     oldfkcol = null;
     oldfkcol = (string) newFK.ListOfColumns[en.Current];

     if (oldFK.ListOfColumns[en.Current] != null)
      newfkcol = (string) oldFK.ListOfColumns[en.Current];

     if (string.Compare(oldfkcol, newfkcol, false) != 0)
      return true;
    }

    if (string.Compare(oldFK.DeleteAction, newFK.DeleteAction, false) != 0)
     return true;

    if (string.Compare(oldFK.UpdateAction, newFK.UpdateAction, false) != 0)
     return true;
   }
   catch(System.Exception e)
   {
    // After an exception the method returns dif, which is false, so a failed comparison produces
    // no alter DDL for a MODIFY.
    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OMODELS).TraceError, e.Message);
   }

   VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OMODELS).TraceInfo);
   return dif;
  }

  /// <summary>
  /// Creates a new positioned VSCommand onto which you can apply a Fetch operation.
  /// The newly instanced VSCommand can process one object at a time from the list
  /// of objects for the specified schema. Notice that the Execute operation is
  /// not performed by this operation.
  /// </summary>
  /// <param name="schemaName">The schema name</param>
  /// <param name="uniqueName">The constraint unique name</param>
  /// <returns>A VSCommand positioned on schema/uniqueName</returns>
  /// <remarks>see method <see cref="GetSQLCommand"/></remarks>
  public override VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
		 {
   // Null or empty arguments are traced and rejected before any SQL is built.
   if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
   {
    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OVCTLFK).TraceError, "ArgumentException: GetDbObjectDetails");
    throw new ArgumentException("GetDbObjectDetails");
   }

   // Single quotes are doubled before the values go into the literals, so a'b becomes 'a''b'. The
   // schema is matched against the foreign-key table's owner, and uniqueName against its table
   // name.
   string where = " and fktab.owner ='" + schemaName.Replace("'", "''") + "' and fktab.tabname = '" + uniqueName.Replace("'", "''") + "'";

   // The command is only prepared here; executing and fetching are left to the caller.
   return GetSQLCommand(ListSqlStatement(where));
  }

  private string ListSqlStatement(string where)
		 {
   // The filter is spliced into the inner query that joins sysreferences to the referenced table,
   // constraint, columns and index, so it must begin with "and". Referenced columns are matched by
   // colno against the sixteen index part columns, and the outer query matches the foreign-key
   // columns the same way.
   string sql = "select fkcons.constrname as \"CONSTNAME\", t1.tabschema as \"TABSCHEMA\", t1.tabname as \"TABNAME\",t1.reftabschema as \"REFTABSCHEMA\", t1.reftabname as \"REFTABNAME\",   t1.refkeyname as \"REFKEYNAME\", t1.delete_rule as \"DELETE_RULE\",t1.update_rule as \"UPDATE_RULE\", fkcols.colname as   \"FKCOLUMN_NAME\", fkcols.colno as \"FLCOLSEQ\",t1.pkcolumn_name as \"PKCOLUMN_NAME\", t1.pkcolseq as \"PKCOLSEQ\" from sysconstraints fkcons, syscolumns fkcols,   sysindexes i, (Select c.constrid as fkkeyid, fktab.tabid as fktabid, fktab.owner as tabschema,  fktab.tabname as tabname,b.owner as reftabschema,b.tabname as reftabname, a.constrname as refkeyname  ,e.colno as pkcolseq, e.colname as pkcolumn_name , c.updrule as update_rule,c.delrule as delete_rule  from sysreferences c, systables b, sysconstraints a,syscolumns e, sysindexes I , systables fktab   where c.primary = a.constrid and c.ptabid = b.tabid and e.tabid = a.tabid " + where + " and  i.idxname = a.idxname and e.colno IN (I.part1, I.part2, I.part3,I.part4, I.part5,I.part6, I.part7, I.part8, I.part9, I.part10, I.part11,I.part12, I.part13, I.part14,I.part15, I.part16)) as t1 where fkcons.constrid = t1.fkkeyid and fkcols.tabid = fktabid and fkcons.tabid = fktabid and fkcons.idxname = i.idxname and  fkcols.colno IN(I.part1, I.part2, I.part3,I.part4, I.part5,I.part6, I.part7, I.part8, I.part9, I.part10, I.part11,  I.part12, I.part13, I.part14,I.part15, I.part16) and fkcols.colno = t1.pkcolseq ";
   // Rows are ordered by schema, table, constraint name and column number, so all columns of one
   // constraint arrive together, in column order.
   string orderByClause = " ORDER BY  t1.tabschema , t1.tabname ,fkcons.constrname,fkcols.colno";
			 return sql + orderByClause;
  }

  /// <summary>The method is used to reverse mapping the 'R' or 'C' char to "RESTRICT" or "CASCADE" word.</summary>
  /// <param name="catalogStr">The char("R" or "C")</param>
  /// <returns></returns>
  public override string ConvertOnDeleteRuleToString(string catalogStr)
		 {
   string retValue = "";

			 try
			 {
    // Only the first character is examined, and the match is case-sensitive. "C" or "CASCADE" give
    // CASCADE, while "r", or a null, blank or unknown value, give an empty string.
    if (catalogStr != null && catalogStr.Trim().Length > 0)
    {
     switch (catalogStr.ToCharArray()[0])
     {
      case 'R': //Re-map to RESTRICT
       retValue = "RESTRICT";
       break;
      case 'C':
       retValue = "CASCADE";
       break;
      default:
       retValue = "";
       break;
     }
    }
   }
   catch(System.Exception e)
   {
    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OMODELS).TraceError, "Error converting onDelete to string");
    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OMODELS).TraceError, e.Message);
   }
			 return retValue;
  }
 }
}
