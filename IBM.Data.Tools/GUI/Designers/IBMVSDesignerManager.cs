using System;
using Microsoft.VisualStudio.Shell.Interop;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using IBM.Data.Tools;
using IBM.Data.Tools.BravoZa;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Designer.Common;


namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// Forwards window operations for one designer to the package's editor factory or to the editor
    /// frame. Each operation does nothing while IBMDesFMPkg.Instance is null.
    /// </summary>
    [Guid("69B25E12-B884-4e6f-B79E-EA5BD9291FBC")]
    internal class IBMVSDesignerImp
    {

        internal DesignerIBMInternal Parent = null;
        /// <summary>
        /// This field is static, so one DTE object is shared by every designer instance.
        /// SetTheDTEObject replaces it for all of them.
        /// </summary>
        internal static EnvDTE._DTE m_applicationObject=null;
        internal static void SetTheDTEObject(EnvDTE._DTE appObject)
        {
            m_applicationObject = appObject;
        }

        internal IBMVSDesignerImp(DesignerIBMInternal parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// This routine opens the designer window for the current designer object
        /// through the package's editor factory.
        /// </summary>
        internal void CreateTheDesignerWindow()
        {
            // Without a loaded package there is no editor factory to open the window, so the call
            // is skipped without any error.
            if (IBMDesFMPkg.Instance == null)
                return;
            IBMDesFMPkg.Instance.m_editorFactory.OpenTheDesigner(Parent.ParentDesigner);
        }


        /// <summary>
        /// The title goes to the multi-view editor owner. Nothing happens until an owner is
        /// attached and the package is loaded.
        /// </summary>
        internal void SetDesignerTitle(String title)
        {
            if (Parent == null || Parent.m_multiViewEditorOwner==null)
                return;

            if (IBMDesFMPkg.Instance == null)
                return;
            Parent.m_multiViewEditorOwner.SetDesingerTitle(title);
        }

        /// <summary>
        /// This method activates the current designer by opening it
        /// through the package's editor factory, provided the designer
        /// has an active view.
        /// </summary>
        internal void Activate()
        {
            // A designer without an active view has nothing to show, so activation is skipped.
            if (Parent.CurrentActiveView == null)
                return;

            if (IBMDesFMPkg.Instance == null)
                return;
            IBMDesFMPkg.Instance.m_editorFactory.OpenTheDesigner(Parent.ParentDesigner);                        
        }

        /// <summary>
        /// Closes the frame of the parent designer's editor owner. It returns quietly at the first
        /// missing link in that chain.
        /// </summary>
        internal void Close()
        {
            if (Parent == null || Parent.ParentDesigner == null || Parent.ParentDesigner.m_multiViewEditorOwner == null)
                return;
            if (IBMDesFMPkg.Instance == null)
                return;

            // Flag 0 is FRAMECLOSE_NoSave, so the frame closes without saving or prompting.
            Parent.ParentDesigner.m_multiViewEditorOwner.m_editorFrame.CloseFrame(0);
        }
    }

    /// <summary>
    /// Manager for the IBM visual studio designer factories and the designers themselves
    /// This class will maintain a list of designer factories that can create instances of
    /// designers and the list of designer instances themselves
    /// 
    /// In addition, this class will handle the common commands for IntelliSENSE and VE designers
    /// 
    /// </summary>
    /// 
    public class IBMVSDesignerManager :IDesignerManagerLoader
    {

        public static IBMVSDesignerToolBarItem ScriptCommand = null;
        /// <summary>
        /// Common commands supported by all designers supported by this manager
        /// </summary>

        public enum IBMVSDesignerCommonEnum
        {
            SCRIPT_COMMAND,
            SHOW_SQL,
            EXECUTE_SCRIPT,
            SAVE_SCRIPT,
            ADD_TO_PROJECT
        }

        /// <summary>
        /// Designers are keyed by factory id, a dash, then designer id. For example, factory "F1"
        /// with designer "D2" gives "F1-D2". GetDesigner, FindDesigner, SetDesignerTitle and
        /// RemoveDesigner must all build the key the same way.
        /// </summary>
        internal static SortedList ListOfDesigners = new SortedList();

   
        /// <summary>
        /// Factories are keyed by FactoryID and kept one per id. A later registration with the same
        /// id replaces the earlier one.
        /// </summary>
        private static SortedList ListOfDesignerFactories = new SortedList();

        /// <summary>
        ///  This routine just clears the list of designers that that are instantiated
        /// </summary>
        /// 
        public static void ClearListOfDesigners()
        {
            // Any exception from clearing is swallowed, so callers never see a failure here.
            try
            {
                ListOfDesigners.Clear();
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// This property is only here because we cannot use this designer manager in an automation
        /// environment.
        /// </summary>
        private static bool m_runningTestMode = false;
        /// <summary>
        /// Setting true also loads the default factory list, and designers made afterwards do not
        /// show their editor. Setting false only clears the flag; factories already loaded stay
        /// registered.
        /// </summary>
        public static bool TestMode
        {
            get
            {
                return m_runningTestMode;
            }
            set
            {
                if (value == false)
                {
                    m_runningTestMode = false;
                    return;
                }
                // The flag must be set before loading so that LoadTheDesignerFactories takes the
                // test branch for the toolbar images.
                m_runningTestMode = value;

                // loading the factory
                LoadTheDesignerFactories(null);
            }
        }

        /// <summary>
        /// Set by ActivateDesigner(IBMVSDesigner) after the designer's Activate call returns.
        /// </summary>
        public static IBMVSDesigner CurrentActiveDesigner = null;
        internal static IBMDesFMPkg DesignerFMPackageInstance=null;
        #region "Public Static Methods"

        /// <summary>
        /// This routine loads the designer factories from an xml file that has a list of 
        /// designer factories; the default list file is used when none is given
        /// </summary>
        /// <param name="xmlFile"></param>
        /// <returns></returns>
        public static bool LoadTheDesignerFactories(string xmlFile)
        {
            // initialize the toolbar item list

            if (TestMode)
            {
                // Test mode only needs the built-in image list. GUI mode builds the full designer
                // toolbar.
                IBMVSDesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
            }
            else // designer mode gui
            {
                IBMVSDesignerToolBarImp.SetUpTheDesignerToolBar();
            }

            // A null or blank name falls back to IBMVSDesignerFactoryList.xml in
            // ExtensionUtil.ToolsVSNetLocation.
            if (xmlFile == null || xmlFile.Trim().Length == 0)
            {
                xmlFile = Path.Combine(
                ExtensionUtil.ToolsVSNetLocation, "IBMVSDesignerFactoryList.xml");
            }
            if (xmlFile == null || xmlFile.Trim().Length == 0)
                return false;

            XmlDocument dom = null;
            // A missing file or malformed XML yields false instead of an exception. In that case
            // no factory is registered.
            try
            {


                dom = new XmlDocument();
                dom.Load(xmlFile);
            }
            catch (Exception)
            {
                return false;
            }

            return readAndLoadTheDesFactoryXml(dom);
        }

        /// <summary>
        /// this routine will read the xml document and use it to 
        /// create designer factories
        /// </summary>
        /// <param name="dom"></param>
        /// <returns></returns>
        internal static bool readAndLoadTheDesFactoryXml(XmlDocument dom)
        {
            
            // The whole loop shares one try. The first failing entry stops the load and returns
            // false, but factories registered from earlier entries stay registered.
            try
            {
                string asesmblyName = null;
                string className = null;

                XmlDocument designerFactoryDoc = null;

                
                designerFactoryDoc = dom;
                // The expected shape is a DESIGNER_FACTORIES root with DESIGNER_FACTORY children,
                // each holding FACTORY_ASSEMBLY_NAME and FACTORY_CLASS_NAME. Without that root,
                // desFactRoot is null, the next line throws, and the method returns false.
                XmlNode desFactRoot = designerFactoryDoc.SelectSingleNode("/DESIGNER_FACTORIES");
                XmlNodeList nodeList = desFactRoot.SelectNodes("DESIGNER_FACTORY");

                foreach (XmlNode xmddesFactory in nodeList)
                {
                    asesmblyName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(xmddesFactory, "FACTORY_ASSEMBLY_NAME");

                    //  Next line is here to account for future refactoring of LandaNex.dll assembly.  If it
                    //  gets refactored again, this is to trap for the incorrect assembly name within the vs wizard template vsfs
                    asesmblyName = lookForInternalFactories(asesmblyName);

                    className = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(xmddesFactory, "FACTORY_CLASS_NAME");

                    // load the assembly using this line below
                    IBMVSDesignerFactory desFactory = null;

         
                    // Creates the factory by class name from the named assembly. A failure here
                    // throws into the catch below.
                    object factPlugIn = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.InstantiateTheObject(className, asesmblyName);
                    string tempAsmbly = factPlugIn.GetType().Assembly.CodeBase;
                    string tempAsmblyAssemblyQualifiedName = factPlugIn.GetType().AssemblyQualifiedName;
                    string tempBaseType = factPlugIn.GetType().BaseType.Name;
                    string tempBaseTypeAssemblyName = factPlugIn.GetType().BaseType.Assembly.CodeBase;
                    desFactory = null;
                    string localFactoryInterfaceType = (typeof(IBMVSDesignerFactory)).Assembly.CodeBase;
                    // An object that is not an IBMVSDesignerFactory becomes null, and
                    // RegisterFactory ignores it. Such an entry is skipped without failing the
                    // load.
                    desFactory = factPlugIn as IBMVSDesignerFactory;

                    RegisterFactory(desFactory);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;		
        }

        /// <summary>
        /// The package goes into a static field. The package of the last manager constructed is
        /// what GetDTE and GetDesignerPackage return for every caller.
        /// </summary>
        public IBMVSDesignerManager(IBMDesFMPkg pkg)
        {
            DesignerFMPackageInstance = pkg;
        }

        /// <summary>
        /// This routine takes an xml file and loads the designer factories from it - the 
        /// xml file must conform to the schema for IBM visual studio designer factory schema
        /// The schema is found in BravoZa - ibmvsDesFact.xsd
        /// </summary>
        /// <param name="listOfDesignerXmlFactories"></param>
        /// <returns></returns>
        public bool Load(string listOfDesignerXmlFactories)
        {
            // Load takes the XML content itself, not a file name. Any parse or load failure
            // returns false.
            XmlDocument dom = new XmlDocument();
            try
            {
                dom.LoadXml(listOfDesignerXmlFactories);

                return readAndLoadTheDesFactoryXml(dom);
            }
            catch (Exception)
            {
            }
            return false;

        }

        public EnvDTE._DTE GetDTE()
        {
            // Returns null until a manager has been constructed with a package.
            if (DesignerFMPackageInstance == null)
                return null;
            return DesignerFMPackageInstance.m_dteObject;
        }

        public static IBMDesFMPkg GetDesignerPackage()
        {
            return DesignerFMPackageInstance;
        }



        /// <summary>
        /// this method invokes the LaunchDesigner method with the default code
        /// generation mode
        /// </summary>
        /// <param name="factoryID"></param>
        /// <param name="designerID"></param>
        /// <param name="targetObject"></param>
        /// <param name="connXML"></param>
        /// <param name="args"></param>
        /// <param name="designerTitleCaption"></param>
        /// <returns></returns>
        public static IBMVSDesigner LaunchDesigner(string factoryID, string designerID, Core targetObject,
            string connXML, Object[] args, string designerTitleCaption, string moniker)
        {
            return LaunchDesigner(factoryID, designerID, targetObject,
                        connXML, args, designerTitleCaption, IBMVSCodeGenerator.CodeGeneratorMode.CREATE, moniker);
        }

        /// <summary>
        /// this method invokes the LaunchDesigner method with the given code generator mode
        /// and the moniker set to null
        /// </summary>
        /// <param name="factoryID"></param>
        /// <param name="designerID"></param>
        /// <param name="targetObject"></param>
        /// <param name="connXML"></param>
        /// <param name="args"></param>
        /// <param name="designerTitleCaption"></param>
        /// <returns></returns>
        public static IBMVSDesigner LaunchDesigner(string factoryID, string designerID, Core targetObject,
            string connXML, Object[] args, string designerTitleCaption, IBMVSCodeGenerator.CodeGeneratorMode mode)
        {
            return LaunchDesigner(factoryID, designerID, targetObject,
                        connXML, args, designerTitleCaption, mode, null);
        }


        
        /// <summary>
        /// this method invokes the LaunchDesigner with the code generator mode to be set to CREATE
        /// and the moniker set to null.
        /// </summary>
        /// <param name="factoryID"></param>
        /// <param name="designerID"></param>
        /// <param name="targetObject"></param>
        /// <param name="connXML"></param>
        /// <param name="args"></param>
        /// <param name="designerTitleCaption"></param>
        /// <returns></returns>
        public static IBMVSDesigner LaunchDesigner(string factoryID, string designerID, Core targetObject,
                    string connXML, Object[] args, string designerTitleCaption)
        {
            return LaunchDesigner(factoryID, designerID, targetObject,
                        connXML, args, designerTitleCaption, IBMVSCodeGenerator.CodeGeneratorMode.CREATE,null);
        }
        
         /// <summary>
        /// This routine looks for the designer based on the factory id and designer id
        /// If found, the designer will then be activated.  Otherwise, the designer factory will search for the 
        /// factory based on the factory ID passed in - if the factory if not found,
        /// <code>null</code> will be returned
        /// <returns>Returns the designer object on success</returns>
        /// </summary>
        /// <param name="factoryID"></param>
        /// <param name="designerID"></param>
        /// <param name="targetObject"></param>
        /// <param name="connXML"></param>
        /// <param name="args"></param>
        /// <param name="designerTitleCaption"></param>
        public static IBMVSDesigner LaunchDesigner(string factoryID, string designerID, Core targetObject,
            string connXML, Object[] args, string designerTitleCaption, IBMVSCodeGenerator.CodeGeneratorMode mode, string moniker)
        {


            // Null means the factory id is not registered or no designer could be produced for it.
            IBMVSDesigner des = GetDesigner(factoryID, designerID, targetObject,
                        connXML, args, designerTitleCaption, mode, moniker);
            if (des == null)
            {
                MessageBox.Show("Internal error: Designer factory " + factoryID + " could not be found to instantiate the "
                    + designerID + " designer!", "Designer Factory Not Found");
                return null;

            }
            // activate it and make sure it is not minimized or hidden by other designers
            // set the focus
            ActivateDesigner(des);

            return des;
        }

        /// <summary>
        /// Returns the designer registered for the factory id and designer id.  If there is none,
        /// the factory creates a new designer, which is then initialized with the target object,
        /// connection, arguments, title, mode and moniker.  Returns null if the factory is not registered.
        /// </summary>
        /// <param name="targetObject"></param>
        /// <param name="connXML"></param>
        public static IBMVSDesigner GetDesigner
            (string factoryID, string designerID, Core targetObject,
            string connXML, Object[] args, string designerTitleCaption, IBMVSCodeGenerator.CodeGeneratorMode mode, string moniker)
        {

            IBMVSDesignerFactory factory = null;
            IBMVSDesigner des = null;

            // see if we have already created a designer object for this targetObject
            // then we need not close the old window, we can just add a new instance to the
            // designer window
            string key = factoryID + "-" + designerID;

            // An existing designer with the same key is returned as it is. This call's target
            // object, connection, arguments, title, mode and moniker are not applied to it, and it
            // is not activated here.
            if (ListOfDesigners.Contains(key))
            {
                 des = ListOfDesigners[key] as IBMVSDesigner;
                factory = des.Factory;
            }
            else
            {
                // An unknown factory id returns null before anything is created or added to
                // ListOfDesigners.
                if (!ListOfDesignerFactories.Contains(factoryID))
                    return null;

                // search for the designer here - if found, just activate it and return
                IBMVSDesigner existingDesigner = isDesignerOpen(targetObject);
                if (existingDesigner != null)
                {
                    existingDesigner.Activate();
                    return existingDesigner;
                }
                // ask the factory to give us a new designer
                factory = ListOfDesignerFactories[factoryID] as IBMVSDesignerFactory;

                // add the designer to the list of designer now
                des = ManufactureTheDesigner(factory, key);

                if (des == null)    // bug:12692 MAR 9
                    return null;
                des.DesignerTitle = designerTitleCaption;
                // By this point the designer is already in ListOfDesigners. Later calls with the
                // same key therefore find it, even while Initialize is still running.
                des.Initialize(factoryID, designerID, factory, targetObject,
                            connXML, args, designerTitleCaption, mode, moniker);
            }
            return des;
        }

        private static IBMVSDesigner isDesignerOpen(Core targetObject)
        {
            return null;
        }
        /// <summary>
        /// this method invokes the GetDesigner with the code gen mode to be set to CREATE
        /// </summary>
        /// <param name="factoryID"></param>
        /// <param name="designerID"></param>
        /// <param name="targetObject"></param>
        /// <param name="connXML"></param>
        /// <param name="args"></param>
        /// <param name="designerTitleCaption"></param>
        /// <returns></returns>
        public static IBMVSDesigner GetDesigner(string factoryID, string designerID, Core targetObject,
                    string connXML, Object[] args, string designerTitleCaption, string moniker)
        {
            return GetDesigner(factoryID, designerID, targetObject,
                        connXML, args, designerTitleCaption, IBMVSCodeGenerator.CodeGeneratorMode.CREATE, moniker);
        }

        /// <summary>
        /// This method initializes the designer manager:
        /// IBMVSDesignerManager.Initialize(applicationObject, fileListOfIBMDesginers)
        /// Where
        /// applicationObject is the DTE object returned in the first parameter of the OnConnection
        /// method of the client's vsaddin object - this is the instance of DTE that the designer can tie into
        /// 
        /// and
        /// 
        /// fileListOfLandaNex is the file that has the list of designers for IBM visual studio products
        /// </summary>
        /// <param name="applicationObject"></param>
        /// <param name="designerFactoriesListFileName"></param>
        [Obsolete]
        public static void Initialize(EnvDTE._DTE applicationObject, string designerFactoriesListFileName)
        {
            // initialize the toolbar item list
            IBMVSDesignerGraphics.InitializeTheBuiltInToolBarItemImageList();

            // set the global DTE object
            IBMVSDesignerImp.SetTheDTEObject(applicationObject);


            // now load these designers
            LoadTheDesignerFactories(designerFactoriesListFileName);

        }

        /// <summary>
        /// use the factory and create a new designer, and add it to the
        /// list of designers under the given key
        /// </summary>
        /// <param name="factory"></param>
        /// <returns></returns>
        internal static IBMVSDesigner ManufactureTheDesigner(IBMVSDesignerFactory factory, string keyID)
        {
            // The factory names the assembly and class of its designer type. The new instance is
            // added under keyID before it is returned.
            IBMVSDesigner des = null;
            string assemblyName;
            string className;
            factory.GetDesignerInfo(out assemblyName, out className);

            des =  IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.InstantiateTheObject(className, lookForInternalFactories(assemblyName)) as IBMVSDesigner;
            // SortedList.Add throws ArgumentException if keyID is already present. GetDesigner
            // only gets here after checking that the key is absent.
            ListOfDesigners.Add(keyID, des);
            // In test mode, designers are created with DontShowEditor set.
            des.DontShowEditor = TestMode;
            return des;

        }

        /// <summary>
        /// Returns null when no designer is registered for the pair. Built-in toolbar commands are
        /// updated before activation.
        /// </summary>
        public static IBMVSDesigner ActivateDesigner(string factoryID, string designerID)
        {
            IBMVSDesigner desi = FindDesigner(factoryID, designerID);
            if (desi == null)
                return null;

            // check the list of generic tool bar item and see if those need any changes

            IBMVSDesignerToolBarImp.HandleBuiltInCommands(desi);

            return ActivateDesigner(desi);
        }


        /// <summary>
        /// this method activates the designer and and sets the
        /// CurrentActiveDesigner
        /// </summary>
        /// <param name="designer"></param>
        /// <returns></returns>
        public static IBMVSDesigner ActivateDesigner(IBMVSDesigner designer)
        {
            designer.Activate();

            // This is assigned only after Activate returns, so an exception from Activate leaves
            // the previous current designer in place.
            CurrentActiveDesigner = designer;
            return designer;
        }

        /// <summary>
        /// just find the designer from the list of designers by the factory id and the
        /// designer ID 
        /// </summary>
        /// <param name="factoryID"></param>
        /// <param name="designerID"></param>
        /// <returns></returns>
        public static IBMVSDesigner FindDesigner(string factoryID, string designerID)
        {
            IBMVSDesigner des = null;
            // This only looks up; it never creates a designer.
            string key = factoryID + "-" + designerID;
            if (ListOfDesigners.Contains(key))
            {
                des = ListOfDesigners[key] as IBMVSDesigner;
            }
            return des;
        }
        /// <summary>
        /// This routine searches for the existing designer factory by the factory
        /// ID - if it finds this factory, it then removes it from the list and adds the
        /// new factory into the list.
        /// </summary>
        /// <param name="factory"></param>
        public static void RegisterFactory(IBMVSDesignerFactory factory)
        {
            // A null factory, or one with a null or blank FactoryID, is ignored.
            if (factory == null || factory.FactoryID == null ||
                factory.FactoryID.Trim().Length == 0)
                return;

            // Remove comes first because SortedList.Add throws on an existing key. Registering
            // "F1" twice leaves only the second factory under "F1".
            if (ListOfDesignerFactories.Contains(factory.FactoryID))
            {
                ListOfDesignerFactories.Remove(factory.FactoryID);
            }
            ListOfDesignerFactories.Add(factory.FactoryID, factory);
        }
       
        /// <summary>
        /// This routine allows to check if the command is valid in the context of the specified designer
        /// </summary>
        /// <param name="command"></param>
        /// <param name="designer"></param>
        /// <returns></returns>
        private static bool IsCommandValid(IBMVSDesignerCommonEnum command, IBMVSDesigner designer)
        {
            // The designer itself decides; the manager adds no rules of its own.
            return designer.IsCommandValid(command);
        }

        private static bool IsCommandEnabled(IBMVSDesignerCommonEnum command, IBMVSDesigner designer)
        {
            return designer.IsCommandEnabled(command);
        }

        private static void HandleScriptCommand(object sender, EventArgs args)
        {

        }
        #endregion "Public Static Methods"

        /// <summary>
        /// this routine sets the title of the designer registered for the factory id
        /// and designer id; an empty title is replaced by a blank
        /// </summary>
        internal static void SetDesignerTitle(string factoryID, string designerID, string title)
        {
            string key = factoryID + "-" + designerID;
            if (!ListOfDesigners.Contains(key))
                return;

            // Null or empty becomes a single space, so DesignerTitle is never set to null or empty
            // from here.
            if (title == null || title.Length == 0) title = " ";
            IBMVSDesigner desi = ListOfDesigners[key] as IBMVSDesigner;

            desi.DesignerTitle = title;
        }

        /// <summary>
        /// This routine removes the given designer from the list
        /// </summary>
        /// <param name="designer"></param>
        internal static void RemoveDesigner(IBMVSDesigner designer)
        {
            // The key is rebuilt from the designer's own ids, so they must still match the ids it
            // was registered under.
            string key = designer.FactoryID + "-" + designer.DesignerID;
            if (!ListOfDesigners.Contains(key))
            {
                // An unregistered designer only produces this message box; the list is left
                // unchanged.
                MessageBox.Show("Orphaned Designer: " + key, "Internal Error");
                return;
            }

            ListOfDesigners.Remove(key);
        }

        /// <summary>
        /// It is possible that the metaData and other LandaNex use a different name than what's actually stored in the product
        /// self-contained wizard templates themselves.  This routine accounts for that one spot, so that many different templates
        /// are not needed.
        /// </summary>
        /// <param name="assemblyName"></param>
        /// <returns></returns>
        static internal string lookForInternalFactories(string assemblyName)
        {

            // Null or blank names are returned unchanged.
            if (assemblyName == null || assemblyName.Trim().Length == 0)
            {
                return assemblyName;
            }

            // Any path whose file name is landanex.dll, ignoring case, is redirected to the
            // assembly of the designer framework: this build compiles the designers (GUI/Designers) into
            // it, and has no LandaNex.dll.
            if (Path.GetFileName(assemblyName).Equals("landanex.dll", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(IBMVSDesignerFactory).Assembly.Location;
            }
            return assemblyName;
        }


    }

}
