namespace JaldaTra.Shared {
    public partial class SharedStrings {
        
        public static string PrepairingProgramming {
            get {
                return ResourceManager.GetString("PrepairingProgramming", b);
            }
        }
        
        public static string PrepareFeedbackText {
            get {
                return ResourceManager.GetString("PrepareFeedbackText", b);
            }
        }
        
        public static string PrivatePremise {
            get {
                return ResourceManager.GetString("PrivatePremise", b);
            }
        }
        
        public static string PrivatePremises {
            get {
                return ResourceManager.GetString("PrivatePremises", b);
            }
        }
        
        public static string ProductCode {
            get {
                return ResourceManager.GetString("ProductCode", b);
            }
        }
        
        public static string ProductCodeRequired {
            get {
                return ResourceManager.GetString("ProductCodeRequired", b);
            }
        }
        
        public static string ProgramDevicesAction {
            get {
                return ResourceManager.GetString("ProgramDevicesAction", b);
            }
        }
        
        public static string ProgramDevicesOTAAction {
            get {
                return ResourceManager.GetString("ProgramDevicesOTAAction", b);
            }
        }
        
        public static string ProgramFeedbackText {
            get {
                return ResourceManager.GetString("ProgramFeedbackText", b);
            }
        }
        
        public static string ProgramK5Key {
            get {
                return ResourceManager.GetString("ProgramK5Key", b);
            }
        }
        
        public static string ProgramKey {
            get {
                return ResourceManager.GetString("ProgramKey", b);
            }
        }
        
        public static string ProgramKeyFob {
            get {
                return ResourceManager.GetString("ProgramKeyFob", b);
            }
        }
        
        public static string ProgramKeyFobOta {
            get {
                return ResourceManager.GetString("ProgramKeyFobOta", b);
            }
        }
        
        public static string ProgramKeyFobs {
            get {
                return ResourceManager.GetString("ProgramKeyFobs", b);
            }
        }
        
        public static string ProgramKeyFobsOta {
            get {
                return ResourceManager.GetString("ProgramKeyFobsOta", b);
            }
        }
        
        public static string ProgramKeyOta {
            get {
                return ResourceManager.GetString("ProgramKeyOta", b);
            }
        }
        
        public static string Programmed {
            get {
                return ResourceManager.GetString("Programmed", b);
            }
        }
        
        public static string ProgrammingException {
            get {
                return ResourceManager.GetString("ProgrammingException", b);
            }
        }
        
        public static string ProgrammingException_InvalidLockConnected {
            get {
                return ResourceManager.GetString("ProgrammingException_InvalidLockConnected", b);
            }
        }
        
        public static string ProgrammingException_LockNotConnected {
            get {
                return ResourceManager.GetString("ProgrammingException_LockNotConnected", b);
            }
        }
        
        public static string ProgrammingException_ProgrammingPacketCreationFailed {
            get {
                return ResourceManager.GetString("ProgrammingException_ProgrammingPacketCreationFailed", b);
            }
        }
        
        public static string ProgrammingFailed {
            get {
                return ResourceManager.GetString("ProgrammingFailed", b);
            }
        }
        
        public static string ProgrammingIncomplete {
            get {
                return ResourceManager.GetString("ProgrammingIncomplete", b);
            }
        }
        
        public static string ProgrammingKeyDisconnected {
            get {
                return ResourceManager.GetString("ProgrammingKeyDisconnected", b);
            }
        }
        
        public static string ProgrammingKeyDriversInstallToProceed {
            get {
                return ResourceManager.GetString("ProgrammingKeyDriversInstallToProceed", b);
            }
        }
        
        public static string ProgrammingKeyNotAttachedToConnectedProgrammingKey {
            get {
                return ResourceManager.GetString("ProgrammingKeyNotAttachedToConnectedProgrammingKey", b);
            }
        }
        
        public static string ProgrammingKeys {
            get {
                return ResourceManager.GetString("ProgrammingKeys", b);
            }
        }
        
        public static string ProgrammingLocks {
            get {
                return ResourceManager.GetString("ProgrammingLocks", b);
            }
        }
        
        public static string ProgrammingPending {
            get {
                return ResourceManager.GetString("ProgrammingPending", b);
            }
        }
        
        public static string ProgrammingPrepared {
            get {
                return ResourceManager.GetString("ProgrammingPrepared", b);
            }
        }
        
        public static string ProgrammingProgrammingKey {
            get {
                return ResourceManager.GetString("ProgrammingProgrammingKey", b);
            }
        }
        
        public static string ProgrammingProgrammingKeys {
            get {
                return ResourceManager.GetString("ProgrammingProgrammingKeys", b);
            }
        }
        
        public static string ProgrammingSkipped {
            get {
                return ResourceManager.GetString("ProgrammingSkipped", b);
            }
        }
        
        public static string PublicKey {
            get {
                return ResourceManager.GetString("PublicKey", b);
            }
        }
        
        public static string PublicKeyAndDomainCheck {
            get {
                return ResourceManager.GetString("PublicKeyAndDomainCheck", b);
            }
        }
        
        public static string PublicKeyCheck {
            get {
                return ResourceManager.GetString("PublicKeyCheck", b);
            }
        }
        
        public static string Reader {
            get {
                return ResourceManager.GetString("Reader", b);
            }
        }
        
        public static string ReasonForLatestFailureHeader {
            get {
                return ResourceManager.GetString("ReasonForLatestFailureHeader", b);
            }
        }
        
        public static string RelayActivated {
            get {
                return ResourceManager.GetString("RelayActivated", b);
            }
        }
        
        public static string RelayDeactivated {
            get {
                return ResourceManager.GetString("RelayDeactivated", b);
            }
        }
        
        public static string RelayLock {
            get {
                return ResourceManager.GetString("RelayLock", b);
            }
        }
        
        public static string RelayLockCanBeRemotelyUnlocked {
            get {
                return ResourceManager.GetString("RelayLockCanBeRemotelyUnlocked", b);
            }
        }
    }
}
