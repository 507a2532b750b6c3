internal partial class ResourceStrings
{
    /// <summary>
    /// Builds its lookup key on every call from a fixed seed and fixed text, then reads the
    /// resource entry under that key; nothing is cached, so each call repeats both steps.
    /// </summary>
    internal static string LocalizedTextAp()
    {
        int seed = 12;
        // The seed and the text work as a pair: changing either one gives a different key, and the
        // method then reads a different resource entry.
        string key = global::EnabledGate.DecodeString("", seed, "C7MR1DD8ELBP4UE42FUQT71COAFREYUMT2YI9E5CVI39T5Z152D");
        // The culture comes from the class-wide resourceCulture field, not from a parameter, so
        // every accessor in this class follows whatever that field holds at the moment of the
        // call.
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Follows the same two-step pattern as LocalizedTextAp, starting from seed 0.
    /// </summary>
    internal static string LocalizedTextAo()
    {
        // Seed 0 is also used by LocalizedTextAd, LocalizedTextAa, LocalizedTextP and
        // LocalizedTextO, so the seed alone does not tell these keys apart; the text passed with
        // it does.
        int seed = 0;
        string key = global::EnabledGate.DecodeString("", seed, "NRRPDCKSJILFMTMNE0GUGFVKT51ISLPRQUWBWAU5VEFP31GT");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 15 is shared with LocalizedTextAk, LocalizedTextZ and LocalizedTextT.
    /// </summary>
    internal static string LocalizedTextAn()
    {
        int seed = 15;
        string key = global::EnabledGate.DecodeString("", seed, "MIJMMEOTRO0AAV7D8XQ57DYBIUTBJERY80XKJ5FM59KLR1UWX65DFQ");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Returns whatever GetString yields for the computed key, with no fallback value of its own if
    /// the lookup finds nothing.
    /// </summary>
    internal static string LocalizedTextAm()
    {
        int seed = 7;
        string key = global::EnabledGate.DecodeString("", seed, "8QV4JW4B732SNK5HNF8AQIJ2CJ1WAPT0JN5DR6ZXKNMC2H8PBWOR557X3P");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 13 is shared only with LocalizedTextV.
    /// </summary>
    internal static string LocalizedTextAl()
    {
        int seed = 13;
        string key = global::EnabledGate.DecodeString("", seed, "V5KH1JJX3TS9FWBCZN18JCT2VTAY70ROBBY3HJ4UJUC103MID5VIONN2EAAP");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Has the same seed as LocalizedTextAn but different text, so the two resolve separate keys.
    /// </summary>
    internal static string LocalizedTextAk()
    {
        int seed = 15;
        string key = global::EnabledGate.DecodeString("", seed, "TEKU3W76L8HRJGFE2V7CAESFC0IQDZE1HN2DM3I93JCOW6UXYME1KO");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 3 pairs this method with LocalizedTextAi; only the text differs between them.
    /// </summary>
    internal static string LocalizedTextAj()
    {
        int seed = 3;
        string key = global::EnabledGate.DecodeString("", seed, "Q7FAWF85M1EYG7RMBSDAXPLH17RF97CZPGJH4WEYYBHRETYM1PDR47P");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Shares seed 3 with LocalizedTextAj; editing one method's seed leaves the other untouched,
    /// because each value is a local.
    /// </summary>
    internal static string LocalizedTextAi()
    {
        int seed = 3;
        string key = global::EnabledGate.DecodeString("", seed, "S2R3XTYMWYHDCVC8PSM8LURXIT7S7J1BW4DBHU1OSH653TEN");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 6 is also used by LocalizedTextX and LocalizedTextS.
    /// </summary>
    internal static string LocalizedTextAh()
    {
        int seed = 6;
        string key = global::EnabledGate.DecodeString("", seed, "4FYCENTU0520YD0Z538ALK0D03OO0G0FML6OJFTWH9VXTG9EOO98");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 11 appears in no other method of this class.
    /// </summary>
    internal static string LocalizedTextAg()
    {
        int seed = 11;
        string key = global::EnabledGate.DecodeString("", seed, "U5SV5ELH7ASFGOLTPC6AB9IU0J3YZQ91BNB2J0XSBME782A4BX5");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 14 is unique to this accessor here.
    /// </summary>
    internal static string LocalizedTextAf()
    {
        int seed = 14;
        string key = global::EnabledGate.DecodeString("", seed, "7NKKKHW1BUGA43L76ZLBMKFM6O01CU5ZR749M4WBZWJVEWSNQ");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Uses seed 16, which no other method in this class uses.
    /// </summary>
    internal static string LocalizedTextAe()
    {
        int seed = 16;
        string key = global::EnabledGate.DecodeString("", seed, "BLPMU71JE8OO3HF8X6LTICFNBKSWKSU8VGJ36C5D7RQ6YBE0");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// One of the five seed-0 accessors; its key depends entirely on the text argument.
    /// </summary>
    internal static string LocalizedTextAd()
    {
        int seed = 0;
        string key = global::EnabledGate.DecodeString("", seed, "CBVTQ4TWV2BWQO4WSYNWZBOJHQPYDPOWGWMKBIG3SSAHO2WWSZCQ04OVTA9BV");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 5 is shared with LocalizedTextY and LocalizedTextM.
    /// </summary>
    internal static string LocalizedTextAc()
    {
        int seed = 5;
        string key = global::EnabledGate.DecodeString("", seed, "E5CO81251XB8KCRZ0S3I7TN6XSOTLCSQG54YGV3KZD45TJWXY2Z1F7");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 2 appears only here.
    /// </summary>
    internal static string LocalizedTextAb()
    {
        int seed = 2;
        string key = global::EnabledGate.DecodeString("", seed, "9R2K7OEX6WUSK2EQMCR7OIY459IWCL0WIMRDLC7MLC1NCPB4WCH");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Another seed-0 accessor; it builds its key the same way as LocalizedTextAo.
    /// </summary>
    internal static string LocalizedTextAa()
    {
        int seed = 0;
        string key = global::EnabledGate.DecodeString("", seed, "UGOFE7A4282KMCAR4RVD3Z1IWDU94WADOUJGI6U3C7YHH1OB0B8W4");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 15 again, as in LocalizedTextAn, LocalizedTextAk and LocalizedTextT.
    /// </summary>
    internal static string LocalizedTextZ()
    {
        int seed = 15;
        string key = global::EnabledGate.DecodeString("", seed, "R66AJX4OK7LN673PQ92G3J5MZ4M18SVA2QWA8SE495M858W5ONTRNOWEM6");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Shares seed 5 with LocalizedTextAc and LocalizedTextM.
    /// </summary>
    internal static string LocalizedTextY()
    {
        int seed = 5;
        string key = global::EnabledGate.DecodeString("", seed, "Y2CFWM18OPD0Z1AER8ZYCC9OCNX4OUBB0V383PO5SKTAY0H6TSF5");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Uses seed 6, as LocalizedTextAh and LocalizedTextS do.
    /// </summary>
    internal static string LocalizedTextX()
    {
        int seed = 6;
        string key = global::EnabledGate.DecodeString("", seed, "5IA4YJENVISDTDRTSWJD2BXSNHCC4PSRVCP49D2XR0AOWFRH");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 7 matches LocalizedTextAm.
    /// </summary>
    internal static string LocalizedTextW()
    {
        int seed = 7;
        string key = global::EnabledGate.DecodeString("", seed, "ZV3T8IS4D8FHBD4XU2USFWH0VAQEVTHPLIUBANRYNBOLTYQ2Q5M9IQ72");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 13 matches LocalizedTextAl.
    /// </summary>
    internal static string LocalizedTextV()
    {
        int seed = 13;
        string key = global::EnabledGate.DecodeString("", seed, "YT0PXIDMJ8093L7ZHDX2XWPVVO0YX672BEBUG8POQBEU2YRLEIPTQMRR4");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 18 is unique to this method.
    /// </summary>
    internal static string LocalizedTextU()
    {
        int seed = 18;
        string key = global::EnabledGate.DecodeString("", seed, "V7NUB9WMU7NHPC9S2OV43X93PIO9W56ZVSI54MYD9K2SH657FSO3");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// The last of the four seed-15 accessors.
    /// </summary>
    internal static string LocalizedTextT()
    {
        int seed = 15;
        string key = global::EnabledGate.DecodeString("", seed, "3C6J92V9Z04PT3JMSQXRTS0NCFXKCY4M2E0CT7ZEP6HNU23OTH057");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// The last of the three seed-6 accessors.
    /// </summary>
    internal static string LocalizedTextS()
    {
        int seed = 6;
        string key = global::EnabledGate.DecodeString("", seed, "EJ7LT91VRF3EGJUL1U89MB9HSW3GOHSY7NAHCVIM6Y3TAWO19");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 17 appears only here.
    /// </summary>
    internal static string LocalizedTextR()
    {
        int seed = 17;
        string key = global::EnabledGate.DecodeString("", seed, "9WIC89QRHYBJJCOUIM0MJQXYUPRX36ZERCL4CFVUBZDQJE1PV");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 10 appears only here.
    /// </summary>
    internal static string LocalizedTextQ()
    {
        int seed = 10;
        string key = global::EnabledGate.DecodeString("", seed, "AQL1FDR5QE949N4TSH3NRD0CMWZ4RWUAHCPIW9INYEITR2GDKZXWLN1SPIY3");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 0 again; because the key is rebuilt on each call, repeated calls pay the same cost
    /// every time.
    /// </summary>
    internal static string LocalizedTextP()
    {
        int seed = 0;
        string key = global::EnabledGate.DecodeString("", seed, "RD0QP60MUINL941M7SBL9RBGHMSO8QW360W9WYG0JECV8MPHX97RVVOMZ");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 0, as in LocalizedTextP just above; the two differ only in their text.
    /// </summary>
    internal static string LocalizedTextO()
    {
        int seed = 0;
        string key = global::EnabledGate.DecodeString("", seed, "3Z545APIS7G6YF69N4CD020IVT4ST2YK0LJ6ZHO92C4JZZEJDSNYQU");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 1 is unique to this method, which sits between LocalizedTextO and LocalizedTextM in
    /// this class.
    /// </summary>
    internal static string LocalizedTextAcy()
    {
        int seed = 1;
        string key = global::EnabledGate.DecodeString("", seed, "GGDGNFRZGEH1XPHUFC5KSEREA2Z8C1KWIX5H19GJXRG43PGW70FF7N1KBG");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// The last of the three seed-5 accessors.
    /// </summary>
    internal static string LocalizedTextM()
    {
        int seed = 5;
        string key = global::EnabledGate.DecodeString("", seed, "4WNEO0LMVBMPWQ1INFB1W4MLFSUMLQCQUWOJBB9V4TAYKGBRPW");
        return GetResourceManager().GetString(key, resourceCulture);
    }

    /// <summary>
    /// Seed 12 is shared with LocalizedTextAp, the first accessor in the class.
    /// </summary>
    internal static string LocalizedTextL()
    {
        int seed = 12;
        string key = global::EnabledGate.DecodeString("", seed, "VHK6HY25F98131U8AZBGWS3HR3D9W93YXXA1UHIL0CZ1509EOJVFL2Y");
        return GetResourceManager().GetString(key, resourceCulture);
    }
}
