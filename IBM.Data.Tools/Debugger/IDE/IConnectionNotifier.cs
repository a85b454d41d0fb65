/*
 * Declares a fixed-GUID interface with one method that takes a VSConnection and an action string.
 */
namespace IBM.Data.Tools.Debugger.IDE
{
    using IBM.Data.Tools.Provider.Common;
    using System;
    using System.Runtime.InteropServices;

    [Guid("1d4387b7-5ca1-4071-912c-69ef20562a82")]
    interface IConnectionNotifier
    {
        void NotifyConnection(VSConnection connection, string action);
    }
}
