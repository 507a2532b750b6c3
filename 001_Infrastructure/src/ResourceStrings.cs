internal partial class ResourceStrings {
    /// <summary>
    /// Builds a resource key by passing an empty string, seed and encodedName to
    /// EnabledGate.DecodeString, then looks that key up through GetResourceManager() using the
    /// shared resourceCulture field. Every accessor in this class follows the same two steps.
    /// Nothing is cached, so each call decodes and looks up again. The seed and the encoded text
    /// work as a pair: changing either one alone changes the key that is requested.
    /// </summary>
    internal static string LocalizedText018() {
        int seed = 6;
        string encodedName = "BFS93N5EKP5R3VEM1USODU6S49Z6FBOAUSXEGDSA19B6J158NTXYDYZ3LHU";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Uses the same decode-then-lookup path; seed 3 here is also used by LocalizedText058 and
    /// LocalizedText288 with different encoded text.
    /// </summary>
    internal static string LocalizedText028() {
        int seed = 3;
        string encodedName = "KVD82IX8RQT4PLDHY7YTGZX4X11UXMG256IZJQXWIU3LRDT3911WMR";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 1 is the most repeated value in the class, shared with LocalizedText189,
    /// LocalizedText238 and LocalizedText268, so the encoded text is what sets each key apart.
    /// </summary>
    internal static string LocalizedText038() {
        int seed = 1;
        string encodedName = "CWLH84F5MX23EB90IKHFSJHDI162KBDAFWEIBO5X3MDB6IO76IV2";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Shares seed 6 with LocalizedText018 and LocalizedText088, so copying a seed between
    /// accessors does not copy a key.
    /// </summary>
    internal static string LocalizedText048() {
        int seed = 6;
        string encodedName = "OKDMGO1K8KYXJ1K8CFTX3DV2MGA6965X42E8W2LIYA8XO4LX6ZA091YC4A";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Follows the same decode-then-lookup path as the other accessors.
    /// </summary>
    internal static string LocalizedText058() {
        int seed = 3;
        string encodedName = "T7M5OTJHNTLLI9NX4O1W1FQ3M3KKPCAPIDZQCTP0KUNIUC2E04JNELC";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 7 recurs in LocalizedText108 and LocalizedText248; keep this seed and encodedName
    /// together if you move or rename the method.
    /// </summary>
    internal static string LocalizedText068() {
        int seed = 7;
        string encodedName = "2MK6TO2I0QCQM71FX4A3DV1IPS9X2N6EBLTQ12PQZRBRJR7D3TFR58IP11";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 15 is shared only with LocalizedText218.
    /// </summary>
    internal static string LocalizedText078() {
        int seed = 15;
        string encodedName = "DS6063GF7VRPLG8HT8FNOTOGK4WFCIYN1B9Q2LDP7XMS1RGOPSAO148FI";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Follows the same path as LocalizedText018, with the same seed but different encoded text.
    /// </summary>
    internal static string LocalizedText088() {
        int seed = 6;
        string encodedName = "N55F17Y18T1BQ8P23ICZLRFXDH2F03VNOUS96JEOJ34SFIOL5TK5EFB27V";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 8 also appears in LocalizedText228 and LocalizedText278.
    /// </summary>
    internal static string LocalizedText098() {
        int seed = 8;
        string encodedName = "HLYSH94UACJMCXFMOPJ0TCQTSA7PCSJLH7TFXFINGY3S3P7MMD1X";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// The lookup uses resourceCulture, so the string returned depends on the culture field at the
    /// moment of the call.
    /// </summary>
    internal static string LocalizedText108() {
        int seed = 7;
        string encodedName = "FFW41K55E3WVFOJBHSSSS5306PCPPZIDYQ063U4J5BGBLQZ419NE3E0GP";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 5 is shared with LocalizedText209 alone.
    /// </summary>
    internal static string LocalizedText118() {
        int seed = 5;
        string encodedName = "QC04ULZXKQFFULF6HKXB39UC5YBWVDVA478RB61O7QEK4JQHYF7";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 12 is shared with LocalizedText258.
    /// </summary>
    internal static string LocalizedText128() {
        int seed = 12;
        string encodedName = "77HHPG1VM1H1LX1KBMW288TXKWY9F1V9IIUBGDW3TKVDK0J95KYQ0JLZ170P";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 10 is shared with LocalizedText199.
    /// </summary>
    internal static string LocalizedText138() {
        int seed = 10;
        string encodedName = "MPLHJPQSWNJXGI69Z8PPTPXESIHRIS6IIBESFG71HD45F1Y9RURIPAJ05J67";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 2 is shared with LocalizedText159, whose name breaks the step-of-ten pattern (148 to
    /// 159). The numeric suffixes are not used by the code as indexes.
    /// </summary>
    internal static string LocalizedText148() {
        int seed = 2;
        string encodedName = "2GA2TCC7YVGEFVSNP2IDO7HL3CS19UJ212ACCNLO5EXQ9O44QHH";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Uses the same seed as LocalizedText148 but a different encoded name.
    /// </summary>
    internal static string LocalizedText159() {
        int seed = 2;
        string encodedName = "5F9FDZZ6Y9ZPFSJALYMYNC2P24E61YT8US7LJRIU64Z7UQIBNXL";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 0 is the lowest in the class and appears nowhere else; it is passed to DecodeString
    /// like any other seed.
    /// </summary>
    internal static string LocalizedText169() {
        int seed = 0;
        string encodedName = "BFFZ2YQ7IUDGXIE30X9IIIBKCIIKGV564HM7UE9092LJHYI15T3F4MU7";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 4 is used only here.
    /// </summary>
    internal static string LocalizedText179() {
        int seed = 4;
        string encodedName = "LQHA29B1KSBYSP0IYWMMI4IM1ZLRNY6BY6Q66ZHZ8TM4VUT6DUCFN8GNBRQ";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Follows the same path as LocalizedText038, with the same seed.
    /// </summary>
    internal static string LocalizedText189() {
        int seed = 1;
        string encodedName = "4IBWCI6YMCNXVW836DKSUX5WXMGM6W8NO2GJQBCMJQPCE1KTGA";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Follows the same path as LocalizedText138, with the same seed.
    /// </summary>
    internal static string LocalizedText199() {
        int seed = 10;
        string encodedName = "H4YATX692N0VXJ1IPHWQISZ1FWB0LXIZPUMLHDVD7ICD8QXYRL";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// The suffix jumps from 209 to 218 next, another break in the naming sequence.
    /// </summary>
    internal static string LocalizedText209() {
        int seed = 5;
        string encodedName = "AA7VK4RLP7ZJM6YTS23O8E1E7G03LMF8WEP5JNLON4HETVOUOM";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Follows the same path as LocalizedText078, with the same seed.
    /// </summary>
    internal static string LocalizedText218() {
        int seed = 15;
        string encodedName = "IOASJL55OQZ54R61YM0BI0FUTVVA9NZIFOW907Q92RZRRK1TOVW";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Follows the same decode-then-lookup path as the other accessors.
    /// </summary>
    internal static string LocalizedText228() {
        int seed = 8;
        string encodedName = "E7AXPNJUD4XBJEPZ6X91WL4G8EF6STFO54Q8QPLC8GBBK55JO92WHVA";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 1 again; the encoded text alone distinguishes this key.
    /// </summary>
    internal static string LocalizedText238() {
        int seed = 1;
        string encodedName = "EUH3UUB4VAHDU3Y9V5DCS2NILJVWVHBCEW798GUFRCA7BRD8XGVO8X";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// The encoded name here is among the shortest in the class. Encoded lengths vary from one
    /// accessor to the next.
    /// </summary>
    internal static string LocalizedText248() {
        int seed = 7;
        string encodedName = "H9NNGEUN1P2S6HYMO10T8YTJX95Q7RA0PS4T7KNFIXK3AFX7";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// This encoded name is among the longest in the class, alongside LocalizedText288.
    /// </summary>
    internal static string LocalizedText258() {
        int seed = 12;
        string encodedName = "9CH9KMN45XDRVAVAV3DFHW9BY9KOSMTG0CG0PJUUBX9J7PJNN0085N8V63X57Z2";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Follows the same decode-then-lookup path as the other accessors.
    /// </summary>
    internal static string LocalizedText268() {
        int seed = 1;
        string encodedName = "43PXBTQPPSPMOHDCXMFJGVLA6MU7TAUY2MTKI1ANYY5443S57IKEJ358";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// The last of the three seed-8 accessors.
    /// </summary>
    internal static string LocalizedText278() {
        int seed = 8;
        string encodedName = "A08U64QM5S1MI3131DOQSGWVOB4Y04PLV3BFZVMC5U3QEAR9V2S8CU2VA";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Shares seed 3 with LocalizedText028 and LocalizedText058.
    /// </summary>
    internal static string LocalizedText288() {
        int seed = 3;
        string encodedName = "H8R16SZALSEVUIH54ZKWDN6QUVAM9IZ2ZNDICR9FTCCZI103S5AW0NXTQIRB4MH";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 18 is the highest value passed to DecodeString in this class.
    /// </summary>
    internal static string LocalizedText298() {
        int seed = 18;
        string encodedName = "G9XT4UY3WL0572FVUY98664J9GD5LVN4JZC8H3YQ2HYUXW6JTDQN";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }

    /// <summary>
    /// Seed 16 is used only here. As with every accessor, the decoded key goes straight into the
    /// lookup and is not stored.
    /// </summary>
    internal static string LocalizedText308() {
        int seed = 16;
        string encodedName = "M49H7OBLURZMEHI7HUISY5BR3U7TD5NELF7YVFL9XVQZ1HWKY5ZAZR911V3HR7";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", seed, encodedName), resourceCulture);
    }
}
