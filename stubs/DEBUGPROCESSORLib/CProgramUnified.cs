// Stand-in for the native debug processor's program object (DEBUGPROCESSORLib.CProgramUnified): the
// debugged program of a unified debug session, which the connection listener holds by a raw pointer.
// The add-in reads none of its members, so the stand-in has none.
namespace DEBUGPROCESSORLib
{
    public struct CProgramUnified
    {
    }
}
