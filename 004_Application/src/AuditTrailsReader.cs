/*
 * Reads audit trail entries page by page from an audit log provider, and lists audit-capable
 * devices from a locks provider. GetAuditTrails starts a query, adjusts its date range, and keeps
 * both the parameters and the returned continuation token. GetAllAuditTrails then resends those
 * stored parameters with that token to get the next page. ClearAuditTrails resets this state, and
 * HasAuditTrails reports whether another page is pending.
 */
using JaldaTra.Domain;
using JaldaTra.Domain.AuditLogs;
using JaldaTra.Domain.AuditLogs.Get;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.Locks.Get;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public sealed class AuditTrailsReader : IAuditTrailService, IPageReader<List<EligibleDevice>>
{

    private IAuditLogsProvider _auditLogsProvider;
    private ILocksProvider _locksProvider;
    private string _nextToken = null;
    private AuditTrailsQueryParameters _lastParams = null;
    public AuditTrailsReader (IAuditLogsProvider auditLogsProvider, ILocksProvider locksProvider)
    {
        _auditLogsProvider = auditLogsProvider;
        _locksProvider = locksProvider;
        _attachedLockSystemIds = new HashSet<Guid>();
    }

    private HashSet<Guid> _attachedLockSystemIds;
    public HashSet<Guid> GetSelectedIds()
    {
        return _attachedLockSystemIds;
    }
    public void SetSelectedIds(HashSet<Guid> value)
    {
        _attachedLockSystemIds = value;
    }
    
    public async Task<IList<AuditTrailLogEntry>> GetAuditTrails(AuditTrailsQueryParameters parameters)
    {
        // The same parameter object is stored before its dates are converted, so later pages reuse
        // the converted dates.
        _lastParams = parameters;
        if (parameters.From != null)
            parameters.From = ((DateTime)parameters.From).ToUniversalTime();
        if (parameters.To != null)
        {
            // To is treated as a whole day: a midnight value becomes 23:59:59 of that day before
            // the UTC conversion, so the range includes the whole end day.
            var d = (DateTime) parameters.To;
            d = d.AddHours(23);
            d = d.AddMinutes(59);
            d = d.AddSeconds(59);
            parameters.To = d.ToUniversalTime();
        }

        TokenPagedResult<AuditTrailDto> result = await _auditLogsProvider.GetAuditTrails(parameters);
        // A null token means the provider has no further page, which HasAuditTrails and
        // GetAllAuditTrails rely on.
        _nextToken = result.NextToken;
        return result.Data.Select(o => AuditLogMapper.ToAuditEntry(o)).ToList();
    }

    public async Task<IList<AuditTrailLogEntry>> GetAllAuditTrails()
    {
        // Before any query or after ClearAuditTrails, this yields an empty list instead of calling
        // the provider.
        if (_nextToken != null && _lastParams != null)
        {
            // Setting the token on the stored parameters makes the provider resume after the
            // previous page.
            _lastParams.NextToken = _nextToken;
            TokenPagedResult<AuditTrailDto> result = await _auditLogsProvider.GetAuditTrails(_lastParams);
            _nextToken = result.NextToken;
            return result.Data.Select(o => AuditLogMapper.ToAuditEntry(o)).ToList();
        } else
            return new List<AuditTrailLogEntry>();
    }
    public void ClearAuditTrails()
    {
        _nextToken = null;
        _lastParams = null;
        return;
    }
    public bool HasAuditTrails()
    {
        if (_nextToken != null)
            return true;
        return false;
    }

    public async Task<List<EligibleDevice>> ReadPageFiltered(string searchStr, int limit, Nullable<bool> option = default, string[] fields = null)
    {
        // The search text is sent to the locks provider, and each returned device header is mapped
        // to an EligibleDevice.
        var result = await _locksProvider.GetAuditTrailCapableDeviceHeaders(new EligibleDevicesQueryParameters() { Search = searchStr });
        return result.Data.Select(o => DeviceMappers.ToEligibleDevice(o)).ToList();

    }
    public Task<List<EligibleDevice>> ReadPage()
    {
        // An empty search string is used together with the maximum page size.
        return ReadPageFiltered(string.Empty, QueryConstants.MaximumQueryPageSize, null, null);
    }
}
