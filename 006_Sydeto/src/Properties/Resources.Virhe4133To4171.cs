namespace Sydeto.P10if.Properties {
    internal partial class Resources {
        
        internal static string virhe4133 {
            get {
                return ResourceManager.GetString("virhe4133", resourceCulture);
            }
        }
        
        internal static string virhe4134 {
            get {
                return ResourceManager.GetString("virhe4134", resourceCulture);
            }
        }
        
        internal static string virhe4135 {
            get {
                return ResourceManager.GetString("virhe4135", resourceCulture);
            }
        }
        
        internal static string virhe4136 {
            get {
                return ResourceManager.GetString("virhe4136", resourceCulture);
            }
        }
        
        internal static string virhe4137 {
            get {
                return ResourceManager.GetString("virhe4137", resourceCulture);
            }
        }
        
        internal static string virhe4138 {
            get {
                return ResourceManager.GetString("virhe4138", resourceCulture);
            }
        }
        
        internal static string virhe4139 {
            get {
                return ResourceManager.GetString("virhe4139", resourceCulture);
            }
        }
        
        internal static string virhe414 {
            get {
                return ResourceManager.GetString("virhe414", resourceCulture);
            }
        }
        
        internal static string virhe4140 {
            get {
                return ResourceManager.GetString("virhe4140", resourceCulture);
            }
        }
        
        internal static string virhe4141 {
            get {
                return ResourceManager.GetString("virhe4141", resourceCulture);
            }
        }
        
        internal static string virhe4142 {
            get {
                return ResourceManager.GetString("virhe4142", resourceCulture);
            }
        }
        
        internal static string virhe4143 {
            get {
                return ResourceManager.GetString("virhe4143", resourceCulture);
            }
        }
        
        internal static string virhe4144 {
            get {
                return ResourceManager.GetString("virhe4144", resourceCulture);
            }
        }
        
        internal static string virhe4145 {
            get {
                return ResourceManager.GetString("virhe4145", resourceCulture);
            }
        }
        
        internal static string virhe4146 {
            get {
                return ResourceManager.GetString("virhe4146", resourceCulture);
            }
        }
        
        internal static string virhe4147 {
            get {
                return ResourceManager.GetString("virhe4147", resourceCulture);
            }
        }
        
        internal static string virhe4148 {
            get {
                return ResourceManager.GetString("virhe4148", resourceCulture);
            }
        }
        
        internal static string virhe4149 {
            get {
                return ResourceManager.GetString("virhe4149", resourceCulture);
            }
        }
        
        internal static string virhe415 {
            get {
                return ResourceManager.GetString("virhe415", resourceCulture);
            }
        }
        
        internal static string virhe4150 {
            get {
                return ResourceManager.GetString("virhe4150", resourceCulture);
            }
        }
        
        internal static string virhe4151 {
            get {
                return ResourceManager.GetString("virhe4151", resourceCulture);
            }
        }
        
        internal static string virhe4152 {
            get {
                return ResourceManager.GetString("virhe4152", resourceCulture);
            }
        }
        
        internal static string virhe4153 {
            get {
                return ResourceManager.GetString("virhe4153", resourceCulture);
            }
        }
        
        internal static string virhe4154 {
            get {
                return ResourceManager.GetString("virhe4154", resourceCulture);
            }
        }
        
        internal static string virhe4155 {
            get {
                return ResourceManager.GetString("virhe4155", resourceCulture);
            }
        }
        
        internal static string virhe4156 {
            get {
                return ResourceManager.GetString("virhe4156", resourceCulture);
            }
        }
        
        internal static string virhe4157 {
            get {
                return ResourceManager.GetString("virhe4157", resourceCulture);
            }
        }
        
        internal static string virhe4158 {
            get {
                return ResourceManager.GetString("virhe4158", resourceCulture);
            }
        }
        
        internal static string virhe4159 {
            get {
                return ResourceManager.GetString("virhe4159", resourceCulture);
            }
        }
        
        internal static string virhe416 {
            get {
                return ResourceManager.GetString("virhe416", resourceCulture);
            }
        }
        
        internal static string virhe4160 {
            get {
                return ResourceManager.GetString("virhe4160", resourceCulture);
            }
        }
        
        internal static string virhe4161 {
            get {
                return ResourceManager.GetString("virhe4161", resourceCulture);
            }
        }
        
        internal static string virhe4162 {
            get {
                return ResourceManager.GetString("virhe4162", resourceCulture);
            }
        }
        
        internal static string virhe4163 {
            get {
                return ResourceManager.GetString("virhe4163", resourceCulture);
            }
        }
        
        internal static string virhe4164 {
            get {
                return ResourceManager.GetString("virhe4164", resourceCulture);
            }
        }
        
        internal static string virhe4165 {
            get {
                return ResourceManager.GetString("virhe4165", resourceCulture);
            }
        }
        
        internal static string virhe4166 {
            get {
                return ResourceManager.GetString("virhe4166", resourceCulture);
            }
        }
        
        internal static string virhe4167 {
            get {
                return ResourceManager.GetString("virhe4167", resourceCulture);
            }
        }
        
        internal static string virhe4168 {
            get {
                return ResourceManager.GetString("virhe4168", resourceCulture);
            }
        }
        
        internal static string virhe4169 {
            get {
                return ResourceManager.GetString("virhe4169", resourceCulture);
            }
        }
        
        internal static string virhe417 {
            get {
                return ResourceManager.GetString("virhe417", resourceCulture);
            }
        }
        
        internal static string virhe4170 {
            get {
                return ResourceManager.GetString("virhe4170", resourceCulture);
            }
        }
        
        internal static string virhe4171 {
            get {
                return ResourceManager.GetString("virhe4171", resourceCulture);
            }
        }
    }
}
