namespace Sydeto.P10if.Properties {
    /// <summary>
    ///   Strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {

        internal static string virhe320 {
            get {
                return ResourceManager.GetString("virhe320", resourceCulture);
            }
        }
        
        internal static string virhe321 {
            get {
                return ResourceManager.GetString("virhe321", resourceCulture);
            }
        }
        
        internal static string virhe322 {
            get {
                return ResourceManager.GetString("virhe322", resourceCulture);
            }
        }
        
        internal static string virhe323 {
            get {
                return ResourceManager.GetString("virhe323", resourceCulture);
            }
        }
        
        internal static string virhe324 {
            get {
                return ResourceManager.GetString("virhe324", resourceCulture);
            }
        }
        
        internal static string virhe325 {
            get {
                return ResourceManager.GetString("virhe325", resourceCulture);
            }
        }
        
        internal static string virhe326 {
            get {
                return ResourceManager.GetString("virhe326", resourceCulture);
            }
        }
        
        internal static string virhe327 {
            get {
                return ResourceManager.GetString("virhe327", resourceCulture);
            }
        }
        
        internal static string virhe328 {
            get {
                return ResourceManager.GetString("virhe328", resourceCulture);
            }
        }
        
        internal static string virhe329 {
            get {
                return ResourceManager.GetString("virhe329", resourceCulture);
            }
        }
        
        internal static string virhe33 {
            get {
                return ResourceManager.GetString("virhe33", resourceCulture);
            }
        }
        
        internal static string virhe330 {
            get {
                return ResourceManager.GetString("virhe330", resourceCulture);
            }
        }
        
        internal static string virhe331 {
            get {
                return ResourceManager.GetString("virhe331", resourceCulture);
            }
        }
        
        internal static string virhe332 {
            get {
                return ResourceManager.GetString("virhe332", resourceCulture);
            }
        }
        
        internal static string virhe333 {
            get {
                return ResourceManager.GetString("virhe333", resourceCulture);
            }
        }
        
        internal static string virhe334 {
            get {
                return ResourceManager.GetString("virhe334", resourceCulture);
            }
        }
        
        internal static string virhe335 {
            get {
                return ResourceManager.GetString("virhe335", resourceCulture);
            }
        }
        
        internal static string virhe336 {
            get {
                return ResourceManager.GetString("virhe336", resourceCulture);
            }
        }
        
        internal static string virhe337 {
            get {
                return ResourceManager.GetString("virhe337", resourceCulture);
            }
        }
        
        internal static string virhe338 {
            get {
                return ResourceManager.GetString("virhe338", resourceCulture);
            }
        }
        
        internal static string virhe339 {
            get {
                return ResourceManager.GetString("virhe339", resourceCulture);
            }
        }
        
        internal static string virhe34 {
            get {
                return ResourceManager.GetString("virhe34", resourceCulture);
            }
        }
        
        internal static string virhe340 {
            get {
                return ResourceManager.GetString("virhe340", resourceCulture);
            }
        }
        
        internal static string virhe341 {
            get {
                return ResourceManager.GetString("virhe341", resourceCulture);
            }
        }
        
        internal static string virhe342 {
            get {
                return ResourceManager.GetString("virhe342", resourceCulture);
            }
        }
        
        internal static string virhe343 {
            get {
                return ResourceManager.GetString("virhe343", resourceCulture);
            }
        }
        
        internal static string virhe344 {
            get {
                return ResourceManager.GetString("virhe344", resourceCulture);
            }
        }
        
        internal static string virhe345 {
            get {
                return ResourceManager.GetString("virhe345", resourceCulture);
            }
        }
        
        internal static string virhe346 {
            get {
                return ResourceManager.GetString("virhe346", resourceCulture);
            }
        }
        
        internal static string virhe347 {
            get {
                return ResourceManager.GetString("virhe347", resourceCulture);
            }
        }
        
        internal static string virhe35 {
            get {
                return ResourceManager.GetString("virhe35", resourceCulture);
            }
        }
        
        internal static string virhe36 {
            get {
                return ResourceManager.GetString("virhe36", resourceCulture);
            }
        }
        
        internal static string virhe37 {
            get {
                return ResourceManager.GetString("virhe37", resourceCulture);
            }
        }
        
        internal static string virhe38 {
            get {
                return ResourceManager.GetString("virhe38", resourceCulture);
            }
        }
        
        internal static string virhe39 {
            get {
                return ResourceManager.GetString("virhe39", resourceCulture);
            }
        }
        
        internal static string virhe4 {
            get {
                return ResourceManager.GetString("virhe4", resourceCulture);
            }
        }
        
        internal static string virhe40 {
            get {
                return ResourceManager.GetString("virhe40", resourceCulture);
            }
        }
        
        internal static string virhe400 {
            get {
                return ResourceManager.GetString("virhe400", resourceCulture);
            }
        }
        
        internal static string virhe401 {
            get {
                return ResourceManager.GetString("virhe401", resourceCulture);
            }
        }
        
        internal static string virhe402 {
            get {
                return ResourceManager.GetString("virhe402", resourceCulture);
            }
        }
        
        internal static string virhe403 {
            get {
                return ResourceManager.GetString("virhe403", resourceCulture);
            }
        }
        
        internal static string virhe404 {
            get {
                return ResourceManager.GetString("virhe404", resourceCulture);
            }
        }
        
        internal static string virhe405 {
            get {
                return ResourceManager.GetString("virhe405", resourceCulture);
            }
        }
    }
}
