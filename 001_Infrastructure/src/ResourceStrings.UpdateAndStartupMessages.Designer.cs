internal partial class ResourceStrings {
    
    internal static string NoUpdatesAvailable {
        get {
            return ResourceManager.GetString("NoUpdatesAvailable", resourceCulture);
        }
    }

    internal static string DeviceCharacteristicNotFound {
        get {
            return ResourceManager.GetString("DeviceCharacteristicNotFound", resourceCulture);
        }
    }

    internal static string DeviceServiceNotFound {
        get {
            return ResourceManager.GetString("DeviceServiceNotFound", resourceCulture);
        }
    }

    internal static string ProgressCheckingForUpdates {
        get {
            return ResourceManager.GetString("ProgressCheckingForUpdates", resourceCulture);
        }
    }

    internal static string ProgressDownloadingUpdatePackage {
        get {
            return ResourceManager.GetString("ProgressDownloadingUpdatePackage", resourceCulture);
        }
    }

    internal static string LoginRequestFailed {
        get {
            return ResourceManager.GetString("LoginRequestFailed", resourceCulture);
        }
    }

    internal static string WindowPositionDetectionUnavailable {
        get {
            return ResourceManager.GetString("WindowPositionDetectionUnavailable", resourceCulture);
        }
    }

    internal static string FailedToStartSpProcess {
        get {
            return ResourceManager.GetString("FailedToStartSpProcess", resourceCulture);
        }
    }

    internal static string GameUpdateInProgress {
        get {
            return ResourceManager.GetString("GameUpdateInProgress", resourceCulture);
        }
    }

    internal static string UpdateAlreadyInProgress {
        get {
            return ResourceManager.GetString("UpdateAlreadyInProgress", resourceCulture);
        }
    }

    internal static string AccessTokenReadFailed {
        get {
            return ResourceManager.GetString("AccessTokenReadFailed", resourceCulture);
        }
    }

    internal static string GameCodePathNotFound {
        get {
            return ResourceManager.GetString("GameCodePathNotFound", resourceCulture);
        }
    }

    internal static string GameCodeFileNotFound {
        get {
            return ResourceManager.GetString("GameCodeFileNotFound", resourceCulture);
        }
    }

    internal static string AccessTokenReadFailedWithError {
        get {
            return ResourceManager.GetString("AccessTokenReadFailedWithError", resourceCulture);
        }
    }

    internal static string UpdatePackageFileInUse {
        get {
            return ResourceManager.GetString("UpdatePackageFileInUse", resourceCulture);
        }
    }

    internal static string PageLoadFailed {
        get {
            return ResourceManager.GetString("PageLoadFailed", resourceCulture);
        }
    }

    internal static string UpdatePackageApplyFailed {
        get {
            return ResourceManager.GetString("UpdatePackageApplyFailed", resourceCulture);
        }
    }

    internal static string PrereqVersionCheckFailure {
        get {
            return ResourceManager.GetString("PrereqVersionCheckFailure", resourceCulture);
        }
    }

    internal static string PrereqInstallFailure {
        get {
            return ResourceManager.GetString("PrereqInstallFailure", resourceCulture);
        }
    }

    internal static string BackupFolderMissingEs {
        get {
            return ResourceManager.GetString("BackupFolderMissingEs", resourceCulture);
        }
    }

    internal static string BackupFolderMissingFr {
        get {
            return ResourceManager.GetString("BackupFolderMissingFr", resourceCulture);
        }
    }

    internal static string UpdatePackageBackupFailed {
        get {
            return ResourceManager.GetString("UpdatePackageBackupFailed", resourceCulture);
        }
    }

    internal static string BackupFolderMissingIt {
        get {
            return ResourceManager.GetString("BackupFolderMissingIt", resourceCulture);
        }
    }

    internal static string GameCodePathNotFoundWithBasePath {
        get {
            return ResourceManager.GetString("GameCodePathNotFoundWithBasePath", resourceCulture);
        }
    }

    internal static string SpProcessExitedImmediately {
        get {
            return ResourceManager.GetString("SpProcessExitedImmediately", resourceCulture);
        }
    }

    internal static string ApplicationIdMissing {
        get {
            return ResourceManager.GetString("ApplicationIdMissing", resourceCulture);
        }
    }

    internal static string GameCodeNotFoundError {
        get {
            return ResourceManager.GetString("GameCodeNotFoundError", resourceCulture);
        }
    }

    internal static string ConfigApplicationIdMissing {
        get {
            return ResourceManager.GetString("ConfigApplicationIdMissing", resourceCulture);
        }
    }

    internal static string UpdateFailedWithReason {
        get {
            return ResourceManager.GetString("UpdateFailedWithReason", resourceCulture);
        }
    }

    internal static string UpdateFailedCodeEs {
        get {
            return ResourceManager.GetString("UpdateFailedCodeEs", resourceCulture);
        }
    }
}
