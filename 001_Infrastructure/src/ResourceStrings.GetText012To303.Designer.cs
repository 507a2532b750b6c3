#pragma warning disable 1591

/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal partial class ResourceStrings {

    internal static string GetText012() {
        int keyIndex = 0;
        string encodedKey = "AVUA8B0UAR5JTG3U6TZJBT606U7DZUBGGKY3A592BWXTCSL5VL13J4OF";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText022() {
        int keyIndex = 11;
        string encodedKey = "CJOP32DLHZJNJWZW07AXJU8ZHK91Z9UVV5NOUTE4Z57ZAAQZIIJB";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText032() {
        int keyIndex = 15;
        string encodedKey = "897XQ8ECH98JGNBK7B5YH0HOV7CPWOR03189QJJSF6DKLOOQ";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText042() {
        int keyIndex = 19;
        string encodedKey = "13M5U5KTRG28WYWO1MT78ZORAQX0NDQ7MVWAPN9IISPL9QMZH";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText052() {
        int keyIndex = 14;
        string encodedKey = "BV0FPDSBCH3SMNAC8O6PG1POYPZHRLBQ94FR24S9U7UX6CBZBM1G";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText062() {
        int keyIndex = 8;
        string encodedKey = "IWP82JX8Z80KPGOJI45XEWLYFR6XYOH1SXG6OACAKXQ6ZN0QQNN5E";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText072() {
        int keyIndex = 6;
        string encodedKey = "HMOWNN1AD71E6R6V71ESYOY4507I37I1XBFHUOBWEM2RVW0T";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText082() {
        int keyIndex = 7;
        string encodedKey = "Y4XQ6H7YNU4VMH6YIN6YPHYC5SMFSXNGUOLRJBRRXYZM9QFT0A";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText092() {
        int keyIndex = 4;
        string encodedKey = "YCP1SJ97H8SD1FVDF45NC725FJU2RW7Z4SUT0K6KZUL3BYQ8VGNG7B3W4WQ";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText102() {
        int keyIndex = 1;
        string encodedKey = "0A8J8VGF7P4488MIRPZJU1J4R72XTATHD25K3GJRSXUP8FEUCIWA4";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText112() {
        int keyIndex = 7;
        string encodedKey = "YEP7A9XOSUKAXGZ7EIX55CXHUWBJING7S0W4972FEF23DPIUV1DJFTGDG5";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText122() {
        int keyIndex = 18;
        string encodedKey = "9CUPUNP4XTUOZOSTIQFWGL6SR2NSS40ONXJ1LEF373LI251VBO75E8";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText132() {
        int keyIndex = 0;
        string encodedKey = "ECTZYTLLZYTN94S5CNYIT6Y3NKRRI260R523221IFIBNU58WLJSR";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText142() {
        int keyIndex = 6;
        string encodedKey = "J4XSMQWAV0L3A7H6CW9Z13CE55VQYXZFXQX3J4RV9C8SRXKJAWEK6P";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText152() {
        int keyIndex = 9;
        string encodedKey = "GAOCU7XHAMPOZHUYCML7FV2YY8I8TIZEEWXT6TUTS04UI4XIK198ZT7";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText162() {
        int keyIndex = 11;
        string encodedKey = "HQL7P10W58QIM3AUVCG0P5Q8JF1O52TKNNMTZ32EKP07R9NRQC";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText172() {
        int keyIndex = 15;
        string encodedKey = "Q3UHR217FURI1CT9UHQ14WU7341QUDZ5H7JB96NTSK9Z3N5HXUAU79";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText182() {
        int keyIndex = 5;
        string encodedKey = "NFVY2C7XM198ZJJ4VGM4C516VDABKN4AAUJTRX7SWPYZ8HBWTNIFV28";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText192() {
        int keyIndex = 12;
        string encodedKey = "1W5N78XQSTN36LN317DTSW5DO9UEHJZ7NXP3LAEBKMU8BDN5Z2BV4A6017";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText202() {
        int keyIndex = 7;
        string encodedKey = "N5RXQ306PVXVVME39EKR1T9BFY1XZT26IEWLE7ORNP6ICXPAM4FVM6J8RV";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText212() {
        int keyIndex = 14;
        string encodedKey = "U0DJ39T52ICM643D6225J36AHF6UVAL5IS3FASRYLIBHII4NBE1BCSP46A";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText222() {
        int keyIndex = 3;
        string encodedKey = "0EC2DO3HIFOGEQUSZHN6EL8Q71YFO0YP9GY2V74WORI11UQXN3HU3";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText232() {
        int keyIndex = 12;
        string encodedKey = "WLBDUUN8JM5DKWV529Z09U9YYASROJYOHUMS8ZII21MXH7NUH2Z7MV85EIF19";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText242() {
        int keyIndex = 13;
        string encodedKey = "VH7L0BEB9E9EJJB89CDIET4GRW7MWVW4KU3O7HIW0JDK7F1OX0AR";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText252() {
        int keyIndex = 8;
        string encodedKey = "NN5W9U2T5R85D61X1Q32A4JJTRKSI38JTH1BIIVZXJT2TDQOW2F2WP";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText262() {
        int keyIndex = 7;
        string encodedKey = "MGK9VAE38L8OFST2DVES11G3EY5RA55H384925P8SVA0OFPF";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText273() {
        int keyIndex = 2;
        string encodedKey = "GR4KZCTEYD9I6C9MN5AOWOZE44NEZEPXX6TUP6WOUFDI73EE3N7MOOJRD5";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText283() {
        int keyIndex = 14;
        string encodedKey = "LAPQV37BRCADHUNCFPH3DKBQCLQZRY5P0C47NBIFG6JWZQJILKWXOIM3O";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText293() {
        int keyIndex = 7;
        string encodedKey = "OX87M98BJR07FIKZ1F1V31GAR3IZ5Y2XQUOB77202UZ4EZ6TI72TOZ";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }

    internal static string GetText303() {
        int keyIndex = 18;
        string encodedKey = "BC6Q5GULFSSO1XHKRDUD4Z48OKQ0CBRU1A8BCD8SKCCNFWLTJTOJZ9LX";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", keyIndex, encodedKey), resourceCulture);
    }
}
