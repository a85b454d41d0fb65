/*
 * Represents a primary key whose create, alter and drop operations are carried out by the
 * primary-key provider of the owning connection. Every method reaches that provider through
 * Parent, so Parent must be a DataConn or the cast throws. The UI property methods differ only in
 * what they do to the provider's UIParamPropertiesInst before returning it.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.BravoZa
{
	public class PrimaryKey : TableObject, IPrimaryKey
	{
		/// <summary>
		/// Starts true, so a new key is enabled until this is set otherwise.
		/// </summary>
		protected bool      enabledFlag=true;

		public PrimaryKey()
		: base()
		{
		}

		//if enforceallowed
		public bool Enabled
		{
			get {return enabledFlag;}
			set	{enabledFlag = value;}
		}

		//Goes back to DataConn and there calls the provider with "Create"
		public override int Create(string commandText)
		{
			// Returns whatever integer the provider's create call gives, passing this key and the
			// SQL text through unchanged.
			return ((VSProviderObjectBase<IPrimaryKey>)((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider).ExecuteCreateObject((IPrimaryKey)this, commandText);
		}
		
		//Goes back to DataConn and there calls the provider with "Alter"
		public override int Alter(IServerCore serverCoreObject, string newName)
		{
			// The server-side object is cast to IPrimaryKey, so any other IServerCore here throws
			// an InvalidCastException.
			return ((VSProviderObjectBase<IPrimaryKey>)((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider).ExecuteAlterObject((IPrimaryKey)this, (IPrimaryKey)serverCoreObject, newName);
		}		

		//Goes back to DataConn and there calls the provider with "Drop"
		public override int Drop(string commandText)
		{
			return ((VSProviderObjectBase<IPrimaryKey>)((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider).ExecuteDropObject((IPrimaryKey)this, commandText);
		}

		//Return a reference to the UI Property Class
		public override IBM.Data.Tools.Property.UIPropertyClass ProcessTriggerActions()
		{
			// Returns the existing instance without creating or resetting it, unlike the two
			// methods below.
			return((VSDbProviderObjectBase)((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider).UIParamPropertiesInst;
		}

		// Call create here and then return the ref
		public override IBM.Data.Tools.Property.UIPropertyClass GetDependencies()
		{
			((VSDbProviderObjectBase)((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider).CreateUIParamPropertyInst();
			// The instance is created first, so the returned reference is the one just made.
			return((VSDbProviderObjectBase)((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider).UIParamPropertiesInst;
		}

		// return the reference to the UI Property Class wiped out and ready for configuration
		public override IBM.Data.Tools.Property.UIPropertyClass InitUIProperties()
		{

			((VSDbProviderObjectBase)((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider).InitializeUIParamPropertyInst( (IServerCore)this );

			// The instance is first initialised from this key, then returned for configuration.
			return((VSDbProviderObjectBase)((DataConn)Parent).VsConnInst.PrimaryKeysObjectProvider).UIParamPropertiesInst;
		}

	}
}
