/*
 * Hides Comment from the property grid through Browsable(false) but keeps the base's behaviour of
 * reading and writing the comment on m_chkConst.
 */
using System;
using System.ComponentModel;

using IBM.Data.Tools.Property;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Summary description for CheckConstraintPropertiesI.
	/// </summary>
	public class CheckConstraintPropertiesI : CheckConstraintPropertiesDB2
	{
		/// <summary>
		/// The implicit base call creates a new constraint with a generated default name.
		/// </summary>
		public CheckConstraintPropertiesI()
		{
		}

		public CheckConstraintPropertiesI(CheckConstraint cc)
			: base(cc)
		{
		}

		[Editor(typeof(string), typeof(string))]
		[Category("CHK_CONST_GENERAL")]
		[Browsable(false)]
		[DisplayName("CHK_CONST_COMMENT")]
		[Description("CHK_CONST_COMMENT_Desc")]
		public override string Comment
		{
			get
			{
				return m_chkConst.Comment;
			}

			set
			{
				// Whitespace-only text becomes null; other text is stored untrimmed.
				if (value == null || value.Trim().Length == 0)
					m_chkConst.Comment = null;
				else
					m_chkConst.Comment = value;
			}
		}
	}
}
