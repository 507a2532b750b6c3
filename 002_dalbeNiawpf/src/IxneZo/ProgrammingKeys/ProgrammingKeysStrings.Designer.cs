namespace dalbeNia.wpf.IxneZo.ProgrammingKeys {
    using System.Reflection;
    
    /// <summary>
    ///   En resurskasse med strongt typifierade strängar och så vidare.
    /// </summary>
    // Den här klassen har genererats automatiskt av StronglyTypedResourceBuilder
    // med klassen StronglyTypedResourceBuilder
    // -klass via ett verktyg som Verktyget ResGen eller Visual Studio.
    // Om du vill lägga till eller ta bort en medlem ska du redigera .ResX-filen och sedan köra ResGen
    // med alternativet /str eller starta om Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ProgrammingKeysStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ProgrammingKeysStrings() {
        }
        
        /// <summary>
        /// Returnerar den ResourceManager-instans i cache som används av den här klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dalbeNia.wpf.IxneZo.ProgrammingKeys.ProgrammingKeysStrings", typeof(ProgrammingKeysStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Åsidosätter den aktuella trådens CurrentUICulture-egenskap för alla
        ///   resurshanteringsuppslagningar som använder den här strongt skrivna resursklassen.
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
        ///   Letar upp en lokaliserad sträng som liknar Avbruten.
        /// </summary>
        public static string Aborted {
            get {
                return ResourceManager.GetString("Aborted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Radering misslyckades,  klicka för att försöka igen.
        /// </summary>
        public static string ClearingFailedProceedToRetry {
            get {
                return ResourceManager.GetString("ClearingFailedProceedToRetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Nytt försök skjutakes upp..
        /// </summary>
        public static string ClearingFailedRetryPostponed {
            get {
                return ResourceManager.GetString("ClearingFailedRetryPostponed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Rengör programmeringsnyckeln nu. .
        /// </summary>
        public static string ClearingProgrammingKey {
            get {
                return ResourceManager.GetString("ClearingProgrammingKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Tom programmeringsnyckel. Sätt i den tomma programmeringsnyckeln som ska anslutas, .
        /// </summary>
        public static string ConnectEmptyProgrammingKey {
            get {
                return ResourceManager.GetString("ConnectEmptyProgrammingKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Anslut &apos;{0}&apos; till låssystemet. .
        /// </summary>
        public static string ConnectProgrammingKey {
            get {
                return ResourceManager.GetString("ConnectProgrammingKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Programmerad programmeringsnyckel. Sätt i den programmerade programmeringsnyckeln som ska kopplas bort, .
        /// </summary>
        public static string DisconnectProgrammedProgrammingKey {
            get {
                return ResourceManager.GetString("DisconnectProgrammedProgrammingKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Ändra informationen för nyckeln och klicka på Acceptera för att registrera ändringarna. .
        /// </summary>
        public static string EditingKeyInformation {
            get {
                return ResourceManager.GetString("EditingKeyInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar En tom programmeringsnyckel krävs.
        /// </summary>
        public static string EmptyFirstProgrammingKeyRequired {
            get {
                return ResourceManager.GetString("EmptyFirstProgrammingKeyRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Tom programmeringsnyckel &apos;{0}&apos; är ansluten.
        /// </summary>
        public static string EmptyProgrammingKeyConnected {
            get {
                return ResourceManager.GetString("EmptyProgrammingKeyConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Tom programmeringsnyckel &apos;{0}&apos; frånkopplad.
        /// </summary>
        public static string EmptyProgrammingKeyDisconnected {
            get {
                return ResourceManager.GetString("EmptyProgrammingKeyDisconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Tom programmeringsnyckel upptäcktes, koppla loss den.
        /// </summary>
        public static string EmptyProgrammingKeyFound {
            get {
                return ResourceManager.GetString("EmptyProgrammingKeyFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Tom programmeringsnyckel borttagen under programmering, .
        /// </summary>
        public static string EmptyProgrammingKeyRemovedDuringProgramming {
            get {
                return ResourceManager.GetString("EmptyProgrammingKeyRemovedDuringProgramming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar En tom programmeringsnyckel krävs.
        /// </summary>
        public static string EmptyProgrammingKeyRequired {
            get {
                return ResourceManager.GetString("EmptyProgrammingKeyRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Se till att programmeringsnyckeln är korrekt ansluten och klicka på Försök igen..
        /// </summary>
        public static string EnsureProgrammingKeyProperlyConnected {
            get {
                return ResourceManager.GetString("EnsureProgrammingKeyProperlyConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar En felaktig programmeringsnyckel upptäcktes, koppla loss den.
        /// </summary>
        public static string IncorrectProgrammingKeyFound {
            get {
                return ResourceManager.GetString("IncorrectProgrammingKeyFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Nyckelinformationen har redigerats.
        /// </summary>
        public static string KeyInformationEdited {
            get {
                return ResourceManager.GetString("KeyInformationEdited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Programmeringsnyckel.
        /// </summary>
        public static string ManageProgrammingKey_Label {
            get {
                return ResourceManager.GetString("ManageProgrammingKey_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Hantera programmeringsnycklar.
        /// </summary>
        public static string ManageProgrammingKeys {
            get {
                return ResourceManager.GetString("ManageProgrammingKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Med den här assistenten kan du hantera programmeringsnycklar i låssystemet..
        /// </summary>
        public static string ManageProgrammingKeysWizard_Description {
            get {
                return ResourceManager.GetString("ManageProgrammingKeysWizard_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Ny programmeringsnyckel.
        /// </summary>
        public static string NewProgrammingKey {
            get {
                return ResourceManager.GetString("NewProgrammingKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Den anslutna programmeringsnyckeln stöder inte redigering av nyckelegenskaper. Firmwareversionen är inte tillräckligt ny..
        /// </summary>
        public static string OutdatedFirmwareVersion {
            get {
                return ResourceManager.GetString("OutdatedFirmwareVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Placera en tom programmeringsnyckel i läsenheten..
        /// </summary>
        public static string PlaceEmptyProgrammingKey {
            get {
                return ResourceManager.GetString("PlaceEmptyProgrammingKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Placera en programmeringsnyckel i läsenheten..
        /// </summary>
        public static string PlaceProgrammingKey {
            get {
                return ResourceManager.GetString("PlaceProgrammingKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Radering misslyckades, klicka för att försöka igen.
        /// </summary>
        public static string ProgrammingFailedProceedToRetry {
            get {
                return ResourceManager.GetString("ProgrammingFailedProceedToRetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Nytt försök skjutakes upp.
        /// </summary>
        public static string ProgrammingFailedRetryPostponed {
            get {
                return ResourceManager.GetString("ProgrammingFailedRetryPostponed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Programmeringsnyckeln &apos;{0}&apos; är ansluten..
        /// </summary>
        public static string ProgrammingKeyConnected {
            get {
                return ResourceManager.GetString("ProgrammingKeyConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Använd rätt format för programmeringsnyckelns etikett: 4 hex-värden åtskilda genom ett bindestreck, t.ex. 1234-0102-0005-0011.
        /// </summary>
        public static string ProgrammingKeyLabeL_UseValidFormat {
            get {
                return ResourceManager.GetString("ProgrammingKeyLabeL_UseValidFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Programmeringsnyckeln &apos;{0}&apos; är placerad..
        /// </summary>
        public static string ProgrammingKeyPlaced {
            get {
                return ResourceManager.GetString("ProgrammingKeyPlaced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Hårdvaruversion.
        /// </summary>
        public static string ProgrammingKeyProperties_HardwareVersion {
            get {
                return ResourceManager.GetString("ProgrammingKeyProperties_HardwareVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Otillgänglig administratör.
        /// </summary>
        public static string ProgrammingKeyProperties_InaccessibleAdministrator {
            get {
                return ResourceManager.GetString("ProgrammingKeyProperties_InaccessibleAdministrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Otillgängliga administratörer.
        /// </summary>
        public static string ProgrammingKeyProperties_InaccessibleAdministrators {
            get {
                return ResourceManager.GetString("ProgrammingKeyProperties_InaccessibleAdministrators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Egenskaper för programmeringsnyckel.
        /// </summary>
        public static string ProgrammingKeyProperties_PropertiesProgrammingKey {
            get {
                return ResourceManager.GetString("ProgrammingKeyProperties_PropertiesProgrammingKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Tillstånd.
        /// </summary>
        public static string ProgrammingKeyProperties_State {
            get {
                return ResourceManager.GetString("ProgrammingKeyProperties_State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Programmeringsnyckeln med etiketten &apos;{0}&apos; togs bort under programmeringen, koppla loss programmeringsnyckeln..
        /// </summary>
        public static string ProgrammingKeyRemovedDuringProgramming {
            get {
                return ResourceManager.GetString("ProgrammingKeyRemovedDuringProgramming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Programmeringsnycklar.
        /// </summary>
        public static string ProgrammingKeys {
            get {
                return ResourceManager.GetString("ProgrammingKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Spärrad.
        /// </summary>
        public static string ProgrammingKeysGridColumnBlocked {
            get {
                return ResourceManager.GetString("ProgrammingKeysGridColumnBlocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Öppna egenskaper för vald nyckel.
        /// </summary>
        public static string ProgrammingKeysPage_OpenProperties {
            get {
                return ResourceManager.GetString("ProgrammingKeysPage_OpenProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Administratörer.
        /// </summary>
        public static string ProgrammingKeysPage_ProgrammingKeyAdministrator {
            get {
                return ResourceManager.GetString("ProgrammingKeysPage_ProgrammingKeyAdministrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Administratörer.
        /// </summary>
        public static string ProgrammingKeysPage_ProgrammingKeyAdministrators {
            get {
                return ResourceManager.GetString("ProgrammingKeysPage_ProgrammingKeyAdministrators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Rensad.
        /// </summary>
        public static string ProgrammingKeyState_Cleared {
            get {
                return ResourceManager.GetString("ProgrammingKeyState_Cleared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Skapad.
        /// </summary>
        public static string ProgrammingKeyState_Created {
            get {
                return ResourceManager.GetString("ProgrammingKeyState_Created", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Programmering påbörjad.
        /// </summary>
        public static string ProgrammingKeyState_ProgrammingStarted {
            get {
                return ResourceManager.GetString("ProgrammingKeyState_ProgrammingStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Ta bort rensad programmeringsnyckel?.
        /// </summary>
        public static string RemoveClearedProgrammingKey {
            get {
                return ResourceManager.GetString("RemoveClearedProgrammingKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Ta bort programmerad programmeringsnyckel?.
        /// </summary>
        public static string RemoveProgrammedProgrammingKey {
            get {
                return ResourceManager.GetString("RemoveProgrammedProgrammingKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Administratör krävs.
        /// </summary>
        public static string RequiredAdministrator {
            get {
                return ResourceManager.GetString("RequiredAdministrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Begränsad synlighet.
        /// </summary>
        public static string RestrictedVisibility {
            get {
                return ResourceManager.GetString("RestrictedVisibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Den anslutna programmeringsnyckelns synlighet är begränsad till {0} administratör oavsett om andra administratörer existerar..
        /// </summary>
        public static string RestrictedVisibilityProgrammingKeyAdministrators {
            get {
                return ResourceManager.GetString("RestrictedVisibilityProgrammingKeyAdministrators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Den anslutna programmeringsnyckelns firmwareversion stöder inte redigering av nyckelegenskaper. Firmwareversionen är inte tillräckligt ny..
        /// </summary>
        public static string SlaveOutdatedFirmwareVersion {
            get {
                return ResourceManager.GetString("SlaveOutdatedFirmwareVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Den anslutna programmeringsnyckelns synlighet är begränsad till {0} administratör.
        /// </summary>
        public static string VisibleAdminCountRestrictedVisibility {
            get {
                return ResourceManager.GetString("VisibleAdminCountRestrictedVisibility", resourceCulture);
            }
        }
    }
}
