internal partial class ResourceStrings {
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage012() {
        // The resource key is not written in the source; EnabledGate.DecodeString builds it from
        // an empty first argument, a small integer and an encoded text, and GetString then looks
        // that key up for resourceCulture.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 2, "ZZYQUPC1KRPRAGZXAH7X2T4C5J217MYP4PNC1KLMH7AF1R9MVFWXIF"), resourceCulture);
    }
    
    /// <summary>
    /// Every accessor here carries this attribute, which only sets a metadata flag; it does not
    /// change the lookup the method performs.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage022() {
        // Nothing in this class stores the decoded key, so each call decodes it again and asks the
        // manager again.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 4, "7LT949QTP37GAPRMJOB1GPEKW8IOKJV4T1G0ZTALXFO11MQLVDSQU"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage032() {
        // If the decoded key has no entry for resourceCulture, GetString falls back through parent
        // cultures to the neutral resources and returns null when no set holds the key.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 12, "P04NF86BEIITS5J9YXADMPXE5L3YX7JE7AYNQ4472YTUT6PJZG"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage042() {
        // The integer here is 9, the same as in two other accessors, so the number alone does not
        // pick out a key; the encoded text differs.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 9, "AR9MTOAIQY05LQCOTHA6KPP6VQ1MNR7FW85KRCBYLCSI1SOR2JKTFTP962AN27"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage052() {
        // Changing either the integer or the encoded text changes the decoded key, and a key with
        // no matching resource makes this return null instead of text.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 9, "CT7QWG01M91NALALI73C4VIFI8PUEU3BHHZJOULTAF905RNVAD23YOWP"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage062() {
        // GetResourceManager is called per lookup rather than held in a field here, so every
        // accessor relies on it handing back the manager for this class's resources.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 5, "Z3GHRLB7DGWOYD2GYI224H8QOETKQ2OPE720ORSC4EU6ZRSZ0HMTGBX"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage072() {
        // The text is returned as stored, with no formatting applied, so any placeholders in it
        // stay for the caller to fill.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 2, "O1CPJGUDU3O056LZBABS2XA408BYXIKPW1O80WEY03QGMTD74RKGRRXY9XVCMG"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage082() {
        // Callers should allow for null, which GetString returns when the decoded name matches no
        // resource.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 14, "H1399KM15VCP1Y63ICY1QTEC4N7NRRN83BMOJE8BE1MY5GJYIZ3WAO"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage092() {
        // The integer 14 is shared with the accessor above, yet the two encoded texts differ, so
        // the keys are decoded from different input.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 14, "GJ8T87ZW8KLUCWBE54CSCAJL11AUB1YU8YFFY98G5G5OK70IEHUFS"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage102() {
        // When resourceCulture is null, GetString uses the current UI culture of the calling
        // thread for this lookup.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 18, "9HLHH9D2E6484ZLCWUJ9AFSDFPV6L6244DIOM6FLAUI5Q1C7YJ6YK2W5Z"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage112() {
        // Should DecodeString return null, GetString throws ArgumentNullException rather than
        // returning a value.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 1, "1P1TJWW57QIWMANXYUEAOMDI0PMRQ4MCMTJ15MYLCPW3PC09SV7SYEXO7UFICB"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage122() {
        // The lookup for this accessor follows the same path: decode, fetch the manager, then read
        // one string for the chosen culture.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 10, "KS7I4V0X9Z7Y0MI61UVDYDP1KIDH69F6ZQ40HOJJ0K9RURMNDHU"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage132() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 5, "K3CYNNU8NSX6NYEOEAWOXEZOF16WM6X3SYYOIKB0WGNN55X39V"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage142() {
        // The integer 7 also appears in the accessor two below; only the encoded text tells the
        // two lookups apart.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 7, "V1GXE76DSXWDVCH6BUN7A5H27ZE7G83ROWSKV031V3WF8UJEMND53I"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage152() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 10, "YLFD7MUXHPDFIHFQ3P4V915A2QU50VQHQXWXSM3XX323LENQM6VBBF"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage162() {
        // No result is cached, so a change to the culture seen by the lookup shows up on the next
        // call.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 7, "YNIPFKSB7ILHS66BSG14E7JCCHJA97JSRSNA75CKXRQ4PVAII0XY"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage172() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 8, "RHFLL7XJPXLMD3ZKXI06SRZW7QIEFIVUESKONFHM61KXTJZATF5PBYK0M"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage182() {
        // Same decode-then-lookup shape; the only inputs unique to this accessor are its integer
        // and encoded text.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 12, "0FZRJRF4TYCM3OHHTKSSEHJFJYYEDBXT58FP5XI1AU2G8ZGC4LHUA1RRNHE"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage192() {
        // At 19 this is the largest integer passed to DecodeString in this class.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 19, "JIFHQ21DB2H67JY9ZRPMUKI3DMLZYAJBHNUITGRHVEL6E63EDR61"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage202() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 6, "427DJXDC4QRH4EFZQUE1WZTMZKV4LSEDT3X3AZTV4AZ80J0OJ"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage212() {
        // Each call allocates a fresh decoded key string, since none is kept between calls.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 11, "W9I7AH7S5ZDLNW6J1S383021COQBCUJ7ZX0J46P8IB79ZDEZCZJ6"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage222() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 8, "2OSRJBPWU2HP89ODR6Q161EBXSN1SI7BVJZLQ97NO17ZFZ8TDLE"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage232() {
        // This lookup passes 9 to DecodeString, the third accessor here to do so.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 9, "8PA1R6AFTQ50T76WY0E8X3W2FAID6TJTWDMYEEJQMS69I5ZH"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage242() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 2, "YWBGBKFNLCT5N2BDZ7ZORTCHEFV4KT3KL5O3ZHFR1CQ5BP0XGLN5PKMA"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage252() {
        // With 15 as its integer, this pairs with the accessor two below, which also passes 15 but
        // a different encoded text.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 15, "O1HT622YBTWGSLXVWTSJMHZKS9IXC9RS8PKJD4V8A9AHEMGMEG1WEK5P3IYE"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage262() {
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 2, "QPF4W0ZOSH8O5G663OJ9YYNJ1QSBWD9N7KE4N4ONAT96GGQTECQWOOFFJOBU7J0"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage273() {
        // The numbering in these accessor names steps by ten except around this one; the code
        // gives no meaning to the gap, so lookups are unaffected.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 15, "D2194CZ2O5EQ4UMUZEYZQ6PFO848OHHM95SFZD8HIJG7WJWG5R3O8U2DYCX2A"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage283() {
        // At 0 this is the smallest integer passed to DecodeString across these accessors, whose
        // values run from 0 to 19.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 0, "4F5JIJRLB4O0QZXI4S8I8112E9PC1HZXBSRN3V4PIUX1321IAU1TK77KL1B"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage293() {
        // A missing resource in every culture leaves this returning null; no exception is raised
        // for an unknown key.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 18, "T5MODG66VPZVH9N2YRNHBX5LSPU89QWXO29TSEYKLOGNHX93O1IOCLIS9"), resourceCulture);
    }
    
    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    internal static string LocalizedMessage303() {
        // The last accessor in the file behaves like the others: the key is decoded on each call
        // and looked up once for resourceCulture.
        return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 12, "OQTHUXN8I8MUOJ9MY21V2LO4HAKQ8EJ2D57M2SBW0GJW6KLCP1YBH5SJVBPF9CN"), resourceCulture);
    }
}
