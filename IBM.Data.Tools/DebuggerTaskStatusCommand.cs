/*
 * Holds two static tables that map string names and aliases to integer codes.
 */
using System.Collections.Generic;

internal class DebuggerTaskStatusCommand
{
    internal static Dictionary<string, int> NameToCode;
    internal static Dictionary<string, int> AliasToCode;
}
