/*
 * Declares a callback that takes debug information text and a connection string.
 */
namespace IBM.Data.Tools.Debugger.IDE
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IConnectionListener
    {
        void NewConnection(string debugInfo, string connectionString);
    }
}
