using System;
using System.Diagnostics;
using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.Provider.Package.Common;
using System.IO;

using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.db2vcxml;
using System.Collections.Generic;

namespace IBM.Data.Tools.Utilities.Common
{
	// Summary:
	//     Text writer trace listener that prefixes each line with the current time.
	class VSTraceListenerWithTime : TextWriterTraceListener
	{
		//
		// Summary:
		//     Initializes a new instance with no output target, or with the
		//     specified stream as the recipient of the tracing or debugging output.
		public VSTraceListenerWithTime() : base() { }
		public VSTraceListenerWithTime(Stream stream) : base(stream) { }

		//
		// Summary:
		//     Initializes a new instance with the given file path or the
		//     specified writer as the recipient of the tracing or debugging output.
		public VSTraceListenerWithTime(string path) : base(path) { }
		public VSTraceListenerWithTime(TextWriter writer) : base(writer) { }

		//
		// Summary:
		//     Initializes a new instance with the specified stream as recipient
		//     of the tracing or debugging output and the specified name.
		//
		// Parameters:
		//   stream:
		//     A System.IO.Stream that receives the tracing or debugging
		//     output.
		//
		//   name:
		//     The name of the new instance.
		public VSTraceListenerWithTime(Stream stream, string name) : base( stream, name){ }

		//
		// Summary:
		//     Initializes a new instance with the specified file path or writer
		//     as recipient of the tracing or debugging output and with
		//     the specified name.
		//
		// Parameters:
		//   path:
		//     The file path for the
		//     System.Diagnostics.TextWriterTraceListener.
		//
		//   name:
		//     The name of the new instance.
		public VSTraceListenerWithTime(string path, string name) : base( path, name) { }
		public VSTraceListenerWithTime(TextWriter writer, string name) : base( writer, name) { }

		/// <summary>
		/// Only WriteLine is stamped. The time lands before the WriteLine text but after any text
		/// already written by Write.
		/// </summary>
		public override void WriteLine(string message)
		{
			this.Write(DateTime.Now.ToString());
			this.Write(" ");
			base.WriteLine(message);
		}
	}

	class CustomXmlTraceListener : XmlWriterTraceListener
	{
		public CustomXmlTraceListener(Stream stream, string name)
			:
			base(stream, name){}
		public CustomXmlTraceListener(Stream stream)
			:
			base(stream){}
		public CustomXmlTraceListener(string fileName, string name)
			:
			base(fileName, name){}
		public CustomXmlTraceListener(string fileName)
			:
			base(fileName){}
		public CustomXmlTraceListener(TextWriter writer, string name)
			:
			base(writer, name){}
		public CustomXmlTraceListener(TextWriter writer)
			:
			base(writer){}

		/// <summary>
		/// Write is prefixed with the file and line number. WriteLine, Enter and Exit are prefixed
		/// with the time, type, method and parameter list.
		/// </summary>
		public override void Write(string message)
		{
			base.Write(this.getPreambleMessageLineNo() + message);
		}

		public override void WriteLine(string message)
		{
			base.WriteLine(this.getPreambleMessage() + message);
		}

		public void Enter(string message)
		{
			base.WriteLine("Entering:" + this.getPreambleMessage() + message);
		}

		public void Exit(string message)
		{
			base.WriteLine("Exiting:" + this.getPreambleMessage() + message);
		}

		/// <summary>
		/// Example prefix: "time: Ns.Type.Method( String name, Int32 count ): " followed by the
		/// message.
		/// </summary>
		private string getPreambleMessage()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			System.Diagnostics.StackTrace theStack = new System.Diagnostics.StackTrace();

			// Frame 0 is this method, so the walk starts at 1. It skips frames whose type name
			// starts with System or ends with VSTraceListener, VSTrace or CustomXmlTraceListener.
			int i = 0;
			System.Diagnostics.StackFrame theFrame;
			System.Reflection.MethodBase theMethod;
			String typeName;
			do
			{
				i++;
				theFrame = theStack.GetFrame(i);
				theMethod = theFrame.GetMethod();
				typeName = theMethod.ReflectedType.FullName;
			} while (typeName.StartsWith("System") || typeName.EndsWith("VSTraceListener") || typeName.EndsWith("VSTrace") || typeName.EndsWith("CustomXmlTraceListener"));

			sb.Append( DateTime.Now.ToString());
			sb.Append(": ");
			sb.Append(typeName);
			sb.Append(".");
			sb.Append(theMethod.Name);
			sb.Append("( ");

			System.Reflection.ParameterInfo[] parameters = theMethod.GetParameters();
			for (i = 0; i < parameters.Length; i++)
			{
				sb.Append(parameters[i].ParameterType.Name);
				sb.Append(" ");
				sb.Append(parameters[i].Name);
				if (i + 1 != parameters.Length)
				{
					sb.Append(", ");
				}
			}
			sb.Append( " ): ");

			return sb.ToString();
		}

		private string getPreambleMessageLineNo()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			System.Diagnostics.StackTrace theStack = new System.Diagnostics.StackTrace();

			int lineNo = 0;

			System.Diagnostics.StackFrame theFrame;
			System.Reflection.MethodBase theMethod;
			String fileName = null;

			// Same walk as getPreambleMessage, except that types ending in VSTrace are not
			// skipped.
			int i = 0;
			String typeName;
			do
			{
				i++;
				theFrame = theStack.GetFrame(i);
				theMethod = theFrame.GetMethod();
				lineNo = theFrame.GetFileLineNumber();
				fileName = theFrame.GetFileName();
				typeName = theMethod.ReflectedType.FullName;
			} while (typeName.StartsWith("System") || typeName.EndsWith("VSTraceListener") || typeName.EndsWith("CustomXmlTraceListener"));


			// Format: "file : Line #:n: ".
			sb.Append(fileName + " : Line #:" + lineNo.ToString());
			sb.Append(": ");
			return sb.ToString();
		}

	}

	public static partial class VSTrace
	{

		private static bool m_fFlush = true;
		/// <summary>
		/// Holds one switch per VSComponent name, filled by InitializeTrace. A non-empty table
		/// marks tracing as initialized.
		/// </summary>
		public static Dictionary<VSComponent, TraceSwitch> traceSwitchList = new Dictionary<VSComponent, TraceSwitch>();
	
		// Following functions will initialize Trace.Listeners with FileStreamTrace listener and user specified Trace Level
		public static void InitializeTrace()
		{
			// Only the first call does any work, so environment changes after it are ignored and
			// the listener is added once.
			if (traceSwitchList.Count != 0)
				return;

			//initialise user options (load the data from file)
			Model.InitializeUserOptions();		
		
			// Defaults: vstrace_<pid>.txt in the current directory, 2^31-byte files, at most 32767
			// files, and no splitting. The environment variables below may override each of these.
			String vsTraceLoc = "vstrace_" + System.Diagnostics.Process.GetCurrentProcess().Id + ".txt";
			long theVSTraceFileSize = 2147483648;		//2^31
			int theVSTraceMaxNoFiles = 32767;			//Max value for short.
			bool theVSTraceSplitFiles = false;

			//initialize all TraceSwitches
			Type enumType = typeof(VSComponent);
			String[] aString = System.Enum.GetNames(enumType);
			
			Boolean bVSTraceSwitchSetFromRegistry;
			String VSTraceSwitchLevel;
			foreach(String aSwitch in aString)
			{
				// Each switch starts Off and is added to the table before SetTraceLevel runs,
				// because SetTraceLevel ignores components missing from the table.
				TraceSwitch ts = new TraceSwitch(aSwitch,"");
				ts.Level = TraceLevel.Off;
				traceSwitchList.Add((VSComponent)Enum.Parse(enumType,aSwitch), ts);

				bVSTraceSwitchSetFromRegistry = false;
				VSTraceSwitchLevel = null;
				// Get content of registry
				if (UserSettingsUtil.getTraceSwitch(aSwitch, out VSTraceSwitchLevel) )
				{
					try
					{
						
						Type traceLevelType = typeof(TraceLevel);
						if (traceLevelType != null)
						{
							// The stored value is parsed as a TraceLevel name (case-sensitive) or
							// number. A value Enum.Parse rejects falls back to Info, as does a
							// missing setting.
							SetTraceLevel((VSComponent)Enum.Parse(enumType, aSwitch), (TraceLevel)Enum.Parse(traceLevelType, VSTraceSwitchLevel));
							bVSTraceSwitchSetFromRegistry = true;
						}
					}
					catch
					{
						bVSTraceSwitchSetFromRegistry = false;
					}

				}
				if (!bVSTraceSwitchSetFromRegistry)
				{
					// Set default
					SetTraceLevel((VSComponent)Enum.Parse(enumType, aSwitch), TraceLevel.Info);
				}

			}

			// write vstrace_{processID}.txt
			// or:
			// VSTRACE\vstrace_{processID}.txt

			try
			{
				// All four variables share one try, read in the order VSTRACE, size, count, split.
				// An unparsable value such as VSTRACEMAXFILESIZE=abc stops reading of the later
				// ones, while earlier overrides stay applied.
				String vsTraceEnvSetting = Environment.GetEnvironmentVariable("VSTRACE");
				if (vsTraceEnvSetting != null && vsTraceEnvSetting.Length != 0)
				{
					// Example: VSTRACE=D:\t in process 1234 gives D:\t\vstrace_1234.txt.
					vsTraceLoc = vsTraceEnvSetting + "\\vstrace_" + System.Diagnostics.Process.GetCurrentProcess().Id + ".txt"; 
				}

				String vsTraceSize = Environment.GetEnvironmentVariable("VSTRACEMAXFILESIZE");
				if (vsTraceSize != null && vsTraceSize.Length != 0)
				{
					theVSTraceFileSize = System.Convert.ToInt64(vsTraceSize);
				}

				String vsTraceNoFiles = Environment.GetEnvironmentVariable("VSTRACEMAXNOFILES");
				if (vsTraceNoFiles != null && vsTraceNoFiles.Length != 0)
				{
					theVSTraceMaxNoFiles = System.Convert.ToInt32(vsTraceNoFiles);
				}

				String vsTraceSplitBy = Environment.GetEnvironmentVariable("VSTRACESPLIT");
				if (vsTraceSplitBy != null && vsTraceSplitBy.Length != 0)
				{
					// Convert.ToBoolean accepts only true or false, in any case. Values such as 1
					// or yes throw, and the exception is swallowed below.
					theVSTraceSplitFiles = System.Convert.ToBoolean(vsTraceSplitBy);
				}
			}
			catch 
			{
				//Do nothing.
			}

			InitializeTrace(vsTraceLoc, theVSTraceFileSize,theVSTraceMaxNoFiles, theVSTraceSplitFiles);
		}
		// Following functions will initialize Trace.Listeners with given FileStreamTrace listener.
		// vsTraceLocation indicate the FileStreamTrace Location
		// vsTraceSplitFilesBy indicate the FileStreamTrace's FileMode
		// vsTraceFileSize Indicate the FileStreamTrace's Capacity
		public static void InitializeTrace(String vsTraceLocation, long vsTraceFileSize, int vsTraceMaxNoFiles, bool vsTraceSplitFiles)
		{
			try
			{
				// A null location adds no listener. A failure creating the stream or listener is
				// swallowed, leaving tracing without a file. AutoFlush is set process-wide, so
				// every Trace listener flushes after each write.
				if (vsTraceLocation != null)
				{
					//Create FileStreamTrace
					FileStreamTrace fst = new FileStreamTrace(vsTraceLocation, vsTraceFileSize, vsTraceMaxNoFiles, FileMode.Append, vsTraceSplitFiles);
					//Create custome Trace listener
					VSTraceListenerWithTime vsListener = new VSTraceListenerWithTime(fst);
					
					//set the autoflush member of trace to true so that we do a flush on every write
					System.Diagnostics.Trace.AutoFlush = true;
					//Set up system wide trace listener for user specified FileStreamTrace
					Trace.Listeners.Add(vsListener);
				}
			}
			catch (Exception)
			{
				//Do nothing if user environment variable is not VALID
			}
		}

		// Sets the trace level of the given component's switch.
		public static void SetTraceLevel(VSComponent component, TraceLevel level)
		{
			// Components without a switch are ignored, so levels set before InitializeTrace are
			// lost.
			TraceSwitch ts = null;
			if (traceSwitchList.TryGetValue(component, out ts) && ts != null)
				ts.Level = level;
		}

		public static TraceLevel GetTraceLevel(VSComponent component)
		{
			// Reports Off for any component until InitializeTrace has created its switch.
			TraceSwitch ts = null;
			if (traceSwitchList.TryGetValue(component, out ts) && ts != null)
				return ts.Level;

			return TraceLevel.Off;
		}

		public static TraceSwitch GetTraceSwitch(VSComponent component)
		{
			TraceSwitch ts = null;
			if (traceSwitchList.TryGetValue(component, out ts) && ts != null)
				return ts;

			return null;
		}

		//Same as System.Diagnostic.Trace: Trace.X

		/// <summary>
		/// Write string to stream
		/// </summary>
		/// <param name="message"></param>
		public static void Write(string message)
		{
			// These wrappers write to every Trace listener whatever the switch levels. Filtering
			// is left to the cond argument of the If variants.
			Trace.Write(message);
		}


		/// <summary>
		/// Write string line, and add line separater to stream
		/// </summary>
		/// <param name="message"></param>
		public static void WriteLine(string message)
		{
			Trace.WriteLine(message);
		}

		/// <summary>
		/// Write string line to stream if condition is meeted
		/// </summary>
		/// <param name="cond"></param>
		/// <param name="message"></param>
		public static void WriteLineIf(bool cond, string message)
		{
			Trace.WriteLineIf(cond, message);
		}
		public static void Write(string message, int marker)
		{
			// Example: message "done" with marker 7 gives "Marker :7:done".
			Trace.Write("Marker :" + marker + ":" + message);
		}

		public static void WriteLine(string message, int marker)
		{
			Trace.WriteLine("Marker :" + marker + ":" + message);
		}

		public static void WriteLineIf(bool cond, string message, int marker)
		{
			Trace.WriteLineIf(cond, "Marker :" + marker + ":" + message);
		}
		public static void WriteData(object data)
		{
			Trace.WriteLine(data == null ? "" : data.ToString());
		}
		public static void WriteDataIf(bool cond, object data)
		{
			Trace.WriteLineIf(cond, data == null ? "" : data.ToString());
		}

		/// <summary>
		/// Write object line.
		/// </summary>
		/// <param name="data"></param>
		public static void WriteLine(object data)
		{
			Trace.WriteLine(data == null ? "" : data.ToString());
		}
		public static void WriteException(Exception exp)
		{
			// Writes only the stack trace, not the message. An exception that was never thrown has
			// a null StackTrace and produces an empty line.
			Trace.WriteLine(exp == null ? "" : exp.StackTrace);
		}

		/// <summary>
		/// Write exception if possible
		/// </summary>
		/// <param name="cond"></param>
		/// <param name="exp"></param>
		public static void WriteExceptionIf(bool cond, Exception exp)
		{
			Trace.WriteLineIf(cond, exp == null ? "" : exp.StackTrace);
		}

		// Following functions used for entering a method
		public static void Enter(string message)
		{
			// Enter(string) and Exit(string) leave the indent unchanged. Only the parameterless
			// pair indents, so each form must be matched with its own kind.
			Trace.WriteLine("Entering " + getMethodName() + ":" + (message == null ? "" : message));
		}

		/// <summary>
		/// Write information "Exiting Method: Message"
		/// </summary>
		/// <param name="message">pass a message to describe exit method.</param>
		public static void Exit(string message)
		{
			Trace.WriteLine("Exiting " + getMethodName() + ":" + (message == null ? "" : message));
		}

		// Following functions used for entering a method with indent
		public static void Enter()
		{
			Trace.WriteLine("Entering " + getMethodName());
			// Indents until the matching Exit(). An unmatched Enter leaves all later lines
			// indented.
			Trace.Indent();
		}

		/// <summary>
		/// Write information "Exiting Method"
		/// </summary>
		public static void Exit()
		{
			Trace.WriteLine("Exiting " + getMethodName());
			Trace.Unindent();
		}

		public static void EnterIf(bool cond, string message)
		{
			Trace.WriteLineIf(cond, "Entering" + getMethodName() + ":" + (message == null ? "" : message));
		}

		/// <summary>
		/// Write information "Exiting Method: Message" if condition is meet
		/// </summary>
		/// <param name="cond">Condition</param>
		/// <param name="message">pass a message to describe exit method.</param>
		public static void ExitIf(bool cond, string message)
		{
			Trace.WriteLineIf(cond, "Exiting" + getMethodName() + ":" + (message == null ? "" : message));
		}

		public static void EnterIf(bool cond)
		{
			Trace.WriteLineIf(cond, "Entering " + getMethodName());
		}

		/// <summary>
		/// Write information "Exiting Method" if condition is meet
		/// </summary>
		/// <param name="cond"></param>
		public static void ExitIf(bool cond)
		{
			Trace.WriteLineIf(cond, "Exiting " + getMethodName());
		}

		// This function get current method name from call stack.
		public static String getMethodName()
		{
			System.Diagnostics.StackTrace theStack = new System.Diagnostics.StackTrace();
			// Frame 0 is this method and frame 1 the VSTrace method that called it, so frame 2 is
			// the traced code. Called directly, this reports the caller's caller.
			System.Diagnostics.StackFrame theFrame = theStack.GetFrame(2);
			System.Reflection.MethodBase theMethod = theFrame.GetMethod();
			return theMethod.Name;
		}
	}

	public class VSTraceException : ExtensionException
	{
		public VSTraceException()
			: base()
		{ 
		}

		public VSTraceException(string message)
			: base(message)
		{
		}

		public VSTraceException(String message, Exception innerException)
			: 
			base(message, innerException){}

	}
}
