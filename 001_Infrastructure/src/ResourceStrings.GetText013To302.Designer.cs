using System;


/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
// Este archivo de clase fue generado automáticamente por la clase StronglyTypedResourceBuilder
// a través de una herramienta como ResGen o Visual Studio.
// Para agregar o quitar un miembro, edite el archivo .ResX y, a continuación, vuelva a ejecutar ResGen
// con la opción /str o recompile su proyecto de VS.
internal partial class ResourceStrings {
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText302() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 3, "F3JWCS290HGMMV8CVRKUE7S2DJPBO5UNHTOISRCSKJ50MJKQSJ30IO2AHYOOJ8"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText292() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 0, "5OGPHA32N8FN2Y6HSSW5715L814SWJJZTOGM5U6Z00Z1R87M9CUAM4SRDUFT4E"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText282() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 5, "RFSPUN9KP5ZYLKLNOL8MGD1M17MBUUKLLM6MOOFV4JI4W1YFDKBQY1J5BAZ55DK"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText272() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 16, "BHUAKV0Y7U9B6KAQ6RN2SOCN60ZBBGM6HUWEEJ7E0UDQT307H750IU3SSL"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText263() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 15, "BDFO18Q32SSVQXBBIYG0ZFIDTWBWZOC1PWQXNVUK5LLTJERKG5V2HK8F7XN"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText253() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 15, "7LQ5LS2H4TNHLUDMCGZIUOBJUFYYCKZRXMISSMQL9UR9HY6UF4CRYKK2L"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText243() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 7, "3LPSEOBI747LT6E8DV85CLKZX8IPBKC42JYBYG6HKBXUIY3FODZVTLHEQBGAW"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText233() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 8, "KRMLKV3CCFYPPGF5K4V2KO9VSJJPM6D47NMZ6GMENDFC9WCYP7QMZ"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText223() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 1, "O8MQRRCHKEVTOFP15NKVW6MT279S7P3U9E60O170I12C6ENVP52HMFBUZ7H"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText213() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 6, "EU8RBH0TPM2O22WJO918NOZPX47Q27YLW2EZAA5AQ48VXMXIA7DLNSAU9"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText203() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 10, "VC6K9SRZF607UT2OMYLQPJQPY6938FXJ5FD7PKAAS4TDQFQ0C"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText193() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 14, "GBLWRZVGHHQ0TFBCDIHWG1TTD28LQT1R3EZVO3KMTXLSRKV6TQLNB2BS9Y0IHU"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText183() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 9, "1WGYTKCE7U8JEV5IJ49PY054EGRL9IRYRK3QR7VOV7LXXP73YXAGBE9"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText173() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 19, "MHB1WRW7VQGN51L9HJDKHVUKBJMY7WRPYIPBCMAJJR81EBJ4HJZV4"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText163() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 9, "7ZY1DSI6J9X65CLLTGIUP2S7E071KKNU3UYOC071S31ETHZF2SS0A"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText153() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 4, "98IY6OXO9CJ7PMRFKKBTS4X22M07ON9JL5CL9O86YG6YFH2QO93GRZZMSY8VBB"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText143() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 6, "LM8EYUE69G7NZ2D62GTBKQNT12Q3VIHB5VQNLYUAK3W1SYFB0UN9"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText133() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 12, "LJT0X4ASNM2X370D76E1K8T815CM55GKPCHP4JGP01807FX3NYLR4"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText123() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 5, "YXOX0HGU6DUM40984BH6HUM5O1F9MWKTXSNVVHTEDQB3D3YODGP4RJD0G"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText113() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 18, "D9QW3QQLGV9L9Z6EOCYLQHEILIOGTPTVWCRS7VX380E8GHWJ0"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText103() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 9, "CUO8C4NZ2NSNVLM14HSQJJJT4M5ESHHDDA69C5LAL68O6X5XL2MM59CNBEMHSX"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText093() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 11, "JFD21UQFODR0VELU9V1SDBR58Q7TX27EIYTPVR446AEGA95XJITI1XTBN38USW"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText083() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 5, "72ICLSUONGTHBK1ULDVLWKELFCBAVFJJ2UJ0OCSNX41KG5UUTLDC8LFDDKTCBIA"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText073() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 10, "KBCDSNPNJCU2UTBZ7DPVLD785L67MOJNS7543UWSCOZOB31K2RTGWLG7F07DX"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText063() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 16, "7BBREYRAFONGXKHZNC9P20KYHMO7GI84YJJEKEOHN52NM01T1"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText053() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 0, "SF9AX5RNTMDIH5VQAEHQ4N0NEZLQBZ8PR07TVOD8W2BDZUDC0"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText043() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 8, "5AWR0WGZ7NUIAQ9NM8PYXB37KE2E2PSF9PK62A35R0J51YPI6QW3TS0W9"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText033() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 12, "4CL7SQGWMR5MD78DRZBSHMATQG5YL11A6QVAPX2NJFB6F8E2AUUKILNNUP8FNV"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText023() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 10, "8L3800RJIBN9HMBPI6QTUNSS9DGHUH0R7OOPTPLNDXJO4YGW8W5HGNTZ"), resourceCulture);
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.String.
    /// </summary>
    internal static string GetText013() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 10, "YKW6UG5DVWISULHN91HI650KPSSD86UE12QH6QLNORPTGM2VTSQJ7SQCOIXKPE"), resourceCulture);
    }
}
