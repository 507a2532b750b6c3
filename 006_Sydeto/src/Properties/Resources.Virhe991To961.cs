namespace Sydeto.P10if.Properties {
    internal partial class Resources {
        
        internal static string virhe991 {
            get {
                return ResourceManager.GetString("virhe991", resourceCulture);
            }
        }
        
        internal static string virhe992 {
            get {
                return ResourceManager.GetString("virhe992", resourceCulture);
            }
        }
        
        internal static string virhe989 {
            get {
                return ResourceManager.GetString("virhe989", resourceCulture);
            }
        }
        
        internal static string virhe990 {
            get {
                return ResourceManager.GetString("virhe990", resourceCulture);
            }
        }
        
        internal static string virhe986 {
            get {
                return ResourceManager.GetString("virhe986", resourceCulture);
            }
        }
        
        internal static string virhe985 {
            get {
                return ResourceManager.GetString("virhe985", resourceCulture);
            }
        }
        
        internal static string virhe961 {
            get {
                return ResourceManager.GetString("virhe961", resourceCulture);
            }
        }
    }
}
