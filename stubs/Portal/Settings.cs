// STAND-IN for the web portal (see EEPortalServices.cs): its settings, read from the program's
// App.config (section Eon.Services.ExperienceServices.Properties.Settings).
namespace Eon.Services.ExperienceServices.Properties {
    
    
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The folder the portal's content is served from (relative to the program's folder, or
        /// absolute). It holds contents.xml and the content files.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PortalContent")]
        public string ContentFolder {
            get {
                return ((string)(this["ContentFolder"]));
            }
        }
    }
}
