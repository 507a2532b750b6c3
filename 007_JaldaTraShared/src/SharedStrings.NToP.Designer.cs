namespace JaldaTra.Shared {
    public partial class SharedStrings {
        
        public static string NoLocks {
            get {
                return ResourceManager.GetString("NoLocks", b);
            }
        }
        
        public static string NoName {
            get {
                return ResourceManager.GetString("NoName", b);
            }
        }
        
        public static string NoPremises {
            get {
                return ResourceManager.GetString("NoPremises", b);
            }
        }
        
        public static string NoProgrammingKeysGridDataText {
            get {
                return ResourceManager.GetString("NoProgrammingKeysGridDataText", b);
            }
        }
        
        public static string NoRoles {
            get {
                return ResourceManager.GetString("NoRoles", b);
            }
        }
        
        public static string NoTimeZone {
            get {
                return ResourceManager.GetString("NoTimeZone", b);
            }
        }
        
        public static string NoUserRolesGridDataText {
            get {
                return ResourceManager.GetString("NoUserRolesGridDataText", b);
            }
        }
        
        public static string NoUsersGridDataText {
            get {
                return ResourceManager.GetString("NoUsersGridDataText", b);
            }
        }
        
        public static string NoUsersMatchingSearchCriteria {
            get {
                return ResourceManager.GetString("NoUsersMatchingSearchCriteria", b);
            }
        }
        
        public static string OnlineDeviceProductCode_HotSpotN510_100 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_HotSpotN510_100", b);
            }
        }
        
        public static string OnlineDeviceProductCode_HotSpotN510_110 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_HotSpotN510_110", b);
            }
        }
        
        public static string OnlineDeviceProductCode_HotSpotN510_200 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_HotSpotN510_200", b);
            }
        }
        
        public static string OnlineDeviceProductCode_HotSpotN510_220 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_HotSpotN510_220", b);
            }
        }
        
        public static string OnlineDeviceProductCode_N500 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N500", b);
            }
        }
        
        public static string OnlineDeviceProductCode_N501 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N501", b);
            }
        }
        
        public static string OnlineDeviceProductCode_N502 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N502", b);
            }
        }
        
        public static string OnlineDeviceProductCode_N504 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N504", b);
            }
        }
        
        public static string OnlineDeviceProductCode_N505 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N505", b);
            }
        }
        
        public static string OnlineDeviceProductCode_N506 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N506", b);
            }
        }
        
        public static string OnlineDeviceProductCode_N507 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N507", b);
            }
        }
        
        public static string OnlineModule {
            get {
                return ResourceManager.GetString("OnlineModule", b);
            }
        }
        
        public static string OpenUserGuide {
            get {
                return ResourceManager.GetString("OpenUserGuide", b);
            }
        }
        
        public static string PartiallyDone {
            get {
                return ResourceManager.GetString("PartiallyDone", b);
            }
        }
        
        public static string Permission {
            get {
                return ResourceManager.GetString("Permission", b);
            }
        }
        
        public static string Permissions {
            get {
                return ResourceManager.GetString("Permissions", b);
            }
        }
        
        public static string Permissions_ChangeDeviceMobile {
            get {
                return ResourceManager.GetString("Permissions_ChangeDeviceMobile", b);
            }
        }
        
        public static string Permissions_LockProgrammingMobile {
            get {
                return ResourceManager.GetString("Permissions_LockProgrammingMobile", b);
            }
        }
        
        public static string PhoneKey {
            get {
                return ResourceManager.GetString("PhoneKey", b);
            }
        }
        
        public static string PhoneKeyRole {
            get {
                return ResourceManager.GetString("PhoneKeyRole", b);
            }
        }
        
        public static string PhoneKeyRoles {
            get {
                return ResourceManager.GetString("PhoneKeyRoles", b);
            }
        }
        
        public static string PhoneKeys {
            get {
                return ResourceManager.GetString("PhoneKeys", b);
            }
        }
        
        public static string PhoneNumber {
            get {
                return ResourceManager.GetString("PhoneNumber", b);
            }
        }
        
        public static string PinningModeNone {
            get {
                return ResourceManager.GetString("PinningModeNone", b);
            }
        }
        
        public static string PlacementCode {
            get {
                return ResourceManager.GetString("PlacementCode", b);
            }
        }
        
        public static string PreferredDnsServer {
            get {
                return ResourceManager.GetString("PreferredDnsServer", b);
            }
        }
        
        public static string PremiseLinks {
            get {
                return ResourceManager.GetString("PremiseLinks", b);
            }
        }
        
        public static string Premises {
            get {
                return ResourceManager.GetString("Premises", b);
            }
        }
        
        public static string PremisesColon {
            get {
                return ResourceManager.GetString("PremisesColon", b);
            }
        }
        
        public static string PremisesType {
            get {
                return ResourceManager.GetString("PremisesType", b);
            }
        }
        
        public static string PremisesWithCount {
            get {
                return ResourceManager.GetString("PremisesWithCount", b);
            }
        }
        
        public static string PremisesWithCountSingle {
            get {
                return ResourceManager.GetString("PremisesWithCountSingle", b);
            }
        }
        
        public static string PremiseTypes {
            get {
                return ResourceManager.GetString("PremiseTypes", b);
            }
        }
    }
}
