internal partial class ResourceStrings
{
    /// <summary>
    /// Each call returns the string that the resource manager from GetResourceManager holds under
    /// the key EnabledGate.DecodeString produces. Nothing is cached here, so every call gets a new
    /// manager reference, computes the key again and looks it up again.
    /// </summary>
    internal static string LocalizedString01()
    {
        // C# evaluates the receiver before the arguments, so GetResourceManager runs before
        // EnabledGate.DecodeString. resourceCulture is read at call time, so a change to that
        // field changes what later calls return.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 12, "Q0ZOSWEH5YMQY80OPXUYOVCVGSSARLNVL8RY12QZTHO4KSX59BXYWJIG"), resourceCulture);
    }

    /// <summary>
    /// The same lookup as LocalizedString01, with a different integer and a different third
    /// argument passed to EnabledGate.DecodeString. The key depends only on these literal
    /// arguments, so it is the same on every call.
    /// </summary>
    internal static string LocalizedString02()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 18, "QXMRR55QCPHY3UTSJ0COHMDUIFZPXBK8WRTWEHDZTOMIKTI478TO"), resourceCulture);
    }

    internal static string LocalizedString03()
    {
        // Several methods pass 6 as the integer: LocalizedString03, 10, 12 and 15. The integer
        // alone does not tell these lookups apart; only the third argument differs among them.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "QXM17M3RJ0643J5QLGO5O6UGFLX9XRGRDY3WR1XAG4C1YQ9FGMCBAE0TRTQ1X6U"), resourceCulture);
    }

    internal static string LocalizedString04()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "U3K03U57EHPVU6RAKQFCHKY2UCHVCMGCOSUJINJ17HPH9CAQ2YH6MHP59636A"), resourceCulture);
    }

    internal static string LocalizedString05()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 3, "EIB5DTU2ALVM5KPIIE5IO3CH4ZAPG8N0A88D4LHCH4E3COBD8LKYLQTCIBYHN0"), resourceCulture);
    }

    internal static string LocalizedString06()
    {
        // LocalizedString06, 08 and 11 all pass 15, so their keys differ only through their third
        // arguments.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "BE1GXPI5V8KTFPBWFTQ8KYQGOO3P4WJ42697TU6ZECKNA9ARL3"), resourceCulture);
    }

    internal static string LocalizedString07()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 14, "ZIYBEALZU07QWB76DUWVQ1UD89G24L9STNSL1RG7BTEB0MP26BPKV"), resourceCulture);
    }

    internal static string LocalizedString08()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "ZJGTXF0TWQWYO4VTTCU7U3F5A6FLN8GOVFZEQ4NT64IXWHWYVVYSK86TT4YQFQ9"), resourceCulture);
    }

    internal static string LocalizedString09()
    {
        // The result is whatever GetString returns for the computed key and resourceCulture. This
        // method does not check or change it.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 13, "G1ZFY548DLEQRD0FRAR5JRDU5B92RZNQOJ9B8TKBME0TLYZILWTMNRE26S83QW"), resourceCulture);
    }

    internal static string LocalizedString10()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "4P4A8J89QWE624HSXPYIVNK8BOW8IOLHO1HJ608HC85Q35ESVVEWGII0KU8JBE6"), resourceCulture);
    }

    internal static string LocalizedString11()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "LF1AKLV2AHTYM1473J64J75LQNOWI71H1XQ95G6MN7GKM4M6ASVMQ"), resourceCulture);
    }

    internal static string LocalizedString12()
    {
        // Each of these methods takes no parameters. The caller chooses a string only by calling a
        // different method, and the resource key comes only from the fixed arguments written here.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "OO3K5IU3IMYJ7UUQNU4ZPA0D9AQ1NIXIFPB7TXGEQD3NVA8F2IXDUJYY1NO12S"), resourceCulture);
    }

    internal static string LocalizedString13()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "Y7B1UM1LTZNTD516UC3VWRAUCX4SSGUBGC6R3Y6XSLOCFKYX8WHIM2"), resourceCulture);
    }

    internal static string LocalizedString14()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 12, "QB9RDWRRW4VSYUQLS6CBSWRPMEBC4KBXATIEP15BJBGLJT3SV9J71GV70Q"), resourceCulture);
    }

    internal static string LocalizedString15()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "4WCMRBFYOYTVNBOI41QPXZSNPL32IKPNG6XE3ASCY27SAUIY49"), resourceCulture);
    }

    internal static string LocalizedString16()
    {
        // The integers passed to EnabledGate.DecodeString across these thirty methods fall between
        // 0 and 18. They follow no order matching the method numbers.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 8, "CDUE9SQL9LBKVB986WWLRWILJSQK87XVHURS1NX8LPA5WTXLR"), resourceCulture);
    }

    internal static string LocalizedString17()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "ZAREWJAJEYOIV0FEJAFT645ENL9PLNJ76QAZVAX2LHNVO8U8L2NI7P"), resourceCulture);
    }

    internal static string LocalizedString18()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 3, "SGHA38741ZT7YXAZKZAQAQMGEXA15TXZX8IXR2GQANJAWEKGK54B1E9OSJS"), resourceCulture);
    }

    internal static string LocalizedString19()
    {
        // This lookup passes 0, the smallest integer among these methods, and is otherwise built
        // the same way as the others.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 0, "6UVFIAULF7WFX84BDOFZNKX99DO739UQTJ5Q8NSSJJ8K1W74F"), resourceCulture);
    }

    internal static string LocalizedString20()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 8, "8ZW1ZOMMXVWS17C3FCMNZRVAX5ZFS747P0UZQP5OV1ZJXIKCU"), resourceCulture);
    }

    internal static string LocalizedString21()
    {
        // Because the key is computed on every call, callers that use this string often repeat the
        // EnabledGate.DecodeString work each time.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 9, "G48445BIRFCKYDBKGHA3078MYWWGLDG5EJDPZJTCD49K6M62BPNQZUTKF"), resourceCulture);
    }

    internal static string LocalizedString22()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "VMMS4ZP6F4I8D4DVCQOOQNFLGIBSHLJLGNA5V1QQL1LAQJN7GQEE"), resourceCulture);
    }

    internal static string LocalizedString23()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 2, "E38DHFUUUUPMJR38HMWFACAX3A3A2PF8LVAU2W7G9K1BAIQ2"), resourceCulture);
    }

    internal static string LocalizedString24()
    {
        // LocalizedString13, 17, 24 and 27 share the integer 7. Their keys differ only through
        // their third arguments.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "EJK811O7TSIV9T3IAUYXZ1Q2YQTZKI6GZI371SO6GGQFM0MQ8IFB0B8GFPS10CB"), resourceCulture);
    }

    internal static string LocalizedString25()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "YIA6W1U7JQZYZ9MXV4VBGUTL8HQLZHAX9UAQ74MPOYSW8E8B1OF6"), resourceCulture);
    }

    internal static string LocalizedString26()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 3, "355FAC7RSCXNU805VWKWZDWKMW9XZBF7VSMPAR322B9VVU0VNUW798V3U"), resourceCulture);
    }

    internal static string LocalizedString27()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "AB6ZKU7R19XB3P38RFN4Q5V50H63HMQT81HM5UE94MSVZVMCI9VLLVBHSLN5E"), resourceCulture);
    }

    internal static string LocalizedString28()
    {
        // Together with LocalizedString06, 08 and 11, this method passes 15, the value that
        // several other lookups in this class also use.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "BRGLEEAS9ZL3J9BWMF1Q6DV938ZP2GCM74BWAFLYW8W0QBWUSK8VV"), resourceCulture);
    }

    internal static string LocalizedString29()
    {
        // This method follows the same pattern as the rest of the class: get the manager, build
        // the key from two literals and an empty first argument, then look up under
        // resourceCulture.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "570ZKW0A43UPW4WEM73P3D42WOXCYBBBWMYE19BW7CVF6ANVQ764E99JPL0RV"), resourceCulture);
    }

    internal static string LocalizedString30()
    {
        // This is the last of thirty lookups built the same way. Adding another means copying this
        // pattern with its own integer and third argument for EnabledGate.DecodeString.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 2, "FG9043WYEUUFFVM2XZRZC1K5YL2RQZAY06GLNZ6KMHZ73J8IZ8HMCZ5MWQO"), resourceCulture);
    }
}
