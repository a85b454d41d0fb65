namespace IBM.Data.Tools.Utilities.Common
{
  using System;

  /// <summary>
  /// Flags used to describe the default formatting for data types, doesnt need to be used
  /// </summary>
  [Flags]
  public enum FormatFlags
  {
    /// <summary>
    /// With [Flags], Default is the empty set, and DefaultLowerCase is the single bit 1.
    /// </summary>
    Default = 0,

    DefaultLowerCase = 1
  }
}
