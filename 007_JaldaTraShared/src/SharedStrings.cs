/*
 * Serves display text as read-only static properties, one per resource key. Each getter passes a
 * string literal equal to its own property name, together with the shared resourceCulture field,
 * to ResourceManager.GetString and returns the result unchanged. No property holds state of its
 * own. The language of every returned string is therefore governed by resourceCulture alone.
 * Callers read properties in any order, and nothing here formats, trims or combines the text.
 */
namespace JaldaTra.Shared {
    public partial class SharedStrings {
        
        public static string AuditTrails {
            get {
                // The lookup runs on every read and the getter keeps nothing, so changing
                // resourceCulture alters what the next read of any property returns.
                return ResourceManager.GetString("AuditTrails", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is its own resource entry, not AuditTrails passed through ToUpper. The capitalised
        /// form comes from each culture's resource text and may differ from AuditTrails in more
        /// than letter case.
        /// </summary>
        public static string AuditTrailsUppercase {
            get {
                return ResourceManager.GetString("AuditTrailsUppercase", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is matched as the whole literal, prefix and underscore included. Renaming the
        /// property with a refactoring tool leaves this string unchanged, but editing the literal
        /// needs a resource entry with exactly the new name.
        /// </summary>
        public static string AwsError_NullRefreshToken {
            get {
                return ResourceManager.GetString("AwsError_NullRefreshToken", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same shape as the entry above: a sibling key under the same prefix, looked up
        /// independently, with no link between the two in code.
        /// </summary>
        public static string AwsError_TokenRefreshFailed {
            get {
                return ResourceManager.GetString("AwsError_TokenRefreshFailed", resourceCulture);
            }
        }
        
        public static string BasicInformation {
            get {
                return ResourceManager.GetString("BasicInformation", resourceCulture);
            }
        }
        
        public static string Block {
            get {
                return ResourceManager.GetString("Block", resourceCulture);
            }
        }
        
        public static string BlocklistNotSet {
            get {
                return ResourceManager.GetString("BlocklistNotSet", resourceCulture);
            }
        }
        
        public static string Change {
            get {
                return ResourceManager.GetString("Change", resourceCulture);
            }
        }
        
        public static string ChangesPlanned {
            get {
                return ResourceManager.GetString("ChangesPlanned", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        /// <summary>
        /// This and the next four Clearing entries are five unrelated keys. Nothing here maps a
        /// clearing state to one of them, so the caller picks which text to show.
        /// </summary>
        public static string ClearingFailed {
            get {
                return ResourceManager.GetString("ClearingFailed", resourceCulture);
            }
        }
        
        public static string ClearingIncomplete {
            get {
                return ResourceManager.GetString("ClearingIncomplete", resourceCulture);
            }
        }
        
        public static string ClearingPending {
            get {
                return ResourceManager.GetString("ClearingPending", resourceCulture);
            }
        }
        
        public static string ClearingPlanned {
            get {
                return ResourceManager.GetString("ClearingPlanned", resourceCulture);
            }
        }
        
        public static string ClearingPrepared {
            get {
                return ResourceManager.GetString("ClearingPrepared", resourceCulture);
            }
        }
        
        /// <summary>
        /// The singular and plural forms (this and ClearingProgrammingKeys) are stored as separate
        /// keys rather than built by adding a suffix. Which one fits a given count is decided by
        /// the caller.
        /// </summary>
        public static string ClearingProgrammingKey {
            get {
                return ResourceManager.GetString("ClearingProgrammingKey", resourceCulture);
            }
        }
        
        public static string ClearingProgrammingKeys {
            get {
                return ResourceManager.GetString("ClearingProgrammingKeys", resourceCulture);
            }
        }
        
        public static string CollectAuditTrails {
            get {
                return ResourceManager.GetString("CollectAuditTrails", resourceCulture);
            }
        }
        
        public static string Company {
            get {
                return ResourceManager.GetString("Company", resourceCulture);
            }
        }
        
        public static string CreateKey {
            get {
                return ResourceManager.GetString("CreateKey", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plural counterpart of CreateKey, kept as its own resource so each culture can word the
        /// plural freely.
        /// </summary>
        public static string CreateKeys {
            get {
                return ResourceManager.GetString("CreateKeys", resourceCulture);
            }
        }
        
        public static string CreatePrivatePremises {
            get {
                return ResourceManager.GetString("CreatePrivatePremises", resourceCulture);
            }
        }
        
        public static string CylinderExtension {
            get {
                return ResourceManager.GetString("CylinderExtension", resourceCulture);
            }
        }
        
        public static string DateAndTime {
            get {
                return ResourceManager.GetString("DateAndTime", resourceCulture);
            }
        }
        
        public static string DefaultGateway {
            get {
                return ResourceManager.GetString("DefaultGateway", resourceCulture);
            }
        }
        
        public static string DeleteContextMenu {
            get {
                return ResourceManager.GetString("DeleteContextMenu", resourceCulture);
            }
        }
        
        public static string DeletePremiseLinks {
            get {
                return ResourceManager.GetString("DeletePremiseLinks", resourceCulture);
            }
        }
        
        public static string DeletePremises {
            get {
                return ResourceManager.GetString("DeletePremises", resourceCulture);
            }
        }
        
        public static string DeletePrivatePremises {
            get {
                return ResourceManager.GetString("DeletePrivatePremises", resourceCulture);
            }
        }
        
        public static string DeleteRelationsContextMenu {
            get {
                return ResourceManager.GetString("DeleteRelationsContextMenu", resourceCulture);
            }
        }
        
        public static string DeletingKeyBlockingGroups {
            get {
                return ResourceManager.GetString("DeletingKeyBlockingGroups", resourceCulture);
            }
        }
        
        public static string DeletingLockGroup {
            get {
                return ResourceManager.GetString("DeletingLockGroup", resourceCulture);
            }
        }
        
        /// <summary>
        /// Plural counterpart of DeletingLockGroup; as with DeletingUserRole and DeletingUserRoles
        /// below, the choice between forms is left to the code that reads them.
        /// </summary>
        public static string DeletingLockGroups {
            get {
                return ResourceManager.GetString("DeletingLockGroups", resourceCulture);
            }
        }
        
        public static string DeletingUserRole {
            get {
                return ResourceManager.GetString("DeletingUserRole", resourceCulture);
            }
        }
        
        public static string DeletingUserRoles {
            get {
                return ResourceManager.GetString("DeletingUserRoles", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string Device {
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }
        
        public static string DeviceProgrammed {
            get {
                return ResourceManager.GetString("DeviceProgrammed", resourceCulture);
            }
        }
        
        public static string Devices {
            get {
                return ResourceManager.GetString("Devices", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned as stored, with no count inserted here. Any placeholder in the text stays in
        /// place until a caller fills it, for example with string.Format and the number of devices.
        /// </summary>
        public static string DevicesWithCount {
            get {
                return ResourceManager.GetString("DevicesWithCount", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key differs from DevicesWithCount by one letter, so a typo in either literal
        /// silently reads the other entry's neighbour or no entry at all. Members run in
        /// alphabetical order ignoring case, which puts this after DevicesWithCount; the order has
        /// no effect on behaviour.
        /// </summary>
        public static string DeviceWithCount {
            get {
                return ResourceManager.GetString("DeviceWithCount", resourceCulture);
            }
        }
        
        public static string DiagnosticLogs {
            get {
                return ResourceManager.GetString("DiagnosticLogs", resourceCulture);
            }
        }
        
        /// <summary>
        /// A new entry follows the same pattern: a static getter whose key literal matches a
        /// resource name. Its position among the others does not matter to lookup.
        /// </summary>
        public static string Dismiss {
            get {
                return ResourceManager.GetString("Dismiss", resourceCulture);
            }
        }
    }
}
