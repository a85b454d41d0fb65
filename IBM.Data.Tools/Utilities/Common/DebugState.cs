/*
 * Two debug states: Design, which is the zero default, and Debugging.
 */
using System.Reflection;

namespace IBM.Data.Tools.Utilities.Common
{
  [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
  public enum DebugState
  {
    Design,
    Debugging,
  }
}
