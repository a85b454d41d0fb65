/*
 * Supplies the drop-down of table names for SourceTable, built by IBMDatabaseHelper.GetTables from
 * the activity's connection string and filter settings.
 */
using System.ComponentModel;
using System.Data.Common;
namespace IBMDatabaseActivity
{
   public sealed class IBMSourceTableConverter : StringConverter
   {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
         return true;
      }

      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
         // Not exclusive, so any table name can still be typed in.
         return false;
      }

      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
         StandardValuesCollection coll = null;

         if (context != null && context.Instance is IBMDatabase)
         {
            IBMDatabase activity = context.Instance as IBMDatabase;

            // Tables are listed for every command type once a connection string is set; in every
            // other case the method returns null.
            if (activity.ConnectionString != null &&
               activity.ConnectionString.Length > 0)
            {
               coll = new StandardValuesCollection(
                  IBMDatabaseHelper.GetTables(
                  activity.ConnectionString, activity.IncludeSystemObject, activity.IncludeViews, activity.SchemaFilter, activity.ObjectNameFilter));
            }
         }

         return coll;
      }
   }
}
