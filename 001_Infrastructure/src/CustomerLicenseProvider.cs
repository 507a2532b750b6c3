/*
 * Fetches a customer system's license data by building a URL for the current session and passing
 * it to the base class's gateway, which does the GET into the given DTO type. Both methods read
 * the session id at call time.
 */
using System.Threading.Tasks;
using JaldaTra.Domain.Licenses;
using JaldaTra.Domain.Licenses.Get;

internal class CustomerLicenseProvider : PageQueryClient, ILicensesProvider
{
    private readonly JaldaTra.Infrastructure.AWS.SessionState sessionState;

    public CustomerLicenseProvider(IEndpointClientProvider dependency, JaldaTra.Infrastructure.AWS.SessionState sessionState) : base(dependency)
    {
        this.sessionState = sessionState;
    }

    public Task<CustomerSystemWithLicensesDto> GetLicenses()
    {
        // The session id goes into the path as is, without escaping.
        string url = $"api/v1/licenses/customerSystem/getLicenses/{this.sessionState.SessionId}";
        return this.GetGateway().GetAsync<CustomerSystemWithLicensesDto>(url);
    }

    public Task<CustomerSystemDto> GetCustomerSystem()
    {
        string url = $"api/v1/licenses/customerSystem/get/{this.sessionState.SessionId}";
        return this.GetGateway().GetAsync<CustomerSystemDto>(url);
    }
}
