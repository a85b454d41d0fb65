using System;
using System.Collections;
using System.Data;
using System.Data.Common;

using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Property;

namespace IBM.Data.Tools.Provider.Common
{
  // The catalog commands and tasks of a db2vscontrol. Each platform's object class (LUW, z/OS,
  // iSeries, IDS, U2) overrides the ones its catalog answers; the base has no catalog, so its
  // commands and tasks are null and its actions do nothing.
  public partial class VSDbProviderObjectBase
  {
    #region Catalog commands
    /// <summary>The command that lists the objects of this folder.</summary>
    public virtual VSCommand GetDbObject()
    {
      return null;
    }

    /// <summary>The command that lists the named object.</summary>
    public virtual VSCommand GetDbObject(string schemaName, string uniqueName)
    {
      return null;
    }

    public virtual VSCommand GetDbObject(string schemaName, string uniqueName, string procId)
    {
      return null;
    }

    /// <summary>The command that gives the details (columns, parameters...) of all the objects.</summary>
    public virtual VSCommand GetDbObjectDetails()
    {
      return null;
    }

    /// <summary>The command that gives the details of the named object.</summary>
    public virtual VSCommand GetDbObjectDetails(string schemaName, string uniqueName)
    {
      return null;
    }

    public virtual VSCommand GetDbObjectDetails(string catalogName, string owner, string uniqueName)
    {
      return null;
    }

    /// <summary>The command that drops the named object.</summary>
    public virtual VSCommand GetDbObjectDrop(string schemaName, string uniqueName)
    {
      return null;
    }

    public virtual VSCommand GetDbObjectDrop(string schemaName, string uniqueName, string versionID)
    {
      return null;
    }

    public virtual VSCommand GetTableFunctionColumns(string schemaName, string uniqueName)
    {
      return null;
    }

    public virtual VSCommand GetFunctionDetails(string schemaName, string uniqueName)
    {
      return null;
    }

    /// <summary>The command that gives the source text of the named object.</summary>
    public virtual VSCommand GetSourceSQL(string owner, string uniqueName)
    {
      return null;
    }

    public virtual VSCommand GetSourceSQL(string owner, string uniqueName, string version)
    {
      return null;
    }

    public virtual VSCommand GetRunRoutineCmd(string schemaName, string uniqueName)
    {
      return null;
    }

    public virtual VSCommand GetRunRoutineCmd(string schemaName, string uniqueName, string specificName)
    {
      return null;
    }

    public virtual VSCommand GetVersionRoutineCmd(string schemaName, string uniqueName)
    {
      return null;
    }

    public virtual VSCommand GetVersionRoutineCmd(string schemaName, string uniqueName, string specificName)
    {
      return null;
    }

    public virtual VSCommand GetDeriveResultSetRoutineCmd(string schemaName, string uniqueName)
    {
      return null;
    }

    public virtual VSCommand GetDeriveResultSetRoutineCmd(string schemaName, string uniqueName, string specificName)
    {
      return null;
    }

    /// <summary>The constraints an AS400 catalog keeps apart from the indexes.</summary>
    public virtual VSCommand GetAsConstrainDataTable(string schemaName, string uniqueName)
    {
      return null;
    }

    public virtual VSCommand GetAsConstrainIndexDataTable(string schemaName, string uniqueName)
    {
      return null;
    }
    #endregion

    #region Tasks
    /// <summary>The task that lists the objects of this folder.</summary>
    protected virtual TaskGetObjects getGetObjectsTask()
    {
      return null;
    }

    /// <summary>The task that gives the details of the named object.</summary>
    protected virtual TaskGetObjectDetails getGetObjectDetailsTask(string schemaName, string uniqueName)
    {
      return null;
    }

    protected virtual TaskGetRoutineSource getRoutineSourceTask(string schemaName, string uniqueName)
    {
      return null;
    }

    protected virtual TaskGetRoutineSource getRoutineSourceTask(string schemaName, string uniqueName, string version)
    {
      return null;
    }
    #endregion

    #region Object details
    /// <summary>The details of the object with those of its parts (keys, indexes, triggers...), as XML.</summary>
    public virtual string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
    {
      return null;
    }

    public virtual string GetXmlIdsDbObjectDetailsDeep(string schemaName, string uniqueName, string ids)
    {
      return null;
    }

    /// <summary>The object's options (e.g. z/OS build options), as XML.</summary>
    public virtual string GetOptions(string schemaName, string uniqueName)
    {
      return null;
    }

    public virtual void SetOptions(string schemaName, string uniqueName, string xmlStr)
    {
    }

    public virtual string GetSpecificName(string schemaName, string uniqueName)
    {
      return null;
    }

    public virtual string GetSpecificName(string schemaName, string uniqueName, int noOfParams)
    {
      return null;
    }

    public virtual ArrayList GetPrivileges()
    {
      return null;
    }

    /// <summary>The bts (basic text search) indexes of an IDS table.</summary>
    public virtual DataTable GetDbObjectbtsIndex(string schemaName, string uniqueName)
    {
      return null;
    }
    #endregion

    #region Actions
    public virtual void LaunchDebugger(string procedureName, string procedureSchema, string specificName)
    {
    }

    public virtual void LaunchDebugger(string procedureName, string procedureSchema, string specificName, string version)
    {
    }

    public virtual bool DeployIBMWebService(string schemaName, string uniqueName)
    {
      return false;
    }

    public virtual bool DeployIBMWebService(string schemaName, string uniqueName, string functionType)
    {
      return false;
    }

    /// <summary>
    /// With the function's specific name, which finds its parameters; a provider that needs none
    /// (Informix's) deploys by the name alone.
    /// </summary>
    public virtual bool DeployIBMWebService(string schemaName, string uniqueName, string specificName, string functionType)
    {
      return DeployIBMWebService(schemaName, uniqueName, functionType);
    }

    public virtual bool DeployIBMWebService(string schemaName, string uniqueName, DbCommand cmd)
    {
      return false;
    }

    public virtual bool DeployMSWebService(string schemaName, string uniqueName)
    {
      return false;
    }

    public virtual bool DeployMSWebService(string schemaName, string uniqueName, string specificName, string functionType)
    {
      return false;
    }

    public virtual bool DeployMSWebService(string schemaName, string uniqueName, DbCommand cmd)
    {
      return false;
    }

    public virtual bool DeployXSRWebService(string schemaName, string uniqueName, string xsrSchema, string xsrName)
    {
      return false;
    }

    public virtual bool DeployXSRWebService(string schemaName, string uniqueName, DbCommand cmd, string xsrSchema, string xsrName)
    {
      return false;
    }

    public virtual bool ReplaceIBMWebService(string wsName)
    {
      return false;
    }
    #endregion

    #region Properties UI
    public virtual UIPropertyClass CreateUIColumnPropertyInst()
    {
      return null;
    }

    public virtual UIPropertyClass CreateUIScalarRtnTypePropertyInst()
    {
      return null;
    }

    public virtual UIPropertyClass CreateUITableRtnTypePropertyInst()
    {
      return null;
    }

    public virtual UIPropertyClass CreateUIRtnTypePropertyInst()
    {
      return null;
    }
    #endregion
  }
}
