namespace Sydeto.P10if.Properties {
    internal partial class Resources {
        
        internal static string virhe795 {
            get {
                return ResourceManager.GetString("virhe795", resourceCulture);
            }
        }
        
        internal static string virhe796 {
            get {
                return ResourceManager.GetString("virhe796", resourceCulture);
            }
        }
        
        internal static string virhe797 {
            get {
                return ResourceManager.GetString("virhe797", resourceCulture);
            }
        }
        
        internal static string virhe798 {
            get {
                return ResourceManager.GetString("virhe798", resourceCulture);
            }
        }
        
        internal static string virhe799 {
            get {
                return ResourceManager.GetString("virhe799", resourceCulture);
            }
        }
        
        internal static string virhe8 {
            get {
                return ResourceManager.GetString("virhe8", resourceCulture);
            }
        }
        
        internal static string virhe800 {
            get {
                return ResourceManager.GetString("virhe800", resourceCulture);
            }
        }
        
        internal static string virhe801 {
            get {
                return ResourceManager.GetString("virhe801", resourceCulture);
            }
        }
        
        internal static string virhe802 {
            get {
                return ResourceManager.GetString("virhe802", resourceCulture);
            }
        }
        
        internal static string virhe803 {
            get {
                return ResourceManager.GetString("virhe803", resourceCulture);
            }
        }
        
        internal static string virhe804 {
            get {
                return ResourceManager.GetString("virhe804", resourceCulture);
            }
        }
        
        internal static string virhe805 {
            get {
                return ResourceManager.GetString("virhe805", resourceCulture);
            }
        }
        
        internal static string virhe806 {
            get {
                return ResourceManager.GetString("virhe806", resourceCulture);
            }
        }
        
        internal static string virhe807 {
            get {
                return ResourceManager.GetString("virhe807", resourceCulture);
            }
        }
        
        internal static string virhe808 {
            get {
                return ResourceManager.GetString("virhe808", resourceCulture);
            }
        }
        
        internal static string virhe809 {
            get {
                return ResourceManager.GetString("virhe809", resourceCulture);
            }
        }
        
        internal static string virhe810 {
            get {
                return ResourceManager.GetString("virhe810", resourceCulture);
            }
        }
        
        internal static string virhe811 {
            get {
                return ResourceManager.GetString("virhe811", resourceCulture);
            }
        }
        
        internal static string virhe812 {
            get {
                return ResourceManager.GetString("virhe812", resourceCulture);
            }
        }
        
        internal static string virhe813 {
            get {
                return ResourceManager.GetString("virhe813", resourceCulture);
            }
        }
        
        internal static string virhe814 {
            get {
                return ResourceManager.GetString("virhe814", resourceCulture);
            }
        }
        
        internal static string virhe815 {
            get {
                return ResourceManager.GetString("virhe815", resourceCulture);
            }
        }
        
        internal static string virhe816 {
            get {
                return ResourceManager.GetString("virhe816", resourceCulture);
            }
        }
        
        internal static string virhe817 {
            get {
                return ResourceManager.GetString("virhe817", resourceCulture);
            }
        }
        
        internal static string virhe818 {
            get {
                return ResourceManager.GetString("virhe818", resourceCulture);
            }
        }
        
        internal static string virhe819 {
            get {
                return ResourceManager.GetString("virhe819", resourceCulture);
            }
        }
        
        internal static string virhe820 {
            get {
                return ResourceManager.GetString("virhe820", resourceCulture);
            }
        }
        
        internal static string virhe821 {
            get {
                return ResourceManager.GetString("virhe821", resourceCulture);
            }
        }
        
        internal static string virhe822 {
            get {
                return ResourceManager.GetString("virhe822", resourceCulture);
            }
        }
        
        internal static string virhe823 {
            get {
                return ResourceManager.GetString("virhe823", resourceCulture);
            }
        }
        
        internal static string virhe824 {
            get {
                return ResourceManager.GetString("virhe824", resourceCulture);
            }
        }
        
        internal static string virhe825 {
            get {
                return ResourceManager.GetString("virhe825", resourceCulture);
            }
        }
        
        internal static string virhe826 {
            get {
                return ResourceManager.GetString("virhe826", resourceCulture);
            }
        }
        
        internal static string virhe827 {
            get {
                return ResourceManager.GetString("virhe827", resourceCulture);
            }
        }
        
        internal static string virhe828 {
            get {
                return ResourceManager.GetString("virhe828", resourceCulture);
            }
        }
        
        internal static string virhe829 {
            get {
                return ResourceManager.GetString("virhe829", resourceCulture);
            }
        }
        
        internal static string virhe830 {
            get {
                return ResourceManager.GetString("virhe830", resourceCulture);
            }
        }
        
        internal static string virhe831 {
            get {
                return ResourceManager.GetString("virhe831", resourceCulture);
            }
        }
        
        internal static string virhe832 {
            get {
                return ResourceManager.GetString("virhe832", resourceCulture);
            }
        }
        
        internal static string virhe833 {
            get {
                return ResourceManager.GetString("virhe833", resourceCulture);
            }
        }
        
        internal static string virhe88 {
            get {
                return ResourceManager.GetString("virhe88", resourceCulture);
            }
        }
        
        internal static string virhe89 {
            get {
                return ResourceManager.GetString("virhe89", resourceCulture);
            }
        }
        
        internal static string virhe9 {
            get {
                return ResourceManager.GetString("virhe9", resourceCulture);
            }
        }
    }
}
