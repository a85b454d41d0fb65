/*
 * Receives XML reports from a debugging runtime, parses them and turns each report element into
 * calls on an IController. HandleReport loads the report text into an XmlDocument and passes it,
 * with a byte buffer of variable values, to ProcessDocument, which switches on each element name
 * under the reports root. Variable reports go through DefineVariables, ProcessVariableUpdates,
 * ProcessVariableValToNull and ProcessVariableVisibility in that fixed order. The update pass
 * reads values out of the byte buffer by offset and length after checking the range with
 * IsWithinBuffer. Once SessionEnded has cleared the controller reference, every controller call is
 * skipped, so later reports are still parsed but go nowhere. Parse failures propagate to the
 * caller as exceptions, except in GetIntegerVal, which falls back to a default.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger;

using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.CommandManagement
{
	/// <summary>
	/// Dispatches the reports sent by the debugging runtime to the debugger controller.
	/// </summary>
	[ComVisible(false)]
	public class ReportHandler
	{	
		/// <summary>
		/// Integer codes passed as the first argument of most TraceWriter calls in this class.
		/// </summary>
		[ComVisible(false)]
		private struct TraceCodes
		{
			public const int Trace01 = 1;
			public const int Trace02 = 2;
			public const int Trace03 = 3;
			public const int Trace04 = 4;
			public const int Trace05 = 5;
			public const int Trace06 = 6;
			public const int Trace07 = 7;
			public const int Trace08 = 8;
			public const int Trace09 = 9;
			public const int Trace10 = 10;
			public const int Trace11 = 11;
			public const int Trace12 = 12;
			public const int Trace13 = 13;
			public const int Trace14 = 14;
			public const int Trace15 = 15;
			public const int Trace16 = 16;
			public const int Trace17 = 17;
			public const int Trace18 = 18;
			public const int Trace19 = 19;
			public const int Trace20 = 20;
			public const int Trace21 = 21;
			public const int Trace22 = 22;
			public const int Trace23 = 23;
			public const int Trace24 = 24;
			public const int Trace25 = 25;
			public const int Trace26 = 26;
			public const int Trace27 = 27;
			public const int Trace28 = 28;
			public const int Trace29 = 29;
			public const int Trace30 = 30;
			public const int Trace31 = 31;
			public const int Trace32 = 32;
			public const int Trace33 = 33;
			public const int Trace34 = 34;
			public const int Trace35 = 35;
			public const int Trace36 = 36;
			public const int Trace37 = 37;
			public const int Trace38 = 38;
			public const int Trace39 = 39;
		}
		private const TraceWriter.TraceCategory TRACE_COMPONENT = TraceWriter.TraceCategory.DB2VSC;
		private const System.String TRACE_FILE_NAME = @"ReportHandler.cs";
		/// <summary>
		/// Static writers shared by every ReportHandler instance, one for each method except
		/// IsWithinBuffer; sessionEndTrace is the only one declared public.
		/// </summary>
		private static TraceWriter constructorTrace = new TraceWriter();
		private static TraceWriter sessionStartTrace = new TraceWriter();
		public static TraceWriter sessionEndTrace = new TraceWriter();
		private static TraceWriter reportTrace = new TraceWriter();
		private static TraceWriter documentTrace = new TraceWriter();
		private static TraceWriter defineVariablesTrace = new TraceWriter();
		private static TraceWriter integerValueTrace = new TraceWriter();
		private static TraceWriter variableUpdatesTrace = new TraceWriter();
		private static TraceWriter nullVariablesTrace = new TraceWriter();
		private static TraceWriter visibilityTrace = new TraceWriter();

        /// <summary>
        /// Receives every dispatched report. Each use is guarded by a null check, so while it is
        /// null reports are still parsed, and can still throw, but produce no calls. Only the
        /// constructor sets it and only SessionEnded clears it.
        /// </summary>
        private IController m_objController;

		//This is defined to specify the encoding used for getting strings from byte arrays.
		private System.Text.Encoding encoding = new UTF8Encoding();

        /// <summary>
        /// A null controller is accepted; the handler then parses reports without dispatching them.
        /// </summary>
        public ReportHandler(IController controller)
		{
			constructorTrace.a(TRACE_FILE_NAME, TRACE_COMPONENT, 4, "ReportHandler::ReportHandler-->", TraceCodes.Trace01);
			m_objController = controller;
			constructorTrace.a(TraceCodes.Trace02, 0);
		}

		/// <summary>
		/// Called at the beginning of a debug session.
		/// </summary>
		public void SessionStarted()
		{			
			sessionStartTrace.a(TRACE_FILE_NAME, TRACE_COMPONENT, 4, "ReportHandler::OnStartDebugSession-->", TraceCodes.Trace03);
			if(m_objController != null)
				m_objController.atSessionStart();
			sessionStartTrace.a(TraceCodes.Trace04, 0);
		}

		/// <summary>
		/// Called at the end of a debug session.
		/// </summary>
		public void SessionEnded()
		{			
			sessionEndTrace.a(TRACE_FILE_NAME, TRACE_COMPONENT, 4, "ReportHandler::OnEndDebugSession-->", TraceCodes.Trace30);
			if(m_objController != null)
				m_objController.atSessionEnd();
			// Cleared after atSessionEnd, so a repeated SessionEnded or any later report makes no
			// controller calls; nothing in this class can set it again.
			m_objController = null;
			sessionEndTrace.a(TraceCodes.Trace31, 0);
		}

		///<summary>
		///Processes the given report. The report text is normalized, loaded as XML and dispatched
		///together with the binary data that accompanies it.
		///</summary>
		///<param name="report">This is the XML report sent by the runtime.</param>
		///<param name="xmlData">This is any optional binary data sent by the runtime.</param>
		///
		public void HandleReport(string report, byte[] xmlData)
		{			
			reportTrace.a(TRACE_FILE_NAME, TRACE_COMPONENT, 4, "ReportHandler::ProcessReport-->", TraceCodes.Trace05);
			try
			{
				// A null or empty report is ignored without error; anything else must load as XML
				// or the exception reaches the caller.
				if(report != null && report.Length != 0)
				{					
					string report_xml;
					// The normalized text is what gets traced and loaded; the raw report string is
					// not used after this point.
					report_xml = TextNormalizer.Normalize(report);
					reportTrace.a(TraceCodes.Trace06, report_xml);
					if(xmlData.Length > 0)
						reportTrace.a(TraceCodes.Trace32, "ReportHandler::ProcessReport data", xmlData);
					System.Xml.XmlDocument reportDoc = new XmlDocument();
					// With no resolver, external references such as DTDs or external entities are
					// not fetched while the document loads.
					reportDoc.XmlResolver = null;
					reportDoc.LoadXml(report_xml);
					// xmlData is passed along unchanged; only the changevars pass reads from it,
					// by offset and length.
					ProcessDocument(reportDoc, xmlData);
				}
			}
			catch(System.Exception e)
			{
				// Any failure, including an XmlException from LoadXml or an error raised inside
				// ProcessDocument, has its message and stack trace handed to reportTrace and is
				// then rethrown.
				reportTrace.c(TraceCodes.Trace33, e.Message);
				reportTrace.c(TraceCodes.Trace34, e.StackTrace);
				throw e;
			}
			reportTrace.a(TraceCodes.Trace07, 0);
		}

		///<summary>
		///Processes the given report XML document. Each child element of the root is a report whose
		///element name gives its type. Processing is done based on the information contained in the element.
		///</summary>
		///<param name="doc">The XML document to process.</param>
		///<param name="xmlData">Buffer containing data accompanying this report.</param>
		///<exception cref="System.FormatException">Indicates an error attempting to convert string to
		///primitive numeric type.</exception>
		///<exception cref="System.ArgumentNullException">Indicates attempt to convert null string.</exception>
		///<exception cref="System.OverflowException">Indicates attempt to convert to small or large number.
		///</exception>
		public void ProcessDocument(System.Xml.XmlDocument doc, byte[] xmlData)
		{
			documentTrace.a(TRACE_FILE_NAME, TRACE_COMPONENT, 4, "ReportHandler::ProcessReport-->", TraceCodes.Trace08);
			try
			{			
				// iterate over the child nodes to process each report
				System.Xml.XmlNodeList reports = doc.SelectNodes("/reports/*");
				System.Xml.XmlNodeList varDefNodes = null;
				// initialize default atts
				System.String id = "-1";
				// These locals are declared outside the loop and keep the values left by the
				// previous report. id is never reassigned, so every controller call below receives
				// -1 as its first argument.
				System.String name = null;
				System.String ln = null;
				System.String sn = null;
				System.String instance = null;
				System.String rt = null;
				System.String hrt = null;
				System.String reason = null;

				// Reports are handled in document order, with one switch case per element name,
				// and names with no case are skipped. A root not named reports yields no nodes,
				// and the method returns without dispatching anything.
				foreach(System.Xml.XmlNode report in reports)
				{
                    switch (report.Name)
                    {
                        case "routine":
                            // Each appvar child describes one routine. The routineType child is
                            // parsed into rtl before hrt is reused for headerRoute, so the two
                            // reads must stay in this order.
                            varDefNodes = report.SelectNodes("appvar");
                            foreach (System.Xml.XmlNode varNode in varDefNodes)
                            {
                                hrt = varNode.SelectSingleNode("routineType").Value;
                                // Enum.Parse accepts a RoutineType member name or a numeric string
                                // and throws ArgumentException for anything else.
                                RoutineType rtl = (RoutineType)Enum.Parse(typeof(RoutineType), hrt);
                                name = varNode.SelectSingleNode("schemaName").Value;
                                sn = varNode.SelectSingleNode("specificName").Value;
                                ln = varNode.SelectSingleNode("line").Value;
                                hrt = varNode.SelectSingleNode("headerRoute").Value;
                                if (m_objController != null)
                                    m_objController.addRoutine(name, ln, sn, hrt, rtl);
                            }
                            break;
                        // The continue, break, breakpoint and exception cases share one shape. The
                        // line comes from the element's InnerText, and schemaName, specificName
                        // and instanceId come from child nodes. Line and instance go through
                        // int.Parse, so non-numeric text raises FormatException and stops
                        // processing of the remaining reports.
                        case "continue":
                            ln = report.InnerText;
                            name = report.SelectSingleNode("schemaName").Value;
                            sn = report.SelectSingleNode("specificName").Value;
                            instance = report.SelectSingleNode("instanceId").Value;
                            if (m_objController != null)
                                m_objController.atLine(int.Parse(id), name, int.Parse(ln), int.Parse(instance), sn);
                            break;
                        case "break":
                            ln = report.InnerText;
                            name = report.SelectSingleNode("schemaName").Value;
                            sn = report.SelectSingleNode("specificName").Value;
                            instance = report.SelectSingleNode("instanceId").Value;
                            if (m_objController != null)
                                m_objController.atBreak(int.Parse(id), name, int.Parse(ln), int.Parse(instance), sn);
                            break;
                        case "breakpoint":
                            ln = report.InnerText;
                            name = report.SelectSingleNode("schemaName").Value;
                            // breakpointNumber is kept in rt and parsed to an int for
                            // atBreakpoint.
                            rt = report.SelectSingleNode("breakpointNumber").Value;
                            sn = report.SelectSingleNode("specificName").Value;
                            instance = report.SelectSingleNode("instanceId").Value;
                            if (m_objController != null)
                                m_objController.atBreakpoint(int.Parse(id), name, int.Parse(rt), int.Parse(ln), int.Parse(instance), sn);
                            break;
                        case "exception":
                            ln = report.InnerText;
                            name = report.SelectSingleNode("schemaName").Value;
                            // exceptionReason is passed on as a string, unparsed.
                            reason = report.SelectSingleNode("exceptionReason").Value;
                            sn = report.SelectSingleNode("specificName").Value;
                            instance = report.SelectSingleNode("instanceId").Value;
                            if(m_objController != null)
                                m_objController.atException(int.Parse(id), name, int.Parse(ln), int.Parse(instance), sn, reason);
                            break;
                        case "sessionend":	
                            // SessionEnded clears the controller, so any reports that follow in
                            // this same document are parsed but not dispatched.
                            SessionEnded();
                            break;
                        case "callstack":
                            // The call stack is cleared before frames are added, so each callstack
                            // report replaces it rather than appending to it. A callstack with no
                            // frame children leaves it empty.
                            if (m_objController != null)
                                m_objController.clearCallStack();
                            var frames = report.SelectNodes("frame");
                            foreach (System.Xml.XmlNode frame in frames)
                            {
                                // For frames, specificName is parsed as an integer and passed as
                                // the third argument, while the frame's InnerText supplies the
                                // name.
                                sn = frame.SelectSingleNode("specificName").Value;
                                name = frame.InnerText;
                                if (m_objController != null)
                                    m_objController.addCallStackFrame(int.Parse(id), name, int.Parse(sn));
                            }
                            break;
                        case "changevars":
                            name = report.SelectSingleNode("schemaName").Value;

                            // The four passes run in this fixed order whatever the order of
                            // elements inside the report, because each pass acts only on its own
                            // element names: definitions, then values, then nulls, then
                            // visibility.
                            DefineVariables(report, name);

                            // Process remaining variables
                            ProcessVariableUpdates(report, name, xmlData);

                            ProcessVariableValToNull(report, name);

                            ProcessVariableVisibility(report, name);
                            break;
                        case "debuggerquery":
                            // Recognised but produces no controller call.
                            break;
                        case "sessiontimeout":
                            if (m_objController != null)
                                m_objController.SessionTimeout();
                            break;
                    }
				}
			}
			catch(System.Exception e)
			{
				// The message and stack trace go to documentTrace before the rethrow;
				// HandleReport's own catch then sees the same exception.
				documentTrace.c(TraceCodes.Trace38, e.Message);
				documentTrace.c(TraceCodes.Trace39, e.StackTrace);

				throw e;
			}
			documentTrace.a(TraceCodes.Trace09, 0);
		}

		///Defines all bit and text variables in the given node.
        ///
		private void DefineVariables(System.Xml.XmlNode start_var_def, string schema_name)
		{
			defineVariablesTrace.a(TRACE_FILE_NAME, TRACE_COMPONENT, 4, "ReportHandler::DefineVariables-->", TraceCodes.Trace12);
			System.Xml.XmlNodeList varDefNodes = null;
            // Only the four definition element names are selected here; value, null and visibility
            // elements under the same report are left to the later passes.
            varDefNodes = start_var_def.SelectNodes("textvardef|largetextvardef|bitvardef|largebitvardef");
			foreach(System.Xml.XmlNode varDefNode in varDefNodes)
			{
				//fetch the attributes and call the callback for each variable
				int scope = -1;
				int var_length = -1;
				int max_length = -1;
				int var_id = -1;

				string instance_id = "-1";
				string true_val_string = null;
				string routine_type_string = null;
				string var_name = null;
				VariableType routine_type;

				// scope, id, name, len and routineType are required. A missing one makes
				// SelectSingleNode return null and the Value access throws, and a non-numeric
				// scope, id or len throws from Int32.Parse. routine_type_string is reused as the
				// scratch string for every attribute.
				routine_type_string = varDefNode.SelectSingleNode("@scope").Value;
				scope = System.Int32.Parse(routine_type_string);

				routine_type_string = varDefNode.SelectSingleNode("@id").Value;
				var_id = System.Int32.Parse(routine_type_string);

				var_name = varDefNode.SelectSingleNode("@name").Value;

				// trueval is optional and stays null when absent.
				System.Xml.XmlNode trueValNode = varDefNode.SelectSingleNode("@trueval");
				if (trueValNode != null)
				{
					true_val_string = trueValNode.Value;
				}

				routine_type_string = varDefNode.SelectSingleNode("@len").Value;
				max_length = System.Int32.Parse(routine_type_string);

				// bitlen is optional; without it var_length stays -1, and it is passed on only for
				// textvardef.
				System.Xml.XmlNode bitNode = varDefNode.SelectSingleNode("@bitlen");
				if (bitNode != null)
				{
					routine_type_string = bitNode.Value;
					var_length = System.Int32.Parse(routine_type_string);
				}

				routine_type_string = varDefNode.SelectSingleNode("@routineType").Value;
				// Enum.Parse takes a VariableType member name or number and throws on anything
				// else.
				routine_type = (VariableType)Enum.Parse(typeof(VariableType), routine_type_string);

				// instance_id is never changed, so every definition call gets -1 as its instance.
				// For example, a textvardef with scope 1, id 5, name x, len 10 and bitlen 80
				// yields defineTextVariable(-1, schema_name, 5, x, null, 1, routine_type, 10, 80).
				switch(varDefNode.Name)
				{
					case "textvardef":
						if (m_objController != null)
							m_objController.defineTextVariable(int.Parse(instance_id), schema_name, var_id, var_name, true_val_string, scope, routine_type, max_length, var_length);
						break;
					case "largetextvardef":
						if (m_objController != null)
							m_objController.defineLargeTextVariable(int.Parse(instance_id), schema_name, var_id, var_name, true_val_string, scope, routine_type, max_length);
						break;
					case "bitvardef":
						if (m_objController != null)
							m_objController.defineBitVariable(int.Parse(instance_id), schema_name, var_id, var_name, true_val_string, scope, routine_type, max_length);
						break;
					case "largebitvardef":
						if (m_objController != null)
							m_objController.defineLargeBitVariable(int.Parse(instance_id), schema_name, var_id, var_name, true_val_string, scope, routine_type, max_length);
						break;
				}
			}
			defineVariablesTrace.a(TraceCodes.Trace13, 0);
		}

		///Reads an integer value from the given node, falling back to a default value.
		///
		///@param node XML Node to find string val in.
		///@param node_path Path in node to look for num val.
		///@param default_val Default value.
		///@return integer value found, or the default value.
		private static int GetIntegerVal(System.Xml.XmlNode node, string node_path, int default_val)
		{
			int new_val = -1;
			System.Xml.XmlNode var_size_node;
			integerValueTrace.a(TRACE_FILE_NAME, TRACE_COMPONENT, 4, "ReportHandler::GetIntegerVal-->", TraceCodes.Trace14);
			// The default is set first so that it survives every early exit. A missing node, or
			// text that fails to parse, returns default_val. For example, offset 12 gives 12,
			// while offset abc or no offset attribute gives the default, -1 at every call in this
			// class.
			new_val = default_val;
			try
			{
				// Only FormatException, ArgumentNullException and OverflowException are caught
				// below. Any other exception, such as an XPathException from an invalid node_path,
				// leaves the method.
				var_size_node = node.SelectSingleNode(node_path);
				if (var_size_node != null)
					new_val = Int32.Parse(var_size_node.Value);
			}
			catch(System.FormatException e)
			{				
				integerValueTrace.a(TraceCodes.Trace15, e.Message, 0);				
			}
			catch(System.ArgumentNullException e)
			{
				integerValueTrace.a(TraceCodes.Trace16, e.Message, 0);
			}
			catch(System.OverflowException e)
			{
				integerValueTrace.a(TraceCodes.Trace17, e.Message, 0);
			}		
			integerValueTrace.a(TraceCodes.Trace18, new_val);
			return new_val;
		}
			
		/// Updates all outstanding variable values.
		private void ProcessVariableUpdates(System.Xml.XmlNode start_var_def, string schema_name, byte[] xmlData)
		{
			variableUpdatesTrace.a(TRACE_FILE_NAME, TRACE_COMPONENT, 4, "ReportHandler::ProcessVariableUpdates-->", TraceCodes.Trace19);

			int var_id = -1;
			// Every update below is reported with instance 1.
			int instance = 1;

			// now if there is one or more variable update nodes, update the
			// changed variable values
			System.Xml.XmlNodeList varDefNodes = start_var_def.SelectNodes("*");
			// All children are visited, including the definition elements, which fall through to
			// the default case. Each value element is handled on its own, and a bad one is skipped
			// with continue without affecting the rest.
			foreach(System.Xml.XmlNode varDefNode in varDefNodes)
			{
				// A missing or unparsable id gives -1, which is still passed on.
				var_id = GetIntegerVal(varDefNode, "@id", -1);

				switch(varDefNode.Name)
				{
	               case "bitvarvalue":
	                    // There is no explicit -1 check here because IsWithinBuffer rejects
	                    // negative offsets and lengths, so a missing offset or length fails the
	                    // range test.
	                    int bit_val_offset = GetIntegerVal(varDefNode, "@offset", -1);
						int bit_val_length = GetIntegerVal(varDefNode, "@length", -1);
						if(!IsWithinBuffer(xmlData, bit_val_offset, bit_val_length))
						{
							string bad_bit_vals_string = System.String.Format("[bad values - offset:{0} length:{1}", bit_val_offset, bit_val_length);
							variableUpdatesTrace.a(false, TraceCodes.Trace24, bad_bit_vals_string);
							continue;
						}
						// The bytes are copied into a new array of exactly bit_val_length. For
						// example, with a 20-byte xmlData, offset 4 and length 8 copy bytes 4
						// through 11.
						byte[] scratch_bit_val_to_buffer = new byte[bit_val_length];
						// copy the required bytes from the report buffer to the scratch buffer
						System.Array.Copy(xmlData, bit_val_offset, scratch_bit_val_to_buffer, 0, bit_val_length);
						// now that we've got the value, call the front-end callback
						if(m_objController != null)
							m_objController.updateBitVariable(instance, schema_name, var_id, scratch_bit_val_to_buffer, bit_val_length);
						break;
					case "textvarvalue":
						int value_offset = GetIntegerVal(varDefNode, "@offset", -1);
						int value_length = GetIntegerVal(varDefNode, "@length", -1);
						int value_bit_length = GetIntegerVal(varDefNode, "@bitLength", -1);
						string new_val_string = null;

						// bitLength must be present and numeric, although its value is used only
						// in the failure message.
						if(value_offset == -1 || value_length == -1 || value_bit_length == -1 || !IsWithinBuffer(xmlData, value_offset, value_length))
						{
							string new_vals_string = System.String.Format("[bad values - offset:{0} length:{1} bitLength:{2}", value_offset, value_length, value_bit_length);
							variableUpdatesTrace.a(false, TraceCodes.Trace26, new_vals_string);
							continue;
						}
						// Decoded as UTF-8 through the encoding field. With UTF8Encoding's default
						// settings, invalid byte sequences become replacement characters instead
						// of throwing.
						new_val_string = encoding.GetString(xmlData, value_offset, value_length);
						
						if(m_objController != null)
							m_objController.updateTextVariable(instance, schema_name, var_id, new_val_string);
						break;
					case "bitvarchunk":
						var offset = GetIntegerVal(varDefNode, "@offset", -1);
						var length = GetIntegerVal(varDefNode, "@length", -1);
						// chunk_offset is not checked for -1 and is passed to
						// updateLargeBitVariable as read; only the offset and length range is
						// validated.
						var chunk_offset = GetIntegerVal(varDefNode, "@chunkOffset", -1);
						System.String valueMsg = System.String.Format("values - offset:{0} length:{1} xmlData:{2} chunkLength:{3}", offset, length, xmlData.Length, chunk_offset);
						variableUpdatesTrace.c(TraceCodes.Trace23, valueMsg);
						if(!IsWithinBuffer(xmlData, offset, length))
						{
							variableUpdatesTrace.a(false, TraceCodes.Trace25, "[bad " + valueMsg);
							continue;
						}
						// length bytes starting at offset are copied into a new array, which goes
						// to the controller together with chunk_offset and length.
						byte[] value = new byte[length];
						System.Array.Copy(xmlData, offset, value, 0, length);
						// now that we've got the value, call the front-end callback
                        if (m_objController != null)
                            m_objController.updateLargeBitVariable(instance, schema_name, var_id, chunk_offset, length, value);
						break;
					case "textvarchunk":
						int totalDataOffset = GetIntegerVal(varDefNode, "@offset", -1);
						int totalDataLength = GetIntegerVal(varDefNode, "@length", -1);
						int chunkOffset = GetIntegerVal(varDefNode, "@chunkOffset", -1);
						// chunkLength is read but not validated, and it is passed before
						// chunkOffset. The decoded string covers length bytes of xmlData starting
						// at offset.
						int chunkLength = GetIntegerVal(varDefNode, "@chunkLength", -1);
						
						string valuesString = null;
						if(totalDataOffset == -1 || totalDataLength == -1 || chunkOffset == -1 || !IsWithinBuffer(xmlData, totalDataOffset, totalDataLength))
						{
							string bad_vals_string = System.String.Format("[bad values - offset:{0} length:{1} chunkOffset:{2}", totalDataOffset, totalDataLength, chunkOffset);
							variableUpdatesTrace.a(false, TraceCodes.Trace28, bad_vals_string);
							continue;
						}
						valuesString = encoding.GetString(xmlData, totalDataOffset, totalDataLength);
						if(m_objController != null)
							m_objController.updateLargeTextVariable(instance, schema_name, var_id, chunkLength, chunkOffset, valuesString);
						break;
					default:
						break;
				}
			}
			variableUpdatesTrace.a(TraceCodes.Trace20, 0);
		}

		// checks that the given range lies inside the data buffer
		private static bool IsWithinBuffer(byte[] data, int offset, int length)
		{
			// Written as offset <= data.Length - length so that no addition can overflow; with
			// both values non-negative the subtraction stays in range. For a 10-byte buffer,
			// offset 4 and length 6 pass (4 <= 4), while offset 5 and length 6 fail. An empty
			// buffer accepts only offset 0 with length 0, and a null buffer accepts nothing.
			return data != null && offset >= 0 && length >= 0 && offset <= data.Length - length;
		}

		// processes null-ed variables
		private void ProcessVariableValToNull(System.Xml.XmlNode start_var_def, string schema_name)
		{
			nullVariablesTrace.a(TRACE_FILE_NAME, TRACE_COMPONENT, 4, "ReportHandler::ProcessVariableValToNull-->", TraceCodes.Trace21);
			// now if there is one or more variable nulled nodes, update the
			// changed variable values
			System.Xml.XmlNodeList null_var_def_nodes = start_var_def.SelectNodes("valtonull");

			// Each valtonull element nulls one variable. Its id falls back to -1 through
			// GetIntegerVal, and the instance is always 1.
			foreach(System.Xml.XmlNode nullVarDefNode in null_var_def_nodes)
			{
				int var_id = GetIntegerVal(nullVarDefNode, "@id", -1);
				int instance = 1;
				if(m_objController != null)
					m_objController.updateVariableToNull(instance, schema_name, var_id);
			}

			nullVariablesTrace.a(TraceCodes.Trace22, 0);
		}

		// processes hidden variables
		private void ProcessVariableVisibility(System.Xml.XmlNode start_var_def, string schema_name)
		{
			visibilityTrace.a(TRACE_FILE_NAME, TRACE_COMPONENT, 4, "ReportHandler::ProcessVariableVisibility-->", TraceCodes.Trace21);
			// now if there is one or more hidden variable nodes, update the
			// variable visibility
			System.Xml.XmlNodeList nullVarDefNodes = start_var_def.SelectNodes("hidden");

			foreach(System.Xml.XmlNode nullVarDefNode in nullVarDefNodes)
			{
				// Unlike the other update passes, this one parses id and the element text with
				// Int32.Parse directly, so a missing id or non-numeric text throws. Any non-zero
				// number sets visibility true and 0 sets it false.
				if(nullVarDefNode != null)
				{
					//fetch the id and call the callback for each variable						
					int var_id = Int32.Parse(nullVarDefNode.SelectSingleNode("@id").Value);
					//Get the visiblity
					bool visibility = Int32.Parse(nullVarDefNode.InnerText) != 0;
					int instance = 1;

					if(m_objController != null)
						m_objController.updateVariableVisibility(instance, schema_name, var_id, visibility);
				}
			}

			visibilityTrace.a(TraceCodes.Trace22, 0);
		}
    }
}
