/*
 * Checks whether an environment's endpoint can be reached, in two ways that both rely on the
 * injected INetworkStatus. ValidateCognitoEnvironment first checks general availability, then maps
 * the environment to an endpoint through ResolveEndpoint and sends a HEAD request, turning every
 * failure into false. IsCognitoAvailable sends no request and instead looks for an up interface
 * with a gateway, using IsUp and HasRoute. No state is kept beyond the injected dependency.
 */
using JaldaTra.Application.CustomerSystem;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

public class ReachabilityChecker : ICognitoAvailability
{
    readonly INetworkStatus networkStatus;

    public ReachabilityChecker(INetworkStatus networkStatus)
    {
        this.networkStatus = networkStatus;
    }

    /// <summary>
    /// Each listed environment gets its own string from EnabledGate.DecodeString with the same
    /// trailing arguments; any other value falls back to the same string as SapDev.
    /// </summary>
    internal static string ResolveEndpoint(CognitoEnvironment environment)
    {
        string endpoint = null;

        switch (environment)
        {
            case CognitoEnvironment.SapDev: endpoint = EnabledGate.DecodeString("assqpoxnrq~xxqm|qwky0f3@8f1:21;15", 4, "MVUGY8PGGDAECW8TS7LL49OTN6IC0XWTIQF6JWDPIYIB4DLL6UUUQZF6OU"); break;
            case CognitoEnvironment.SapTest: endpoint = EnabledGate.DecodeString("ljccxk{os|`pk" + '\u0015' + "`[8acmzxpuv84590", 4, "MVUGY8PGGDAECW8TS7LL49OTN6IC0XWTIQF6JWDPIYIB4DLL6UUUQZF6OU"); break;
            case CognitoEnvironment.Acceptance: endpoint = EnabledGate.DecodeString("ljccxk{os|`pk" + '\u0015' + "`[shirlobecru", 4, "MVUGY8PGGDAECW8TS7LL49OTN6IC0XWTIQF6JWDPIYIB4DLL6UUUQZF6OU"); break;
            case CognitoEnvironment.Production: endpoint = EnabledGate.DecodeString("-$%u#sqw}z{\x00162=;;=5=:6;9=5", 4, "MVUGY8PGGDAECW8TS7LL49OTN6IC0XWTIQF6JWDPIYIB4DLL6UUUQZF6OU"); break;
            case CognitoEnvironment.Local: endpoint = EnabledGate.DecodeString("in{ho!aic|jwj]ugw4H0`ti{v?766=", 4, "MVUGY8PGGDAECW8TS7LL49OTN6IC0XWTIQF6JWDPIYIB4DLL6UUUQZF6OU"); break;
            case CognitoEnvironment.Preview: endpoint = EnabledGate.DecodeString("yq`y{u`~sqv`zq=53!" + '\u0011' + "+180;)1'5'", 4, "MVUGY8PGGDAECW8TS7LL49OTN6IC0XWTIQF6JWDPIYIB4DLL6UUUQZF6OU"); break;
            case CognitoEnvironment.Mock: endpoint = EnabledGate.DecodeString("\"%{%$x!-|pto~|y|$=5", 4, "MVUGY8PGGDAECW8TS7LL49OTN6IC0XWTIQF6JWDPIYIB4DLL6UUUQZF6OU"); break;
            default: endpoint = EnabledGate.DecodeString("assqpoxnrq~xxqm|qwky0f3@8f1:21;15", 4, "MVUGY8PGGDAECW8TS7LL49OTN6IC0XWTIQF6JWDPIYIB4DLL6UUUQZF6OU"); break;
        }

        return endpoint;
    }

    public async Task<bool> ValidateCognitoEnvironment(CognitoEnvironment environment)
    {
        try
        {
            if (!networkStatus.IsNetworkAvailable())
                return false;

            using var client = new HttpClient();
            // When the ten seconds run out, the request ends in a TaskCanceledException, which is
            // caught below.
            client.Timeout = TimeSpan.FromSeconds(10);

            var endpoint = ResolveEndpoint(environment);

            using var request = new HttpRequestMessage(HttpMethod.Head, endpoint);
            using var response = await client.SendAsync(request).ConfigureAwait(false);

            // Any response counts as reachable, since SendAsync does not throw on error status
            // codes, so a 404 still returns true.
            return true;
        }
        catch (HttpRequestException)
        {
            return false;
        }
        catch (TaskCanceledException)
        {
            return false;
        }
        catch
        {
            return false;
        }
    }

    public bool IsCognitoAvailable()
    {
        try
        {
            // Where is lazy, so IsUp and GetIPProperties actually run inside Any, and their
            // exceptions still reach the catch.
            var interfaces = networkStatus.GetNetworkInterfaces().Where(item => IsUp(item));

            return interfaces.Any(item => HasRoute(item));
        }
        catch
        {
            // If the interfaces cannot be enumerated, the platform's general availability flag
            // decides instead.
            return networkStatus.IsNetworkAvailable();
        }
    }

    static bool IsUp(NetworkInterface networkInterface)
    {
        return networkInterface.OperationalStatus == OperationalStatus.Up;
    }

    static bool HasRoute(NetworkInterface networkInterface)
    {
        // Loopback and tunnel interfaces never count, and any other type needs at least one
        // gateway address, so an adapter with no gateway gives false.
        switch (networkInterface.NetworkInterfaceType)
        {
            case NetworkInterfaceType.Loopback: return false;
            case NetworkInterfaceType.Tunnel: return false;
            default: return networkInterface.GetIPProperties().GatewayAddresses.Count > 0;
        }
    }
}
