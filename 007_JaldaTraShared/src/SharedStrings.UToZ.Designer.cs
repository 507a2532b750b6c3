namespace JaldaTra.Shared {
    using System;
    
    
    public partial class SharedStrings {
        
        public static string UpdatingLockGroup {
            get {
                return ResourceManager.GetString("UpdatingLockGroup", resourceCulture);
            }
        }
        
        public static string UpdatingLockGroups {
            get {
                return ResourceManager.GetString("UpdatingLockGroups", resourceCulture);
            }
        }
        
        public static string UpdatingUserRole {
            get {
                return ResourceManager.GetString("UpdatingUserRole", resourceCulture);
            }
        }
        
        public static string UpdatingUserRoles {
            get {
                return ResourceManager.GetString("UpdatingUserRoles", resourceCulture);
            }
        }
        
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        
        public static string UserGuide {
            get {
                return ResourceManager.GetString("UserGuide", resourceCulture);
            }
        }
        
        public static string UserRight_ManagePremises {
            get {
                return ResourceManager.GetString("UserRight_ManagePremises", resourceCulture);
            }
        }
        
        public static string UserRight_ManageProgrammingKeys {
            get {
                return ResourceManager.GetString("UserRight_ManageProgrammingKeys", resourceCulture);
            }
        }
        
        public static string UserRight_ManageRoles {
            get {
                return ResourceManager.GetString("UserRight_ManageRoles", resourceCulture);
            }
        }
        
        public static string UserRight_ManageUsers {
            get {
                return ResourceManager.GetString("UserRight_ManageUsers", resourceCulture);
            }
        }
        
        public static string UserRight_ViewAllAuditTrails {
            get {
                return ResourceManager.GetString("UserRight_ViewAllAuditTrails", resourceCulture);
            }
        }
        
        public static string UserRight_ViewAllLogs {
            get {
                return ResourceManager.GetString("UserRight_ViewAllLogs", resourceCulture);
            }
        }
        
        public static string UserRight_ViewAuditTrail {
            get {
                return ResourceManager.GetString("UserRight_ViewAuditTrail", resourceCulture);
            }
        }
        
        public static string UserRight_ViewLog {
            get {
                return ResourceManager.GetString("UserRight_ViewLog", resourceCulture);
            }
        }
        
        public static string UserRights {
            get {
                return ResourceManager.GetString("UserRights", resourceCulture);
            }
        }
        
        public static string UserRightsWithCount {
            get {
                return ResourceManager.GetString("UserRightsWithCount", resourceCulture);
            }
        }
        
        public static string UserRole {
            get {
                return ResourceManager.GetString("UserRole", resourceCulture);
            }
        }
        
        public static string UserRolePermissionProgramLocksForTheRole {
            get {
                return ResourceManager.GetString("UserRolePermissionProgramLocksForTheRole", resourceCulture);
            }
        }
        
        public static string UserRolePermissionReadAuditTrailsForTheRole {
            get {
                return ResourceManager.GetString("UserRolePermissionReadAuditTrailsForTheRole", resourceCulture);
            }
        }
        
        public static string UserRoles {
            get {
                return ResourceManager.GetString("UserRoles", resourceCulture);
            }
        }
        
        public static string UserRolesPermissionInfoHeader {
            get {
                return ResourceManager.GetString("UserRolesPermissionInfoHeader", resourceCulture);
            }
        }
        
        public static string UserRolesRemotelyUnlockFeatureWarningTooltip {
            get {
                return ResourceManager.GetString("UserRolesRemotelyUnlockFeatureWarningTooltip", resourceCulture);
            }
        }
        
        public static string UserRolesRemotelyUnlockFeatureWarningTooltipPlural {
            get {
                return ResourceManager.GetString("UserRolesRemotelyUnlockFeatureWarningTooltipPlural", resourceCulture);
            }
        }
        
        public static string UserRolesRemotelyUnlockSingleFeatureWarningTooltip {
            get {
                return ResourceManager.GetString("UserRolesRemotelyUnlockSingleFeatureWarningTooltip", resourceCulture);
            }
        }
        
        public static string Users {
            get {
                return ResourceManager.GetString("Users", resourceCulture);
            }
        }
        
        public static string ValidityPeriod {
            get {
                return ResourceManager.GetString("ValidityPeriod", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string Wed {
            get {
                return ResourceManager.GetString("Wed", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static string Connected {
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }
        
        public static string NotConnected {
            get {
                return ResourceManager.GetString("NotConnected", resourceCulture);
            }
        }
    }
}
