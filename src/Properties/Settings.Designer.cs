namespace Pelnero.Dematerializare.Properties {
    
    
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The installer writes 0 or 1 into the .config, which the settings base's bool converter
        /// would not read, so the value is read from the section itself; anything but 0 is true.
        /// </summary>
        public bool UseLocalStore {
            get {
                global::System.Configuration.ClientSettingsSection section = (global::System.Configuration.ClientSettingsSection)global::System.Configuration.ConfigurationManager.GetSection("applicationSettings/Pelnero.Dematerializare.Properties.Settings");
                global::System.Configuration.SettingElement setting = (section == null) ? null : section.Settings.Get("UseLocalStore");
                return (setting == null) || (setting.Value.ValueXml.InnerText.Trim() != "0");
            }
        }
    }
}
