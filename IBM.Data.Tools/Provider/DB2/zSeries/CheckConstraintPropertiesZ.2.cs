/*
 * Wraps a check constraint for the property grid so its SQL comment is read from and written to
 * the wrapped object, with blank text stored as null. The property is marked not browsable, so the
 * grid does not show it.
 */
using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// The property wrapper class of <see cref="CheckConstraint" />.
    /// Implements a concrete class of <see cref="CheckConstraintProperties" />
    /// for zSeries.
    /// </summary>
    public class CheckConstraintPropertiesZ : CheckConstraintPropertiesDB2
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CheckConstraintPropertiesZ() : base() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cc">Check Constraint object.</param>
        public CheckConstraintPropertiesZ(CheckConstraint cc) : base(cc) { }

        /// <summary>Returns or sets the SQL comment.</summary>
        /// <value>Returns the SQL comment (REMARKS).</value>
        [Category("CHK_CONST_GENERAL")]
        [Description("CHK_CONST_COMMENT_Desc")]
        [DisplayName("CHK_CONST_COMMENT")]
        [Browsable(false)]
        [Editor(typeof(string), typeof(string))]
        public override string Comment
        {
            // The value comes from the wrapped constraint each time it is read.
            get { return m_chkConst.Comment; }
            set
            {
                // Empty or whitespace-only input such as "   " is stored as null; any other text
                // is stored as typed, without trimming.
                if (value == null || value.Trim().Length == 0) m_chkConst.Comment = null;
                else m_chkConst.Comment = value;
            }
        }
    }
}
