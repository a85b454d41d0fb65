/*
 * Declares setters for a daemon's host name and for its port as an unsigned 16-bit number.
 */
namespace IBM.Data.Tools.Debugger.Unified
{
    using System.Runtime.InteropServices;

    [GuidAttribute("4adcd6e0-c42d-4272-9659-bc379d6f5e03")]
    [ComVisible(false)]
    public interface IDaemonEndpoint
    {
        void SetHost(string host);
        void SetPort(ushort port);
    }
}
