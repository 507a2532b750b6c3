namespace Sydeto.P10if.Properties {
    internal partial class Resources {

        internal static string virhe4918 {
            get {
                return ResourceManager.GetString("virhe4918", resourceCulture);
            }
        }
        
        internal static string virhe4919 {
            get {
                return ResourceManager.GetString("virhe4919", resourceCulture);
            }
        }
        
        internal static string virhe4920 {
            get {
                return ResourceManager.GetString("virhe4920", resourceCulture);
            }
        }
        
        internal static string virhe4921 {
            get {
                return ResourceManager.GetString("virhe4921", resourceCulture);
            }
        }
        
        internal static string virhe4922 {
            get {
                return ResourceManager.GetString("virhe4922", resourceCulture);
            }
        }
        
        internal static string virhe4923 {
            get {
                return ResourceManager.GetString("virhe4923", resourceCulture);
            }
        }
        
        internal static string virhe4924 {
            get {
                return ResourceManager.GetString("virhe4924", resourceCulture);
            }
        }
        
        internal static string virhe4925 {
            get {
                return ResourceManager.GetString("virhe4925", resourceCulture);
            }
        }
        
        internal static string virhe4926 {
            get {
                return ResourceManager.GetString("virhe4926", resourceCulture);
            }
        }
        
        internal static string virhe4927 {
            get {
                return ResourceManager.GetString("virhe4927", resourceCulture);
            }
        }
        
        internal static string virhe4928 {
            get {
                return ResourceManager.GetString("virhe4928", resourceCulture);
            }
        }
        
        internal static string virhe4929 {
            get {
                return ResourceManager.GetString("virhe4929", resourceCulture);
            }
        }
        
        internal static string virhe4930 {
            get {
                return ResourceManager.GetString("virhe4930", resourceCulture);
            }
        }
        
        internal static string virhe4931 {
            get {
                return ResourceManager.GetString("virhe4931", resourceCulture);
            }
        }
        
        internal static string virhe4932 {
            get {
                return ResourceManager.GetString("virhe4932", resourceCulture);
            }
        }
        
        internal static string virhe4933 {
            get {
                return ResourceManager.GetString("virhe4933", resourceCulture);
            }
        }
        
        internal static string virhe4934 {
            get {
                return ResourceManager.GetString("virhe4934", resourceCulture);
            }
        }
        
        internal static string virhe4935 {
            get {
                return ResourceManager.GetString("virhe4935", resourceCulture);
            }
        }
        
        internal static string virhe4936 {
            get {
                return ResourceManager.GetString("virhe4936", resourceCulture);
            }
        }
        
        internal static string virhe4937 {
            get {
                return ResourceManager.GetString("virhe4937", resourceCulture);
            }
        }
        
        internal static string virhe4938 {
            get {
                return ResourceManager.GetString("virhe4938", resourceCulture);
            }
        }
        
        internal static string virhe4939 {
            get {
                return ResourceManager.GetString("virhe4939", resourceCulture);
            }
        }
        
        internal static string virhe4940 {
            get {
                return ResourceManager.GetString("virhe4940", resourceCulture);
            }
        }
        
        internal static string virhe4941 {
            get {
                return ResourceManager.GetString("virhe4941", resourceCulture);
            }
        }
        
        internal static string virhe4942 {
            get {
                return ResourceManager.GetString("virhe4942", resourceCulture);
            }
        }
        
        internal static string virhe4943 {
            get {
                return ResourceManager.GetString("virhe4943", resourceCulture);
            }
        }
        
        internal static string virhe4944 {
            get {
                return ResourceManager.GetString("virhe4944", resourceCulture);
            }
        }
        
        internal static string virhe4945 {
            get {
                return ResourceManager.GetString("virhe4945", resourceCulture);
            }
        }
        
        internal static string virhe4946 {
            get {
                return ResourceManager.GetString("virhe4946", resourceCulture);
            }
        }
        
        internal static string virhe4947 {
            get {
                return ResourceManager.GetString("virhe4947", resourceCulture);
            }
        }
        
        internal static string virhe4948 {
            get {
                return ResourceManager.GetString("virhe4948", resourceCulture);
            }
        }
        
        internal static string virhe4949 {
            get {
                return ResourceManager.GetString("virhe4949", resourceCulture);
            }
        }
        
        internal static string virhe4950 {
            get {
                return ResourceManager.GetString("virhe4950", resourceCulture);
            }
        }
        
        internal static string virhe4951 {
            get {
                return ResourceManager.GetString("virhe4951", resourceCulture);
            }
        }
        
        internal static string virhe4952 {
            get {
                return ResourceManager.GetString("virhe4952", resourceCulture);
            }
        }
        
        internal static string virhe4953 {
            get {
                return ResourceManager.GetString("virhe4953", resourceCulture);
            }
        }
        
        internal static string virhe4954 {
            get {
                return ResourceManager.GetString("virhe4954", resourceCulture);
            }
        }
        
        internal static string virhe5 {
            get {
                return ResourceManager.GetString("virhe5", resourceCulture);
            }
        }
        
        internal static string virhe50 {
            get {
                return ResourceManager.GetString("virhe50", resourceCulture);
            }
        }
        
        internal static string virhe500 {
            get {
                return ResourceManager.GetString("virhe500", resourceCulture);
            }
        }
        
        internal static string virhe501 {
            get {
                return ResourceManager.GetString("virhe501", resourceCulture);
            }
        }
        
        internal static string virhe502 {
            get {
                return ResourceManager.GetString("virhe502", resourceCulture);
            }
        }
        
        internal static string virhe51 {
            get {
                return ResourceManager.GetString("virhe51", resourceCulture);
            }
        }
    }
}
