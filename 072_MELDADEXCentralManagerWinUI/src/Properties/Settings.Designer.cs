namespace MELDADEX.Central.Manager.WinUI.Properties {
    /// <summary>
    ///   The program's user settings: the store and the difference-only flag that the store
    ///   quantity snapshot (task 190) remembers from its store picker.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Task190Store {
            get {
                return ((int)(this["Task190Store"]));
            }
            set {
                this["Task190Store"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Task190ShowDifferent {
            get {
                return ((bool)(this["Task190ShowDifferent"]));
            }
            set {
                this["Task190ShowDifferent"] = value;
            }
        }
    }
}
