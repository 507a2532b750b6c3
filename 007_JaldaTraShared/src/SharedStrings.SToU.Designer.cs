namespace JaldaTra.Shared {
    
    public partial class SharedStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to Show details.
        /// </summary>
        public static string ShowDetails {
            get {
                return ResourceManager.GetString("ShowDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show instructions.
        /// </summary>
        public static string ShowInstructions {
            get {
                return ResourceManager.GetString("ShowInstructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skip.
        /// </summary>
        public static string Skip {
            get {
                return ResourceManager.GetString("Skip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipped.
        /// </summary>
        public static string Skipped {
            get {
                return ResourceManager.GetString("Skipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date of last software update.
        /// </summary>
        public static string SoftwareUpdateTime {
            get {
                return ResourceManager.GetString("SoftwareUpdateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software version.
        /// </summary>
        public static string SoftwareVersion {
            get {
                return ResourceManager.GetString("SoftwareVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software version:.
        /// </summary>
        public static string SoftwareVersionColon {
            get {
                return ResourceManager.GetString("SoftwareVersionColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source.
        /// </summary>
        public static string Source {
            get {
                return ResourceManager.GetString("Source", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sources.
        /// </summary>
        public static string Sources {
            get {
                return ResourceManager.GetString("Sources", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fetch sources from connected key.
        /// </summary>
        public static string SourcesOnKey {
            get {
                return ResourceManager.GetString("SourcesOnKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authentication against Single Sign On (SSO) failed..
        /// </summary>
        public static string SSOAuthenticationFailed {
            get {
                return ResourceManager.GetString("SSOAuthenticationFailed", resourceCulture);
            }
        }
        
        public static string SSO_Unexpected_Response_Format {
            get {
                return ResourceManager.GetString("SSO_Unexpected_Response_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Static IP address.
        /// </summary>
        public static string StaticIpAddress {
            get {
                return ResourceManager.GetString("StaticIpAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status:.
        /// </summary>
        public static string StatusColon {
            get {
                return ResourceManager.GetString("StatusColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sun.
        /// </summary>
        public static string Sun {
            get {
                return ResourceManager.GetString("Sun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tags.
        /// </summary>
        public static string Tags {
            get {
                return ResourceManager.GetString("Tags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed at:.
        /// </summary>
        public static string TaskFailedAtText {
            get {
                return ResourceManager.GetString("TaskFailedAtText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thu.
        /// </summary>
        public static string Thu {
            get {
                return ResourceManager.GetString("Thu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time zone.
        /// </summary>
        public static string TimeZone {
            get {
                return ResourceManager.GetString("TimeZone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time zone:.
        /// </summary>
        public static string TimeZoneColon {
            get {
                return ResourceManager.GetString("TimeZoneColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Too many items is selected for query parameters.
        /// </summary>
        public static string TooManyItemsSelectedForQueryParameters {
            get {
                return ResourceManager.GetString("TooManyItemsSelectedForQueryParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transferring to programming key.
        /// </summary>
        public static string TransferringToProgrammingKey {
            get {
                return ResourceManager.GetString("TransferringToProgrammingKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer to programming key.
        /// </summary>
        public static string TransferToProgrammingKeyAction {
            get {
                return ResourceManager.GetString("TransferToProgrammingKeyAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tue.
        /// </summary>
        public static string Tue {
            get {
                return ResourceManager.GetString("Tue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type:.
        /// </summary>
        public static string TypeColon {
            get {
                return ResourceManager.GetString("TypeColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Types.
        /// </summary>
        public static string Types {
            get {
                return ResourceManager.GetString("Types", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unblock.
        /// </summary>
        public static string Unblock {
            get {
                return ResourceManager.GetString("Unblock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unblocking key fob.
        /// </summary>
        public static string UnblockingKeyFob {
            get {
                return ResourceManager.GetString("UnblockingKeyFob", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unblock K5 key.
        /// </summary>
        public static string UnblockK5Key {
            get {
                return ResourceManager.GetString("UnblockK5Key", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unblock K5 keys.
        /// </summary>
        public static string UnblockK5Keys {
            get {
                return ResourceManager.GetString("UnblockK5Keys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unblock key fob.
        /// </summary>
        public static string UnblockKeyFob {
            get {
                return ResourceManager.GetString("UnblockKeyFob", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unblock key fobs.
        /// </summary>
        public static string UnblockKeyFobs {
            get {
                return ResourceManager.GetString("UnblockKeyFobs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo.
        /// </summary>
        public static string Undo {
            get {
                return ResourceManager.GetString("Undo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlock duration.
        /// </summary>
        public static string UnlockDuration {
            get {
                return ResourceManager.GetString("UnlockDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlock remotely feature.
        /// </summary>
        public static string UnlockRemotelyFeatureTitle {
            get {
                return ResourceManager.GetString("UnlockRemotelyFeatureTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update blocklist groups of connected key.
        /// </summary>
        public static string UpdateBlocklistGroups {
            get {
                return ResourceManager.GetString("UpdateBlocklistGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update premises of connected key.
        /// </summary>
        public static string UpdatePremises {
            get {
                return ResourceManager.GetString("UpdatePremises", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update private premises of connected key.
        /// </summary>
        public static string UpdatePrivatePremises {
            get {
                return ResourceManager.GetString("UpdatePrivatePremises", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating devices.
        /// </summary>
        public static string UpdatingDevices {
            get {
                return ResourceManager.GetString("UpdatingDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating key blocking group devices.
        /// </summary>
        public static string UpdatingKeyBlockingGroupDevices {
            get {
                return ResourceManager.GetString("UpdatingKeyBlockingGroupDevices", resourceCulture);
            }
        }
    }
}
