namespace JaldaTra.Presentation
{
    /// <summary>
    /// Every readonly field is set once by the static constructor and is never recomputed.
    /// LanguageName is different: it reads the current culture on each call.
    /// </summary>
    public static class UserInterfaceConstants
    {
        /// <summary>
        /// MainDialog key name used with MaterialDialog host component to show MainDialog.
        /// </summary>
        public static readonly string MainDialog;
        /// <summary>
        /// WizardDialog key name used with MaterialDialog host component to show WizardDialog.
        /// </summary>
        public static readonly string WizardDialog;
        /// <summary>
        /// PropertiesDialog key name used with MaterialDialog host component to show PropertiesDialog.
        /// </summary>
        public static readonly string PropertiesDialog;
        /// <summary>
        /// LoginDialog key name used with MaterialDialog host component to show LoginDialog.
        /// </summary>
        public static readonly string LoginDialog;
        /// <summary>
        /// Font family name.
        /// </summary>
        public static readonly string FontFamilyName;
        /// <summary>
        /// Default textbox width.
        /// </summary>
        public static readonly int DefaultTextBoxWidth;
        /// <summary>
        /// Indicates whether the current culture uses 24-hour time format.
        /// </summary>
        public static readonly bool Use24HourClock;
        /// <summary>
        /// Supported online module series.
        /// </summary>
        public static readonly string[] SupportedOnlineModules;
        /// <summary>
        /// Default unlock duration in seconds for online lock.
        /// </summary>
        public static readonly int DefaultUnlockDurationForOnlineLockInSeconds;
        /// <summary>
        /// Default data binding delay.
        /// </summary>
        public static readonly int DefaultBindingDelay;
        /// <summary>
        /// Default snackbar duration in seconds.
        /// </summary>
        public static readonly int DefaultSnackbarDuration;
        /// <summary>
        /// SnackbarDuration TimeSpan.
        /// </summary>
        public static readonly System.TimeSpan DefaultSnackbarDurationTimeSpan;
        /// <summary>
        /// Maximum allowed length for password.
        /// </summary>
        public static readonly int MaximumPasswordLength;
        /// <summary>
        /// Default amount of items to be loaded on audit trails page.
        /// </summary>
        public static readonly int DefaultAuditTrailsItemLimit;
        /// <summary>
        /// Minimum key fob count allowed by system.
        /// </summary>
        public static readonly int MinimumKeyFobCount;
        /// <summary>
        /// Default maximum length for text input.
        /// </summary>
        public static readonly int DefaultMaximumTextInputLength;
        /// <summary>
        /// The standard length of serial numbers used in this application.
        /// </summary>
        public static readonly int MaximumLengthForSerialNumber;
        /// <summary>
        /// Default width for a vertical scroll bar. Can be used to avoid content being overlapped by a vertical scroll bar.
        /// </summary>
        public static readonly int DefaultScrollBarWidth;
        /// <summary>
        /// Default amount of items in a grid per single page.
        /// </summary>
        public static readonly int DefaultGridPageSize;
        /// <summary>
        /// Tool tip show delay in milliseconds.
        /// </summary>
        public static readonly int ToolTipInitialShowDelay;
        /// <summary>
        /// Corner radius for a window content border.
        /// </summary>
        public static readonly double DefaultDialogHostWindowCornerRadius;
        /// <summary>
        /// Uniform resource identifier scheme name for command line.
        /// </summary>
        public static readonly string UriSchemeCommand;
        /// <summary>
        /// Lists available options for the items per page option on the tables.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyCollection<int> ItemsPerPageOptions;
        /// <summary>
        /// URL address for the Create premises help topic.
        /// </summary>
        public static readonly string PremisesWizardUserGuide;
        /// <summary>
        /// URL address for the Create private premises help topic.
        /// </summary>
        public static readonly string PrivatePremisesWizardUserGuide;
        /// <summary>
        /// URL address for the front page help topic.
        /// </summary>
        public static readonly string FrontPageUserGuide;
        /// <summary>
        /// URL address for the Premises help topic.
        /// </summary>
        public static readonly string PremisesUserGuide;
        /// <summary>
        /// URL address for the Locks help topic.
        /// </summary>
        public static readonly string LocksUserGuide;
        /// <summary>
        /// URL address for the Online Devices help topic.
        /// </summary>
        public static readonly string OnlineDevicesUserGuide;
        /// <summary>
        /// URL address for the User roles help topic.
        /// </summary>
        public static readonly string UserRolesUserGuide;
        /// <summary>
        /// URL address for the Administrator roles help topic.
        /// </summary>
        public static readonly string AdministratorRolesUserGuide;
        /// <summary>
        /// URL address for the Users help topic.
        /// </summary>
        public static readonly string UsersUserGuide;
        /// <summary>
        /// URL address for the Lock groups help topic.
        /// </summary>
        public static readonly string LockGroupsUserGuide;
        /// <summary>
        /// URL address for the Audit trails help topic.
        /// </summary>
        public static readonly string AuditTrailsUserGuide;
        /// <summary>
        /// URL address for the Programming keys help topic.
        /// </summary>
        public static readonly string ProgrammingKeysUserGuide;
        /// <summary>
        /// URL address for the Blocked keys help topic.
        /// </summary>
        public static readonly string BlockedKeysUserGuide;
        /// <summary>
        /// URL address for the Manage devices help topic.
        /// </summary>
        public static readonly string DevicesWizardUserGuide;
        /// <summary>
        /// URL address for the Manage Key blocking groups help topic.
        /// </summary>
        public static readonly string ManagerKeyBlockingGroupsWizard;
        /// <summary>
        /// URL address for the Program devices help topic.
        /// </summary>
        public static readonly string ProgramDevicesWizardUserGuide;
        /// <summary>
        /// URL address for the User - Choose user wizard page help topic.
        /// </summary>
        public static readonly string UserAddWizardUserGuide;
        /// <summary>
        /// URL address for the User - Edit users wizard page help topic.
        /// </summary>
        public static readonly string UserEditWizardUserGuide;
        /// <summary>
        /// URL address for the Manage Lock group help topic.
        /// </summary>
        public static readonly string LockGroupsWizardUserGuide;
        /// <summary>
        /// URL address for the Manage User roles help topic.
        /// </summary>
        public static readonly string UserRolesWizardUserGuide;
        /// <summary>
        /// URL address for the Manage Administrator roles help topic.
        /// </summary>
        public static readonly string AdministratorRolesWizardUserGuide;
        /// <summary>
        /// URL address for the Manage Programming keys help topic.
        /// </summary>
        public static readonly string ProgrammingKeysWizardUserGuide;
        /// <summary>
        /// URL address for the Acceptable Use Policy website.
        /// </summary>
        public static readonly string AcceptableUsePolicy;
        /// <summary>
        /// URL address for the user guide website.
        /// </summary>
        public static readonly string UserGuide;
        /// <summary>
        /// URL address for the programming key driver installation instructions.
        /// </summary>
        public static readonly string ProgrammingKeyDriverInstallation;
        /// <summary>
        /// Snackbar text for an error that has no message of its own to show.
        /// </summary>
        public static readonly string UnexpectedErrorMessage;
        /// <summary>
        /// Gets the name of the current language.
        /// </summary>
        public static string LanguageName { get => System.Globalization.CultureInfo.CurrentCulture.Name; }
        /// <summary>
        /// Runs once, before the first access to any member of this class. If anything here throws,
        /// every later access to the class throws TypeInitializationException. Assignment order
        /// matters wherever one value is derived from another.
        /// </summary>
        static UserInterfaceConstants()
        {
            // Dialog hosts are found by this exact string, and the match is case-sensitive. Each
            // value must stay equal to the identifier the host declares, so renaming only one side
            // breaks the lookup.
            MainDialog = "MainDialog";
            WizardDialog = "WizardDialog";
            PropertiesDialog = "PropertiesDialog";
            LoginDialog = "LoginDialog";
            FontFamilyName = "Roboto";
            DefaultTextBoxWidth = 311;
            // Captured once, from the culture that is current on first access to this class. A
            // later culture change does not update it, unlike LanguageName. The check looks only
            // at the first character of the short time pattern and is case-sensitive. "HH:mm"
            // gives true and "h:mm tt" gives false. A pattern that puts another token before the
            // hour, such as "tt h:mm", also gives false.
            Use24HourClock = System
                .Globalization
                .CultureInfo
                .CurrentCulture
                .DateTimeFormat
                .ShortTimePattern
                .StartsWith("H", System.StringComparison.InvariantCulture);
            SupportedOnlineModules = new string[] { "N501", "N502" };
            DefaultUnlockDurationForOnlineLockInSeconds = 3;
            DefaultBindingDelay = 500;
            DefaultSnackbarDuration = 7;
            // Must stay after the assignment of DefaultSnackbarDuration. Read any earlier inside
            // this constructor, that field is still 0, which would give a zero-length span. With
            // the value 7 the span is 00:00:07.
            DefaultSnackbarDurationTimeSpan = System.TimeSpan.FromSeconds(DefaultSnackbarDuration);
            // The password limit of 256 and the general text input limit of 255 are separate
            // values. Changing one does not change the other.
            MaximumPasswordLength = 256;
            DefaultAuditTrailsItemLimit = 100;
            MinimumKeyFobCount = 1;
            DefaultMaximumTextInputLength = 255;
            MaximumLengthForSerialNumber = 9;
            DefaultScrollBarWidth = 17;
            DefaultGridPageSize = 50;
            ToolTipInitialShowDelay = 100;
            DefaultDialogHostWindowCornerRadius = 28;
            UriSchemeCommand = "authenticate";
            // The options are in ascending order. DefaultGridPageSize (50) is one of them.
            ItemsPerPageOptions = new System.Collections.Generic.List<int>() { 25, 50, 100 };
            // Every help-topic link from here down, except AcceptableUsePolicy, starts with the
            // same root as UserGuide and ends with a slash. If the guide moves, all of these links
            // have to change together.
            PremisesWizardUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/premises/manage-premises/";
            PrivatePremisesWizardUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/private-premises/manage-private-premises/";
            FrontPageUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/deployment/deploy-customer-system/";
            PremisesUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/premises/";
            LocksUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/locks/";
            OnlineDevicesUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/locks/online-devices/";
            UserRolesUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/roles/user-roles/";
            AdministratorRolesUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/roles/administrator-roles/";
            UsersUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/users/";
            LockGroupsUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/lock-groups/";
            AuditTrailsUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/audit-trails/";
            ProgrammingKeysUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/programming-keys/";
            BlockedKeysUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/blocked-keys/";
            DevicesWizardUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/locks/manage-devices/";
            ManagerKeyBlockingGroupsWizard = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/key-blocking-groups/manage-key-blocking-groups/";
            ProgramDevicesWizardUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/locks/program-devices/";
            UserAddWizardUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/users/add-users/";
            UserEditWizardUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/users/edit-users/";
            LockGroupsWizardUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/lock-groups/manage-lock-groups/";
            UserRolesWizardUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/roles/user-roles/manage-user-roles/";
            AdministratorRolesWizardUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/roles/administrator-roles/manage-administrator-roles/";
            ProgrammingKeysWizardUserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/administration/programming-keys/manage-programming-keys/";
            // This is the only link outside the user-guide root, so changes to that root do not
            // affect it.
            AcceptableUsePolicy = "https://www.lockvendor.example/Doc/v1/AUP.htm";
            UserGuide = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/";
            ProgrammingKeyDriverInstallation = "https://support.lockvendor.example/en/manager/5-series-plus/user-guide/getting-started/download-and-install-programming-key-driver/";
            UnexpectedErrorMessage = "An unexpected error occurred.";
        }
    }
}
