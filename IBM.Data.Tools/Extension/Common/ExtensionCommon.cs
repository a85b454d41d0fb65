/*
 * Keeps the registry of pluggable extensions: which extension types exist, the assemblies they
 * live in, and the features each supports. ExtensionFactory loads the XML list of extension
 * definitions, from the tools install folder or from an embedded resource. ExtensionManager<T>
 * matches names against those definitions, loads the assemblies named there and creates and
 * initializes one T per assembly definition. It caches the results per manager. Loaded assemblies
 * and the definitions document are held in static fields on ExtensionManagerBase, so every manager
 * and factory shares them. FeatureList<T> is a name-to-SupportEnum map that extensions and
 * managers query for feature support.
 */
using System;
using System.Runtime.CompilerServices;

using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Extension.Common
{
      public class ExtensionCommon
    {
    }
   /// <summary>
   /// Maps feature names to a SupportEnum value. T only supplies the key through ToString(), so an
   /// enum member Browse is stored and looked up under the string "Browse". The string overloads
   /// read and write the same entries.
   /// </summary>
   public class FeatureList<T> : Dictionary<string , SupportEnum >
   {
     /// <summary>
     /// True only when the feature's ToString() key is present and mapped to Supported. A missing
     /// key or any other SupportEnum value gives false. A null feature fails on the ToString()
     /// call.
     /// </summary>
     public bool IsFeatureSupported(T  feature)
        {
            bool ret = false;
            SupportEnum support =SupportEnum.  NA;
            if (this.TryGetValue(feature.ToString(), out support))
            {
                if (support == SupportEnum .Supported)
                {
                    ret = true;
                }
            }
            return ret;
        }
     /// <summary>
     /// Updates an entry only if its key already exists and returns true in that case. An unknown
     /// feature is not added and gives false, so entries have to be created with Add before they
     /// can be switched.
     /// </summary>
     public bool SetFeature(T feature, SupportEnum support)
     {
         bool ret = false;
         SupportEnum existingSupport = SupportEnum.NA;
         if (this.TryGetValue(feature.ToString(), out existingSupport))
         {
             this[feature.ToString()] = support;
             ret = true;
         }
         return ret;
     }
      /// <summary>
      /// Same update-only rule as the generic overload, but with the raw key. A null key makes
      /// TryGetValue throw ArgumentNullException.
      /// </summary>
      public bool SetFeature(string  feature, SupportEnum support)
     {
         bool ret = false;
         SupportEnum existingSupport = SupportEnum.NA;
         if (this.TryGetValue(feature , out existingSupport))
         {
             this[feature ] = support;
             ret = true;
         }
         return ret;
     }
      /// <summary>
      /// String-keyed counterpart of the generic check. It matches keys case-sensitively against
      /// whatever ToString() produced when the entry was added.
      /// </summary>
      public bool IsFeatureSupported(string feature)
      {
          bool ret = false;
          SupportEnum support = SupportEnum.NA;
          if (this.TryGetValue(feature , out support))
          {
              if (support == SupportEnum.Supported)
              {
                  ret = true;
              }
          }
          return ret;
      }

   }
   /// <summary>
   /// Static holder for state shared by all extension managers and the factory, whatever their
   /// generic type argument. Nothing here is synchronized or reset by the managers'
   /// ClearExtensionList.
   /// </summary>
   public class ExtensionManagerBase
   {
       /// <summary>
       /// Cache of loaded assemblies keyed by AssemblyDefinition.friendlyName. GetAssembly fills it
       /// with Add, so a second load under the same friendly name would throw instead of
       /// overwriting.
       /// </summary>
       private static Dictionary<string, Assembly > assemblyList =     new  Dictionary<string, Assembly>();

       /// <summary>
       /// Set by InitializeMetaData. While non-null, later calls skip reading the file from disk.
       /// </summary>
       public static XmlDocument ExtensionsDefinitionsXml;
       public static string DefaultHierarchyXml;
       public static XmlDocument DefaultTypesXml;

       internal static Dictionary<string, Assembly> AssemblyList
       {
           get { return  assemblyList; }
           set { assemblyList  = value; }
       }

   }
   
    /// <summary>
    /// Root of the extension error types, so a caller can catch every registration, metadata and
    /// invocation failure with this one type.
    /// </summary>
    public class ExtensionException : Exception 
   {
        public ExtensionException()
        {
        }
        public ExtensionException(string message, Exception innerException) : base(message, innerException)
        {
        }
        public ExtensionException(string message) : base(message)
        {
        }
    }
    public class ExtensionResourceException : ExtensionException 
    {
        public ExtensionResourceException(string message, Exception innerException) : base(message, innerException)
        {
        }
        public ExtensionResourceException(string message) : base(message)
        {
        }
    }
    public class InitMetaDataException : ExtensionException 
   {
        public InitMetaDataException(string message, Exception innerException) : base(message, innerException)
        {
        }
        public InitMetaDataException(string message) : base(message)
        {
        }
    }
    public class RegisterExtensionException : ExtensionException
    {
        public RegisterExtensionException(string message, Exception innerException) : base(message, innerException)
        {
        }
        public RegisterExtensionException(string message) : base(message)
        {
        }
    }
    public class InvokeExtensionCommandException : ExtensionException
    {
        public InvokeExtensionCommandException(string message, Exception innerException) : base(message, innerException)
        {
        }
        public InvokeExtensionCommandException(string message) : base(message)
        {
        }
    }
    public class EqualsException : ExtensionException
    {
        public EqualsException(string message, Exception innerException) : base(message, innerException)
        {
        }
        public EqualsException(string message) : base(message)
        {
        }
    }
    public class VSXmlSerializationException : ExtensionException
    {
        public VSXmlSerializationException(string message, Exception innerException) : base(message, innerException)
        {
        }
        public VSXmlSerializationException(string message) : base(message)
        {
        }
    }
    /// <summary>
    /// Its message is the localized string CNLS.loadString returns for the given key.
    /// RegisterExtension catches this type specifically and turns it into a false result instead of
    /// an error.
    /// </summary>
    public class IncompatibleProviderVersionException : ExtensionException
    {
        public IncompatibleProviderVersionException() : base(CNLS.loadString("INCOMPATIBLE_DB2_PROVIDER_VERSION"))
        {
        }
    }

    /// <summary>
    /// Base class that keeps track of the features supported by an extension.
    /// </summary>
    public partial class FeatureSupportBase
    {

        public FeatureSupportBase()
        {
               
        }


        /// <summary>
        /// Builds the list of supported features by calling InitializeFeatureList.
        /// Derived classes can override this method to register the features
        /// they are interested in.
        /// </summary>
        public virtual void SignUpFeatureList()
        {
            InitializeFeatureList();
        }

        /// <summary>
        /// Runs the feature sign-up step and reports success. ExtensionBase.Initialize calls it
        /// after storing the name and assembly, so a SignUpFeatureList override can already read
        /// those properties.
        /// </summary>
        internal virtual  bool Initialize()
        {
           
            SignUpFeatureList();
            return true;
        }
        /// <summary>
        /// Returns true if the given feature is marked as supported in the list of features.
        /// </summary>
        public bool IsFeatureSupported<T>(FeatureList<T> listOfFeatures, string feature)
        {
            return listOfFeatures.IsFeatureSupported(feature);
        }

        /// <summary>
        /// Typed counterpart of the string overload. It passes straight through to
        /// FeatureList&lt;T&gt;, keyed by feature.ToString().
        /// </summary>
        public bool IsFeatureSupported<T>(FeatureList<T> listOfFeatures, T feature)
        {
            return listOfFeatures.IsFeatureSupported(feature);
        }


       
    }
    /// <summary>
    /// Base class for all extensions. Holds the extension name and the assembly it was loaded from.
    /// </summary>
    public class ExtensionBase : FeatureSupportBase
    {
        /// <summary>
        /// Set through Initialize from the extension name passed to RegisterExtension.
        /// </summary>
        private string extensionName;   //can’t change these two values in VS Explorer node.
        /// <summary>
        /// Holds the friendlyName of the AssemblyDefinition. GetExtensionFromList compares it
        /// against friendlyName to find an existing instance, so the two values must stay equal.
        /// </summary>
        private string assemblyName;    //can’t change these two values in VS Explorer node.

        public string ExtensionName
        {
            get { return extensionName; }
            set { extensionName = value; }
        }
        public string AssemblyName
        {
            get { return assemblyName; }
            set { assemblyName = value; }
        }


        /// <summary>
        /// Code outside this assembly cannot call this constructor directly. Instances are made by
        /// Activator.CreateInstance in CreateExtension, which needs a public parameterless
        /// constructor on the concrete type.
        /// </summary>
        internal ExtensionBase()
        {

        }
        /// <summary>
        /// The name and assembly fields are assigned before base.Initialize() so feature sign-up
        /// sees them. RegisterExtension adds the instance to its list only when this returns true.
        /// </summary>
        public virtual bool Initialize(string extensionName, string assemblyName)
        {
            this.extensionName = extensionName;
            this.assemblyName = assemblyName;
            base.Initialize();
            return true;
        }


        /// <summary>
        /// RegisterExtension calls this before Initialize. Returning false from an override rejects
        /// the instance, and it is never initialized or stored.
        /// </summary>
        public virtual bool Validate()
        {
           return true;
        }

    }
    public partial class ExtensionFactory 

    {
        public ExtensionFactory()
        {

        }
        /// <summary>
        /// Loads the extension definitions once per process into ExtensionManagerBase and passes
        /// them to LoadMetaData. Any exception from the disk path, including one thrown by
        /// LoadMetaData, switches to the embedded resource. Only a failure there as well surfaces,
        /// as InitMetaDataException.
        /// </summary>
        public virtual void InitializeMetaData()
        {
            try
            {
                VsaiDB2Trace.FncEntry(736);

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "Tools location is:" + Provider .Package .Common .VSHelperFncs.GetToolsInstallPath ());
                VsaiDB2Trace.FncData(736, 1, "Tools location is:" + Provider.Package.Common.VSHelperFncs.GetToolsInstallPath());
                
               
                
                
                //Check the static version first - static version has it actual data
                if (ExtensionManagerBase.ExtensionsDefinitionsXml == null)
                {

                    // Reads IBMExtensions.xml from the folder GetToolsInstallPath returns. The
                    // path is joined with a backslash, so the result is a Windows path.
                    XmlDocument  xd = new XmlDocument();

                    xd.Load(Provider.Package.Common.VSHelperFncs.GetToolsInstallPath() + "\\IBMExtensions" + ".xml");
                    ExtensionManagerBase.ExtensionsDefinitionsXml = xd;
                }
                // Runs even when the document was already cached by an earlier call, so
                // LoadMetaData is invoked on every InitializeMetaData call.
                LoadMetaData(ExtensionManagerBase.ExtensionsDefinitionsXml);
                
    
                
            }
            catch (Exception)
            {
                //Falls back to the extension list stored as an embedded resource
                try
                {
                    
                    // Reads the resource-based copy of the extension list as a string from this
                    // assembly. It replaces the static document even if the file version had
                    // loaded but LoadMetaData rejected it.
                    string extensionListValue =   ExtensionUtil.GetMetaDataAsStr(
                                                            Assembly.GetExecutingAssembly(),
                                                                            "IBM.Data.Tools.Provider.Common.Extension",
                                                                            "IBMExtensions");

                    // Create the XmlDocument.
                    XmlDocument ExtensionsDefinitionsXml = new XmlDocument();

                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "listt of extension begin-----\r\n" + extensionListValue);
                    // LoadXml throws XmlException on malformed text. That exception lands in the
                    // inner catch and becomes the inner exception of InitMetaDataException.
                    ExtensionsDefinitionsXml.LoadXml(extensionListValue);
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "listt of extension end-----\r\n");
                    VsaiDB2Trace.FncData(736, 2, extensionListValue);
                    ExtensionManagerBase.ExtensionsDefinitionsXml = ExtensionsDefinitionsXml;
                 
                    LoadMetaData(ExtensionManagerBase.ExtensionsDefinitionsXml);
                   
                }
                catch (Exception ex)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError, "Load extensions xml failed:" + ex.Message);

                    VsaiDB2Trace.FncData(736, 3, ex.Message);


                    // The original exception is kept as InnerException, so the cause from the
                    // resource attempt is not lost.
                    throw new InitMetaDataException("Could not load IBMExtensions.xml from tools install location or resources:", ex);
                }
            }
        }

    }
    /// <summary>
    /// Registers and caches extension instances of type T by extension name. A name may hold
    /// several instances, one per assembly definition in its ExtensionDefinition. Subclasses must
    /// construct it, and must set ListOfExtensionsAvailable before name-based registration or
    /// lookup can find anything.
    /// </summary>
    public class ExtensionManager<T> where T : ExtensionBase 
    {
        /// <summary>
        /// The registered extension instances, keyed by extension name.
        /// </summary>
        private  Dictionary <string, List<T>> extensionList = new Dictionary<string, List<T>>();
        /// <summary>
        /// Static, so it is shared by every manager with the same T. Each constructor call replaces
        /// it with a fresh list holding only "ibm".
        /// </summary>
        private static List<string> validKeys = new List<string>();

        /// <summary>
        /// The registered extension instances, keyed by extension name.
        /// </summary>
         public Dictionary <string, List<T>> ExtensionList
        {
            get { return extensionList; }
            set { extensionList = value; }
        }
        /// <summary>
        /// Resets the list of registered plugins
        /// </summary>
        public  void  ClearExtensionList()
        {

            try
            {
                // Empties only this manager's instance cache. Assemblies already loaded stay in
                // ExtensionManagerBase.AssemblyList and are reused when extensions are registered
                // again.
                extensionList.Clear();

            }
            catch (Exception e)
            {
                throw new ExtensionException("Could not clear extension list", e);
            }
        }


        // Need to store the name/type  of each defined plugin
        private ExtensionDefinition[] listOfExtensionsAvailable;

        /// <summary>
        /// The definitions consulted by GetAssemblyDefnFromName and RegisterExtension(string).
        /// While null or empty, those lookups return null or false.
        /// </summary>
        public ExtensionDefinition[] ListOfExtensionsAvailable
        {
            get { return listOfExtensionsAvailable; }
            set { listOfExtensionsAvailable = value; }
        }


        /// <summary>
        /// Protected, so a concrete manager has to subclass this. Replacing validKeys here means
        /// constructing any manager resets the accepted keys for all managers of the same T.
        /// </summary>
        protected ExtensionManager()
	    
	    {
            extensionList  = new Dictionary<string,List<T>>();
            validKeys = new List<string>();
            validKeys.Add("ibm");
	    }
        /// <summary>
        /// Case-sensitive membership test against validKeys. For example, "ibm" gives true and
        /// "IBM" gives false. Null or empty input throws ArgumentException and is not treated as
        /// false.
        /// </summary>
        public static bool Validate(string key)
        {
            if (key == null  || key.Length==0)
            {
                throw new ArgumentException("Validate extension error", key);
            }
            if (validKeys.Contains(key))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Registers every supplied definition in order and returns false at the first one that
        /// fails. Definitions after a failure are not attempted.
        /// </summary>
        public virtual bool RegisterExtensions(ExtensionDefinition[] extensions)
        {
            if (extensions == null||extensions .Length ==0)
            {
                throw new ArgumentException("RegisterExtensions error");
            }
            // Registration happens only into an empty cache. If any extension is already
            // registered, the method returns true without touching the array.
            if (extensionList == null || extensionList.Count == 0)
            {
                foreach (ExtensionDefinition extension in extensions)
                {
                    if (!RegisterExtension(extension))
                    {
                        return false;
                    }
                }
            }
            
            return true;
        }
        /// <summary>
        /// Registers one instance per AssemblyDefinition under the definition's name and stops at
        /// the first false. An assembly definition that is already registered also yields false,
        /// because the two-argument overload does not re-add it.
        /// </summary>
        public virtual  bool RegisterExtension(ExtensionDefinition extensionDefn)
        {
            if (extensionDefn == null)
            {
                throw new ArgumentException("RegisterExtension error");
            }
            foreach (AssemblyDefinition ads in extensionDefn.IBMAssemblyDefinition)
            {
                if (!RegisterExtension(extensionDefn.name, ads))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Returns the cached instances for a name, or builds them on demand from the matching
        /// definitions. Each assembly definition goes through GetExtension, which registers missing
        /// instances into extensionList as a side effect. An unknown name returns an empty list,
        /// not null.
        /// </summary>
        protected virtual List<T> GetExtensions(string extensionName)
        {
            List<T>  ret = null;
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError , "extensionList.Count :" + extensionList.Count.ToString());
            VsaiDB2Trace.FncData(743, 1, "extensionList.Count :" + extensionList.Count.ToString());   
               
               // A missing key leaves ret null, and so does a key mapped to null. Both take the
               // rebuild branch below, just like an empty list.
               extensionList.TryGetValue(extensionName , out ret);
            if (ret == null  || ret.Count == 0)
            {
                ret = new List<T>();
                
                AssemblyDefinition[] asdlist  = null;


                if (extensionName .Equals("IBM.Data.Informix"))
                {
                    //Informix is a special case for Version because of the
                    //3 assemblies that are registered.
                    string version = GetAssemblyVersionForExtension(extensionName);
                    // The version parsed from the provider factory table is overwritten with a
                    // fixed literal. Only a definition whose version attribute equals exactly that
                    // string is matched for this name.
                    version = "9.7.4.4";
                    asdlist = GetAssemblyDefnFromName(extensionName, version);
                }
                else
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetAssemblyDefnFromName");

                    VsaiDB2Trace.FncData(743, 2, "GetAssemblyDefnFromName");   
               
                    asdlist = GetAssemblyDefnFromName(extensionName);
                }
                // Definitions for which GetExtension returns null are skipped, so the result can
                // hold fewer instances than there are assembly definitions.
                if (asdlist !=  null  && asdlist.Length != 0)
                {
                    foreach (AssemblyDefinition ads in asdlist)
                    {
                        T ext = GetExtension(extensionName, ads);
                        if (ext != null)
                        {
                            ret.Add(ext);
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Extracts the Version value from the assembly part of the provider's qualified type name.
        /// An empty or whitespace result from the lookup is returned unchanged.
        /// </summary>
        public static string GetAssemblyVersionForExtension(string extensionName)
        {
            string assemblyQualifiedName = GetAssemblyQualifiedNameForExtension(extensionName);
            if (assemblyQualifiedName != null && assemblyQualifiedName.Trim().Length != 0)
            {
                assemblyQualifiedName = assemblyQualifiedName.ToUpperInvariant();
                int verIdx = assemblyQualifiedName.IndexOf("VERSION");
                assemblyQualifiedName = assemblyQualifiedName.Substring(verIdx);
                int strIdx = assemblyQualifiedName.IndexOf(",");
                assemblyQualifiedName = assemblyQualifiedName.Substring(0, strIdx);
                int eqIdx = assemblyQualifiedName.IndexOf("=");
                assemblyQualifiedName = assemblyQualifiedName.Substring(eqIdx + 1);
                assemblyQualifiedName = assemblyQualifiedName.Trim();
            }
            return assemblyQualifiedName;
        }

        /// <summary>
        /// Looks the name up among the ADO.NET provider factories registered with
        /// DbProviderFactories. It returns everything after the type name in AssemblyQualifiedName,
        /// or "" when no row or value is found.
        /// </summary>
        public static string GetAssemblyQualifiedNameForExtension(string extensionName)
        {
            DataTable _dataTable = null;

            string Result = "";

            _dataTable = DbProviderFactories.GetFactoryClasses();//Returns a DataTable with all ADO.NET providers list

            if (_dataTable != null)
            {
                // Rows.Find searches the table's primary key, so extensionName must be the
                // provider's invariant name exactly.
                DataRow foundRow = _dataTable.Rows.Find(extensionName); //Find returns the row or NULL if doesn't find the row.
                if (foundRow != null)
                {
                    object val = foundRow["AssemblyQualifiedName"];
                    if ( val != null )
                    {
                        string[] Tokens = val.ToString().Split(new char[] { ',' }, 2);
                        if (Tokens.Length > 1)
                        {
                            Result = Tokens[1].Trim(); //everything after the type name: Version=..., Culture=..., PublicKeyToken=...
                        }
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns the assembly definitions of the first entry whose name matches, or null if there
        /// is none. Version is ignored, so with several versions of one name the earliest in the
        /// array wins.
        /// </summary>
        protected AssemblyDefinition[] GetAssemblyDefnFromName(string extensionName)
        {
            if (listOfExtensionsAvailable != null && listOfExtensionsAvailable.Length != 0)
            {
                foreach (ExtensionDefinition extensionDefinition  in listOfExtensionsAvailable)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "current extension:" + extensionName + " <extensionDefinition.name>:" + extensionDefinition.name);

                    VsaiDB2Trace.FncData(742, 1, "current extension:" + extensionName + " <extensionDefinition.name>:" + extensionDefinition.name);   
                    // String.Compare here is case-sensitive and culture-aware. Names must match
                    // including case.
                    if (String.Compare(extensionDefinition.name, extensionName) == 0)
                    {
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "current extension: found one");

                        VsaiDB2Trace.FncData(742, 2, "current extension: found one");   
               
                        return extensionDefinition.IBMAssemblyDefinition;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Like the name-only lookup, but the version string must also be equal. GetExtensions uses
        /// this overload for a single special-cased extension name.
        /// </summary>
        protected AssemblyDefinition[] GetAssemblyDefnFromName(string extensionName, string version)
        {
            if (listOfExtensionsAvailable != null && listOfExtensionsAvailable.Length != 0)
            {
                foreach (ExtensionDefinition extensionDefinition in listOfExtensionsAvailable)
                {
                    if (String.Compare(extensionDefinition.name, extensionName) == 0 &&
                        String.Compare(extensionDefinition.version, version) == 0) // Name and Version
                    {
                        return extensionDefinition.IBMAssemblyDefinition;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Registers every assembly definition of every entry with this name. Null or empty input
        /// throws. Without a matching entry the result is false.
        /// </summary>
        public virtual bool RegisterExtension(string extensionName)
        {
            bool retVal = false;
            if (extensionName == null || extensionName.Length == 0)
            {
                throw new ArgumentException("RegisterExtension error", extensionName);
            }
            if (listOfExtensionsAvailable != null && listOfExtensionsAvailable.Length != 0)
            {
                foreach (ExtensionDefinition extensionDefinition in listOfExtensionsAvailable)
                {
                    if (String.Compare(extensionDefinition.name, extensionName) == 0)
                    {
                        foreach (AssemblyDefinition assemblyDefinition in extensionDefinition.IBMAssemblyDefinition)
                        {
                            // Each assignment overwrites the previous one, so the returned value
                            // is the result of the last assembly definition attempted, and earlier
                            // failures are not reported.
                            retVal = RegisterExtension(extensionName, assemblyDefinition);
                        }
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Creates, validates, initializes and caches one instance for a name and assembly pair. It
        /// returns true only when a new instance was added. An existing instance, a failed Validate
        /// or a failed Initialize gives false.
        /// </summary>
        public virtual bool RegisterExtension(string extensionName, AssemblyDefinition assemblyDefn)
        {
            bool retVal = false;
            if (extensionName == null || extensionName.Length == 0)
            {
                throw new ArgumentException("Extension name null", extensionName);
            }
            if (assemblyDefn == null)
            {
                throw new ArgumentException("No assembly definitions to register!", "assemblyDefn");
            }
            try
            {
                // A match here means the pair is already registered. Nothing else runs, and retVal
                // stays false.
                T extensionInstance = GetExtensionFromList(extensionName, assemblyDefn);
                if (extensionInstance == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Before create extension :" + extensionName);

                    VsaiDB2Trace.FncData(741, 1, "Before create extension :" + extensionName);   
               
                    extensionInstance = CreateExtension(extensionName, assemblyDefn);
                    if (extensionInstance != null)
                    {
                        // Validate runs before Initialize. A rejected instance is dropped without
                        // initialization and never added to extensionList.
                        retVal = extensionInstance.Validate();
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "extensionInstance.Validate:");

                        VsaiDB2Trace.FncData(741, 2, "extensionInstance.Validate:");   
               
                        if (retVal)
                        {
                            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "extensionInstance.Initialize:");

                            VsaiDB2Trace.FncData(741, 3, "extensionInstance.Initialize:");   
               
                            
                            // Passing friendlyName makes it the instance's AssemblyName, which is
                            // the value GetExtensionFromList later compares against to find this
                            // instance again.
                            retVal = extensionInstance.Initialize(extensionName, assemblyDefn.friendlyName);
                            List<T > extensionInstances  =null;
                            if (retVal)
                            {
                                // Creates the per-name list on first use. Later registrations
                                // under the same name append to it, one instance per assembly
                                // definition.
                                if (!extensionList.TryGetValue(extensionName, out extensionInstances) || extensionInstances == null)
                                {
                                    extensionList[extensionName] = new List<T>();
                                    extensionInstances = extensionList[extensionName];
                                }
                                extensionInstances.Add(extensionInstance);
                                retVal = true;
                            }
                        }
                    }
                }            
            }
            catch (IncompatibleProviderVersionException)
            {
                // This is to catch provider specific versions. Swallow this exception
                retVal = false;
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(741, 4, e.StackTrace);   
               
                // Every exception except IncompatibleProviderVersionException is wrapped,
                // including ArgumentException from deeper calls. Callers therefore see
                // RegisterExtensionException with the cause as InnerException.
                throw new RegisterExtensionException("Could not register extension", e);
            }
            return retVal;
        }
        /// <summary>
        /// Cache-only lookup by friendly name. It never loads an assembly and returns null for an
        /// unknown name.
        /// </summary>
        protected System.Reflection.Assembly GetAssemblyFromList(string assemblyName)
        {
            Assembly ret = null;
            ExtensionManagerBase.AssemblyList.TryGetValue(assemblyName, out ret);
            return ret;
        }

        /// <summary>
        /// Returns the cached assembly for friendlyName, or loads it from disk and caches it. The
        /// file path comes from codebase when one is given, otherwise from
        /// ExtensionUtil.ToolsLocation, each joined to name. Failures inside the try are wrapped in
        /// RegisterExtensionException.
        /// </summary>
        protected System.Reflection.Assembly GetAssembly(AssemblyDefinition assemblyDefn)
        {
            if (assemblyDefn == null || assemblyDefn.friendlyName == null || assemblyDefn.friendlyName.Length == 0)
            {
                throw new ArgumentException("Assembly info invalid: At least friendly name should be provided for lookup.");
            }
            Assembly ret = null;

            try
            {

                // A cache hit skips all path logic, so a later definition with the same
                // friendlyName but a different codebase gets the assembly loaded first.
                ExtensionManagerBase.AssemblyList.TryGetValue(assemblyDefn.friendlyName, out ret);

                if (ret == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "assembly is null");

                    VsaiDB2Trace.FncData(740, 1, "assembly is null");   
               
                    if (assemblyDefn.name == null || assemblyDefn.name.Length == 0)
                    {
                        throw new ArgumentException("Assembly name not available");
                    }
                    string assemblyFullName = null;

                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "assembly code base :" + ExtensionUtil.ToolsLocation + "\\" + assemblyDefn.name);

                    VsaiDB2Trace.FncData(740, 2, "assembly code base :" + ExtensionUtil.ToolsLocation + "\\" + assemblyDefn.name);   
               
                    // A separator is added only when needed. For example, codebase "C:\ext\" and
                    // "C:\ext" both become "C:\ext\A.dll" for name "A.dll".
                    if (assemblyDefn.codebase == null || assemblyDefn.codebase.Length == 0)
                    {
                        assemblyFullName = ExtensionUtil.ToolsLocation + "\\" + assemblyDefn.name;
                    }
                    else
                    {
                        if (assemblyDefn.codebase.EndsWith("\\"))
                        {
                            assemblyFullName = assemblyDefn.codebase + assemblyDefn.name;
                        }
                        else
                        {
                            assemblyFullName = assemblyDefn.codebase + "\\" + assemblyDefn.name;
                        }
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "assembly  full name : " + assemblyFullName);
                        VsaiDB2Trace.FncData(740, 3, "assembly  full name : " + assemblyFullName);   
                    }

                    // LoadFrom throws on a missing or invalid file rather than returning null.
                    // Such errors reach the catch below and are wrapped.
                    ret = Assembly.LoadFrom(assemblyFullName);
                    if (ret == null)
                    {

                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "load assembly is null");

                        VsaiDB2Trace.FncData(740, 4, "load assembly is null");   
               
                        throw new RegisterExtensionException("Could not load extension  assemblyFullName");
                    }
                    // Add, not the indexer. If another load has already stored this friendlyName,
                    // Add throws and the outer catch wraps the error.
                    ExtensionManagerBase.AssemblyList.Add(assemblyDefn.friendlyName, ret);
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ExtensionManagerBase.AssemblyList.Add");

                    VsaiDB2Trace.FncData(740, 5, "ExtensionManagerBase.AssemblyList.Add");   
               
                }
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(740, 6, e.StackTrace);   
               
                throw new RegisterExtensionException("Could not load assembly", e);
            }
            return ret;
        }
        /// <summary>
        /// Finds the instance registered under extensionName whose AssemblyName equals the
        /// definition's friendlyName. It returns null when the name or the match is absent. A null
        /// or empty friendlyName or name throws ArgumentException.
        /// </summary>
        protected T GetExtensionFromList(string extensionName, AssemblyDefinition assemblyDefn)
        {

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Get extension from list assm def :" + assemblyDefn.friendlyName);
            VsaiDB2Trace.FncData(739, 1, "Get extension from list assm def :" + assemblyDefn.friendlyName);   
               
            if (assemblyDefn == null || assemblyDefn.friendlyName == null || assemblyDefn.friendlyName.Length == 0)
            {
                throw new ArgumentException("Assembly info invalid" );
            }
            if (extensionName == null || extensionName.Length == 0)
            {
                throw new ArgumentException("Extension name null", extensionName);
            }
            List<T> extensionInstances = null;
            T ret = default(T);
            try
            {
                // When TryGetValue fails, extensionInstances is null and the right-hand side is
                // false, so in effect the body runs only for names present in extensionList.
                if (extensionList.TryGetValue(extensionName, out extensionInstances) || extensionInstances !=  null  && extensionInstances.Count != 0)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "extensionList.TryGetValue(extensionName, out extensionInstances:" + extensionInstances .Count.ToString () );

                    VsaiDB2Trace.FncData(739, 2, "extensionList.TryGetValue(extensionName, out extensionInstances:" + extensionInstances.Count.ToString());   
               
                    foreach (T extensionInstance in extensionInstances )
                    {
                        // The comparison is case-sensitive. The first matching instance is
                        // returned, since the loop breaks there.
                        if(String.Compare (assemblyDefn.friendlyName, extensionInstance .AssemblyName)  ==0 )  
                        {
                            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "extensionList.TryGetValue(extensionName, out extensionInstances: found one");

                            ret = extensionInstance;

                            VsaiDB2Trace.FncData(739, 3, "extensionList.TryGetValue(extensionName, out extensionInstances: found one");   
                
                            break;
                        }  
                    }
                }
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(739, 4, e.StackTrace);   
               
                throw new RegisterExtensionException("Could not get extension from list", e);
            }            
            return ret;
        }

        /// <summary>
        /// Get-or-create for one name and assembly pair. It looks in the cache, registers on a
        /// miss, and then reads the cache again so the returned object is the stored instance. A
        /// failed registration yields null.
        /// </summary>
        protected T GetExtension(string extensionName, AssemblyDefinition assemblyDefn)
        {
            if (assemblyDefn == null || assemblyDefn.friendlyName == null || assemblyDefn.friendlyName.Length == 0)
            {
                throw new ArgumentException("Assembly info invalid");
            }
            if (extensionName == null || extensionName.Length == 0)
            {
                throw new ArgumentException("Extension name null", extensionName);
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Get extension from list : " + assemblyDefn);

            VsaiDB2Trace.FncData(738, 1, "Get extension from list : " + assemblyDefn);   
               
            T ret = GetExtensionFromList(extensionName, assemblyDefn);
            if (ret == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Instance is null register");

                VsaiDB2Trace.FncData(738, 2, "Instance is null register");   
               
                // RegisterExtension can also throw RegisterExtensionException. That propagates out
                // of this method and out of GetExtensions.
                if (!RegisterExtension(extensionName, assemblyDefn))
                {
                    ret = default(T);
                    
                }
                else
                {
                    ret = GetExtensionFromList(extensionName, assemblyDefn);
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Instance was not null:" + ret.ExtensionName);

                    VsaiDB2Trace.FncData(738, 3, "Instance was not null:" + ret.ExtensionName);   
               
                }
            }
            return ret;
        }

        /// <summary>
        /// Loads the assembly through GetAssembly, resolves className in it and creates the type
        /// with its public parameterless constructor. Validation and initialization are left to
        /// RegisterExtension.
        /// </summary>
        protected T CreateExtension(string extensionName, AssemblyDefinition assemblyDefn)
        {
            if (assemblyDefn == null || assemblyDefn.className == null || assemblyDefn.className.Length == 0)
            {
                VsaiDB2Trace.FncData(737, 1, "Assembly info invalid. Make sure className is provided."+extensionName);   
                throw new ArgumentException("Assembly info invalid. Make sure className is provided.", extensionName);
            }
            if (extensionName == null || extensionName.Length == 0)
            {
                VsaiDB2Trace.FncData(737, 2, "Extension name is null");   
               
                throw new ArgumentException("Extension name null", extensionName);
            }

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "create extension get assembly");

            VsaiDB2Trace.FncData(737, 3, "Create extension get assembly");   
            T retVal = default(T);
            Assembly assembly = GetAssembly(assemblyDefn);
            if (assembly == null)
            {
                VsaiDB2Trace.FncData(737, 4, "Could not get/load assembly:");   
               
                throw new RegisterExtensionException("Could not get/load assembly:" + assemblyDefn.ToString());
            }
            try
            {
                // Assembly.GetType(string) returns null for an unknown type name. retVal then
                // stays null, and the check after the try throws.
                Type extensionType = assembly.GetType(assemblyDefn.className);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "assembly.GetType(assemblyDefn.className:" + assemblyDefn.className);
                
                if (extensionType != null)
                {
                    // The cast throws InvalidCastException when the created type is not a T. That
                    // exception is wrapped in the RegisterExtensionException below.
                    retVal = (T)Activator.CreateInstance(extensionType);

                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "created instance");

                    VsaiDB2Trace.FncData(737, 5, "Type is null");   
               
                }
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(737, 6, e.Message);   
               
                throw new RegisterExtensionException("Could not instantiate extension instance. Make sureyour extension is either derived fom MExtension(root folder) or MExtensionBase  (subfolder or menu)", e);
            }
            // Reached with null only when className did not resolve to a type in the loaded
            // assembly.
            if (retVal == null)
            {
                VsaiDB2Trace.FncData(737, 7, "Could not instantiate extension instance");   
                throw new RegisterExtensionException("Could not instantiate extension instance");
            }
            return retVal;
        }
        /// <summary>
        /// Thin pass-through to FeatureList&lt;U&gt;. It ignores this manager's registered
        /// extensions.
        /// </summary>
        public bool IsFeatureSupported<U>(FeatureList<U> listOfFeatures  , U feature)
        {
           
            return listOfFeatures.IsFeatureSupported(feature);
        }

        /// <summary>
        /// Builds a fresh FeatureList that marks every registered extension name as Supported. The
        /// keys are extension names, so U only types the list. With no registrations the list is
        /// empty.
        /// </summary>
        internal FeatureList<U> GetAvailableFeatureList<U>()
        {
            FeatureList<U> ret = new FeatureList<U >();
            if (ExtensionList !=  null  && ExtensionList.Count !=  0)
            {
                string[] keys = new string[ExtensionList.Count];
                ExtensionList.Keys.CopyTo(keys, 0);

                foreach (string key  in keys)
                {
                    ret.Add(key, SupportEnum.Supported);
                }
            }
            return ret;
        }
    }
    /// <summary>
    /// Root element for XmlSerializer. IsNullable=false means a null root is not written as an
    /// xsi:nil element.
    /// </summary>
    [XmlRootAttribute("VSProviders", IsNullable = false)]
    public class VSProviders
    {
        /// <summary>
        /// Without a wrapper element, each IBMExtensionDefinition element sits directly under the
        /// root, and they are read into the array in document order.
        /// </summary>
        [XmlElement("IBMExtensionDefinition")]
        public ExtensionDefinition[] IBMExtensionDefinition;
    }
    [XmlRootAttribute("ModelExtensions", IsNullable = false)]
    public class ModelExtensions
    {
        [XmlElement("IBMExtensionDefinition")]
        public ExtensionDefinition[] IBMExtensionDefinition;
    }
}
