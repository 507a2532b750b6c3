internal partial class ResourceStrings
{
   /// <summary>
   /// Each accessor here works the same way: on every call it builds the resource key by passing an
   /// empty first argument, an integer and a fixed text to EnabledGate.DecodeString, then looks
   /// that key up. The shown code stores nothing, so each call builds the key again.
   /// </summary>
   internal static string LocalizedText014()
   {
      // The lookup reads resourceCulture at call time, so a change to that field changes what
      // later calls return. If GetResourceManager yields a System.Resources.ResourceManager, a key
      // with no entry returns null instead of throwing.
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 1, "MROIB4X9ZJI228TPMYQWM69CV7UJ2HS1YO1ODCC1SS57JKT3DJZVFHC730C8"), resourceCulture);
   }

   internal static string LocalizedText024()
   {
      // The integer and the text form one pair for this key. Changing either one alone changes the
      // key that is looked up, so edit or copy them together.
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "CROY4J5XN38UGOUDZ4WLGLIPQSTITT4Y8N05HPKQNC63KG140AAQ8FG5UD"), resourceCulture);
   }

   internal static string LocalizedText035()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 18, "WBY1L2Q7BSRR7K7LLP7CNXX6U0PZNWJ09AZO4MMR39OO2ASCJT"), resourceCulture);
   }

   internal static string LocalizedText045()
   {
      // The method's name plays no part in building the key. Renaming this accessor does not
      // change which resource it returns, and reusing a name does not make two accessors share an
      // entry.
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 4, "KPBCRRM7WTJMVAVGQUKEOFG4LV1SCZLMT3E86Q6BI6I550L8JTWG"), resourceCulture);
   }

   internal static string LocalizedText055()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 19, "CURP0R8BVL2WWBRGXML84ED94ADHSXLN2GWJHHHDHRD49TVP55TR4B"), resourceCulture);
   }

   internal static string LocalizedText065()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 18, "NXLOBR0NCYTP3WZNS0DX05HV2DM4ZAP703B1W9T6I69ZR4O6R6W80SC1WGIPKM0"), resourceCulture);
   }

   internal static string LocalizedText075()
   {
      // The looked-up value goes straight to the caller. This method adds no fallback, trimming or
      // formatting of its own, so a null or a placeholder-bearing value arrives exactly as
      // GetString returned it.
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 3, "U468HPYQ0XFX64G3WQ80MLSDKF9NF96Q9I53SN1E7JRV4JHQSU4T7JIDF"), resourceCulture);
   }

   internal static string LocalizedText085()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "XN7EEVJ3J6PW5L4ROQ34EDTN8I6LC95FHGLQY3T9JCPYPVWDEG473W"), resourceCulture);
   }

   internal static string LocalizedText094()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 17, "G0FMN5HP501S00UXAPZV36K0A4YGNSNHQVXMJSOLIVMW82BXLM8TQWBEM"), resourceCulture);
   }

   internal static string LocalizedText104()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 18, "9XY5NMOOJQL6H3SMNFHJ0PHWQHVQKD0V492UIQ0GZPBRHO907FNDTORW"), resourceCulture);
   }

   internal static string LocalizedText114()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 8, "JG3KTVIUDC1YOPA1WY1Z9AH6F85VY31HROA1QHOG3HGIMRDO"), resourceCulture);
   }

   internal static string LocalizedText124()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 8, "E552H3S3QRRGURBZOWQTC9HHPU45P8YY3JCBPHJIP3QJPRHY3KN30PPIJ"), resourceCulture);
   }

   internal static string LocalizedText134()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 8, "1JTQWGGKK89Q2BBGPVOAV4DKGRAW5QT4T8549XV5VXIA8SD9A4MXXFFE7GHN3"), resourceCulture);
   }

   internal static string LocalizedText144()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 9, "98RC11R7PI7XNQ8FQ22CYM21N3LHLX36BPJGR8U8HJWA0I2JXLF"), resourceCulture);
   }

   internal static string LocalizedText154()
   {
      // The resource name is computed at run time and is not written as a literal. A text search
      // for a resource name will not lead to this accessor, so trace callers by the method name
      // instead.
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 2, "4EL7QWAFPEQ9E1P4GDYGX5JHGVWF52O214AKDZIAD6AC8ST4JSZCWDP1J3XDK7L"), resourceCulture);
   }

   internal static string LocalizedText164()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 3, "6GMELWXU93V8YWFMXWFJM0GYFX9XNAE2HYSRD3UJBM8V0ZQSBM452CDNKU738"), resourceCulture);
   }

   internal static string LocalizedText174()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 12, "IQD8SLYDUD74C3SCHFG2BT25Q7OBURPBZBKU2U7HRVE4U2X4"), resourceCulture);
   }

   internal static string LocalizedText184()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 14, "ZG80GX41IUT2WH1RVQJNC4LPRXD4DLNAKCFUGKXYMYVNL07FP960AM2LFHVH"), resourceCulture);
   }

   internal static string LocalizedText194()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 11, "5L9IJ8LAEN7X3XEJII84WQ4PON6D3J76BQL2RW17LVSL6DBVN"), resourceCulture);
   }

   internal static string LocalizedText204()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 3, "VBGYTEESWMN0Y86F8NCQHWAFUY325JXI8WMTGL7YCOHH4P9CN8TEKY6"), resourceCulture);
   }

   internal static string LocalizedText214()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 19, "UCX8FQM661O1GMZ6B2JAIS33TLJGDBB7VRHMJP8HHW0AAYFFQ08FHD"), resourceCulture);
   }

   internal static string LocalizedText224()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 14, "5TLO5MGW0K7QAHXANWZSMPWZC56AIGPE6WHML7WDQIFYGQ5N554H52VITT96NHG"), resourceCulture);
   }

   internal static string LocalizedText234()
   {
      // If two accessors pass identical arguments, they return the same string for a given
      // culture. Keep each pair distinct unless the duplication is intended.
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 13, "U64IJXRUGW4LRBJ3162QBJVKX9HVI1UO4L28XFSEJIX7T7FX8O1501M49S12"), resourceCulture);
   }

   internal static string LocalizedText244()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "8NKQVPQN1XQDJT8ZSLTBEDSLVCTBZNUHP0QVIH5A5N4ZKLC30M0WVX95"), resourceCulture);
   }

   internal static string LocalizedText254()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 17, "5WTROBQBYFN2YE5FZNTR4L5OPBBF79GHN0QTGHOW9XZ0A7KFQALJ76"), resourceCulture);
   }

   internal static string LocalizedText264()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 9, "YGJO9TH7EWAT8DXKXC4QOPU2P4W0SG6F5LFH8G46J33O88FXPY091D"), resourceCulture);
   }

   internal static string LocalizedText274()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "BC356IM8AHZCXBK4QAQKZR6XXEASTL7ZJA9AOX5TUP5D8NMEJLKX1IM05J"), resourceCulture);
   }

   internal static string LocalizedText284()
   {
      // Failures in DecodeString or GetResourceManager are not caught here. Any exception they
      // raise passes directly to the caller of this accessor.
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 16, "GZGWWSZ8PI71ERUZNRXW23IWH9I9ZM2HVFAC1R104CJYM7JCV8"), resourceCulture);
   }

   internal static string LocalizedText294()
   {
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 12, "3IG42DPT2C33UHYXOH9ITS8E56JCPJUHDO1J778YY62M98SVV08V7I22IGZ"), resourceCulture);
   }

   internal static string LocalizedText304()
   {
      // Like every method in this class, this one takes no parameters and does nothing beyond the
      // two calls. Whether concurrent calls behave correctly therefore depends only on
      // GetResourceManager, DecodeString and the shared resourceCulture field.
      return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "ZZL8Z12JESJLFPOQ61VVJODJIVWAOJXHJCRAV8QT411L35A667ZN38Y99TF4OXB"), resourceCulture);
   }
}
