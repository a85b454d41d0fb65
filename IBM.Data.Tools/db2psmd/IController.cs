/*
 * Declares the COM-visible callback through which a session's events reach the debug engine.
 * ReportHandler calls atSessionStart from initSession, then, for each report, the routine, call
 * stack, stop-position and variable calls in document order, and atSessionEnd once from
 * endSession, after which that handler makes no more calls.
 */
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.db2psmd
{
	/// <summary>
	/// The PSMD debug engine's callback: ReportHandler turns each report of a session into one of
	/// these calls.
	/// </summary>
	[ComVisible(true)]
	public interface IController
	{
		void atSessionStart();
		void atSessionEnd();
		void addRoutine(string RID, string Schema, string Name, string Specific, RoutineType Type);
		/// <summary>
		/// For each CallStack element, ReportHandler calls this before the addCallStackFrame calls,
		/// so the frames that follow replace the whole stack.
		/// </summary>
		void clearCallStack();
		/// <summary>
		/// ReportHandler always passes 1 as SessionID here and in the other session-numbered calls.
		/// </summary>
		void addCallStackFrame(int SessionID, string RID, int Line);
		void atLine(int SessionID, string RID, int Line, int Code, string State);
		void atBreak(int SessionID, string RID, int Line, int Code, string State);
		void atBreakpoint(int SessionID, string RID, int BID, int Line, int Code, string State);
		void atException(int SessionID, string RID, int Line, int Code, string State, string Exception);
		void SessionTimeout();
		/// <summary>
		/// Within one RoutineUpdates element, ReportHandler calls the define methods before any
		/// update for it. Scope may be null, and Scale is -1 when the report gives none.
		/// </summary>
		void defineTextVariable(int SessionID, string RID, int VID, string Name, string Scope, int Line, VariableType Type, int Size, int Scale);
		void defineLargeTextVariable(int SessionID, string RID, int VID, string Name, string Scope, int Line, VariableType Type, int Size);
		void defineBitVariable(int SessionID, string RID, int VID, string Name, string Scope, int Line, VariableType Type, int Size);
		void defineLargeBitVariable(int SessionID, string RID, int VID, string Name, string Scope, int Line, VariableType Type, int Size);
		/// <summary>
		/// ReportHandler always passes 1 as IgnoreService, and a VID of -1 when the vid attribute
		/// is missing or unparsable.
		/// </summary>
		void updateTextVariable(int IgnoreService, string RID, int VID, string Value);
		void updateLargeTextVariable(int IgnoreService, string RID, int VID, int Offset, int Size, string Value);
		/// <summary>
		/// Value is a fresh array copied from the report's binary stream, and Size equals its
		/// length.
		/// </summary>
		void updateBitVariable(int IgnoreService, string RID, int VID, byte[] Value, int Size);
		void updateLargeBitVariable(int IgnoreService, string RID, int VID, int Offset, int Size, byte[] Value);
		void updateVariableToNull(int IgnoreService, string RID, int VID);
		/// <summary>
		/// IsVisible is false only when the element's text parses as 0.
		/// </summary>
		void updateVariableVisibility(int IgnoreService, string RID, int VID, bool IsVisible);
	}
}
