/*
 * Keeps one shared MExtensionManager, built on the first GetManager call, on top of the generic
 * ExtensionManager base. RegisterExtensions prepares an MExtensionFactory and then registers
 * ListOfExtensionsAvailable with the base. GetMExtensions, IsFeatureSupported and
 * GetAvailableFeatureList read back what the base holds, looked up by extension name or by feature
 * type.
 */
using System;
using System.Data.Common;

using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Data.ConnectionUI;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;



namespace IBM.Data.Tools.ModelExtension.Common
{
    #region class MExtensionManager

    /// <summary>
    /// Manager for Extension. 
    /// </summary>
    public class MExtensionManager : 
        ExtensionManager<MExtension>
    {
        #region  stuff from vscode

        /// <summary>
        /// Single shared instance: null until the first GetManager call creates it, then returned
        /// by every later call.
        /// </summary>
        private static MExtensionManager manager;

        /// <summary>
        /// Gets the manager.
        /// </summary>
        /// <returns></returns>
        public static MExtensionManager GetManager()
        {
            if (manager == null)
            {
                manager = new MExtensionManager();
            }
            return manager;
        }

        /// <summary>
        /// Get list of data extensions available
        /// </summary>
        public List<MExtension> GetMExtensions(string mExtensionName)
        {
            // Lookup by name goes to the generic ExtensionManager base, and whatever it returns is
            // passed straight through.
            return this.GetExtensions(mExtensionName);
        }

        /// <summary>
        /// Returns the list of all available model 
        /// data features.
        /// </summary>
        /// <returns></returns>
        internal FeatureList<ModelFeature> GetAvailableFeatureList()
        {
            // Starts from the base class's ModelFeature list, then adds each ModelFeature enum
            // name the list lacks, marked SupportEnum.NA, so entries already present keep their
            // value. For example, if the enum declares A and B and the base list holds only A, the
            // result has A unchanged plus B as NA. The ContainsKey check keeps Add from meeting a
            // duplicate key.
            FeatureList<ModelFeature> list = GetAvailableFeatureList<ModelFeature>();

            string[] names = Enum.GetNames(Type.GetType("IBM.Data.Tools.ModelExtension.Common.ModelFeature"));
            if (names != null)
            {
                foreach (string name in names)
                {
                    try
                    {
                        if (!list.ContainsKey(name))
                        {
                            list.Add(name, SupportEnum.NA);
                        }
                    }
                    catch (Exception ex) { }
                }
            }

            return list;
        }

        /// <summary>
        /// Verifies if a feature is supported
        /// by atleast one of the extensions
        /// currently registered
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public bool IsFeatureSupported(string mExtensionName , ProviderFeature feature)
        {
            bool supported = false;

            // Returns true at the first extension whose ListOfProviderFeatures supports the
            // feature. A null or empty list, or no match at all, leaves the result false.
            List<MExtension> dexts = GetMExtensions(mExtensionName);
            if(dexts != null)
            {
                foreach(MExtension dext in dexts)
                {
                    supported = dext.ListOfProviderFeatures.IsFeatureSupported(feature);
                    if (supported)
                        break;
                }
            }

            return supported;
        }

        public bool RegisterExtensions()
        {
            bool registrationSuccessful = false;


            // create all the data extension objects
            MExtensionFactory factory = new MExtensionFactory();
            // Factory metadata is initialized before ListOfExtensionsAvailable is handed to the
            // base registration, whose result is returned as is.
            factory.InitializeMetaData();

            // register them with our extensions manager
            registrationSuccessful = base.RegisterExtensions(ListOfExtensionsAvailable);

            return registrationSuccessful;
        }

        #endregion  stuff from vscode


    }
    #endregion class MExtensionManager
}
