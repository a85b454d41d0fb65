/*
 * Holds the database queries used by the designer, the converters and the activity. They extract
 * @-prefixed parameter names from command text, derive procedure parameters over a short-lived
 * connection, and list procedure or table names through the provider's schema collections. DB2
 * types are mapped to .NET types for the designer's parameter properties. Failures while listing
 * names become null results, while failures during parameter derivation reach the caller.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using IBM.Data.DB2;

namespace IBMDatabaseActivity
{
   internal static class IBMDatabaseHelper
   {

      #region Private Constants
      private const string SprocListCommandText = "SELECT name FROM  ORDER BY name";
      private const string TableListCommandText = "SELECT name FROM sysobjects WHERE xtype='U' AND " +
         "permissions(id) != 0 ORDER BY name";
      #endregion

      #region Internal methods

      internal static void GetTextParameters(DB2Command command)
      {

         // NOTE: This parameter gathering method is NOT exhaustive
         // It assumes that variables are prefixed with a @ and 
         // delimited by spaces or other non execution altering characters

         if (command.CommandText != null &&
            command.CommandText.Length > 0 &&
            command.CommandType == System.Data.CommandType.Text)
         {
            // Every character other than a word character, a fullwidth low line, _, @, # or $
            // becomes a space. For example, "WHERE id=@id AND n=@n" splits into WHERE, id, @id,
            // AND, n and @n, and only @id and @n are added as parameters.
            string text = Regex.Replace(command.CommandText,
               @"[^\w\uff3f_@#\$]", " ");

            string[] words = text.Split(new string[] { " " },
               StringSplitOptions.RemoveEmptyEntries);

            if (words.Length > 0)
            {
               // Existing parameters are cleared only when the text has at least one word. Each
               // parameter starts as DBNull, and a name that appears twice is passed to Add once
               // for each occurrence.
               command.Parameters.Clear();

               foreach (string word in words)
               {
                  if (word.StartsWith("@",
                     StringComparison.Ordinal))
                  {
                     command.Parameters.Add(word, System.DBNull.Value);
                  }
               }
            }
         }
      }


      internal static void GetSprocParameters(DB2Command command,
         string connectionString)
      {

         DB2Connection cn = null;

         // Other command types are left unchanged. The connection is opened only for
         // DeriveParameters and is disposed even when derivation throws, and that exception still
         // reaches the caller.
         if (command.CommandType == System.Data.CommandType.StoredProcedure)
         {
            try
            {

               cn = new DB2Connection(connectionString);
               command.Connection = cn;
               cn.Open();

               DB2CommandBuilder.DeriveParameters(command);

               // after parameters are derived, the connection is 
               // no longer needed
            }
            finally
            {
               if (cn != null)
               {
                  cn.Dispose();
               }
            }

         }
      }

      internal static List<string> GetSprocs(string connectionString, bool excludeSystem, bool exview, string schfilter, string objFilter)
      {

         // Any failure, including an unreachable server, yields null instead of an exception.
         try
         {
            return GetSqlObjectNames(connectionString,
               SprocListCommandText, true, excludeSystem, exview, schfilter, objFilter);
         }
         catch
         {
            return null;
         }
      }

      internal static List<string> GetTables(string connectionString,
         bool exsysObject, bool exview, string schfilter, string objfilter)
      {
         try
         {
            return GetSqlObjectNames(connectionString,
               TableListCommandText, false, exsysObject, exview, schfilter, objfilter);
         }
         catch
         {
            return null;
         }
      }

      /// <summary>
      /// Maps a parameter's DB2 type to the .NET type the designer gives its property; types
      /// without a case map to object.
      /// </summary>
      internal static Type GetType(DB2Type sqlDbType)
      {
         switch (sqlDbType)
         {
            case DB2Type.BigInt:
               return typeof(long);
            case DB2Type.Binary:
            case DB2Type.VarBinary:
            case DB2Type.LongVarBinary:
            case DB2Type.Blob:
            case DB2Type.RowId:
               return typeof(byte[]);
            case DB2Type.SmallInt:
               return typeof(int);
            case DB2Type.Timestamp:
               return typeof(TimeSpan);
            case DB2Type.Date:
            case DB2Type.Time:
               return typeof(DateTime);
            case DB2Type.Char:
            case DB2Type.VarChar:
            case DB2Type.LongVarChar:
            case DB2Type.DbClob:
            case DB2Type.Xml:
               return typeof(string);
            case DB2Type.Decimal:
               return typeof(decimal);
            case DB2Type.Real:
            case DB2Type.Real370:
               return typeof(decimal);
            case DB2Type.Float:
               return typeof(double);
            case DB2Type.Integer:
               return typeof(int);
            default:
               return typeof(object);
         }
      }

      #endregion

      #region Shared Helper Methods

      private static List<string> GetSqlObjectNames(string connectionString,
         string commandText, bool proc, bool excludeSystem, bool exview, string schfilter, string objFilter)
      {

         DB2Connection cn = null;
         DB2DataReader dr = null;
         List<string> oList = null;
         DataTable sList;
         string[] restrictions;

         try
         {

            cn = new DB2Connection(connectionString);
            cn.Open();

            // Slot 1 carries the schema filter and slot 2 the name filter. A blank filter leaves
            // its slot null, so that slot does not restrict the schema query.
            restrictions = new string[3];
            if (schfilter != null && schfilter.Trim().Length > 0)
               restrictions[1] = schfilter;
            if (objFilter != null && objFilter.Trim().Length > 0)
               restrictions[2] = objFilter;

            if (proc)
               sList = cn.GetSchema("Procedures", restrictions);
            else
               sList = cn.GetSchema("Tables", restrictions);


            oList = new List<string>();

            // When this flag is set, every returned row is listed. Each name joins the second and
            // third columns with a dot; for example, ADMIN and ORDERS give ADMIN.ORDERS.
            if (excludeSystem)
            {
               foreach (DataRow r in sList.Rows)
               {
                  oList.Add(r[1].ToString() + "." + r[2].ToString());
               }
            }
            else
            {
               foreach (DataRow r in sList.Rows)
               {
                  if (proc)
                     oList.Add(r[1].ToString() + "." + r[2].ToString());
                  else
                  {
                     // Table rows keep every type except SYSTEM TABLE and VIEW, and views are
                     // added only when exview is true; procedure rows are never filtered.
                     if (r["TABLE_TYPE"].ToString() != "SYSTEM TABLE" && r["TABLE_TYPE"].ToString() != "VIEW")
                        oList.Add(r[1].ToString() + "." + r[2].ToString());
                     if (exview == true)
                     {
                        if (r["TABLE_TYPE"].ToString() == "VIEW")
                           oList.Add(r[1].ToString() + "." + r[2].ToString());
                     }
                  }
               }
            }
         }
         finally
         {
            if (dr != null)
               dr.Dispose();
            // The connection is disposed even if GetSchema throws, and the exception then reaches
            // GetSprocs or GetTables, which return null.
            if (cn != null)
               cn.Dispose();
         }
         return oList;
      }

      #endregion
   }
}
