using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary> 
	/// This class encompasses anything that has to do with the creation, 
	/// storage and running of the stored procedures. 
	/// @devdoc
	/// </summary>
	[Guid("44409EF9-5981-4415-B4B1-6FE11BE9EC20")]
    public class IBMSPParamObject : DB2Param
	{
        public static void InitializeNameIDNumber()
        {
            // The counter is static and shared by every parameter object, and this restarts
            // generated names at 1.
            m_ID = 1;
        }

		public IBMSPParamObject()
		{			
			internalInitialization();
		}

		public IBMSPParamObject(string name) : base (name)
		{
			internalInitialization();
		}

		public IBMSPParamObject(string name, string origin) 
										: base (name, origin)
		{
			internalInitialization();
		}

		public IBMSPParamObject(XmlNode node) : base (node)
		{
			string loadedMode = paramMode;
			int loadedLength = this.paramLength;
			internalInitialization();
			// A mode or length the node gives is kept; a node without one takes the default.
			if (node != null && node.SelectSingleNode("PARM_MODE") != null)
				paramMode = loadedMode;
			if (node != null && node.SelectSingleNode("LENGTH") != null)
				this.paramLength = loadedLength;
		}

        public override string GetAParamName()
		{
			// For example, with "Param" and m_ID 3 this returns "PARAM3" and moves the counter to
			// 4.
			string retVal = this.DefaultParameterName + m_ID.ToString ();
			m_ID++;
			return retVal.ToUpperInvariant ();
		}

        private static int m_ID = 1;

        private bool m_promoteDtypeToAll;

		private void internalInitialization()
		{
            IsDtypePromotableToAll = false;
			// The mode is reset to IN and the length to 254; parameters read from XML keep
			// the values the XML gives.
			paramMode = CNLS.loadString("PARAM_TYPE_IN");
			this.paramLength = 254;
		}

		#region Getters/Setters
		public bool IsDtypePromotableToAll
		{
			get
			{
				return m_promoteDtypeToAll;
			}
			
			set
			{
				m_promoteDtypeToAll = value;
			}
		}
		#endregion
	}
}
