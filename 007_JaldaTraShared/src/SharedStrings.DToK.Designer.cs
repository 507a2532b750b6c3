namespace JaldaTra.Shared {
    public partial class SharedStrings {
        
        public static string DomainCheck {
            get {
                return ResourceManager.GetString("DomainCheck", resourceCulture);
            }
        }
        
        public static string DoNotObtainDnsAutomatically {
            get {
                return ResourceManager.GetString("DoNotObtainDnsAutomatically", resourceCulture);
            }
        }
        
        public static string DoNotUseDhcp {
            get {
                return ResourceManager.GetString("DoNotUseDhcp", resourceCulture);
            }
        }
        
        public static string Draft {
            get {
                return ResourceManager.GetString("Draft", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string EditingAdministratorRole {
            get {
                return ResourceManager.GetString("EditingAdministratorRole", resourceCulture);
            }
        }
        
        public static string EditingAdministratorRoles {
            get {
                return ResourceManager.GetString("EditingAdministratorRoles", resourceCulture);
            }
        }
        
        public static string EditingBasicInformation {
            get {
                return ResourceManager.GetString("EditingBasicInformation", resourceCulture);
            }
        }
        
        public static string EditingKeys {
            get {
                return ResourceManager.GetString("EditingKeys", resourceCulture);
            }
        }
        
        public static string EditingPrivatePremises {
            get {
                return ResourceManager.GetString("EditingPrivatePremises", resourceCulture);
            }
        }
        
        public static string EditingPrivatePremisesAndRoles {
            get {
                return ResourceManager.GetString("EditingPrivatePremisesAndRoles", resourceCulture);
            }
        }
        
        public static string EditingProgrammingKey {
            get {
                return ResourceManager.GetString("EditingProgrammingKey", resourceCulture);
            }
        }
        
        public static string EditingProgrammingKeys {
            get {
                return ResourceManager.GetString("EditingProgrammingKeys", resourceCulture);
            }
        }
        
        public static string EditingRoles {
            get {
                return ResourceManager.GetString("EditingRoles", resourceCulture);
            }
        }
        
        public static string EditingUser {
            get {
                return ResourceManager.GetString("EditingUser", resourceCulture);
            }
        }
        
        public static string EditPremisesContextMenu {
            get {
                return ResourceManager.GetString("EditPremisesContextMenu", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string EndAdministratorRoleValidityPeriod {
            get {
                return ResourceManager.GetString("EndAdministratorRoleValidityPeriod", resourceCulture);
            }
        }
        
        public static string EndDateOfEmployment {
            get {
                return ResourceManager.GetString("EndDateOfEmployment", resourceCulture);
            }
        }
        
        public static string EndUserRoleValidityPeriod {
            get {
                return ResourceManager.GetString("EndUserRoleValidityPeriod", resourceCulture);
            }
        }
        
        public static string EnsureEmptyK5KeyInPlace {
            get {
                return ResourceManager.GetString("EnsureEmptyK5KeyInPlace", resourceCulture);
            }
        }
        
        public static string EnsureEmptyKeyFobInPlace {
            get {
                return ResourceManager.GetString("EnsureEmptyKeyFobInPlace", resourceCulture);
            }
        }
        
        public static string EnsureK5KeyInPlace {
            get {
                return ResourceManager.GetString("EnsureK5KeyInPlace", resourceCulture);
            }
        }
        
        public static string EnsureKeyFobInPlace {
            get {
                return ResourceManager.GetString("EnsureKeyFobInPlace", resourceCulture);
            }
        }
        
        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        public static string Feature {
            get {
                return ResourceManager.GetString("Feature", resourceCulture);
            }
        }
        
        public static string Features {
            get {
                return ResourceManager.GetString("Features", resourceCulture);
            }
        }
        
        public static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", resourceCulture);
            }
        }
        
        public static string Fri {
            get {
                return ResourceManager.GetString("Fri", resourceCulture);
            }
        }
        
        public static string group {
            get {
                return ResourceManager.GetString("group", resourceCulture);
            }
        }
        
        public static string groups {
            get {
                return ResourceManager.GetString("groups", resourceCulture);
            }
        }
        
        public static string HideDetails {
            get {
                return ResourceManager.GetString("HideDetails", resourceCulture);
            }
        }
        
        public static string Hybrid {
            get {
                return ResourceManager.GetString("Hybrid", resourceCulture);
            }
        }
        
        public static string HybridLock {
            get {
                return ResourceManager.GetString("HybridLock", resourceCulture);
            }
        }
        
        public static string Indefinitely {
            get {
                return ResourceManager.GetString("Indefinitely", resourceCulture);
            }
        }
        
        public static string Info1 {
            get {
                return ResourceManager.GetString("Info1", resourceCulture);
            }
        }
        
        public static string Info2 {
            get {
                return ResourceManager.GetString("Info2", resourceCulture);
            }
        }
        
        public static string InformationInvalid {
            get {
                return ResourceManager.GetString("InformationInvalid", resourceCulture);
            }
        }
        
        public static string InformationMissing {
            get {
                return ResourceManager.GetString("InformationMissing", resourceCulture);
            }
        }
        
        public static string Instantly {
            get {
                return ResourceManager.GetString("Instantly", resourceCulture);
            }
        }
        
        public static string K5Key {
            get {
                return ResourceManager.GetString("K5Key", resourceCulture);
            }
        }
        
        public static string K5Keys {
            get {
                return ResourceManager.GetString("K5Keys", resourceCulture);
            }
        }
        
        public static string Key {
            get {
                return ResourceManager.GetString("Key", resourceCulture);
            }
        }
        
        public static string KeyBlockingGroup {
            get {
                return ResourceManager.GetString("KeyBlockingGroup", resourceCulture);
            }
        }
    }
}
