internal partial class ResourceStrings {
    
    /// <summary>
    /// Suppresses code-analysis rule CA1811, which flags private code that is never called. This
    /// accessor is therefore not reported even when nothing references it. The attribute has no
    /// effect at run time.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText016() {
        // The shift is a per-accessor constant passed as the second argument of
        // EnabledGate.DecodeString. Values are not unique: 2 is also used by LocalizedText106,
        // 216, 226 and 256.
        int shift = 2;
        // The resource key exists here only in this encoded form. Changing any character, or the
        // shift above, changes what the lookup receives, so both must be edited together.
        string encoded = "ZPN6QZUIEJJDBKBMX9LCGWFZ200CNCLNVQTIIBYERO4TKCVD2N";
        // Decoding runs before the lookup on every call, and nothing is cached in this class. The
        // first DecodeString argument is an empty string in every accessor here. Whatever
        // GetString returns for resourceCulture goes straight back to the caller, with no fallback
        // or null check here.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    /// <summary>
    /// The same CA1811 suppression sits on every accessor in this class, so uncalled ones stay
    /// silent under analysis.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText026() {
        // A shift of 5 is shared with LocalizedText066, 167 and 177, so the shift alone does not
        // identify an accessor.
        int shift = 5;
        string encoded = "ZCB0DSZY2AB3ZI3UKN9ESWIZNY6A94NVWN46Y6CMOZ8E4C8G3QRKEO8A1";
        // Same two-step path as the other accessors: decode the key, then look it up in the shared
        // resource manager with the shared culture.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText036() {
        // A shift of 0 appears here and in LocalizedText187 and 197. It is passed on like any
        // other value, with no special branch in this code.
        int shift = 0;
        string encoded = "5GFB62GGTJWBWCP6G0AAO7R1LHJZOFTS1NA69UZT9D40AL3P5P7VDR";
        // Because the culture comes from the shared resourceCulture field, changing that field
        // changes the result of every accessor in this class at once.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText046() {
        // A shift of 3 is shared with LocalizedText096.
        int shift = 3;
        string encoded = "987MR5MRAZN7ZCIDMG7SZAC257TH7QK64YCI6NM555OFITP6N5YJUHQTBP97685";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText056() {
        // A shift of 19, the largest value in this class, is also used by LocalizedText076 and
        // 116. Shifts here run from 0 to 19.
        int shift = 19;
        string encoded = "IN6JNXAL4EG992ZYPIYQM08CMXNE8SQYFR7FS8NPS9J162HOVO7XWGNRVH";
        // Every call creates a new decoded key and does a new lookup. Callers that hit this often
        // pay both costs each time.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText066() {
        // The shift of 5 here matches LocalizedText026, but the encoded text differs, so the keys
        // passed on differ as well.
        int shift = 5;
        string encoded = "E94SO9PWZFZFJBZFN1KJB4Y2AXZ3Z5AB8QRX5GQDCZJUWMHCEC12DROG";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText076() {
        // The encoded string length varies between accessors, here 52 characters. No length check
        // is made before decoding.
        int shift = 19;
        string encoded = "RF683RUO5CXU43NB82MJXRJJZU7ODIV07NOK1DMS2ECU40KRK6MA";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText086() {
        // A shift of 16 is shared with LocalizedText276.
        int shift = 16;
        string encoded = "8YSZ7ER76IOT90C5GV1UYLKBAC7MITDGEBWP0M4EUUHK50S6I";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText096() {
        // Shift 3, as in LocalizedText046.
        int shift = 3;
        string encoded = "T3O2EM3DTCP0Y5U9SJ5Q9B28NH1SX5P51OWHID15PQ4D5Z88JGK4IFAX";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText106() {
        // Shift 2 again; pairing the same shift with different encoded text is the usual case in
        // this class.
        int shift = 2;
        string encoded = "BUO4LBJF1125SET9SPWL383UPF7IILH21Z19C9OC5ELEGKJC85FNQQ7";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText116() {
        // Shift 19, matching LocalizedText056 and 076.
        int shift = 19;
        string encoded = "X07QF70VC7GO291RUMXPSO738FQDVQV5BYQWJ7DERDFF3ORYLZ4NBWO";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText126() {
        // A shift of 6 is used by this accessor alone.
        int shift = 6;
        string encoded = "RRO77V2VQGLNUAN4CST6532RGZLJQ4N98IIF7S8EM01EOOIMQGCL50X6F";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText136() {
        // A shift of 9 is used by this accessor alone.
        int shift = 9;
        string encoded = "JQC5R4HNA8JG6Q9WNWZ1ILODBMRYJEN639NHFTW2TKLPQFQPA1VP";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText146() {
        // A shift of 11 is shared with LocalizedText266.
        int shift = 11;
        string encoded = "9MV0K7G0UXU4FVW3B3DEY67WTT7FK0F4DA98X46S0WV85GVVOYQ3P37TFLQ";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText157() {
        // A shift of 13 is shared with LocalizedText246.
        int shift = 13;
        string encoded = "NB4DPE0RHZYQG5JEQ9I6154UGPRP0OLMZKN5TCS4IXPUXHQQ1K2BXLDI9LNRD3F";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText167() {
        // Shift 5, one of four accessors using it.
        int shift = 5;
        string encoded = "DCWKE048SLIDRTNWKHFV6A1QJP9G82F8R9ZKJWUMSNHT36I772RT0SF2UBPAHK1";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText177() {
        // Shift 5; the encoded text is what tells this key apart from the others sharing the
        // shift.
        int shift = 5;
        string encoded = "BRVINGBUNA68WNX05L0SRCD02CTDKJKAS9EXUNOBBF5ND1NF5JAN4IA8";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText187() {
        // Shift 0, shared with LocalizedText036 and 197.
        int shift = 0;
        string encoded = "6TPN1Y9JOJRIJVS15E58679E3K2PC4FZ9HDQ52G8XLZY0XDCTQA6ML4IMQZY3LX";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText197() {
        // Shift 0. At 48 characters, this encoded string is the shortest in the class.
        int shift = 0;
        string encoded = "FV7WWUOW87YTQMIQ4M0XT4RE7OX6JD4PJWVTODQ7PJBR80E0";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText207() {
        // A shift of 17 is used by this accessor alone.
        int shift = 17;
        string encoded = "Q7GYCBU43PLC4OC7LQ06J02ET3PEHK06OYID95C6RYWB1MA8PSY8Y634W";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText216() {
        // Shift 2, shared with four other accessors.
        int shift = 2;
        string encoded = "0ZCI3Z8NDNAPOSGYV942JHEM9T7X68GAV1XFEJDOQMAXZMBOGE";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText226() {
        // Shift 2 again; the accessor numbering skips values, so names cannot be used to infer
        // neighbouring keys.
        int shift = 2;
        string encoded = "4V8CUNIWOTTINC72DGGXMMJN3MSM8EEM19CBK8WPJSV9ID57ZW5FUK";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText236() {
        // A shift of 12 is used by this accessor alone.
        int shift = 12;
        string encoded = "NXDHAUU39ZWDDZLZCPV6L0BB2NGXI0OVO0LO7OZMBEQXNRZ2JA7FV143JOZ";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText246() {
        // Shift 13, matching LocalizedText157.
        int shift = 13;
        string encoded = "O9S3FX1H8HJ3WUVJHNNO58P3GK1RKZWYHGZH2E163E7YZMHYKFOSYRVXRG80M";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText256() {
        // Shift 2, the most frequent shift in this class at five accessors.
        int shift = 2;
        string encoded = "1BVNDPMIAZI715JJJCH7LR12LRRW1YXLWD6RI2L4ABNS6T58HMCC";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText266() {
        // Shift 11, matching LocalizedText146.
        int shift = 11;
        string encoded = "NFB24LO6U5HQYJL452TT50AC1KXHU525NAQVJBPIH3ZRGYK9N3";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText276() {
        // Shift 16, matching LocalizedText086.
        int shift = 16;
        string encoded = "AWRX3PQRJ8PJSEKRLIAOTVCT4QSXKORRLMS2EYHZZXXLMJCFBW2T9";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText286() {
        // A shift of 7 is used by this accessor alone.
        int shift = 7;
        string encoded = "EHJKXJRU7FXCOKMB8HID82628ELW3VPJVRGWMP31W9BW3MOKA";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText296() {
        // A shift of 1 is used by this accessor alone.
        int shift = 1;
        string encoded = "AN25GTUZC5VFOI0QI0RJKEH6LV1KHFM1BNKYFNZ7MK1A1WXNX";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static string LocalizedText306() {
        // A shift of 15 is used by this last accessor alone.
        int shift = 15;
        string encoded = "FM1TGRA5GX73TZGTMG33C20J446EDDJ28P6OG67GG4EUCBBTNMCUZX15L2VF";
        // Like every accessor above, this one passes the decoded key and resourceCulture to
        // GetString and returns the result unchanged.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", shift, encoded), resourceCulture);
    }
}
