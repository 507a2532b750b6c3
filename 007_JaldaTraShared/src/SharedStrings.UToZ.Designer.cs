namespace JaldaTra.Shared {
    using System;
    
    
    public partial class SharedStrings {
        
        public static string UpdatingLockGroup {
            get {
                return ResourceManager.GetString("UpdatingLockGroup", b);
            }
        }
        
        public static string UpdatingLockGroups {
            get {
                return ResourceManager.GetString("UpdatingLockGroups", b);
            }
        }
        
        public static string UpdatingUserRole {
            get {
                return ResourceManager.GetString("UpdatingUserRole", b);
            }
        }
        
        public static string UpdatingUserRoles {
            get {
                return ResourceManager.GetString("UpdatingUserRoles", b);
            }
        }
        
        public static string User {
            get {
                return ResourceManager.GetString("User", b);
            }
        }
        
        public static string UserGuide {
            get {
                return ResourceManager.GetString("UserGuide", b);
            }
        }
        
        public static string UserRight_ManagePremises {
            get {
                return ResourceManager.GetString("UserRight_ManagePremises", b);
            }
        }
        
        public static string UserRight_ManageProgrammingKeys {
            get {
                return ResourceManager.GetString("UserRight_ManageProgrammingKeys", b);
            }
        }
        
        public static string UserRight_ManageRoles {
            get {
                return ResourceManager.GetString("UserRight_ManageRoles", b);
            }
        }
        
        public static string UserRight_ManageUsers {
            get {
                return ResourceManager.GetString("UserRight_ManageUsers", b);
            }
        }
        
        public static string UserRight_ViewAllAuditTrails {
            get {
                return ResourceManager.GetString("UserRight_ViewAllAuditTrails", b);
            }
        }
        
        public static string UserRight_ViewAllLogs {
            get {
                return ResourceManager.GetString("UserRight_ViewAllLogs", b);
            }
        }
        
        public static string UserRight_ViewAuditTrail {
            get {
                return ResourceManager.GetString("UserRight_ViewAuditTrail", b);
            }
        }
        
        public static string UserRight_ViewLog {
            get {
                return ResourceManager.GetString("UserRight_ViewLog", b);
            }
        }
        
        public static string UserRights {
            get {
                return ResourceManager.GetString("UserRights", b);
            }
        }
        
        public static string UserRightsWithCount {
            get {
                return ResourceManager.GetString("UserRightsWithCount", b);
            }
        }
        
        public static string UserRole {
            get {
                return ResourceManager.GetString("UserRole", b);
            }
        }
        
        public static string UserRolePermissionProgramLocksForTheRole {
            get {
                return ResourceManager.GetString("UserRolePermissionProgramLocksForTheRole", b);
            }
        }
        
        public static string UserRolePermissionReadAuditTrailsForTheRole {
            get {
                return ResourceManager.GetString("UserRolePermissionReadAuditTrailsForTheRole", b);
            }
        }
        
        public static string UserRoles {
            get {
                return ResourceManager.GetString("UserRoles", b);
            }
        }
        
        public static string UserRolesPermissionInfoHeader {
            get {
                return ResourceManager.GetString("UserRolesPermissionInfoHeader", b);
            }
        }
        
        public static string UserRolesRemotelyUnlockFeatureWarningTooltip {
            get {
                return ResourceManager.GetString("UserRolesRemotelyUnlockFeatureWarningTooltip", b);
            }
        }
        
        public static string UserRolesRemotelyUnlockFeatureWarningTooltipPlural {
            get {
                return ResourceManager.GetString("UserRolesRemotelyUnlockFeatureWarningTooltipPlural", b);
            }
        }
        
        public static string UserRolesRemotelyUnlockSingleFeatureWarningTooltip {
            get {
                return ResourceManager.GetString("UserRolesRemotelyUnlockSingleFeatureWarningTooltip", b);
            }
        }
        
        public static string Users {
            get {
                return ResourceManager.GetString("Users", b);
            }
        }
        
        public static string ValidityPeriod {
            get {
                return ResourceManager.GetString("ValidityPeriod", b);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", b);
            }
        }
        
        public static string Wed {
            get {
                return ResourceManager.GetString("Wed", b);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", b);
            }
        }
        
        public static string Connected {
            get {
                return ResourceManager.GetString("Connected", b);
            }
        }
        
        public static string NotConnected {
            get {
                return ResourceManager.GetString("NotConnected", b);
            }
        }
    }
}
