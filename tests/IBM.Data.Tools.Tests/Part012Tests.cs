// The utilities the other parts call: the locale helpers the dialogs and the NLS file
// check use, the tracing every part calls, which stays off without the native
// trace library, and the XML helpers that write objects and read them back.
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using IBM.Data.Tools.Db2Utility;
using IBM.Data.Tools.db2vutlx;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part012Tests
	{
		[Fact]
		public void ADialogsControlsTakeTheInputModeOfAnAsianLocaleAndKeepTheirsElsewhere()
		{
			// m_language is static and shared by every caller, so it is saved here and restored in
			// the finally block whatever the asserts do.
			string language = _CNLS.LocaleLanguage;
			try
			{
				using (Form form = new Form())
				{
					Panel panel = new Panel();
					TextBox box = new TextBox();
					panel.Controls.Add(box);
					form.Controls.Add(panel);

					_CNLS.m_language = "en-US";
					// The mode is set on every descendant control, so the TextBox inside the Panel
					// is reached as well as the Panel itself.
					_CNLS.SetControlsImeModeProperty(form);
					Assert.Equal(ImeMode.NoControl, box.ImeMode);

					_CNLS.m_language = "ja-JP";
					_CNLS.SetControlsImeModeProperty(form);
					// A Japanese locale turns the input method on for the nested controls.
					Assert.Equal(ImeMode.On, box.ImeMode);
					Assert.Equal(ImeMode.On, panel.ImeMode);

					_CNLS.m_language = "ko";
					_CNLS.SetControlsImeModeProperty(form);
					// A Korean locale gives Alpha, which differs from Japanese.
					Assert.Equal(ImeMode.Alpha, box.ImeMode);
				}
			}
			finally
			{
				_CNLS.m_language = language;
			}
		}

		[Fact]
		public void TwoNlsFilesAreComparedBothWaysAndTheDifferencesLogged()
		{
			string dir = Path.Combine(Path.GetTempPath(), "p012-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string master = Path.Combine(dir, "master.xml"), translated = Path.Combine(dir, "ja.xml"), log = Path.Combine(dir, "diff.log");
			File.WriteAllText(master, "<NLS_STRINGS><A>a</A><B>b</B><C>c</C></NLS_STRINGS>");
			// Against the master, A occurs twice, B holds only a space, D does not exist in the
			// master, and C is absent.
			File.WriteAllText(translated, "<NLS_STRINGS><A>x</A><B> </B><D>d</D><A>y</A></NLS_STRINGS>");
			SortedList missingInTranslation, inTranslationOnly;
			string report;

			Assert.True(_CNLS.CompareThe2NLSFiles(master, translated, log, out missingInTranslation, out inTranslationOnly, out report));

			// The keys come out sorted, and B counts as missing because a whitespace-only
			// translation is treated as none.
			Assert.Equal(new object[] { "B", "C" }, new ArrayList(missingInTranslation.Keys).ToArray());
			Assert.Equal(new object[] { "A", "D" }, new ArrayList(inTranslationOnly.Keys).ToArray());
			// A is reported because it appears twice, even though the master has it.
			Assert.Contains("Has Duplicate", (string)inTranslationOnly["A"]);
			Assert.Contains("Does NOT Exist", (string)inTranslationOnly["D"]);
			// The report returned through the out parameter is exactly the text written to the log
			// file.
			Assert.Equal(report, File.ReadAllText(log));
			Directory.Delete(dir, true);
		}

		[Fact]
		public void WithoutTheNativeTraceLibraryTracingStaysOffAndItsCallsDoNothing()
		{
			// These calls run with no native trace library loaded and must not throw.
			TraceLogger logger = new TraceLogger();
			logger.TraceEntry("Utility", TraceLogger.TraceKind.Default, 1, "Part012Tests.cs", 0);
			logger.TraceText(0, "text");
			logger.TraceExit(1, 0);
			TraceScope scope = new TraceScope("Utility", TraceLogger.TraceKind.Default, 1, "Part012Tests.cs");
			scope.RecordText(0, "text");
			scope.RecordExit(1, 0);
			CTrace trace = new CTrace();
			trace.enter("Utility", CTrace.traceComponents.Misc, 1, "Part012Tests.cs", 1);
			trace.text(2, "text");
			trace.exit(3, 0);

			// Tracing stayed off, so all the calls above did nothing.
			Assert.False(logger.TraceActive);
		}

		[Fact]
		public void AnObjectWrittenAsXmlIsReadBackAsItsType()
		{
			IBM.Data.Tools.Provider.Common.FilterInfo filter = new IBM.Data.Tools.Provider.Common.FilterInfo();
			filter.SchemaFilter = "DB2INST1";
			// The object is serialized into an XmlDocument, then its root element is read back as
			// the same type.
			System.Xml.XmlDocument doc = IBM.Data.Tools.Utilities.Common.XmlObjectUtil.CreateXmlDocument(filter);

			// A property set before writing survives the round trip.
			Assert.Equal("DB2INST1", IBM.Data.Tools.Utilities.Common.XmlObjectUtil.CreateObject<IBM.Data.Tools.Provider.Common.FilterInfo>(doc.DocumentElement).SchemaFilter);
		}
	}
}
