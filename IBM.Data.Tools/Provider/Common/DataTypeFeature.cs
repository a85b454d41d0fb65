/*
 * Names two data type features a caller can ask about, clsid and ForBitData.
 */
namespace IBM.Data.Tools.Provider.Common
{
  public enum DataTypeFeature
  {
    clsid,
    ForBitData
  }
}
