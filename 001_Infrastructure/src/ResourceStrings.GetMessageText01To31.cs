#pragma warning disable 1591

internal partial class ResourceStrings {

    /// <summary>
    /// Each accessor is a one-line wrapper that takes no parameters. The digits in the method name
    /// decide which key literal is used, so a caller picks a message by calling the matching
    /// method.
    /// </summary>
    internal static string GetMessageText01() {
        // All three arguments to DecodeString are evaluated on every call and no result is cached.
        // In every accessor here, the first argument is the empty string and only the integer and
        // the literal change from method to method.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 9, "K34WOQRIB5MRBIRNZRQDQNXC259F70Z2MR6N3JL82S7Z60428GBG1I"), resourceCulture);
    }

    internal static string GetMessageText02() {
        // Across these accessors the integer argument ranges from 0 to 19, and values repeat. For
        // example, 0 appears here and in 12 and 13, and 15 appears in five methods. So the integer
        // alone does not pick a message: it is always passed together with its own literal, and
        // editing either one changes what DecodeString receives.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 0, "0A6U99TY1L80JI7QNILJ3IS4L12JX6DCWDGA7BRMMDIURV8Q8"), resourceCulture);
    }

    internal static string GetMessageText03() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "KWNJI7N2XN16MOMSEZFVFJRNVH866AG4VF65ODIAT1M0SLJK715NJWXAX9NFNIU"), resourceCulture);
    }

    internal static string GetMessageText04() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "GX57COCAEUH37H6ELCAHK2XFJWN32NHMY8M60EENN7SZPUVHN7T3Y"), resourceCulture);
    }

    internal static string GetMessageText05() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "CJV7AM0BHQZNNQZIHX338QRHASGQ261XM5NXN204VEASNCR2"), resourceCulture);
    }

    internal static string GetMessageText06() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "ELFU87NPDI9N4GITHMKIQXBVGNXM8A5T0ZMVDY35MDOKE7RJDXA1CV857T"), resourceCulture);
    }

    internal static string GetMessageText07() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "K1NEXIQR5Y6V2V0KS4CILW8GHDZF00JVAHW0A8LYFT7UYK770AM1D09N5YUJ"), resourceCulture);
    }

    internal static string GetMessageText08() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 4, "TQV5PLEWFF0LZZWFXW2EGKLIF80P5GP5XU8RDN815F357WSMMQF7FB7ZAB1QP"), resourceCulture);
    }

    internal static string GetMessageText09() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 17, "96A14MBSFTUP7FU0UXZKEDXXQ6RF4NZ5WDZUPN53ZY94DXTAGHNGI"), resourceCulture);
    }

    internal static string GetMessageText10() {
        // The method number is not related to the integer argument. Here message 10 passes 3,
        // while message 9 passed 17, so the numbers cannot be derived from each other when adding
        // or reordering accessors.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 3, "MG04F40YP2YLX3UQ2NUINNTT6TCJZ2ELP0M7GEMBARAZNED5"), resourceCulture);
    }

    internal static string GetMessageText11() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "WYGEQRAOITOOFW71FPLBVMNHX348IZWNUHZ1I8VQ7KCWN4ZNVGYYXMN9C5CA"), resourceCulture);
    }

    internal static string GetMessageText12() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 0, "GLNX5GXCXRU3CT82SY7R3S91JLINITWGECB2IZ0UT4VTKXDXOHDIHSRE03GGF"), resourceCulture);
    }

    internal static string GetMessageText13() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 0, "KVKM7BA482OEZDIAL0HKIH20D43CQAMW19QAEDVAYR9UMCZC"), resourceCulture);
    }

    internal static string GetMessageText14() {
        // The literals also differ in length from method to method, roughly 48 to 63 characters
        // here. Code that copies or generates these calls should not assume a fixed width.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 12, "D75H6CVTZARQAZG37O8QJFG73RPSPA8MYXVQNR3X1U2FLRURW0ZUZZZOASRXKZ7"), resourceCulture);
    }

    internal static string GetMessageText15() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 16, "YHKU0PBPE0A1OU4M8UEQP4JRG1DBZ7SXW8HZQFNDHLQQZO3FB7SFEK4M50QR"), resourceCulture);
    }

    internal static string GetMessageText16() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "T1S7978UXZ9VSW7QOF7AUU1RX3BW3VAJD3A9H7CJPZMK8WNNWPVCCB2"), resourceCulture);
    }

    internal static string GetMessageText17() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "SEMXA4NUVSB26Z3HF3YHB2UJY1O2HP2GHW2OE0F5HYX2ZL4617H4N"), resourceCulture);
    }

    internal static string GetMessageText18() {
        // This call passes 19, the largest integer used in any of these accessors.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 19, "NL19U0Y2E8IYRD9EP3Y6KFCZ02TFU4CF0MK2UYZ0IDTSVRP182D72A8ODXEKS4Z"), resourceCulture);
    }

    internal static string GetMessageText19() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 13, "XM94ZISS3QNQNBSF0V77HG8TJP4JIIYJ3PL4FS53YT5Y8UYWKS8LER"), resourceCulture);
    }

    internal static string GetMessageText20() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "JN8GF81SS4WI1VTVKR7RZ902IXXWO6W83EX4N6QSU6VGYE6S7T2OW"), resourceCulture);
    }

    internal static string GetMessageText21() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "KH61Q6JYNP7L61IXTI49JWFKY1T6KP81YGPWZG17OEKIWFTSY"), resourceCulture);
    }

    internal static string GetMessageText22() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 16, "FEZ004DCF4IAQ27MGIUUMG2IED1HDWO50KJB9ROMN59KDYW4A09NBYM"), resourceCulture);
    }

    internal static string GetMessageText23() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 5, "9RMHT96S08KG1SUZ9LLR33UBVMPUIE9AWX5IUCKVN7JRMQBR122CLMMQVTCL"), resourceCulture);
    }

    internal static string GetMessageText24() {
        // Whatever GetString returns for the decoded key and culture is passed straight through.
        // None of these accessors checks, replaces or formats the result.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "Y34VB975NTEOTWD98GNCDPU71V2TG2ZTHUV95L21RS3RU9P07Q2MHS0Z"), resourceCulture);
    }

    internal static string GetMessageText25() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 1, "JOW2QTQGTX4E7SJMKYX405OD8K9VOR5K27UMZJN4GRIA341P0B69GO"), resourceCulture);
    }

    internal static string GetMessageText26() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 5, "30LSXGMYHWEJHOGXTG4QDZQW17R4CKM1W9O9TPZG6POXLDZM4RVGTJ"), resourceCulture);
    }

    internal static string GetMessageText27() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 17, "MIGKW66ENT98218OSHIL2WVUG3GYDZEJ6RNJ6IB8VV2C0J37NYGH4FLF"), resourceCulture);
    }

    internal static string GetMessageText28() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 11, "L0V33F32M4TM8PXVE48BHW13K7FBB2BK800I24D4TF9RM6LD4GQ3QWC"), resourceCulture);
    }

    internal static string GetMessageText29() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 11, "H79XI5VWTNRDYW73G8R3ZRY633YRLF1T0AQUB2RXI3BYJSVM0JMIC3U89F"), resourceCulture);
    }

    internal static string GetMessageText30() {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 14, "3M8G2TKBZLZRQWRF06TE2EEBGZJMXE585PPN0A6RIIH93Y86TW5HZAB"), resourceCulture);
    }

    internal static string GetMessageText31() {
        // This is the last accessor, and the numbering has no gaps from 01 to 31. A new message
        // would follow the same shape, with its own DecodeString arguments and the same
        // resourceCulture lookup.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 8, "2IBR3GC2PX9Y7823RMDKNAMKHV5BOJ4UCAFANE2IZ8CGUGR8YBOO"), resourceCulture);
    }
}

#pragma warning restore 1591
