using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using System.Text;

namespace JaldaTra.Domain.Roles.Get;

public class RoleQueryParameters
{
    private string? _pageToken;
    /// <summary>
    /// Starts at the service maximum, so a query that never sets it requests the largest allowed
    /// page.
    /// </summary>
    private int _pageSize = QueryConstants.RoleServiceMaximumQueryPageSize;
    /// <summary>
    /// Settable only at initialization; if never set, it holds the enum's default member.
    /// </summary>
    private readonly OrderBy _order;

    /// <summary>
    /// A string determining the sorting option. Sort option can be anything of property name.
    /// For example: sort=name.
    /// </summary>
    /// <example>?sort=name</example>
    private string? _sort = "Name";

    /// <summary>
    /// Filters results to only include the specified role type.
    /// For example: roleType=user.
    /// </summary>
    /// <example>?roleType=user</example>
    private RoleType? _roleType;

    /// <summary>
    /// Filters results by whether they have manage property rights.
    /// For example: hasUserRights=true.
    /// </summary>
    /// <example>?hasUserRights=true</example>
    private bool? _hasUserRights;

    /// <summary>
    /// Operator GUID for manager queries (PD-4111).
    /// When set, is_admin is derived from user_rights: present && before ended_on → Whitelabel,
    /// present && past → Private. managementFilter overrides this when set.
    /// </summary>
    private Guid? _privatePremiseId;

    /// <summary>
    /// Filters results by management vs user premises.
    /// For example: managementFilter=Managements
    /// </summary>
    /// <example>?managementFilter=Managements</example>
    private RoleManagementFilter _managementFilter;

    #region Properties

    public string? PageToken
    {
        get => _pageToken;
        set => _pageToken = value;
    }

    public int PageSize
    {
        get => _pageSize;
        set => _pageSize = value;
    }

    public OrderBy Order
    {
        get => _order;
        init => _order = value;
    }

    public string? Sort
    {
        get => _sort;
        set => _sort = value;
    }

    public RoleType? RoleType
    {
        get => _roleType;
        set => _roleType = value;
    }

    public bool? HasUserRights
    {
        get => _hasUserRights;
        set => _hasUserRights = value;
    }

    public Guid? PrivatePremiseId
    {
        get => _privatePremiseId;
        set => _privatePremiseId = value;
    }

    public RoleManagementFilter ManagementFilter
    {
        get => _managementFilter;
        set => _managementFilter = value;
    }
    
    #endregion
    
    /// <summary>
    /// Builds the query string, starting with "?". Calling it also lowers PageSize to the maximum
    /// in place when it exceeds it, so the property itself changes.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new();
        if (PageSize > QueryConstants.RoleServiceMaximumQueryPageSize)
        {
            PageSize = QueryConstants.RoleServiceMaximumQueryPageSize;
        }

        // pageSize and order are always sent; order is the enum name in lower case.
        sb.Append($"?pageSize={PageSize}&order={Order.ToString().ToLower()}");
        // A null or empty Sort sends no sort parameter.
        if (!string.IsNullOrEmpty(Sort))
        {
            sb.Append($"&sort={Sort}");
        }

        if (PageToken != null)
        {
            sb.Append($"&pageToken={PageToken}");
        }

        if (RoleType != null)
        {
            sb.Append($"&roleType={RoleType}");
        }

        if (PrivatePremiseId.HasValue)
        {
            sb.Append($"&privatePremiseId={PrivatePremiseId!.Value}");
        }

        // None means no filter and is never sent.
        if (ManagementFilter != RoleManagementFilter.None)
        {
            sb.Append($"&managementFilter={ManagementFilter}");
        }

        // hasUserRights is sent only when ManagementFilter is None, so a management filter takes
        // precedence; the value is written as lowercase true or false.
        if (HasUserRights.HasValue && ManagementFilter == RoleManagementFilter.None)
        {
            sb.Append($"&hasUserRights={HasUserRights.Value.ToString().ToLower()}");
        }

        return sb.ToString();
    }
}
