namespace LandaNex
{
	#region WSUIActionTypes

	/// <summary>
	/// Web Service Deployment actions used by the 
	/// Web Service Deployment UI
	/// </summary>
	public enum WSUIActionTypes
	{
		/// <summary>
		/// Member order fixes the underlying values, starting at zero.
		/// </summary>
		DEPLOY,
		REPLACE,
		REMOVE,
		UPDATEPWD
	}
	#endregion
}
