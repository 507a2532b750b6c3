namespace dalbeNia.wpf.IxneZo.UserRoles {
    using System;

    
    /// <summary>
    ///   En silverklass med sträng med stöd för flera språk, etc.
    /// </summary>
    // Den här klassen har skapats automatiskt av StronglyTypedResourceBuilder
    // -klassen via ett verktyg som ResGen eller Visual Studio.
    // För att lägga till eller ta bort ett medlem, redigera filen .ResX och kör sedan ResGen
    // med alternativet /str, eller skapa om ditt VS-projekt.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class UserRoleStrings {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;

        [global::System.NonSerializedAttribute()]
        internal string tag;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UserRoleStrings() {
        }
        
        /// <summary>
        ///   Visa den cachade ResourceManager-instans som används av den här klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dalbeNia.wpf.IxneZo.UserRoles.UserRoleStrings", typeof(UserRoleStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Åsidosätter den aktuella trådens egenskap CurrentUICulture för alla
        ///   resursuppslagningar med hjälp av den starkt beskrivna resursklassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Lägg till användarroller&quot;.
        /// </summary>
        public static string AddUserRoles {
            get {
                return ResourceManager.GetString("AddUserRoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Åtkomstpunktsgrupp&quot;.
        /// </summary>
        public static string ManageUserRole_AccessPointFromGroup {
            get {
                return ResourceManager.GetString("ManageUserRole_AccessPointFromGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Tillgängliga åtkomstpunkter&quot;.
        /// </summary>
        public static string ManageUserRole_AccessPoints_AvailableHeader {
            get {
                return ResourceManager.GetString("ManageUserRole_AccessPoints_AvailableHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Valda åtkomstpunkter&quot;.
        /// </summary>
        public static string ManageUserRole_AccessPoints_SelectedHeader {
            get {
                return ResourceManager.GetString("ManageUserRole_AccessPoints_SelectedHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Lägg till&quot;.
        /// </summary>
        public static string ManageUserRole_AccessTime_AddTimeRestriction {
            get {
                return ResourceManager.GetString("ManageUserRole_AccessTime_AddTimeRestriction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Systemet kommer att visa åtkomstpunkter som saknar åtkomsttider för de grupper som redan valts med hjälp av gruppåtkomsttider.&quot;.
        /// </summary>
        public static string ManageUserRole_AccessTimes_AccessPointGroupsAccessTimesTooltip {
            get {
                return ResourceManager.GetString("ManageUserRole_AccessTimes_AccessPointGroupsAccessTimesTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Dessa åtkomsttider kommer att läggas till i varje åtkomstpunkt för åtkomst&quot;.
        /// </summary>
        public static string ManageUserRole_AccessTimes_CommonAccessTimesTooltip {
            get {
                return ResourceManager.GetString("ManageUserRole_AccessTimes_CommonAccessTimesTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Tidsprofil&quot;.
        /// </summary>
        public static string ManageUserRole_AccessTimes_TimeProfileHeader {
            get {
                return ResourceManager.GetString("ManageUserRole_AccessTimes_TimeProfileHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Tidsbegränsningar&quot;.
        /// </summary>
        public static string ManageUserRole_AccessTimes_TimeRestrictions {
            get {
                return ResourceManager.GetString("ManageUserRole_AccessTimes_TimeRestrictions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Tidsintervall&quot;.
        /// </summary>
        public static string ManageUserRole_TimeRange {
            get {
                return ResourceManager.GetString("ManageUserRole_TimeRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Tidsintervall inom tidsintervall&quot;.
        /// </summary>
        public static string ManageUserRole_TimeRangeIntervals {
            get {
                return ResourceManager.GetString("ManageUserRole_TimeRangeIntervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Tidsintervall med tidsintervall&quot;.
        /// </summary>
        public static string ManageUserRole_TimeRangeWithIntervals {
            get {
                return ResourceManager.GetString("ManageUserRole_TimeRangeWithIntervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Hantera användarroller&quot;.
        /// </summary>
        public static string ManageUserRoles {
            get {
                return ResourceManager.GetString("ManageUserRoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Tillgängliga åtkomstpunkter finns endast om gruppen värde har valts som Inte begränsad.&quot;.
        /// </summary>
        public static string ManageUserRoles_AccessPoints_GroupComboBox_Help {
            get {
                return ResourceManager.GetString("ManageUserRoles_AccessPoints_GroupComboBox_Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;En viss användarroll gäller för en grupp åtkomstpunkter eller för separata åtkomstpunkter. Du kan också välja tidsintervall som definierar när se valda åtkomstpunkter kan registrera åtkomster. För åtkomstpunkterna som du har valt kan du definiera användarens fjärrmanöverbehörigheter för upplåsning.&quot;.
        /// </summary>
        public static string ManageUserRolesWizard_Description {
            get {
                return ResourceManager.GetString("ManageUserRolesWizard_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Ny användarroll&quot;.
        /// </summary>
        public static string NewUserRole {
            get {
                return ResourceManager.GetString("NewUserRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Ej begränsad&quot;.
        /// </summary>
        public static string NotRestricted {
            get {
                return ResourceManager.GetString("NotRestricted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Fjärrupplåsning:&quot;.
        /// </summary>
        public static string RemoteUnlock {
            get {
                return ResourceManager.GetString("RemoteUnlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Rollen tillåter upplåsning av flera lås på distans.&quot;.
        /// </summary>
        public static string TheRoleAllowsUnlockingMultipleLocksRemotely {
            get {
                return ResourceManager.GetString("TheRoleAllowsUnlockingMultipleLocksRemotely", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Rollen tillåter upplåsning av flera lås på distans. Uppmärksamhet! Den här rollen är inte godkänd för central distansupplåsning i ilearn 7.2. Konfigurera rollen med Windows Forms App IxneZo-konfiguration. Klicka på Nästa för redigering med Windows Forms App.&quot;.
        /// </summary>
        public static string TheRoleAllowsUnlockingMultipleLocksRemotelyWithWarning {
            get {
                return ResourceManager.GetString("TheRoleAllowsUnlockingMultipleLocksRemotelyWithWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Rollen tillåter upplåsning av ett lås på distans.&quot;.
        /// </summary>
        public static string TheRoleAllowsUnlockingOneLockRemotely {
            get {
                return ResourceManager.GetString("TheRoleAllowsUnlockingOneLockRemotely", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Rollen tillåter upplåsning av ett lås på distans. Uppmärksamhet! Den här rollen är inte godkänd för central distansupplåsning i IxneZo-användarportalen. Konfigurera rollen med Windows Forms App IxneZo-konfigurationsprogram. Klicka på Nästa för redigering med Windows Forms App.&quot;.
        /// </summary>
        public static string TheRoleAllowsUnlockingOneLockRemotelyWithWarning {
            get {
                return ResourceManager.GetString("TheRoleAllowsUnlockingOneLockRemotelyWithWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Åtkomstpunktsspecifik&quot;.
        /// </summary>
        public static string TimeRestrictions_AccessPointSpecific {
            get {
                return ResourceManager.GetString("TimeRestrictions_AccessPointSpecific", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Vanlig&quot;.
        /// </summary>
        public static string TimeRestrictions_Common {
            get {
                return ResourceManager.GetString("TimeRestrictions_Common", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Vanliga&quot;.
        /// </summary>
        public static string UserRights_Common {
            get {
                return ResourceManager.GetString("UserRights_Common", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Alla åtkomstpunktsgrupper&quot;.
        /// </summary>
        public static string UserRolesTimeRestrictionsAllAccessPointGroupsMenuHeader {
            get {
                return ResourceManager.GetString("UserRolesTimeRestrictionsAllAccessPointGroupsMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Minst två tidsbegränsningar överlappar varandra vad gäller datumåtkomstintervaller. Endast en tidsbegränsning kan gälla för varje datum.&quot;.
        /// </summary>
        public static string UserRolesTimeRestrictionsInvalidDatesMultipleRows {
            get {
                return ResourceManager.GetString("UserRolesTimeRestrictionsInvalidDatesMultipleRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Åtkomstdatumintervallet undantar det aktuella datumet. Ange ett giltigt datumintervall eller ange tiden i intervallet Från och till.&quot;.
        /// </summary>
        public static string UserRolesTimeRestrictionsInvalidDatesOneRow {
            get {
                return ResourceManager.GetString("UserRolesTimeRestrictionsInvalidDatesOneRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Tidsbegränsningens hålltid är för lång. Hålltiden får inte överstiga åtkomsttiden.&quot;.
        /// </summary>
        public static string UserRolesTimeRestrictionsInvalidDuration {
            get {
                return ResourceManager.GetString("UserRolesTimeRestrictionsInvalidDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar &quot;Ja&quot;.
        /// </summary>
        public static string UserRolesTimeRestrictionsYes {
            get {
                return ResourceManager.GetString("UserRolesTimeRestrictionsYes", resourceCulture);
            }
        }
    }
}
