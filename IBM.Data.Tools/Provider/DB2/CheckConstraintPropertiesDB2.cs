using System;
using System.ComponentModel;

using IBM.Data.Tools.Property;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Summary description for CheckConstraintPropertiesDB2.
	/// </summary>
	public class CheckConstraintPropertiesDB2 : CheckConstraintProperties
	{
		protected CheckConstraint m_chkConst;
		protected static int m_Num = 0;

		/// <summary>
		/// A new constraint gets a generated default name so it never starts out unnamed.
		/// </summary>
		public CheckConstraintPropertiesDB2()
		{
			m_chkConst = new CheckConstraint();
			m_chkConst.Name = UIUtilities.GetANewName(CNLS.loadString("DEFAULT_CHKC_NAME"));
		}

		/// <summary>
		/// The given constraint is wrapped, not copied, so edits made through these properties
		/// change cc itself.
		/// </summary>
		public CheckConstraintPropertiesDB2(CheckConstraint cc)
		{
			m_chkConst = cc;
		}

		/// <summary>
		/// set the default properties
		/// </summary>
		private void setDefaults()
		{
		}

		[Browsable(false)]
		public override IConstraint ContainedObject
		{
			get
			{
				return m_chkConst;
			}
			set
			{ 
				m_chkConst = (CheckConstraint) value;
			}
		}

		[Editor(typeof(string), typeof(string))]
		[Category("CHK_CONST_GENERAL")]
		[DisplayName("CHK_CONST_NAME")]
		[Description("CHK_CONST_NAME_Desc")]
		public override string Name
		{
			get
			{
				return m_chkConst.Name;
			}

			set
			{
				// Blank or whitespace-only input stores null rather than an empty name, which
				// GetConstraintCode then reports as a missing name.
				if (value == null || value.Trim().Length == 0)
						m_chkConst.Name = null;
				else
					m_chkConst.Name = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);	
			}
		}
		
		[Browsable(false)]
		[Category("CHK_CONST_GENERAL")]
		[DisplayName("CHK_CONST_ENFORCE")]
		[Description("CHK_CONST_ENFORCE_Desc")]
		[TypeConverter(typeof(System.Boolean))]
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

		[Editor(typeof(string), typeof(string))]
		[Category("CHK_CONST_GENERAL")]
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
				// Whitespace-only comments are stored as null; GetComments calls Trim on Comment,
				// so a null stored here can reach that call.
				if (value == null || value.Trim().Length == 0)
					m_chkConst.Comment = null;
				else
					m_chkConst.Comment = value;
			}
		}

		[ReadOnly(true)]
		[Browsable(false)]
		[Category("CHK_CONST_GENERAL")]
		[DisplayName("CHK_CONST_EXPRESSION")]
		[Editor(typeof(string), typeof(string))]
		[Description("CHK_CONST_EXPRESSION_Desc")]
		public override string Expression
		{
			get{
				return m_chkConst.Expression;
			}

			set{
				// The expression goes through the same identifier formatting as the name before it
				// is stored.
				if (value == null || value.Trim().Length == 0)
					m_chkConst.Expression = null;
				else
					m_chkConst.Expression = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
			}
		}
		
		public override void AddPropertyCommands()
		{
			// Any failure while registering the commands is swallowed, so a partial command list
			// is possible.
			try
			{
				PropertyCommands.Add(new PropertyCommand("Name", true, false));
				PropertyCommands.Add(new PropertyCommand("EnforceForInsertsAndUpdates", true, false));
				PropertyCommands.Add(new PropertyCommand("Expression", true, false));
				PropertyCommands.Add(new PropertyCommand("Comment", true, false));
			}
			catch(Exception)
			{}
		}
	}
}
