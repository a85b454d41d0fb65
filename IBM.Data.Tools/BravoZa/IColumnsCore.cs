/*
 * Declares a server object that holds its columns in a non-generic SortedList, next to typed lists
 * of triggers and indexes, all settable.
 */
using System.Collections;
using System.Collections.Generic;

namespace IBM.Data.Tools.BravoZa
{
  public interface IColumnsCore : IServerCore
  {
    SortedList ListOfColumns
    {
      get;
      set;
    }

    List<ITrigger> ListOfTriggers
    {
      get;
      set;
    }

    List<IIndex> ListOfIndexes
    {
      get;
      set;
    }
  }
}
