namespace JaldaTra.Shared {
    public partial class SharedStrings {
        
        /// <summary>
        /// Each property passes its own name as the lookup key, so renaming a property needs the
        /// string literal or the resource entry changed with it. ResourceManager.GetString returns
        /// null when the key is absent from the resources it searches, so a missing entry reaches
        /// callers as null rather than as an exception.
        /// </summary>
        public static string AuditTrails {
            get {
                return ResourceManager.GetString("AuditTrails", b);
            }
        }
        
        /// <summary>
        /// The uppercase form is its own resource entry rather than being derived from AuditTrails
        /// in code, so each translation sets its own casing.
        /// </summary>
        public static string AuditTrailsUppercase {
            get {
                return ResourceManager.GetString("AuditTrailsUppercase", b);
            }
        }
        
        /// <summary>
        /// The underscore and prefix are part of the key and must match the resource entry exactly.
        /// </summary>
        public static string AwsError_NullRefreshToken {
            get {
                return ResourceManager.GetString("AwsError_NullRefreshToken", b);
            }
        }
        
        public static string AwsError_TokenRefreshFailed {
            get {
                return ResourceManager.GetString("AwsError_TokenRefreshFailed", b);
            }
        }
        
        public static string BasicInformation {
            get {
                return ResourceManager.GetString("BasicInformation", b);
            }
        }
        
        public static string Block {
            get {
                return ResourceManager.GetString("Block", b);
            }
        }
        
        public static string BlocklistNotSet {
            get {
                return ResourceManager.GetString("BlocklistNotSet", b);
            }
        }
        
        public static string Change {
            get {
                return ResourceManager.GetString("Change", b);
            }
        }
        
        public static string ChangesPlanned {
            get {
                return ResourceManager.GetString("ChangesPlanned", b);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", b);
            }
        }
        
        public static string ClearingFailed {
            get {
                return ResourceManager.GetString("ClearingFailed", b);
            }
        }
        
        public static string ClearingIncomplete {
            get {
                return ResourceManager.GetString("ClearingIncomplete", b);
            }
        }
        
        public static string ClearingPending {
            get {
                return ResourceManager.GetString("ClearingPending", b);
            }
        }
        
        public static string ClearingPlanned {
            get {
                return ResourceManager.GetString("ClearingPlanned", b);
            }
        }
        
        public static string ClearingPrepared {
            get {
                return ResourceManager.GetString("ClearingPrepared", b);
            }
        }
        
        public static string ClearingProgrammingKey {
            get {
                return ResourceManager.GetString("ClearingProgrammingKey", b);
            }
        }
        
        public static string ClearingProgrammingKeys {
            get {
                return ResourceManager.GetString("ClearingProgrammingKeys", b);
            }
        }
        
        public static string CollectAuditTrails {
            get {
                return ResourceManager.GetString("CollectAuditTrails", b);
            }
        }
        
        public static string Company {
            get {
                return ResourceManager.GetString("Company", b);
            }
        }
        
        /// <summary>
        /// Singular and plural wordings are separate entries, so each language can phrase both
        /// forms independently.
        /// </summary>
        public static string CreateKey {
            get {
                return ResourceManager.GetString("CreateKey", b);
            }
        }
        
        public static string CreateKeys {
            get {
                return ResourceManager.GetString("CreateKeys", b);
            }
        }
        
        public static string CreatePrivatePremises {
            get {
                return ResourceManager.GetString("CreatePrivatePremises", b);
            }
        }
        
        public static string CylinderExtension {
            get {
                return ResourceManager.GetString("CylinderExtension", b);
            }
        }
        
        public static string DateAndTime {
            get {
                return ResourceManager.GetString("DateAndTime", b);
            }
        }
        
        public static string DefaultGateway {
            get {
                return ResourceManager.GetString("DefaultGateway", b);
            }
        }
        
        public static string DeleteContextMenu {
            get {
                return ResourceManager.GetString("DeleteContextMenu", b);
            }
        }
        
        public static string DeletePremiseLinks {
            get {
                return ResourceManager.GetString("DeletePremiseLinks", b);
            }
        }
        
        public static string DeletePremises {
            get {
                return ResourceManager.GetString("DeletePremises", b);
            }
        }
        
        public static string DeletePrivatePremises {
            get {
                return ResourceManager.GetString("DeletePrivatePremises", b);
            }
        }
        
        public static string DeleteRelationsContextMenu {
            get {
                return ResourceManager.GetString("DeleteRelationsContextMenu", b);
            }
        }
        
        public static string DeletingKeyBlockingGroups {
            get {
                return ResourceManager.GetString("DeletingKeyBlockingGroups", b);
            }
        }
        
        public static string DeletingLockGroup {
            get {
                return ResourceManager.GetString("DeletingLockGroup", b);
            }
        }
        
        public static string DeletingLockGroups {
            get {
                return ResourceManager.GetString("DeletingLockGroups", b);
            }
        }
        
        public static string DeletingUserRole {
            get {
                return ResourceManager.GetString("DeletingUserRole", b);
            }
        }
        
        public static string DeletingUserRoles {
            get {
                return ResourceManager.GetString("DeletingUserRoles", b);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", b);
            }
        }
        
        public static string Device {
            get {
                return ResourceManager.GetString("Device", b);
            }
        }
        
        public static string DeviceProgrammed {
            get {
                return ResourceManager.GetString("DeviceProgrammed", b);
            }
        }
        
        public static string Devices {
            get {
                return ResourceManager.GetString("Devices", b);
            }
        }
        
        /// <summary>
        /// No count is taken here, so choosing between this entry and DeviceWithCount is left to
        /// the caller.
        /// </summary>
        public static string DevicesWithCount {
            get {
                return ResourceManager.GetString("DevicesWithCount", b);
            }
        }
        
        public static string DeviceWithCount {
            get {
                return ResourceManager.GetString("DeviceWithCount", b);
            }
        }
        
        public static string DiagnosticLogs {
            get {
                return ResourceManager.GetString("DiagnosticLogs", b);
            }
        }
        
        public static string Dismiss {
            get {
                return ResourceManager.GetString("Dismiss", b);
            }
        }
    }
}
