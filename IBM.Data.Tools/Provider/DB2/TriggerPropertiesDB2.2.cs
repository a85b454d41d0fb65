/*
 * Backs a property grid for one DB2 trigger: every public property reads or writes through
 * m_trigger, and the attributes give the grid its resource keys for names, categories and editors.
 * SetDefaults must run first, because it stores the designer kind and builds the schema, time,
 * event and frequency choice lists that QueryListBox later returns to the grid.
 * EnableDisableProperties_Create registers a PropertyCommand for each property.
 * EnableDisableProperties then resets the ReadOnly flags of the four reference fields after each
 * change of time, event, frequency or mode, and clears any that stay locked. Exceptions in these
 * steps are written to the trace and are not rethrown.
 */
using System;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Property;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections;

namespace IBM.Data.Tools.Provider.DB2 {
	public class TriggerPropertiesDB2 : IBM.Data.Tools.Property.TriggerProperties	{
  /// <summary>
  /// Holds every trigger value the grid edits; each property below forwards to it, and
  /// ContainedObject exposes or replaces it.
  /// </summary>
  public IBM.Data.Tools.BravoZa.m   m_trigger;
 

  private int triggerSeq;

  /// <summary>
  /// Rebuilt by getSchemas_for_UddtDB2 during SetDefaults and returned by QueryListBox for the
  /// schema combo; null until SetDefaults has run.
  /// </summary>
  private ListBox schemaList;
 
  private IBM.Data.Tools.BravoZa.DataConn dataConn;

 

  /// <summary>
  /// Set to true by EnableDisableProperties only for an update trigger in the "TABLE" designer;
  /// EnableDisableProperties_Create resets it to false.
  /// </summary>
  private bool columnsSectionVisible = false;

  private bool sqlEditorReadOnly = false;

  private bool nameInGridReadOnly = false;
 

  /// <summary>
  /// Designer kind given to SetDefaults. "TABLE" selects before/after times, both frequencies and a
  /// locked new-table reference; any other value selects the instead-of variants.
  /// EnableDisableProperties and EnableDisableProperties_Create call Equals on it, so SetDefaults
  /// must run before them.
  /// </summary>
  public string designer = null;

  /// <summary>
  /// Drop-down choices returned by QueryListBox; the lengths of these lists also decide whether
  /// time, mode and frequency can be edited.
  /// </summary>
  public string [] triggerEventList;
  public string [] triggerTimeList ;
  public string[] triggerModeList;
  public string[] triggerFrequencyList;
  
  /// <summary>
  /// Static, so the numbering is shared by all instances for the life of the process.
  /// </summary>
  static private int iTriggCount = 0;
	  
		/// <summary>
		/// Replaces schemaList with a new ListBox filled in the order the schemas are returned; a
		/// null array leaves the new list empty. If GetListOfSchemas throws, the earlier schemaList
		/// is kept.
		/// </summary>
		private  void getSchemas_for_UddtDB2(IBM.Data.Tools.BravoZa.DataConn dataConn)
		{
			try
			{
					System.Collections.ArrayList schemaArray=new ArrayList();
					UIUtilities.GetListOfSchemas(dataConn,out schemaArray);
					schemaList = new ListBox();
										
					if (schemaArray != null)
					{
						for (int schemaIndex = 0; schemaIndex < schemaArray.Count;  schemaIndex++)
						{
							schemaList.Items.Add(schemaArray[schemaIndex]);
						}//end of for loop
					}//end of if	
				
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.CORECOMP).TraceError, ex.StackTrace);
			}
		}//end of getSchemas_for_UddtDB2
  
  public TriggerPropertiesDB2()
  {
   
   m_trigger = new IBM.Data.Tools.BravoZa.m();
   
  }
  
  
  /// <summary>
  /// Only this constructor sets dataConn; the parameterless one leaves it null for the schema
  /// lookup in SetDefaults.
  /// </summary>
  public TriggerPropertiesDB2(IBM.Data.Tools.BravoZa.DataConn dataConn)
  {
   
   m_trigger = new IBM.Data.Tools.BravoZa.m();
   this.dataConn = dataConn;
  }

  

/// <summary>
/// The order matters: designer is stored first because every later branch tests it, and the lists
/// are built before the default values are chosen from them. A table trigger starts as BEFORE /
/// INSERT / each row; other designers start as INSTEAD OF / INSERT / each row.
/// </summary>
public override void SetDefaults(string m_designer)
{
	try
	{
		designer = m_designer;

		getSchemas_for_UddtDB2(dataConn);
		SetProviderDefaults(designer);

		// Tables offer before and after triggers, all other designers instead of triggers
		if (designer.Equals("TABLE"))
		{
			triggerTimeList = new string[]{CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_BEFORE"),
						CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_AFTER")};
			TriggerTime = CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_BEFORE");
		}
		else
		{
			triggerTimeList = new String[]{CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_INSTEADOF")};
			TriggerTime = CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_INSTEADOF");
		}

		triggerEventList = new string[]{CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT"),  
					CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE"), 
					CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE")};

		if (designer.Equals("TABLE"))
		{
			triggerFrequencyList = new string[]{CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW"),
						CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_STMT")};
		}
		else
		{
			triggerFrequencyList = new string[]{CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW")};
		}

		// Mode is set to the name of the LOCAL enum value, so an after or instead-of row trigger
		// takes the Local_Event_Change path in EnableDisableProperties.
		TriggerMode = IBM.Data.Tools.BravoZa.m.TRIGGER_MODE.LOCAL.ToString();
		// Default values for the trigger events and trigger frequency
		TriggerEvent = CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT");
		TriggerFrequency = CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW");
		Name = prepareDefaultTrigName();
	}
	catch(Exception ex)
	{
		VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.CORECOMP).TraceError, ex.StackTrace);
	}
}//end of SetDefaults


/// <summary>
/// Virtual, so a derived provider can supply its own schema default; here GetDefSchema always gives
/// null, and that null is what is passed to m_trigger.k.
/// </summary>
public virtual void SetProviderDefaults(string designer)
{
	m_trigger.k(GetDefSchema());
}

	private string GetDefSchema()
	{
		return null;
	}

	/// <summary>
	/// Pre-increments the shared counter: the first call anywhere appends 1 to the loaded
	/// default-name text, and the next call, even on another instance, appends 2.
	/// </summary>
	private string prepareDefaultTrigName()
	{
		string triggerName = SQLIdentifierFormatter.FormatUserIdentifier(CNLS.loadString("TRIG_VIEW_TRIGGER_DEFAULT_NAME") + (++iTriggCount));
		return triggerName;
	}
	
	
  /// <summary>
  /// The setter casts, so assigning an ITrigger that is not an m throws InvalidCastException.
  /// </summary>
  [Browsable(false)]
  public  override IBM.Data.Tools.BravoZa.ITrigger ContainedObject
  {
   get { return m_trigger; }
   set { m_trigger = (IBM.Data.Tools.BravoZa.m)value; }
  }

#region TriggerProperiesForDB2

		[Editor(typeof(string), typeof(string))]
		[Description("TRIG_VIEW_TRIGGER_NAME_DESC")]
		[Category("TRIG_VIEW_GENERAL")]
		[DisplayName("TRIG_VIEW_TRIGGER_NAME")]
		public override string Name
		{
			get
			{
				// Formats the stored name on every read; the setter stores the value unformatted.
				string strTemp = IBM.Data.Tools.Utilities.Common.SQLIdentifierFormatter.FormatUserIdentifier(m_trigger.Name);;
				return strTemp;
			}

			set
			{
				m_trigger.Name=value;
			}
		}

		[DisplayName("TRIG_VIEW_SCHEMA_NAME")]
		[Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_SCHEMA_NAME_DESC")]
		public override string SchemaName
		{
			get
			{
				// Reads and writes through m_trigger cast to c.
				return ((IBM.Data.Tools.BravoZa.c)m_trigger).ab();
			}
			set
			{
				((IBM.Data.Tools.BravoZa.c)m_trigger).ac(value);
			}
		}

		
		
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_TIME_DESC")]
		[TypeConverterAttribute(typeof(PropertyList))]
		[DisplayName("TRIG_VIEW_TRIGGER_TIME")]
		public override string TriggerTime
		{
			get
			{				
				return m_trigger.o();
			}
			set
			{
				m_trigger.o(value);
			}
		}
		
		[DisplayName("TRIG_VIEW_TRIGGER_EVENT")]
		[Description("TRIG_VIEW_TRIGGER_EVENT_DESC")]
		[Category("TRIG_VIEW_GENERAL")]
		[TypeConverterAttribute(typeof(PropertyList))]
		public override string TriggerEvent
		{
			get
			{
				return m_trigger.i();
			}
			set
			{
				m_trigger.n(value);
			}
		}
		
		[TypeConverterAttribute(typeof(PropertyList))]
		[DisplayName("TRIG_VIEW_TRIGGER_FREQUENCY")]
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_FREQUENCY_DESC")]
		public override string TriggerFrequency
		{
			get
			{
				return m_trigger.m();
			}
			set
			{
				m_trigger.d(value);
			}
		}
		
		

		[DisplayName("TRIG_VIEW_TRIGGER_MODE")]
		[TypeConverterAttribute(typeof(PropertyList))]
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_MODE_DESC")]
		public override string TriggerMode
		{
			get
			{
				return m_trigger.c();
			}
			set
			{
				m_trigger.b(value);
			}
		}

		[Description("TRIG_VIEW_TRIGGER_COMMENT_DESC")]
		[Editor(typeof(string), typeof(string))]
		[DisplayName("TRIG_VIEW_TRIGGER_COMMENT")]
		[Category("TRIG_VIEW_GENERAL")]
		public override string Comment
		{
			get
			{
				return m_trigger.Comment;
			}
			set
			{
				m_trigger.Comment=value;
			}
		}

		[DisplayName("TRIG_VIEW_TRIGGER_OLD_ROW")]
		[Category("TRIG_VIEW_REFERENCE")]
		[Description("TRIG_VIEW_TRIGGER_OLD_ROW_DESC")]
		[Editor(typeof(string), typeof(string))]
		public override string OldRowRef
		{
			get
			{
				return m_trigger.j();
			}
			set
			{
				m_trigger.c(value);
			}
		}
		
		
		
		[Category("TRIG_VIEW_REFERENCE")]
		[Editor(typeof(string), typeof(string))]
		[Description("TRIG_VIEW_TRIGGER_NEW_ROW_DESC")]
		[DisplayName("TRIG_VIEW_TRIGGER_NEW_ROW")]
		public override string NewRowRef
		{
			get
			{
				return m_trigger.b();
			}
			set
			{
				m_trigger.a(value);
			}
		}

		[DisplayName("TRIG_VIEW_TRIGGER_OLD_TABLE")]
		[Description("TRIG_VIEW_TRIGGER_OLD_TABLE_DESC")]
		[Category("TRIG_VIEW_REFERENCE")]
		[Editor(typeof(string), typeof(string))]
		public override string OldTableRef
		{
			get
			{
				return m_trigger.k();
			}
			set
			{
				m_trigger.h(value);
			}
		}
		
		
		[Category("TRIG_VIEW_REFERENCE")]
		[Editor(typeof(string), typeof(string))]
		[Description("TRIG_VIEW_TRIGGER_NEW_TABLE_DESC")]
		[DisplayName("TRIG_VIEW_TRIGGER_NEW_TABLE")]
		public override string NewTableRef
		{
			get
			{
				return m_trigger.h();
			}
			set
			{
				m_trigger.g(value);
			}
		}
		
		
		/// <summary>
		/// Marked ReadOnly for the grid, but the setter still writes to m_trigger when called from
		/// code.
		/// </summary>
		[DisplayName("TRIG_VIEW_TRIGGER_CREATE_TIME")]
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_CREATE_TIME_DESC")]
		[ReadOnly(true)]
		[Editor(typeof(System.DateTime), typeof(System.DateTime))]
		public override DateTime CreationTime
		{
			get
			{
				return m_trigger.a();
			}
			set
			{
				m_trigger.a(value);
			}
		}

		[Description("TRIG_VIEW_TRIGGER_DEFINER_DESC")]
		[ReadOnly(true)]
		[DisplayName("TRIG_VIEW_TRIGGER_DEFINER")]
		[Category("TRIG_VIEW_GENERAL")]
		[Editor(typeof(string), typeof(string))]
		public override string Definer
		{
			get
			{
				return m_trigger.a();
			}
			set
			{
				m_trigger.m(value);
			}
		}

		[Category("TRIG_VIEW_GENERAL")]
		[Editor(typeof(string), typeof(string))]
		[Description("TRIG_VIEW_TRIGGER_QUALIFIER_DESC")]
		[DisplayName("TRIG_VIEW_TRIGGER_QUALIFIER")]
		[ReadOnly(true)]
		public override string Qualifier
		{
			get
			{
				return m_trigger.g();
			}
			set
			{
				m_trigger.j(value);
			}
		}
#endregion

		/// <summary>
		/// The flags and the list below are hidden from the grid and are only read or written by
		/// the designer code.
		/// </summary>
		[Browsable(false)]
  public override bool ColumnsSectionVisible
  {
   get { return columnsSectionVisible; }
   set { columnsSectionVisible = value; }
  }

  [Browsable(false)]
  public override bool SQLEditorReadOnly
  {
   get { return sqlEditorReadOnly; }
   set { sqlEditorReadOnly = value; }
  }

   [Browsable(false)]
  public override ListBox SchemaList
  {
   get { return schemaList; }
   set { schemaList = value; }
  }

  

  [Browsable(false)]
   public override int TriggerSeq
  {
   get { return triggerSeq; }
   set { triggerSeq = value; }
  }

 

  [Browsable(false)]
  public override bool NameInGridReadOnly
  {
   get { return nameInGridReadOnly; }
   set { nameInGridReadOnly = value; }
  }

  /// <summary>
  /// Column 0 holds the name and column 1 holds "time/event". With time T and event E this gives
  /// "T/E"; with a null time it gives "/E"; with a null event it gives "T"; with both null it gives
  /// an empty string. If an exception occurs, the array is returned only partly filled.
  /// </summary>
  public override object[] GetDataForGridRow()
  {
   object[] data = new object[2];
   
   try
   {
    data[0] = Name;
    string tmp = "";
    if (TriggerTime != null) 
    {
     tmp = TriggerTime;
    }
    if (TriggerEvent != null) 
    {
     tmp += "/" + TriggerEvent;
    }
    data[1] = tmp;
   }
   catch(Exception ex)
   {
    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.CORECOMP).TraceError, ex.StackTrace);
   }
   return data;
  }

  /// <summary>
  /// whichProp is compared with the loaded text of each display-name key. The schema entry returns
  /// a ListBox and the others return string arrays. An unmatched name, or an exception, returns
  /// null.
  /// </summary>
  public override object QueryListBox(string whichProp)
  {
   try 
   {
    if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_SCHEMA_NAME")))
    {
     return schemaList;
    }
    else if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_TIME")))
    {
     return triggerTimeList;
    }
    else if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT")))
    {
     return triggerEventList;
    }
    else if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY")))
    {
     return triggerFrequencyList;
    }
    else if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_MODE")))
    {
     return triggerModeList;
    }
   }
   catch(Exception ex)
   {
    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.CORECOMP).TraceError, ex.StackTrace);
   }
   return null;	
  }

  /// <summary>
  /// Chooses the Alter or Create setup from the value returned by m_trigger.ac(); when that value
  /// matches neither flag name, nothing is changed.
  /// </summary>
  public override void EnableDisableProperties_Initialize()
  {
   try
   {
    if (m_trigger.ac().Equals(IBM.Data.Tools.BravoZa.c.ACTION_FLAG.ALTER.ToString()))
    {
     this.EnableDisableProperties_Alter(); 
    }// else for alter
    else if (m_trigger.ac().Equals(IBM.Data.Tools.BravoZa.c.ACTION_FLAG.CREATE.ToString()))
    {
     this.EnableDisableProperties_Create(); 
    }// else for create	
   }
   catch(Exception ex)
   {
    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.CORECOMP).TraceError, ex.StackTrace);
   }
  }

  /// <summary>
  /// Alter mode returns at once, so the flags set by EnableDisableProperties_Alter are left as they
  /// are.
  /// </summary>
  public override void EnableDisableProperties()
  {
   try
   {
    if (m_trigger.ac().Equals(IBM.Data.Tools.BravoZa.c.ACTION_FLAG.ALTER.ToString()))
    {
     return;
    }

    // start with all references read-only, the handlers below enable the valid ones
    PropertyCommands["OldRowRef"].ReadOnly = true;
    PropertyCommands["NewRowRef"].ReadOnly = true;
    PropertyCommands["OldTableRef"].ReadOnly = true;
    PropertyCommands["NewTableRef"].ReadOnly = true;
    // Frequency is reopened on every pass, so a lock set by Row_Event_Change or by the final list
    // check on an earlier pass does not remain.
    PropertyCommands["TriggerFrequency"].ReadOnly = false;

    // the columns section is only shown for update triggers on tables
    if (TriggerEvent != null && TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()) && designer.Equals("TABLE"))
    {
     ColumnsSectionVisible = true;
    }
    else
    {
     ColumnsSectionVisible = false;
    }

    // A before trigger always goes through Row_Event_Change, which forces the frequency to each
    // row.
    if (TriggerTime != null && TriggerTime.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_BEFORE").Trim()))
    {
     Row_Event_Change();
    } // if before time option is selected

    // Example: table designer, AFTER, statement frequency, UPDATE. The old and new table
    // references open here, the row references stay locked and are cleared to empty below, and the
    // columns section becomes visible.
    if (TriggerTime != null && (TriggerTime.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_AFTER").Trim()) ||
        TriggerTime.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_INSTEADOF").Trim())) )
    {
     if (TriggerFrequency != null && TriggerFrequency.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW").Trim())) 
     {
      if ( TriggerMode != null && TriggerMode.Equals(IBM.Data.Tools.BravoZa.m.TRIGGER_MODE.LOCAL.ToString()))
      {
       Local_Event_Change();
      }
      if ( TriggerMode != null && TriggerMode.Equals(IBM.Data.Tools.BravoZa.m.TRIGGER_MODE.REMOTE.ToString()))
      {
       Row_Event_Change();
      }
     }
     else if (TriggerFrequency != null && TriggerFrequency.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_STMT").Trim())) 
     {
      // statement triggers only take table references
      Statement_Event_Change();
     }
    }

    // references that stay read-only are cleared
    if (PropertyCommands["NewRowRef"].ReadOnly)
    {
     NewRowRef = "";
    }
    if (PropertyCommands["OldRowRef"].ReadOnly)
    {
     OldRowRef = "";
    }
    if (PropertyCommands["NewTableRef"].ReadOnly)
    {
     NewTableRef = "";
    }
    if (PropertyCommands["OldTableRef"].ReadOnly)
    {
     OldTableRef = "";
    }

    // the frequency cannot be chosen when there is no choice to make
    if(triggerFrequencyList == null || triggerFrequencyList.Length == 1)
    {
     // A new command is added rather than setting ReadOnly; a view designer's one-entry frequency
     // list always reaches this line.
     PropertyCommands.Add(new PropertyCommand("TriggerFrequency", true, true));
    }
   }
   catch(Exception ex)
   {
    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.CORECOMP).TraceError, ex.StackTrace);
   }
  }
  
	/// <summary>
	/// Forces each-row frequency and locks it, then opens only row references. For example, DELETE
	/// opens OldRowRef alone, and both table references stay locked.
	/// </summary>
	private void Row_Event_Change()
	{
		try
		{
			TriggerFrequency = CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW").Trim();
			PropertyCommands["TriggerFrequency"].ReadOnly = true;
			
			if( TriggerEvent != null)
			{
				if( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()))
				{
					// Insert does not have an old row reference
					PropertyCommands["NewRowRef"].ReadOnly = false;
				}
				else if( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE").Trim()))
				{
					// Delete does not have a new row reference
					PropertyCommands["OldRowRef"].ReadOnly = false;
				}
				else if( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
				{
					PropertyCommands["OldRowRef"].ReadOnly = false;
					PropertyCommands["NewRowRef"].ReadOnly = false;
				}
			}
		}
		catch(Exception ex)
		{
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.CORECOMP).TraceError, ex.StackTrace);
		}
	}

	/// <summary>
	/// Used for each-row local triggers, and opens row and table references together for each
	/// event; an event matching none of the three names leaves all of them locked.
	/// </summary>
	private void Local_Event_Change()
	{
		try
		{
			if( TriggerEvent != null)
			{
				if( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()))
				{
					PropertyCommands["NewRowRef"].ReadOnly = false;
					PropertyCommands["NewTableRef"].ReadOnly = false;
				}
				else if( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE").Trim()))
				{
					PropertyCommands["OldRowRef"].ReadOnly = false;
					PropertyCommands["OldTableRef"].ReadOnly = false;
				}
				else if( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
				{
					PropertyCommands["NewRowRef"].ReadOnly = false;
					PropertyCommands["NewTableRef"].ReadOnly = false;
					PropertyCommands["OldRowRef"].ReadOnly = false;
					PropertyCommands["OldTableRef"].ReadOnly = false;
				}
			}
		}
		catch(Exception ex)
		{
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.CORECOMP).TraceError, ex.StackTrace);
		}
	}

	/// <summary>
	/// Statement triggers open only table references, so the row references stay locked and are
	/// cleared by the caller.
	/// </summary>
	private void Statement_Event_Change()
	{
		try
		{
			if( TriggerEvent != null)
			{
				if( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()))
				{
					PropertyCommands["NewTableRef"].ReadOnly = false;
				}
				else if( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE").Trim()))
				{
					PropertyCommands["OldTableRef"].ReadOnly = false;
				}
				else if( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
				{
					PropertyCommands["OldTableRef"].ReadOnly = false;
					PropertyCommands["NewTableRef"].ReadOnly = false;
				}
			}
		}
		catch(Exception ex)
		{
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.CORECOMP).TraceError, ex.StackTrace);
		}
	}


  /// <summary>
  /// Sets the starting state for a new trigger. Name, schema and event are always editable, and
  /// frequency starts locked until EnableDisableProperties reopens it.
  /// </summary>
  public override  void EnableDisableProperties_Create()
  {
   // for standard triggers
   try
   {
    SQLEditorReadOnly = false;
    ColumnsSectionVisible = false;
    NameInGridReadOnly = false;

    PropertyCommands.Add(new PropertyCommand("Name", true, false));
    PropertyCommands.Add(new PropertyCommand("SchemaName", true, false));
    
    // the time can only be edited when more than one time is offered
    if( triggerTimeList != null && triggerTimeList.Length != 1)
    {                  
     PropertyCommands.Add(new PropertyCommand("TriggerTime", true, false));
    }
    else
    {
     PropertyCommands.Add(new PropertyCommand("TriggerTime", true, true));
    }

    PropertyCommands.Add(new PropertyCommand("TriggerEvent", true, false));
    PropertyCommands.Add(new PropertyCommand("TriggerFrequency", true, true));

    // the mode can only be edited when more than one mode is offered
    if( triggerModeList != null && triggerModeList.Length != 1)
    {       
     PropertyCommands.Add(new PropertyCommand("TriggerMode", true, false));
    }
    else
    {
     PropertyCommands.Add(new PropertyCommand("TriggerMode", true, true));
    }

    // Only NewRowRef starts open, which matches the default INSERT event; the same opening as
    // Row_Event_Change gives for INSERT.
    PropertyCommands.Add(new PropertyCommand("OldRowRef", true, true));
    PropertyCommands.Add(new PropertyCommand("NewRowRef", true, false));
    PropertyCommands.Add(new PropertyCommand("OldTableRef", true, true));
    // The new-table reference starts open only for non-table designers, whose default is an
    // instead-of row trigger.
    if (designer.Equals("TABLE"))
    {
     PropertyCommands.Add(new PropertyCommand("NewTableRef", true, true));
    }
    else
    {
     PropertyCommands.Add(new PropertyCommand("NewTableRef", true, false));
    }
    
    // The catalog fields are registered with false as the second argument and true as the third,
    // unlike every editable field above.
    PropertyCommands.Add(new PropertyCommand("CreationTime", false, true));
    PropertyCommands.Add(new PropertyCommand("Definer", false, true));
    PropertyCommands.Add(new PropertyCommand("Qualifier", false, true));		
    }//try block
    catch(Exception ex)
    {
	    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch((int)VSComponent.CORECOMP).TraceError, ex.StackTrace);
    }
  }
 }
}
