internal partial class ResourceStrings
{
    /// <summary>
    /// Returns a localized string. The resource name given to GetString is not the readable literal
    /// itself but whatever EnabledGate.DecodeString returns for the literal, the number 18 and the
    /// long string together.
    /// </summary>
    internal static string LocalizedText015()
    {
        // The decoding and the lookup both run again on every call, because nothing is cached
        // here.
        return GetResourceManager().GetString(EnabledGate.DecodeString("AdsBlockerDialog_OmschrijfProbleem_Placeholder", 18, "EBKDE7FC5WJGXSJWQ3GT3H2SURVEKGG3HTOO03DOM7RIEO4L9EL"), resourceCulture);
    }

    /// <summary>
    /// Follows the same pattern as the method above, and only the three DecodeString arguments
    /// differ, here with the number 12. Changing any one of them can change the name that is looked
    /// up.
    /// </summary>
    internal static string LocalizedText025()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("AdsBlockerDialog_Advertentieblokker_Detail", 12, "A1SWUC9QNGWLR0IC04NR1K6C24G2BUIDCMX1SVYD494IYA6ZYOI"), resourceCulture);
    }

    /// <summary>
    /// Treat the literal, the number and the long string as one set. Editing the readable first
    /// argument alone does not by itself rename the resource that is looked up.
    /// </summary>
    internal static string LocalizedText034()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("AdsBlockerDialog_BeschrijfProbleem_Detail", 14, "N0EFE6VOS4KT4CF8AIDMG4JWQWB3UZS3BWT5CVWMJ6BX76UEPRP9I50O1"), resourceCulture);
    }

    /// <summary>
    /// Uses the number 15. Like every method in this class, it takes no parameters and reads the
    /// shared resourceCulture field at the moment it is called.
    /// </summary>
    internal static string LocalizedText044()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("AdsBlockerDialog_Advertentieblokker_Header", 15, "55RHBH2VM50VIFMAHA9IZO3EAZGEUQ4TN3HTK8JWDIQ3BBVU"), resourceCulture);
    }

    /// <summary>
    /// resourceCulture is read on each call rather than captured, so a change to that field affects
    /// the next call to this accessor and to all the others.
    /// </summary>
    internal static string LocalizedText054()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("Login_Google_SignIn", 7, "16LM1ZFVBP1GVVNTA9KJAT8IZ8QE8P3QOF1JY562R532FIHNC924J8ZNRK6SY"), resourceCulture);
    }

    /// <summary>
    /// The second argument here is 16, the same value used by LocalizedText225 and
    /// LocalizedText255, while their other two arguments differ.
    /// </summary>
    internal static string LocalizedText064()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("Biometrics_WaitingForUnlock", 16, "LDG1A9Q14Q58BK1NY4EPJNW79CUTVBLJTBZBO29O82NKK7W8O88ELX92AX10QY"), resourceCulture);
    }

    /// <summary>
    /// Any exception thrown by DecodeString or by the GetString lookup is not caught here, so it
    /// reaches the caller.
    /// </summary>
    internal static string LocalizedText074()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("Login_Microsoft_SignIn", 14, "KJ1W4DXA8WHXU7AAEDNVE2TM3JEFE1H57ISFFAFBQ2EESN8KCR7HS0NTJI95DOY"), resourceCulture);
    }

    internal static string LocalizedText084()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("ViewModel_Contact_ButtonDebug_Text", 17, "4WUSSZRQK1LDIELNHL6L58O34F5FHIN1YLYF984PKO207NA5M"), resourceCulture);
    }

    /// <summary>
    /// Uses 6 as the second argument. The number in a method's name does not match this argument or
    /// the literal, so find a text by its DecodeString arguments rather than by its method name.
    /// </summary>
    internal static string LocalizedText095()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("Login_NewUserRegistration", 6, "DB675BZEUBV256934LI8C74SH3CF3B128UBA4GO5F068T8HQA56J"), resourceCulture);
    }

    internal static string LocalizedText105()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("Update_CheckForUpdates", 1, "BI9SJOKUHWXCMBZU05C80T1PNA5WYAHZTTU5Y0G2XFEJEFOM83PQYNFGASS"), resourceCulture);
    }

    /// <summary>
    /// Shares the number 1 with LocalizedText105 and LocalizedText185. A shared number alone does
    /// not make their lookup names equal.
    /// </summary>
    internal static string LocalizedText115()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("Update_UpdateIsDownloadingDetail", 1, "WMWEHJP0WEA3BX6K0TBUBZ6NTJJ6XLO3IFFNBZ576AR0CVP3EXRFQJMS"), resourceCulture);
    }

    internal static string LocalizedText125()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("PasswordChange_SavedDetail", 12, "JJKDY4W40Z1NCZ61VK97XZ5J59D8EKM266KUXYN7KLPCSHWTKO"), resourceCulture);
    }

    /// <summary>
    /// Whatever GetString returns, including null, is passed back unchanged, because no fallback
    /// text is supplied here.
    /// </summary>
    internal static string LocalizedText135()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("MainWindow_ChangePasswordMenuItem", 9, "ZH9JOE6NHC3YIULQCLNJ1EBL6UZCKVMYIY77Q5KGL1JLD39SUUVJ90"), resourceCulture);
    }

    internal static string LocalizedText145()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("ViewModel_Contact_ASTxt", 10, "U2XYMY9C9I5I5CM95GJ8OBAX7XQ66UEOHDAQ9LARUCB0TMRC0P1AS"), resourceCulture);
    }

    internal static string LocalizedText155()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("PasswordChange_InvalidPassword", 13, "MO2380UX1BW0A387D98GVX0SVJE6W56EYCFINMO2U0JF7MAP4"), resourceCulture);
    }

    /// <summary>
    /// Uses 19, the largest second argument in this class, which it shares with LocalizedText275.
    /// Across all the methods these values run from 0 to 19.
    /// </summary>
    internal static string LocalizedText165()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("PasswordChange_SameAsCurrent", 19, "8ISXJF9XTHUWN5I4V4Z0I9Y267GO5YWH6K3U32MPR0W6NG2L"), resourceCulture);
    }

    internal static string LocalizedText175()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("PasswordChange_ExpiryDetail", 8, "LSPA20HKDCZIR51HHAXHTFQMXERE47FNCGAU9J2V05IJCEUMY6J7RZE"), resourceCulture);
    }

    internal static string LocalizedText185()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("Update_Shutdown", 1, "T3FCCY1FPK1U9MYQRWFDVWXQJMBRURLTIHLR6A2NCFVM8MU9W2VEC"), resourceCulture);
    }

    /// <summary>
    /// Each accessor builds its lookup name on its own. Adding a new text therefore means adding a
    /// new method with its own three DecodeString arguments.
    /// </summary>
    internal static string LocalizedText195()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("Login_BioUnlock_Title", 11, "PM69ZJMJU2719ID4M3J1A1L2UZ81Z2L256GG5ZZVUKKL6FA2WW"), resourceCulture);
    }

    internal static string LocalizedText205()
    {
        // The second argument is 0, the smallest value used in this class, which it shares only
        // with LocalizedText305.
        return GetResourceManager().GetString(EnabledGate.DecodeString("Login_RememberPassword", 0, "GHZUCJD1L2ZKOXOYW1J3FEOFLRPK4VY6OUVE51O1VAY1XN9I3U03HSIPRS4E"), resourceCulture);
    }

    internal static string LocalizedText215()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("ViewModel_Contact_ASTitle", 10, "YD8VXXXD9Q6OVSU316OQ7VIYQHBMQRXCEV2SU270NG8ISDS0F7PGIYR0ST"), resourceCulture);
    }

    internal static string LocalizedText225()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("Zeus_FlightModeMass", 16, "FZ319NIBHMJOGGCNBY8SE0IEOIR5KB677T1N1YMRP8M7XOV2L"), resourceCulture);
    }

    internal static string LocalizedText235()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("ViewModel_Contact_TbDescription", 8, "OFA3I735O8UKHVB6NFKQG8E4II3RYF5EJD65J1UMLMT331D4"), resourceCulture);
    }

    internal static string LocalizedText245()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("Login_UserHeader", 12, "BGGPNME7H44OITQ8JAOC6GPXM471JH3UMDBFBMM7LIDIKIZOB"), resourceCulture);
    }

    internal static string LocalizedText255()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("MainWindow_PreferencesMenuItem", 16, "V9O9RAWD5Y6USJAX54UXA33EPP1BLBHZX3WFC71O18QK3DA5AKX7MJ8H8NBNRB"), resourceCulture);
    }

    internal static string LocalizedText265()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("ViewModel_Contact_Header", 12, "J30UG04FT0MSP5102ZNC1OW59F30KNP102H73HXBT2LVM9U77ZAVUYO93H0"), resourceCulture);
    }

    internal static string LocalizedText275()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("ViewModel_Contact_Button_Check_Text", 19, "HBOFFWBGJNIAP3SXS0SPCGDOELOO8IB1GUZEYISIJU3BQLU9POT6"), resourceCulture);
    }

    internal static string LocalizedText285()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("Login_WindowTitle", 3, "M0PO3SLVB4FJR5485WN76C46QUGIJYG9GTA0UGVJSZI9FUJ5YPWQD9"), resourceCulture);
    }

    internal static string LocalizedText295()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("Login_ActionButton", 4, "JZL5WAQ6T4ENCCI4TLMQC89M3E8QPIGWFBR1N8XO7RCM4E7YE4798ZERRS"), resourceCulture);
    }

    /// <summary>
    /// Uses 0 as its second argument, like LocalizedText205. Apart from that, it follows the same
    /// decode-then-lookup pattern as every method above.
    /// </summary>
    internal static string LocalizedText305()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("PasswordChange_Title", 0, "5E401POA91FF83KLJLMWJZZQ9PAMCLGFGI9DNE2ES2WO9NI41HZGF3"), resourceCulture);
    }
}
