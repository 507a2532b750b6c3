internal partial class ResourceStrings {

  /// <summary>
  /// Builds its resource key at call time by passing an integer and an encoded string to
  /// EnabledGate.DecodeString, then looks that key up through GetResourceManager() in
  /// resourceCulture. Nothing here caches the decoded key or the message, so each call repeats both
  /// steps. ResourceManager.GetString returns null when no entry matches the key, so callers should
  /// handle a null message. A null culture makes the lookup use the current UI culture.
  /// </summary>
  internal static string LocalizedMessage01() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "M978TVY5SF9F2KUY0C5B7POGUVX2J9NE9SW15GXJE5V7G8R8XFMJMG9"), resourceCulture);
  }

  /// <summary>
  /// Takes the same decode-then-lookup path as LocalizedMessage01. Only the integer and the encoded
  /// text differ, and both go to DecodeString together, so edit them as a pair.
  /// </summary>
  internal static string LocalizedMessage02() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 17, "8Y86B66JVVR8JSVGF4BHPYLRJV0FHLPGYDA93H417NO2MGLP"), resourceCulture);
  }

  internal static string LocalizedMessage03() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 3, "I9W4CAM6AOCBLVFG17H1EVV6IBJK9ERL0QFYGZV3T6K7D75PB2EI5E8L4H1S2M"), resourceCulture);
  }

  internal static string LocalizedMessage04() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 13, "1WMG74WWZ5IHIUGBH62QOUVFSWPZXD0CJQG4EOJWOGRI8K96TEQZ6WU5RL"), resourceCulture);
  }

  /// <summary>
  /// All thirty accessors in this class read GetResourceManager() and resourceCulture at call time.
  /// Changing either shared static member therefore changes the result of every one of them at
  /// once.
  /// </summary>
  internal static string LocalizedMessage05() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 2, "ZHGD9I5JB0NHTX8D4Y6SPXEZEINXZIN6ME5HAIHWKS5O08I22CAUW60L7FE3S"), resourceCulture);
  }

  internal static string LocalizedMessage06() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 18, "RMY6JSN6OZL854WBOHPD3LJYSUK2SQX35J3N79HUQPHEMDODP542YECMDWSGXQ"), resourceCulture);
  }

  internal static string LocalizedMessage07() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 8, "N8SLKL3DVT0710L39GTW7ZUNWIAUE5E05DWCUSRWZ9CAUIH9BYVGKG4JWIA35"), resourceCulture);
  }

  /// <summary>
  /// LocalizedMessage08, 09 and 10 all pass the integer 19, each with different encoded text. The
  /// integer alone does not tell these calls apart.
  /// </summary>
  internal static string LocalizedMessage08() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 19, "1MVH9ZF7LTQG4CZK3VCCX10SM22Y6TFSQW622IJM20YYMUOFRQ0TN80E38HCQAM"), resourceCulture);
  }

  internal static string LocalizedMessage09() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 19, "X9HTX9OEV1PAJWYGV5ST3PWTSRHUMOKE32OXU9F4BC7IBBE1X5ID"), resourceCulture);
  }

  internal static string LocalizedMessage10() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 19, "4I8QZULT02XDYAR3HEWUF7DTLREA3BQ4AWEXC89IMDA1T1IOW4U"), resourceCulture);
  }

  /// <summary>
  /// There is no argument validation or fallback text. Whatever DecodeString yields is handed
  /// straight to GetString as the resource name.
  /// </summary>
  internal static string LocalizedMessage11() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "NFVHPH9NOLPGOC7RCDK2A8UKKL4X1UV2L0PYSKOU2N21FBR8ZH7OL"), resourceCulture);
  }

  internal static string LocalizedMessage12() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "84MWIBDE6KO97MGFL7OLT2XYI59YSJUVAL87ZNDTXCMSIA2QLYA"), resourceCulture);
  }

  internal static string LocalizedMessage13() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 17, "XHFCCW1Z2FV841R8JQ3U410WFNBBZWI2HKP8A0EXGU56V74S25FD81D319HF1"), resourceCulture);
  }

  internal static string LocalizedMessage14() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 16, "WTELLB11H2REUBD6AM13ETP8A2VCLHIS613HDGJ5K177B3G1MGE0XF8A1GS5"), resourceCulture);
  }

  internal static string LocalizedMessage15() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 11, "EC6YZMKPCTXJGLBURJY7RB6U6VA4AT6EWLGR9XFSOWVDT3O63DNMDEH6"), resourceCulture);
  }

  internal static string LocalizedMessage16() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 4, "J72G2HBSSIJV5Y33UZ817CF7C615FSQD50G0MJE48CYTZSAFONPST"), resourceCulture);
  }

  /// <summary>
  /// Passes the integer 0, as LocalizedMessage20 does, but with different encoded text. The two
  /// DecodeString calls therefore receive different input.
  /// </summary>
  internal static string LocalizedMessage17() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 0, "I9J9C9DSD30MKRMLL460TWMXCFQL73RGKLFAT53SIU3EE4FH4"), resourceCulture);
  }

  internal static string LocalizedMessage18() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 5, "Q2IXZWC21NPUCLUHL1LNUIKD2JIZWPZW2GFECQO3G474U1XNSB10J5RFR"), resourceCulture);
  }

  internal static string LocalizedMessage19() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "LP0I469RSKMYEWD8J82PN6HJN58UWUZFE2ONTOJA3SQ4YSZIA5LCKE49MW"), resourceCulture);
  }

  internal static string LocalizedMessage20() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 0, "2AV42BRDAF2BP5VWFR6Z7MQ3FNCNNB5LCBV9P7BIR99KHKHEV"), resourceCulture);
  }

  internal static string LocalizedMessage21() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 14, "2ZUQBH85O4Q0V058STDKNLWFRGJ5E0VQFJ8GIWSKVZC4EC9NSXQE"), resourceCulture);
  }

  /// <summary>
  /// LocalizedMessage18 and this method both pass 5. They differ only in the encoded string.
  /// </summary>
  internal static string LocalizedMessage22() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 5, "ZL5Q51JKDIA6IT022C4R2JF2HFX4HPDNB12H2V4PDUHJNV1BSG8"), resourceCulture);
  }

  internal static string LocalizedMessage23() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "W72YU21L8MZDNBMWQ20E91EDPVDT3SYX4UPL4WXQW7SKBAWVAK"), resourceCulture);
  }

  internal static string LocalizedMessage24() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 14, "IE1WGDR6FP7U3Y82DIW9YYC2C02DY076CJRS9WS9D6JB38SRQ3XQZZ2BDGXB"), resourceCulture);
  }

  internal static string LocalizedMessage25() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 13, "Q40NVJB2DOJX351GSNNP7IVJACZOL12C49ZSQYT8CNG13UNWCC8NCTVTE"), resourceCulture);
  }

  /// <summary>
  /// The lookup is culture-sensitive through resourceCulture. The same key can therefore yield
  /// different text after that field changes, with no change here.
  /// </summary>
  internal static string LocalizedMessage26() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 11, "T5TVS7JMXKEQ1EPYINRLG5C1CTPDHWSN74LGD79758DGBT5F"), resourceCulture);
  }

  internal static string LocalizedMessage27() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 13, "WMMEZQ0C3T9GGMMUV17KMPBQ7JN8WCM0JWGJOV6RYLJW92CXSR"), resourceCulture);
  }

  internal static string LocalizedMessage28() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "Y659HR3IVVG2Z38JRCPDM27IGQJYDMAPKUIPKOZ5P2P7SQCYDDABTWPD"), resourceCulture);
  }

  internal static string LocalizedMessage29() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "Z7HQ6NDDAMBP10UAHFJU8QUCEPXKD108Z5GSL264TB0FBASYHZC7P66JWBTK7ZW"), resourceCulture);
  }

  /// <summary>
  /// No method in this block catches exceptions. A failure inside GetResourceManager or
  /// DecodeString reaches the caller unchanged. So does the MissingManifestResourceException that
  /// GetString throws when no usable resource set exists.
  /// </summary>
  internal static string LocalizedMessage30() {
    return GetResourceManager().GetString(EnabledGate.DecodeString("", 12, "4HP351V9B21374XEAE7IQ9XVTGDG0Q8LQ1UAPRM2ROZYCDIA4P328ERR9LPC8Y"), resourceCulture);
  }
}
