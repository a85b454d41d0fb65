using Property = IBM.Data.Tools.Property;

namespace IBM.Data.Tools.BravoZa
{
  using System.Collections.Generic;

  /// <summary>
  /// Every create, alter and drop call returns 0 on success and any other value on failure, so
  /// callers should test for non-zero rather than a specific code.
  /// </summary>
  public interface IServerCore : ICore
  {
    /// <summary>
    /// Execute Create script
    /// </summary>
    /// <param name="sql">The sql</param>
    /// <returns>Return 0 if sucess, none zero if fail</returns>
    int ExecuteCreateObject(string sql);

    /// <summary>
    /// Execute Alter script
    /// </summary>
    /// <param name="sql">The sql</param>
    /// <returns>Return 0 if sucess, none zero if fail</returns>
    int ExecuteAlterObject(IServerCore newDbObject, string sql);

    /// <summary>
    /// Execute Drop script
    /// </summary>
    /// <param name="sql">The sql</param>
    /// <returns>Return 0 if sucess, none zero if fail</returns>
    int ExecuteDropObject(string sql);

    string GetXML();

    void SetXML(string xml);

    string ActionFlag
    {
      get;
      set;
    }
    
    string SchemaName
    {
      get;
      set;
    }

    /// <summary>
    /// Hides ICore.Name; one public Name property on the implementing class satisfies both
    /// interfaces.
    /// </summary>
    string Name
    {
      get;
      set;
    }

    List<IPrivilege> ListOfPrivileges
    {
      get;
      set;
    }


    Property.UIPropertyClass GetUIPropertyInst();

    Property.UIPropertyClass GetUIColumnPropertyInst();

    Property.UIPropertyClass CreateUIParamPropertyInst();

    Property.UIPropertyClass InitializeUIParamPropertyInst();
  }
}
