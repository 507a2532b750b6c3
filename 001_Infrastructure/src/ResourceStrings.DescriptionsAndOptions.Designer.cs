/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal partial class ResourceStrings {
    
    internal static string KeyFormatDescription {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 0, "3C0P0U3GSCXTL0L9YPF2RS4A34LBBHVYD2OR4S5R56SUQYDNQU2"), resourceCulture);
        }
    }
    
    internal static string LabelPasswordDescription {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 10, "AH1F7X35I477UOD7PXL626UAPB4N04MRHINXCXSOXQ3H6ACB39AI1RXE99Z"), resourceCulture);
        }
    }
    
    internal static string PasswordDescription {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 11, "D0EEOT9A7VUVMGTM9PGHUBPLZVMPCXZ7WM8N60I05NM7087YITHFJGJ1K"), resourceCulture);
        }
    }
    
    internal static string AboutCaption {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 6, "IMVK45TKNM9XNYOWB9597CP8BVXZXUSF1YIHQQ129SUQP0NHB47VES5Y"), resourceCulture);
        }
    }
    
    internal static string AssignDeviceValidation {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 14, "EIUF57W7P5GHRF62D5D32QDCK8RRBZAWRMNCVGAOJJW5UHHYMRA"), resourceCulture);
        }
    }
    
    internal static string CertifyDescription {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 19, "2RH5MTPRODV7OF2H7LC5V0LP9HC20GBB1RD10TDH41VTRWR3ITEJ2I7ZJX5256"), resourceCulture);
        }
    }
    
    internal static string ClearRetentionVariablesDescription {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 7, "KRYAX5YGAL6K1CPUKYUMKHRHU6KGSKRWYFFUCMMIF6N8LYQ060V3XN5D6L"), resourceCulture);
        }
    }
    
    internal static string ClearLockFingerprintsDescription {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 3, "6P0SPCP4CLR698E28FRLML2CXFK18WZQDUJATCP7MZ2D3SKFPE3ALY9XGFBB"), resourceCulture);
        }
    }
    
    internal static string ClearEventBufferDescription {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 7, "ZC74Y89Z1RY7D7UG6LTZQPQJ94OUV51WYPK8PE03JLG6CRWN1DQT3C9DKPLESP"), resourceCulture);
        }
    }
    
    internal static string ClearAuditTrailDescription {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 14, "E8UQYWYUP4PGJQC1QD7BPR319OOEQKCYGK3L0WEDNV0FU7M0DPN83"), resourceCulture);
        }
    }
    
    internal static string CustomConfigurationDefaultColumn {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 8, "PWWW0DA0T3O6J9U83GVVG7010IFAADOO20WKAF29OBYPYSX5006Z80WNAFFZ1"), resourceCulture);
        }
    }
    
    internal static string CustomConfigurationDefaultTemplateColumn {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 8, "33TI0252B0ZKJX4BHXTK1UD7C2OZ1YXJO1YIXF1GJ7CGSROLYI68VWFT0A"), resourceCulture);
        }
    }
    
    internal static string DatabaseUriFormat {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 13, "H1T7VX9X6HN8G7VJGT92TB6AZHFOM9TS9VZ1ISVQLJ3N53VEBVSFQ9A7LAVYQ8C"), resourceCulture);
        }
    }
    
    internal static string DeviceOptionFormat {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 17, "UIGZMVLH35P0RZE53PT1I922BTDG1RDFXJ4D9LRHXDV6WIRTBNO46E"), resourceCulture);
        }
    }
    
    internal static string LithiumKeyFormatCaption {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 0, "OIQ7YP0VHCYYBKTYE6D7S0B658G5II4KBO457G34LO0N3CKLF6"), resourceCulture);
        }
    }
    
    internal static string LastSeenColumn {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 11, "G236U2MH1H84DNE8O8ZNG701MKH1E0ZVUYJ4B5797MIHRY89BO1GAP2DNDRO"), resourceCulture);
        }
    }
    
    internal static string MaintenancePinColumn {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 2, "CDQ3P7MSMDUQQM502E4T3RX6OPUM5SYRGPUYA1OYXE6H0TL2BKH5QLXM8WI"), resourceCulture);
        }
    }
    
    internal static string NightlyAuditCleanupIndexDescription {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 10, "SRPWFMO35TAVCKVPWV0MEBBUCI59G5398O3OOA3RVPRPBDSG2SNNX6S"), resourceCulture);
        }
    }
    
    internal static string NotProvisionedStatus {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 17, "Z95EAV628PB3BN3TDUF0P9B81260E9DKK46J1R7HDGNM71VWD4D3MA8JQLE"), resourceCulture);
        }
    }
    
    internal static string OffOption {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 6, "JTV2MDZRAZLYLVBAQUB6FYYUTYDE8FWDU10JT1R6LV19YVGXM791TMJZS9PV79K"), resourceCulture);
        }
    }
    
    internal static string OnOption {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 3, "1274O1FS673ZA3EULFN2YTHZ8IZ58B1SNV8ZXD3Q2TLIGRGQ0MVR0HA2B3VRFT"), resourceCulture);
        }
    }
    
    internal static string PowerLevelOnOffOption {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 2, "CBY91W1I37NQT1SB5RJEFYQE42MO72NBK35JQFLULNKZGCFHX"), resourceCulture);
        }
    }
    
    internal static string PowerLevelOnOption {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 3, "PYUVYBYMUAX5W59U799BCQIAHE3GBWSYHQJHIJ35WTRLBK15PA07IZT2"), resourceCulture);
        }
    }
    
    internal static string ProgrammingSessionServiceWindowDescription {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 19, "QNPEOGSBN2C9VDEG7SE33MIDVVYE2AYMMTYWUK1V7ZY3RTQ8SWFHKG"), resourceCulture);
        }
    }
    
    internal static string ProgrammingSessionServiceWindowFreshSummaryFormat {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 8, "3USJTCA3ZGI78UVCZB3VYDSFCOEHYCWC8JQDQIHVVFFL8ZDXDIM"), resourceCulture);
        }
    }
    
    internal static string ProvisionedForCognitoStatus {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 6, "KIJ3Y77API4ME8D04KC9H5VYVBC2863MUKPKADKFL10ZYQXVWFGBKUG571XJN3L"), resourceCulture);
        }
    }
    
    internal static string ProvisionedInSsmStatus {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 10, "F8AL9QIJK15WJJRDNM1L0PJOR0ZGOB7YNMD8AFLGBFT2PE72N"), resourceCulture);
        }
    }
    
    internal static string ProvisionedNeedsSsmSyncStatus {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 17, "PYHG0YQEV8VEJD6TUKCRP6UFDX3T7KJHMBHLAWO4UFAUI0L50966OAWI"), resourceCulture);
        }
    }
    
    internal static string RebootLockDescription {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 2, "D9F656HFA2WCTU8S07S7XMVIWI8GD8U8WF8DRLNDLZGDA77U"), resourceCulture);
        }
    }
    
    internal static string ResetMapValuesDescription {
        get {
            return ResourceManager.GetString(global::EnabledGate.DecodeString("", 4, "V8AVKJJGPFPFV5T0GVXXVETP12BXHXL9A2988J6MAS34Z8WJTMML"), resourceCulture);
        }
    }
}
