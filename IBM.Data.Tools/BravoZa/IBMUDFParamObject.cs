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
	[Guid("1960E961-FEC6-4fca-8E68-B69856F3E95B")]
    public class IBMUDFParamObject : IBMSPParamObject
	{
		public IBMUDFParamObject() : base()
		{			
		}

		public IBMUDFParamObject(string name) : base (name)
		{						
		}

		public IBMUDFParamObject(string name, string origin) 
										: base (name, origin)
		{			
		}

		public IBMUDFParamObject(XmlNode node) : base (node)
		{			
		}

        /// <summary>
        /// This is loaded once, when the class is first used, so the string is not looked up again
        /// afterwards.
        /// </summary>
        private static string DEFAULT_UDF_PARAM_MODE = CNLS.loadString("PARAM_TYPE_IN");

		#region Getters/Setters

        protected override string DefaultParameterMode
        {
            get { return DEFAULT_UDF_PARAM_MODE; }
        }
		#endregion
	}
}
