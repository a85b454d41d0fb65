using System.Reflection;

namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// Class <c>AssemblyMethodsObject</c> holds the UserUI.DataConnections
    /// external DLL extension assembly and its methods. 
    /// </summary>
    public class AssemblyMethodsObject
    {
        /// <summary>
        /// <c>validateMthd</c> validate method
        /// </summary>
        private MethodInfo validateMthd;
        /// <summary>
        /// <c>initMethodMthd</c> init method
        /// </summary>
        private MethodInfo initMethodMthd;
        /// <summary>
        /// <c>assemblyVal</c> assembly object
        /// </summary>
        private Assembly assemblyVal;

        /// <summary>
        /// <c>AssemblyMethodsObject</c> constructor object
        /// instantiates this full fledge datatype 
        /// </summary>
        /// <param name="assembly">
        /// the assembly object
        /// </param>
        /// <param name="initMethod">
        /// the method used for external initializing of the external assembly
        /// </param>
        /// <param name="validate">
        /// the method used for external validation of the external assembly
        /// </param>
        public AssemblyMethodsObject(Assembly assembly, MethodInfo initMethod, MethodInfo validate)
        {
            // Either method may be null; initAssemblies fills them in later through the setters.
            validateMthd = validate;
            initMethodMthd = initMethod;
            assemblyVal = assembly;
        }

        /// <summary>
        /// <c>validate</c> Get/Set for the validate method
        /// </summary>
        public MethodInfo validate
        {
            get
            {
                return validateMthd;
            }

            // Writable so initAssemblies can attach handlers to an entry already stored in
            // assemblyList.
            set
            {
                validateMthd = value;
            }
        }

        /// <summary>
        /// <c>initMethod</c> Get/Set for the init method
        /// </summary>
        public MethodInfo initMethod
        {
            get
            {
                return initMethodMthd;
            }

            set
            {
                initMethodMthd = value;
            }
        }

        /// <summary>
        /// <c>assembly</c> Get for assembly object
        /// </summary>
        public Assembly assembly
        {
            // Read-only, since the loaded assembly for an ID stays the same.
            get
            {
                return assemblyVal;
            }
        }
    }
}
