/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal partial class ResourceStrings {
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText019() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 2, "Y8O3ZYE4627189H8R0GIX4MJ2HJOCFLDF8JTRN3IHPDI87UOFOGI1S0WNIR5"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText029() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 9, "PJWC4YV32CQCY0HCEFPQSZIKHQ0T598G2IQGG9GI84U96FT7DKC3MK02LCFE"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText039() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 16, "PYWTM8JR6ATT59GRQXQ2RGBM4WZX6HHULG84Y5S4E1LYHNN5W1GGQGC"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText049() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 5, "NZP070CA3AOEQXDXNP2PLI63QEIRFMU64SJDNI5C2IIOSHVD6FJZ1SUUIXD"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText059() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 6, "W6HI5PPR1YUMHBLA3IAQDN2YC2XXV6PFHJDBVCO8D0VR82QXR"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText069() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 19, "A2LVEC8FU7G2WNH65JKU87S9NN7YZ790H3E508NI1ZHJ7PN5P2WWFLZNI0G"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText079() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 9, "VLDENB7JJXM59E0X18Y8L3ONLT734Z7DKDJY5ROE8SZDPH86"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText089() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 17, "HCUWF9MO9YYPAKZR09O4K1KTPIFISUW0SASEND71MJWU98YR6H163TQB1FT0"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText099() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 9, "JZML07IBDGXPHNMDLQQKS6HSNVWJVUANCUQD621EBL1OMR0PWU9VDHJ2Q"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText109() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 18, "UWRAXR85MPB7V48CI9BHN700M3C58UPBZR92DM9A76MP9DBOO5UBBV3U6FKSJ"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText119() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 5, "TJSLGY72NTSK6J2RZT2SYYHJAE5H26VK1675VP6XJIE3X5ST2XR83Y7E"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText129() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 13, "5WR8UH7DWCGJ5PGKRFYOZUBCM38RCVXZF1ZOCP6HVXV4QY59MR"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText139() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 10, "UPU01A4O0O8THFHC3IE3CKO4WH1ZSSQ05C4LM0UDK1BA3E4G8D82A"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText149() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 11, "WVK9EM4VQL4FRGKPKZOH9WUPI9KRB07O3L5W25HBK56OIN63ETURRO"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText158() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 0, "VV3EL234N2078VRDKS0PL7TD7SI5GCW38ME8TX06IQ7USITP51QPW6DJD3MT"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText168() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 11, "F54D0GBQHCGSMMSO7THWSYSAMW5LP9M52Z6AGP43N4Y04PX97GQJUIJ"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText178() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 19, "QGU69Z9SKOLIXT4PZUM461RYYPNJ4S6TRJMLH2WRUEL2MDNG42CQ1Z0U"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText188() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 4, "WDH3ZCZ4S0BFDMTXMHN0J9568IQ4JX16IN9QB1DO39W33L1IX1OZOHHZ24UVR"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText198() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 9, "92TDMYIKE5U4RCJ7ZYZQBE82AAQDUU3C854WYJUH2KLBXDMW7LVK"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText208() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 1, "RDGPWLV4B5BL3VKEQOOZ8HBV5Z053CDXFJEBAGI5ZJIJDG6B85M7BB36C7VNTK"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText219() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 16, "PU0Y159NV8CNR62ON6TURJJFTTI1DAVDXNA6UDTJXTUZUUG522KHG"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText229() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 15, "ZOGLVF9CQTENNA7BGAUNCL9N4MSASIYDT5C749UE56U3I00F3V"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText239() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 16, "74YW8P0QR6VELIRYC63KBJMWTBSPC07EB8LQ9H0783GDFZ8VNFAZHPOF0E5TI6Y"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText249() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 3, "DWWF21BY89ZGU42J5JF9R0N10H3L5DQD74YOHIEC4N2IF51ZT40S"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText259() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 10, "Q2V7ZVNTWE2SQL47IG9GCIBQKSP0T5M7IIVALN4VQ8QGQNGWBMGZ8CVNGTZ0WHU"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText269() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 11, "F6YBU19PWRB920DORJLW66NJNPI91DE9AEK45S5PZUCGME6F3M0C613"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText279() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 19, "SJ7LFUHLTP0F1IU0Y53HX3QJE91VH1TQMXEEN9YGAK2MMXYEW8V4CH"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText289() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 0, "C2PJA7K27HEPO03VSA9KM0EXORDC0CA59VD0O7XV20Q92BVNFG9X"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText299() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 2, "G9UHQ7DM07KF5PLU0RATYG2J8Q365QT7BU40A78Q3CGOVL2FEBY"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedText309() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 14, "SFPIQNY6GA4X7SAGKV8BF14V9HMYI5UTZTZ5P4NVIESQAPAW0W"), resourceCulture);
    }
}
