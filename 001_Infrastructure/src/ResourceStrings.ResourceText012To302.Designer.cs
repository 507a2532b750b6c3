internal partial class ResourceStrings {
    
    internal static string ResourceText012 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 6, "PXLJW1SG7WKU3B9HZ8L3PDGFFT2Z4MRFNDL3W9ZXZIMMCP6ABK2W79HT0LWGAI"), resourceCulture);
        }
    }
    
    internal static string ResourceText022 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 13, "S1G9EPREN71G9ITRC8HU48X6Q8MIRZ50PC91032171TXMH09LLB8"), resourceCulture);
        }
    }
    
    internal static string ResourceText032 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 13, "Y3LGJABYRTR5R69I0SP9NIUWHVU6GTG07XJ3DOSXB771I1F4L42Z77ULBV"), resourceCulture);
        }
    }
    
    internal static string ResourceText042 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 14, "NFJR8LPTU72MIW84GEND70BRZ2EQSTHZ5EJHOUQ0Y0N7VN5QWI01DLFYA"), resourceCulture);
        }
    }
    
    internal static string ResourceText052 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 3, "LOMZQBB05MQ9ILO624DIZNAWFP5COKKEBOLJ2CIQ88VO2ZY0XN"), resourceCulture);
        }
    }
    
    internal static string ResourceText062 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 12, "SE1AMJWJD6KD225Q5PSRKL5J60R0D52MH5DL5NG0BH564T1T1G7Z"), resourceCulture);
        }
    }
    
    internal static string ResourceText072 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 13, "5WKX3FTBFER9XABKYW2GY5R4V8NBCOGPYBFBBD0SJ4VJWCGSL4WYBKW"), resourceCulture);
        }
    }
    
    internal static string ResourceText082 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 11, "FDQG67N19UPZS1UCI8M4VJLNXCBJ0V8XT2RQD3UTRNWI69VKUSIQOGYYU"), resourceCulture);
        }
    }
    
    internal static string ResourceText092 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 3, "C6B12UAQCI65Y4QOVMWJG6LF80M24S2X7PXKW48MV9ZHIMGC4A5526NTT"), resourceCulture);
        }
    }
    
    internal static string ResourceText102 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 15, "HJUUP06HCVKEJUOON8IQZPBD9RJ7RKF3LTW21D81A4J570CHEHX50HDXL50Z"), resourceCulture);
        }
    }
    
    internal static string ResourceText112 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 0, "VKWEEVB8AMWWFALMKLELVVXFSIA3JCP2T3XXYGNES4WW5FY7MLC"), resourceCulture);
        }
    }
    
    internal static string ResourceText122 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 2, "6XZDM1XFMCQ3C6V7A691SJUU8L6NDC14OLQHOUP9BJ0JJNYE9KO8EK3WNXDHPK8"), resourceCulture);
        }
    }
    
    internal static string ResourceText132 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 11, "AZS0A02434TP2S7VK730R5KQIIJW85EI6WWWWBLNUOVRHV52O"), resourceCulture);
        }
    }
    
    internal static string ResourceText142 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 11, "PMMQQBAP40BQKZQDU9PULLPTOKIV27T3GO5R3M42Z2KUQN195IUMAJQE8X5RQL"), resourceCulture);
        }
    }
    
    internal static string ResourceText152 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 9, "5VS75USJMH4E19DWF59Y99JLU47U5MFXFJ4BJNCM33VB42VRR0PZO"), resourceCulture);
        }
    }
    
    internal static string ResourceText162 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 16, "6IVZX8EBDMS50SQPZKHUXGI5MF2Y1MXLYO6FE648AN05ZIH0SKQ6IYKHFB5RP"), resourceCulture);
        }
    }
    
    internal static string ResourceText172 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 16, "TIK883ZPA1SCYK0F4DFYSKWY5Y4SASAVFEOXQYFG9R1K5B3027XA71S5DP4"), resourceCulture);
        }
    }
    
    internal static string ResourceText182 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 9, "ZG93VTZ4YK4LTLHX1VRPFDBDQEEI86WJHNGPOC1YHPNHQUFDIS8O5E6J"), resourceCulture);
        }
    }
    
    internal static string ResourceText192 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 13, "PV7S960S2IEZIX4BYO2WVMK60B7X9CZL9F73Z43KOKIPMX1MQ"), resourceCulture);
        }
    }
    
    internal static string ResourceText202 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 13, "8LBNHN9OCCQ5XMR07QWTFH7E6N8RSQZ2HE1I777R7AEKFB81EA8GCI"), resourceCulture);
        }
    }
    
    internal static string ResourceText212 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 5, "IKJCUNJIADDVF589OWFYQLDORAXQCD8JNGC6X7TUN1ZS2YQKBBKR7S"), resourceCulture);
        }
    }
    
    internal static string ResourceText222 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 0, "1QL58GMLY3ZSGRIOOLEWHB3QGIHLNMFNIL3XVSDGBEDGYKM50YWV7CEETCMY"), resourceCulture);
        }
    }
    
    internal static string ResourceText232 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 9, "6MXPR9REVR8OK5FL5YUN1B1IFOCN9SVS10TTXRAPJKSD5HZ9LHRIL83WV"), resourceCulture);
        }
    }
    
    internal static string ResourceText242 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 10, "NQD57Q4GGDZDMDT46ST2F7FHH6SCKMZ7QYG8JU6O0Z5XGM9ITEB18UOL"), resourceCulture);
        }
    }
    
    internal static string ResourceText252 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 9, "W5IOFV8YFXM4PX9HIGPW3NU2CUMHPJLWDRIPD5BD7NRF4DWJC2Q"), resourceCulture);
        }
    }
    
    internal static string ResourceText262 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 0, "C3E8U7P76I2LTCLA7XWW6BSS1SM3R3EK1YTR5HOFPFNRR78P"), resourceCulture);
        }
    }
    
    internal static string ResourceText272 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 18, "9OY7JNOL1NIU96V1WKDF48R92ONNJCGFAC21WFJEZUEOD6BCHMWA624QE"), resourceCulture);
        }
    }
    
    internal static string ResourceText282 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 15, "ENTATIKZRNFA3KADLR9DAPLHOC88NYIYBY8V2ZBJLJ9MXOTXZ6ZH5A0P2Y"), resourceCulture);
        }
    }
    
    internal static string ResourceText292 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 11, "BK8AO4P1TG1T0D8NWIKB2IRJ31FELFVY7DOMV3FE13IYUI01SDKT6S04G0N"), resourceCulture);
        }
    }
    
    internal static string ResourceText302 {
        get {
            return ResourceManager.GetString(EnabledGate.DecodeString("", 9, "EVH3AY0MS3RODLLKIJXA3PV74D10YHWTWSNX0CQ72NBXSML94G3NLE"), resourceCulture);
        }
    }
}
