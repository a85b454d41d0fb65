namespace IBM.Data.Tools.Extension.Common
{
  /// <summary>
  /// Supported is pinned to 0, so an unset field or default(SupportEnum) reads as Supported.
  /// </summary>
  public enum SupportEnum
  {
    Supported = 0,
    NotSupported,
    NA,

    // Other names the callers give the same two states; a feature set to one of them reads as
    // Supported or NotSupported.
    SUPPORTED = Supported,
    Support = Supported,
    SupportAlwaysEnabled = Supported,
    ALWAYS = Supported,
    Enabled = Supported,
    ENABLED = Supported,
    Yes = Supported,
    YES = Supported,
    On = Supported,
    OK = Supported,
    Success = Supported,
    enumSupported = Supported,
    SQL_FEATURE_SUPPORTED = Supported,
    NOT_SUPPORTED = NotSupported,
    UNSUPPORTED = NotSupported,
    Unsupported = NotSupported,
    notSupported = NotSupported,
    enumNotSupported = NotSupported,
    Disabled = NotSupported,
    No = NotSupported,
    NO = NotSupported,
    Off = NotSupported,

    // Set by the connections with no meaning of their own in the code.
    SERVERSOLUTION = NA + 1,
    X
  }
}
