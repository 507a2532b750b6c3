internal partial class ResourceStrings {

    internal static string GetText01() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 16, "XUPP3N19M2BQ0A6XG6NF7HZZEEDQN480TRKHUP5HIDK9NYKC"), resourceCulture);
    }

    internal static string GetText02() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 10, "NBUW42NUIEO9KAVKCFWVS0BR1NMLQH2H3C4K08FQ69DM4IJL8RBKIUW9PQ6"), resourceCulture);
    }

    internal static string GetText03() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 18, "RXNNJQVC4VOI71PEXIOTJKVRCYXBC7DWPMV2QX5JRCVHPNM65CFDCSHGPJW0E"), resourceCulture);
    }

    internal static string GetText04() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 13, "M24T01YZKK5J41IZCCI74O3E7PESVEW1TNVEJ61X9TZQYFRI2BH1GL"), resourceCulture);
    }

    internal static string GetText05() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 13, "C2A20TJRXJJ6R07EQA2SX6MPXNZA5N8YHNVHG6AXFVA31X2E6K2"), resourceCulture);
    }

    internal static string GetText06() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 13, "9J0E1OWRJRAKAF8B96YVV3ADTX6M77ZZLRN6GEZF1O1I9IS9FEPLQEZRP3MJVG"), resourceCulture);
    }

    internal static string GetText07() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 12, "PRD2OM1M5CAFEAX4HH1NQV7NX2MZXQKA9Y6SY88HHVPH2AIDYSOB41BIFPX6E4"), resourceCulture);
    }

    internal static string GetText08() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 18, "RIQ10I1YIA8PXVL61OQMMXSDU1BNYTGJOG8BHUP3FQK63AOX7EM"), resourceCulture);
    }

    internal static string GetText09() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 10, "ZTAL42S169DRWK7QTUJYSD8X6BU83NYMB46KICQ9JOGMU048DKD"), resourceCulture);
    }

    internal static string GetText10() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 4, "QUM53VW12F4ISU7WO548JZP0EKB4Z0RWIWALHPO9PLL6E01BSFXZ"), resourceCulture);
    }

    internal static string GetText11() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 5, "K9WPE29C6F5HOVOY7VHHRN6AK483W41TI39JGZEF8165BJE89VRV92CTHL2K"), resourceCulture);
    }

    internal static string GetText12() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 3, "S5N1OICXV07090WD289A60VX824VUWW7XS2GC97ZUA4HOFEQSNYY"), resourceCulture);
    }

    internal static string GetText13() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 8, "XRPP1D0BA6IHQ8MOD2C7A5XIPHAP1XCKKXBK3CXI2PR9RWH8W7"), resourceCulture);
    }

    internal static string GetText14() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 19, "BXEFS4I74SWPX52ZNY4LGBNMBJY35EQHJ7L7WTGVR7DOWP2G4H6EVUWUT4"), resourceCulture);
    }

    internal static string GetText15() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 2, "NBQTPJDWV32KDQ6HR2CX2BZJZL2O2XX01C5RSJN06OCARJRI8GIHE"), resourceCulture);
    }

    internal static string GetText16() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 5, "5B8HG6J71GYQD6MBX2D5051AVJYK03MUBOCYY8JY6PJ21XPDD7MF"), resourceCulture);
    }

    internal static string GetText17() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 11, "LL3XCVIFE9ZHTEOQYW6CRTXS781Q4NEHDHBU5ZGPDL1ENSIIR02DXNHVB3"), resourceCulture);
    }

    internal static string GetText18() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 14, "8PRJUXKQEI8QOJG6YL04NWHDGUGRW6S4BAUO7GBUDLYA5FGHT6WZXU"), resourceCulture);
    }

    internal static string GetText19() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 15, "6LO7YCBR2KAUHVE0QC22B3FVC5GV9TIE9LCH605GX3OX5Y8YUQGDBMXUE3"), resourceCulture);
    }

    internal static string GetText20() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 10, "0PZ6R7JCURE7NYH8MBPZ8ADAAZ2B0SK6K17ABUDF6VMC92OSUZKLFXE84MQ"), resourceCulture);
    }

    internal static string GetText21() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 2, "I2RCLEQN4C1UBEQTNCPK6KEOI2GSFJIQMR8OBYXIU1DU4IVXSKZSBYDP313LCDV"), resourceCulture);
    }

    internal static string GetText22() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 3, "BYL2RZKBUVA8Z7X99CMM5CBG7NUNWPZZZAR7HZXRS5OAYHK6JT2"), resourceCulture);
    }

    internal static string GetText23() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 11, "BZP0AV7HAMKWVCMVUB7DAW77VJ1U41GWOBCJIWTJL54H2PH1I21NWX"), resourceCulture);
    }

    internal static string GetText24() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 6, "KE0B1AOYTWMEKAOH4NGXU5SFHR5BDB5T9VVJ3OZ8VX3QGGKI"), resourceCulture);
    }

    internal static string GetText25() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 19, "S6F2MNH5P4OQC47E0MVR6F0U2M4W7QR4JTOI9D5DW775IARL"), resourceCulture);
    }

    internal static string GetText26() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 6, "SH2I01YB9HANNPFFIVHDZR9I9OB3FT7ZOL06UPJWR34MNYV10XTLEKM"), resourceCulture);
    }

    internal static string GetText27() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 13, "6PK52W98RLB311TZDGZNUJISMJZ7EBULDEX4G7JK1IMMB1ANN3QX"), resourceCulture);
    }

    internal static string GetText28() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 3, "QNVGUQ4BJFD2DZBLBF9SG44PHQCPV6MROY1X7I6NK0THBL3K8YQUL1"), resourceCulture);
    }

    internal static string GetText29() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 4, "HH0ABBM1EHY5B956KY11JHDJDGV95Y98Q498316JCHRU58PANCQO"), resourceCulture);
    }

    internal static string GetText30() {
        return ResourceManager.GetString(EnabledGate.DecodeString("", 12, "ZU9JKKEPBFBTJUT2GXG9HBY2B84X79E2XB3MGX42AA71ZOZDO2YDJ846UY"), resourceCulture);
    }
}
