/*
 * Maps each CognitoEnvironment value to its Amazon Cognito connection data: app client ids, user
 * pool and identity pool ids, hosted domains, service and API URLs, the AWS RegionEndpoint and,
 * for five environments, the SSO client, domain and redirect URL. The static constructor fills all
 * private fields once, before any member is first used. Each lookup method is a switch over the
 * environment that returns one of those fields or builds a value from several of them. Wrappers
 * such as GetUserPoolId, GetAuthorizeUrl, GetTokenUrl and GetRedirectUri route through
 * GetConnectionSettings, GetRegion and the SSO lookups. Environments that a lookup does not list
 * make it throw instead of returning a default.
 */
using System;
using Amazon;
using JaldaTra.Application.CustomerSystem;

/// <summary>
/// Holds no instance state. Callers read everything through static lookups keyed by
/// CognitoEnvironment, apart from the public TemporaryUsername field.
/// </summary>
public static class CognitoSettings
{
    /// <summary>
    /// This shared domain is passed to ConnectionSettings for Australia, Usa, ProductionUs, Canada,
    /// Frankfurt and Nordic. SapTest and SapStaging use TestDomain, SapDev uses DevelopmentDomain
    /// and Production uses ProductionDomain.
    /// </summary>
    private static readonly string DefaultDomain;
    private static readonly string UnitedStatesIdentityPoolId;
    private static readonly string UnitedStatesClientId;
    private static readonly string UnitedStatesUserPoolId;
    private static readonly string UnitedStatesServiceUrl;
    private static readonly string UnitedStatesApiUrl;
    private static readonly string CanadaUserPoolId;
    private static readonly string CanadaClientId;
    private static readonly string CanadaIdentityPoolId;
    private static readonly string CanadaServiceUrl;
    private static readonly string CanadaApiUrl;
    private static readonly string AustraliaIdentityPoolId;
    private static readonly string AustraliaClientId;
    private static readonly string AustraliaUserPoolId;
    private static readonly string AustraliaServiceUrl;
    private static readonly string AustraliaApiUrl;
    private static readonly string EuropeIdentityPoolId;
    private static readonly string EuropeClientId;
    private static readonly string EuropeUserPoolId;
    private static readonly string EuropeServiceUrl;
    private static readonly string EuropeApiUrl;
    /// <summary>
    /// ProductionUs is the only environment outside EUCentral1 with an alternate service URL and
    /// SSO settings. It resolves to RegionEndpoint.USEast1 like Usa, but it keeps its own pool and
    /// client ids.
    /// </summary>
    private static readonly string ProductionUsIdentityPoolId;
    private static readonly string ProductionUsServiceUrl;
    private static readonly string ProductionUsAlternateServiceUrl;
    private static readonly string ProductionUsApiUrl;
    private static readonly string ProductionUsClientId;
    private static readonly string ProductionUsUserPoolId;
    private static readonly string ProductionUsSsoClientId;
    private static readonly string ProductionUsSsoDomain;
    /// <summary>
    /// Each SSO redirect URL is composed in the static constructor as a ConfigValues member
    /// followed by a value from EnabledGate.DecodeString. Every SSO environment uses a different
    /// ConfigValues member.
    /// </summary>
    private static readonly string ProductionUsSsoRedirectUrl;
    private static readonly string DevelopmentIdentityPoolId;
    private static readonly string DevelopmentServiceUrl;
    private static readonly string DevelopmentApiUrl;
    private static readonly string DevelopmentAlternateServiceUrl;
    private static readonly string DevelopmentClientId;
    private static readonly string DevelopmentUserPoolId;
    private static readonly string DevelopmentDomain;
    private static readonly string DevelopmentSsoClientId;
    private static readonly string DevelopmentSsoDomain;
    private static readonly string DevelopmentSsoRedirectUrl;
    private static readonly string TestIdentityPoolId;
    private static readonly string TestServiceUrl;
    private static readonly string TestApiUrl;
    private static readonly string TestClientId;
    /// <summary>
    /// GetRegionalUserPoolId picks this pool only when regionName equals
    /// RegionEndpoint.EUNorth1.SystemName. TestUserPoolId serves every other region name, including
    /// null.
    /// </summary>
    private static readonly string TestNorthUserPoolId;
    private static readonly string TestUserPoolId;
    private static readonly string TestDomain;
    private static readonly string TestAlternateServiceUrl;
    private static readonly string TestSsoClientId;
    private static readonly string TestSsoDomain;
    private static readonly string TestSsoRedirectUrl;
    private static readonly string StagingIdentityPoolId;
    private static readonly string StagingServiceUrl;
    private static readonly string StagingApiUrl;
    private static readonly string StagingClientId;
    private static readonly string StagingUserPoolId;
    private static readonly string StagingAlternateServiceUrl;
    private static readonly string StagingSsoClientId;
    private static readonly string StagingSsoDomain;
    private static readonly string StagingSsoRedirectUrl;
    private static readonly string ProductionIdentityPoolId;
    private static readonly string ProductionServiceUrl;
    private static readonly string ProductionApiUrl;
    private static readonly string ProductionClientId;
    /// <summary>
    /// The Production counterpart of TestNorthUserPoolId, chosen by the same EUNorth1 name
    /// comparison. ProductionUserPoolId covers all other region names.
    /// </summary>
    private static readonly string ProductionNorthUserPoolId;
    private static readonly string ProductionUserPoolId;
    private static readonly string ProductionDomain;
    private static readonly string ProductionAlternateServiceUrl;
    private static readonly string ProductionSsoClientId;
    private static readonly string ProductionSsoDomain;
    private static readonly string ProductionSsoRedirectUrl;
    /// <summary>
    /// Nordic is the only environment mapped to RegionEndpoint.EUNorth1, yet it has a single user
    /// pool. The regionName passed to GetConnectionSettings therefore plays no part for it.
    /// </summary>
    private static readonly string NordicClientId;
    private static readonly string NordicUserPoolId;
    private static readonly string NordicIdentityPoolId;
    private static readonly string NordicServiceUrl;
    private static readonly string NordicApiUrl;

    /// <summary>
    /// The user of the temporary-password sign-in (CognitoAuthService.GetAccessTokenAsync).
    /// </summary>
    public static readonly string TemporaryUsername;

    /// <summary>
    /// The SSO app client's id when asked for, else the environment's app client.
    /// </summary>
    public static string GetClientId(CognitoEnvironment environment, bool sso) => sso ? GetSsoClientId(environment) : GetClientId(environment);

    /// <summary>
    /// Takes the region from GetRegion and reads HostName from the ConnectionSettings built for
    /// that region's SystemName. For SapTest and Production that region is EUCentral1, so
    /// GetRegionalUserPoolId takes its non-North branch and the north pools are never reached
    /// through this method. They come only from calling GetConnectionSettings with the EUNorth1
    /// name.
    /// </summary>
    public static string GetUserPoolId(CognitoEnvironment environment) => GetConnectionSettings(environment, GetRegion(environment).SystemName).HostName;

    /// <summary>
    /// The name shown for an environment in the region list.
    /// </summary>
    public static string GetDisplayName(CognitoEnvironment environment) => environment.ToString();

    /// <summary>
    /// Returns the same value as GetSsoRedirectUrl. It therefore throws NotImplementedException for
    /// every environment except Production, SapStaging, SapTest, SapDev and ProductionUs.
    /// </summary>
    public static string GetRedirectUri(CognitoEnvironment environment) => GetSsoRedirectUrl(environment);

    /// <summary>
    /// The hosted sign-in endpoints of the environment's SSO domain (OAuth 2.0 authorize and token).
    /// </summary>
    public static string GetAuthorizeUrl(CognitoEnvironment environment) => $"https://{GetSsoDomain(environment)}/oauth2/authorize";

    public static string GetTokenUrl(CognitoEnvironment environment) => $"https://{GetSsoDomain(environment)}/oauth2/token";

    /// <summary>
    /// Returns the app client id for each of the ten listed environments; the sso overload above
    /// calls this when sso is false. GetConnectionSettings passes the same fields as its second
    /// argument, so both give the same client only while their switches name the same field for
    /// each case.
    /// </summary>
    public static string GetClientId(CognitoEnvironment environment)
    {
        switch (environment)
        {
            case CognitoEnvironment.Australia:
                return AustraliaClientId;
            case CognitoEnvironment.Usa:
                return UnitedStatesClientId;
            case CognitoEnvironment.SapTest:
                return TestClientId;
            case CognitoEnvironment.ProductionUs:
                return ProductionUsClientId;
            case CognitoEnvironment.SapDev:
                return DevelopmentClientId;
            case CognitoEnvironment.Canada:
                return CanadaClientId;
            case CognitoEnvironment.Production:
                return ProductionClientId;
            case CognitoEnvironment.Frankfurt:
                return EuropeClientId;
            case CognitoEnvironment.Nordic:
                return NordicClientId;
            case CognitoEnvironment.SapStaging:
                return StagingClientId;
            default:
                // Any other CognitoEnvironment value, such as an integer cast to the enum, ends
                // here. The exception message is the environment's name followed by a string from
                // EnabledGate.DecodeString; every default branch below follows this pattern.
                string message = $"{environment}{EnabledGate.DecodeString("", 9, "1GDEHVONHQLVHOW1I1O9ZQ5XT3BO6VWZIWYCWWV9QANUAMMJP4AD4IP0ZVFAQST")}";
                throw new NotImplementedException(message);
        }
    }

    /// <summary>
    /// Builds a new ConnectionSettings on each call from the environment's user pool id, app client
    /// id, identity pool id and domain, in that argument order. Only SapTest and Production use
    /// regionName, which they pass to GetRegionalUserPoolId. For example, SapTest with "eu-north-1"
    /// gets TestNorthUserPoolId, while SapTest with "eu-central-1" or null gets TestUserPoolId.
    /// </summary>
    public static ConnectionSettings GetConnectionSettings(CognitoEnvironment environment, string regionName)
    {
        switch (environment)
        {
            case CognitoEnvironment.Australia:
                return new ConnectionSettings(AustraliaUserPoolId, AustraliaClientId, AustraliaIdentityPoolId, DefaultDomain);
            case CognitoEnvironment.Usa:
                return new ConnectionSettings(UnitedStatesUserPoolId, UnitedStatesClientId, UnitedStatesIdentityPoolId, DefaultDomain);
            case CognitoEnvironment.SapTest:
                return new ConnectionSettings(GetRegionalUserPoolId(environment, regionName), TestClientId, TestIdentityPoolId, TestDomain);
            case CognitoEnvironment.ProductionUs:
                return new ConnectionSettings(ProductionUsUserPoolId, ProductionUsClientId, ProductionUsIdentityPoolId, DefaultDomain);
            case CognitoEnvironment.SapDev:
                return new ConnectionSettings(DevelopmentUserPoolId, DevelopmentClientId, DevelopmentIdentityPoolId, DevelopmentDomain);
            case CognitoEnvironment.Canada:
                return new ConnectionSettings(CanadaUserPoolId, CanadaClientId, CanadaIdentityPoolId, DefaultDomain);
            case CognitoEnvironment.Production:
                return new ConnectionSettings(GetRegionalUserPoolId(environment, regionName), ProductionClientId, ProductionIdentityPoolId, ProductionDomain);
            case CognitoEnvironment.Frankfurt:
                return new ConnectionSettings(EuropeUserPoolId, EuropeClientId, EuropeIdentityPoolId, DefaultDomain);
            case CognitoEnvironment.Nordic:
                return new ConnectionSettings(NordicUserPoolId, NordicClientId, NordicIdentityPoolId, DefaultDomain);
            case CognitoEnvironment.SapStaging:
                // SapStaging shares TestDomain with SapTest but, unlike it, has one fixed user
                // pool, so regionName is ignored here.
                return new ConnectionSettings(StagingUserPoolId, StagingClientId, StagingIdentityPoolId, TestDomain);
            default:
                string message = $"{environment}{EnabledGate.DecodeString("", 12, "ZFYSUVS27XZFYFHILTREA20Z5IFZU5558G7ELH89WM8BTJIL2UX2NZB")}";
                throw new NotImplementedException(message);
        }
    }

    /// <summary>
    /// Every one of the ten environments has an API URL, and unlike GetServiceUrl there is no
    /// alternate variant.
    /// </summary>
    public static string GetApiUrl(CognitoEnvironment environment)
    {
        switch (environment)
        {
            case CognitoEnvironment.Australia:
                return AustraliaApiUrl;
            case CognitoEnvironment.Usa:
                return UnitedStatesApiUrl;
            case CognitoEnvironment.SapTest:
                return TestApiUrl;
            case CognitoEnvironment.ProductionUs:
                return ProductionUsApiUrl;
            case CognitoEnvironment.SapDev:
                return DevelopmentApiUrl;
            case CognitoEnvironment.Canada:
                return CanadaApiUrl;
            case CognitoEnvironment.Production:
                return ProductionApiUrl;
            case CognitoEnvironment.Frankfurt:
                return EuropeApiUrl;
            case CognitoEnvironment.Nordic:
                return NordicApiUrl;
            case CognitoEnvironment.SapStaging:
                return StagingApiUrl;
            default:
                string message = $"{environment}{EnabledGate.DecodeString("", 15, "ELM46KH2B47IPQR3BV26Z70U26GLBCQ89J06F5ZZ2OUE014T10F5T55EJV0")}";
                throw new NotImplementedException(message);
        }
    }

    /// <summary>
    /// The alternate flag chooses between two URLs only for SapDev, SapTest, SapStaging, Production
    /// and ProductionUs. Nordic, Usa, Canada, Australia and Frankfurt have one service URL and
    /// ignore the flag; for example, GetServiceUrl(Canada, true) returns CanadaServiceUrl.
    /// </summary>
    public static string GetServiceUrl(CognitoEnvironment environment, bool alternate)
    {
        switch (environment)
        {
            case CognitoEnvironment.SapDev:
                return alternate ? DevelopmentAlternateServiceUrl : DevelopmentServiceUrl;
            case CognitoEnvironment.SapTest:
                return alternate ? TestAlternateServiceUrl : TestServiceUrl;
            case CognitoEnvironment.SapStaging:
                return alternate ? StagingAlternateServiceUrl : StagingServiceUrl;
            case CognitoEnvironment.Production:
                return alternate ? ProductionAlternateServiceUrl : ProductionServiceUrl;
            case CognitoEnvironment.Nordic:
                return NordicServiceUrl;
            case CognitoEnvironment.Usa:
                return UnitedStatesServiceUrl;
            case CognitoEnvironment.Canada:
                return CanadaServiceUrl;
            case CognitoEnvironment.Australia:
                return AustraliaServiceUrl;
            case CognitoEnvironment.Frankfurt:
                return EuropeServiceUrl;
            case CognitoEnvironment.ProductionUs:
                return alternate ? ProductionUsAlternateServiceUrl : ProductionUsServiceUrl;
            default:
                string message = $"{environment}{EnabledGate.DecodeString("", 19, "P6Z4AQMX0C0P30UWQLDSXKDJ8JYN8QZPCI1HH636RW3IUIKE")}";
                throw new NotImplementedException(message);
        }
    }

    /// <summary>
    /// Each environment has a fixed AWS region. SapTest, SapDev, Production, Frankfurt and
    /// SapStaging share EUCentral1, Usa and ProductionUs share USEast1, and Australia, Canada and
    /// Nordic each have their own. GetUserPoolId passes this region's SystemName to
    /// GetConnectionSettings.
    /// </summary>
    public static RegionEndpoint GetRegion(CognitoEnvironment environment)
    {
        switch (environment)
        {
            case CognitoEnvironment.Australia:
                return RegionEndpoint.APSoutheast2;
            case CognitoEnvironment.Usa:
                return RegionEndpoint.USEast1;
            case CognitoEnvironment.SapTest:
                return RegionEndpoint.EUCentral1;
            case CognitoEnvironment.ProductionUs:
                return RegionEndpoint.USEast1;
            case CognitoEnvironment.SapDev:
                return RegionEndpoint.EUCentral1;
            case CognitoEnvironment.Canada:
                return RegionEndpoint.CACentral1;
            case CognitoEnvironment.Production:
                return RegionEndpoint.EUCentral1;
            case CognitoEnvironment.Frankfurt:
                return RegionEndpoint.EUCentral1;
            case CognitoEnvironment.Nordic:
                return RegionEndpoint.EUNorth1;
            case CognitoEnvironment.SapStaging:
                return RegionEndpoint.EUCentral1;
            default:
                string message = $"{environment}{EnabledGate.DecodeString("", 18, "MJG2A2SDHOJEHMXKMDZ5BSJ5BY5ZQWPZMEP0K4IBZWSO6VGKJTRMF7")}";
                throw new NotImplementedException(message);
        }
    }

    /// <summary>
    /// Returns identity pool ids for the ten environments. GetConnectionSettings reads the same
    /// fields for its third argument.
    /// </summary>
    public static string GetIdentityPoolId(CognitoEnvironment environment)
    {
        switch (environment)
        {
            case CognitoEnvironment.Australia:
                return AustraliaIdentityPoolId;
            case CognitoEnvironment.Usa:
                return UnitedStatesIdentityPoolId;
            case CognitoEnvironment.SapTest:
                return TestIdentityPoolId;
            case CognitoEnvironment.ProductionUs:
                return ProductionUsIdentityPoolId;
            case CognitoEnvironment.SapDev:
                return DevelopmentIdentityPoolId;
            case CognitoEnvironment.Canada:
                return CanadaIdentityPoolId;
            case CognitoEnvironment.Production:
                return ProductionIdentityPoolId;
            case CognitoEnvironment.Frankfurt:
                return EuropeIdentityPoolId;
            case CognitoEnvironment.Nordic:
                return NordicIdentityPoolId;
            case CognitoEnvironment.SapStaging:
                return StagingIdentityPoolId;
            default:
                string message = $"{environment}{EnabledGate.DecodeString("", 4, "V8AH9JZT1CC1RBRPWP4HOFWZZZKKPMUCT314W86NRUGBT5ZBD88T6GSR6IYXJ")}";
                throw new NotImplementedException(message);
        }
    }

    /// <summary>
    /// Only five environments have an SSO app client. Every other value, including Usa, Canada,
    /// Australia, Frankfurt and Nordic, throws here, which also makes GetClientId with sso set to
    /// true throw for them.
    /// </summary>
    public static string GetSsoClientId(CognitoEnvironment environment)
    {
        switch (environment)
        {
            case CognitoEnvironment.Production:
                return ProductionSsoClientId;
            case CognitoEnvironment.SapStaging:
                return StagingSsoClientId;
            case CognitoEnvironment.SapTest:
                return TestSsoClientId;
            case CognitoEnvironment.SapDev:
                return DevelopmentSsoClientId;
            case CognitoEnvironment.ProductionUs:
                return ProductionUsSsoClientId;
            default:
                string message = $"{environment}{EnabledGate.DecodeString("", 4, "M6PUIT8N8MCMY87T3R6MI7GV66IGA56SI6J25TOBFZYBZXWJ1BQ")}";
                throw new NotImplementedException(message);
        }
    }

    /// <summary>
    /// Covers the same five environments as GetSsoClientId. GetAuthorizeUrl and GetTokenUrl depend
    /// on it, so giving an environment SSO takes a case here, in GetSsoClientId and in
    /// GetSsoRedirectUrl.
    /// </summary>
    public static string GetSsoDomain(CognitoEnvironment environment)
    {
        switch (environment)
        {
            case CognitoEnvironment.Production:
                return ProductionSsoDomain;
            case CognitoEnvironment.SapStaging:
                return StagingSsoDomain;
            case CognitoEnvironment.SapTest:
                return TestSsoDomain;
            case CognitoEnvironment.SapDev:
                return DevelopmentSsoDomain;
            case CognitoEnvironment.ProductionUs:
                return ProductionUsSsoDomain;
            default:
                string message = $"{environment}{EnabledGate.DecodeString("", 2, "BODJUM8T9VHXPGGIUH31MPKUQTOUR9RXG2UDPUYDVNHG5SNV6ERTX0ETCG158")}";
                throw new NotImplementedException(message);
        }
    }

    /// <summary>
    /// Returns the redirect URLs composed in the static constructor; GetRedirectUri exposes the
    /// same value under another name.
    /// </summary>
    public static string GetSsoRedirectUrl(CognitoEnvironment environment)
    {
        switch (environment)
        {
            case CognitoEnvironment.Production:
                return ProductionSsoRedirectUrl;
            case CognitoEnvironment.SapStaging:
                return StagingSsoRedirectUrl;
            case CognitoEnvironment.SapTest:
                return TestSsoRedirectUrl;
            case CognitoEnvironment.SapDev:
                return DevelopmentSsoRedirectUrl;
            case CognitoEnvironment.ProductionUs:
                return ProductionUsSsoRedirectUrl;
            default:
                string message = $"{environment}{EnabledGate.DecodeString("", 7, "OAKV2AA5X8UMZGUXJ2E4YPXV8UIBLD190I6HQ0I7BCJO4PGPO9Z")}";
                throw new NotImplementedException(message);
        }
    }

    /// <summary>
    /// Chooses the north or default user pool by an exact, case-sensitive comparison of regionName
    /// with RegionEndpoint.EUNorth1.SystemName, so a null or differently cased name falls to the
    /// default pool. GetConnectionSettings calls this only for SapTest and Production, so the throw
    /// below needs a call for some other environment.
    /// </summary>
    private static string GetRegionalUserPoolId(CognitoEnvironment environment, string regionName)
    {
        if (environment == CognitoEnvironment.SapTest)
        {
            return regionName == RegionEndpoint.EUNorth1.SystemName ? TestNorthUserPoolId : TestUserPoolId;
        }
        if (environment == CognitoEnvironment.Production)
        {
            return regionName == RegionEndpoint.EUNorth1.SystemName ? ProductionNorthUserPoolId : ProductionUserPoolId;
        }
        // The exception carries the environment as its actual value, a parameter name from
        // EnabledGate.DecodeString and no message.
        throw new ArgumentOutOfRangeException(EnabledGate.DecodeString("", 8, "II934PTN6QPBY3M58FCVCOQFMJ77WXI6QG4QISJS4M21FYAUQ0C9BL"), environment, null);
    }

    /// <summary>
    /// Runs once, before the first access to any static member, and is the only place where the
    /// readonly fields can be assigned. If any call here throws, the runtime wraps the error in
    /// TypeInitializationException, and every later use of CognitoSettings fails the same way.
    /// </summary>
    static CognitoSettings()
    {
        // Every field below is assigned from EnabledGate.DecodeString with this seed and key. The
        // five SSO redirect URLs also have a ConfigValues member concatenated in front.
        int seed = 11;
        string key = "1BIE2SEF5413YYLFIEERQBMN4DCWNCBQ2S0S52GYEV8S6KZCNTO3DX0ZVA5T9";
        DefaultDomain = EnabledGate.DecodeString("", seed, key);
        UnitedStatesIdentityPoolId = EnabledGate.DecodeString("", seed, key);
        UnitedStatesClientId = EnabledGate.DecodeString("", seed, key);
        UnitedStatesUserPoolId = EnabledGate.DecodeString("", seed, key);
        UnitedStatesServiceUrl = EnabledGate.DecodeString("", seed, key);
        UnitedStatesApiUrl = EnabledGate.DecodeString("", seed, key);
        CanadaUserPoolId = EnabledGate.DecodeString("", seed, key);
        CanadaClientId = EnabledGate.DecodeString("", seed, key);
        CanadaIdentityPoolId = EnabledGate.DecodeString("", seed, key);
        CanadaServiceUrl = EnabledGate.DecodeString("", seed, key);
        CanadaApiUrl = EnabledGate.DecodeString("", seed, key);
        AustraliaIdentityPoolId = EnabledGate.DecodeString("", seed, key);
        AustraliaClientId = EnabledGate.DecodeString("", seed, key);
        AustraliaUserPoolId = EnabledGate.DecodeString("", seed, key);
        AustraliaServiceUrl = EnabledGate.DecodeString("", seed, key);
        AustraliaApiUrl = EnabledGate.DecodeString("", seed, key);
        EuropeIdentityPoolId = EnabledGate.DecodeString("", seed, key);
        EuropeClientId = EnabledGate.DecodeString("", seed, key);
        EuropeUserPoolId = EnabledGate.DecodeString("", seed, key);
        EuropeServiceUrl = EnabledGate.DecodeString("", seed, key);
        EuropeApiUrl = EnabledGate.DecodeString("", seed, key);
        ProductionUsIdentityPoolId = EnabledGate.DecodeString("", seed, key);
        ProductionUsServiceUrl = EnabledGate.DecodeString("", seed, key);
        ProductionUsAlternateServiceUrl = EnabledGate.DecodeString("", seed, key);
        ProductionUsApiUrl = EnabledGate.DecodeString("", seed, key);
        ProductionUsClientId = EnabledGate.DecodeString("", seed, key);
        ProductionUsUserPoolId = EnabledGate.DecodeString("", seed, key);
        ProductionUsSsoClientId = EnabledGate.DecodeString("", seed, key);
        ProductionUsSsoDomain = EnabledGate.DecodeString("", seed, key);
        // The SSO redirect URLs each take a different ConfigValues member as their prefix: KeyName
        // here, then ProtocolName, TokenName, HeaderName and ParamName for SapDev, SapTest,
        // SapStaging and Production.
        ProductionUsSsoRedirectUrl = ConfigValues.KeyName + EnabledGate.DecodeString("", seed, key);
        DevelopmentIdentityPoolId = EnabledGate.DecodeString("", seed, key);
        DevelopmentServiceUrl = EnabledGate.DecodeString("", seed, key);
        DevelopmentApiUrl = EnabledGate.DecodeString("", seed, key);
        DevelopmentAlternateServiceUrl = EnabledGate.DecodeString("", seed, key);
        DevelopmentClientId = EnabledGate.DecodeString("", seed, key);
        DevelopmentUserPoolId = EnabledGate.DecodeString("", seed, key);
        DevelopmentDomain = EnabledGate.DecodeString("", seed, key);
        DevelopmentSsoClientId = EnabledGate.DecodeString("", seed, key);
        DevelopmentSsoDomain = EnabledGate.DecodeString("", seed, key);
        DevelopmentSsoRedirectUrl = ConfigValues.ProtocolName + EnabledGate.DecodeString("", seed, key);
        TestIdentityPoolId = EnabledGate.DecodeString("", seed, key);
        TestServiceUrl = EnabledGate.DecodeString("", seed, key);
        TestApiUrl = EnabledGate.DecodeString("", seed, key);
        TestClientId = EnabledGate.DecodeString("", seed, key);
        TestNorthUserPoolId = EnabledGate.DecodeString("", seed, key);
        TestUserPoolId = EnabledGate.DecodeString("", seed, key);
        TestDomain = EnabledGate.DecodeString("", seed, key);
        TestAlternateServiceUrl = EnabledGate.DecodeString("", seed, key);
        TestSsoClientId = EnabledGate.DecodeString("", seed, key);
        TestSsoDomain = EnabledGate.DecodeString("", seed, key);
        TestSsoRedirectUrl = ConfigValues.TokenName + EnabledGate.DecodeString("", seed, key);
        StagingIdentityPoolId = EnabledGate.DecodeString("", seed, key);
        StagingServiceUrl = EnabledGate.DecodeString("", seed, key);
        StagingApiUrl = EnabledGate.DecodeString("", seed, key);
        StagingClientId = EnabledGate.DecodeString("", seed, key);
        StagingUserPoolId = EnabledGate.DecodeString("", seed, key);
        StagingAlternateServiceUrl = EnabledGate.DecodeString("", seed, key);
        StagingSsoClientId = EnabledGate.DecodeString("", seed, key);
        StagingSsoDomain = EnabledGate.DecodeString("", seed, key);
        StagingSsoRedirectUrl = ConfigValues.HeaderName + EnabledGate.DecodeString("", seed, key);
        ProductionIdentityPoolId = EnabledGate.DecodeString("", seed, key);
        ProductionServiceUrl = EnabledGate.DecodeString("", seed, key);
        ProductionApiUrl = EnabledGate.DecodeString("", seed, key);
        ProductionClientId = EnabledGate.DecodeString("", seed, key);
        ProductionNorthUserPoolId = EnabledGate.DecodeString("", seed, key);
        ProductionUserPoolId = EnabledGate.DecodeString("", seed, key);
        ProductionDomain = EnabledGate.DecodeString("", seed, key);
        ProductionAlternateServiceUrl = EnabledGate.DecodeString("", seed, key);
        ProductionSsoClientId = EnabledGate.DecodeString("", seed, key);
        ProductionSsoDomain = EnabledGate.DecodeString("", seed, key);
        ProductionSsoRedirectUrl = ConfigValues.ParamName + EnabledGate.DecodeString("", seed, key);
        NordicClientId = EnabledGate.DecodeString("", seed, key);
        NordicUserPoolId = EnabledGate.DecodeString("", seed, key);
        NordicIdentityPoolId = EnabledGate.DecodeString("", seed, key);
        NordicServiceUrl = EnabledGate.DecodeString("", seed, key);
        NordicApiUrl = EnabledGate.DecodeString("", seed, key);
        // Assigned last, after all environment fields. It is the one public field, so callers read
        // it directly rather than through a lookup method.
        TemporaryUsername = EnabledGate.DecodeString("", seed, key);
    }
}
