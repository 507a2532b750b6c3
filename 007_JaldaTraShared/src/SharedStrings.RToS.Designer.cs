namespace JaldaTra.Shared {
    public partial class SharedStrings {

        public static string RelayLockManyRemoteOpenLicensesAvailable {
            get {
                return ResourceManager.GetString("RelayLockManyRemoteOpenLicensesAvailable", b);
            }
        }
        
        public static string RelayLockNoRemoteOpenLicensesAvailable {
            get {
                return ResourceManager.GetString("RelayLockNoRemoteOpenLicensesAvailable", b);
            }
        }
        
        public static string RelayLockOneRemoteOpenLicensesAvailable {
            get {
                return ResourceManager.GetString("RelayLockOneRemoteOpenLicensesAvailable", b);
            }
        }
        
        public static string RelayLocks {
            get {
                return ResourceManager.GetString("RelayLocks", b);
            }
        }
        
        public static string RelayLockUppercase {
            get {
                return ResourceManager.GetString("RelayLockUppercase", b);
            }
        }
        
        public static string Relays {
            get {
                return ResourceManager.GetString("Relays", b);
            }
        }
        
        public static string RemotelyUnlockFeatureLockCount {
            get {
                return ResourceManager.GetString("RemotelyUnlockFeatureLockCount", b);
            }
        }
        
        public static string RemotelyUnlockFeatureLockCountPlural {
            get {
                return ResourceManager.GetString("RemotelyUnlockFeatureLockCountPlural", b);
            }
        }
        
        public static string RemoteUnlock {
            get {
                return ResourceManager.GetString("RemoteUnlock", b);
            }
        }
        
        public static string RemoveAdministratorRole {
            get {
                return ResourceManager.GetString("RemoveAdministratorRole", b);
            }
        }
        
        public static string RemoveAdministratorRoles {
            get {
                return ResourceManager.GetString("RemoveAdministratorRoles", b);
            }
        }
        
        public static string RemovedUser {
            get {
                return ResourceManager.GetString("RemovedUser", b);
            }
        }
        
        public static string RemoveKeyFobRoles {
            get {
                return ResourceManager.GetString("RemoveKeyFobRoles", b);
            }
        }
        
        public static string RemoveOpeningKey {
            get {
                return ResourceManager.GetString("RemoveOpeningKey", b);
            }
        }
        
        public static string RemoveSharedRole {
            get {
                return ResourceManager.GetString("RemoveSharedRole", b);
            }
        }
        
        public static string RemoveUserRole {
            get {
                return ResourceManager.GetString("RemoveUserRole", b);
            }
        }
        
        public static string RemoveUserRolesPlural {
            get {
                return ResourceManager.GetString("RemoveUserRolesPlural", b);
            }
        }
        
        public static string RemovingDevices {
            get {
                return ResourceManager.GetString("RemovingDevices", b);
            }
        }
        
        public static string RemovingKeyFob {
            get {
                return ResourceManager.GetString("RemovingKeyFob", b);
            }
        }
        
        public static string RemovingKeyFobs {
            get {
                return ResourceManager.GetString("RemovingKeyFobs", b);
            }
        }
        
        public static string RenamingKeyBlockingGroups {
            get {
                return ResourceManager.GetString("RenamingKeyBlockingGroups", b);
            }
        }
        
        public static string ReprogrammingProgrammingKey {
            get {
                return ResourceManager.GetString("ReprogrammingProgrammingKey", b);
            }
        }
        
        public static string ReprogrammingProgrammingKeys {
            get {
                return ResourceManager.GetString("ReprogrammingProgrammingKeys", b);
            }
        }
        
        public static string Role {
            get {
                return ResourceManager.GetString("Role", b);
            }
        }
        
        public static string RoleAccessEndTimeInfoTooltip {
            get {
                return ResourceManager.GetString("RoleAccessEndTimeInfoTooltip", b);
            }
        }
        
        public static string Roles {
            get {
                return ResourceManager.GetString("Roles", b);
            }
        }
        
        public static string RoleShares {
            get {
                return ResourceManager.GetString("RoleShares", b);
            }
        }
        
        public static string S50Lock {
            get {
                return ResourceManager.GetString("S50Lock", b);
            }
        }
        
        public static string Sat {
            get {
                return ResourceManager.GetString("Sat", b);
            }
        }
        
        public static string SaveAsDraft {
            get {
                return ResourceManager.GetString("SaveAsDraft", b);
            }
        }
        
        public static string SearchTextTooLong {
            get {
                return ResourceManager.GetString("SearchTextTooLong", b);
            }
        }
        
        public static string SecondaryDnsServer {
            get {
                return ResourceManager.GetString("SecondaryDnsServer", b);
            }
        }
        
        public static string Select {
            get {
                return ResourceManager.GetString("Select", b);
            }
        }
        
        public static string SelectAllContextMenu {
            get {
                return ResourceManager.GetString("SelectAllContextMenu", b);
            }
        }
        
        public static string SendingSignupInvitation {
            get {
                return ResourceManager.GetString("SendingSignupInvitation", b);
            }
        }
        
        public static string SendInvitation {
            get {
                return ResourceManager.GetString("SendInvitation", b);
            }
        }
        
        public static string SerialNumber {
            get {
                return ResourceManager.GetString("SerialNumber", b);
            }
        }
        
        public static string ServerCertificationSettings {
            get {
                return ResourceManager.GetString("ServerCertificationSettings", b);
            }
        }
        
        public static string SetSameTimeForAllLocks {
            get {
                return ResourceManager.GetString("SetSameTimeForAllLocks", b);
            }
        }
        
        public static string SharedFrom {
            get {
                return ResourceManager.GetString("SharedFrom", b);
            }
        }
        
        public static string SharedUserRole {
            get {
                return ResourceManager.GetString("SharedUserRole", b);
            }
        }
        
        public static string SharedUserRoles {
            get {
                return ResourceManager.GetString("SharedUserRoles", b);
            }
        }
    }
}
