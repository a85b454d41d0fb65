/*
 * Declares the COM-visible callback contract for a unified debug session. It covers session start,
 * end and timeout, routines added or failed, call stack frames, stops at lines, breaks,
 * breakpoints and exceptions, and the definition, update and visibility of variables.
 */
namespace IBM.Data.Tools.Debugger.Unified.Client
{
    using System.Runtime.InteropServices;
    using IBM.Data.Tools.db2psmd;
    using VariableType = IBM.Data.Tools.Debugger.Unified.VariableType;

    /// <summary>
    /// The unified debug engine's callback: ReportHandler turns each report of the session manager
    /// into one of these calls.
    /// </summary>
    [ComVisible(true)]
    public interface IController
    {
        void atSessionStart();
        void atSessionEnd();
        void addRoutine(string rid, string schema, string name, string specificSchema, string specificName, RoutineType type, string version);
        void failure(string reasonCode, string schema, string name, string specificSchema, string specificName, RoutineType type, string language);
        void clearCallStack(string connectionId, string threadId);
        /// <summary>
        /// The rid and line give the routine and line of this frame, and stackFrame numbers it
        /// within the given connection and thread.
        /// </summary>
        void addCallStackFrame(string connectionId, string threadId, int stackFrame, string rid, int line);
        void atLine(int line);
        void atBreak();
        void atBreakpoint(int bid);
        void atException(HandlerType type);
        void addDiagnosticVariable(string name, string value);
        void SessionTimeout();
        void defineVariable(string id, string name, string scope, int line, VariableType type, int size, int scale, bool updatable);
        /// <summary>
        /// The value arrives as raw bytes with an offset and size rather than as a typed value, and
        /// isNull flags a null value.
        /// </summary>
        void updateVariable(string id, bool isNull, int offset, int size, byte[] data);
        void updateVariableVisibility(string id, bool visible);
    }
}
