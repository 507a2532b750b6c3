namespace Sydeto.P10if.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        internal static string Error0x2a {
            get {
                return ResourceManager.GetString("Error0x2a", resourceCulture);
            }
        }
        
        internal static string Error0x2b {
            get {
                return ResourceManager.GetString("Error0x2b", resourceCulture);
            }
        }
        
        internal static string Error0x2c {
            get {
                return ResourceManager.GetString("Error0x2c", resourceCulture);
            }
        }
        
        internal static string Error0x2d {
            get {
                return ResourceManager.GetString("Error0x2d", resourceCulture);
            }
        }
        
        internal static string Error0x2e {
            get {
                return ResourceManager.GetString("Error0x2e", resourceCulture);
            }
        }
        
        internal static string Error0x2f {
            get {
                return ResourceManager.GetString("Error0x2f", resourceCulture);
            }
        }
        
        internal static string Error0x30 {
            get {
                return ResourceManager.GetString("Error0x30", resourceCulture);
            }
        }
        
        internal static string Error0x31 {
            get {
                return ResourceManager.GetString("Error0x31", resourceCulture);
            }
        }
        
        internal static string Error0x32 {
            get {
                return ResourceManager.GetString("Error0x32", resourceCulture);
            }
        }
        
        internal static string Error0x33 {
            get {
                return ResourceManager.GetString("Error0x33", resourceCulture);
            }
        }
        
        internal static string Error0x34 {
            get {
                return ResourceManager.GetString("Error0x34", resourceCulture);
            }
        }
        
        internal static string Error0x35 {
            get {
                return ResourceManager.GetString("Error0x35", resourceCulture);
            }
        }
        
        internal static string Error0x36 {
            get {
                return ResourceManager.GetString("Error0x36", resourceCulture);
            }
        }
        
        internal static string Error0x37 {
            get {
                return ResourceManager.GetString("Error0x37", resourceCulture);
            }
        }
        
        internal static string Error0x38 {
            get {
                return ResourceManager.GetString("Error0x38", resourceCulture);
            }
        }
        
        internal static string Error0x39 {
            get {
                return ResourceManager.GetString("Error0x39", resourceCulture);
            }
        }
        
        internal static string Error0x3a {
            get {
                return ResourceManager.GetString("Error0x3a", resourceCulture);
            }
        }
        
        internal static string Error0x3b {
            get {
                return ResourceManager.GetString("Error0x3b", resourceCulture);
            }
        }
        
        internal static string Error0x3c {
            get {
                return ResourceManager.GetString("Error0x3c", resourceCulture);
            }
        }
        
        internal static string Error0x3d {
            get {
                return ResourceManager.GetString("Error0x3d", resourceCulture);
            }
        }
        
        internal static string Error0x3e {
            get {
                return ResourceManager.GetString("Error0x3e", resourceCulture);
            }
        }
        
        internal static string Error0x3f {
            get {
                return ResourceManager.GetString("Error0x3f", resourceCulture);
            }
        }
        
        internal static string Error0x40 {
            get {
                return ResourceManager.GetString("Error0x40", resourceCulture);
            }
        }
        
        internal static string Error0x41 {
            get {
                return ResourceManager.GetString("Error0x41", resourceCulture);
            }
        }
        
        internal static string Error0x42 {
            get {
                return ResourceManager.GetString("Error0x42", resourceCulture);
            }
        }
        
        internal static string Error0x43 {
            get {
                return ResourceManager.GetString("Error0x43", resourceCulture);
            }
        }
        
        internal static string Error0x44 {
            get {
                return ResourceManager.GetString("Error0x44", resourceCulture);
            }
        }
        
        internal static string Error0x45 {
            get {
                return ResourceManager.GetString("Error0x45", resourceCulture);
            }
        }
        
        internal static string Error0x46 {
            get {
                return ResourceManager.GetString("Error0x46", resourceCulture);
            }
        }
        
        internal static string Error0x47 {
            get {
                return ResourceManager.GetString("Error0x47", resourceCulture);
            }
        }
        
        internal static string Error0x48 {
            get {
                return ResourceManager.GetString("Error0x48", resourceCulture);
            }
        }
        
        internal static string Error0x49 {
            get {
                return ResourceManager.GetString("Error0x49", resourceCulture);
            }
        }
        
        internal static string Error0x4a {
            get {
                return ResourceManager.GetString("Error0x4a", resourceCulture);
            }
        }
        
        internal static string Error0x4b {
            get {
                return ResourceManager.GetString("Error0x4b", resourceCulture);
            }
        }
        
        internal static string Error0x4c {
            get {
                return ResourceManager.GetString("Error0x4c", resourceCulture);
            }
        }
        
        internal static string Error0x4d {
            get {
                return ResourceManager.GetString("Error0x4d", resourceCulture);
            }
        }
        
        internal static string Error0x4e {
            get {
                return ResourceManager.GetString("Error0x4e", resourceCulture);
            }
        }
        
        internal static string Error0x4f {
            get {
                return ResourceManager.GetString("Error0x4f", resourceCulture);
            }
        }
        
        internal static string Error0x50 {
            get {
                return ResourceManager.GetString("Error0x50", resourceCulture);
            }
        }
        
        internal static string Error0x51 {
            get {
                return ResourceManager.GetString("Error0x51", resourceCulture);
            }
        }
        
        internal static string Error0x52 {
            get {
                return ResourceManager.GetString("Error0x52", resourceCulture);
            }
        }
        
        internal static string Error0x53 {
            get {
                return ResourceManager.GetString("Error0x53", resourceCulture);
            }
        }
        
        internal static string Error0x54 {
            get {
                return ResourceManager.GetString("Error0x54", resourceCulture);
            }
        }
    }
}
