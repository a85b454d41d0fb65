namespace IBM.Data.Tools.Provider.Common.Project {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class ProjectSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static ProjectSettings defaultInstance = ((ProjectSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ProjectSettings())));
        
        public static ProjectSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<SerializableConnectionString xmlns:x" +
            "si=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/20" +
            "01/XMLSchema\">\r\n  <ConnectionString>Provider=Microsoft.Jet.OLEDB.4.0;Data So" +
            "urce=D:\\download\\microsoft\\Nwind.mdb;Persist Security Info=False</ConnectionSt" +
            "ring>\r\n  <ProviderName>System.Data.OleDb</ProviderName>\r\n</SerializableConnect" +
            "ionString>")]
        public string Connection {
            get {
                return ((string)(this["Connection"]));
            }
        }
    }
}
