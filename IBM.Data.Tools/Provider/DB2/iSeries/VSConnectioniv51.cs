/*
 * Sets up a connection for the V5.1 release of the iSeries server. InitializeConnection runs the
 * base initialization, then assigns a DataConnI tagged "AS" and "05.01.0000". SignUpFeatureList
 * takes the base feature list and marks schema renaming as supported.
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
	/// Class:	VSConnectionIv51 v1r0
	///	The file organization is:
	/// <code>
	///    Constructors    
	///    Class methods; processing; exceptions.   
	/// </code>
	///-------------------------------------------------------------------------
	/// <summary>
	/// Defines the iseries provider V5.1 connection implementation class.
	/// </summary>
	public class VSConnectionIv51 : VSConnectionI
	{  
		//---------------------------------------------------------------------
		// Constructors
		//--------------------------------------------------------------------  
		#region Constructors

		//--------------------------------------------------------------------------
		public VSConnectionIv51()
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
																									
            // Base initialization runs first, so the DataConn assigned next is the one left in
            // place when the call returns.
            base.InitializeConnection(vsProvider, dbConnection);

			DataConn = new DataConnI(this, "AS", "05.01.0000");
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.db2ProviderBase).TraceInfo);
        }
		public override void SignUpFeatureList()
		{

			base.SignUpFeatureList();
            // Added after the base list is built, so this setting wins over any value the base
            // gave RenameSchema.
            ListOfFeatures.SetFeature(ProviderFeature.RenameSchema, SupportEnum.SUPPORT);
		}

    }
}
