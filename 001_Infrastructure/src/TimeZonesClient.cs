/*
 * Implements ITimeZonesProvider by forwarding each call to a REST client taken from the injected
 * provider's backup endpoint, with request paths produced by EnabledGate.DecodeString. The methods
 * are independent, and the class keeps no state beyond the provider.
 */
using System.Threading.Tasks;
using JaldaTra.Domain.TimeZones;
using JaldaTra.Domain.TimeZones.Get;
using JaldaTra.Domain.TimeZones.Put;

internal class TimeZonesClient : ITimeZonesProvider
{
    private readonly IEndpointClientProvider _endpointClientProvider;

    public TimeZonesClient(IEndpointClientProvider endpointClientProvider)
    {
        _endpointClientProvider = endpointClientProvider;
    }

    /// <summary>
    /// Expression-bodied, so every request asks the provider for the backup endpoint again rather
    /// than caching one client.
    /// </summary>
    private RestApiClient Client => _endpointClientProvider.GetBackupEndpoint();

    public Task<GetTimeZoneDstPacketResponseDto> GetTimeZoneDstPacket(string timeZoneId)
    {
        // The id is appended to the decoded path unchanged; a null id concatenates as empty,
        // leaving just the path.
        return Client
            .GetAsync<GetTimeZoneDstPacketResponseDto>(EnabledGate.DecodeString("", 1, "F4BEGRJCLBR2O5NM5IKR0C9VXHD9TYJ8EMSWC9M248L1N5OSNV") + timeZoneId);
    }

    public Task PutDefaultTimeZoneAsync(PutDefaultTimeZoneDto timeZoneDto)
    {
        return Client
            .PostTypedAsync<GetTimeZoneDstPacketResponseDto>(EnabledGate.DecodeString("", 2, "GO7SFKXTUZIAQDVG3ZP97RLAQFQWB2WWIP91P1P5O6EH95BBQT9AP1"), timeZoneDto);
    }

    public Task<GetDefaultTimeZoneDto> GetDefaultTimeZoneAsync()
    {
        return Client
            .GetAsync<GetDefaultTimeZoneDto>(EnabledGate.DecodeString("", 4, "0J5VIC5BR3ZAHB0EQNQWCBKSJKFECBWBGPEC3HCXUXL2FWBVB6"));
    }

    public Task<GetTimePacketDto> GetTimePacket()
    {
        return Client
            .GetAsync<GetTimePacketDto>(EnabledGate.DecodeString("", 13, "6XO3H8YT0R42URX6I5P79EKO0EXG7LP5YHMW3K11K2VA7QZ52L7"));
    }
}
