/*
 * Holds two compile-time string constants, visible only inside this assembly.
 */
using System;

namespace GuardVersion
{
    internal class Version
    {
        public const string GUARD_VER_TEXT = "10.6.0.148";
        public const string GUARD_OBJECT = "V10.6.0.Latest";
    }
}
