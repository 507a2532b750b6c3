namespace dalbeNia.wpf.IxneZo.Keys {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class KeysStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal KeysStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dalbeNia.wpf.IxneZo.Keys.KeysStrings", typeof(KeysStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string BlockDate {
            get {
                return ResourceManager.GetString("BlockDate", resourceCulture);
            }
        }
        
        public static string BlockedKeys {
            get {
                return ResourceManager.GetString("BlockedKeys", resourceCulture);
            }
        }
        
        public static string KeyId {
            get {
                return ResourceManager.GetString("KeyId", resourceCulture);
            }
        }
        
        public static string UnableToUnblockK5KeySnackbar {
            get {
                return ResourceManager.GetString("UnableToUnblockK5KeySnackbar", resourceCulture);
            }
        }
        
        public static string UnableToUnblockKeyFobSnackbar {
            get {
                return ResourceManager.GetString("UnableToUnblockKeyFobSnackbar", resourceCulture);
            }
        }
        
        public static string UnblockInitiatedSnackbar {
            get {
                return ResourceManager.GetString("UnblockInitiatedSnackbar", resourceCulture);
            }
        }
    }
}
