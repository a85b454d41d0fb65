using System ;
using System.Xml ;
using System.Reflection ;
using System.Collections ;
using IBM.Data.Tools.db2vcxml ;
using IBM.Data.Tools.Property ;
using IBM.Data.Tools.Utilities.Common ;
using IBM.Data.Tools.Provider.Common ;

namespace IBM.Data.Tools.BravoZa
{
  /// <summary>
  /// Summary description for Trigger.
  /// </summary>
  public class Trigger : ServerCore, ITrigger
  {
    #region private members
    protected string m_triggerTime;
    protected string m_triggerEvent;
    protected string m_triggerFrequency;
    protected string m_triggerMode;
    protected string m_triggerText;
    protected string m_triggerCondition;

    protected string m_trigCode;

    protected string m_oldRowRef;
    protected string m_newRowRef;
    protected string m_oldTableRef;
    protected string m_newTableRef;

    protected DateTime m_creationTime;

    protected string m_definer;
    protected string m_qualifier;
    protected string m_parentSchemaName;
    protected string m_parentName;

    /// <summary>
    /// Keyed by column key; Clone copies each entry that is a Core by cloning it.
    /// </summary>
    protected SortedList m_triggerColumns ; 
 
    #endregion private members

    #region class variables
    public const string TRIGGER_BEFORE = "BEFORE";
    public const string TRIGGER_AFTER = "AFTER";
    public const string TRIGGER_INSTEAD_OF = "INSTEAD OF";
    public const string TRIGGER_FOREACHROW = "FOR EACH ROW";
    public const string TRIGGER_FORSTMT = "FOR EACH STATEMENT";

    /// <summary>
    /// TRIGGER_EVENTLIST variables
    /// </summary>
    [Obfuscation(Feature="renaming", Exclude=true, ApplyToMembers=true)]
    public enum TRIGGER_EVENTLIST
    {
      INSERT,
      UPDATE,
      DELETE,
      SELECT
    } 

    /// <summary>
    /// TRIGGER_MODE variables
    /// </summary>
    [Obfuscation(Feature="renaming", Exclude=true, ApplyToMembers=true)]
    public enum TRIGGER_MODE
    {
      DB2SQL,
      DB2ROW
    } 
    #endregion
    #region class constructor
    public Trigger()
    {
      m_triggerColumns=new SortedList();
    }
    #endregion

    #region properties
    public string TriggerTime
    {
      get{ return m_triggerTime;}
      set{ m_triggerTime=value;}
    }	
    public string TriggerEvent
    {
      get{ return m_triggerEvent;}
      set{ m_triggerEvent=value;}
    }	
    public string TriggerFrequency
    {
      get{ return m_triggerFrequency;}
      set{ m_triggerFrequency=value;}
    }	
    public string TriggerMode
    {
      get{ return m_triggerMode;}
      set{ m_triggerMode=value;}
    }	
    public string TriggerText
    {
      get{ return m_triggerText;}
      set{ m_triggerText=value;}
    }
    public string TriggerCondition
    {
      get{ return m_triggerCondition;}
      set{ m_triggerCondition=value;}
    }
    public string OldRowRef
    {
      get{ return m_oldRowRef;}
      set{ m_oldRowRef=value;}
    }
    public string NewRowRef
    {
      get{ return m_newRowRef;}
      set{ m_newRowRef=value;}
    }
    public string OldTableRef
    {
      get{ return m_oldTableRef;}
      set{ m_oldTableRef=value;}
    }
    public string NewTableRef
    {
      get{ return m_newTableRef;}
      set{ m_newTableRef=value;}
    }
    public DateTime CreationTime
    {
      get{ return m_creationTime;}
      set{ m_creationTime=value;}
    }
    public string Definer
    {
      get{ return m_definer;}
      set{ m_definer=value;}
    }
    public string Qualifier
    {
      get{ return m_qualifier;}
      set{ m_qualifier=value;}
    }
    public string ParentSchemaName
    {
      get{ return m_parentSchemaName;}
      set{ m_parentSchemaName=value;}
    }
    public string ParentName
    {
      get{ return m_parentName;}
      set{ m_parentName=value;}
    }
    public SortedList TriggerColumns
    {
      get{ return m_triggerColumns;}
      set{ m_triggerColumns=value;}
    }
    public string TriggerCode
    {
      get{ return m_trigCode;}
      set{ m_trigCode=value;}
    }
    #endregion
    #region Class functions
    /// <summary>
    /// Every element is optional; absent or blank elements leave the property unchanged. Any
    /// exception is traced and swallowed, so the object may be only partly filled.
    /// </summary>
    public void SetXML(XmlNode tNode, Core.DesignerOpenMode mode)
    {
      if (tNode==null)
        return;
      
      string st = "";
      try
      {
        XmlNode trigNameNode = tNode.SelectSingleNode("TRIGNAME");
        if (trigNameNode != null && trigNameNode.InnerXml.Trim().Length != 0)
        {
          // The name keeps its surrounding whitespace; the other identifiers go through the
          // trimming formatter.
          Name = SQLIdentifierFormatter.FormatModelIdentifierNoTrim(trigNameNode.InnerXml);
        }
        trigNameNode = tNode.SelectSingleNode("TRIGSCHEMA");
        if (trigNameNode != null && trigNameNode.InnerXml.Trim().Length != 0)
        {
          SchemaName = SQLIdentifierFormatter.FormatModelIdentifier(trigNameNode.InnerXml);
        }
        trigNameNode = tNode.SelectSingleNode("DEFINER");
        if (trigNameNode != null && trigNameNode.InnerXml.Trim().Length != 0)
        {
          Definer = SQLIdentifierFormatter.FormatModelIdentifier(trigNameNode.InnerXml);
        }
        trigNameNode = tNode.SelectSingleNode("QUALIFIER");
        if (trigNameNode != null && trigNameNode.InnerXml.Trim().Length != 0)
        {
          Qualifier = SQLIdentifierFormatter.FormatModelIdentifier(trigNameNode.InnerXml);
        }
        trigNameNode = tNode.SelectSingleNode("TRIGTIME");
        if (trigNameNode != null)
        {
          // Both the one-letter catalog codes and the full keywords are accepted. Any other value
          // leaves TriggerTime unchanged.
          if (trigNameNode.InnerXml.ToUpperInvariant().Equals("B") || 
            trigNameNode.InnerXml.ToUpperInvariant().Equals(TRIGGER_BEFORE)
            )
          {
            TriggerTime = CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_BEFORE");
          }
          else if (trigNameNode.InnerXml.ToUpperInvariant().Equals("A") || 
            trigNameNode.InnerXml.ToUpperInvariant().Equals(TRIGGER_AFTER)
            )
          {
            TriggerTime = CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_AFTER");
          }
          else if (trigNameNode.InnerXml.ToUpperInvariant().Equals("I"))
          {
            TriggerTime = CNLS.loadString("TRIG_VIEW_TRIGGER_TIME_INSTEADOF");
          }
        }
        trigNameNode = tNode.SelectSingleNode("TRIGEVENT");
        if (trigNameNode != null)
        {
          // No branch maps SELECT, though TRIGGER_EVENTLIST lists it, so such events leave
          // TriggerEvent unset.
          if (trigNameNode.InnerXml.ToUpperInvariant().Equals("I") || trigNameNode.InnerXml.ToUpperInvariant().Equals("INSERT"))
          {
            TriggerEvent = CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT");
          }
          else if (trigNameNode.InnerXml.ToUpperInvariant().Equals("U") || trigNameNode.InnerXml.ToUpperInvariant().Equals("UPDATE"))
          {
            TriggerEvent = CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE");
          }
          else if (trigNameNode.InnerXml.ToUpperInvariant().Equals("D") || trigNameNode.InnerXml.ToUpperInvariant().Equals("DELETE"))
          {
            TriggerEvent = CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE");
          }
        }
        trigNameNode = tNode.SelectSingleNode("GRANULARITY");
        if (trigNameNode != null)
        { 
          if (trigNameNode.InnerXml.ToUpperInvariant().Equals("S") || trigNameNode.InnerXml.ToUpperInvariant().Equals("STATEMENT"))
          {
            TriggerFrequency = CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_STMT");
          }
          else if (trigNameNode.InnerXml.ToUpperInvariant().Equals("R") || trigNameNode.InnerXml.ToUpperInvariant().Equals("ROW"))
          {
            TriggerFrequency = CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW");
          }
        }
        trigNameNode = tNode.SelectSingleNode("TRIGMODE");
        // Any non-blank mode other than DB2ROW is stored as DB2SQL.
        if (trigNameNode != null && trigNameNode.InnerXml.Trim().Length != 0)
        {
          TriggerMode = TRIGGER_MODE.DB2SQL.ToString();
          if (trigNameNode.InnerXml.ToUpperInvariant().Equals("DB2ROW"))
          {
            TriggerMode = TRIGGER_MODE.DB2ROW.ToString();
          }
        }
        // Reset so a reload does not append a second WHEN clause to an earlier text.
        TriggerText="";
        trigNameNode = tNode.SelectSingleNode("CONDITION");
        if (trigNameNode != null && !trigNameNode.InnerXml.Trim().Equals(""))
        {
          TriggerText += "When (" + trigNameNode.InnerXml + " )";
        }
        trigNameNode = tNode.SelectSingleNode("TEXT");
        if (trigNameNode != null)
        {
          // st is empty here, so this is a plain assignment.
          st+=trigNameNode.InnerXml ;
          
          // Fixed 40478 - IF USER HAS COPIED AND PASTED ANY SPECIAL CHARACTER INTO THE RESULT BOX IT CAUSES A PROBLEM WHEN REOPENING IN THE PPE
          UIUtilities.CleanupSpecialChars(ref st);
          // THE COMPLETE TRIGGER TEXT OVERWRITES THE CONDITION; THE TEXT ITSELF IS NOT VALIDATED HERE
          TriggerText = st ;
        }
        trigNameNode = tNode.SelectSingleNode("REMARKS");
        if (trigNameNode != null && trigNameNode.InnerXml.Trim().Length != 0)
        {
          st=trigNameNode.InnerXml ;
          UIUtilities.CleanupSpecialChars(ref st);
          Comment = st ;
        }
        trigNameNode = tNode.SelectSingleNode("CREATE_TIME");
        // DateTime.TryParse uses the current culture; an empty value or one it cannot parse
        // leaves the creation time unset, and the elements after this one are still read.
        DateTime creationTime;
        if (trigNameNode != null && DateTime.TryParse(trigNameNode.InnerXml, out creationTime))
        {
          CreationTime = creationTime;
        }
        trigNameNode = tNode.SelectSingleNode("OLDROW");
        if (trigNameNode != null && trigNameNode.InnerXml.Trim().Length != 0)
        {
          st=trigNameNode.InnerXml ;
          UIUtilities.CleanupSpecialChars(ref st);
          OldRowRef=st ;
        }
        trigNameNode = tNode.SelectSingleNode("NEWROW");
        if (trigNameNode != null && trigNameNode.InnerXml.Trim().Length != 0)
        {
          st=trigNameNode.InnerXml ;
          UIUtilities.CleanupSpecialChars(ref st);
          NewRowRef = st ;
        }
        trigNameNode = tNode.SelectSingleNode("OLDTABLE");
        if (trigNameNode != null && trigNameNode.InnerXml.Trim().Length != 0)
        {
          st=trigNameNode.InnerXml ;
          UIUtilities.CleanupSpecialChars(ref st);
          OldTableRef = st;
        }
        trigNameNode = tNode.SelectSingleNode("NEWTABLE");
        if (trigNameNode != null && trigNameNode.InnerXml.Trim().Length != 0)
        {
          st=trigNameNode.InnerXml ;
          UIUtilities.CleanupSpecialChars(ref st);
          NewTableRef = st ;
        }
        // In create mode the loaded trigger is marked with no pending action.
        if (mode.Equals(Core.DesignerOpenMode.DESIGNER_CREATE))
        { 
          ActionFlag=ServerCore.ACTION_FLAG.NONE.ToString();
        }
      }
      catch(Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UI).TraceError,ex.StackTrace);
        VsaiDB2Trace.FncData(427, 1, ex.StackTrace);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.UI).TraceInfo);
    }
		

    /// <summary>
    /// Returns null if the base clone is not a Trigger. Any failure while copying columns is
    /// traced, and the partly filled clone is still returned.
    /// </summary>
    public override Core Clone()
    {
      Trigger newTrig = null;
      try
      {
        newTrig = base.Clone() as Trigger;	  	  
        IEnumerator en1 = this.TriggerColumns.Keys.GetEnumerator() ;
        while(en1.MoveNext())
        {
          Core col = TriggerColumns[en1.Current] as Core ;
          if (col != null)
          {
            Core clonedCol = col.Clone();
            // Assumes the base clone gives the copy its own empty column list; a shared list would
            // make Add throw on a duplicate key.
            newTrig.TriggerColumns.Add(en1.Current, clonedCol) ;
          }
        }
      }
      catch (Exception ex)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UI).TraceError,ex.StackTrace);
        VsaiDB2Trace.FncData(426, 1, ex.StackTrace);
      }
      return newTrig ;
    }
    public override int ExecuteCreateObject(string sql)
    {
      // Create reaches the connection through the grandparent; alter, drop and the property-sheet
      // methods use the direct parent as the DataConn.
      return ((DataConn)((ServerCore)this.Parent).Parent).VsConnInst.TriggerObjectProvider.ExecuteCreateObject(this, sql) ;
    }
    public override int ExecuteAlterObject(IServerCore newDbObject, string sql)
    {
      return ((DataConn)this.Parent).VsConnInst.TriggerObjectProvider.ExecuteAlterObject(this,(ITrigger)newDbObject, sql) ;
    }
    public override int ExecuteDropObject(string sql)
    {
      return ((DataConn)this.Parent).VsConnInst.TriggerObjectProvider.ExecuteDropObject(this, sql) ;
    }
    #endregion

    #region property sheet functions
    public override UIPropertyClass GetUIColumnPropertyInst()
    {
      return ((DataConn)this.Parent).VsConnInst.TriggerObjectProvider.UIParamPropertiesInst ;
    }
    /// <summary>
    /// The provider builds the instance and this returns it, so the provider is assumed to hold the
    /// property instance it last created.
    /// </summary>
    public override UIPropertyClass CreateUIParamPropertyInst()
    {
      ((DataConn)this.Parent).VsConnInst.TriggerObjectProvider.CreateUIParamPropertyInst() ;
      return ((DataConn)this.Parent).VsConnInst.TriggerObjectProvider.UIParamPropertiesInst ;
    }
    public override UIPropertyClass InitializeUIParamPropertyInst()
    {
      ((DataConn)this.Parent).VsConnInst.TriggerObjectProvider.InitializeUIParamPropertyInst(this) ;
      return ((DataConn)this.Parent).VsConnInst.TriggerObjectProvider.UIParamPropertiesInst ;
    }
    #endregion		
  }
}
