namespace JaldaTra.Shared {
    public partial class SharedStrings {
        
        public static string NoLocks {
            get {
                return ResourceManager.GetString("NoLocks", resourceCulture);
            }
        }
        
        public static string NoName {
            get {
                return ResourceManager.GetString("NoName", resourceCulture);
            }
        }
        
        public static string NoPremises {
            get {
                return ResourceManager.GetString("NoPremises", resourceCulture);
            }
        }
        
        public static string NoProgrammingKeysGridDataText {
            get {
                return ResourceManager.GetString("NoProgrammingKeysGridDataText", resourceCulture);
            }
        }
        
        public static string NoRoles {
            get {
                return ResourceManager.GetString("NoRoles", resourceCulture);
            }
        }
        
        public static string NoTimeZone {
            get {
                return ResourceManager.GetString("NoTimeZone", resourceCulture);
            }
        }
        
        public static string NoUserRolesGridDataText {
            get {
                return ResourceManager.GetString("NoUserRolesGridDataText", resourceCulture);
            }
        }
        
        public static string NoUsersGridDataText {
            get {
                return ResourceManager.GetString("NoUsersGridDataText", resourceCulture);
            }
        }
        
        public static string NoUsersMatchingSearchCriteria {
            get {
                return ResourceManager.GetString("NoUsersMatchingSearchCriteria", resourceCulture);
            }
        }
        
        public static string OnlineDeviceProductCode_HotSpotN510_100 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_HotSpotN510_100", resourceCulture);
            }
        }
        
        public static string OnlineDeviceProductCode_HotSpotN510_110 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_HotSpotN510_110", resourceCulture);
            }
        }
        
        public static string OnlineDeviceProductCode_HotSpotN510_200 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_HotSpotN510_200", resourceCulture);
            }
        }
        
        public static string OnlineDeviceProductCode_HotSpotN510_220 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_HotSpotN510_220", resourceCulture);
            }
        }
        
        public static string OnlineDeviceProductCode_N500 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N500", resourceCulture);
            }
        }
        
        public static string OnlineDeviceProductCode_N501 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N501", resourceCulture);
            }
        }
        
        public static string OnlineDeviceProductCode_N502 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N502", resourceCulture);
            }
        }
        
        public static string OnlineDeviceProductCode_N504 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N504", resourceCulture);
            }
        }
        
        public static string OnlineDeviceProductCode_N505 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N505", resourceCulture);
            }
        }
        
        public static string OnlineDeviceProductCode_N506 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N506", resourceCulture);
            }
        }
        
        public static string OnlineDeviceProductCode_N507 {
            get {
                return ResourceManager.GetString("OnlineDeviceProductCode_N507", resourceCulture);
            }
        }
        
        public static string OnlineModule {
            get {
                return ResourceManager.GetString("OnlineModule", resourceCulture);
            }
        }
        
        public static string OpenUserGuide {
            get {
                return ResourceManager.GetString("OpenUserGuide", resourceCulture);
            }
        }
        
        public static string PartiallyDone {
            get {
                return ResourceManager.GetString("PartiallyDone", resourceCulture);
            }
        }
        
        public static string Permission {
            get {
                return ResourceManager.GetString("Permission", resourceCulture);
            }
        }
        
        public static string Permissions {
            get {
                return ResourceManager.GetString("Permissions", resourceCulture);
            }
        }
        
        public static string Permissions_ChangeDeviceMobile {
            get {
                return ResourceManager.GetString("Permissions_ChangeDeviceMobile", resourceCulture);
            }
        }
        
        public static string Permissions_LockProgrammingMobile {
            get {
                return ResourceManager.GetString("Permissions_LockProgrammingMobile", resourceCulture);
            }
        }
        
        public static string PhoneKey {
            get {
                return ResourceManager.GetString("PhoneKey", resourceCulture);
            }
        }
        
        public static string PhoneKeyRole {
            get {
                return ResourceManager.GetString("PhoneKeyRole", resourceCulture);
            }
        }
        
        public static string PhoneKeyRoles {
            get {
                return ResourceManager.GetString("PhoneKeyRoles", resourceCulture);
            }
        }
        
        public static string PhoneKeys {
            get {
                return ResourceManager.GetString("PhoneKeys", resourceCulture);
            }
        }
        
        public static string PhoneNumber {
            get {
                return ResourceManager.GetString("PhoneNumber", resourceCulture);
            }
        }
        
        public static string PinningModeNone {
            get {
                return ResourceManager.GetString("PinningModeNone", resourceCulture);
            }
        }
        
        public static string PlacementCode {
            get {
                return ResourceManager.GetString("PlacementCode", resourceCulture);
            }
        }
        
        public static string PreferredDnsServer {
            get {
                return ResourceManager.GetString("PreferredDnsServer", resourceCulture);
            }
        }
        
        public static string PremiseLinks {
            get {
                return ResourceManager.GetString("PremiseLinks", resourceCulture);
            }
        }
        
        public static string Premises {
            get {
                return ResourceManager.GetString("Premises", resourceCulture);
            }
        }
        
        public static string PremisesColon {
            get {
                return ResourceManager.GetString("PremisesColon", resourceCulture);
            }
        }
        
        public static string PremisesType {
            get {
                return ResourceManager.GetString("PremisesType", resourceCulture);
            }
        }
        
        public static string PremisesWithCount {
            get {
                return ResourceManager.GetString("PremisesWithCount", resourceCulture);
            }
        }
        
        public static string PremisesWithCountSingle {
            get {
                return ResourceManager.GetString("PremisesWithCountSingle", resourceCulture);
            }
        }
        
        public static string PremiseTypes {
            get {
                return ResourceManager.GetString("PremiseTypes", resourceCulture);
            }
        }
    }
}
