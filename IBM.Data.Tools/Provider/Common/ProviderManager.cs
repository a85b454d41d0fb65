using System;
using System.Collections.Generic;
using IBM.Data.Tools.Extension.Common;
using System.Windows.Forms;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// The provider manager is the public method to interact with the underneath provider class.
    /// Changes may need to be made in this class depending on the project.
    /// </summary>
    public class ProviderManager : ExtensionManager<VSProvider>
    {
        //Singleton behavior
        private static ProviderManager manager;
        private ProviderManager() { }
        /// <summary>
        /// Gives the instance of this object in a singleton way
        /// </summary>
        /// <returns></returns>
        public static ProviderManager GetManager()
        {
            // Not thread-safe: two threads arriving together can each create a separate manager.
            if (manager == null)
                manager = new ProviderManager();
            return manager;
        }

        /// <summary>
        /// Method to update metadata of all extensions available based on their registered types. It should be called at the 
        /// extension register time.
        /// </summary>
        /// <returns></returns>
        public bool RegisterExtensions()
        {
            // Metadata must be initialized before ListOfExtensionsAvailable is read, or
            // registration sees no definitions.
            VSProviderFactory vsProviderFactory = new VSProviderFactory();
            // Initialize the meta data for all supported providers
            vsProviderFactory.InitializeMetaData();

            return RegisterExtensions(ListOfExtensionsAvailable);
        }

        /// <summary>
        /// Get a clone of provider instance
        /// </summary>
        /// <param name="providerInvariantName">Name of the wanted provider</param>
        /// <returns>An instance of the requested provider</returns>
        public VSProvider GetProvider(string providerInvariantName)
        {
            List<VSProvider> vsProviders = GetExtensions(providerInvariantName);
            // Throws ArgumentOutOfRangeException when GetExtensions returns an empty list, so the
            // null check in IsFeatureSupported only helps if a null element is stored.
            return vsProviders[0];
        }

        /// <summary>
        /// Get minimum expected version of managed data provider
        /// </summary>
        /// <param name="providerInvariantName">Invariant Name of the provider</param>
        public string GetMinAssemblyFileVersion(string providerInvariantName)
        {
            string minAssemblyFileVersion = "";

            string expectedVersionForDesignTimeAssembly = GetAssemblyVersionForExtension(providerInvariantName);

            ExtensionDefinition[] extensionDefinitions = ListOfExtensionsAvailable;

            foreach (ExtensionDefinition vsExensionDef in extensionDefinitions)
            {
                // CompareTo is culture-sensitive and case-sensitive, so the name must match the
                // registered name exactly.
                if (0 == (vsExensionDef.name.CompareTo(providerInvariantName)))
                {
                    // match any version if version is not specified
                    if ((null == vsExensionDef.version || "" == vsExensionDef.version || 0 == (vsExensionDef.version.CompareTo(expectedVersionForDesignTimeAssembly))))
                    {
                        minAssemblyFileVersion = vsExensionDef.minAssemblyFileVersion;
                        break;
                    }
                }
            }
            // Returns an empty string, not null, when no definition matches both name and version.
            return minAssemblyFileVersion;

        }

        internal FeatureList<ProviderFeature> GetAvailableFeatureList()
        {
            FeatureList<ProviderFeature> featureList = GetAvailableFeatureList<ProviderFeature>();

            // Type.GetType with a bare type name only resolves inside this assembly or mscorlib;
            // it returns null otherwise, and Enum.GetNames then throws rather than reaching the
            // null check.
            string[] featueListString = Enum.GetNames(Type.GetType("IBM.Data.Tools.Provider.Common.ProviderFeature"));

            if (featueListString != null)
            {
                foreach (string featureString in featueListString)
                {
                    try
                    {
                        // Every enum name starts as NA; the empty catch drops names that Add
                        // rejects, so existing entries keep their values.
                        featureList.Add(featureString, SupportEnum.NA);
                    }
                    catch { }
                }
            }
            return featureList;
        }

        /// <summary>
        /// Is the feature supported for the provider
        /// </summary>
        /// <param name="providerInvariantName">Invariant Name of the provider</param>
        /// <param name="feature">feature</param>
        /// <returns></returns>
        public bool IsFeatureSupported(string providerInvariantName, ProviderFeature feature)
        {
            bool isFeatureSupported = false;

            VSProvider vsProvider = GetProvider(providerInvariantName);

            if (vsProvider != null)
            {
                isFeatureSupported = vsProvider.IsFeatureSupported(vsProvider.ListOfFeatures, feature);
            }
            return isFeatureSupported;

        }
    }
}
