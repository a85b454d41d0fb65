/*
 * Keeps the editable properties of a check constraint on top of the shared base class and stores a
 * blank or whitespace-only comment as null. The object passed to the second constructor becomes
 * the one whose fields are edited.
 */
using System;
using System.ComponentModel;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// Summary description for CheckConstraintPropertiesI.
	/// </summary>
	public class CheckConstraintPropertiesI :CheckConstraintPropertiesDB2
	{
		public CheckConstraintPropertiesI() :base()
		{}
		public CheckConstraintPropertiesI(IBM.Data.Tools.BravoZa.IBMCheckConstraint cc): base(cc)
		{}
		#region Common properties
		[
		Category("CHK_CONST_GENERAL"),
		Browsable(false),
		Editor(typeof(System.String), typeof(System.String)),
		Description("CHK_CONST_COMMENT_Desc"),
		DisplayName("CHK_CONST_COMMENT")
		] 
		public override System.String Comment 
		{ 
			get { return m_chkConst.Comment; }
			set
			{	
				// Whitespace-only text such as "   " is stored as null, so an empty comment stays
				// empty however it was typed.
				if (value == null || value.Trim().Length == 0)
					m_chkConst.Comment = null;
				else
					m_chkConst.Comment=value;
			}
		}
		#endregion

	}
}
