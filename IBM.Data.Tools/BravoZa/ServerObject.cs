/*
 * Base design object for server-side database objects. It carries a schema name, an action flag
 * naming the pending CREATE, ALTER, DROP, REORDER or NONE operation, a privilege list and a column
 * list. New instances start flagged CREATE. The execute, property and designer hooks all throw
 * NotSupportedException here, so each concrete type must override the ones it is used with.
 * IsDirty adds a text comparison on top of the base check, and ResetCreatePrivileges clears CREATE
 * flags on privilege rows and removes other rows whose GetDependencies reports true.
 */
using IBM.Data.Tools.Utilities.Common;
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.BravoZa
{
  [GuidAttribute("82389006-35BA-427a-8236-90A885467FE4")]
  public class ServerObject : Core, IServerCore
  {     
    #region ENUMS
    /// <summary>
    /// The flag is stored as the enum name string (for example "CREATE") rather than the enum
    /// value, so comparisons elsewhere are string comparisons against ToString().
    /// </summary>
    public enum ACTION_FLAG
    {
      ALTER,
      CREATE,
      DROP,
      REORDER,
      NONE
    }
    #endregion

    #region DATA MEMBERS
    /// <summary>
    /// These are public, writable static strings, so an assignment anywhere changes them for every
    /// instance.
    /// </summary>
    public static string FirstObjectGuid = "660CCF19-FB6B-41ab-8EE3-65F76B3F31BF";
    public static string SecondObjectGuid = "D7C2005F-5BD7-4d2d-9186-225EB75A5132";
    public static string ThirdObjectGuid = "B7420DCC-8CB7-4364-8187-47840CB8E8EC";
    public static string FourthObjectGuid = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70";
    public static string FifthObjectGuid = "68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D";
    public static string SixthObjectGuid = "B1ED73B1-6094-4355-9071-4E175046CA11";

    /// <summary>
    /// Every trace switch lookup in this class uses this one component value.
    /// </summary>
    private const VSComponent TraceComponent = (VSComponent)4;

    protected string SchemaNameValue = null;
    /// <summary>
    /// Holds an ACTION_FLAG name; both constructors set it to "CREATE" through initializeMembers.
    /// </summary>
    protected string ActionFlagValue = null;
    private System.Collections.Generic.List<IPrivilege> m_listOfPrivileges = null;
    private System.Collections.ArrayList m_listOfCols = null;
    #endregion

    #region CONSTRUCTOR
    /// <summary>
    /// Both constructors allocate empty privilege and column lists, so GetEntries returns a
    /// non-null list until SetEntries is given null.
    /// </summary>
    public ServerObject()
      : base()
    {
      initializeMembers();
      m_listOfPrivileges = new System.Collections.Generic.List<IPrivilege>();
      m_listOfCols = new System.Collections.ArrayList();
    }

    public ServerObject(Core parentCore)
      : base(parentCore)
    {
      initializeMembers();
      m_listOfPrivileges = new System.Collections.Generic.List<IPrivilege>();
      m_listOfCols = new System.Collections.ArrayList();
    }

    private void initializeMembers()
    {
      this.ActionFlagValue = ACTION_FLAG.CREATE.ToString();
    }
    #endregion

    #region ACCESSORS
    /// <summary>
    /// Explicit interface members such as this one are reachable only through an IServerCore
    /// reference, not through a ServerObject variable.
    /// </summary>
    System.Collections.Generic.List<IPrivilege> IServerCore.ListOfPrivileges
    {
      get { return m_listOfPrivileges; }
      set { m_listOfPrivileges = value; }
    }

    public System.Collections.ArrayList GetEntries()
    {
      return m_listOfCols;
    }

    /// <summary>
    /// Stores the caller's list itself rather than a copy, so later changes to that list show up
    /// here.
    /// </summary>
    public void SetEntries(System.Collections.ArrayList p_cols)
    {
      m_listOfCols = p_cols;
    }

    string IServerCore.SchemaName
    {
      get
      {
        return SchemaNameValue;
      }
      set
      {
        // The value is stored in decorated form, and the getter returns that decorated value, not
        // the raw input.
        SchemaNameValue = IBM.Data.Tools.db2vcmui.nongui.utilities.SqlPatternBuilder.DecoratedString(value);
      }
    }
    #endregion

    #region METHODS
    /// <summary>
    /// Returns false for a null comparand and true when the base check finds a difference.
    /// Otherwise it compares both objects' toString() results, so two objects with equal text count
    /// as clean.
    /// </summary>
    public override bool IsDirty(Core other_core)
    {
      if (other_core == null) return false;
      ServerObject other = other_core as ServerObject;

      if (base.IsDirty(other_core))
        return true;
      if (other.toString().Equals(this.toString()) == true)
        return false;
      return true;
    }
    #endregion

    #region IServerCore Members
    string IServerCore.ActionFlag
    {
      get
      {
        return ActionFlagValue;
      }
      set
      {
        ActionFlagValue = value;
      }
    }

    /// <summary>
    /// These hooks throw here; concrete types such as CheckConstraint override them to forward to
    /// the connection's provider.
    /// </summary>
    public virtual int ExecuteCreateObject(string p_containerStr)
    {
      throw new System.NotSupportedException();
    }

    public virtual int ExecuteAlterObject(IServerCore p_alterObject, string p_containerStr)
    {
      throw new System.NotSupportedException();
    }

    public virtual int ExecuteDropObject(string p_containerStr)
    {
      throw new System.NotSupportedException();
    }

    public virtual Property.UIPropertyClass GetUIPropertyInst()
    {
      throw new System.NotSupportedException();
    }

    public virtual Property.UIPropertyClass GetUIColumnPropertyInst()
    {
      throw new System.NotSupportedException();
    }

    public virtual Property.UIPropertyClass CreateUIParamPropertyInst()
    {
      throw new System.NotSupportedException();
    }

    public virtual Property.UIPropertyClass InitializeUIParamPropertyInst()
    {
      throw new System.NotSupportedException();
    }

    public virtual System.Collections.ArrayList GetDependencies()
    {
      throw new System.NotSupportedException();
    }

    public virtual void PrepareObject(string p_action)
    {
      throw new System.NotSupportedException();
    }

    public virtual void OpenDesigner(string p_action, Core.DesignerOpenMode p_mode)
    {
      throw new System.NotSupportedException();
    }

    /// <summary>
    /// Example: take rows flagged CREATE, DROP and ALTER, where only the DROP row's GetDependencies
    /// is true. The CREATE row turns to NONE, the DROP row is removed and the ALTER row is left
    /// untouched.
    /// </summary>
    public void ResetCreatePrivileges()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(TraceComponent).TraceInfo);
      try
      {
        System.Collections.Generic.List<IPrivilege> rows = this.get_privs();
        if (rows != null)
        {
          // Iterating a ToArray snapshot lets the loop remove rows from the live list without
          // breaking the enumeration.
          foreach (Privilege row in rows.ToArray())
          {
            if (row.GetActionFlag().Equals(ACTION_FLAG.CREATE.ToString()))
            {              
              row.SetActionFlag(ACTION_FLAG.NONE.ToString());
              continue;
            }
            else
              if (row.GetDependencies() == true)
              {                
                rows.Remove(row);                
              }
          } // process row    
        }//if

      }
      catch (System.Exception e)
      {
        // Exceptions are only traced, not rethrown, so rows handled before a failure keep their
        // changes; the exit trace still runs.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(TraceComponent).TraceError, e.StackTrace);
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(TraceComponent).TraceInfo);
    }
    #endregion

  }

}
