/*
 * Names the stored procedure build actions, giving each one a fixed numeric value.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  public enum SPBuildOptions
  {
    NONE = 0,
    BUILD = 1,
    REBUILD = 2,
    DESTROY = 3,
    QUERYLEVEL = 4,
    BUILD_DEBUG=5,
    ALTER_REBUILD = 6,
    ALTER_REBUILD_DEBUG=7
  }
}
