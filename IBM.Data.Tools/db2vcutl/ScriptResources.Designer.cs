namespace IBM.Data.Tools.db2vcutl
{
    #pragma warning disable 1591
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class ScriptResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ScriptResources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("IBM.Data.Tools.db2vcxml.ScriptResources", typeof(ScriptResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string IndexText {
            get {
                return ResourceManager.GetString("DB2Index", resourceCulture);
            }
        }
        
        internal static string QueryText {
            get {
                return ResourceManager.GetString("DB2Query", resourceCulture);
            }
        }
        
        internal static string ScriptText {
            get {
                return ResourceManager.GetString("DB2Script", resourceCulture);
            }
        }
        
        internal static string StoredProcText {
            get {
                return ResourceManager.GetString("DB2StoredProc", resourceCulture);
            }
        }
        
        internal static string TableText {
            get {
                return ResourceManager.GetString("DB2Table", resourceCulture);
            }
        }
        
        internal static string TriggerText {
            get {
                return ResourceManager.GetString("DB2Trigger", resourceCulture);
            }
        }

        internal static string UdfText {
            get {
                return ResourceManager.GetString("DB2UDF", resourceCulture);
            }
        }
        
        internal static string DB2View {
            get {
                return ResourceManager.GetString("DB2View", resourceCulture);
            }
        }
    }
    #pragma warning restore 1591
}
