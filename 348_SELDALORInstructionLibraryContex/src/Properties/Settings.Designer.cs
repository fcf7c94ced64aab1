#pragma warning disable 1591

namespace SELDALOR.InstructionLibrary.Context.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::SELDALOR.InstructionLibrary.Context.SettingsStore.InstructionRepository Repository {
            get {
                return ((global::SELDALOR.InstructionLibrary.Context.SettingsStore.InstructionRepository)(this["Repository"]));
            }
            set {
                this["Repository"] = value;
            }
        }
    }
}

#pragma warning restore 1591
