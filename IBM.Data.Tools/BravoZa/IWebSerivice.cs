/*
 * Declares a web service as a columns-holding object with a namespaceURI, an Id, and SortedList
 * collections of operations and deploy servers.
 */
using System.Collections;

namespace IBM.Data.Tools.BravoZa
{
  public interface IWebSerivice : IColumnsCore
  {
    string namespaceURI
    {
      get;
      set;
    }

    string Id
    {
      get;
      set;
    }

    SortedList ListOfOperations
    {
      get;
      set;
    }

    SortedList ListOfDeployServers
    {
      get;
      set;
    }
  }
}
