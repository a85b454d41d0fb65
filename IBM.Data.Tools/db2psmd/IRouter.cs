/*
 * Declares the COM-visible command side of a session: the engine gets it from
 * IRouterFactory.CreateRouter, which also receives the IController that the session's reports are
 * delivered to.
 */
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2psmd
{
	/// <summary>
	/// The commands the PSMD debug engine gives a session; CommandComposer composes each one as XML
	/// for the router thread to send.
	/// </summary>
	[ComVisible(true)]
	public interface IRouter
	{
		void startCommandBatch();
		void endCommandBatch();
		int SessionTimeout { get; set; }
		int MaxVarReportSize { get; set; }
		bool LogXML { get; set; }
		/// <summary>
		/// Takes the same routine fields, in the same order, as IController.addRoutine.
		/// </summary>
		void registerRoutine(string RID, string Schema, string Name, string Specific, RoutineType Type);
		void registerVariable(string RID, int Line, string Name, int VID);
		void unregisterRoutine(string RID);
		void unused();
		void startRun();
		void endRun();
		void stepInto();
		void stepOut();
		void stepOver();
		void stepReturn();
		void stepRun();
		void stepRunToLine(string RID, int line);
		void stepBreak();
		/// <summary>
		/// Line and variable breakpoints take the same BID, enable flag, Nth and Mode; only the
		/// target differs, Line here and VID in addVariableBreakPoint.
		/// </summary>
		void addLineBreakPoint(string RID, int BID, bool IsEnabled, int Line, int Nth, PassCountMode Mode);
		void addVariableBreakPoint(string RID, int BID, bool IsEnabled, int VID, int Nth, PassCountMode Mode);
		/// <summary>
		/// Changes only the enable flag and pass count of an existing BID; the target cannot be
		/// changed here.
		/// </summary>
		void updateBreakpoint(string RID, int BID, bool IsEnabled, int Nth, PassCountMode Mode);
		void removeBreakpoint(string RID, int BID);
		/// <summary>
		/// IsNull is passed alongside Value, so nullness is not carried by Value itself.
		/// </summary>
		void setTextVariableValue(int FID, string RID, int VID, string Value, bool IsNull);
		void setLargeTextVariableValue(int FID, string RID, int VID, string Value, int Offset, bool IsNull);
		void setBitVariableValue(int FID, string RID, int VID, byte[] Value, bool IsNull);
		void setLargeBitVariableValue(int FID, string RID, int VID, byte[] Value, int Offset, int Size, bool IsNull);
		/// <summary>
		/// The two range methods take an Offset and Size but no value.
		/// </summary>
		void setLargeBitVariableRange(int FID, string RID, int VID, int Offset, int Size);
		void setLargeTextVariableRange(int FID, string RID, int VID, int Offset, int Size);
		void shutdown(bool force);
		void terminate();
	}
}
