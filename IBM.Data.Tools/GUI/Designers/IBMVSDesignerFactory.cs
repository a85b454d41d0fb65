using System;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// A designer factory: the designer manager registers it under its FactoryID (from the list
    /// of designer factories) and makes its designers from the assembly and class it names.
    /// </summary>
    public abstract class IBMVSDesignerFactory
    {
        protected IBMVSDesignerFactory()
        {
        }

        /// <summary>
        /// The factory's id: a GUID string, also the command UI of its designers' windows.
        /// </summary>
        public abstract string FactoryID
        {
            get;
        }

        /// <summary>
        /// The assembly file and the full class name of the factory's designer.
        /// </summary>
        public abstract void GetDesignerInfo(out string designerAssemblyName, out string designerFullyQualifiedClassName);
    }
}
