namespace JaldaTra.Shared {
    public partial class SharedStrings {
        
        public static string DomainCheck {
            get {
                return ResourceManager.GetString("DomainCheck", b);
            }
        }
        
        public static string DoNotObtainDnsAutomatically {
            get {
                return ResourceManager.GetString("DoNotObtainDnsAutomatically", b);
            }
        }
        
        public static string DoNotUseDhcp {
            get {
                return ResourceManager.GetString("DoNotUseDhcp", b);
            }
        }
        
        public static string Draft {
            get {
                return ResourceManager.GetString("Draft", b);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", b);
            }
        }
        
        public static string EditingAdministratorRole {
            get {
                return ResourceManager.GetString("EditingAdministratorRole", b);
            }
        }
        
        public static string EditingAdministratorRoles {
            get {
                return ResourceManager.GetString("EditingAdministratorRoles", b);
            }
        }
        
        public static string EditingBasicInformation {
            get {
                return ResourceManager.GetString("EditingBasicInformation", b);
            }
        }
        
        public static string EditingKeys {
            get {
                return ResourceManager.GetString("EditingKeys", b);
            }
        }
        
        public static string EditingPrivatePremises {
            get {
                return ResourceManager.GetString("EditingPrivatePremises", b);
            }
        }
        
        public static string EditingPrivatePremisesAndRoles {
            get {
                return ResourceManager.GetString("EditingPrivatePremisesAndRoles", b);
            }
        }
        
        public static string EditingProgrammingKey {
            get {
                return ResourceManager.GetString("EditingProgrammingKey", b);
            }
        }
        
        public static string EditingProgrammingKeys {
            get {
                return ResourceManager.GetString("EditingProgrammingKeys", b);
            }
        }
        
        public static string EditingRoles {
            get {
                return ResourceManager.GetString("EditingRoles", b);
            }
        }
        
        public static string EditingUser {
            get {
                return ResourceManager.GetString("EditingUser", b);
            }
        }
        
        public static string EditPremisesContextMenu {
            get {
                return ResourceManager.GetString("EditPremisesContextMenu", b);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", b);
            }
        }
        
        public static string EndAdministratorRoleValidityPeriod {
            get {
                return ResourceManager.GetString("EndAdministratorRoleValidityPeriod", b);
            }
        }
        
        public static string EndDateOfEmployment {
            get {
                return ResourceManager.GetString("EndDateOfEmployment", b);
            }
        }
        
        public static string EndUserRoleValidityPeriod {
            get {
                return ResourceManager.GetString("EndUserRoleValidityPeriod", b);
            }
        }
        
        public static string EnsureEmptyK5KeyInPlace {
            get {
                return ResourceManager.GetString("EnsureEmptyK5KeyInPlace", b);
            }
        }
        
        public static string EnsureEmptyKeyFobInPlace {
            get {
                return ResourceManager.GetString("EnsureEmptyKeyFobInPlace", b);
            }
        }
        
        public static string EnsureK5KeyInPlace {
            get {
                return ResourceManager.GetString("EnsureK5KeyInPlace", b);
            }
        }
        
        public static string EnsureKeyFobInPlace {
            get {
                return ResourceManager.GetString("EnsureKeyFobInPlace", b);
            }
        }
        
        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", b);
            }
        }
        
        public static string Feature {
            get {
                return ResourceManager.GetString("Feature", b);
            }
        }
        
        public static string Features {
            get {
                return ResourceManager.GetString("Features", b);
            }
        }
        
        public static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", b);
            }
        }
        
        public static string Fri {
            get {
                return ResourceManager.GetString("Fri", b);
            }
        }
        
        public static string group {
            get {
                return ResourceManager.GetString("group", b);
            }
        }
        
        public static string groups {
            get {
                return ResourceManager.GetString("groups", b);
            }
        }
        
        public static string HideDetails {
            get {
                return ResourceManager.GetString("HideDetails", b);
            }
        }
        
        public static string Hybrid {
            get {
                return ResourceManager.GetString("Hybrid", b);
            }
        }
        
        public static string HybridLock {
            get {
                return ResourceManager.GetString("HybridLock", b);
            }
        }
        
        public static string Indefinitely {
            get {
                return ResourceManager.GetString("Indefinitely", b);
            }
        }
        
        public static string Info1 {
            get {
                return ResourceManager.GetString("Info1", b);
            }
        }
        
        public static string Info2 {
            get {
                return ResourceManager.GetString("Info2", b);
            }
        }
        
        public static string InformationInvalid {
            get {
                return ResourceManager.GetString("InformationInvalid", b);
            }
        }
        
        public static string InformationMissing {
            get {
                return ResourceManager.GetString("InformationMissing", b);
            }
        }
        
        public static string Instantly {
            get {
                return ResourceManager.GetString("Instantly", b);
            }
        }
        
        public static string K5Key {
            get {
                return ResourceManager.GetString("K5Key", b);
            }
        }
        
        public static string K5Keys {
            get {
                return ResourceManager.GetString("K5Keys", b);
            }
        }
        
        public static string Key {
            get {
                return ResourceManager.GetString("Key", b);
            }
        }
        
        public static string KeyBlockingGroup {
            get {
                return ResourceManager.GetString("KeyBlockingGroup", b);
            }
        }
    }
}
