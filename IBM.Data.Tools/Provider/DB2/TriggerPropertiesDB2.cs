using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;

namespace IBM.Data.Tools.Provider.DB2
{
  public class TriggerPropertiesDB2 : TriggerProperties
  {
    #region fields
    public Trigger m_trigger;
    private int m_trigSeq = 0;
    private ListBox m_schemaList = null;
    private DataConn m_dataConn = null;
    private bool m_columnsSectionVisible = false;
    private bool m_sqlEditorReadOnly = false;
    private bool m_nameInGridReadOnly = false;
    public string designer;
    public string[] triggerEventList;
    public string[] triggerTimeList;
    public string[] triggerModeList;
    public string[] triggerFrequencyList;
    private static int m_trigNum = 0;    
    #endregion
    
    #region constructors
    public TriggerPropertiesDB2() : base()
    {
      m_trigger = new Trigger();
    }

    public TriggerPropertiesDB2(DataConn dataConn) : base()
    {
      m_trigger = new Trigger();
      m_dataConn = dataConn;
    }
    #endregion

    /// <summary>
    /// The list box is created even when no schemas come back, so SchemaList is empty rather than
    /// null. It stays null only when the lookup throws first.
    /// </summary>
    private void setSchemaList(DataConn dataConn)
    {
      try
      {
        System.Collections.ArrayList listSchema;
        UIUtilities.GetListOfSchemas(dataConn, out listSchema);
        m_schemaList = new ListBox();
        if (listSchema != null && listSchema.Count > 0)
          for(int i = 0; i < listSchema.Count; i++) m_schemaList.Items.Add(listSchema[i]);
      }
      catch(Exception exc)
      {
        if (VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError)
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, exc.StackTrace);
        VsaiDB2Trace.FncData(25, 1, exc.StackTrace);
      }
    }

    #region  public method(s)
    /// <summary>
    /// The designer must be set before the lists are built, since "TABLE" picks BEFORE/AFTER timing
    /// and two frequencies, while anything else allows only INSTEAD OF and each row. Any failure is
    /// traced and not rethrown, so the defaults may then be only partly filled in.
    /// </summary>
    public override void SetDefaults(string m_designer)
    {
      try
      {
        this.designer = m_designer;
        this.setSchemaList(m_dataConn);       
        this.SetProviderDefaults(designer);

        if (this.designer.Equals("TABLE"))
        {
          triggerTimeList = new string[]{CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_BEFORE"), 
                                         CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_AFTER")};
          TriggerTime = CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_BEFORE");
        }
        else
        {
          triggerTimeList = new string[]{CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_INSTEADOF")};
          TriggerTime = CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_INSTEADOF");
      
        }
       
        triggerEventList = new string[]{CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT"), 
                                        CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE"), 
                                        CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE")};

        if (this.designer.Equals("TABLE"))
        {
          triggerFrequencyList = new string[]{CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW"), 
                                              CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_STMT")};
        }
        else
        {
          triggerFrequencyList = new string[]{CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW")}; 
        }
        
        // Every new trigger starts in mode DB2SQL. The mode list is never filled in here, so QueryListBox
        // gives null for mode unless a subclass or caller sets triggerModeList.
        TriggerMode = (Trigger.TRIGGER_MODE.DB2SQL).ToString ();

        TriggerEvent =  CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT");
        TriggerFrequency  = CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW");
     
        // Each call takes the next number from a counter shared by all instances. For example,
        // after two earlier calls in the process the third default name ends in 3.
        this.Name = getATrigName();
      }
      catch(Exception exc)
      {
        if (VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError)
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, exc.StackTrace);
        VsaiDB2Trace.FncData(26, 1, exc.StackTrace);
      }      
    }
    
    /// <summary>
    /// Subclasses can override this to give their own starting text. Here it sets the trigger text
    /// to null.
    /// </summary>
    public virtual void SetProviderDefaults(string designer)
    {
      m_trigger.TriggerText = getADefaultTrigText();
    }

    #endregion
 
    #region private method(s)
    private string getADefaultTrigText()
    {
      return null;
    }

    /// <summary>
    /// The pre-increment means the first name ends in 1, not 0. The counter is static and not
    /// synchronized, and it is never reset while the process runs.
    /// </summary>
    private string getATrigName()
    {
      return SQLIdentifierFormatter.FormatUserIdentifier(CNLS.loadString("TRIG_VIEW_TRIGGER_DEFAULT_NAME")+(++m_trigNum));
    }
    #endregion
    
    #region properties
    [Browsable(false)]
    public override IBM.Data.Tools.BravoZa.ITrigger ContainedObject
    {
      get
      {
        return m_trigger;
      }
      set
      {
        m_trigger = (Trigger)value;
      }
    }

    [Category("TRIG_VIEW_GENERAL")]
    [Description("TRIG_VIEW_TRIGGER_NAME_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_NAME")]
    [Editor(typeof(string), typeof(string))]
    public override string Name
    {
      get
      {
        // The raw name is formatted each time it is read, so the stored name and the shown name
        // can differ.
        return SQLIdentifierFormatter.FormatUserIdentifier(m_trigger.Name);
      }
      set
      {
        m_trigger.Name = value;
      }
    }

    [Category("TRIG_VIEW_GENERAL")]
    [Description("TRIG_VIEW_SCHEMA_NAME_DESC")]
    [DisplayName("TRIG_VIEW_SCHEMA_NAME")]
    [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
    public override string SchemaName
    {
      get
      {
        return m_trigger.SchemaName;
      }
      set
      {
        m_trigger.SchemaName = value;
      }
    }
    
    [Category("TRIG_VIEW_GENERAL")]
    [Description("TRIG_VIEW_TRIGGER_TIME_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_TIME")]
    [TypeConverterAttribute(typeof(PropertyList))]
    public override string TriggerTime
    {
      get
      {
        return m_trigger.TriggerTime;
      }
      set
      {
        m_trigger.TriggerTime = value;
      }
    }

    [Category("TRIG_VIEW_GENERAL")]
    [Description("TRIG_VIEW_TRIGGER_EVENT_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_EVENT")]
    [TypeConverterAttribute(typeof(PropertyList))]
    public override string TriggerEvent
    {
      get
      {
        return m_trigger.TriggerEvent;
      }
      set
      {
        m_trigger.TriggerEvent = value;
      }
    }

    [Category("TRIG_VIEW_GENERAL")]
    [Description("TRIG_VIEW_TRIGGER_FREQUENCY_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_FREQUENCY")]
    [TypeConverterAttribute(typeof(PropertyList))]
    public override string TriggerFrequency
    {
      get
      {
        return m_trigger.TriggerFrequency;
      }
      set
      {
        m_trigger.TriggerFrequency = value;
      }
    }

    [Category("TRIG_VIEW_GENERAL")]
    [Description("TRIG_VIEW_TRIGGER_MODE_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_MODE")]
    [TypeConverterAttribute(typeof(PropertyList))]
    public override string TriggerMode
    {
      get
      {
        return m_trigger.TriggerMode;
      }
      set
      {
        m_trigger.TriggerMode = value;
      }
    }

    [Editor(typeof(string), typeof(string))]
    [Category("TRIG_VIEW_GENERAL")]
    [Description("TRIG_VIEW_TRIGGER_COMMENT_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_COMMENT")]
    public override string Comment
    {
      get
      {
        return m_trigger.Comment;
      }
      set
      {
        m_trigger.Comment = value;
      }
    }

    [Category("TRIG_VIEW_REFERENCE")]
    [Description("TRIG_VIEW_TRIGGER_OLD_ROW_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_OLD_ROW")]
    [Editor(typeof(string), typeof(string))]
    
    public override string OldRowRef
    {
      get
      {       
        return m_trigger.OldRowRef;
      }
      set
      {        
        m_trigger.OldRowRef = value;
      }
    }
    
    [Editor(typeof(string), typeof(string))]
    [Category("TRIG_VIEW_REFERENCE")]
    [Description("TRIG_VIEW_TRIGGER_NEW_ROW_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_NEW_ROW")]
    public override string NewRowRef
    {
      get
      {        
        return m_trigger.NewRowRef;
      }
      set
      {        
        m_trigger.NewRowRef = value;
      }
    }

    [Editor(typeof(string), typeof(string))]
    [Category("TRIG_VIEW_REFERENCE")]
    [Description("TRIG_VIEW_TRIGGER_OLD_TABLE_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_OLD_TABLE")]
    public override string OldTableRef
    {
      get
      {        
        return m_trigger.OldTableRef;
      }
      set
      {        
        m_trigger.OldTableRef = value;
      }
    }

    [Editor(typeof(string), typeof(string))]
    [Category("TRIG_VIEW_REFERENCE")]
    [Description("TRIG_VIEW_TRIGGER_NEW_TABLE_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_NEW_TABLE")]
    public override string NewTableRef
    {
      get
      {        
        return m_trigger.NewTableRef;
      }
      set
      {        
        m_trigger.NewTableRef = value;
      }
    }

    #region multi select props

    [Category("TRIG_VIEW_GENERAL")]
    [Description("TRIG_VIEW_TRIGGER_CREATE_TIME_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_CREATE_TIME")]
    [Editor(typeof(DateTime), typeof(DateTime))]
    [ReadOnly(true)]
    public override DateTime CreationTime
    {
      get
      {
        return m_trigger.CreationTime;
      }
      set
      {
        m_trigger.CreationTime = value;
      }
    }
    
    [Category("TRIG_VIEW_GENERAL")]
    [Description("TRIG_VIEW_TRIGGER_DEFINER_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_DEFINER")]
    [Editor(typeof(string), typeof(string))]
    [ReadOnly(true)]
    public override string Definer
    {
      get
      {
        return m_trigger.Definer;
      }
      set
      {
        m_trigger.Definer = value;
      }
    }

    [Category("TRIG_VIEW_GENERAL")]
    [Description("TRIG_VIEW_TRIGGER_QUALIFIER_DESC")]
    [DisplayName("TRIG_VIEW_TRIGGER_QUALIFIER")]
    [Editor(typeof(string), typeof(string))]
    [ReadOnly(true)]
    public override string Qualifier
    {
      get
      {
        return m_trigger.Qualifier;
      }
      set
      {
        m_trigger.Qualifier = value;
      }
    }

    [Browsable(false)]
    public override bool ColumnsSectionVisible
    {
      get
      {
        return this.m_columnsSectionVisible;
      }
      set
      {
        this.m_columnsSectionVisible = value;
      }
    }
  
    [Browsable(false)]
    public override bool SQLEditorReadOnly
    {
      get
      {
        return this.m_sqlEditorReadOnly;
      }
      set
      {
        this.m_sqlEditorReadOnly = value;
      }
    }

    [Browsable(false)]
    public override ListBox SchemaList
    {
      get
      {
        return m_schemaList;
      }
      set
      {
        m_schemaList = value;
      }
    }

    [Browsable(false)]
    public override int TriggerSeq
    {
      get
      {
        return m_trigSeq;
      }
      set
      {
        m_trigSeq = value;
      }
    }
      
    [Browsable(false)]
    public override bool  NameInGridReadOnly
    {
      get
      {
        return m_nameInGridReadOnly;
      }
      set
      {
        m_nameInGridReadOnly = value;
      }
    }

    #endregion

    #endregion
    #region TriggerProperties implementation

    /// <summary>
    /// The second column reads "time/event", for example "BEFORE/INSERT". A null time gives
    /// "/INSERT", and a null event gives the time alone.
    /// </summary>
    public override object[] GetDataForGridRow()
    {
      object[] returnValue = new Object[2];

      try
      {
        //  set Name column in grid row
        returnValue[0] = this.Name;
      
        //  set trigger time/event column in the grid row
        string trigTT_TE = "";
        if(TriggerTime != null)
          trigTT_TE = TriggerTime;                 
        if(TriggerEvent != null)
          trigTT_TE = trigTT_TE+"/"+TriggerEvent;
        returnValue[1] = trigTT_TE;       
      }
      catch(Exception exc)
      {
        if (VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError)
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, exc.StackTrace);
        VsaiDB2Trace.FncData(27, 1, exc.StackTrace);
      }
      return returnValue;
    }
    
    /// <summary>
    /// The property is matched by its localized display name, not its code name. An unknown name,
    /// or a null that throws and is traced, gives null.
    /// </summary>
    public override object QueryListBox(string whichProp)
    {
      try
      {
        if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_MODE")))
        {
          return triggerModeList;
        }
        else if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY")))
        {
          return triggerFrequencyList;
        }
        else if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT")))
        {
          return triggerEventList;
        }
        else if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_TIME")))
        {
          return triggerTimeList;
        }
        else if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_SCHEMA_NAME")))
        {
          return m_schemaList;
        }
      }
      catch(Exception exc)
      {
        if (VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError)
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, exc.StackTrace);
        VsaiDB2Trace.FncData(28, 1, exc.StackTrace);
      }
      return null;
    }
    /// <summary>
    /// Only the create and modify action flags set up the property locks; any other flag leaves
    /// them as they are. A null flag throws, and the exception is only traced.
    /// </summary>
    public override void EnableDisableProperties_Initialize()
    {
      try
      {
        if (m_trigger.ActionFlag.Equals (ServerCore.ACTION_FLAG.CREATE.ToString()))
        {
          this.EnableDisableProperties_Create();
        }
        else if (m_trigger.ActionFlag.Equals (ServerCore.ACTION_FLAG.ALTER.ToString()))
        {
          this.EnableDisableProperties_Alter();
        }
      }
      catch(Exception exc)
      {
        if (VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError)
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, exc.StackTrace);
        VsaiDB2Trace.FncData(29, 1, exc.StackTrace);
      }
    }
    
    public override void EnableDisableProperties()
    {
      try
      {
        // A trigger that is being modified keeps the locks set when it was opened, so nothing here
        // is recalculated for it.
        if (m_trigger.ActionFlag.Equals (ServerCore.ACTION_FLAG.ALTER.ToString()))
        {
          return;
        }

        // All four reference fields are locked first, and the branches below unlock only those
        // that fit the chosen time, frequency, mode and event. Leaving out this reset would keep a
        // field open after the user switches to a kind of trigger that cannot use it.
        PropertyCommands["OldRowRef"].ReadOnly = true;
        PropertyCommands["NewRowRef"].ReadOnly = true;
        PropertyCommands["OldTableRef"].ReadOnly = true;
        PropertyCommands["NewTableRef"].ReadOnly = true;        
        PropertyCommands["TriggerFrequency"].ReadOnly = false;


        // Only an UPDATE trigger on a table shows the column section; an INSERT or DELETE trigger,
        // and any trigger in the view designer, keeps it hidden.
        if (TriggerEvent != null && TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()) && designer.Equals("TABLE"))
        {
          ColumnsSectionVisible = true;       
        }
        else
        {
          ColumnsSectionVisible = false;
        }


        // A BEFORE trigger also forces the frequency to each row and locks it, which overrides the
        // unlock made just above.
        if (TriggerTime != null && TriggerTime.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_BEFORE").Trim()))
        {
          enableDisableProperties_BeforeTrigger();      
        }


        // AFTER and INSTEAD OF take the same path. For each row, DB2SQL opens row and table
        // references and DB2ROW is handled like a BEFORE trigger with row references only. For
        // each statement, only table references open. When frequency or mode is null, or matches
        // none of these, all four fields stay locked.
        if (TriggerTime != null)
        {       
          if (TriggerTime.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_AFTER").Trim()) || 
                        TriggerTime.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_INSTEADOF").Trim()))
          {
            if (TriggerFrequency != null)
            {
              if (TriggerFrequency.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW").Trim()))
              {
                if (TriggerMode != null && TriggerMode.Equals(Trigger.TRIGGER_MODE.DB2SQL.ToString()))
                {
                  enableDisableProperties_After_EachRow_Trigger();
                }
                if (TriggerMode != null && TriggerMode.Equals(Trigger.TRIGGER_MODE.DB2ROW.ToString()))
                {
                  enableDisableProperties_BeforeTrigger();                 
                }
              }
              else if (TriggerFrequency.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_STMT").Trim()))
              {
                enableDisableProperties_After_EachSt_Trigger();                
              }
            }
          }
        }
        // Any reference field still locked after the branches is blanked, so a value typed under
        // an earlier choice is not kept in the trigger once that choice changes.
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
        if ( PropertyCommands["OldTableRef"].ReadOnly)
        {
          OldTableRef = "";
        }

        // When there is only one frequency choice, as in the view designer, the field is added
        // again as read only so the user cannot pick anything else.
        if (triggerFrequencyList == null || triggerFrequencyList.Length == 1)  //  make this SELECT ONE, if there is only one choice
        {
          PropertyCommands.Add(new PropertyCommand("TriggerFrequency", true, true));
        }
      }
      catch(Exception exc)
      {
        if (VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError)
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, exc.StackTrace);
        VsaiDB2Trace.FncData(30, 1, exc.StackTrace);
      }
    }

    /// <summary>
    /// Works for BEFORE triggers and for AFTER or INSTEAD OF triggers that are each row in mode
    /// DB2ROW. It opens only row references, chosen by event: new for INSERT, old for DELETE, both
    /// for UPDATE. It never unlocks the frequency field or a table reference.
    /// </summary>
    private void enableDisableProperties_BeforeTrigger()
    {
      try
      {
        TriggerFrequency = CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW").Trim();
        PropertyCommands["TriggerFrequency"].ReadOnly = true;

        if (TriggerEvent != null)
        {
          if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()))
          {
         
            PropertyCommands["NewRowRef"].ReadOnly = false;      
          }
          else if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE").Trim()))
          {
          
            PropertyCommands["OldRowRef"].ReadOnly = false;
          }
          else if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
          {
            
            PropertyCommands["OldRowRef"].ReadOnly = false;
            PropertyCommands["NewRowRef"].ReadOnly = false;
          }
        }
      }
      catch(Exception exc)
      {
        if (VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError)
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, exc.StackTrace);
        VsaiDB2Trace.FncData(31, 1, exc.StackTrace);
      }
    }

    /// <summary>
    /// Works for AFTER or INSTEAD OF triggers that are each row in mode DB2SQL. Each event opens both
    /// its row and its table reference: new for INSERT, old for DELETE, all four for UPDATE.
    /// </summary>
    private void enableDisableProperties_After_EachRow_Trigger()
    {
      try
      {
        if (TriggerEvent != null)
        {
          if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()))
          {         
            PropertyCommands["NewRowRef"].ReadOnly = false;
            PropertyCommands["NewTableRef"].ReadOnly = false;
          }
          else if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE").Trim()))
          {
            
            PropertyCommands["OldRowRef"].ReadOnly = false;
            PropertyCommands["OldTableRef"].ReadOnly = false;
          }
          else if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
          {
            
            PropertyCommands["NewRowRef"].ReadOnly = false;
            PropertyCommands["NewTableRef"].ReadOnly = false;
            PropertyCommands["OldRowRef"].ReadOnly = false;
            PropertyCommands["OldTableRef"].ReadOnly = false;
          }
        }
      }
      catch(Exception exc)
      {
        if (VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError)
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, exc.StackTrace);
        VsaiDB2Trace.FncData(32, 1, exc.StackTrace);
      }
    }

    /// <summary>
    /// For each statement triggers only table references apply, so row references stay locked: new
    /// table for INSERT, old table for DELETE, both for UPDATE.
    /// </summary>
    private void enableDisableProperties_After_EachSt_Trigger()
    {
      try
      {
        if (TriggerEvent != null)
        {
          if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()))
          {                   
            PropertyCommands["NewTableRef"].ReadOnly = false;                       
          }
          else if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE").Trim()))
          {                  
            PropertyCommands["OldTableRef"].ReadOnly = false;                       
          }
          else if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
          {            
            PropertyCommands["OldTableRef"].ReadOnly = false;
            PropertyCommands["NewTableRef"].ReadOnly = false;            
          }
        }
      }
      catch(Exception exc)
      {
        if (VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError)
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, exc.StackTrace);
        VsaiDB2Trace.FncData(33, 1, exc.StackTrace);
      }
    }
    /// <summary>
    /// Sets the first lock state of each property for a new trigger. Time and mode are locked when
    /// their list holds at most one choice. Frequency always starts locked, and
    /// EnableDisableProperties reopens it when that applies. The new table reference is locked in
    /// the table designer but open in the view designer.
    /// </summary>
    public override void EnableDisableProperties_Create()
    {
      try
      {
        SQLEditorReadOnly = false;
        ColumnsSectionVisible = false;
        NameInGridReadOnly = false;
        PropertyCommands.Add(new PropertyCommand("Name", true, false));
        PropertyCommands.Add(new PropertyCommand("SchemaName", true, false));
        if (triggerTimeList == null || triggerTimeList.Length == 1)  //  make this SELECT ONE, if there is only one choice
        {
          PropertyCommands.Add(new PropertyCommand("TriggerTime", true, true));
        }
        else
        {
          PropertyCommands.Add(new PropertyCommand("TriggerTime", true, false));
        }
        PropertyCommands.Add(new PropertyCommand("TriggerEvent", true, false));
        PropertyCommands.Add(new PropertyCommand("TriggerFrequency", true, true));
        if (triggerModeList == null || triggerModeList.Length == 1)  //  make this SELECT ONE, if there is only one choice
        {
          PropertyCommands.Add(new PropertyCommand("TriggerMode", true, true));
        }
        else
        {
          PropertyCommands.Add(new PropertyCommand("TriggerMode", true, false));
        }
        PropertyCommands.Add(new PropertyCommand("OldRowRef", true, true));
        PropertyCommands.Add(new PropertyCommand("NewRowRef", true, false));
        PropertyCommands.Add(new PropertyCommand("OldTableRef", true, true));
        if(designer.Equals("TABLE"))
          PropertyCommands.Add(new PropertyCommand("NewTableRef", true, true));
        else
          PropertyCommands.Add(new PropertyCommand("NewTableRef", true, false));
        PropertyCommands.Add(new PropertyCommand("CreationTime", false, true));
        PropertyCommands.Add(new PropertyCommand("Definer", false, true));
        PropertyCommands.Add(new PropertyCommand("Qualifier", false, true));
      }
      catch(Exception exc)
      {
        if (VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError)
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, exc.StackTrace);
        VsaiDB2Trace.FncData(34, 1, exc.StackTrace);
      }
    }

    #endregion
  }
}
