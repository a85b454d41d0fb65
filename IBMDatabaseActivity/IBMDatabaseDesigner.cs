/*
 * Customizes the IBMDatabase activity's property list at design time. Each time the grid asks for
 * properties, it adds one property per command parameter, found either by parsing the text or by
 * deriving procedure parameters over a live connection. It hides DataSet and SourceTable when rows
 * are not fetched. A change to CommandText, CommandType or ExecuteDataset refreshes the type
 * description, so the list is rebuilt.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities.Rules.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime.Hosting;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Workflow.Activities;
using IBM.Data.DB2;


namespace IBMDatabaseActivity
{
   public sealed class IBMDatabaseDesigner : ActivityDesigner
   {
      protected override void Initialize(Activity activity)
      {
         base.Initialize(activity);
      }


      /// <summary>
      /// The base properties come first. Parameter properties are then added by name, and the
      /// DataSet and SourceTable entries are removed last.
      /// </summary>
      protected override void PreFilterProperties(IDictionary properties)
      {

         base.PreFilterProperties(properties);

         // get the parameter property
         UpdateSqlParametersList(properties);

         // Remove inappropriate properties here
         UpdateDynamicProperties(properties);
      }

      private void UpdateSqlParametersList(IDictionary properties)
      {

         if (Activity != null && Activity is IBMDatabase)
         {
            IBMDatabase activity = Activity as IBMDatabase;

            // Failures from an incomplete query or an unreachable server are caught below, so the
            // grid still opens, just without parameter properties.
            try
            {
               // Both values must be present even for Text commands, which are parsed without
               // contacting the database.
               if (activity.ConnectionString != null &&
                  activity.ConnectionString.Length > 0 &&
                  activity.CommandText != null &&
                  activity.CommandText.Length > 0)
               {

                  // get the parameters filled
                  DB2Command command = activity.CreateCommand();

                  // TableDirect and any other type derive no parameters, so no parameter
                  // properties are added.
                  switch (activity.CommandType)
                  {

                     case CommandType.Text:
                        IBMDatabaseHelper.GetTextParameters(command);
                        break;

                     case CommandType.StoredProcedure:
                        IBMDatabaseHelper.GetSprocParameters(command,
                           activity.ConnectionString);
                        break;
                  }

                  // now re-create the parameters
                  if (command.Parameters != null &&
                     command.Parameters.Count > 0)
                  {

                     PropertyDescriptor pdesc;

                     for (int i = 0; i < command.Parameters.Count; i++)
                     {
                        string pname = command.Parameters[i].ParameterName;
                        // The DB2 type picks the property type through IBMDatabaseHelper.GetType,
                        // and unmapped types become object.
                        Type ptype = IBMDatabaseHelper.GetType(command.Parameters[i].DB2Type);

                        pdesc = new IBMParameterPropertyDescriptor(pname, ptype,
                           new Attribute[] { new ParenthesizePropertyNameAttribute(true) });

                        // Assigning by name replaces any existing entry with the same name.
                        properties[pdesc.Name] = pdesc;
                     }
                  }
               }
            }
            catch (InvalidOperationException)
            {
               //if the query is not valid issues invalid operation exception.
            }
            catch (DB2Exception)
            {
               //if the server cannot be reached or the connection fails, no parameters are listed.
            }
         }
      }

      private void UpdateDynamicProperties(IDictionary properties)
      {

         if (Activity != null && Activity is IBMDatabase)
         {
            IBMDatabase activity = Activity as IBMDatabase;

            if (!activity.ExecuteDataset)
            {
               properties.Remove("DataSet");
               properties.Remove("SourceTable");
            }
         }
      }

      protected override void OnActivityChanged(ActivityChangedEventArgs e)
      {
         base.OnActivityChanged(e);

         // only refresh if propery affecting list changes
         if (e.Member != null)
         {
            // Only these three members change the parameter list or the hidden properties.
            // TypeDescriptor.Refresh makes the grid ask for properties again, which reruns
            // PreFilterProperties.
            if (e.Member.Name == "CommandText" ||
               e.Member.Name == "CommandType" ||
               e.Member.Name == "ExecuteDataset")
            {
               TypeDescriptor.Refresh(e.Activity);
            }
         }
      }
   }
}
