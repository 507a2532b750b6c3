/*
 * Reads locks, tasks, counts and cylinder data from the injected provider and maps them into
 * application-level lock records. Lock list queries fetch lock data and map each item. When the
 * view filter is Roles, the high-security and hybrid flags are mapped as false; otherwise each
 * lock with a device looks up its cylinder type. Those lookups go through a shared cache from
 * cylinder type to options, which is filled from the provider whenever it is empty and is never
 * cleared by this class. IsHybridCylinderFromCache reads only that cache, so an async cylinder
 * query or GetLockSummaries must run first.
 */
using JaldaTra.Application.Locks;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.Locks.Create;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Shared.Locks;
using System.Collections.Concurrent;

public sealed class LockQueryService : ILockRepository
{
    private readonly ILocksProvider _locksProvider;

    public LockQueryService(ILocksProvider locksProvider)
    {
        _locksProvider = locksProvider;
    }

    // Cylinderのキャッシュ (Type -> Options)
    private readonly ConcurrentDictionary<string, List<string>> _cylinderCache = new();

    public async Task<List<IIdentifiedItem>> GetLockIdentifiers(Guid premiseId)
    {
        var locks = await _locksProvider.GetAllLocks(new LockQueryParameters(LockQueryViewFilter.Roles) { Premises = [premiseId] });
        // Mapping is synchronous, so each task is already complete; WhenAll only gathers the
        // results into an array in the same order as the source locks.
        var summaries = await Task.WhenAll(locks.Data.Select(x => Task.FromResult(LockMappingExtensions.MapLockSummary(x))));

        return summaries.Cast<IIdentifiedItem>().ToList();
    }

    public async Task<List<IIdentifiedItem>> GetAllLockIdentifiers()
    {
        var locks = await _locksProvider.GetAllLocks(new LockQueryParameters(LockQueryViewFilter.Roles));
        var summaries = await Task.WhenAll(locks.Data.Select(x => Task.FromResult(LockMappingExtensions.MapLockSummary(x))));

        return summaries.Cast<IIdentifiedItem>().ToList();
    }

    public async Task<(int totalCount, List<LockWithDetails> Locks)> GetLocksPage(LockQueryParameters queries)
    {
        var locks = await _locksProvider.GetLocks(queries);

        // The Roles view skips every cylinder lookup, so no provider call beyond the lock page is
        // made and both flags are false.
        if (queries.View == LockQueryViewFilter.Roles)
        {
            return (locks.TotalCount, locks.Data.Select(x => LockMappingExtensions.MapLockWithDetails(x, false, false)).ToList());
        }

        // Each lock resolves its cylinder flags concurrently, and the result order matches the
        // page; the count returned is the provider's TotalCount, not the page length.
        var locksWithDetails = await Task.WhenAll(locks.Data.Select(GetLockDetailsAsync));

        return (locks.TotalCount, locksWithDetails.ToList());
    }

    public Task<List<LockWithDetails>> GetAllLocks()
        => GetAllLocks(new LockQueryParameters(LockQueryViewFilter.Edit));

    public async Task<List<LockTaskHolder>> GetS50LockTasks(Guid lockId, LockGroupsQueryParameters queries)
        => (await _locksProvider.GetS50LockTasks(lockId, queries)).Data
        .Select(x => LockMappingExtensions.MapLockTask(x))
        .ToList();

    public async Task<List<LockTaskHolder>> GetOnlineModuleTasks(Guid onlineModuleId, LockGroupsQueryParameters queries)
        => (await _locksProvider.GetOnlineModuleTasks(onlineModuleId, queries)).Data
        .Select(x => LockMappingExtensions.MapLockTask(x))
        .ToList();

    public async Task<List<LockWithDetails>> GetActiveLocks()
        => (await GetAllLocks(new LockQueryParameters(LockQueryViewFilter.Roles))).Where(x => x.InUse).ToList();

    public async Task<LockedDevice> GetLockById(Guid lockId)
    {
        var lockDto = await _locksProvider.GetS50Lock(lockId);
        var isHighSecurity = await IsHighSecurityCylinder(lockDto.Device.Cylinder);
        var isHybrid = await IsHybridCylinder(lockDto.Device.Cylinder);
        return LockMappingExtensions.MapS50Lock(lockDto, isHighSecurity, isHybrid);
    }

    public async Task<LockedDevice?> GetLockBySerialNumber(string serialNumber)
    {
        try
        {
            var lockDto = await _locksProvider.GetS50LockBySerialNumber(serialNumber);
            var isHighSecurity = await IsHighSecurityCylinder(lockDto.Device.Cylinder);
            var isHybrid = await IsHybridCylinder(lockDto.Device.Cylinder);
            return LockMappingExtensions.MapS50Lock(lockDto, isHighSecurity, isHybrid);
        }
        catch (IxneZoNotFoundException)
        {
            // Only the provider's not-found exception becomes null; any other failure still
            // propagates to the caller.
            return null;
        }
    }

    public async Task<ICollection<TagCollection>> GetLockSummaries()
    {
        if (_cylinderCache.IsEmpty)
        {
            await PopulateCylinderCacheAsync();
        }

        // Builds one TagCollection per cached cylinder type from its options and type key, ordered
        // by LabelText with NaturalStringComparer.
        return _cylinderCache
            .Select(x => new TagCollection(x.Value, x.Key))
            .OrderBy(x => x.LabelText, new NaturalStringComparer())
            .ToList();
    }

    public async Task<int> GetLockCount()
        => (await _locksProvider.GetLocks(new LockQueryParameters(LockQueryViewFilter.Edit) { Page = 1, PageSize = 1 })).TotalCount;

    public async Task<bool> IsHighSecurityCylinder(string type)
    {
        // A type missing from the cache yields an empty options list, which is what the
        // CylinderOptions check then receives.
        var options = await GetCylinderOptionsAsync(type);
        return CylinderOptions.IsHighSecurityLock(options);
    }

    public async Task<bool> IsMaximusCylinder(string type)
    {
        var options = await GetCylinderOptionsAsync(type);
        return CylinderOptions.IsMaximusLock(options);
    }

    public async Task<bool> IsHybridCylinder(string type)
    {
        var options = await GetCylinderOptionsAsync(type);
        return CylinderOptions.IsHybridLock(options);
    }

    public bool IsHybridCylinderFromCache(string type)
    {
        if (_cylinderCache.IsEmpty)
        {
            // The method is synchronous and cannot fetch, so an empty cache is treated as a
            // call-order error rather than as "not hybrid".
            throw new InvalidOperationException("Cylinders needs to be fetched at least once from the server to use this method");
        }

        if (string.IsNullOrEmpty(type))
        {
            // Checked before TryGetValue because ConcurrentDictionary throws on a null key.
            return false;
        }

        if (_cylinderCache.TryGetValue(type, out var options))
        {
            return CylinderOptions.IsHybridLock(options);
        }

        // A type that is not in the cache is reported as not hybrid.
        return false;
    }

    private async Task<List<LockWithDetails>> GetAllLocks(LockQueryParameters queries)
    {
        var locks = (await _locksProvider.GetAllLocks(queries)).Data;

        if (queries.View == LockQueryViewFilter.Roles)
        {
            return locks.Select(x => LockMappingExtensions.MapLockWithDetails(x, false, false)).ToList();
        }

        var locksWithDetails = await Task.WhenAll(locks.Select(GetLockWithDetailsAsync));

        return locksWithDetails.ToList();
    }

    private async Task<List<string>> GetCylinderOptionsAsync(string type)
    {
        if (_cylinderCache.IsEmpty)
        {
            await PopulateCylinderCacheAsync();
        }

        return _cylinderCache.TryGetValue(type, out var options) ? options : new List<string>();
    }

    private async Task PopulateCylinderCacheAsync()
    {
        // If the provider returns no cylinders, the cache stays empty and every later cylinder
        // query fetches again.
        var cylinders = await _locksProvider.GetCylinders();

        foreach (var cylinder in cylinders.Data)
        {
            // Duplicate types keep the first options list, and that list is stored as the same
            // object returned by the provider.
            _cylinderCache.TryAdd(cylinder.Type, cylinder.Options);
        }
    }

    private async Task<LockWithDetails> GetLockDetailsAsync(LockDto lockDto)
    {
        // The && short-circuits, so a lock without a device makes no cylinder lookup and maps with
        // both flags false.
        var isHighSecurity = lockDto.Device != null && await IsHighSecurityCylinder(lockDto.Device.Cylinder);
        var isHybrid = lockDto.Device != null && await IsHybridCylinder(lockDto.Device.Cylinder);

        return LockMappingExtensions.MapLockWithDetails(lockDto, isHighSecurity, isHybrid);
    }

    private async Task<LockWithDetails> GetLockWithDetailsAsync(LockDto lockDto)
    {
        // Same flag resolution as GetLockDetailsAsync; this one serves the private GetAllLocks
        // used by GetAllLocks and GetActiveLocks.
        var isHighSecurity = lockDto.Device != null && await IsHighSecurityCylinder(lockDto.Device.Cylinder);
        var isHybrid = lockDto.Device != null && await IsHybridCylinder(lockDto.Device.Cylinder);

        return LockMappingExtensions.MapLockWithDetails(lockDto, isHighSecurity, isHybrid);
    }
}
