using System;
using System.Collections;
using System.Runtime.Serialization.Formatters;
using System.Xml;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary> 
	/// This class encompasses anything that has to do with the creation, 
	/// storage and running of the stored procedures. 
	/// @devdoc
	/// </summary>
    [Guid("54031927-70B9-4ba8-BE5E-0BA29FB78B5E")]
	public class IBMSPObject : StoredProcedure
	{		
		/// <summary> 
		/// This is the base constructor for stored procedures. 
		/// @devdoc
		/// </summary>
		public IBMSPObject() : base ()
		{
		}
		#region Public Methods

		/// <summary> 
		/// This is the constructor for the stored procedure. 
		/// @devdoc
		/// </summary>
		/// <param name="modelNodeToReadFrom">The XML modelNodeToReadFrom that encapsulates the stored 
		///                       procedure that will live in this object. </param>
		public IBMSPObject (XmlNode modelNodeToReadFrom, db2vcxml.ModelConn mc, FormatFlags formatFlags)
		{			
			// These fields must be set before internalInitialization, because it reads the
			// connection's platform and then parses the node.
			m_spNode = modelNodeToReadFrom;
			m_modelConn = mc;
			m_formatFlags = formatFlags;
			this.internalInitialization();			
		}

		#endregion

		# region Private Methods
		private void internalInitialization()
		{			
			this.PlatFormName = m_modelConn.PlatformName;			
			this.disectTheSpNode (m_spNode);			
		}
		#endregion

		#region Member variables
        private XmlNode m_spNode;
		private db2vcxml.ModelConn m_modelConn;
        private db2vcxml.DbPlatformName m_dbPlatformName;
        private FormatFlags m_formatFlags;
        /// <summary>
        /// This is a public field that starts as SP, so subclasses or callers can change the object
        /// type.
        /// </summary>
        public db2vcxml.ObjectType type = db2vcxml.ObjectType.SP;
        public ArrayList SQLStatements = new ArrayList();
		#endregion

		#region Getters/Setters
		public db2vcxml.DbPlatformName PlatFormName
		{
			get
			{
				return this.m_dbPlatformName;
			}

			set
			{
				this.m_dbPlatformName = value;
			}
		}
		#endregion

		#region Abstract method implementation of base
		/// <param name="spNode"></param>
		protected virtual void disectTheSpNode(XmlNode spNode)
		{
            //Zero out the ParamDecl first
            ParamDecl = null;

			//Tear apart the XML node to get the stored procedure elements
            // defined within
            Name = SQLIdentifierFormatter.FormatModelIdentifier(db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(
                spNode, "PROCNAME"), m_formatFlags);

            SchemaName = SQLIdentifierFormatter.FormatModelIdentifier(db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(
                spNode, "PROCSCHEMA"), m_formatFlags);

            SpecificName = SQLIdentifierFormatter.FormatModelIdentifier(db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(
                spNode, "SPECIFICNAME"), m_formatFlags);

            Comment = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(
                    spNode, "REMARKS");

            // If RESULT_SETS is missing or not a number, the parse fails quietly and NumResultSets
            // keeps its earlier value.
            String returnSetsveal = db2vcmui.nongui.utilities.Utilities.GetChildNodeToInt(spNode, "RESULT_SETS");
            try
            {
                NumResultSets = Int32.Parse (returnSetsveal);                
            }
            catch (Exception)
            {}

			//Parse each of the column sub-elements and create a
			// parameter for them
			XmlNode colNodes = spNode.SelectSingleNode ("COLUMNS");
			// With no COLUMNS element, ParamDecl stays null instead of becoming an empty string.
			if (colNodes == null)
				return;			
			XmlNodeList paramNodes = colNodes.SelectNodes ("COLUMN");
			int i = 0;
			SortedList vars = new SortedList ();
			foreach (XmlNode n in paramNodes)
			{									
				DB2Param param = new DB2Param (n);
				// A parameter whose name has already been seen is skipped, so only the first one
				// with that name is kept.
				if (vars.Contains (param.paramName))
				{						
					continue;
				}
				vars.Add (param.paramName, param);
				// The list key starts at 0, while paramOrderPosition starts at 1 because i has
				// already been incremented.
				ParamList.Add ((i++), param);
                //WARNING: a setter, so set the position BEFORE doing the below action!!
                param.paramOrderPosition = i;

				// Each declaration is followed by " , ". For example, "A INT , B INT , " is cut to
				// "A INT , B INT " further down.
				ParamDecl = ParamDecl + param.GetDB2ParamDecl (true, false) + " , ";
			}

			// A COLUMNS element with no COLUMN children leaves an empty declaration here.
			if (ParamDecl == null)
            {
				ParamDecl = "";
                return;
            }

            // Only the trailing ", " is removed, so one space is left at the end.
            ParamDecl = ParamDecl.Substring (0, ParamDecl.Length - 2);
		}
		#endregion
        /// <summary>
        /// This is just VB like property that has get/set for Procedure name
        /// </summary>
        public string SPName
        {
            get
            {
                return this.Name;
            }

            set
            {
                this.Name = value;
            }
        }
	}
}
