/*
 * Provides two COM-visible helpers for the VS add-in: one looks up localized strings through CNLS,
 * and one gives access to the server catalog as XML. LoadStringHelper reads a missing-text value
 * once at construction, and each lookup is compared with it to report whether the key was found.
 * ServerCatalogHelper is a single shared object. It serves the master Model's DOM as XML, and it
 * sends any catalog passed to setCatalog to every registered listener. Both paths first pass the
 * text through UnescapeXml.
 */
namespace IBM.Data.Tools.db2vc2cs;

using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vwiz;
using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using EnvDTE;
using System.Xml;

[Guid("85519b5e-a21a-40a2-a339-ab46060ec106")]
[ClassInterface(ClassInterfaceType.None)]
[ProgId("IBM.db2vc2cs.LoadStringHelper.2")]
public class LoadStringHelper : ILoadStringHelper
{
  private static string moduleName;
  private static TraceLogger.ComponentId component;
  private static TraceLogger constructorTrace;
  private static TraceLogger loadStringTrace;
  /// <summary>
  /// Text that CNLS returns for the decoded key read in the constructor; DoLoadString treats a
  /// result equal to it as "not found".
  /// </summary>
  private string missingString;

  public LoadStringHelper()
  {
    constructorTrace.Entry("LoadStringHelper.LoadStringHelper(): In constructor", component, 1, moduleName, 10);
    this.missingString = CNLS.loadString(global::Module.DecodeString("", 9));
    constructorTrace.Exit(10, 0);
  }

  public bool DoLoadString(string key, out string value)
  {
    loadStringTrace.Entry("LoadStringHelper.DoLoadString(): In method", component, 1, moduleName, 20);
    value = "";
    value = CNLS.loadString(key);
    loadStringTrace.Exit(20, 0);
    // Returns true only when the loaded text differs from the missing-text value; the text is
    // returned through value either way.
    return value != this.missingString;
  }

  static LoadStringHelper()
  {
    moduleName = "db2vc2cs";
    component = TraceLogger.ComponentId.VSAddIn;
    constructorTrace = new TraceLogger();
    loadStringTrace = new TraceLogger();
  }
}

[Guid("6c3e205f-a520-4cde-9cee-1a2ec354c61c")]
[ClassInterface(ClassInterfaceType.None)]
[ProgId("IBM.db2vc2cs.ServerCatalogHelper.2")]
public class ServerCatalogHelper : ICatalog
{
  private static string moduleName;
  private static TraceLogger.ComponentId component;
  /// <summary>
  /// Created on the first GetInstance call; every later call returns this same object.
  /// </summary>
  private static ServerCatalogHelper instance;
  private Model model;
  private static TraceLogger constructorTrace;
  private static TraceLogger addListenerTrace;
  private static TraceLogger removeListenerTrace;
  private static TraceLogger getCatalogTrace;
  private static TraceLogger setCatalogTrace;
  private static TraceLogger unescapeTrace;
  /// <summary>
  /// Kept in the order added; a listener added twice is notified twice.
  /// </summary>
  private ArrayList listeners = new ArrayList();

  private ServerCatalogHelper()
  {
    constructorTrace.Entry("ServerCatalogHelper.ServerCatalogHelper() static: In constructor", component, 1, moduleName, 10);
    this.model = Model.createMaster();
    constructorTrace.Exit(10, 0);
  }

  public static ServerCatalogHelper GetInstance()
  {
    if (ServerCatalogHelper.instance == null)
      ServerCatalogHelper.instance = new ServerCatalogHelper();
    return ServerCatalogHelper.instance;
  }

  public void addCatalogListener(ICatalogListener listener)
  {
    addListenerTrace.Entry("ServerCatalogHelper.addCatalogListener(): In method", component, 1, moduleName, 20);
    this.listeners.Add((object) listener);
    addListenerTrace.Exit(20, 0);
  }

  public void removeCatalogListener(ICatalogListener listener)
  {
    removeListenerTrace.Entry(global::Module.DecodeString("", 17), component, 1, moduleName, 20);
    // ArrayList.Remove drops only the first matching entry and does nothing if the listener is
    // absent.
    this.listeners.Remove((object) listener);
    removeListenerTrace.Exit(20, 0);
  }

  public string getCatalog()
  {
    getCatalogTrace.Entry("ServerCatalogHelper.getCatalog(): In method", component, 1, moduleName, 30);
    // Asks for a fresh master Model on each call; returns null when it or its DOM is missing.
    Model model = Model.createMaster();
    if (model != null && model.DomInstance != null)
    {
      string str = ServerCatalogHelper.UnescapeXml(model.DomInstance.OuterXml);
      getCatalogTrace.Exit(30, 0);
      return str;
    }
    getCatalogTrace.Exit(30, 0);
    return (string) null;
  }

  public void setCatalog(string catalog)
  {
    setCatalogTrace.Entry("ServerCatalogHelper.setCatalog(): In method", component, 1, moduleName, 40);
    string catalog1 = ServerCatalogHelper.UnescapeXml(catalog);
    // A listener that adds or removes listeners inside catalogChanged changes the list during
    // enumeration, so the ArrayList enumerator throws.
    foreach (ICatalogListener catalogListener in this.listeners)
      catalogListener.catalogChanged(catalog1);
    setCatalogTrace.Exit(40, 0);
  }

  /// <summary>
  /// Needs a non-null xml because its Length is read. The output is never longer than the input,
  /// which is why the builder is sized to xml.Length.
  /// </summary>
  private static string UnescapeXml(string xml)
  {
    unescapeTrace.Entry("ServerCatalogHelper.unescapeXML(): In method", component, 1, moduleName, 60);
    unescapeTrace.Data(61, xml);
    StringBuilder stringBuilder1 = new StringBuilder(xml.Length);
    int startIndex1 = 0;
    int num3 = 0;
    NumberFormatInfo invariantNumberFormat = CultureInfo.InvariantCulture.NumberFormat;
    NumberStyles numberStyles = NumberStyles.HexNumber;
    // Finds each decoded marker and checks whether hex digits and a ';' follow it. If the hex
    // value is below 32 and is not 9, 10 or 13, the marker, digits and ';' become the marker
    // alone. For example, with marker M, "aM1F;b" gives "aMb" because 0x1F is 31, while "aM41;b"
    // is kept because 0x41 is 65.
    while (-1 != (num3 = xml.IndexOf(global::Module.DecodeString("", 4), startIndex1)))
    {
      stringBuilder1.Append(xml, startIndex1, num3 - startIndex1);
      int startIndex2 = num3 + global::Module.DecodeString("", 4).Length;
      int index = startIndex2;
      while (index < xml.Length && ServerCatalogHelper.IsHexDigit(xml[index]))
        ++index;
      if (index < xml.Length && xml[index] == ';')
      {
        string s = xml.Substring(startIndex2, index - startIndex2);
        int result = 0;
        // Empty or overflowing digit runs fail TryParse and fall through to copying the text
        // unchanged.
        if (int.TryParse(s, numberStyles, (IFormatProvider) invariantNumberFormat, out result) && result < 32 && result != 9 && result != 10 && result != 13)
        {
          stringBuilder1.Append(global::Module.DecodeString("", 4));
          startIndex1 = index + 1;
          continue;
        }
      }
      // When a match is rejected, only the marker's first character is copied, and scanning
      // resumes just after it, so the rest is copied later.
      stringBuilder1.Append(xml[num3]);
      startIndex1 = num3 + 1;
    }
    // Copies the text after the last marker, or the whole input if none was found.
    if (startIndex1 < xml.Length)
      stringBuilder1.Append(xml, startIndex1, xml.Length - startIndex1);
    string str = stringBuilder1.ToString();
    unescapeTrace.Data(68, str);
    unescapeTrace.Exit(69, 0);
    return str;
  }

  private static bool IsHexDigit(char c)
  {
    return c >= '0' && c <= '9' || c >= 'a' && c <= 'f' || c >= 'A' && c <= 'F';
  }

  static ServerCatalogHelper()
  {
    moduleName = "db2vc2cs";
    component = TraceLogger.ComponentId.VSAddIn;
    constructorTrace = new TraceLogger();
    addListenerTrace = new TraceLogger();
    removeListenerTrace = new TraceLogger();
    getCatalogTrace = new TraceLogger();
    setCatalogTrace = new TraceLogger();
    unescapeTrace = new TraceLogger();
  }
}
