namespace JaldaTra.Shared {
    
    public partial class SharedStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to Show details.
        /// </summary>
        public static string ShowDetails {
            get {
                return ResourceManager.GetString("ShowDetails", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show instructions.
        /// </summary>
        public static string ShowInstructions {
            get {
                return ResourceManager.GetString("ShowInstructions", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skip.
        /// </summary>
        public static string Skip {
            get {
                return ResourceManager.GetString("Skip", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipped.
        /// </summary>
        public static string Skipped {
            get {
                return ResourceManager.GetString("Skipped", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date of last software update.
        /// </summary>
        public static string SoftwareUpdateTime {
            get {
                return ResourceManager.GetString("SoftwareUpdateTime", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software version.
        /// </summary>
        public static string SoftwareVersion {
            get {
                return ResourceManager.GetString("SoftwareVersion", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software version:.
        /// </summary>
        public static string SoftwareVersionColon {
            get {
                return ResourceManager.GetString("SoftwareVersionColon", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source.
        /// </summary>
        public static string Source {
            get {
                return ResourceManager.GetString("Source", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sources.
        /// </summary>
        public static string Sources {
            get {
                return ResourceManager.GetString("Sources", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fetch sources from connected key.
        /// </summary>
        public static string SourcesOnKey {
            get {
                return ResourceManager.GetString("SourcesOnKey", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authentication against Single Sign On (SSO) failed..
        /// </summary>
        public static string SSOAuthenticationFailed {
            get {
                return ResourceManager.GetString("SSOAuthenticationFailed", b);
            }
        }
        
        public static string SSO_Unexpected_Response_Format {
            get {
                return ResourceManager.GetString("SSO_Unexpected_Response_Format", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Static IP address.
        /// </summary>
        public static string StaticIpAddress {
            get {
                return ResourceManager.GetString("StaticIpAddress", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string Status {
            get {
                return ResourceManager.GetString("Status", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status:.
        /// </summary>
        public static string StatusColon {
            get {
                return ResourceManager.GetString("StatusColon", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sun.
        /// </summary>
        public static string Sun {
            get {
                return ResourceManager.GetString("Sun", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tags.
        /// </summary>
        public static string Tags {
            get {
                return ResourceManager.GetString("Tags", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed at:.
        /// </summary>
        public static string TaskFailedAtText {
            get {
                return ResourceManager.GetString("TaskFailedAtText", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thu.
        /// </summary>
        public static string Thu {
            get {
                return ResourceManager.GetString("Thu", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time zone.
        /// </summary>
        public static string TimeZone {
            get {
                return ResourceManager.GetString("TimeZone", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time zone:.
        /// </summary>
        public static string TimeZoneColon {
            get {
                return ResourceManager.GetString("TimeZoneColon", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        public static string Title {
            get {
                return ResourceManager.GetString("Title", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Too many items is selected for query parameters.
        /// </summary>
        public static string TooManyItemsSelectedForQueryParameters {
            get {
                return ResourceManager.GetString("TooManyItemsSelectedForQueryParameters", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transferring to programming key.
        /// </summary>
        public static string TransferringToProgrammingKey {
            get {
                return ResourceManager.GetString("TransferringToProgrammingKey", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer to programming key.
        /// </summary>
        public static string TransferToProgrammingKeyAction {
            get {
                return ResourceManager.GetString("TransferToProgrammingKeyAction", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tue.
        /// </summary>
        public static string Tue {
            get {
                return ResourceManager.GetString("Tue", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type:.
        /// </summary>
        public static string TypeColon {
            get {
                return ResourceManager.GetString("TypeColon", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Types.
        /// </summary>
        public static string Types {
            get {
                return ResourceManager.GetString("Types", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unblock.
        /// </summary>
        public static string Unblock {
            get {
                return ResourceManager.GetString("Unblock", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unblocking key fob.
        /// </summary>
        public static string UnblockingKeyFob {
            get {
                return ResourceManager.GetString("UnblockingKeyFob", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unblock K5 key.
        /// </summary>
        public static string UnblockK5Key {
            get {
                return ResourceManager.GetString("UnblockK5Key", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unblock K5 keys.
        /// </summary>
        public static string UnblockK5Keys {
            get {
                return ResourceManager.GetString("UnblockK5Keys", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unblock key fob.
        /// </summary>
        public static string UnblockKeyFob {
            get {
                return ResourceManager.GetString("UnblockKeyFob", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unblock key fobs.
        /// </summary>
        public static string UnblockKeyFobs {
            get {
                return ResourceManager.GetString("UnblockKeyFobs", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo.
        /// </summary>
        public static string Undo {
            get {
                return ResourceManager.GetString("Undo", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlock duration.
        /// </summary>
        public static string UnlockDuration {
            get {
                return ResourceManager.GetString("UnlockDuration", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlock remotely feature.
        /// </summary>
        public static string UnlockRemotelyFeatureTitle {
            get {
                return ResourceManager.GetString("UnlockRemotelyFeatureTitle", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update blocklist groups of connected key.
        /// </summary>
        public static string UpdateBlocklistGroups {
            get {
                return ResourceManager.GetString("UpdateBlocklistGroups", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update premises of connected key.
        /// </summary>
        public static string UpdatePremises {
            get {
                return ResourceManager.GetString("UpdatePremises", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update private premises of connected key.
        /// </summary>
        public static string UpdatePrivatePremises {
            get {
                return ResourceManager.GetString("UpdatePrivatePremises", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating devices.
        /// </summary>
        public static string UpdatingDevices {
            get {
                return ResourceManager.GetString("UpdatingDevices", b);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating key blocking group devices.
        /// </summary>
        public static string UpdatingKeyBlockingGroupDevices {
            get {
                return ResourceManager.GetString("UpdatingKeyBlockingGroupDevices", b);
            }
        }
    }
}
