namespace Sydeto.P10if.Properties {
    
    
    internal partial class Resources {
        
        internal static string virhe2602 {
            get {
                return ResourceManager.GetString("virhe2602", resourceCulture);
            }
        }
        
        internal static string virhe2603 {
            get {
                return ResourceManager.GetString("virhe2603", resourceCulture);
            }
        }
        
        internal static string virhe2604 {
            get {
                return ResourceManager.GetString("virhe2604", resourceCulture);
            }
        }
        
        internal static string virhe2605 {
            get {
                return ResourceManager.GetString("virhe2605", resourceCulture);
            }
        }
        
        internal static string virhe2606 {
            get {
                return ResourceManager.GetString("virhe2606", resourceCulture);
            }
        }
        
        internal static string virhe2607 {
            get {
                return ResourceManager.GetString("virhe2607", resourceCulture);
            }
        }
        
        internal static string virhe2608 {
            get {
                return ResourceManager.GetString("virhe2608", resourceCulture);
            }
        }
        
        internal static string virhe2609 {
            get {
                return ResourceManager.GetString("virhe2609", resourceCulture);
            }
        }
        
        internal static string virhe2610 {
            get {
                return ResourceManager.GetString("virhe2610", resourceCulture);
            }
        }
        
        internal static string virhe2611 {
            get {
                return ResourceManager.GetString("virhe2611", resourceCulture);
            }
        }
        
        internal static string virhe2612 {
            get {
                return ResourceManager.GetString("virhe2612", resourceCulture);
            }
        }
        
        internal static string virhe2613 {
            get {
                return ResourceManager.GetString("virhe2613", resourceCulture);
            }
        }
        
        internal static string virhe2614 {
            get {
                return ResourceManager.GetString("virhe2614", resourceCulture);
            }
        }
        
        internal static string virhe2615 {
            get {
                return ResourceManager.GetString("virhe2615", resourceCulture);
            }
        }
        
        internal static string virhe2616 {
            get {
                return ResourceManager.GetString("virhe2616", resourceCulture);
            }
        }
        
        internal static string virhe27 {
            get {
                return ResourceManager.GetString("virhe27", resourceCulture);
            }
        }
        
        internal static string virhe2786 {
            get {
                return ResourceManager.GetString("virhe2786", resourceCulture);
            }
        }
        
        internal static string virhe28 {
            get {
                return ResourceManager.GetString("virhe28", resourceCulture);
            }
        }
        
        internal static string virhe29 {
            get {
                return ResourceManager.GetString("virhe29", resourceCulture);
            }
        }
        
        internal static string virhe3 {
            get {
                return ResourceManager.GetString("virhe3", resourceCulture);
            }
        }
        
        internal static string virhe30 {
            get {
                return ResourceManager.GetString("virhe30", resourceCulture);
            }
        }
        
        internal static string virhe300 {
            get {
                return ResourceManager.GetString("virhe300", resourceCulture);
            }
        }
        
        internal static string virhe301 {
            get {
                return ResourceManager.GetString("virhe301", resourceCulture);
            }
        }
        
        internal static string virhe302 {
            get {
                return ResourceManager.GetString("virhe302", resourceCulture);
            }
        }
        
        internal static string virhe303 {
            get {
                return ResourceManager.GetString("virhe303", resourceCulture);
            }
        }
        
        internal static string virhe304 {
            get {
                return ResourceManager.GetString("virhe304", resourceCulture);
            }
        }
        
        internal static string virhe305 {
            get {
                return ResourceManager.GetString("virhe305", resourceCulture);
            }
        }
        
        internal static string virhe306 {
            get {
                return ResourceManager.GetString("virhe306", resourceCulture);
            }
        }
        
        internal static string virhe307 {
            get {
                return ResourceManager.GetString("virhe307", resourceCulture);
            }
        }
        
        internal static string virhe308 {
            get {
                return ResourceManager.GetString("virhe308", resourceCulture);
            }
        }
        
        internal static string virhe309 {
            get {
                return ResourceManager.GetString("virhe309", resourceCulture);
            }
        }
        
        internal static string virhe31 {
            get {
                return ResourceManager.GetString("virhe31", resourceCulture);
            }
        }
        
        internal static string virhe310 {
            get {
                return ResourceManager.GetString("virhe310", resourceCulture);
            }
        }
        
        internal static string virhe311 {
            get {
                return ResourceManager.GetString("virhe311", resourceCulture);
            }
        }
        
        internal static string virhe312 {
            get {
                return ResourceManager.GetString("virhe312", resourceCulture);
            }
        }
        
        internal static string virhe313 {
            get {
                return ResourceManager.GetString("virhe313", resourceCulture);
            }
        }
        
        internal static string virhe314 {
            get {
                return ResourceManager.GetString("virhe314", resourceCulture);
            }
        }
        
        internal static string virhe315 {
            get {
                return ResourceManager.GetString("virhe315", resourceCulture);
            }
        }
        
        internal static string virhe316 {
            get {
                return ResourceManager.GetString("virhe316", resourceCulture);
            }
        }
        
        internal static string virhe317 {
            get {
                return ResourceManager.GetString("virhe317", resourceCulture);
            }
        }
        
        internal static string virhe318 {
            get {
                return ResourceManager.GetString("virhe318", resourceCulture);
            }
        }
        
        internal static string virhe319 {
            get {
                return ResourceManager.GetString("virhe319", resourceCulture);
            }
        }
        
        internal static string virhe32 {
            get {
                return ResourceManager.GetString("virhe32", resourceCulture);
            }
        }
    }
}
