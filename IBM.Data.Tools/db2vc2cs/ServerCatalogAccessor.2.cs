
/*
 * Hands COM callers the catalog from ServerCatalogHelper.GetInstance, marshalled as an interface.
 */
namespace IBM.Data.Tools.db2vc2cs
{
[Guid("e1ca723e-42c1-4c35-bc72-3e969ccb6c0b")]
[ClassInterface(ClassInterfaceType.None)]
public class ServerCatalogAccessor : IServerCatalogAccessor
{
  [return: MarshalAs(UnmanagedType.Interface)]
  public ICatalog getCatalogInstance() => ServerCatalogHelper.GetInstance();
}
}
