/*
 * Sets up a connection for the V5.2 release of the iSeries server. InitializeConnection runs the
 * base initialization, then assigns a DataConnI tagged "AS" and "05.02.0000". This class does not
 * override SignUpFeatureList, so its feature list is whatever VSConnectionI signs up. It does not
 * add RenameSchema itself as the V5.1 class does.
 */
using System.Data.Common;

using Microsoft.VisualStudio.Data;


using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Tasks;
using IBM.Data.Tools.Provider.DB2.zSeries;
namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// =========================================================================
	/// Class:	VSConnectionIv52 v1r0
	///	The file organization is:
	/// <code>
	///   Constructors    
	///   Class methods; processing; exceptions.   
	/// </code>
	///-------------------------------------------------------------------------
	/// <summary>
	/// Defines the iSeries provider V5.2 connection implementation class.
	/// </summary>
	public class VSConnectionIv52 : VSConnectionI
	{  
		//---------------------------------------------------------------------
		// Constructors
		//--------------------------------------------------------------------  
		#region Constructors

		//--------------------------------------------------------------------------
        public VSConnectionIv52()
		{
		}         

		#endregion ( Constructor)

		//-------------------------------------------------------------------------
		//  Class methods
		//------------------------------------------------------------------------
		/// <summary>
		/// Initializes the connecion object, its attributes and protected parameters.
		/// </summary>
		public override void InitializeConnection(VSProvider vsProvider, 
		                                          DbConnection dbConnection)
		{
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.db2ProviderBase).TraceInfo);

            base.InitializeConnection(vsProvider, dbConnection);

            // Assigned after base initialization so this release tag is the one the connection
            // keeps.
            DataConn = new DataConnI(this, "AS", "05.02.0000");
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.db2ProviderBase).TraceInfo);
        }
    }
}
