/*
 * Privilege group provider for zSeries that only hands its connection to the DB2 base class.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  using IBM.Data.Tools.Provider.Common;

  public class PrivilegeGroupZ : PrivilegeGroupDB2
  {
    public PrivilegeGroupZ(VSConnection vsConnection)
      : base(vsConnection)
    {
    }
  }
}
