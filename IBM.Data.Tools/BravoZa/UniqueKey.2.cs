/*
 * Represents a uniqueness constraint on a table and hands all database work to the
 * UniqueKeysObjectProvider of the DataConn that is its Parent. Create, alter and drop pass this
 * object (and, for alter, the source object) to the provider and return its integer result. The
 * property methods return the provider's shared UIParamPropertiesInst after creating or
 * initializing it. Parent must be a DataConn with a connection instance, since nothing here checks
 * for null.
 */
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;

namespace IBM.Data.Tools.BravoZa
{
	public class UniqueKey : TableObject, IUniqueKey
	{
		#region private variables
		protected string objectName = null;
		/// <summary>
		/// New constraints start active.
		/// </summary>
		protected bool isActive = true;
		#endregion

		public UniqueKey() : base()
		{
		}

		#region properties
		#region ObjectName
		public string ObjectName
		{
			get
			{
				return this.objectName;
			}
			set
			{
				this.objectName = value;
			}
		}
		#endregion

		#region IsActive
		public bool IsActive
		{
			get
			{
				return this.isActive;
			}
			set
			{
				this.isActive = value;
			}
		}
		#endregion
		#endregion

		#region Create/Alter/Drop

		#region ExecuteCreateObject(string optionString)
		/// <summary>
		/// To Add To the Catalog.
		/// </summary>
		public int ExecuteCreateObject(string optionString)
		{
			return ((VSProviderObjectBase<IUniqueKey>)((DataConn)this.Parent).VsConnInst.UniqueKeysObjectProvider).ExecuteCreateObject((IUniqueKey)(object)this, optionString);
		}
		#endregion

		#region ExecuteAlterObject(IServerCore source, string optionString)
		/// <summary>
		/// The source must also implement IUniqueKey; otherwise the cast throws before the provider
		/// is called.
		/// </summary>
		public int ExecuteAlterObject(IServerCore source, string optionString)
		{
			return ((VSProviderObjectBase<IUniqueKey>)((DataConn)this.Parent).VsConnInst.UniqueKeysObjectProvider).ExecuteAlterObject((IUniqueKey)(object)this, (IUniqueKey)(object)source, optionString);
		}
		#endregion

		#region ExecuteDropObject(string optionString)
		public int ExecuteDropObject(string optionString)
		{
			return ((VSProviderObjectBase<IUniqueKey>)((DataConn)this.Parent).VsConnInst.UniqueKeysObjectProvider).ExecuteDropObject((IUniqueKey)(object)this, optionString);
		}
		#endregion
		#endregion

		#region Property

		#region UIPropertyClass ProcessTriggerActions()
		/// <summary>
		/// Returns the provider's current property instance without rebuilding it. GetDependencies
		/// and InitParamProperties are the calls here that refresh that instance.
		/// </summary>
		public override UIPropertyClass ProcessTriggerActions()
		{
			return ((VSDbProviderObjectBase)((DataConn)this.Parent).VsConnInst.UniqueKeysObjectProvider).UIParamPropertiesInst;
		}
		#endregion

		#region UIPropertyClass GetDependencies()
		/// <summary>
		/// Asks the provider to create a new property instance, then returns that instance.
		/// </summary>
		public override UIPropertyClass GetDependencies()
		{
			((VSDbProviderObjectBase)((DataConn)this.Parent).VsConnInst.UniqueKeysObjectProvider).CreateUIParamPropertyInst();
			return ((VSDbProviderObjectBase)((DataConn)this.Parent).VsConnInst.UniqueKeysObjectProvider).UIParamPropertiesInst;
		}
		#endregion

		#region UIPropertyClass InitParamProperties()
		/// <summary>
		/// Fills the shared property instance from this object before returning it, so a later
		/// ProcessTriggerActions call returns these values.
		/// </summary>
		public override UIPropertyClass InitParamProperties()
		{
			((VSDbProviderObjectBase)((DataConn)this.Parent).VsConnInst.UniqueKeysObjectProvider).InitializeUIParamPropertyInst(this);
			return ((VSDbProviderObjectBase)((DataConn)this.Parent).VsConnInst.UniqueKeysObjectProvider).UIParamPropertiesInst;
		}
		#endregion
		#endregion
	}
}
