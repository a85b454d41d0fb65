// Stand-in for the package framework's registration attributes (Microsoft.VisualStudio.Shell):
// what a package declares about itself for the shell's registration (the registry entries that
// Visual Studio reads to load it), with the arguments the add-in passes. They hold the values for
// whoever reads the package's type; Package.CreateTool reads ProvideToolWindow.
using System;

namespace Microsoft.VisualStudio.Shell
{
    /// <summary>
    /// Only two of the library's dock styles; the library's enum also has MDI, Tabbed, Linked and
    /// AlwaysFloat.
    /// </summary>
    public enum VsDockStyle
    {
        none,
        Float
    }

    /// <summary>
    /// The library's enum also has Assembly.
    /// </summary>
    public enum RegistrationMethod
    {
        Default,
        CodeBase
    }

    /// <summary>
    /// This attribute and the Provide attributes below derive from Attribute alone and write no
    /// registry entries, unlike the library's, which derive from RegistrationAttribute and write
    /// their keys in Register.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class PackageRegistrationAttribute : Attribute
    {
        public bool UseManagedResourcesOnly { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class DefaultRegistryRootAttribute : Attribute
    {
        public DefaultRegistryRootAttribute(string root)
        {
            Root = root;
        }

        public string Root { get; private set; }
    }

    /// <summary>
    /// The package load key the package was issued for its product.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class ProvideLoadKeyAttribute : Attribute
    {
        public ProvideLoadKeyAttribute(string minimumEdition, string productVersion, string productName, string companyName, int resourceId)
        {
            MinimumEdition = minimumEdition;
            ProductVersion = productVersion;
            ProductName = productName;
            CompanyName = companyName;
            ResourceId = resourceId;
        }

        public string MinimumEdition { get; private set; }
        public string ProductVersion { get; private set; }
        public string ProductName { get; private set; }
        public string CompanyName { get; private set; }
        public int ResourceId { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class ProvideMenuResourceAttribute : Attribute
    {
        public ProvideMenuResourceAttribute(int resourceID, int version)
        {
            ResourceID = resourceID;
            Version = version;
        }

        public int ResourceID { get; private set; }
        public int Version { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ProvideToolWindowAttribute : Attribute
    {
        public ProvideToolWindowAttribute(Type toolType)
        {
            ToolType = toolType;
        }

        public Type ToolType { get; private set; }
        public VsDockStyle Style { get; set; }
        public bool Transient { get; set; }
        public bool MultiInstances { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ProvideServiceAttribute : Attribute
    {
        public ProvideServiceAttribute(Type serviceType)
        {
            ServiceType = serviceType;
        }

        public Type ServiceType { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ProvideAutomationObjectAttribute : Attribute
    {
        public ProvideAutomationObjectAttribute(string objectName)
        {
            Name = objectName;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// A class the package makes available to COM (by its GUID).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ProvideObjectAttribute : Attribute
    {
        public ProvideObjectAttribute(Type objectType)
        {
            ObjectType = objectType;
        }

        public Type ObjectType { get; private set; }
        public RegistrationMethod RegisterUsing { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ProvideProjectFactoryAttribute : Attribute
    {
        public ProvideProjectFactoryAttribute(Type factoryType, string name, string displayProjectFileExtensionsResourceID,
            string defaultProjectExtension, string possibleProjectExtensions, string projectTemplatesDirectory)
        {
            FactoryType = factoryType;
            Name = name;
            DisplayProjectFileExtensionsResourceID = displayProjectFileExtensionsResourceID;
            DefaultProjectExtension = defaultProjectExtension;
            PossibleProjectExtensions = possibleProjectExtensions;
            ProjectTemplatesDirectory = projectTemplatesDirectory;
        }

        public Type FactoryType { get; private set; }
        public string Name { get; private set; }
        public string DisplayProjectFileExtensionsResourceID { get; private set; }
        public string DefaultProjectExtension { get; private set; }
        public string PossibleProjectExtensions { get; private set; }
        public string ProjectTemplatesDirectory { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ProvideEditorFactoryAttribute : Attribute
    {
        public ProvideEditorFactoryAttribute(Type factoryType, short nameResourceID)
        {
            FactoryType = factoryType;
            NameResourceID = nameResourceID;
        }

        public Type FactoryType { get; private set; }
        public short NameResourceID { get; private set; }
    }

    /// <summary>
    /// A logical view (by its GUID) that the editor factory can open.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ProvideEditorLogicalViewAttribute : Attribute
    {
        public ProvideEditorLogicalViewAttribute(Type factoryType, string logicalView)
        {
            FactoryType = factoryType;
            LogicalView = logicalView;
        }

        public Type FactoryType { get; private set; }
        public string LogicalView { get; private set; }
    }
}
