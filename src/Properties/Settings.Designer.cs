namespace SCCMApplicationLoader.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AppNamePrepend {
            get {
                return ((string)(this["AppNamePrepend"]));
            }
            set {
                this["AppNamePrepend"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AppNameAppend {
            get {
                return ((string)(this["AppNameAppend"]));
            }
            set {
                this["AppNameAppend"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ApplicationFolder {
            get {
                return ((string)(this["ApplicationFolder"]));
            }
            set {
                this["ApplicationFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColDeviceMandPrepend {
            get {
                return ((string)(this["ColDeviceMandPrepend"]));
            }
            set {
                this["ColDeviceMandPrepend"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColDeviceAvailPrepend {
            get {
                return ((string)(this["ColDeviceAvailPrepend"]));
            }
            set {
                this["ColDeviceAvailPrepend"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColUserMandPrepend {
            get {
                return ((string)(this["ColUserMandPrepend"]));
            }
            set {
                this["ColUserMandPrepend"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColUserAvailPrepend {
            get {
                return ((string)(this["ColUserAvailPrepend"]));
            }
            set {
                this["ColUserAvailPrepend"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColDeviceMandAppend {
            get {
                return ((string)(this["ColDeviceMandAppend"]));
            }
            set {
                this["ColDeviceMandAppend"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColDeviceAvailAppend {
            get {
                return ((string)(this["ColDeviceAvailAppend"]));
            }
            set {
                this["ColDeviceAvailAppend"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColUserMandAppend {
            get {
                return ((string)(this["ColUserMandAppend"]));
            }
            set {
                this["ColUserMandAppend"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColUserAvailAppend {
            get {
                return ((string)(this["ColUserAvailAppend"]));
            }
            set {
                this["ColUserAvailAppend"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColDeviceMandFolder {
            get {
                return ((string)(this["ColDeviceMandFolder"]));
            }
            set {
                this["ColDeviceMandFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColDeviceAvailFolder {
            get {
                return ((string)(this["ColDeviceAvailFolder"]));
            }
            set {
                this["ColDeviceAvailFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColUserMandFolder {
            get {
                return ((string)(this["ColUserMandFolder"]));
            }
            set {
                this["ColUserMandFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColUserAvailFolder {
            get {
                return ((string)(this["ColUserAvailFolder"]));
            }
            set {
                this["ColUserAvailFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MainSCCMServer {
            get {
                return ((string)(this["MainSCCMServer"]));
            }
            set {
                this["MainSCCMServer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MainSite {
            get {
                return ((string)(this["MainSite"]));
            }
            set {
                this["MainSite"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MainUsername {
            get {
                return ((string)(this["MainUsername"]));
            }
            set {
                this["MainUsername"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MainUNCLocation {
            get {
                return ((string)(this["MainUNCLocation"]));
            }
            set {
                this["MainUNCLocation"] = value;
            }
        }
    }
}
