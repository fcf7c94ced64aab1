namespace LORLEVEX.Comm.RSLinx.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LORLEVEX.Comm.RSLinx.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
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
        
        internal static string CommunicationsError => ResourceManager.GetString("CommunicationsError", resourceCulture);
        
        internal static string FailedToGetDriverHandle => ResourceManager.GetString("FailedToGetDriverHandle", resourceCulture);
        
        internal static string MenuText => ResourceManager.GetString("MenuText", resourceCulture);
        
        internal static string NotConnected => ResourceManager.GetString("NotConnected", resourceCulture);
        
        internal static string PathNotValid => ResourceManager.GetString("PathNotValid", resourceCulture);
        
        internal static string RSLinxError => ResourceManager.GetString("RSLinxError", resourceCulture);
        
        internal static string RSLinxErrorCaption => ResourceManager.GetString("RSLinxErrorCaption", resourceCulture);
        
        internal static string ThePathIsNotAValidPathX0 => ResourceManager.GetString("ThePathIsNotAValidPathX0", resourceCulture);
        
        internal static string UnkMessage => ResourceManager.GetString("UnkMessage", resourceCulture);
    }
}
