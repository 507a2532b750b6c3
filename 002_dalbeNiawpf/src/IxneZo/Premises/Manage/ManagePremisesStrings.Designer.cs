namespace dalbeNia.wpf.IxneZo.Premises.Manage {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Written for this build: the premise routes use it, but the first commit holds neither it
    ///   nor its .resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ManagePremisesStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ManagePremisesStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dalbeNia.wpf.IxneZo.Premises.Manage.ManagePremisesStrings", typeof(ManagePremisesStrings).Assembly);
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
        
        public static string CreateAtLeastOnePremise {
            get {
                return ResourceManager.GetString("CreateAtLeastOnePremise", resourceCulture);
            }
        }
        
        public static string CreateAtLeastOnePremiseType {
            get {
                return ResourceManager.GetString("CreateAtLeastOnePremiseType", resourceCulture);
            }
        }
        
        public static string PremisesValidationErrorSelectAtLeastOneRole {
            get {
                return ResourceManager.GetString("PremisesValidationErrorSelectAtLeastOneRole", resourceCulture);
            }
        }
    }
}
