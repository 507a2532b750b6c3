namespace Sydeto.P10if.Properties {
    internal partial class Resources {
        
        internal static string virhe406 {
            get {
                return ResourceManager.GetString("virhe406", resourceCulture);
            }
        }
        
        internal static string virhe407 {
            get {
                return ResourceManager.GetString("virhe407", resourceCulture);
            }
        }
        
        internal static string virhe408 {
            get {
                return ResourceManager.GetString("virhe408", resourceCulture);
            }
        }
        
        internal static string virhe409 {
            get {
                return ResourceManager.GetString("virhe409", resourceCulture);
            }
        }
        
        internal static string virhe4097 {
            get {
                return ResourceManager.GetString("virhe4097", resourceCulture);
            }
        }
        
        internal static string virhe4098 {
            get {
                return ResourceManager.GetString("virhe4098", resourceCulture);
            }
        }
        
        internal static string virhe4099 {
            get {
                return ResourceManager.GetString("virhe4099", resourceCulture);
            }
        }
        
        internal static string virhe41 {
            get {
                return ResourceManager.GetString("virhe41", resourceCulture);
            }
        }
        
        internal static string virhe410 {
            get {
                return ResourceManager.GetString("virhe410", resourceCulture);
            }
        }
        
        internal static string virhe4100 {
            get {
                return ResourceManager.GetString("virhe4100", resourceCulture);
            }
        }
        
        internal static string virhe4101 {
            get {
                return ResourceManager.GetString("virhe4101", resourceCulture);
            }
        }
        
        internal static string virhe4102 {
            get {
                return ResourceManager.GetString("virhe4102", resourceCulture);
            }
        }
        
        internal static string virhe4103 {
            get {
                return ResourceManager.GetString("virhe4103", resourceCulture);
            }
        }
        
        internal static string virhe4104 {
            get {
                return ResourceManager.GetString("virhe4104", resourceCulture);
            }
        }
        
        internal static string virhe4105 {
            get {
                return ResourceManager.GetString("virhe4105", resourceCulture);
            }
        }
        
        internal static string virhe4107 {
            get {
                return ResourceManager.GetString("virhe4107", resourceCulture);
            }
        }
        
        internal static string virhe4108 {
            get {
                return ResourceManager.GetString("virhe4108", resourceCulture);
            }
        }
        
        internal static string virhe4109 {
            get {
                return ResourceManager.GetString("virhe4109", resourceCulture);
            }
        }
        
        internal static string virhe411 {
            get {
                return ResourceManager.GetString("virhe411", resourceCulture);
            }
        }
        
        internal static string virhe4110 {
            get {
                return ResourceManager.GetString("virhe4110", resourceCulture);
            }
        }
        
        internal static string virhe4111 {
            get {
                return ResourceManager.GetString("virhe4111", resourceCulture);
            }
        }
        
        internal static string virhe4112 {
            get {
                return ResourceManager.GetString("virhe4112", resourceCulture);
            }
        }
        
        internal static string virhe4113 {
            get {
                return ResourceManager.GetString("virhe4113", resourceCulture);
            }
        }
        
        internal static string virhe4114 {
            get {
                return ResourceManager.GetString("virhe4114", resourceCulture);
            }
        }
        
        internal static string virhe4115 {
            get {
                return ResourceManager.GetString("virhe4115", resourceCulture);
            }
        }
        
        internal static string virhe4116 {
            get {
                return ResourceManager.GetString("virhe4116", resourceCulture);
            }
        }
        
        internal static string virhe4117 {
            get {
                return ResourceManager.GetString("virhe4117", resourceCulture);
            }
        }
        
        internal static string virhe4118 {
            get {
                return ResourceManager.GetString("virhe4118", resourceCulture);
            }
        }
        
        internal static string virhe4119 {
            get {
                return ResourceManager.GetString("virhe4119", resourceCulture);
            }
        }
        
        internal static string virhe412 {
            get {
                return ResourceManager.GetString("virhe412", resourceCulture);
            }
        }
        
        internal static string virhe4120 {
            get {
                return ResourceManager.GetString("virhe4120", resourceCulture);
            }
        }
        
        internal static string virhe4121 {
            get {
                return ResourceManager.GetString("virhe4121", resourceCulture);
            }
        }
        
        internal static string virhe4122 {
            get {
                return ResourceManager.GetString("virhe4122", resourceCulture);
            }
        }
        
        internal static string virhe4123 {
            get {
                return ResourceManager.GetString("virhe4123", resourceCulture);
            }
        }
        
        internal static string virhe4124 {
            get {
                return ResourceManager.GetString("virhe4124", resourceCulture);
            }
        }
        
        internal static string virhe4125 {
            get {
                return ResourceManager.GetString("virhe4125", resourceCulture);
            }
        }
        
        internal static string virhe4127 {
            get {
                return ResourceManager.GetString("virhe4127", resourceCulture);
            }
        }
        
        internal static string virhe4128 {
            get {
                return ResourceManager.GetString("virhe4128", resourceCulture);
            }
        }
        
        internal static string virhe4129 {
            get {
                return ResourceManager.GetString("virhe4129", resourceCulture);
            }
        }
        
        internal static string virhe413 {
            get {
                return ResourceManager.GetString("virhe413", resourceCulture);
            }
        }
        
        internal static string virhe4130 {
            get {
                return ResourceManager.GetString("virhe4130", resourceCulture);
            }
        }
        
        internal static string virhe4131 {
            get {
                return ResourceManager.GetString("virhe4131", resourceCulture);
            }
        }
        
        internal static string virhe4132 {
            get {
                return ResourceManager.GetString("virhe4132", resourceCulture);
            }
        }
    }
}
