internal partial class ResourceStrings
{
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage013()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 1, "IV0ZS05OMEKP0K0E459GWIDEEOJLU77BJ5GC9DMHED40WGGQUFTE4YP2UVGKE"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage023()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 11, "RU6G6EIIZ34M9OSZ5FKJU1X3K9GHS6QPEP41H7ARAFQUODPDWG8TXNFHVCR"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage033()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 3, "NNVGCMHVSWTMGN58BMXFCAYZGIJGB5SMIFHN5R8MJI9C0SIKPS5IU3JNB0RZERM"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage043()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 8, "KW0DKW00JMRX63WVY8X698D8OEYEOS4M3GGS3AL9MH8OXJGTGACDQFVYQ3KD"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage053()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 16, "IR8I56BBMGIBZWF4B1XA48D11DOP2INWHWY245IA9CJYXNW5SMQO"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage063()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 0, "QCU33C6TGL39HW9GHACW4S0R2XVB1GB9XOGLEL99RZ60VXO4FWKXZUPH6A92"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage073()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 5, "F8BLBNQ4J1VA4JR6UIGC65A6MNVT9VXDNTWUZ5VA7PCC63597I"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage083()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 1, "FFVBLSULJI33VGXQAQDS9K7JQ53Y558D6FO5JOH1SVTQ585MWBMRRWG"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage093()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 14, "C6QS0G7T3E9X4USO0OOXXG87Q1J9PMNW1CLXTKI4LGQXBYYJPUD"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage103()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 7, "BI4ZS8NKKRDKRTVF5GHN310F50N0V794AC0NSJ9SQ462ES2GEW31N9"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage113()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 13, "1LCX0GZLF3LUY86MXFSTCLFWJ7BZ0O1U2W9LHMF6PXXJJW5S"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage123()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 8, "W2B34NQCD26AOEYW7ZR19DM02OGIY5VFCP37A0R6XIFQ0JT96BI6WCD"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage133()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 0, "HXV9TC1QTNJJFUHWVC9M42L0BQ682YFML00F21QUEBW224W1ZA39V7DZ1"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage143()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 9, "C6J4FALWT8WXI7H6QPPLVV185HXYL1WJ7FXFLM43YWDY07E92IS7"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage153()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 18, "0JPPV684SPY60UGEXZ0JQB6K0ZJ6BQDTHBZ1J6GQ2NTTBLMT76UWVHQMUE9HGX7"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage163()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 8, "00ULKJTILKTO4X2382W9N6U8ELOXIHZSUZMD7FV326SE4WRW5"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage173()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 14, "5KCIM49PJ256L4LOHMMZ4VI3NYGZWM3V45X6HN6OIF1J79C4IMDEI"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage183()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 4, "W5FS53HR49X9Q58XYXXGN7NEFEZRZJ50PP2RMKCGCYE4NBW5TA2OM7B0JFFIDHD"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage193()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 5, "3OVN36ZB712TG26J48XQCMRSSKAA5QRYTN42BN58VAUBR1XIZ0QBOZ91X4GAI"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage203()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 3, "O4BMEG8JRJD1R7G6CF1WBNBQKT0O5ZMDMJO4PD8MDHGLB36F3Z4QY09OCSQWA"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage213()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 10, "MSB55XHVYOEH613N9JM0JICEP3SPWVJW6G4FJ6RG0YPZKE31FPNEPGM3S8TMOJ"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage223()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 17, "YAM9N9MRF370NFOI64UP96C247EGNJ377V447BIVMXPE7TQKAFGDLFW"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage233()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 13, "KUJEYDVFIHGFSE8O2D851LS3CIJ2W545XBUN0ELAL7R1CEYJXACTOBXKH6"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage243()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 9, "L2SVJ017W85BWE7FX7MC3SOQJ8XQCXX24YB0M8GRVN2RN0JUQH9PQHM0ZEF"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage253()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 9, "L9DO22HUJ5UEZ5UWB0RDO6HPAO4LQ4VUK10FA4RXHOVBSBT5YXFEI79"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage263()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 13, "WMGP4TI7FAM5AWTA68F955I01LTY50U31PR6Y8R9WYJYLM4ELO8PL"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage272()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 4, "6DJM32H9L10IA57WEAHTKLGNLACR5RBNYLVNI8ZHCOPSYQU0NUOBFRHYO"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage282()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 4, "XNJURUEROFQ4Y6K0KHK407GEO24GMXQMUVR5IZP9E3PJJF785GEWSMH"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage292()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 11, "2GSWMXR21K1B64FGVUBDQL2GQOI9Z8PRO83S9KQ9M9FWJIYBJAU9IXP"), resourceCulture);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string LocalizedMessage302()
    {
        return ResourceManager.GetString(global::EnabledGate.DecodeString("", 1, "MQTS48ROXK0DOQZTIHMLGK53OE5FL1D03KGBZFJA6N8SHJQU98I773WX46K7V"), resourceCulture);
    }
}
