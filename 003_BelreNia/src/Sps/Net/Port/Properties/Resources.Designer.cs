namespace Sps.Net.Port.Properties {
    using System;
    
    
    /// <summary>
    ///   The port list's display formats (Resources.resx beside this file).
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
                if (object.Equals(null, resourceMan)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sps.Net.Port.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static string ARG_0_ARG_1 {
            get {
                return ResourceManager.GetString("ARG_0_ARG_1", resourceCulture);
            }
        }
        
        internal static string ARG_0_ARG_1_ISERIAL {
            get {
                return ResourceManager.GetString("ARG_0_ARG_1_ISERIAL", resourceCulture);
            }
        }
        
        internal static string ARG_0_SERIAL {
            get {
                return ResourceManager.GetString("ARG_0_SERIAL", resourceCulture);
            }
        }
    }
}
