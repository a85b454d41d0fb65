/*
 * Exposes one read-only, application-scoped setting, DFF, as an input-method mode through a single
 * shared settings instance.
 */
namespace RenbeVio {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGene" +
        "rator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// When no value is configured, DFF reads as ImeMode.Inherit.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Inherit")]
        public global::System.Windows.Forms.ImeMode DFF {
            get {
                // The indexer returns an object, so the stored value is cast back to ImeMode.
                return ((global::System.Windows.Forms.ImeMode)(this["DFF"]));
            }
        }
    }
}
