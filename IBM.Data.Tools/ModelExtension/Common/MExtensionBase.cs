using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.ModelExtension.Common
{
    /// <summary>
    /// Base for model extensions, holding separate model and provider feature lists that
    /// InitializeFeatureList replaces wholesale.
    /// </summary>
    public class MExtensionBase : IBM.Data.Tools.Extension.Common.ExtensionBase
    {
        FeatureList<ModelFeature> listOfFeatures = new FeatureList<ModelFeature>();
        FeatureList<ProviderFeature> listOfProviderFeatures = new FeatureList<ProviderFeature>();

        public MExtensionBase()
        {
        }

        public FeatureList<ModelFeature> ListOfFeatures
        {
            get { return listOfFeatures; }
            set { listOfFeatures = value; }
        }

        public FeatureList<ProviderFeature> ListOfProviderFeatures
        {
            get { return listOfProviderFeatures; }
            set { listOfProviderFeatures = value; }
        }

        #region IMExtension Members

        /// <summary>
        /// Consults only the model feature list, never ListOfProviderFeatures.
        /// </summary>
        public bool IsFeatureSupported(ModelFeature feature)
        {
            return IsFeatureSupported(listOfFeatures, feature);
        }

        #endregion

        #region IExtension Members

        protected override void InitializeFeatureList()
        {
            // The setter replaces the field, so the ref call below adds command names to this new
            // list rather than the one created with the object.
            ListOfFeatures = MExtensionManager.GetManager().GetAvailableFeatureList();
            MExtensionDesignManager.GetManager().GetAvailableCommandIDList(ref listOfFeatures);
            ListOfProviderFeatures = ProviderManager.GetManager().GetAvailableFeatureList();
        }

        /// <summary>
        /// Filter is set after the base call, so whatever the provider query records, the final
        /// state has Filter supported.
        /// </summary>
        public override void SignUpFeatureList()
        {
            //base method makes call to provider to see what provider services are available
            base.SignUpFeatureList();
            //add support for filter - since the similarish method in vs wb builder assume all extensions will offer filter
            ListOfProviderFeatures.SetFeature(ProviderFeature.Filter, SupportEnum.Supported);
        }

        public override bool Initialize(string extensionName, string assemblyName)
        {
            // AssemblyName must be set before InitializeDesignMetaData runs, because the overloads
            // taking a menu enum or resource name look up AssemblyList by it.
            AssemblyName = assemblyName;
            ExtensionName = extensionName;
            // Metadata loads before base.Initialize. InitializeFeatureList reads MenuIDList, which
            // the menu-enum overloads fill, so anything base initialization triggers sees every
            // registered command enum.
            InitializeDesignMetaData();
            return base.Initialize(extensionName, assemblyName);
        }

        public virtual void InitializeDesignMetaData()
        {
        }

        /// <summary>
        ///  This function should be call multiple times to load as many xml file hierarchies as is the number of assemblies / common menu enums being used
        /// </summary>
        /// <param name="xPathDoc"></param>
        public void InitializeDesignMetaData(XPathDocument xPathDoc)
        {
            // No null check here; the factory ignores a null document without error, unlike the
            // other overloads, which throw.
            MExtensionDesignFactory metaFactory = new MExtensionDesignFactory();
            metaFactory.InitializeMetaData(xPathDoc);
        }

        /// <summary>
        /// This function should be call multiple times to load as many xml file hierarchies as is the number of assemblies / common menu enums being used
        /// </summary>
        /// <param name="xPathDoc"></param>
        public void InitializeDesignMetaData(System.Xml.XmlDocument xPathDoc)
        {
            // Preload MetaData
            if (xPathDoc == null)
            {
                throw new ArgumentException("InitializeDesignMetaData invalid arguments");
            }

            //Initialize Extension ListOfFeatures
            MExtensionDesignFactory metaFactory = new MExtensionDesignFactory();
            // Overload resolution matters here: an XmlDocument reaches LoadMetaData(XmlDocument),
            // which accumulates types and hierarchies, whereas XPathDocument inputs replace
            // ExtensionHierarchyXml.
            metaFactory.LoadMetaData(xPathDoc);
        }




        /// <summary>
        /// This function should be call multiple times to load as many xml file hierarchies as is the number of assemblies / common menu enums being used
        /// </summary>
        /// <param name="xPathDoc"></param>
        /// <param name="menuEnumType"></param>
        public void InitializeDesignMetaData(XPathDocument xPathDoc, string menuEnumType)
        {
            // Preload MetaData
            if (xPathDoc == null || menuEnumType == null || menuEnumType.Length == 0)
            {
                throw new ArgumentException("InitializeDesignMetaData invalid arguments");
            }


            //Initialize Extension ListOfFeatures
            MExtensionDesignFactory metaFactory = new MExtensionDesignFactory();
            // The menu enum is recorded before the hierarchy loads. Both land in the shared
            // MExtensionDesignManager, so a fresh factory per call loses nothing.
            metaFactory.LoadCommandIDList(menuEnumType, AssemblyName);
            metaFactory.InitializeMetaData(xPathDoc);
        }


        public void InitializeDesignMetaData(System.Xml.XmlDocument xPathDoc, string menuEnumType)
        {
            // Preload MetaData
            if (xPathDoc == null || menuEnumType == null || menuEnumType.Length == 0)
            {
                throw new ArgumentException("InitializeDesignMetaData invalid arguments");
            }


            //Initialize Extension ListOfFeatures
            MExtensionDesignFactory metaFactory = new MExtensionDesignFactory();
            metaFactory.LoadCommandIDList(menuEnumType, AssemblyName);
            metaFactory.InitializeMetaData(xPathDoc);
        }

        /// <summary>
        /// This function should be call multiple times to load as many xml file hierarchies as is the number of assemblies / common menu enums being used
        /// Use of this method involves calling FactoryBase:LoadMetaData method for xml xpath doc
        /// Currently extensions are shipped as embedded resources for assemblies
        /// </summary>
        /// <param name="resourceName"></param>
        public void InitializeDesignMetaData(string resourceName)
        {
            // Preload MetaData - resourceName - extension Name
            if (resourceName == null || resourceName.Length == 0)
            {
                throw new ArgumentException("InitializeDesignMetaData invalid arguments");
            }


            //Initialize Extension ListOfFeatures
            MExtensionDesignFactory metaFactory = new MExtensionDesignFactory();
            // AssemblyList must hold an entry for AssemblyName, which Initialize sets before
            // calling InitializeDesignMetaData.
            metaFactory.InitializeMetaData(IBM.Data.Tools.Extension.Common.ExtensionManagerBase.AssemblyList[AssemblyName], resourceName);
        }

        /// <summary>
        /// This function should be call multiple times to load as many xml file hierarchies as is the number of assemblies / common menu enums being used
        /// Use of this method involves calling FactoryBase:LoadMetaData method for xml xpath doc
        /// Currently extensions are shipped as embedded resources for assemblies
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="menuEnumType"></param>
        public void InitializeDesignMetaData(string resourceName, string menuEnumType)
        {
            // Preload MetaData
            if (resourceName == null || resourceName.Length == 0 || menuEnumType == null || menuEnumType.Length == 0)
            {
                throw new ArgumentException("InitializeDesignMetaData invalid arguments");
            }


            //Initialize Extension ListOfFeatures
            MExtensionDesignFactory metaFactory = new MExtensionDesignFactory();
            metaFactory.LoadCommandIDList(menuEnumType, AssemblyName);
            metaFactory.InitializeMetaData(IBM.Data.Tools.Extension.Common.ExtensionManagerBase.AssemblyList[AssemblyName], resourceName);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="typeNameFromHier"></param>
        /// <param name="vsConnection"></param>
        /// <param name="typeName"></param>
        /// <param name="restrictions"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public virtual DataReader Enumerate(
            string typeNameFromHier,
            VSConnection vsConnection,
            string typeName,
            object[] restrictions,
            string sort)
        {
            //IMPORTANT CAUTION : This is not how this issue should be resolved since returning at this level breaks the framework
            //designed where the IVSEnumerable method should return a Datareader columns of which shold be introspected 
            //and return to the caller this seems good enough fix for distributed WB bug fix , need to chnage once the design
            //for module is in place just needs to have the module as an additional parameter intsead of tweaking the table name
            //which is used for colums etc
            string ModuleImplementation4Now = "IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504";

            // Go to the handlers directly : assume constraints practice - later consider Module-based checks - if we ever need teh module concept in hier in extensions this is the place
            if (restrictions == null || restrictions.Length < 2 || restrictions[0] == null || restrictions[0].ToString() == null || restrictions[0].ToString().Length == 0
                || restrictions[1] == null || restrictions[1].ToString() == null || restrictions[1].ToString().Length == 0)
            {
                // Both the first and the second restriction must be non-empty strings; this is the
                // only failure from this method that reaches the caller.
                throw new ArgumentException("MExtensionBase Enumerate");
            }

            // rdr stays null when no prefix matches, when the matching folder provider is null, or
            // when anything in the try throws, since the catch discards the exception. A null
            // typeName or typeNameFromHier also ends here as null, so callers must handle a null
            // reader.
            DataReader rdr = null;
            try
            {
                #region WB DistDb Calls

                // WB Calls - changes for DistributedDb bug workaround (the restrictions from WB do not have enough info to do the job)
                // solution : hardcode first minor entry in the restriction here                            
                // other WB extension assemblies
                // changed the type names from the ones within the extension - added _WB to the typenames in assembly

                EnvDTE.Document d = VSServiceProvider.DteInst.ActiveDocument;
                // _WB is appended only when the active document name contains .aspx, the hierarchy
                // type name has no "__", and the second restriction parses into at least two parts
                // with a non-empty second part. Only Table, View and Procedure have _WB branches;
                // names like Function_WB, Proc_WB, Column_WB or TabTrigger_WB still match their
                // plain prefixes.
                if (d != null && d.Name != null && d.Name.Length > 0 && d.Name.Contains(".aspx") && !typeNameFromHier.Contains("__"))
                {
                    // Detection here uses ParseUserIdentifiers, while the _WB branches below split
                    // the name with ParseUserIdentifiersWB.
                    ArrayList restrictionList = SQLIdentifierFormatter.ParseUserIdentifiers(restrictions[1].ToString());
                    if (restrictionList.Count > 1 && restrictionList[1] != null && restrictionList[1].ToString() != null && restrictionList[1].ToString().Length > 0)
                    {
                        typeName += "_WB";
                    }
                }

                // Branches match by case-insensitive prefix, so their order decides routing:
                // FunctionRSet must precede Function, Table_WB precede Table, View_WB precede
                // View, Procedure_WB precede Proc, and TabForeignKeyCol precede TabForeign, or the
                // longer names fall into the shorter branch.
                if (typeName.StartsWith("FunctionRSet",true,null))
                {
                    if (vsConnection.FuncFolderProvider != null)
                    {
                        if (vsConnection.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported (ProviderFeature.ModuleSupported))
                        {
                            // The direct cast throws if restrictions[0] is not a string, and the
                            // catch turns that into a null reader; the non-module path uses
                            // ToString instead.
                            string modResOne = (string)restrictions[0];
                            // With module support the trimmed first restriction gets "." plus
                            // ModuleImplementation4Now appended, so " S1 " becomes "S1." followed
                            // by that constant. The Function branch below only trims and the Table
                            // and View branches append nothing.
                            modResOne = modResOne.Trim() + "." + ModuleImplementation4Now;

                            rdr = vsConnection.FuncFolderProvider.GetDataReaderDbTableFunctionColumns(modResOne, restrictions[1].ToString());
                        }
                        else
                        {
                            rdr = vsConnection.FuncFolderProvider.GetDataReaderDbTableFunctionColumns(restrictions[0].ToString(), restrictions[1].ToString());
                        }
                    }
                }
                else if (typeName.StartsWith("Function",true,null))
                {
                    if (vsConnection.FuncFolderProvider != null)
                    {
                        if (vsConnection.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
                        {
                            string modResOne = (string)restrictions[0];

                            rdr = vsConnection.FuncFolderProvider.GetDataReaderDbObjectDetails(modResOne.Trim(), restrictions[1].ToString());
                        }
                        else
                        {
                            rdr = vsConnection.FuncFolderProvider.GetDataReaderDbObjectDetails(restrictions[0].ToString(), restrictions[1].ToString());
                        }
                    }
                }
                else if (typeName.StartsWith("Table_WB",true,null))
                {
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        string tableName = restrictions[1].ToString();

                        ArrayList restrictionList = SQLIdentifierFormatter.ParseUserIdentifiersWB(restrictions[1].ToString());
                        // When the WB parse yields a non-empty second part, only that part is
                        // passed as the table name; otherwise the whole second restriction is
                        // used.
                        if (restrictionList.Count > 1 && restrictionList[1] != null && restrictionList[1].ToString() != null && restrictionList[1].ToString().Length > 0)
                        {
                            tableName = restrictionList[1].ToString();
                        }
                        rdr = vsConnection.TablesFolderProvider.GetDataReaderDbObjectDetailsWB(restrictions[0].ToString(), tableName);
                    }
                }
                else if (typeName.StartsWith("Table",true,null))
                {
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        rdr = vsConnection.TablesFolderProvider.GetDataReaderDbObjectDetails(restrictions[0].ToString(), restrictions[1].ToString());
                    }
                }
                else if (typeName.StartsWith("Column",true,null))
                {
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        rdr = vsConnection.TablesFolderProvider.GetDataReaderDbObjectDetails(restrictions[0].ToString(), restrictions[1].ToString());
                    }
                }
                else if (typeName.StartsWith("View_WB",true,null))
                {
                    if (vsConnection.ViewsFolderProvider != null)
                    {
                        string viewName = restrictions[1].ToString();

                        ArrayList restrictionList = SQLIdentifierFormatter.ParseUserIdentifiersWB(restrictions[1].ToString());
                        if (restrictionList.Count > 1 && restrictionList[1] != null && restrictionList[1].ToString() != null && restrictionList[1].ToString().Length > 0)
                        {
                            viewName = restrictionList[1].ToString();
                        }

                        rdr = vsConnection.ViewsFolderProvider.GetDataReaderDbObjectDetailsWB(restrictions[0].ToString(), viewName);

                    }
                }
                else if (typeName.StartsWith("View",true,null))
                {
                    if (vsConnection.ViewsFolderProvider != null)
                    {
                        rdr = vsConnection.ViewsFolderProvider.GetDataReaderDbObjectDetails(restrictions[0].ToString(), restrictions[1].ToString());
                    }
                }
                else if (typeName.StartsWith("Procedure_WB",true,null))
                {
                    if (vsConnection.ProceduresFolderProvider != null)
                    {
                        string procedureName = restrictions[1].ToString();

                        ArrayList restrictionList = SQLIdentifierFormatter.ParseUserIdentifiersWB(restrictions[1].ToString());
                        if (restrictionList.Count > 1 && restrictionList[1] != null && restrictionList[1].ToString() != null && restrictionList[1].ToString().Length > 0)
                        {
                            procedureName = restrictionList[1].ToString();
                        }

                        string specificName = vsConnection.ProceduresFolderProvider.GetSpecificName(restrictions[0].ToString(), procedureName);
                        // Falls back to the parsed procedure name when no specific name is found,
                        // so the details call always gets a non-empty name.
                        if (specificName == null || specificName.Length == 0)
                        {
                            specificName = procedureName;
                        }


                        rdr = vsConnection.ProceduresFolderProvider.GetDataReaderDbObjectDetailsWB(restrictions[0].ToString(), specificName);
                    }
                }

                else if (typeName.StartsWith("Proc",true,null))
                {
                    if (vsConnection.ProceduresFolderProvider != null)
                    {
                        if (vsConnection.DataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
                        {
                            string modResOne = (string)restrictions[0];
                            modResOne = modResOne.Trim() + "." + ModuleImplementation4Now;

                            rdr = vsConnection.ProceduresFolderProvider.GetDataReaderDbObjectDetails(modResOne, restrictions[1].ToString());
                        }
                        else
                        {
                            rdr = vsConnection.ProceduresFolderProvider.GetDataReaderDbObjectDetails(restrictions[0].ToString(), restrictions[1].ToString());
                        }

                    }
                }

                else if (typeName.StartsWith("TabPrimary",true,null))
                {
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        rdr = vsConnection.TablesFolderProvider.GetDataReaderPrimaryKeys(restrictions[0].ToString(), restrictions[1].ToString());
                    }
                }
                else if (typeName.StartsWith("TabForeignKeyCol",true,null))
                {
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        rdr = vsConnection.TablesFolderProvider.GetDataReaderForeignKeys(restrictions[0].ToString(), restrictions[1].ToString());
                    }
                }
                else if (typeName.StartsWith("TabForeign",true,null))
                {
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        rdr = vsConnection.TablesFolderProvider.GetDataReaderForeignKeys(restrictions[0].ToString(), restrictions[1].ToString());
                    }
                }
                else if (typeName.StartsWith("TabUnique",true,null))
                {
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        rdr = vsConnection.TablesFolderProvider.GetDataReaderUniqueKeys(restrictions[0].ToString(), restrictions[1].ToString());
                    }
                }
                else if (typeName.StartsWith("TabConstraint",true,null))
                {
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        rdr = vsConnection.TablesFolderProvider.GetDataReaderConstraints(restrictions[0].ToString(), restrictions[1].ToString());
                    }
                }
                else if (typeName.StartsWith("TabIndex",true,null))
                {
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        // Index lookups always go through WB parsing, whether or not _WB was
                        // appended.
                        string indexName = restrictions[1].ToString();

                        ArrayList restrictionList = SQLIdentifierFormatter.ParseUserIdentifiersWB(restrictions[1].ToString());
                        if (restrictionList.Count > 1 && restrictionList[1] != null && restrictionList[1].ToString() != null && restrictionList[1].ToString().Length > 0)
                        {
                            indexName = restrictionList[1].ToString();
                        }

                        rdr = vsConnection.TablesFolderProvider.GetDataReaderIndexes(restrictions[0].ToString(), indexName);
                    }
                }
                else if (typeName.StartsWith("TabTrigger",true,null))
                {
                    if (vsConnection.TablesFolderProvider != null)
                    {
                        rdr = vsConnection.TablesFolderProvider.GetDataReaderTriggers(restrictions[0].ToString(), restrictions[1].ToString());
                    }
                }

                #endregion
            }
            catch
            {
            }
            return rdr;
        }


        #region overridden methods
        /// <summary>
        /// Used by derived classes, can be used by all custom IBM elements, raw data members can be initialied here utilizing
        /// Methos like GetRegistry from Utilities.Common etc
       /// </summary>
       /// <returns></returns>
        public override bool Validate()
        {
            // Always true at this level; derived classes override it for their own checks.
            return true;
        }

        #endregion

        #endregion
    }

    public class MExtensionBaseManager : ExtensionManager<MExtensionBase>
    {
        static MExtensionBaseManager manager;

        /// <summary>
        /// The first call creates the shared instance and later calls return it; the public
        /// constructor still allows separate instances that share nothing with it.
        /// </summary>
        public static MExtensionBaseManager GetManager()
        {
            if (manager == null)
            {
                manager = new MExtensionBaseManager();
            }
            return manager;
        }

        public MExtensionBaseManager()
        { }

        #region implementing IExtensionManage interface

        /// <summary>
        /// Override base method to add available factory methods specific to Model extensions
        /// Initializes extension meta data and loads numerous extensions initialized, they can get values from registry
        /// or explicit values can be used
        /// </summary>
        /// <returns></returns>
        internal FeatureList<ModelFeature> GetAvailableFeatureList()
        {
            FeatureList<ModelFeature> listOfFeatures = GetAvailableFeatureList<ModelFeature>();

            //In case if extnsions need to intialize their own menu commands
            Type metype;
            string[] names;
            //Following piece of code is not very secure sine people can model extension arbitrarily, for example enum names must match 
            //method names exactly in the model extension CS files, i.e., implement the menu methods
            metype = Type.GetType("IBM.Data.Tools.ModelExtension.Common.ModelFeature");
            names = Enum.GetNames(metype);
            if (names != null)
            {
                foreach (string name in names)
                {

                    try
                    {
                        // Exceptions from Add are swallowed per name, so one rejected name does
                        // not stop the rest; every added name starts as NA.
                        listOfFeatures.Add(name, SupportEnum.NA);
                    }
                    catch { }
                }
            }
            return listOfFeatures;
        }

        /// <summary>
        /// Loops through all extensions that too the meta data required to register themselves
        /// with the Extension Manager.
        /// </summary>
        /// <returns>
        /// True, always, during current implementation. 
        /// </returns>
        public bool RegisterExtensions()
        {
            bool isRegistered = false;

            // Extension metadata is initialized first; registration then works from
            // ListOfExtensionsAvailable.
            MExtensionFactory metaFactory = new MExtensionFactory();
            metaFactory.InitializeMetaData();
            
            isRegistered = base.RegisterExtensions(ListOfExtensionsAvailable);

            return isRegistered;
        }

        public List<MExtensionBase> GetMExtensionBases(string mExtensionName)
        {
            return GetExtensions(mExtensionName);
        }


        #endregion
    }

    /// <summary>
    /// Class MExtensionDesignManager
    /// </summary>
    public class MExtensionDesignManager
    {
        private static MExtensionDesignManager manager;

        private XPathDocument extensionHierarchyXml;
        private List<System.Xml.XmlNode> typesNodes = new List<System.Xml.XmlNode>();
        private List<System.Xml.XmlDocument> tempHiers = new List<System.Xml.XmlDocument>();

        private System.Xml.XmlDocument meHierTemplate;

        private List<string> menuIDList = new List<string>();
        private Dictionary<string, string> menuStringIDList = new Dictionary<string, string>();

        /// <summary>
        /// Same lazy shared instance; MenuIDList, TypesNodes and TempHiers in it collect data from
        /// every extension.
        /// </summary>
        public static MExtensionDesignManager GetManager()
        {
            if (manager == null)
            {
                manager = new MExtensionDesignManager();
            }
            return manager;
        }

        /// <summary>
        /// Combined Hierarchy Xml Stores all the types and the juicy stuff
        /// </summary>
        public XPathDocument ExtensionHierarchyXml
        {
            get { return extensionHierarchyXml; }
            set { extensionHierarchyXml = value; }
        }

        /// <summary>
        /// Stores all extension types information
        /// </summary>
        public List<System.Xml.XmlNode> TypesNodes
        {
            get { return typesNodes; }
            set { typesNodes = value; }
        }


        public List<System.Xml.XmlDocument> TempHiers
        {
            get { return tempHiers; }
            set { tempHiers = value; }
        }

        //Template Used to apppend Types and create single hierarchy
        public System.Xml.XmlDocument MeHierTemplate
        {
            get 
            {
                // Loaded once on first access from MEHierarchyTemplate.xml in
                // ExtensionUtil.ToolsLocation. If Load throws, the field stays null, so a later
                // access retries the load.
                if (meHierTemplate == null)
                {
                    System.Xml.XmlDocument template = new System.Xml.XmlDocument();
                    template.Load(IBM.Data.Tools.Extension.Common.ExtensionUtil.ToolsLocation + "\\MEHierarchyTemplate.xml");
                    meHierTemplate = template;
                }
                return meHierTemplate; 
            }
            set { meHierTemplate = value; }
        }

        public List<string> MenuIDList
        {
            get { return menuIDList; }
            set { menuIDList = value; }
        }

        internal Dictionary<string, string> MenuStringIDList
        {
            get { return menuStringIDList; }
            set { menuStringIDList = value; }
        }

        internal void GetAvailableCommandIDList(ref FeatureList<ModelFeature> listOfFeatures)
        {
            string[] names;
            foreach (string menuId in this.MenuIDList)
            {
                // Each entry is an "EnumType, AssemblyFullName" string from LoadCommandIDList; if
                // it does not resolve, Type.GetType returns null and Enum.GetNames throws
                // ArgumentNullException.
                names = Enum.GetNames(Type.GetType(menuId));
                foreach (string name in names)
                {
                    listOfFeatures.Add(name, SupportEnum.NA);
                    // Maps each command's numeric ID, as a string, to its enum name.
                    // A repeated key overwrites the existing entry, so running this again over the
                    // same MenuIDList succeeds.
                    MenuStringIDList[MExtensionCommon.StringToCommandIDInt(name, Type.GetType(menuId)).ToString()] = name;
                }
            }
        }


    }

    /// <summary>
    /// Class MExtensionDesignFactory
    /// </summary>
    public class MExtensionDesignFactory: ExtensionFactory
    {
       
        #region implementation of IMExtensionFactory

        public void LoadCommandIDList(string commandIDEnum, string assemblyName)
        {
            
            System.Reflection.Assembly ass = null;
            IBM.Data.Tools.Extension.Common.ExtensionManagerBase.AssemblyList.TryGetValue(assemblyName, out ass);
            
            // Concatenation calls AssemblyName.ToString, giving the full display name, so the
            // stored string is an assembly-qualified type name that Type.GetType can resolve
            // later. assemblyName must already be in AssemblyList, or ass stays null and GetName
            // throws.
            MExtensionDesignManager.GetManager().MenuIDList.Add(commandIDEnum + "," + ass.GetName());
        }


        #endregion

        public MExtensionDesignFactory()
        { }


        public override void LoadMetaData(System.Xml.XmlDocument xPathDoc)
        {

            if (xPathDoc == null || xPathDoc.DocumentElement==null)
            {
                throw new ArgumentException("No ExtensionInformation provided to load!");
            }
            // Any failure while extracting is rethrown as InitMetaDataException with the original
            // as inner exception; the null checks above throw ArgumentException instead.
            try
            {
                //Note : This assumes xmlPathDo has all the stuff need to build hienrarchy
                System.Xml.XmlNode typesNode = xPathDoc.SelectSingleNode("VSDataViewSupport/Types");
                if (typesNode != null)
                {
                    MExtensionDesignManager.GetManager().TypesNodes.Add(typesNode);
                    xPathDoc.DocumentElement.RemoveChild(typesNode);
                }
                // Each call appends, so documents accumulate across calls.
                MExtensionDesignManager.GetManager().TempHiers.Add(xPathDoc);
            }
            catch (Exception exc)
            {
                throw new InitMetaDataException("Model Extension Design MetaData load: ", exc);
            }
        }

        public override void LoadMetaData(XPathDocument xPathDoc)
        {
            if (xPathDoc == null)
            {
                throw new ArgumentException("No ExtensionInformation provided to load!");
            }
            // Unlike the XmlDocument overload, this keeps only the latest document: each call
            // replaces ExtensionHierarchyXml.
            try
            {
                //Note : This assumes xmlPathDo has all the stuff need to build hienrarchy
                MExtensionDesignManager.GetManager().ExtensionHierarchyXml = xPathDoc;
            }
            catch (Exception exc)
            {
                throw new InitMetaDataException("Model Extension Design MetaData load: ", exc);
            }
        }

        /// <summary>
        /// Null input is ignored silently here, while the MExtensionBase.InitializeDesignMetaData
        /// overloads throw on null.
        /// </summary>
        public override void InitializeMetaData(XPathDocument xPathDoc)
        {
            if (xPathDoc == null)
            {
                //calling part may not use

                return;
            }

            LoadMetaData(xPathDoc);
        }

        /// <summary>
        /// Same silent return on null as the XPathDocument overload; an empty document still
        /// reaches LoadMetaData and throws there.
        /// </summary>
        public void InitializeMetaData(System.Xml.XmlDocument xPathDoc)
        {
            if (xPathDoc == null)
            {
                //calling part may not use

                return;
            }

            LoadMetaData(xPathDoc);
        }

        //called for resourceName
        public override void InitializeMetaData(System.Reflection.Assembly assembly, string resourceName)
        {
            if (resourceName == null || resourceName.Length == 0 || assembly == null)
            {
                // calling part may not use this(since only extension writers) might want to create thier own mechanism to load thier (xml
                //file because of restrictions of IVSE exposed API)
                return;
            }

            // A null result from GetMetaData reaches LoadMetaData, which throws ArgumentException
            // before its try block.
            XPathDocument xPath = IBM.Data.Tools.Extension.Common.ExtensionUtil.GetMetaData(assembly, resourceName);
            LoadMetaData(xPath);

        }

    }

    /// <summary>
    /// Exception this is used for exceptions while setting anything thereby enforcing a contract without returning 
    /// bool or making other providers/users of the framework to follow such coding best practice
    /// </summary>
    public class SetStatusException : ExtensionException
    {

        public SetStatusException(string message, Exception innerException)
            : base(message, innerException) { }

        public SetStatusException(string message)
            : base(message) { }
    }

    /// <summary>
    /// exception is used for exceptions while setting anything thereby enforcing a contract without returning 
    /// bool or making other providers/users of the framework to follow such coding best practice
    /// </summary>
    public class DesignerManagerLoaderException : ExtensionException
    {

        public DesignerManagerLoaderException(string message, Exception innerException)
            : base(message, innerException) { }

        public DesignerManagerLoaderException(string message)
            : base(message) { }

    }
}
