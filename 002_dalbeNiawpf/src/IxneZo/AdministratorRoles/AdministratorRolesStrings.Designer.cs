namespace dalbeNia.wpf.IxneZo.AdministratorRoles {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Written for this build: the first commit's files use it but hold neither it nor its .resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AdministratorRolesStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AdministratorRolesStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dalbeNia.wpf.IxneZo.AdministratorRoles.AdministratorRolesStrings", typeof(AdministratorRolesStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ManageAdministratorRoles {
            get {
                return ResourceManager.GetString("ManageAdministratorRoles", resourceCulture);
            }
        }
        
        public static string ManageAdministratorRoles_SelectPremiseSubText {
            get {
                return ResourceManager.GetString("ManageAdministratorRoles_SelectPremiseSubText", resourceCulture);
            }
        }
        
        public static string PremisesAmount {
            get {
                return ResourceManager.GetString("PremisesAmount", resourceCulture);
            }
        }
        
        public static string PremisesRequired {
            get {
                return ResourceManager.GetString("PremisesRequired", resourceCulture);
            }
        }
        
        public static string UserAmount {
            get {
                return ResourceManager.GetString("UserAmount", resourceCulture);
            }
        }
        
        public static string UserRightRequired {
            get {
                return ResourceManager.GetString("UserRightRequired", resourceCulture);
            }
        }
    }
}
