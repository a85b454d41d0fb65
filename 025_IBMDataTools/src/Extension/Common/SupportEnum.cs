namespace IBM.Data.Tools.Extension.Common
{
  /// <summary>
  /// Supported is pinned to 0, so an unset field or default(SupportEnum) reads as Supported.
  /// </summary>
  public enum SupportEnum
  {
    Supported = 0,
    NotSupported,
    NA
  }
}
