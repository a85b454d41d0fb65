/*
 * Exposes, through the COM-registered CommandHelper class that implements ICommandHelper2, helpers
 * a host calls to launch tools, show Windows Forms dialogs and reach settings, model and
 * identifier utilities. Tool launches all go through RunTool, which builds a path under the
 * directory returned by the static GetDB2Path, starts the process and waits for it to exit. The
 * dialog methods SelectConnection, MyChooseFont and RunParameterValueDialog fill their out
 * parameters with results only when the user confirms, and leave empty defaults otherwise. The
 * class has no instance fields; its shared state is the static ...Trace fields, sourceFileName and
 * language, which most methods pass to a call at entry and again before returning.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vc2cs
{
	/// <summary>
	/// This file implements ICommandHelper2.  
	/// This interface is used by the "db2cmd" wizards
	/// to get important GUI-specific information not normally accessible from
	/// the "nongui" part of db2vc2cs.
	/// </summary>

	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None),
	System.Runtime.InteropServices.ProgId("IBM.db2vc2cs.CommandHelper.3"),
	System.Runtime.InteropServices.Guid("c5f3c3d7-890a-433e-a15d-739ace145bbf")]
	public class CommandHelper: ICommandHelper2
	{
		/// <summary>
		/// Each static field serves one method and is shared by every instance and thread; a method
		/// calls its field on entry and again before leaving, often in a finally block so the
		/// second call runs even when RunTool throws.
		/// </summary>
		static IBM.Data.Tools.db2vutlx.b runToolTrace=new IBM.Data.Tools.db2vutlx.b(),
		showExplorerTrace=new IBM.Data.Tools.db2vutlx.b(),
		showDevCenterTrace=new IBM.Data.Tools.db2vutlx.b(),
		showControlCenterTrace=new IBM.Data.Tools.db2vutlx.b(),
		showReplicationCenterTrace=new IBM.Data.Tools.db2vutlx.b(),
		showCommandCenterTrace=new IBM.Data.Tools.db2vutlx.b(),
		showTaskCenterTrace=new IBM.Data.Tools.db2vutlx.b(),
		showHealthCenterTrace=new IBM.Data.Tools.db2vutlx.b(),
		showJournalCenterTrace=new IBM.Data.Tools.db2vutlx.b(),
		showInfoCenterTrace=new IBM.Data.Tools.db2vutlx.b(),
		selectConnectionTrace=new IBM.Data.Tools.db2vutlx.b(),
		collectGarbageTrace=new IBM.Data.Tools.db2vutlx.b(),
		getOptionsFileNameTrace=new IBM.Data.Tools.db2vutlx.b(),
		getOptionsFileXmlTrace=new IBM.Data.Tools.db2vutlx.b(),
		setOptionsFileXmlTrace=new IBM.Data.Tools.db2vutlx.b(),
		getXmlEncodingTrace=new IBM.Data.Tools.db2vutlx.b(),
		chooseFontTrace=new IBM.Data.Tools.db2vutlx.b(),
		convertConnectionXmlTrace=new IBM.Data.Tools.db2vutlx.b(),
		getModelXmlTrace=new IBM.Data.Tools.db2vutlx.b(),
		formatModelIdentifierTrace=new IBM.Data.Tools.db2vutlx.b(),
		parseUserIdentifierTrace=new IBM.Data.Tools.db2vutlx.b(),
		getQuotedNameTrace=new IBM.Data.Tools.db2vutlx.b(),
		isProviderInstalledTrace=new IBM.Data.Tools.db2vutlx.b(),
		forceCacheSaveTrace=new IBM.Data.Tools.db2vutlx.b(),
		readFileTrace=new IBM.Data.Tools.db2vutlx.b(),
		appendFileTrace=new IBM.Data.Tools.db2vutlx.b();
		/// <summary>
		/// Passed as the fourth argument of every opening call on a ...Trace field and to the trace
		/// object in GetDB2Path, so all of them report the same source path.
		/// </summary>
		static string sourceFileName="Java/eclipsePlugins/cs/IBM.Data.DB2/CommandHelper.cs";
        /// <summary>
        /// Passed as the second argument of the opening call in most methods; GetModelXML,
        /// IsProviderInstalled, ForceCacheSave, GetDB2Path, ReadFile and AppendFile pass b.a.CSharp
        /// directly instead.
        /// </summary>
        static b.a language = b.a.CSharp;
		/// <summary>
		/// Starts toolName from a subdirectory of the DB2 install path and blocks the calling
		/// thread until the process exits. Any exception, including ArgumentNullException from
		/// Path.Combine when GetDB2Path returns null, is passed to runToolTrace and rethrown; throw
		/// ex resets the stack trace, so the original one survives only in the string handed to
		/// runToolTrace. The finally call runs on both paths.
		/// </summary>
		private void RunTool(string toolName, string arguments)
		{int key = 10;
        runToolTrace.a(StringDecoder.Decode("1|0|0|2", key), language, 1, sourceFileName, 0);try{System.Diagnostics.ProcessStartInfo  startInfo = new System.Diagnostics.ProcessStartInfo();
			string db2Path=GetDB2Path();
			// The subdirectory name comes from StringDecoder.Decode; toolDirectory is also set as
			// the working directory below, so relative paths used by the tool resolve there.
			string toolDirectory=System.IO.Path.Combine(db2Path,StringDecoder.Decode("4|0|0|5", key));
			string toolPath=System.IO.Path.Combine(toolDirectory,toolName);

			runToolTrace.c(0, StringDecoder.Decode("6|0|0|7", key) + toolPath + StringDecoder.Decode("8|0|0|9", key) + arguments);
			// With shell execute on, FileName may name a file that opens through its association,
			// not only an executable, and ErrorDialog false makes a start failure throw instead of
			// showing a dialog.
			startInfo.UseShellExecute=true;
			startInfo.ErrorDialog=false;
			startInfo.FileName=toolPath;
			startInfo.Arguments=arguments;
			startInfo.CreateNoWindow=true;
			startInfo.WorkingDirectory=toolDirectory;
			startInfo.WindowStyle=System.Diagnostics.ProcessWindowStyle.Hidden;
		
			System.Diagnostics.Process process=System.Diagnostics.Process.Start(startInfo);
			runToolTrace.c(0, StringDecoder.Decode("10|0|0|17", key));
			// WaitForExit has no timeout, so a caller such as ShowDevCenter does not return until
			// the launched tool closes.
			process.WaitForExit();}catch(System.Exception ex){runToolTrace.a(0,ex.ToString()+StringDecoder.Decode("18|0|0|13", key)+ex.StackTrace, 0);
			throw ex;}finally{runToolTrace.a(0);}
		}
		/// <summary>
		/// Unlike the other Show methods, this one launches nothing; it only makes two calls on
		/// showExplorerTrace.
		/// </summary>
		public void ShowExplorer() {int key = 0;
            showExplorerTrace.a(StringDecoder.Decode("19|0|0|26", key), language, 1, sourceFileName, 10);
			showExplorerTrace.a(10);

		}
		public void ShowDevCenter() {int key = 14;
            showDevCenterTrace.a(StringDecoder.Decode("27|0|0|28", key), language, 1, sourceFileName, 20);
			// The finally block makes the closing call on showDevCenterTrace run whether or not
			// RunTool throws; the exception itself still reaches the caller.
			try{RunTool(StringDecoder.Decode("29|0|0|30", key),StringDecoder.Decode("31|0|0|32", key));}finally{showDevCenterTrace.a(20);}
		}
		public void ShowControlCenter() {int key = 3;
            showControlCenterTrace.a(StringDecoder.Decode("33|0|0|34", key), language, 1, sourceFileName, 30);
			// An empty argument string is passed here, as in every other Show method that runs a
			// tool except ShowDevCenter.
			try{RunTool(StringDecoder.Decode("35|0|0|37", key),"");}finally{showControlCenterTrace.a(20);}
			// Runs only when RunTool returned normally; on an exception only the call in the
			// finally block above is made.
			showControlCenterTrace.a(30);
        }
		public void ShowReplicationCenter() {int key = 4;
            showReplicationCenterTrace.a(StringDecoder.Decode("38|0|0|39", key), language, 1, sourceFileName, 40);
			try{RunTool(StringDecoder.Decode("40|0|0|41", key),"");}finally{showReplicationCenterTrace.a(40);}
		}

		public void ShowCommandCenter() {int key = 17;
            showCommandCenterTrace.a(StringDecoder.Decode("42|0|0|43", key), language, 1, sourceFileName, 50);
			try{RunTool(StringDecoder.Decode("44|0|0|45", key),"");}finally{showCommandCenterTrace.a(50);}
		}

		public void ShowTaskCenter() {int key = 15;
            showTaskCenterTrace.a(StringDecoder.Decode("46|0|0|47", key), language, 1, sourceFileName, 50);
			try{ RunTool(StringDecoder.Decode("48|0|0|49", key),"");}finally{showTaskCenterTrace.a(50);}
		}
		public void ShowHealthCenter() {	int key = 10;
            showHealthCenterTrace.a(StringDecoder.Decode("50|0|0|52", key), language, 1, sourceFileName, 50);
			try{  RunTool(StringDecoder.Decode("53|0|0|54", key),"");}finally{showHealthCenterTrace.a(50);}
		}
		public void ShowJournalCenter() {int key = 15;
            showJournalCenterTrace.a(StringDecoder.Decode("55|0|0|56", key), language, 1, sourceFileName, 80);
			try{  RunTool(StringDecoder.Decode("57|0|0|58", key),"");}finally{showJournalCenterTrace.a(80);}
		}

		public void ShowInfoCenter() {int key = 14;
            showInfoCenterTrace.a(StringDecoder.Decode("59|0|0|60", key), language, 1, sourceFileName, 90);
			try{RunTool(StringDecoder.Decode("60|0|0|61", key),"");}finally{showInfoCenterTrace.a(90);}
		}

		/// <summary>
		/// Displays the DB2 connection selection dialog.
		/// </summary>
		public void SelectConnection(string connectionName, out string selectedConnection) 
		{int key = 11;
            selectConnectionTrace.a(StringDecoder.Decode("61|0|0|62", key), language, 1, sourceFileName, 100);
			// Assigned first so the out parameter has a value on every path; it stays empty unless
			// the dialog ends with OK.
			selectedConnection="";
			IBM.Data.Tools.db2vcmui.gui.DB2ConnSelectionForm frm =
				new IBM.Data.Tools.db2vcmui.gui.DB2ConnSelectionForm ();
			try 
			{
				// A null or empty connectionName leaves the form's own initial selection in place.
				if (connectionName!=null && connectionName.Length>0) 
				{
					frm.ConnectionName = connectionName;
				}
				// The break makes this loop run at most once, so it acts as an if: an OK result
				// copies the form's ConnectionName, and any other result leaves the empty string.
				while (frm.ShowDialog ()== DialogResult.OK) 
				{
					selectedConnection = frm.ConnectionName;
					break;
				}
			}
			finally 
			{
				// The form is disposed even when ShowDialog throws; in that case the closing call
				// on selectConnectionTrace below is skipped.
				if (frm!=null) frm.Dispose();
			}
			selectConnectionTrace.a(100);
		}

		public void CollectGarbage()
		{int key = 19;
            collectGarbageTrace.a(StringDecoder.Decode("73|0|0|64", key), language, 1, sourceFileName, 110);
			// Forces a full, blocking collection of all generations on each call, so every caller
			// pays that pause.
			System.GC.Collect();
			collectGarbageTrace.a(110);
		}
		public void GetOptionsFileName(out string fileName)
		{int key = 15;
            getOptionsFileNameTrace.a(StringDecoder.Decode("74|0|0|65", key), language, 1, sourceFileName, 120);
			fileName=IBM.Data.Tools.db2vcxml.FileUtil.getDefaultUserSettingsFile();
			getOptionsFileNameTrace.a(120);
		}
		public void GetOptionsFileXML(out string xml)
		{int key = 17;
            getOptionsFileXmlTrace.a(StringDecoder.Decode("76|0|0|66", key), language, 1, sourceFileName, 130);
			xml=IBM.Data.Tools.db2vcxml.p.a();
			getOptionsFileXmlTrace.a(130);
		}

		public void SetOptionsFileXML(string xml)
		{int key = 15;
            setOptionsFileXmlTrace.a(StringDecoder.Decode("78|0|0|67", key), language, 1, sourceFileName, 140);
			IBM.Data.Tools.db2vcxml.p.a(xml);
			IBM.Data.Tools.db2vcxml.p.b();
			setOptionsFileXmlTrace.a(140);
		}

		/// <summary>
		/// Marked Obsolete and not traced; it reports true whatever the environment.
		/// </summary>
		[Obsolete]
		public void IsAddinAvailable(out bool available)
		{
			available=true;
		}

		public void GetXMLEncoding(out string encoding)
		{int key = 4;
            getXmlEncodingTrace.a(StringDecoder.Decode("80|0|0|68", key), language, 1, sourceFileName, 160);
			encoding=IBM.Data.Tools.db2vutlx.f.a();
			getXmlEncodingTrace.a(160);
		}

		/// <summary>
		/// Use Windows Forms Font Chooser to pick a font
		/// </summary>
		/// <param name="fontName">Font name to show in the dialog</param>
		/// <param name="fontSize">Font size (pts)</param>
		/// <param name="newFontName">new Font name or "" if none</param>
		/// <param name="newFontSize">new Font size or 0 if none</param>
		public void MyChooseFont(string fontName, float fontSize, out string newFontName, out float newFontSize)
		{int key = 14;
            chooseFontTrace.a(StringDecoder.Decode("82|0|0|69", key), language, 1, sourceFileName, 170);
			// Outputs are reset to an empty name and size 0, which is what the caller gets back
			// when the dialog is cancelled.
			newFontName="";
			newFontSize=0;
			System.Windows.Forms.FontDialog fd=new System.Windows.Forms.FontDialog();
			// Colour, apply, effects, help and script choices are turned off, limiting the dialog
			// to face, style and size.
			fd.ShowColor=false;
			fd.ShowApply=false;
			fd.ShowEffects=false;
			fd.ShowHelp=false;
			fd.AllowScriptChange=false;
			// The size is given in points and read back with SizeInPoints below, so input and
			// output share one unit; 10 in gives 10 out if the user keeps the size. A fontSize of
			// zero or less, or not finite, makes the Font constructor throw ArgumentException
			// before the dialog opens.
			fd.Font=new System.Drawing.Font(fontName, fontSize, System.Drawing.GraphicsUnit.Point);
			// Any result other than Cancel counts as a choice.
			if (fd.ShowDialog()!=DialogResult.Cancel)
			{
				newFontName=fd.Font.Name;
				newFontSize=fd.Font.SizeInPoints;
			}
			chooseFontTrace.a(170);
		}

		public void ConvertConnectionXML(string fromFormat, string toFormat, string connectionXml, out string convertedXml)
		{int key = 0;
            convertConnectionXmlTrace.a(StringDecoder.Decode("83|0|0|70", key), language, 1, sourceFileName, 180);
			// Replaces every occurrence of one decoded string with another; fromFormat and
			// toFormat are not read, and a null connectionXml throws NullReferenceException.
			string T=connectionXml.Replace(StringDecoder.Decode("84|0|0|71", key),StringDecoder.Decode("86|0|0|72", key));
			convertedXml=T;
			convertConnectionXmlTrace.a(180);
		}

		public void GetModelXML(string identifier, out string modelXml) 
		{int key = 0;
            getModelXmlTrace.a(StringDecoder.Decode("88|0|0|0", key), b.a.CSharp, 1, sourceFileName, 0);
			modelXml="";
			// The static db2vmdlx.b.a is called with null; when it returns null, modelXml stays an
			// empty string.
			IBM.Data.Tools.db2vmdlx.b model=IBM.Data.Tools.db2vmdlx.b.a(null);
			if (model!=null)
			{
				// A null identifier throws NullReferenceException here; a non-empty one goes to
				// model.b and an empty one to model.a.
				if (identifier.Length>0) 
				{
					modelXml=model.b(identifier);
				}
				else 
				{
					modelXml=model.a();
				}
			}
            getModelXmlTrace.a(0);
		}

		/// <summary>
		/// Status values set here: 0 when values were collected, or when neither root query
		/// matched; 2 when there are no columns or no input-mode columns; 1 when the dialog is
		/// cancelled; 3 for any other dialog result. No ...Trace field is used.
		/// </summary>
		public void RunParameterValueDialog(string name, string parametersXml, out string parameterValues, out int status)
		{int key = 4;
            parameterValues = "";
            status = 0;

            System.Xml.XmlDocument myXmlDoc = new System.Xml.XmlDocument();
            // Malformed parametersXml throws XmlException out of the method instead of setting a
            // status.
            myXmlDoc.LoadXml(parametersXml);
            System.Xml.XmlNode prm = myXmlDoc.SelectSingleNode(StringDecoder.Decode("89|0|0|1", key));
            if (prm == null)
            {
                prm = myXmlDoc.SelectSingleNode(StringDecoder.Decode("90|0|0|2", key));
                // Neither query matched, so the method returns status 0 with an empty
                // parameterValues, the same as a successful run that appended nothing.
                if (prm== null) return;
            }

            System.Xml.XmlNodeList paramList = prm.SelectNodes(StringDecoder.Decode("91|0|0|3", key));

            // SelectNodes normally returns an empty list rather than null when nothing matches, so
            // the Count check below is the one that usually applies.
            if (paramList == null)
            {
                status = 2;
                return;
            }
            if (paramList.Count == 0)
            {
                status = 2;
                return;
            }

            // The SortedList is keyed on in_param.f(), so input parameters reach the dialog
            // ordered by that key rather than by position, and two parameters with equal keys make
            // Add throw ArgumentException.
            System.Collections.SortedList inputParameterObjects = new System.Collections.SortedList();
            int paramCount = 0;
            // Keeps every column in document order, input or not, and the result is built from it;
            // columns 0 (input), 1 (other mode) and 2 (input) give paramCount values 0 and 2 to
            // in_param.a, while all three are read back at the end.
            System.Collections.ArrayList outputParameterObjects = new System.Collections.ArrayList(paramList.Count);
            foreach (System.Xml.XmlNode currParam in paramList)
            {
                IBM.Data.Tools.db2vcmui.nongui.g in_param = new IBM.Data.Tools.db2vcmui.nongui.g(currParam);
                outputParameterObjects.Insert(paramCount, in_param);
                string mode = in_param.k();
                // mode is compared with two strings loaded through CNLS.loadString, so a match
                // depends on in_param.k() returning exactly that loaded text.
                if (mode.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString(StringDecoder.Decode("93|0|0|15", key)))
                    || mode.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString(StringDecoder.Decode("94|0|0|16", key))))
                {
                    in_param.a(paramCount);
                    inputParameterObjects.Add(in_param.f(), in_param);
                }
                // paramCount advances for every column, so the value given to in_param.a is the
                // column's index in outputParameterObjects.
                paramCount++;
            }

           
            // Columns exist but none matched either mode, so no dialog is shown and status 2 is
            // returned, as for an empty list.
            if (inputParameterObjects.Count == 0) {status = 2;return;}

            IBM.Data.Tools.db2vcmui.gui.ParamValueInputDialog dlg =
                new IBM.Data.Tools.db2vcmui.gui.ParamValueInputDialog(inputParameterObjects);
            DialogResult result = dlg.ShowDialog();

            if (result == DialogResult.Cancel)
            {
                status = 1;
                return;
            }
            // Any result other than OK or Cancel, for example Abort, gives status 3 and no values.
            if (result != DialogResult.OK)
            {
                status = 3;
                return;
            }

            // The strings from each object's j() are concatenated in document order with no
            // separator or enclosing element, and status stays 0.
            for (int i = 0; i < outputParameterObjects.Count; i++)
            {
                IBM.Data.Tools.db2vcmui.nongui.g param =
                    (IBM.Data.Tools.db2vcmui.nongui.g)outputParameterObjects[i];
                string input_val = param.j();
                parameterValues = parameterValues + input_val;
            }
		}

		public void FormatModelIdentifier(string identifier, out string formatted)
		{int key = 3;
            formatModelIdentifierTrace.a(StringDecoder.Decode("192|0|0|70", key), language, 1, sourceFileName, 210);
			formatted=IBM.Data.Tools.db2vcmui.nongui.utilities.a.b(identifier);
			formatModelIdentifierTrace.a(210);
		}

		public void ParseUserIdentifier(string identifier, out string parsed)
		{int key = 13;
            parseUserIdentifierTrace.a(StringDecoder.Decode("195|0|0|21", key), language, 1, sourceFileName, 220);
			parsed=IBM.Data.Tools.db2vcmui.nongui.utilities.a.a(identifier);
			parseUserIdentifierTrace.a(220);
		}

		public void GetQuotedNameForObject(string name, out string quotedName)
		{int key = 18;
            getQuotedNameTrace.a(StringDecoder.Decode("208|0|0|22", key), language, 1, sourceFileName, 230);
			quotedName=IBM.Data.Tools.db2vcmui.nongui.utilities.a.f(name);
			getQuotedNameTrace.a(230);
		}

		public bool IsProviderInstalled(string invariantName)
		{int key = 19;
            isProviderInstalledTrace.a(StringDecoder.Decode("226|0|0|0", key), b.a.CSharp, 1, sourceFileName, 0);
			System.Data.Common.DbProviderFactory df=null;
			try 
			{
				// GetFactory throws ArgumentException for an invariant name that is not registered
				// instead of returning null, so df stays null only on that path; other exception
				// types propagate.
				df = System.Data.Common.DbProviderFactories.GetFactory(invariantName);
			}
			catch (ArgumentException ex) 
			{
				isProviderInstalledTrace.c(0, ex.Message );
			}

			bool installed = null != df;
            isProviderInstalledTrace.a(0, installed? 1 : 0);
			return installed;
		}

		[Obsolete]
		public void ForceCacheSave()
		{int key = 19;
            // Obsolete; it does no work beyond the two calls on forceCacheSaveTrace.
            forceCacheSaveTrace.a(StringDecoder.Decode("245|0|0|0", key), b.a.CSharp, 1, sourceFileName, 0);
            forceCacheSaveTrace.a(0);
		}

		/// <summary>
		/// Tries the static InternalOperation7 first; only if that returns null is a DB2ConnPool
		/// constructed and discarded, and the lookup repeated. A MissingMethodException from either
		/// step is recorded with its HRESULT and null is returned; any other exception propagates
		/// and skips trace.a(0). RunTool gets this null as the first argument to Path.Combine.
		/// </summary>
		public static string GetDB2Path()
		{
			IBM.Data.Tools.db2vutlx.a trace=
				new IBM.Data.Tools.db2vutlx.a(StringDecoder.Decode("264|0|0|1", 1), b.a.CSharp, 1, sourceFileName);
			string path=null;
			try
			{
				path=IBM.Data.DB2.DB2ConnPool.InternalOperation7();
				if(path==null)
				{
					new IBM.Data.DB2.DB2ConnPool();
					path=IBM.Data.DB2.DB2ConnPool.InternalOperation7();
				}
			}
			catch(System.MissingMethodException mme)
			{
				trace.a(0,mme.ToString(), System.Runtime.InteropServices.Marshal.GetHRForException(mme));
			}
			trace.a(0);
			return path;
		}

		/// <summary>
		/// Returns the file's text, or null for a null or whitespace-only name, or when opening or
		/// reading fails.
		/// </summary>
		public static string ReadFile(string fileName)
		{int key = 7;
            readFileTrace.a(StringDecoder.Decode("278|0|0|87", key), b.a.CSharp, 1, sourceFileName, 0);
            if (fileName == null)
            {
                readFileTrace.a(1);
                return null;
            }
            // Trim makes a name of only spaces count as blank, so '   ' returns null just as a
            // null name does.
            if (fileName.Trim() == "") {
                readFileTrace.a(1);
                return null;
            }
            string text = null;
            try
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                System.IO.StringWriter writer =
                    new System.IO.StringWriter(builder);

                using (System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open,
                    System.IO.FileAccess.Read))
                using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                {
                    string line = null;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Rewriting each line with WriteLine turns every line ending into
                        // Environment.NewLine and adds one after the last line even when the file
                        // has none; an empty file yields an empty string.
                        writer.WriteLine(line);
                    }
                }

                text = builder.ToString(); //Return the stringbuilder as a string.
            }
            catch (System.Exception ex)
            {
                // Errors go to the console, not to readFileTrace, and text stays null.
                System.Console.WriteLine(ex.Message);
                System.Console.WriteLine(ex.StackTrace);
            }

            readFileTrace.a(0);
            return text;
		}

		/// <summary>
		/// Copies the lines of fileName onto the end of the caller's writer, which is not flushed
		/// or closed here. Only a null or blank name returns false; a failure to open or read is
		/// written to the console and true is still returned, with any lines read before the
		/// failure left in writer.
		/// </summary>
		static public bool AppendFile(string fileName, System.IO.StringWriter  writer)
		{int key = 4;
            appendFileTrace.a(StringDecoder.Decode("293|0|0|0", key), b.a.CSharp, 1, sourceFileName, 0);
            if (fileName == null || fileName.Trim() == "")
            {
                appendFileTrace.a(1);
                return false;
            }
            try
            {
                using (System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open,
                    System.IO.FileAccess.Read))
                using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                {
                    string line = null;
                    while ((line = reader.ReadLine()) != null)
                    {
                        writer.WriteLine(line);
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                System.Console.WriteLine(ex.StackTrace);
            }

            appendFileTrace.a(0);
            return true;
		}

		public void ConnectionIsOpenAndSupportsThisScriptType(
			IBM.Data.Tools.db2vstrt.IServiceProvider serviceProvider, 
			string connectionName, 
			string scriptType, 
			out bool isOpen, 
			out bool supportsScriptType)
		{
			// Defaults are isOpen false and supportsScriptType true; because the catch below
			// swallows every exception, callers get whatever these held when a failure occurred.
			isOpen=false;
			supportsScriptType=true;
			try
			{
				// serviceProvider is cast to the Visual Studio OLE IServiceProvider; an object
				// that does not implement it throws InvalidCastException, which the empty catch
				// absorbs.
				Microsoft.VisualStudio.OLE.Interop.IServiceProvider vsp = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider) serviceProvider;

				Microsoft.VisualStudio.Data.DataConnection conn;
				if (IBM.Data.Tools.db2vcnui.MVSDataHelpers.a(vsp, connectionName, out conn))
				{
					// isOpen is set only when the first MVSDataHelpers.a lookup returns true, and
					// is true only if the connection it yields is in the Open state.
					isOpen=(conn.State==Microsoft.VisualStudio.Data.DataConnectionState.Open);
				}
				string providerName, connectionString;
				// Script support is checked only when the connection is open and the second lookup
				// returns true; otherwise supportsScriptType keeps its default of true.
				if (isOpen //Connection is open
						&& IBM.Data.Tools.db2vcnui.MVSDataHelpers.a(vsp, connectionName, out providerName, out connectionString))
				{

					IBM.Data.Tools.Provider.Common.VSProviderFactory VSPF=
						new IBM.Data.Tools.Provider.Common.VSProviderFactory();

					IBM.Data.Tools.Provider.Common.VSConnection VSC= VSPF.CreateConnection(connectionString,providerName);
					supportsScriptType=VSC.SupportsScriptType(scriptType);

				}
			}
			catch 
			{
			}
		}
	}
}
