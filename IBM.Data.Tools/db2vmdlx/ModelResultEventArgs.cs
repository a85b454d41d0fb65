/*
 * What the model hands its listeners when a server task's result has been merged into the cache:
 * the result XML and the object it is about, set once in the constructor.
 */
using System;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vmdlx
{
	public class ModelResultEventArgs : EventArgs
	{
		public ModelResultEventArgs(string xmlResult, string owner, string uniqueName, ObjectType objectType, string connName, DbPlatformName platformName)
		{
			this.XmlResult = xmlResult;
			this.Owner = owner;
			this.UniqueName = uniqueName;
			this.ObjectType = objectType;
			this.ConnName = connName;
			this.PlatformName = platformName;
		}

		public readonly string XmlResult;
		public readonly string Owner;
		public readonly string UniqueName;
		public readonly ObjectType ObjectType;
		public readonly string ConnName;
		public readonly DbPlatformName PlatformName;
	}
}
