/*
 * Holds one lazily created, application-scoped settings object whose Connection property reads a
 * connection string through the base settings indexer. If no configured value exists, it falls
 * back to the attribute's default.
 */
using System.Threading;

namespace vsprovider.Project
{
    
    
    public class ProjectSettings : global::System.Configuration.ApplicationSettingsBase
    {
        
        private static ProjectSettings defaultInstance;
        
        public static ProjectSettings Value
        {
            get
            {
                // The outer check avoids taking the lock once the instance exists. The inner check
                // stops two threads that both saw null from each creating an instance.
                if ((defaultInstance == null))
                {
                    Monitor.Enter(syncRoot);
                    try
                    {
                        if ((defaultInstance == null))
                        {
                            defaultInstance = new ProjectSettings();
                        }
                    }
                    finally
                    {
                        Monitor.Exit(syncRoot);
                    }
                }
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=D:\\download\\microsoft\\Nwind.mdb;Pe" +
            "rsist Security Info=False")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public virtual string Connection
        {
            get
            {
                // Application-scoped settings are read-only at runtime, hence no setter.
                return ((string)(this["Connection"]));
            }
        }

        public ProjectSettings()
        {
        }

        /// <summary>
        /// Static initializers run before Value is first used, so this is set despite being
        /// declared last.
        /// </summary>
        private static object syncRoot = new object();
    }
}
