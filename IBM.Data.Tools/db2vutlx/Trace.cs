using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vutlx
{
  /// <summary>
  /// Trace provides methods for calling into DB2 Development Center trace facility.
  /// </summary>
  public struct Trace
  {
    /// <summary>
    /// This table is shared by all Trace values, so each routine name gets a single native routine
    /// id across the process.
    /// </summary>
    static private System.Collections.Generic.Dictionary<string, int> routineIDs = new System.Collections.Generic.Dictionary<string, int>();

    private static bool traceOn;

    // routine id to identify the tracer context, once entered
    private int traceRoutineId;

    /// <summary>
    /// Trace levels, passed to the constructor as its level.
    /// </summary>
    public enum vrb
    {
      REQUIRED = 1
    }


    /// 
    /// <summary>
    /// This method enters a static trace routine context for all the routines based on routine name.
    /// </summary>
    /// <param name="routineName"></param>
    /// <param name="component"></param>
    /// <param name="level"></param>
    /// <param name="fileName"></param>
    /// 
    public Trace(string routineName, CTrace.traceComponents component, int level, string fileName)
    {
      // A struct constructor has to assign every field before it can call an instance method.
      traceRoutineId = 0; // default state
      init (routineName, component, level, fileName, 0);
    }

    /// 
    /// <summary>
    /// This method enters a static trace routine context for all the routines based on routine name.
    /// </summary>
    /// <param name="routineName"></param>
    /// <param name="component"></param>
    /// <param name="level"></param>
    /// <param name="fileName"></param>
    /// <param name="fileMark"></param>
    /// 
    public Trace(string routineName, CTrace.traceComponents component, int level, string fileName, int fileMark)
    {
      traceRoutineId = 0; // default state
      init (routineName, component, level, fileName, fileMark);
    }

    private void init(string routineName, CTrace.traceComponents component, int level, string fileName, int fileMark)
    {
      enter (routineName, component, level, fileName, fileMark);
    }

    /// 
    /// <summary>
    /// This method enters a trace routine context for a unit of work of interest.
    /// </summary>
    /// <param name="routineName"></param>
    /// <param name="component"></param>
    /// <param name="level"></param>
    /// <param name="fileName"></param>
    /// <param name="fileMark"></param>
    /// 
    private void enter(string routineName, CTrace.traceComponents component, int level, string fileName, int fileMark)
    {
      // The trace state is read again on every entry, so a change in the native setting is picked
      // up by the next Trace that is created.
      // Without the native trace library tracing stays off.
      try { traceOn = CUtilAPIs.traceGetTraceOn() == 0 ? false : true; }
      catch (DllNotFoundException) { traceOn = false; }

      if (traceOn)
      {
        // The lock makes the lookup, the native entry call and the first insertion atomic when
        // several threads enter the same routine name.
        lock (routineIDs)
        {
          // If the name is not found, TryGetValue sets traceRoutineId to 0. The native call then
          // receives 0 for a new routine, or the cached id for a routine it has seen before.
          bool doIt = !routineIDs.TryGetValue(routineName, out traceRoutineId);
          traceRoutineId = CUtilAPIs.traceEntryAPI(traceRoutineId, routineName, (int)component, level, fileName, fileMark);
          if (doIt)
          {
            // Only the id from the first entry is cached. Later entries reuse it, and the ids they
            // return are not stored.
            routineIDs[routineName] = traceRoutineId;
          }
        }
      }
    }

    /// <summary>
    /// This method exits the trace context.
    /// </summary>
    /// <param name="fileMark"></param>
    /// <param name="rc"></param>
    /// 
    public void exit(int fileMark, int rc)
    {
      // Trace is a struct, so exit must be called on the same variable that entered. A copy made
      // before entry would still hold 0.
      if (traceRoutineId != 0)
        CUtilAPIs.traceExitAPI(traceRoutineId, rc, fileMark);
    }

    /// <summary>
    /// This method can be used to write an error text to the trace file. Note
    /// that this error text should ideally not be something that is hidden from
    /// the user. The purpose is that the error must be readliy available for field use.
    /// This allows the text to be written in the trace file
    /// along with the expected contributing rc.
    /// </summary>
    /// <param name="fileMark"></param>
    /// <param name="text"></param>
    /// <param name="rc"></param>
    /// 
    public void error(int fileMark, string text, int rc)
    {
      if ((text == null) || (text.Length == 0))
        return;

      if (traceRoutineId != 0)
        CUtilAPIs.traceErrorAPI(traceRoutineId, fileMark, text, rc, 0);
    }

    /// <summary>
    /// This method can be used to trace assertion failures. Note that normally you
    /// would not see an assertion unless it is written. In this version this method
    /// is exposed here for code drops that want to indulge in this level of detail
    /// and emphasis. The bool is expected to be evaluated prior to making this call.
    /// In other words assertions are generally expressed logically.
    /// </summary>
    /// <param name="assertion"></param>
    /// <param name="fileMark"></param>
    /// <param name="text"></param>
    /// 
    public void assert(bool assertion, int fileMark, string text)
    {
      if ((text == null) || (text.Length == 0))
        return;

      if ((traceRoutineId != 0) && (!assertion))
        CUtilAPIs.traceAssertAPI(traceRoutineId, fileMark, text, 0);
    }

    /// <summary>
    /// This method can be used to trace any valid SQL of interest, or even otherwise.
    /// It is to the ease and discretion of the caller to manage SQL diagnostics in such
    /// a way that they are either exposed or hidden from the user.
    /// </summary>
    /// <param name="fileMark"></param>
    /// <param name="sql"></param>
    /// 
    public void sql(int fileMark, string sql)
    {
      if ((sql == null) || (sql.Length == 0))
        return;

      if (traceRoutineId != 0)
        CUtilAPIs.traceSQLAPI(traceRoutineId, fileMark, sql, 0);
    }


    /// <summary>
    /// This method can be used to trace any XML of interest. It is suggested 
    /// that the XML be well formed and processed, while readily available, else
    /// the method will trace is as it is.
    /// It is to the ease and discretion of the caller to manage XML diagnostics in 
    /// such
    /// a way that they are either exposed or hidden from the user.
    /// </summary>
    /// <param name="fileMark"></param>
    /// <param name="xml"></param>
    /// 
    public void xml(int fileMark, string xml)
    {
      if ((xml == null) || (xml.Length == 0))
        return;

      if (traceRoutineId != 0)
        CUtilAPIs.traceXMLAPI(traceRoutineId, fileMark, xml, 0);
    }

    /// <summary>
    /// This method can be used to trace any diagnostic text that is of interest. 
    /// This is to only be used for diagnostics where another, more specialized method, 
    /// does not exist.
    /// It is to the ease and discretion of the caller to manage TEXT diagnostics in 
    /// such
    /// a way that they are either exposed or hidden from the user.
    /// </summary>
    /// <param name="fileMark"></param>
    /// <param name="text"></param>
    public void text(int fileMark, string text)
    {
      if ((text == null) || (text.Length == 0))
        return;

      if (traceRoutineId != 0)
        CUtilAPIs.traceTextAPI(traceRoutineId, fileMark, text, 0);
    }


    /// <summary>
    /// This method can be used to trace any data of interest. It is to be called
    /// along with simple introductory diagnostic text.
    /// It is to the ease and discretion of the caller to manage DATA diagnostics in 
    /// such
    /// a way that they are either exposed or hidden from the user.
    /// </summary>
    /// <param name="fileMark"></param>
    /// <param name="text"></param>
    /// <param name="data"></param>
    /// <param name="dataSize"></param>
    /// 
    public void data(int fileMark, string text, Byte[] data, int dataSize)
    {
      if ((text == null) || (data == null) ||
        (data.Length == 0) || (dataSize == 0) || (data.Length < dataSize))
        return;

      if (traceRoutineId != 0)
        CUtilAPIs.traceDataAPI(traceRoutineId, fileMark, text,
          data, dataSize, 0);
    }

    /// <summary>
    /// This method can be used to trace any DATA of interest. It is to the user's 
    /// discretion
    /// to manage not to trace sensitive information. It is to be called
    /// along with simple introductory diagnostic text.
    /// Caller should ensure that diagnostics are only hit where due process has 
    /// been resolved
    /// in terms of secure access and other parameters.
    /// </summary>
    /// <param name="fileMark"></param>
    /// <param name="text"></param>
    /// <param name="data"></param>
    /// 
    public void data(int fileMark, string text, Byte[] data)
    {
      // Unlike CTrace.data, this overload checks for null before it reads data.Length.
      if ((data == null) || (data.Length == 0) || (text == null))
        return;

      this.data(fileMark, text, data, data.Length);
    }

  }
}
