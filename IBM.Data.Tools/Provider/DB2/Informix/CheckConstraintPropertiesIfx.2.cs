/*
 * Wraps a chkConst model object so a property grid can edit a check constraint's name, enforcement
 * flag, comment and expression. Every property reads and writes straight through to the wrapped
 * m_chkConst. Blank input is turned into null, and the name and expression are passed through
 * StringUtilities.formatUpperCase. The object is either created fresh with a generated name or
 * attached to an existing chkConst. AddPropertyCommands then registers one PropertyCommand per
 * settable property.
 */
using System;
using System.ComponentModel;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
 public class CheckConstraintPropertiesIfx:CheckConstraintProperties
 {
  //To Hook up to the actual chkConst
  protected chkConst m_chkConst;
  protected static int m_Num;
  /// <summary>
  /// Constructor for a new check constraint.
  /// </summary>
  public CheckConstraintPropertiesIfx()
  {
   //For a new chk const, get a unused name to prompt 
   //user a good name to work with
   m_chkConst = new chkConst();

   // The default name is built by UIUtilities.GetANewName from the localized DEFAULT_CHKC_NAME
   // string, so a new constraint starts with a name rather than null.
   string defaultName = UIUtilities.GetANewName(CNLS.loadString("DEFAULT_CHKC_NAME"));
   m_chkConst.Name = defaultName;
  }

  /// <summary>Constructor</summary>
  public CheckConstraintPropertiesIfx(chkConst cc)
  {
   // Every later property edit on this wrapper is applied to the chkConst passed in here.
   m_chkConst = cc;
  }

  /// <summary>
  /// in current chk const, to indicate whether trusted or not
  /// </summary>
  private void SetIsChkTrue()
  {
  }

  #region Implementation of ContainedObject
  ///<summary/>
  [Browsable(false)]
  public override IConstraint ContainedObject
  {
   get
   {
    return m_chkConst;
   }
   set
   {
    // The cast throws InvalidCastException when the value is not a chkConst or a type derived from
    // it, so only chkConst instances can be attached.
    m_chkConst = (chkConst)value;
   }
  }
  #endregion

  #region Implementation of Name
  ///<summary/>
  [DisplayName("CHK_CONST_NAME")]
  [Description("CHK_CONST_NAME_Desc")]
  [Category("CHK_CONST_GENERAL")]
  [Editor(typeof(String), typeof(String))]
  public override string Name
  {
   get
   {
    return m_chkConst.Name;
   }

   set
   {
    // Null, empty or whitespace-only input clears the name to null, so "  " becomes null; any
    // other value is stored after StringUtilities.formatUpperCase.
    if ((value != null) && (value.Trim().Length > 0))
     m_chkConst.Name = db2vcmui.nongui.utilities.StringUtilities.formatUpperCase(value);
    else
     m_chkConst.Name = null;
   }
  }
  #endregion

  #region Implementation of EnforceForInsertsAndUpdates
  ///<summary/>
  [TypeConverter(typeof(bool))]
  [DisplayName("CHK_CONST_ENFORCE")]
  [Description("CHK_CONST_ENFORCE_Desc")]
  [Category("CHK_CONST_GENERAL")]
  [Browsable(false)]
  public override bool EnforceForInsertsAndUpdates
  {
   get 
   {
    return m_chkConst.EnforceForInsertsAndUpdates;
   }
   set 
   {
    m_chkConst.EnforceForInsertsAndUpdates = value;
   }
  }
  #endregion

  #region Implementation of Comment
  ///<summary/>
  [DisplayName("CHK_CONST_COMMENT")]
  [Description("CHK_CONST_COMMENT_Desc")]
  [Category("CHK_CONST_GENERAL")]
  [Browsable(false)]
  [Editor(typeof(String), typeof(String))]
  public override string Comment
  {
   get
   {
    return m_chkConst.Comment;
   }
   set
   {
    // Unlike Name and Expression, a non-blank comment is stored exactly as typed, with no case
    // formatting; blank input still becomes null.
    if (value != null && value.Trim().Length > 0)
     m_chkConst.Comment = value;
    else
     m_chkConst.Comment = null;
   }
  }
  #endregion

  #region Implementation of Expression
  ///<summary>Indicates the expression</summary>
  [DisplayName("CHK_CONST_EXPRESSION")]
  [Description("CHK_CONST_EXPRESSION_Desc")]
  [Category("CHK_CONST_GENERAL")]
  [Browsable(false)]
  [ReadOnly(true)]
  [Editor(typeof(String), typeof(String))]
  public override string Expression
  {
   get
   {
    return m_chkConst.Expression;
   }
   set
   {
    if (value != null && value.Trim().Length > 0)
     m_chkConst.Expression = db2vcmui.nongui.utilities.StringUtilities.formatUpperCase(value);
    else
     m_chkConst.Expression = null;
   }
  }
  #endregion

  #region Implementation of AddPropertyCommands
  /// <summary>
  /// Add supported commands. All settable properties must have a PropertyCommand instance in the
  /// PropertyCommands property.
  /// </summary>
  public override void AddPropertyCommands()
  {
    // Any exception while registering commands is swallowed, so a failure part way through leaves
    // PropertyCommands only partly filled.
    try
    {
      // Base property and collection edit commands
      PropertyCommands.Add(new PropertyCommand("Name", true, false));
      PropertyCommands.Add(new PropertyCommand("EnforceForInsertsAndUpdates", true, false));
      PropertyCommands.Add(new PropertyCommand("Expression", true, false));
      // Comment is the only property registered with false as its first flag, unlike the other
      // three.
      PropertyCommands.Add(new PropertyCommand("Comment", false, false));
    }
    catch (Exception)
    {
    }
  }
  #endregion
 }
}
