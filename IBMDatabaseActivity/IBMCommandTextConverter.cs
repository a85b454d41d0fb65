/*
 * Supplies the drop-down of stored procedure names offered for CommandText in the property grid.
 * It reads the activity's connection string and filter properties and passes them to
 * IBMDatabaseHelper.GetSprocs.
 */
using System.ComponentModel;
using System.Data;
namespace IBMDatabaseActivity
{
   public sealed class IBMCommandTextConverter : StringConverter
   {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
         return true;
      }

      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
         // Returning false keeps the list advisory, so any other text, such as an SQL statement,
         // can still be typed in.
         return false;
      }

      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
         StandardValuesCollection coll = null;

         if (context != null && context.Instance is IBMDatabase)
         {
            IBMDatabase activity = context.Instance as IBMDatabase;

            // Names are fetched only for a stored procedure command with a non-empty connection
            // string; in every other case the method returns null.
            if (activity.CommandType == CommandType.StoredProcedure &&
               activity.ConnectionString != null &&
               activity.ConnectionString.Length > 0)
            {
               coll = new StandardValuesCollection(
                  IBMDatabaseHelper.GetSprocs(activity.ConnectionString,
                  activity.IncludeSystemObject,
                  activity.IncludeViews,
                  activity.SchemaFilter,
                  activity.ObjectNameFilter));
            }
         }

         return coll;
      }
   }
}
