namespace JaldaTra.Shared {
    public partial class SharedStrings {

        public static string RelayLockManyRemoteOpenLicensesAvailable {
            get {
                return ResourceManager.GetString("RelayLockManyRemoteOpenLicensesAvailable", resourceCulture);
            }
        }
        
        public static string RelayLockNoRemoteOpenLicensesAvailable {
            get {
                return ResourceManager.GetString("RelayLockNoRemoteOpenLicensesAvailable", resourceCulture);
            }
        }
        
        public static string RelayLockOneRemoteOpenLicensesAvailable {
            get {
                return ResourceManager.GetString("RelayLockOneRemoteOpenLicensesAvailable", resourceCulture);
            }
        }
        
        public static string RelayLocks {
            get {
                return ResourceManager.GetString("RelayLocks", resourceCulture);
            }
        }
        
        public static string RelayLockUppercase {
            get {
                return ResourceManager.GetString("RelayLockUppercase", resourceCulture);
            }
        }
        
        public static string Relays {
            get {
                return ResourceManager.GetString("Relays", resourceCulture);
            }
        }
        
        public static string RemotelyUnlockFeatureLockCount {
            get {
                return ResourceManager.GetString("RemotelyUnlockFeatureLockCount", resourceCulture);
            }
        }
        
        public static string RemotelyUnlockFeatureLockCountPlural {
            get {
                return ResourceManager.GetString("RemotelyUnlockFeatureLockCountPlural", resourceCulture);
            }
        }
        
        public static string RemoteUnlock {
            get {
                return ResourceManager.GetString("RemoteUnlock", resourceCulture);
            }
        }
        
        public static string RemoveAdministratorRole {
            get {
                return ResourceManager.GetString("RemoveAdministratorRole", resourceCulture);
            }
        }
        
        public static string RemoveAdministratorRoles {
            get {
                return ResourceManager.GetString("RemoveAdministratorRoles", resourceCulture);
            }
        }
        
        public static string RemovedUser {
            get {
                return ResourceManager.GetString("RemovedUser", resourceCulture);
            }
        }
        
        public static string RemoveKeyFobRoles {
            get {
                return ResourceManager.GetString("RemoveKeyFobRoles", resourceCulture);
            }
        }
        
        public static string RemoveOpeningKey {
            get {
                return ResourceManager.GetString("RemoveOpeningKey", resourceCulture);
            }
        }
        
        public static string RemoveSharedRole {
            get {
                return ResourceManager.GetString("RemoveSharedRole", resourceCulture);
            }
        }
        
        public static string RemoveUserRole {
            get {
                return ResourceManager.GetString("RemoveUserRole", resourceCulture);
            }
        }
        
        public static string RemoveUserRolesPlural {
            get {
                return ResourceManager.GetString("RemoveUserRolesPlural", resourceCulture);
            }
        }
        
        public static string RemovingDevices {
            get {
                return ResourceManager.GetString("RemovingDevices", resourceCulture);
            }
        }
        
        public static string RemovingKeyFob {
            get {
                return ResourceManager.GetString("RemovingKeyFob", resourceCulture);
            }
        }
        
        public static string RemovingKeyFobs {
            get {
                return ResourceManager.GetString("RemovingKeyFobs", resourceCulture);
            }
        }
        
        public static string RenamingKeyBlockingGroups {
            get {
                return ResourceManager.GetString("RenamingKeyBlockingGroups", resourceCulture);
            }
        }
        
        public static string ReprogrammingProgrammingKey {
            get {
                return ResourceManager.GetString("ReprogrammingProgrammingKey", resourceCulture);
            }
        }
        
        public static string ReprogrammingProgrammingKeys {
            get {
                return ResourceManager.GetString("ReprogrammingProgrammingKeys", resourceCulture);
            }
        }
        
        public static string Role {
            get {
                return ResourceManager.GetString("Role", resourceCulture);
            }
        }
        
        public static string RoleAccessEndTimeInfoTooltip {
            get {
                return ResourceManager.GetString("RoleAccessEndTimeInfoTooltip", resourceCulture);
            }
        }
        
        public static string Roles {
            get {
                return ResourceManager.GetString("Roles", resourceCulture);
            }
        }
        
        public static string RoleShares {
            get {
                return ResourceManager.GetString("RoleShares", resourceCulture);
            }
        }
        
        public static string S50Lock {
            get {
                return ResourceManager.GetString("S50Lock", resourceCulture);
            }
        }
        
        public static string Sat {
            get {
                return ResourceManager.GetString("Sat", resourceCulture);
            }
        }
        
        public static string SaveAsDraft {
            get {
                return ResourceManager.GetString("SaveAsDraft", resourceCulture);
            }
        }
        
        public static string SearchTextTooLong {
            get {
                return ResourceManager.GetString("SearchTextTooLong", resourceCulture);
            }
        }
        
        public static string SecondaryDnsServer {
            get {
                return ResourceManager.GetString("SecondaryDnsServer", resourceCulture);
            }
        }
        
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        public static string SelectAllContextMenu {
            get {
                return ResourceManager.GetString("SelectAllContextMenu", resourceCulture);
            }
        }
        
        public static string SendingSignupInvitation {
            get {
                return ResourceManager.GetString("SendingSignupInvitation", resourceCulture);
            }
        }
        
        public static string SendInvitation {
            get {
                return ResourceManager.GetString("SendInvitation", resourceCulture);
            }
        }
        
        public static string SerialNumber {
            get {
                return ResourceManager.GetString("SerialNumber", resourceCulture);
            }
        }
        
        public static string ServerCertificationSettings {
            get {
                return ResourceManager.GetString("ServerCertificationSettings", resourceCulture);
            }
        }
        
        public static string SetSameTimeForAllLocks {
            get {
                return ResourceManager.GetString("SetSameTimeForAllLocks", resourceCulture);
            }
        }
        
        public static string SharedFrom {
            get {
                return ResourceManager.GetString("SharedFrom", resourceCulture);
            }
        }
        
        public static string SharedUserRole {
            get {
                return ResourceManager.GetString("SharedUserRole", resourceCulture);
            }
        }
        
        public static string SharedUserRoles {
            get {
                return ResourceManager.GetString("SharedUserRoles", resourceCulture);
            }
        }
    }
}
