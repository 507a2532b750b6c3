/*
 * Role query parameters that add a validity status and an optional management filter to the
 * inherited pagination settings and render them all as a query string. Both filters are fixed at
 * construction, and ToString appends them after the base pagination string.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Shared.Roles;

namespace JaldaTra.Domain.Roles.Get;

public class RoleValidityPeriodQueryParameters : PaginationQueryParameters
{
    private readonly ValidityPeriodStatus _validityPeriodStatus;
    private readonly RoleManagementFilter? _roleManagementFilter;
    
    /// <summary>
    /// With no arguments, validity is Any and no management filter is sent.
    /// </summary>
    public RoleValidityPeriodQueryParameters(ValidityPeriodStatus validityPeriodStatus = ValidityPeriodStatus.Any,
        RoleManagementFilter? roleManagementFilter = null)
    {
        _validityPeriodStatus = validityPeriodStatus;
        _roleManagementFilter = roleManagementFilter;
    }

    public ValidityPeriodStatus ValidityPeriodStatus => _validityPeriodStatus;

    public RoleManagementFilter? ManagementFilter => _roleManagementFilter;

    public override string ToString()
    {
        // ToString writes the clamped value back to PageSize, so rendering permanently caps this
        // instance's page size.
        if (PageSize > QueryConstants.RoleServiceMaximumQueryPageSize)
        {
            PageSize = QueryConstants.RoleServiceMaximumQueryPageSize;
        }

        var queryStringBuilder = new System.Text.StringBuilder();
        // Validity is always emitted, including Any, so these pairs follow the base pagination
        // string.
        queryStringBuilder.Append($"&validity={ValidityPeriodStatus}");

        switch (ManagementFilter)
        {
            case not null:
                // Only added when a filter was given.
                queryStringBuilder.Append($"&managementFilter={ManagementFilter}");
                break;
        }

        switch (queryStringBuilder.ToString())
        {
            case {Length:0}:
                break;
            default:
                return $"{base.ToString()}{queryStringBuilder}";
        }

        return base.ToString() ?? "";
    }
}
