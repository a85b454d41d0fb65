/*
 * Exposes a check constraint's comment through a property that Browsable(false) hides from
 * property grids. The getter reads the comment of the wrapped m_chkConst, and the setter writes it
 * back, turning blank text into null.
 */
using System;
using System.ComponentModel;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// This class validates the check constaint properties through UI.
    /// </summary>
    public class CheckConstraintPropertiesZ : CheckConstraintPropertiesDB2
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CheckConstraintPropertiesZ() : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CheckConstraintPropertiesZ(CheckConstraint cc) : base(cc)
        {
        }

        /// <summary>
        /// Gets or Sets CheckConst property
        /// </summary>
        [Description("CHK_CONST_COMMENT_Desc")]
        [Editor(typeof(System.String), typeof(System.String))]
        [Browsable(false)]
        [DisplayName("CHK_CONST_COMMENT")]
        [Category("CHK_CONST_GENERAL")]
        public override string Comment
        {
            get
            {
                return this.m_chkConst.Comment;
            }
            set
            {
                // Null, empty or whitespace-only input such as "   " is stored as null, so a blank
                // entry clears the comment rather than saving spaces.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    this.m_chkConst.Comment = null;
                }
                else
                {
                    // Nonblank text is kept untrimmed, so " note " is stored with its spaces.
                    this.m_chkConst.Comment = value;
                }
            }
        }
    }
}
