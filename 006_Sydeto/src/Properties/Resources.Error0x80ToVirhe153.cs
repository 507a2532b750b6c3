namespace Sydeto.P10if.Properties {
    internal partial class Resources {
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x80 {
            get {
                return ResourceManager.GetString("Error0x80", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x81 {
            get {
                return ResourceManager.GetString("Error0x81", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x82 {
            get {
                return ResourceManager.GetString("Error0x82", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x83 {
            get {
                return ResourceManager.GetString("Error0x83", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x84 {
            get {
                return ResourceManager.GetString("Error0x84", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x85 {
            get {
                return ResourceManager.GetString("Error0x85", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x86 {
            get {
                return ResourceManager.GetString("Error0x86", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x87 {
            get {
                return ResourceManager.GetString("Error0x87", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x88 {
            get {
                return ResourceManager.GetString("Error0x88", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x89 {
            get {
                return ResourceManager.GetString("Error0x89", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x8a {
            get {
                return ResourceManager.GetString("Error0x8a", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x8b {
            get {
                return ResourceManager.GetString("Error0x8b", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Error0x8c {
            get {
                return ResourceManager.GetString("Error0x8c", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe0 {
            get {
                return ResourceManager.GetString("virhe0", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe1 {
            get {
                return ResourceManager.GetString("virhe1", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe10 {
            get {
                return ResourceManager.GetString("virhe10", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe1002 {
            get {
                return ResourceManager.GetString("virhe1002", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe1006 {
            get {
                return ResourceManager.GetString("virhe1006", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe1014 {
            get {
                return ResourceManager.GetString("virhe1014", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe11 {
            get {
                return ResourceManager.GetString("virhe11", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe110 {
            get {
                return ResourceManager.GetString("virhe110", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe12 {
            get {
                return ResourceManager.GetString("virhe12", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe128 {
            get {
                return ResourceManager.GetString("virhe128", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe13 {
            get {
                return ResourceManager.GetString("virhe13", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe130 {
            get {
                return ResourceManager.GetString("virhe130", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe131 {
            get {
                return ResourceManager.GetString("virhe131", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe132 {
            get {
                return ResourceManager.GetString("virhe132", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe133 {
            get {
                return ResourceManager.GetString("virhe133", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe134 {
            get {
                return ResourceManager.GetString("virhe134", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe135 {
            get {
                return ResourceManager.GetString("virhe135", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe136 {
            get {
                return ResourceManager.GetString("virhe136", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe138 {
            get {
                return ResourceManager.GetString("virhe138", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe139 {
            get {
                return ResourceManager.GetString("virhe139", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe14 {
            get {
                return ResourceManager.GetString("virhe14", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe140 {
            get {
                return ResourceManager.GetString("virhe140", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe142 {
            get {
                return ResourceManager.GetString("virhe142", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe145 {
            get {
                return ResourceManager.GetString("virhe145", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe146 {
            get {
                return ResourceManager.GetString("virhe146", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe15 {
            get {
                return ResourceManager.GetString("virhe15", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe150 {
            get {
                return ResourceManager.GetString("virhe150", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe151 {
            get {
                return ResourceManager.GetString("virhe151", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe152 {
            get {
                return ResourceManager.GetString("virhe152", resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string virhe153 {
            get {
                return ResourceManager.GetString("virhe153", resourceCulture);
            }
        }
    }
}
