internal partial class ResourceStrings {
    
    internal static string LocalizedText017 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 16, "F0LCIIBLNMZJHAT0LCOR2MI8SRVPAWPKP1EDMWNRNOIEZADSV4AT0AD"), resourceCulture);
        }
    }
    
    internal static string LocalizedText027 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 13, "35G5ZUINVL2MNFH11YNSNER91BLHM3I55V17D708KJ0811KGAJJFIO"), resourceCulture);
        }
    }
    
    internal static string LocalizedText037 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 19, "FGJDTK6VUT3UJ9N1GVQ0X5OD3LB4E1Q7ZVIOOZ9RDVFKD1ZW4UZKR5MRMSO"), resourceCulture);
        }
    }
    
    internal static string LocalizedText047 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 8, "D0RY2D7J2NLEK2CL3DOKP67A1YP6AVUYZZLTIH0IYHYE58VSCIEG8G1Y4F7ZLT9"), resourceCulture);
        }
    }
    
    internal static string LocalizedText057 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 18, "B175K3VB8EDHZWYD8AB55TX1XBQ9JA3IDESBX9A14C3408AXRH7H19MXLD"), resourceCulture);
        }
    }
    
    internal static string LocalizedText067 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 8, "FPQ2IA1QEUKEH7W9GA9GPJFR7ZVGW0TOKBPOU2TDV18U5Z4Q7Q1KKPXF7"), resourceCulture);
        }
    }
    
    internal static string LocalizedText077 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 3, "OT4GV7NABZU294BZBPW9L4R7LM1NRBHWQFL5GWBAQWSBHJP28ANKHURH3KE"), resourceCulture);
        }
    }
    
    internal static string LocalizedText087 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 1, "2KPHQBMZ67MJUJBM5PZRG561ANDFEQGILLV3EWGDLQB16G4X1AAATFC"), resourceCulture);
        }
    }
    
    internal static string LocalizedText097 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 13, "GCR8CXC9NNM088AK6RPQJIFI18FKROFDA4YWN72Z0HBB4D7HOYN6CFMRRD6"), resourceCulture);
        }
    }
    
    internal static string LocalizedText107 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 4, "3UGPZFGU8ZQZ59YHFWDE4OL9ZROG3FJEPIWVQASFHIQF2XGUQF6X6UO5I5JNFWP"), resourceCulture);
        }
    }
    
    internal static string LocalizedText117 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 13, "XRQQ7VB62YFQRRC87KISJWJEVU513ZNV6RQL02JZQ04CDVO5CCXYONB7F"), resourceCulture);
        }
    }
    
    internal static string LocalizedText127 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 18, "3PALKUMOVL6ZB3WX74WIS1M2RCBVD76JKGRWW6OUME2YOG9T19FC0AU"), resourceCulture);
        }
    }
    
    internal static string LocalizedText137 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 10, "ZDAFT78VHXTCGDXYFCJ9LE6PFT9XBVLKMYRQ7K296V6R6Y9WLREG36JPAQH13KP"), resourceCulture);
        }
    }
    
    internal static string LocalizedText147 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 10, "JHLQQZHIARVF7AZSMW2ZEC6SQ0A0HBTKZADTF29H2U6DT5JE7L"), resourceCulture);
        }
    }
    
    internal static string LocalizedText156 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 14, "3MCX5QQ05WVQ9NPR1F7XIUFK9RS2IB5RAO3YF2K58OPI9MAFYM28CBONMU6U5IN"), resourceCulture);
        }
    }
    
    internal static string LocalizedText166 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 3, "LM6A1KLTFI47LI6XYATB8IMV79JG67QOTS166AGSEV8LR3J4X26ZUU"), resourceCulture);
        }
    }
    
    internal static string LocalizedText176 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 19, "9XX5HGLT5IJZIQ8YQ631J4MCUFTOS2AVY16TPC7YKDGUEB2SO9PEQ52NXZ9C"), resourceCulture);
        }
    }
    
    internal static string LocalizedText186 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 11, "MNTG7JTXLPDIZ9KM2LYXOZVPGWBYO8J852MMMW0S5T69ACC2I6OWN3QMOE"), resourceCulture);
        }
    }
    
    internal static string LocalizedText196 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 2, "MTK5XK733IYZQD8KROQYC9ES35O1J388YJY4ZYF2Y8LM9B1XON5TM9VTGHMRZG"), resourceCulture);
        }
    }
    
    internal static string LocalizedText206 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 6, "PAPQUTT5GMNQU33ZYP6V12ACTQFK4CTSR65OVDFNW0Y77TQ7DIIU4XQZTG5C3T"), resourceCulture);
        }
    }
    
    internal static string LocalizedText217 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 2, "YY6SZVNS5S6NN84H2KLIH9CZJZFV8ZINTWSSYPVCP5WOTT4CO4ZMDD"), resourceCulture);
        }
    }
    
    internal static string LocalizedText227 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 1, "A9X98W1VRI7SDLE0QUP7CLSGPARXAUWVQAVEPL900SHSG9PCR4R39"), resourceCulture);
        }
    }
    
    internal static string LocalizedText237 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 14, "KHVF57NW2GG9WI5G8X9PMVGDK04C2PIASB96GZNXWQZGN7ZM9MVE6MGKKV"), resourceCulture);
        }
    }
    
    internal static string LocalizedText247 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 18, "UAJK7WM07XHBAC78W9ZAC6F4LB6D031AAJF5A4U8GJXMED87A55V"), resourceCulture);
        }
    }
    
    internal static string LocalizedText257 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 16, "9JV0P1J3CJDQEZFKRE638Z2M0XLWTNSFNCTRHZ8YY7PZ9LRWFUPDI8TR"), resourceCulture);
        }
    }
    
    internal static string LocalizedText267 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 10, "XZ1BVA4G88F5UFFPZX7OQG71140QF4ZN8ILEPZ4ZXFAB2SOL"), resourceCulture);
        }
    }
    
    internal static string LocalizedText277 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 0, "A40EGOPRPMFFBLG4L3D0VF0S103AE2H1Y8VN8NM1OPO9DIEHYQFTWGZLO7V"), resourceCulture);
        }
    }
    
    internal static string LocalizedText287 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 14, "J8BMAXNG240YSS35WD6XD7K6YG797HDOGLPFPDVTF1VJGWG5EX0VFJF"), resourceCulture);
        }
    }
    
    internal static string LocalizedText297 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 8, "01VCCBRWTCI8FOZF5WV130XI04HXSCEGCBRKQ0V2JF087F1ZGBO5MY4O1JWJ"), resourceCulture);
        }
    }
    
    internal static string LocalizedText307 {
        get {
            return GetResourceManager().GetString(global::EnabledGate.DecodeString("", 11, "54JN6KTDTW4VL85AGN97RUSM6VKO20QLLWM5F81CIC3MNLWTH78LMBQ9ITOY41Y"), resourceCulture);
        }
    }
}
