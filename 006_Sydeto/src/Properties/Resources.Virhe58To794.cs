namespace Sydeto.P10if.Properties {
    internal partial class Resources {
        
        internal static string virhe58 {
            get {
                return ResourceManager.GetString("virhe58", resourceCulture);
            }
        }
        
        internal static string virhe59 {
            get {
                return ResourceManager.GetString("virhe59", resourceCulture);
            }
        }
        
        internal static string virhe6 {
            get {
                return ResourceManager.GetString("virhe6", resourceCulture);
            }
        }
        
        internal static string virhe60 {
            get {
                return ResourceManager.GetString("virhe60", resourceCulture);
            }
        }
        
        internal static string virhe61 {
            get {
                return ResourceManager.GetString("virhe61", resourceCulture);
            }
        }
        
        internal static string virhe62 {
            get {
                return ResourceManager.GetString("virhe62", resourceCulture);
            }
        }
        
        internal static string virhe63 {
            get {
                return ResourceManager.GetString("virhe63", resourceCulture);
            }
        }
        
        internal static string virhe64 {
            get {
                return ResourceManager.GetString("virhe64", resourceCulture);
            }
        }
        
        internal static string virhe65 {
            get {
                return ResourceManager.GetString("virhe65", resourceCulture);
            }
        }
        
        internal static string virhe66 {
            get {
                return ResourceManager.GetString("virhe66", resourceCulture);
            }
        }
        
        internal static string virhe67 {
            get {
                return ResourceManager.GetString("virhe67", resourceCulture);
            }
        }
        
        internal static string virhe68 {
            get {
                return ResourceManager.GetString("virhe68", resourceCulture);
            }
        }
        
        internal static string virhe69 {
            get {
                return ResourceManager.GetString("virhe69", resourceCulture);
            }
        }

        internal static string virhe697 {
            get {
                return ResourceManager.GetString("virhe697", resourceCulture);
            }
        }
        
        internal static string virhe7 {
            get {
                return ResourceManager.GetString("virhe7", resourceCulture);
            }
        }
        
        internal static string virhe70 {
            get {
                return ResourceManager.GetString("virhe70", resourceCulture);
            }
        }

        internal static string virhe705 {
            get {
                return ResourceManager.GetString("virhe705", resourceCulture);
            }
        }
        
        internal static string virhe71 {
            get {
                return ResourceManager.GetString("virhe71", resourceCulture);
            }
        }
        
        internal static string virhe72 {
            get {
                return ResourceManager.GetString("virhe72", resourceCulture);
            }
        }
        
        internal static string virhe729 {
            get {
                return ResourceManager.GetString("virhe729", resourceCulture);
            }
        }
        
        internal static string virhe73 {
            get {
                return ResourceManager.GetString("virhe73", resourceCulture);
            }
        }
        
        internal static string virhe730 {
            get {
                return ResourceManager.GetString("virhe730", resourceCulture);
            }
        }
        
        internal static string virhe733 {
            get {
                return ResourceManager.GetString("virhe733", resourceCulture);
            }
        }
        
        internal static string virhe734 {
            get {
                return ResourceManager.GetString("virhe734", resourceCulture);
            }
        }
        
        internal static string virhe735 {
            get {
                return ResourceManager.GetString("virhe735", resourceCulture);
            }
        }
        
        internal static string virhe736 {
            get {
                return ResourceManager.GetString("virhe736", resourceCulture);
            }
        }
        
        internal static string virhe737 {
            get {
                return ResourceManager.GetString("virhe737", resourceCulture);
            }
        }
        
        internal static string virhe750 {
            get {
                return ResourceManager.GetString("virhe750", resourceCulture);
            }
        }
        
        internal static string virhe758 {
            get {
                return ResourceManager.GetString("virhe758", resourceCulture);
            }
        }
        
        internal static string virhe769 {
            get {
                return ResourceManager.GetString("virhe769", resourceCulture);
            }
        }
        
        internal static string virhe772 {
            get {
                return ResourceManager.GetString("virhe772", resourceCulture);
            }
        }
        
        internal static string virhe773 {
            get {
                return ResourceManager.GetString("virhe773", resourceCulture);
            }
        }
        
        internal static string virhe774 {
            get {
                return ResourceManager.GetString("virhe774", resourceCulture);
            }
        }
        
        internal static string virhe775 {
            get {
                return ResourceManager.GetString("virhe775", resourceCulture);
            }
        }
        
        internal static string virhe776 {
            get {
                return ResourceManager.GetString("virhe776", resourceCulture);
            }
        }
        
        internal static string virhe777 {
            get {
                return ResourceManager.GetString("virhe777", resourceCulture);
            }
        }
        
        internal static string virhe784 {
            get {
                return ResourceManager.GetString("virhe784", resourceCulture);
            }
        }
        
        internal static string virhe785 {
            get {
                return ResourceManager.GetString("virhe785", resourceCulture);
            }
        }
        
        internal static string virhe786 {
            get {
                return ResourceManager.GetString("virhe786", resourceCulture);
            }
        }
        
        internal static string virhe787 {
            get {
                return ResourceManager.GetString("virhe787", resourceCulture);
            }
        }
        
        internal static string virhe788 {
            get {
                return ResourceManager.GetString("virhe788", resourceCulture);
            }
        }
        
        internal static string virhe789 {
            get {
                return ResourceManager.GetString("virhe789", resourceCulture);
            }
        }
        
        internal static string virhe790 {
            get {
                return ResourceManager.GetString("virhe790", resourceCulture);
            }
        }
        
        internal static string virhe794 {
            get {
                return ResourceManager.GetString("virhe794", resourceCulture);
            }
        }
    }
}
