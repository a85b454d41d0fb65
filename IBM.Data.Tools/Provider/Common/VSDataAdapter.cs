/*
 * Pairs a DbDataAdapter with the VSProvider it belongs to. The public constructor rejects a null
 * for either; the protected parameterless one leaves both null for derived classes, and only the
 * provider can be replaced later.
 */
using System;
using System.Data.Common;
using  IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.Common
{
	//
	// Class VSDataAdapter
	//
	
	public class VSDataAdapter
	{
		//
		// Fields
		//		
		protected DbDataAdapter DbDataAdapter;
		private VSProvider vsProviderInst;


		//
		// Properties
		//

		public System.Data.Common.DbDataAdapter DbDataAdapterInst
		{
			get{return this.DbDataAdapter;}
		}

		public VSProvider VsProviderInst 
		{
			get {return this.vsProviderInst;}
			set {vsProviderInst = value;}
		}
	
		//
		// Constructors
		//

		public VSDataAdapter(DbDataAdapter dbDataAdapter, VSProvider vsProvider)
		{
			if (dbDataAdapter == null || vsProvider == null)
			{
				throw new System.ArgumentException("VSDataAdapter");
			}
			this.DbDataAdapter = dbDataAdapter;
			this.vsProviderInst = vsProvider;
		}
		

		protected VSDataAdapter()
		{
		}
	}
}
