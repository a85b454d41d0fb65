/*
 * Exposes a check constraint's name, enforcement flag, comment and expression as property-grid
 * properties, each reading and writing straight through to the single af object held in
 * m_chkConst. The parameterless constructor creates a new af and gives it a generated default
 * name; the other constructor adopts an existing one, and ContainedObject lets the owner replace
 * it later. The string setters turn null or whitespace-only input into null instead of storing it.
 * AddPropertyCommands registers the four properties by name with the base class.
 */
using System;
using System.ComponentModel;
using IBM.Data.Tools.Utilities.Common;
using
IBM.Data.Tools.Property;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcnui;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// PropertiesDB2 for Check Constraint
	/// This class inherits from CheckConstraintProperties.
	/// </summary>
	public class CheckConstraintPropertiesDB2 : CheckConstraintProperties
	{		
		protected IBM.Data.Tools.BravoZa.af m_chkConst = null;
		protected static int m_Num=0;
	
		private void validateName()
		{
		}

		public CheckConstraintPropertiesDB2()
		{	
			m_chkConst = new IBM.Data.Tools.BravoZa.af();
			m_chkConst.Name = UIUtilities.GetANewName(CNLS.loadString("DEFAULT_CHKC_NAME"));
		}

		/// <summary>
		/// No default name is assigned here; cc keeps whatever name it already has.
		/// </summary>
		public CheckConstraintPropertiesDB2(IBM.Data.Tools.BravoZa.af cc)
		{	
			this.m_chkConst = cc;
		}
	
		[Browsable(false)]
		public override IBM.Data.Tools.BravoZa.IConstraint ContainedObject
		{
			get
			{
				return m_chkConst;
			}
			// The cast throws InvalidCastException when value is an IConstraint that is not an af,
			// while a null value is stored as null.
			set
			{
				m_chkConst = (IBM.Data.Tools.BravoZa.af)value;
			}
		}

		[Description("CHK_CONST_NAME_Desc"),
		Editor(typeof(string), typeof(string)),
		Category("CHK_CONST_GENERAL"),		
		DisplayName("CHK_CONST_NAME")]
		public override string Name
		{
			get
			{			
				return m_chkConst.Name;
			}			
			set
			{			
				// The test trims first, so whitespace-only input such as "   " also clears the
				// name; any other input is stored untrimmed after passing through a.c.
				if (value == null || value.Trim().Length == 0)
					m_chkConst.Name = null; //in case the length is zero, we will set m_chkConst.Name to null
				else
					m_chkConst.Name = IBM.Data.Tools.db2vcmui.nongui.utilities.a.c(value);
			}
		}

		/// <summary>
		/// determines whether the constraint is searched or enforced for new inserts and updates
		/// </summary>
		[Browsable(false),
		Category("CHK_CONST_GENERAL"),
		TypeConverter(typeof(bool)),		
		DisplayName("CHK_CONST_ENFORCE"),
		Description("CHK_CONST_ENFORCE_Desc")]
		public override bool EnforceForInsertsAndUpdates
		{
			get
			{			
				return m_chkConst.a();
			}
			set
			{			
					m_chkConst.a(value);				
			}
		}

		/// <summary>
		/// User comments
		/// </summary>
		[Category("CHK_CONST_GENERAL"),
		Editor(typeof(string), typeof(string)),
		Description("CHK_CONST_COMMENT_Desc"),       
		DisplayName("CHK_CONST_COMMENT")]
		public override string Comment
		{
			get
			{			
				return m_chkConst.Comment;
			}			
			set
			{			
				// As with Name, whitespace-only text counts as empty, but a non-blank comment is
				// stored exactly as typed, with no a.c step.
				if (value == null || value.Trim().Length == 0)
					m_chkConst.Comment = null; //in case the length is zero, we will set m_chkConst.Comment to null
				else
					m_chkConst.Comment = value;					
			}
		}

		/// <summary>
		/// search condition contains the expression for the Check Constraint
		/// </summary>
		[Description("CHK_CONST_EXPRESSION_Desc"),
		Category("CHK_CONST_GENERAL"),
		DisplayName("CHK_CONST_EXPRESSION"),
		Browsable(false),
		ReadOnly(true),
		Editor(typeof(string), typeof(string))]
		public override string Expression
		{
			get
			{			
				return m_chkConst.c();
			}			
			set
			{			
				// Blank input clears the expression through a(null); non-blank input goes through
				// a.c before a(...) stores it.
				if (value == null || value.Trim().Length == 0)
					m_chkConst.a(null); //in case the length is zero, we will set the expression to null
				else
					m_chkConst.a(IBM.Data.Tools.db2vcmui.nongui.utilities.a.c(value));					
			}
		}

		public override void AddPropertyCommands()
		{
			// Any exception is discarded, so a failure keeps the commands already added and skips
			// the rest.
			try
			{
				// Each command is keyed by a string equal to one of this class's property names.
				base.PropertyCommands.Add(new PropertyCommand("Name", true, false));
				base.PropertyCommands.Add(new PropertyCommand("EnforceForInsertsAndUpdates", true, false));
				base.PropertyCommands.Add(new PropertyCommand("Expression", true, false));
				base.PropertyCommands.Add(new PropertyCommand("Comment", true, false));
			}
			catch (Exception){}
		}
	}
}
