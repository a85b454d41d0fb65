using System;
using System.Collections.Generic;

namespace IBM.Data.Tools.Provider.Common
{
	// The SQL scripts of a db2vscontrol's model objects: CREATE, ALTER and DROP statements, the
	// object's source and comments. Each object class writes them for its platform's SQL; the base
	// knows no object and writes none (null).
	public partial class VSProviderObjectBase<ObjectModelObject>
	{
		public virtual string GetCreateDDL(ObjectModelObject dbObject)
		{
			return null;
		}

		public virtual string GetAlterDDL(ObjectModelObject dbObject)
		{
			return null;
		}

		public virtual string GetAlterDDL(ObjectModelObject oldDbObject, ObjectModelObject newDbObject)
		{
			return null;
		}

		public virtual string GetDropDDL(ObjectModelObject dbObject)
		{
			return null;
		}

		public virtual string GetDropDDL(ObjectModelObject dbObject, string version)
		{
			return null;
		}

		/// <summary>The object's CREATE statement as shown in the script of the object.</summary>
		public virtual string GetSource(ObjectModelObject dbObject)
		{
			return null;
		}

		public virtual string GetSource(ObjectModelObject dbObject, string version)
		{
			return null;
		}

		public virtual string GetSource(ObjectModelObject dbObject, string version, bool isIDS)
		{
			return null;
		}

		/// <summary>The object's DROP statement as shown in the script of the object.</summary>
		public virtual string GetDropSource(ObjectModelObject dbObject)
		{
			return null;
		}

		public virtual string GetDropSource(ObjectModelObject dbObject, string version)
		{
			return null;
		}

		/// <summary>The COMMENT ON statements of the object.</summary>
		public virtual string GetComments(ObjectModelObject dbObject)
		{
			return null;
		}

		public virtual string GetComments(ObjectModelObject oldDbObject, ObjectModelObject newDbObject)
		{
			return null;
		}

		/// <summary>The statements for a list of the objects (e.g. a table's triggers or indexes).</summary>
		public virtual string GenerateCreateStatement(List<ObjectModelObject> listOfDbObjects)
		{
			return null;
		}

		public virtual string GenerateDropStatement(List<ObjectModelObject> listOfDbObjects)
		{
			return null;
		}

		public virtual string GenerateAlterStatement(List<ObjectModelObject> listOfDbObjects)
		{
			return null;
		}

		public virtual string GenerateAlterStatement(List<ObjectModelObject> listOfOldDbObjects, List<ObjectModelObject> listOfNewDbObjects)
		{
			return null;
		}

		/// <summary>The GRANT and REVOKE statements of a server object's privileges.</summary>
		public virtual string GetGrantRevokeStatement(List<ObjectModelObject> listOfDbObjects, IBM.Data.Tools.BravoZa.IServerCore serverCore)
		{
			return null;
		}

		public virtual string GetGrantRevokeStatement(List<ObjectModelObject> listOfOldDbObjects, List<ObjectModelObject> listOfNewDbObjects, IBM.Data.Tools.BravoZa.IServerCore serverCore)
		{
			return null;
		}
	}
}
