namespace Sydeto.P10if.Properties {
    internal partial class Resources {
        
        internal static string Error0x55 {
            get {
                return ResourceManager.GetString("Error0x55", resourceCulture);
            }
        }
        
        internal static string Error0x56 {
            get {
                return ResourceManager.GetString("Error0x56", resourceCulture);
            }
        }
        
        internal static string Error0x57 {
            get {
                return ResourceManager.GetString("Error0x57", resourceCulture);
            }
        }
        
        internal static string Error0x58 {
            get {
                return ResourceManager.GetString("Error0x58", resourceCulture);
            }
        }
        
        internal static string Error0x59 {
            get {
                return ResourceManager.GetString("Error0x59", resourceCulture);
            }
        }
        
        internal static string Error0x5a {
            get {
                return ResourceManager.GetString("Error0x5a", resourceCulture);
            }
        }
        
        internal static string Error0x5b {
            get {
                return ResourceManager.GetString("Error0x5b", resourceCulture);
            }
        }
        
        internal static string Error0x5c {
            get {
                return ResourceManager.GetString("Error0x5c", resourceCulture);
            }
        }
        
        internal static string Error0x5d {
            get {
                return ResourceManager.GetString("Error0x5d", resourceCulture);
            }
        }
        
        internal static string Error0x5e {
            get {
                return ResourceManager.GetString("Error0x5e", resourceCulture);
            }
        }
        
        internal static string Error0x5f {
            get {
                return ResourceManager.GetString("Error0x5f", resourceCulture);
            }
        }
        
        internal static string Error0x60 {
            get {
                return ResourceManager.GetString("Error0x60", resourceCulture);
            }
        }
        
        internal static string Error0x61 {
            get {
                return ResourceManager.GetString("Error0x61", resourceCulture);
            }
        }
        
        internal static string Error0x62 {
            get {
                return ResourceManager.GetString("Error0x62", resourceCulture);
            }
        }
        
        internal static string Error0x63 {
            get {
                return ResourceManager.GetString("Error0x63", resourceCulture);
            }
        }
        
        internal static string Error0x64 {
            get {
                return ResourceManager.GetString("Error0x64", resourceCulture);
            }
        }
        
        internal static string Error0x65 {
            get {
                return ResourceManager.GetString("Error0x65", resourceCulture);
            }
        }
        
        internal static string Error0x66 {
            get {
                return ResourceManager.GetString("Error0x66", resourceCulture);
            }
        }
        
        internal static string Error0x67 {
            get {
                return ResourceManager.GetString("Error0x67", resourceCulture);
            }
        }
        
        internal static string Error0x68 {
            get {
                return ResourceManager.GetString("Error0x68", resourceCulture);
            }
        }
        
        internal static string Error0x69 {
            get {
                return ResourceManager.GetString("Error0x69", resourceCulture);
            }
        }
        
        internal static string Error0x6a {
            get {
                return ResourceManager.GetString("Error0x6a", resourceCulture);
            }
        }
        
        internal static string Error0x6b {
            get {
                return ResourceManager.GetString("Error0x6b", resourceCulture);
            }
        }
        
        internal static string Error0x6c {
            get {
                return ResourceManager.GetString("Error0x6c", resourceCulture);
            }
        }
        
        internal static string Error0x6d {
            get {
                return ResourceManager.GetString("Error0x6d", resourceCulture);
            }
        }
        
        internal static string Error0x6e {
            get {
                return ResourceManager.GetString("Error0x6e", resourceCulture);
            }
        }
        
        internal static string Error0x6f {
            get {
                return ResourceManager.GetString("Error0x6f", resourceCulture);
            }
        }
        
        internal static string Error0x70 {
            get {
                return ResourceManager.GetString("Error0x70", resourceCulture);
            }
        }
        
        internal static string Error0x71 {
            get {
                return ResourceManager.GetString("Error0x71", resourceCulture);
            }
        }
        
        internal static string Error0x72 {
            get {
                return ResourceManager.GetString("Error0x72", resourceCulture);
            }
        }
        
        internal static string Error0x73 {
            get {
                return ResourceManager.GetString("Error0x73", resourceCulture);
            }
        }
        
        internal static string Error0x74 {
            get {
                return ResourceManager.GetString("Error0x74", resourceCulture);
            }
        }
        
        internal static string Error0x75 {
            get {
                return ResourceManager.GetString("Error0x75", resourceCulture);
            }
        }
        
        internal static string Error0x76 {
            get {
                return ResourceManager.GetString("Error0x76", resourceCulture);
            }
        }
        
        internal static string Error0x77 {
            get {
                return ResourceManager.GetString("Error0x77", resourceCulture);
            }
        }
        
        internal static string Error0x78 {
            get {
                return ResourceManager.GetString("Error0x78", resourceCulture);
            }
        }
        
        internal static string Error0x79 {
            get {
                return ResourceManager.GetString("Error0x79", resourceCulture);
            }
        }
        
        internal static string Error0x7a {
            get {
                return ResourceManager.GetString("Error0x7a", resourceCulture);
            }
        }
        
        internal static string Error0x7b {
            get {
                return ResourceManager.GetString("Error0x7b", resourceCulture);
            }
        }
        
        internal static string Error0x7c {
            get {
                return ResourceManager.GetString("Error0x7c", resourceCulture);
            }
        }
        
        internal static string Error0x7d {
            get {
                return ResourceManager.GetString("Error0x7d", resourceCulture);
            }
        }
        
        internal static string Error0x7e {
            get {
                return ResourceManager.GetString("Error0x7e", resourceCulture);
            }
        }
        
        internal static string Error0x7f {
            get {
                return ResourceManager.GetString("Error0x7f", resourceCulture);
            }
        }
    }
}
