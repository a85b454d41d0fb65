/*
 * Defines a workflow activity that runs one DB2 command each time it executes. It opens a
 * connection from ConnectionString and builds the command from CommandText and CommandType. It
 * fills parameter values from ParameterBindings, then either fills DataSet or runs a non-query,
 * and copies output values back into the bindings. CommandExecuting is raised after the connection
 * opens, and CommandExecuted is raised at the end. The validator, designer and type converters
 * attached through attributes read these same properties to check the activity and to list
 * procedures, tables and parameters.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Drawing;
using IBM.Data.DB2;
namespace IBMDatabaseActivity
{
   /// <summary>
   /// The validator reports an empty connection string that is not bound. The designer rebuilds the
   /// parameter properties shown for this activity.
   /// </summary>
   [ActivityValidator(typeof(IBMDatabaseValidator))]
   [Designer(typeof(IBMDatabaseDesigner))]
   [ToolboxBitmap(typeof(IBMDatabase), "Resources.database.png")]
   public class IBMDatabase : Activity
   {
      #region Dependency Properties

      /// <summary>
      /// Dependency properties hold the values that can be bound to other workflow members;
      /// ConnectionString is the one whose binding the validator checks.
      /// </summary>
      public static DependencyProperty ConnectionStringProperty = DependencyProperty.Register("ConnectionString", typeof(string), typeof(IBMDatabase));
      public static DependencyProperty DataSetProperty = DependencyProperty.Register("DataSet", typeof(DataSet), typeof(IBMDatabase));
      public static DependencyProperty ExecuteDatasetProperty = DependencyProperty.Register("ExecuteDataset", typeof(bool), typeof(IBMDatabase));
      public static DependencyProperty IncludeSystemObjectProperty = DependencyProperty.Register("IncludeSystemObject", typeof(bool), typeof(IBMDatabase));
      public static DependencyProperty IncludeViewsProperty = DependencyProperty.Register("IncludeViews", typeof(bool), typeof(IBMDatabase));
      /// <summary>
      /// Registered read-only, so the collection is set once in the constructor through
      /// SetReadOnlyPropertyValue, and callers change only its items.
      /// </summary>
      public static DependencyProperty ParameterBindingsProperty = DependencyProperty.Register("ParameterBindings", typeof(WorkflowParameterBindingCollection), typeof(IBMDatabase), new System.Workflow.ComponentModel.PropertyMetadata(DependencyPropertyOptions.ReadOnly | DependencyPropertyOptions.Metadata));
      public static DependencyProperty RowsAffectedProperty = DependencyProperty.Register("RowsAffected", typeof(int), typeof(IBMDatabase));
      /// <summary>
      /// These two back the CommandExecuting and CommandExecuted events: handlers are stored on the
      /// activity through AddHandler and invoked through RaiseEvent.
      /// </summary>
      public static DependencyProperty CommandExecutingEvent = DependencyProperty.Register("CommandExecuting", typeof(EventHandler), typeof(IBMDatabase));
      public static DependencyProperty CommandExecutedEvent = DependencyProperty.Register("CommandExecuted", typeof(EventHandler), typeof(IBMDatabase));
      #endregion

      #region Member Variables
      /// <summary>
      /// Plain fields rather than dependency properties, so these settings live on the instance and
      /// cannot take a workflow binding.
      /// </summary>
      private string commandText;
      private string schemaFilter;
      private string objectnameFilter;
      private string sourceTable;
      private CommandType commandType;
      #endregion

      #region Constructors

      /// <summary>
      /// These defaults match the DefaultValue attributes on ExecuteDataset and CommandType, so a
      /// new activity fetches rows from a stored procedure until it is changed.
      /// </summary>
      public IBMDatabase()
      {
         InitializeComponent();
         ExecuteDataset = true;
         commandType = CommandType.StoredProcedure;
         // The bindings collection gets this activity as its owner. Execute reads input values
         // from it and writes output values back to it, by parameter name.
         SetReadOnlyPropertyValue(ParameterBindingsProperty, new WorkflowParameterBindingCollection(this));
      }

      #endregion

      #region Methods

      #region Activity Execute

      /// <summary>
      /// When either ConnectionString or CommandText is empty, nothing runs and only
      /// CommandExecuted is raised; the activity still returns Closed.
      /// </summary>
      protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
      {
         if (this.ConnectionString != null &&
            ConnectionString.Length > 0 &&
            CommandText != null &&
            CommandText.Length > 0)
         {
            #region Command Execution
            DB2Connection connection = null;

            // If any step throws, the connection is still disposed, but the exception leaves the
            // method, so CommandExecuted is not raised.
            try
            {
               DB2Command command = CreateCommand();

               // prepare the connection close the connection at
               // the end
               connection = new DB2Connection(ConnectionString);
               command.Connection = connection;
               connection.Open();

               // first excute the command executing event
               this.RaiseEvent(CommandExecutingEvent,
                  this, EventArgs.Empty);

               // get the parameters and set the values
               if (commandType != CommandType.TableDirect)
               {
                  // Parameters are derived on the open connection at run time, so they follow the
                  // live procedure signature rather than the design-time list; a text command takes
                  // the parameters its text names, as the designer lists them.
                  if (commandType == CommandType.Text)
                     IBMDatabaseHelper.GetTextParameters(command);
                  else
                     DB2CommandBuilder.DeriveParameters(command);

                  // we'll need to supply values
                  // for the input and input/output parameters
                  foreach (DB2Parameter parameter in command.Parameters)
                  {
                     // Only input and input/output parameters read a value. The binding is looked
                     // up by the parameter's own name, so its name must match exactly, for example
                     // @id.
                     if (parameter.Direction == ParameterDirection.Input || parameter.Direction == ParameterDirection.InputOutput)
                     {
                        parameter.Value = this.ParameterBindings[parameter.ParameterName].Value;
                     }
                  }
               }

               // if the DataSet is null create it
               if (DataSet == null)
               {
                  // A DataSet that already exists, such as a bound one, is filled again rather
                  // than replaced.
                  DataSet = new DataSet();
                  // The new DataSet takes the current culture, which governs culture-sensitive
                  // string comparisons in its tables.
                  DataSet.Locale = CultureInfo.CurrentCulture;
               }

               // create a new data adapter and fill 
               // the dataset
               DB2DataAdapter dbsda = new DB2DataAdapter(command);

               if (ExecuteDataset)
               {
                  // SourceTable never returns null, so only its length decides. With a name, Fill
                  // writes the first result into a table of that name; without one, it uses the
                  // adapter's default table name. Fill's count of rows added becomes RowsAffected.
                  if (SourceTable != null && SourceTable.Length > 0)
                  {
                     // fill the dataset from the returned data
                     RowsAffected = dbsda.Fill(DataSet, SourceTable);
                  }
                  else
                  {
                     // fill the dataset from the returned data
                     RowsAffected = dbsda.Fill(DataSet);
                  }

               }
               else
               {
                  // Without a dataset, RowsAffected takes the count that the provider reports for
                  // the statement.
                  RowsAffected = command.ExecuteNonQuery();
               }

               // after execution bind the returned values
               // to the workflow parameters
               foreach (DB2Parameter parameter in command.Parameters)
               {

                  // Output and input/output values are read only after execution, so they hold
                  // what the command returned; the binding is again found by parameter name.
                  if (parameter.Direction == ParameterDirection.InputOutput ||
                     parameter.Direction == ParameterDirection.Output)
                  {
                     // Output values are copied back to the workflow parameter bindings.
                     this.ParameterBindings[parameter.ParameterName].Value = parameter.Value;
                  }
               }

            }
            finally
            {
               if (connection != null)
                  connection.Dispose();
            }
            #endregion
         }


         // execute the event at the end
         this.RaiseEvent(CommandExecutedEvent,
            this, EventArgs.Empty);


         return ActivityExecutionStatus.Closed;
      }


      #endregion

      #region Create Command

      /// <summary>
      /// Builds a command with no connection from the commandText field and the current
      /// CommandType, and callers attach a connection and parameters. Execute uses it, and so does
      /// the designer when it lists parameters.
      /// </summary>
      internal DB2Command CreateCommand()
      {
         DB2Command command = new DB2Command(this.commandText);
         // No cast is needed, because the property is already System.Data.CommandType.
         command.CommandType = this.CommandType;


         return command;
      }

      #region QueryDialog
      /// <summary>
      /// The argument is ignored; each call creates a new FrmSQL form.
      /// </summary>
      public Form QueryDialog(string whichProp)
      {
         return new FrmSQL();
      }
      #endregion
      #endregion

      #endregion

      #region Public Properties


      /// <summary>
      /// The converter lists stored procedure names when CommandType is StoredProcedure, but any
      /// text can still be entered. Setting SourceTable under TableDirect overwrites this value.
      /// </summary>
      [Browsable(true)]
      [Description("The SQL statement or stored procedure to execute at the data source.")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      [ValidationOption(ValidationOption.Required)]
      [Category("Command")]
      [TypeConverter(typeof(IBMCommandTextConverter))]
      public string CommandText
      {
         get
         {
            return this.commandText;
         }
         set
         {
            this.commandText = value;
         }
      }

      /// <summary>
      /// Passed as the schema restriction when the converters ask the database for procedure or
      /// table names; a blank value gives no schema restriction.
      /// </summary>
      [ValidationOption(ValidationOption.Required)]
      [Category("Filter")]
      [Browsable(true)]
      [Description("The schema filter.")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public string SchemaFilter
      {
         get
         {
            return this.schemaFilter;
         }
         set
         {
            this.schemaFilter = value;
         }
      }

      /// <summary>
      /// A change here makes the designer refresh its property list, so the parameter properties
      /// are rebuilt for the new type; TableDirect commands get none.
      /// </summary>
      [Description("Specifies how a command string is interpreted.")]
      [ValidationOption(ValidationOption.Required)]
      [Browsable(true)]
      [DefaultValue(typeof(CommandType), "StoredProcedure")]
      [Category("Command")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]

      public CommandType CommandType
      {
         get
         {
            return this.commandType;
         }

         set
         {
            this.commandType = value;
         }
      }

      /// <summary>
      /// A dependency property, so it may be bound instead of set. An empty value skips execution
      /// and lists no names or parameters.
      /// </summary>
      [ValidationOption(ValidationOption.Optional)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      [Browsable(true)]
      [Description("The string used to open a SQL Server database.")]
      [Category("Command")]
      public string ConnectionString
      {
         get
         {
            return ((string)(this.GetValue(ConnectionStringProperty)));
         }

         set
         {
            this.SetValue(ConnectionStringProperty, value);
         }
      }

      /// <summary>
      /// Passed as the name restriction when procedures and tables are listed; a blank value gives
      /// no name restriction.
      /// </summary>
      [Description("The filter used to get the object from database. For example A%")]

      [Category("Filter")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      [ValidationOption(ValidationOption.Optional)]
      [Browsable(true)]
      public string ObjectNameFilter
      {
         get { return this.objectnameFilter; }
         set { this.objectnameFilter = value; }
      }

      /// <summary>
      /// Hidden in the grid. It is created at run time if still null, and the designer removes it
      /// from its list when ExecuteDataset is false.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      [Category("Command")]
      [ValidationOption(ValidationOption.Optional)]
      [Browsable(false)]
      [Description("The data retrieved from a data source.")]
      public DataSet DataSet
      {
         get
         {
            return ((DataSet)(this.GetValue(DataSetProperty)));
         }
         set
         {
            this.SetValue(DataSetProperty, value);
         }
      }

      /// <summary>
      /// True sends execution through the adapter's Fill into DataSet, and false through
      /// ExecuteNonQuery. When it is false, the designer also hides DataSet and SourceTable.
      /// </summary>
      [DefaultValue(true)]
      [Category("Command")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      [ValidationOption(ValidationOption.Optional)]

      [Browsable(true)]
      [Description("Specifies whether the activity executes command that returns rows.")]
      public bool ExecuteDataset
      {
         get
         {
            return ((bool)(this.GetValue(ExecuteDatasetProperty)));
         }
         set
         {
            this.SetValue(ExecuteDatasetProperty, value);
         }
      }

      /// <summary>
      /// When true, the helper lists every row that the schema query returns. When false, table
      /// listings drop system tables and keep views only if IncludeViews is set.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      [Category("Filter")]

      [DefaultValue(false)]
      [ValidationOption(ValidationOption.Optional)]
      [Browsable(true)]
      [Description("Specifies whether the activity executes command which include system objects.")]
      public bool IncludeSystemObject
      {
         get
         {
            return ((bool)(this.GetValue(IncludeSystemObjectProperty)));
         }
         set
         {
            this.SetValue(IncludeSystemObjectProperty, value);
         }
      }

      /// <summary>
      /// Affects only table listings, and only while IncludeSystemObject is false; procedure
      /// listings ignore it.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      [ValidationOption(ValidationOption.Optional)]
      [Browsable(true)]
      [DefaultValue(false)]
      [Category("Filter")]
      [Description("Specifies whether the activity executes command which include view objects.")]
      public bool IncludeViews
      {
         get
         {
            return ((bool)(this.GetValue(IncludeViewsProperty)));
         }
         set
         {
            this.SetValue(IncludeViewsProperty, value);
         }
      }

      /// <summary>
      /// Content serialization saves the items of the collection instead of replacing the
      /// collection, which fits its read-only registration.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      [Browsable(false)]
      public WorkflowParameterBindingCollection ParameterBindings
      {
         get
         {
            return this.GetValue(IBMDatabase.ParameterBindingsProperty) as WorkflowParameterBindingCollection;
         }
      }
      /// <summary>
      /// Written by each execution, either as the rows added by Fill or as the non-query count. It
      /// keeps its earlier value when execution is skipped.
      /// </summary>
      [Category("Command")]
      [Description("The number of rows affected. ")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      [ValidationOption(ValidationOption.Optional)]
      [Browsable(false)]

      public int RowsAffected
      {
         get
         {
            return ((int)(this.GetValue(RowsAffectedProperty)));
         }
         set
         {
            this.SetValue(RowsAffectedProperty, value);
         }
      }

      /// <summary>
      /// The converter offers table names from the database. When ExecuteDataset is true, a
      /// non-empty value names the table that Fill writes into.
      /// </summary>
      [Category("Command")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      [ValidationOption(ValidationOption.Optional)]
      [Browsable(true)]
      [TypeConverter(typeof(IBMSourceTableConverter))]
      [Description("The name of the source table to use for table mapping.")]
      public string SourceTable
      {
         get
         {
            string retVal = null;

            try
            {
               retVal = this.sourceTable;

               // Null is reported as an empty string, so callers can test Length without a null
               // check.
               if (retVal == null)
               {
                  retVal = "";
               }
            }
            catch
            {
            }

            return retVal;
         }

         set
         {
            try
            {
               sourceTable = value;

               // Under TableDirect, a non-blank table name also becomes CommandText, because that
               // command type takes the table name as its text. A null value is stored first; Trim
               // then throws, the catch ignores it, and CommandText stays as it was.
               if (value.Trim().Length > 0 && commandType == CommandType.TableDirect)
               {
                  this.CommandText = value;
               }
            }
            catch
            {
            }
         }
      }

      #region Events
      /// <summary>
      /// Raised after the connection opens and before parameters are derived and filled, with the
      /// activity as sender.
      /// </summary>
      [Category("Events")]
      [MergableProperty(false)]
      [Description("Event fires before the SQL command executes.")]
      public event EventHandler CommandExecuting
      {
         add
         {
            AddHandler(CommandExecutingEvent, value);
         }
         remove
         {
            RemoveHandler(CommandExecutingEvent, value);
         }
      }

      /// <summary>
      /// Raised at the end of every Execute that does not throw, including runs that are skipped
      /// because the connection string or command text is empty.
      /// </summary>
      [Category("Events")]
      [MergableProperty(false)]
      [Description("Event fires after the SQL command executes.")]
      public event EventHandler CommandExecuted
      {
         add
         {
            AddHandler(CommandExecutedEvent, value);
         }
         remove
         {
            RemoveHandler(CommandExecutedEvent, value);
         }
      }
      #endregion

      #endregion

      #region Private Fields
      private void InitializeComponent()
      {
         // 
         // IBMDatabase
         // 
               this.Name = "IBMDatabase";
      }
      #endregion
   }
}
