using System;
using System.Xml.Serialization;

using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.BravoZa
{
	using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

	/// <summary>
    /// constraint
	/// </summary>
    public class CheckConstraint : ServerCore, IConstraint
	{
        /// <summary>
		/// constraint defn
		/// </summary>
        protected String m_expression;

        /// <summary>
        /// The default of 0 is set again in the constructor, so every new constraint starts at
        /// position 0.
        /// </summary>
        private int Position = 0;
        
        public int PositionProp
        {
            get { return Position; }
            set { Position = value; }
        }

        /// <summary>
        /// Shared by all instances and only ever incremented, so generated names keep counting
        /// across designers, for example the third constraint made in a session is CONSTRAINT_3. It
        /// is not thread-safe.
        /// </summary>
        private static int m_id;

        /// <summary>
        /// original constraint name
        /// </summary>
        protected String m_originalName;

        public String OriginalName
        {
            get { return m_originalName; }
            set { m_originalName = value; }
        }

        /// <summary>
        /// check constraints
        /// </summary>
        protected bool m_enforceForInsertsAndUpdates = true;

        static CheckConstraint(){}

        /// <summary>
        /// constructor
        /// </summary>            
        public CheckConstraint()
        {
            // The name is assigned on construction, so a constraint read back from XML gets a
            // fresh counter value first and is then overwritten by the stored name.
            ++CheckConstraint.m_id;
            Name = "CONSTRAINT_" + CheckConstraint.m_id;
            Position = 0;
        }

        [System.Xml.Serialization.XmlElement(DataType="string")]
        public String Expression
		{
			get{return m_expression;}
            set
            {
                // Blank or whitespace-only input is stored as null, which makes GetConstraintCode
                // emit an empty CHECK ().
                if (value == null || value.Trim().Length == 0)
                {
                    m_expression = null;
                }
                else
                {
                    m_expression = Utilities.FormatUserIdentifier(value);
                }
            }
		}

        [System.Xml.Serialization.XmlElement(DataType = "bool")]
        public bool EnforceForInsertsAndUpdates
		{
			get{return m_enforceForInsertsAndUpdates;}
            set { m_enforceForInsertsAndUpdates = value; }
		}

		/// <summary>
		/// genCheckConstraints
		/// </summary>
		public String GetConstraintCode() 
		{	
			String constraintSql = null;  
			if (this.m_enforceForInsertsAndUpdates)
			{
				constraintSql = "\r\n\tCONSTRAINT " + this.Name + " CHECK (" + this.Expression + ")";
			}
			
			return constraintSql;
		}

        /// <summary>
        /// These overrides assume Parent is a DataConn; any other parent throws
        /// InvalidCastException.
        /// </summary>
        public override int ExecuteCreateObject(String sql)
        {
            return ((DataConn)Parent).VsConnInst.ConstraintsObjectProvider.ExecuteCreateObject(this, sql);
        }


        public override int ExecuteAlterObject(
            IServerCore newDbObject,
             String sql)
        {
            return ((DataConn)Parent).VsConnInst.ConstraintsObjectProvider.ExecuteAlterObject(this, (IConstraint)newDbObject, sql);
        }


        public override int ExecuteDropObject(
            String sql)
        {
            return ((DataConn)Parent).VsConnInst.ConstraintsObjectProvider.ExecuteDropObject(this, sql);            
        }

        override public IBM.Data.Tools.Property.UIPropertyClass GetUIColumnPropertyInst()
        {
            return ((DataConn)Parent).VsConnInst.ConstraintsObjectProvider.UIParamPropertiesInst;
        }


        //specific parameterlayout view
        override public IBM.Data.Tools.Property.UIPropertyClass CreateUIParamPropertyInst()
        {						
            ((DataConn)Parent).VsConnInst.ConstraintsObjectProvider.CreateUIParamPropertyInst();
            return ((DataConn)Parent).VsConnInst.ConstraintsObjectProvider.UIParamPropertiesInst;
        }

        override public IBM.Data.Tools.Property.UIPropertyClass InitializeUIParamPropertyInst()
        {            
            ((DataConn)Parent).VsConnInst.ConstraintsObjectProvider.InitializeUIParamPropertyInst(this);
            return ((DataConn)Parent).VsConnInst.ConstraintsObjectProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Shallow copy: string fields are shared, and the base privilege and role lists are shared
        /// by reference with the original.
        /// </summary>
        public override Core Clone()
        {
            return base.MemberwiseClone() as Core;
        }
	}
}
