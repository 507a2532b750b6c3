namespace JaldaTra.Shared {
    public partial class SharedStrings {
        
        public static string PrepairingProgramming {
            get {
                return ResourceManager.GetString("PrepairingProgramming", resourceCulture);
            }
        }
        
        public static string PrepareFeedbackText {
            get {
                return ResourceManager.GetString("PrepareFeedbackText", resourceCulture);
            }
        }
        
        public static string PrivatePremise {
            get {
                return ResourceManager.GetString("PrivatePremise", resourceCulture);
            }
        }
        
        public static string PrivatePremises {
            get {
                return ResourceManager.GetString("PrivatePremises", resourceCulture);
            }
        }
        
        public static string ProductCode {
            get {
                return ResourceManager.GetString("ProductCode", resourceCulture);
            }
        }
        
        public static string ProductCodeRequired {
            get {
                return ResourceManager.GetString("ProductCodeRequired", resourceCulture);
            }
        }
        
        public static string ProgramDevicesAction {
            get {
                return ResourceManager.GetString("ProgramDevicesAction", resourceCulture);
            }
        }
        
        public static string ProgramDevicesOTAAction {
            get {
                return ResourceManager.GetString("ProgramDevicesOTAAction", resourceCulture);
            }
        }
        
        public static string ProgramFeedbackText {
            get {
                return ResourceManager.GetString("ProgramFeedbackText", resourceCulture);
            }
        }
        
        public static string ProgramK5Key {
            get {
                return ResourceManager.GetString("ProgramK5Key", resourceCulture);
            }
        }
        
        public static string ProgramKey {
            get {
                return ResourceManager.GetString("ProgramKey", resourceCulture);
            }
        }
        
        public static string ProgramKeyFob {
            get {
                return ResourceManager.GetString("ProgramKeyFob", resourceCulture);
            }
        }
        
        public static string ProgramKeyFobOta {
            get {
                return ResourceManager.GetString("ProgramKeyFobOta", resourceCulture);
            }
        }
        
        public static string ProgramKeyFobs {
            get {
                return ResourceManager.GetString("ProgramKeyFobs", resourceCulture);
            }
        }
        
        public static string ProgramKeyFobsOta {
            get {
                return ResourceManager.GetString("ProgramKeyFobsOta", resourceCulture);
            }
        }
        
        public static string ProgramKeyOta {
            get {
                return ResourceManager.GetString("ProgramKeyOta", resourceCulture);
            }
        }
        
        public static string Programmed {
            get {
                return ResourceManager.GetString("Programmed", resourceCulture);
            }
        }
        
        public static string ProgrammingException {
            get {
                return ResourceManager.GetString("ProgrammingException", resourceCulture);
            }
        }
        
        public static string ProgrammingException_InvalidLockConnected {
            get {
                return ResourceManager.GetString("ProgrammingException_InvalidLockConnected", resourceCulture);
            }
        }
        
        public static string ProgrammingException_LockNotConnected {
            get {
                return ResourceManager.GetString("ProgrammingException_LockNotConnected", resourceCulture);
            }
        }
        
        public static string ProgrammingException_ProgrammingPacketCreationFailed {
            get {
                return ResourceManager.GetString("ProgrammingException_ProgrammingPacketCreationFailed", resourceCulture);
            }
        }
        
        public static string ProgrammingFailed {
            get {
                return ResourceManager.GetString("ProgrammingFailed", resourceCulture);
            }
        }
        
        public static string ProgrammingIncomplete {
            get {
                return ResourceManager.GetString("ProgrammingIncomplete", resourceCulture);
            }
        }
        
        public static string ProgrammingKeyDisconnected {
            get {
                return ResourceManager.GetString("ProgrammingKeyDisconnected", resourceCulture);
            }
        }
        
        public static string ProgrammingKeyDriversInstallToProceed {
            get {
                return ResourceManager.GetString("ProgrammingKeyDriversInstallToProceed", resourceCulture);
            }
        }
        
        public static string ProgrammingKeyNotAttachedToConnectedProgrammingKey {
            get {
                return ResourceManager.GetString("ProgrammingKeyNotAttachedToConnectedProgrammingKey", resourceCulture);
            }
        }
        
        public static string ProgrammingKeys {
            get {
                return ResourceManager.GetString("ProgrammingKeys", resourceCulture);
            }
        }
        
        public static string ProgrammingLocks {
            get {
                return ResourceManager.GetString("ProgrammingLocks", resourceCulture);
            }
        }
        
        public static string ProgrammingPending {
            get {
                return ResourceManager.GetString("ProgrammingPending", resourceCulture);
            }
        }
        
        public static string ProgrammingPrepared {
            get {
                return ResourceManager.GetString("ProgrammingPrepared", resourceCulture);
            }
        }
        
        public static string ProgrammingProgrammingKey {
            get {
                return ResourceManager.GetString("ProgrammingProgrammingKey", resourceCulture);
            }
        }
        
        public static string ProgrammingProgrammingKeys {
            get {
                return ResourceManager.GetString("ProgrammingProgrammingKeys", resourceCulture);
            }
        }
        
        public static string ProgrammingSkipped {
            get {
                return ResourceManager.GetString("ProgrammingSkipped", resourceCulture);
            }
        }
        
        public static string PublicKey {
            get {
                return ResourceManager.GetString("PublicKey", resourceCulture);
            }
        }
        
        public static string PublicKeyAndDomainCheck {
            get {
                return ResourceManager.GetString("PublicKeyAndDomainCheck", resourceCulture);
            }
        }
        
        public static string PublicKeyCheck {
            get {
                return ResourceManager.GetString("PublicKeyCheck", resourceCulture);
            }
        }
        
        public static string Reader {
            get {
                return ResourceManager.GetString("Reader", resourceCulture);
            }
        }
        
        public static string ReasonForLatestFailureHeader {
            get {
                return ResourceManager.GetString("ReasonForLatestFailureHeader", resourceCulture);
            }
        }
        
        public static string RelayActivated {
            get {
                return ResourceManager.GetString("RelayActivated", resourceCulture);
            }
        }
        
        public static string RelayDeactivated {
            get {
                return ResourceManager.GetString("RelayDeactivated", resourceCulture);
            }
        }
        
        public static string RelayLock {
            get {
                return ResourceManager.GetString("RelayLock", resourceCulture);
            }
        }
        
        public static string RelayLockCanBeRemotelyUnlocked {
            get {
                return ResourceManager.GetString("RelayLockCanBeRemotelyUnlocked", resourceCulture);
            }
        }
    }
}
