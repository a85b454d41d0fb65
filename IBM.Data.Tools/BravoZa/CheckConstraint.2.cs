/*
 * Models a check constraint: a name, a check expression, an enabled switch, a list position and
 * the DDL fragment that declares it. Create, alter, drop and property-sheet requests go through
 * the parent, cast to DataConn, to its connection's ConstraintsObjectProvider. An instance
 * therefore needs a DataConn parent before any of those calls. Like every ServerObject, it starts
 * flagged CREATE.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Property;

namespace IBM.Data.Tools.BravoZa
{
  public class CheckConstraint : ServerObject, IConstraint
  {

    #region DATA MEMBERS 
    protected string CheckExpression = null;
    protected bool Enabled = true;

    private int m_iPos = 0;
    /// <summary>
    /// Shared by all instances and only ever incremented, so each new constraint gets the next
    /// default name: the third one built in the process is CONSTRAINT_3.
    /// </summary>
    private static int m_iTabidx = 0;
    protected string Definition = null;
    #endregion

    public CheckConstraint()
    {
      CheckConstraint.m_iTabidx += 1;
      Name = "CONSTRAINT_" + IBM.Data.Tools.BravoZa.CheckConstraint.m_iTabidx.ToString();
      m_iPos = 0;
    }

    #region ACCESSORS
    public string GetCheckExpression()
    {
      return CheckExpression;
    }

    /// <summary>
    /// Null, empty and whitespace-only input all clear the expression to null; anything else is
    /// stored decorated.
    /// </summary>
    public void SetCheckExpression(string value)
    {
      if ((value == null) || (value.Trim().Length == 0))
      {
        CheckExpression = null;
      }
      else
      {
        CheckExpression = IBM.Data.Tools.db2vcmui.nongui.utilities.SqlPatternBuilder.DecoratedString(value);
      }
    }

    /// <summary>
    /// Hides rather than overrides ServerObject.GetDependencies. A call through a ServerObject
    /// reference still throws NotSupportedException, while a call through a CheckConstraint reports
    /// Enabled.
    /// </summary>
    public new bool GetDependencies()
    {
      return Enabled;
    }

    public void SetEnabled(bool value)
    {
      Enabled = value;
    }

    int IConstraint.PositionProp
    {
      get
      {
        return m_iPos;
      }
      set
      {
        m_iPos = value;
      }
    }

    public string GetDefinition()
    {
      return Definition;
    }

    public void SetDefinition(string value)
    {
      Definition = value;
    }
    #endregion

    #region METHODS
    /// <summary>
    /// Returns null for a disabled constraint. Otherwise, with Name CONSTRAINT_3 and stored
    /// expression SALARY &gt; 0, the result is a line break, a tab, then CONSTRAINT CONSTRAINT_3
    /// CHECK (SALARY &gt; 0).
    /// </summary>
    public string BuildConstraintSql()
    {
      string chkExpr = null;
      if (Enabled == true)
      {
        chkExpr = "\r\n\tCONSTRAINT " + Name + " CHECK (" + GetCheckExpression() + ")";
      }

      return chkExpr;
    }
    #endregion

    #region OVERRIDE METHODS
    public override int ExecuteCreateObject(string strActionFlag)
    {
      return ((DataConn)base.Parent).VsConnInst.ConstraintsObjectProvider.ExecuteCreateObject(this, strActionFlag);
    }

    public override int ExecuteAlterObject(IServerCore p_alterObject, string curr_container_str)
    {
      return ((DataConn)base.Parent).VsConnInst.ConstraintsObjectProvider.ExecuteAlterObject(this, (IConstraint)p_alterObject, curr_container_str);
    }

    public override int ExecuteDropObject(string strActionFlag)
    {
      return ((DataConn)base.Parent).VsConnInst.ConstraintsObjectProvider.ExecuteDropObject(this, strActionFlag);
    }

    public override UIPropertyClass GetUIColumnPropertyInst()
    {
      return ((DataConn)base.Parent).VsConnInst.ConstraintsObjectProvider.UIParamPropertiesInst;
    }

    /// <summary>
    /// The provider must build its property object first; the method then returns the instance the
    /// provider holds.
    /// </summary>
    public override UIPropertyClass CreateUIParamPropertyInst()
    {
      ((DataConn)base.Parent).VsConnInst.ConstraintsObjectProvider.CreateUIParamPropertyInst();
      return ((DataConn)base.Parent).VsConnInst.ConstraintsObjectProvider.UIParamPropertiesInst;
    }

    public override UIPropertyClass InitializeUIParamPropertyInst()
    {

      ((DataConn)base.Parent).VsConnInst.ConstraintsObjectProvider.InitializeUIParamPropertyInst(this);

      return ((DataConn)base.Parent).VsConnInst.ConstraintsObjectProvider.UIParamPropertiesInst;
    }

    /// <summary>
    /// Makes a shallow copy. No constructor runs, so the name counter isn't advanced, and the copy
    /// shares the privilege and column lists with the original.
    /// </summary>
    public override Core Clone()
    {
      return base.MemberwiseClone() as Core;
    }
    #endregion
  }
}
