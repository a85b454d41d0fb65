/*
 * Serves a single catalog object to COM clients: callers fetch the current catalog XML, register
 * listeners, and push catalog changes that are forwarded to every registered listener. Both
 * outgoing paths run the XML through sanitizeXml. It replaces hexadecimal character references for
 * control characters with a space and copies everything else unchanged. The instance is created
 * lazily under a lock and reached only through getInstance, since the constructor is private.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Globalization;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.VSCache;

namespace IBM.Data.Tools.db2vc2cs
{
    [Obfuscation(Exclude = true, ApplyToMembers = false, Feature = "renaming")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("d1ae3f63-48fd-4655-af41-b3aa6f8d2a59")]
    [ProgId("IBM.db2vc2cs.ServerCatalogHelper.2")]
    public class ServerCatalogHelper : ICatalog 
    {
        private static string m_thisFile = "ServerCatalogHelper.cs";

        // trace component
        private static CTrace.traceComponents m_traceComp = CTrace.traceComponents.Misc;

        /// <summary>
        /// One static trace object per method; each method's enter and exit calls go through its
        /// own object.
        /// </summary>
        private static CTrace ServerCatalogHelperTrace = new CTrace();
        private static CTrace AddCatalogListenerTrace = new CTrace();
        private static CTrace RemoveCatalogListenerTrace = new CTrace();
        private static CTrace GetCatalogTrace = new CTrace();
        private static CTrace CatalogChangedTrace = new CTrace();
        private static CTrace SanitizeXmlTrace = new CTrace();

        private static ServerCatalogHelper instance;
        private static readonly object instanceLock = new object();
        private Model model;
        /// <summary>
        /// Non-generic list of listeners; duplicates are allowed, so one listener added twice is
        /// notified twice.
        /// </summary>
        private System.Collections.ArrayList listeners = new System.Collections.ArrayList();
        private ServerCatalogHelper(){
            ServerCatalogHelperTrace.enter("ServerCatalogHelper.ServerCatalogHelper", m_traceComp, (int)CTrace.vrb.REQUIRED, m_thisFile, 10);

            // The master model is created here and kept in the field; getCatalog below calls
            // createMaster again rather than reading this field.
            Model model = Model.createMaster();
            this.model = model;

            ServerCatalogHelperTrace.exit(10, 0);
        }

        /// <summary>
        /// The null check and creation are guarded by a lock, so concurrent first calls share one
        /// instance.
        /// </summary>
        public static ServerCatalogHelper getInstance()
        {
            // Taking the lock on every call, not just the first, also makes later reads see the
            // fully constructed instance.
            lock ( instanceLock )
            {
                if ( instance == null )
                {
                    instance = new ServerCatalogHelper();
                }
                return instance;
            }
        }



        public void addCatalogListener( ICatalogListener listener)
        {
            AddCatalogListenerTrace.enter("ServerCatalogHelper.addCatalogListener", m_traceComp, (int)CTrace.vrb.REQUIRED, m_thisFile, 20);

            // Not synchronized; adding during a catalogChanged broadcast makes the running foreach
            // throw.
            listeners.Add(listener);

            AddCatalogListenerTrace.exit(20, 0);
        }


        public void removeCatalogListener(ICatalogListener listener)
        {
            RemoveCatalogListenerTrace.enter("ServerCatalogHelper.removeCatalogListener", m_traceComp, (int)CTrace.vrb.REQUIRED, m_thisFile, 20);

            // ArrayList.Remove drops only the first matching entry and does nothing if the
            // listener is absent.
            listeners.Remove( listener );
            listener = null;

            RemoveCatalogListenerTrace.exit(20, 0);
        }

        public string getCatalog()
        {
            GetCatalogTrace.enter("ServerCatalogHelper.getCatalog", m_traceComp, (int)CTrace.vrb.REQUIRED, m_thisFile, 30);

            Model model = Model.createMaster();
            // When there is no model or it has no DOM, null is returned instead of an empty
            // string.
            if ( model != null && model.DomInstance != null )
            {
                // OuterXml serializes the whole DOM, root element included, before cleaning.
                string catalog = sanitizeXml(model.DomInstance.OuterXml);
				GetCatalogTrace.exit(10, 0);
                return catalog;
            }

            GetCatalogTrace.exit(30, 0);
            return null;

        }

        public void catalogChanged(string newCatalog)
        {
            CatalogChangedTrace.enter("ServerCatalogHelper.catalogChanged", m_traceComp, (int)CTrace.vrb.REQUIRED, m_thisFile, 40);
            
            // The cleaned text, not the original, is what each listener receives; a null catalog
            // throws inside sanitizeXml when its Length is read.
            newCatalog = sanitizeXml(newCatalog);

            // Listeners are called in registration order, and an exception from one stops the rest
            // from being notified.
            foreach( ICatalogListener listener in listeners)
            {
                listener.catalogChanged( newCatalog );  
            }
            
            CatalogChangedTrace.exit(40, 0);
        }

        private static string sanitizeXml(string brokenXml)
        {
            SanitizeXmlTrace.enter("ServerCatalogHelper.sanitizeXml", m_traceComp, (int)CTrace.vrb.REQUIRED, m_thisFile, 60);

            SanitizeXmlTrace.xml(61, brokenXml);

            // Capacity equals the input length because each replaced reference shrinks to one
            // space, so the output is never longer.
            StringBuilder cleanXmlBuilder = new StringBuilder(brokenXml.Length);
            IFormatProvider provider = (IFormatProvider)(CultureInfo.InvariantCulture.NumberFormat);
            NumberStyles hexStyle = NumberStyles.HexNumber;

            int copyStartIndex = 0;
            int position = 0;

            // Each pass finds the next "&#x" at or after copyStartIndex and first copies the
            // untouched text before it.
            while (-1 != (position = brokenXml.IndexOf("&#x", copyStartIndex)))
            {
                cleanXmlBuilder.Append(brokenXml, copyStartIndex, position - copyStartIndex);
                int valueStart = position + "&#x".Length;

                int unicodeIndex = valueStart;
                // Scans the run of hex digits; isHexDigit rejects the spaces that the HexNumber
                // style would otherwise accept.
                for (; unicodeIndex < brokenXml.Length && isHexDigit(brokenXml[unicodeIndex]); unicodeIndex++)
                    ;

                // A reference counts only when the digit run ends in ';'; otherwise the '&' is
                // kept as plain text.
                if (unicodeIndex < brokenXml.Length && brokenXml[unicodeIndex] == ';')
                {
                    string hexValue = brokenXml.Substring(valueStart, unicodeIndex - valueStart);
                    int tempInt = 0;
                    // Worked case: "&#x1F;" parses to 31, below 32 and not tab (9), line feed (10)
                    // or carriage return (13), so it becomes one space; "&#x9;" or "&#x41;" fails
                    // the test and is kept. An empty run such as "&#x;" fails TryParse and is kept
                    // too.
                    if (int.TryParse(hexValue, hexStyle, provider, out tempInt) && tempInt < 32 && tempInt != 9 && tempInt != 10 && tempInt != 13)
                    {
                        cleanXmlBuilder.Append(" ");
                        // Resume after the ';' so the whole reference is dropped.
                        copyStartIndex = unicodeIndex + 1;
                    }
                    else
                    {
                        // Only the '&' is copied here; the rest of the kept reference is copied as
                        // ordinary text by the next pass or the final tail copy.
                        cleanXmlBuilder.Append(brokenXml[position]);
                        copyStartIndex = position + 1;
                    }
                }
                else
                {
                    cleanXmlBuilder.Append(brokenXml[position]);
                    copyStartIndex = position + 1;
                }
            }

            // Copies whatever follows the last handled reference; for input with no "&#x" this is
            // the whole string.
            if (copyStartIndex < brokenXml.Length)
            {
                cleanXmlBuilder.Append(brokenXml, copyStartIndex, brokenXml.Length - copyStartIndex);
            }

            string cleanXml = cleanXmlBuilder.ToString();

            SanitizeXmlTrace.xml(68, cleanXml);
            SanitizeXmlTrace.exit(69, 0);

            return cleanXml;
        }

        /// <summary>
        /// ASCII hex digits only, in either case.
        /// </summary>
        private static bool isHexDigit(char test)
        {
            return test >= '0' && test <= '9' ||
                test >= 'a' && test <= 'f' ||
                test >= 'A' && test <= 'F';
        }   
    }
}
