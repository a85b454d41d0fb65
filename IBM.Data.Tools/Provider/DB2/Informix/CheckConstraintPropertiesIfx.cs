using System;
using System.ComponentModel;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
  /// <summary>
  /// Check constraint properties
  /// </summary>
  public class CheckConstraintPropertiesIfx : CheckConstraintProperties
    {

        // These are the values that are basically
        // the local screen caching. When Update is called
        // these will be used to update the actual client,data connection etc

        protected CheckConstraint m_chkConst;
        protected static int m_Num;

        public CheckConstraintPropertiesIfx()
        {
            CheckConstraint newChkConst = new CheckConstraint();
            m_chkConst = newChkConst;
            // Each new constraint starts with a generated default name, so the grid never shows an
            // unnamed object.
            m_chkConst.Name = UIUtilities.GetANewName(CNLS.loadString("DEFAULT_CHKC_NAME"));
        }

        /// <summary>
        /// Create a new instance based on the client model object. 
        /// This call will be mostly used to get the properties of an existing check constraint
        /// Here data will be passed in.
        /// </summary>
        /// <param name="cc">The client model object</param>
        public CheckConstraintPropertiesIfx(CheckConstraint cc)
        {
            m_chkConst = cc;
        }

        void setDefaults()
        {
        }
        #region Grid properties

        /// <summary>
        /// [Browsable(false)] method override since it is overriden
        /// </summary>
        [Browsable(false)]
        public override IConstraint ContainedObject
        {
            get
            {
                return m_chkConst;
            }
            set
            {
                // The cast throws InvalidCastException if the value is any IConstraint other than
                // a CheckConstraint.
                m_chkConst = (CheckConstraint)value;
            }
        }

        /// <summary>
        /// Check Constraint Name
        /// </summary>
        [Description("CHK_CONST_NAME_Desc")]
        [DisplayName("CHK_CONST_NAME")]
        [Category("CHK_CONST_GENERAL")]
        [Editor(typeof(System.String), typeof(System.String))]
        public override string Name
        {
            get {
                return m_chkConst.Name; }
            set
            {
                string name=value;
                // Empty or all-blank input is stored as null rather than as an empty or whitespace
                // name. Any other input is normalised by FormatUserIdentifier.
                if (name == null || name.Trim().Length == 0)
                    m_chkConst.Name = null;
                else
                    m_chkConst.Name = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(name);
                    
            }
        }
        // This property is not applicable, we are using static named constraint

        [Description("CHK_CONST_ENFORCE_Desc")]
        [TypeConverterAttribute(typeof(System.Boolean))]
        [DisplayName("CHK_CONST_ENFORCE")]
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

        /// <summary>
        /// Check Constraint Comment
        /// </summary>
        [Browsable(false)]
        [Description("CHK_CONST_COMMENT_Desc")]
        [DisplayName("CHK_CONST_COMMENT")]
        [Category("CHK_CONST_GENERAL")]
        [Editor(typeof(System.String), typeof(System.String))]
        public override string Comment
        {
            get
            {
                return m_chkConst.Comment;
            }
            set
            {
                // Blank comments are stored as null. Non-blank text is kept exactly as typed,
                // unlike Name and Expression.
                if (value == null || value.Trim().Length == 0)
                    m_chkConst.Comment = null;
                else
                    m_chkConst.Comment = value;
            }
        }

        /// <summary>
        /// Check Constraint Expression
        /// </summary>
        [DisplayName("CHK_CONST_EXPRESSION")]
        [Editor(typeof(System.String), typeof(System.String))]
        [Category("CHK_CONST_GENERAL")]
        [ReadOnly(true)]
        [Browsable(false)]
        [Description("CHK_CONST_EXPRESSION_Desc")]
        public override string Expression
        {
            get
            {
                return m_chkConst.Expression;
            }
            set
            {
                // Blank expressions become null. Any other text is passed through
                // FormatUserIdentifier just like a name.
                if (value == null || value.Trim().Length == 0)
                    m_chkConst.Expression = null;
                else
                    m_chkConst.Expression = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
                
            }
        }

        public override void AddPropertyCommands()
        {
            // Any exception is swallowed, so a failure part way through leaves only the commands
            // added before it.
            try
            {
                PropertyCommands.Add(new PropertyCommand("Name", true, false));
                PropertyCommands.Add(new PropertyCommand("EnforceForInsertsAndUpdates", true, false));
                PropertyCommands.Add(new PropertyCommand("Expression", true, false));
                PropertyCommands.Add(new PropertyCommand("Comment", false, false));
            }
            catch (Exception) {
            }
        }
        #endregion
    }
}
