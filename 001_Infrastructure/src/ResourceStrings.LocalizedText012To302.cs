internal partial class ResourceStrings {

    /// <summary>
    /// Builds the resource key on every call by passing an empty string, an integer and a fixed
    /// text to EnabledGate.DecodeString, then asks the object from GetResourceManager for that key
    /// under resourceCulture. Nothing is cached in this method, so a change to resourceCulture
    /// between calls changes which localized text comes back.
    /// </summary>
    internal static string LocalizedText012() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 13, "689UP97H6U9SGWUQEX5ZAMOIU5VSI6R4MWU3HKIQWJBWPO9R57W1T1TSCDQ2"), resourceCulture);
    }

    /// <summary>
    /// Same lookup path as LocalizedText012; only the integer argument and the fixed text passed to
    /// DecodeString differ, so the key comes entirely from those two values.
    /// </summary>
    internal static string LocalizedText022() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 1, "Q5XNUFPA6R8ODCXCM14Z0XGA475043HSFWM4QTLPDXNOOQ8G6OF4MYAI6MRIA"), resourceCulture);
    }

    /// <summary>
    /// Passes 0 as the integer argument; LocalizedText062 also passes 0, but with a different fixed
    /// text, so the two calls are separate lookups.
    /// </summary>
    internal static string LocalizedText032() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 0, "D4TSQ6PNJT3ZA1J0WB2EJBC78SFTONJ00J6H9HRVKC58LYMSZ"), resourceCulture);
    }

    /// <summary>
    /// Key comes from DecodeString with 15 and its own fixed text, then is looked up under
    /// resourceCulture.
    /// </summary>
    internal static string LocalizedText042() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "HK6Z2EP6MYZOQHHTD3WEOLH3B8RKLKRNEKT6A54R68LIN21K"), resourceCulture);
    }

    /// <summary>
    /// Same pattern, with 10 as the integer argument.
    /// </summary>
    internal static string LocalizedText052() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "OIH0L1160IW693ZAVQXTUBDD9HUJFYP4WVNPNONVVFWJKV43YTO2WKFSV"), resourceCulture);
    }

    /// <summary>
    /// Shares the integer 0 with LocalizedText032, but its fixed text differs.
    /// </summary>
    internal static string LocalizedText062() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 0, "4ZO3CQ0L3LDFL2JW9IC4R1IDPLX16UEVZ4MVBXXI232LCL14D1D32AKD2"), resourceCulture);
    }

    /// <summary>
    /// Uses 13, the same integer as LocalizedText012 and LocalizedText092, each paired with
    /// different fixed text.
    /// </summary>
    internal static string LocalizedText072() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 13, "HZ5OC0USAEH70XN89S6VA29VD9P37UPJEPICH32STXIHIACA"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 11 as the integer argument.
    /// </summary>
    internal static string LocalizedText082() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 11, "QZXIV8DBBM2GPBIVRGTCJEZHZY7HR2VMWAQQXP16DI8TW4C626"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 13 and its own fixed text.
    /// </summary>
    internal static string LocalizedText092() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 13, "3SOE2SE7F7189D6B6DO0SG59NTNPT56SUL5XXY4BE24ZIL2LWSSDFWY72"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 7 as the integer argument.
    /// </summary>
    internal static string LocalizedText102() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "OW37BUQQHLPPSAQGUJSYPE0B3LAMSVQHRUMJAAKZD7G21QDLGDVPYM84ZN"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 5 as the integer argument.
    /// </summary>
    internal static string LocalizedText112() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 5, "9JX4H2EQUVEUW08PTG24QJG8RKK7043GKUGGM0WH5A426U0KRGFMRSMZ5IR8N6"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 7 and its own fixed text.
    /// </summary>
    internal static string LocalizedText122() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "GZIABV7NU3XBY65WHYHZA6VQJV2TV3QZ7FX4P6STVL184163M7R10Q8DJZ"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 10 and its own fixed text.
    /// </summary>
    internal static string LocalizedText132() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "L6A7FZ1DW77KOC5HFUYNMZM9FMA3WOWE18G4R4ICN66MKHT7IKHTHY6"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 0 and its own fixed text.
    /// </summary>
    internal static string LocalizedText142() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 0, "VR4R6MP6QCAQGYCF0KL49NU0763MN663YK66HYA9DY68FDXSWU"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 16, which no other method here passes.
    /// </summary>
    internal static string LocalizedText152() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 16, "W02WRSBF0PERNS771VL972R0ZLUYI3J49YHAOFGO81FSLKUJBY0I3RLX0XW7"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 11 and its own fixed text.
    /// </summary>
    internal static string LocalizedText162() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 11, "O3RWIVHNXG4A7NARTAG7U63JL7M3CD1SS8RKM7SRB885JE1DDQJH7TWU"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 10 and its own fixed text.
    /// </summary>
    internal static string LocalizedText172() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "I7KZOQXL4BXVHVFWQ4VWAWRMUF8JAFN3QJXLNBARDFTQOYOZB0GCXK8KA24"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 11 and its own fixed text.
    /// </summary>
    internal static string LocalizedText182() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 11, "ZIHMFHHGVN9NJ2G9WCV6CJ78PHQH5EMBSUEWUQG7EARUM2ZXZTHMHPNDM8"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 2 as the integer argument.
    /// </summary>
    internal static string LocalizedText192() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 2, "SAXQJI1BDNQMTKEHIO9MBLIH3GE6MDB8AOD1W1Y1FAX1HYTAVYNC375"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 5 and its own fixed text.
    /// </summary>
    internal static string LocalizedText202() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 5, "IRC35Q8U7QFS03EHS1TTWD6IF13RG1K5TH5TQIVUDOSEXUCJX"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 13 and its own fixed text.
    /// </summary>
    internal static string LocalizedText212() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 13, "C669KA237L2UGVJGCALT0SDQ58KJW4Q39ODP151V10O0EWA37I1H7F5L5O2S0E"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 17, the largest integer argument in this group.
    /// </summary>
    internal static string LocalizedText222() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 17, "4GSUFV9I57UY24PSSWS2P7LZEOO04T6GOHWV7KF3CR9NXV2MCO84FBBT4P6"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 3 as the integer argument.
    /// </summary>
    internal static string LocalizedText232() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 3, "7HU9GQ0U4CNSZCSDCT8NXA6RQ4KYH4JB010UWV6YDA35PK2E"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 9 as the integer argument.
    /// </summary>
    internal static string LocalizedText242() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 9, "0NTTM3CY2V6S7MDFMOU3UG6BHRVI6GQX5NE21NX1WI8G69JTZQWZK44J6D4UGB"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 1, the same integer as LocalizedText022.
    /// </summary>
    internal static string LocalizedText252() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 1, "GJQUF3SQ5RGH41EH6JY1CZEURJDN24OEV3LZEKWHML85SWN64H0AM8C3V215L75"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 7 and its own fixed text.
    /// </summary>
    internal static string LocalizedText262() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "CUYOUQLIFQOETEUCXOHOO5VWKQ9RIBSXO16WOXGJHI1GN99OLBO04V5ENS"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 5 and its own fixed text.
    /// </summary>
    internal static string LocalizedText272() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 5, "TVPX76YNCX7Y0INPJQF51J1B08LB39F9RGM2CZQW4LLXDOPAW5QZZK0BS"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 6 as the integer argument.
    /// </summary>
    internal static string LocalizedText282() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "RYG0J8NZ2R6VUWD0JJQ35FV9LF40530NK4E2GLAYQJVRK9Y8GYWI7MJH"), resourceCulture);
    }

    /// <summary>
    /// Same lookup, with 14 as the integer argument.
    /// </summary>
    internal static string LocalizedText292() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 14, "GGZ8G1ZSLUPCPJTLYI5ZGHB0JB7HVK5L71RPN6YODD18SDJ6T35O"), resourceCulture);
    }

    /// <summary>
    /// Last accessor in this part of the class; same lookup, with 11 and its own fixed text.
    /// </summary>
    internal static string LocalizedText302() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 11, "PN22YAQSANFWO0EL9T2U6X7H76PYTI6LN4UXDLDZDEZNFJY5"), resourceCulture);
    }
}
