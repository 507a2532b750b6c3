using JaldaTra.Domain.Common;
using JaldaTra.Shared.Locks;

using System.Threading.Tasks;

namespace JaldaTra.Application.Services.Definitions;

/// <summary>
/// Service that interacts with the sydeTo API.
/// </summary>
public interface ISydetoService
{
    /// <summary>
    /// Get the locks that has the access time based on premise id and lock id.
    /// </summary>
    /// <param name="premiseId"></param>
    /// <param name="lockId"></param>
    /// <param name="accessType"></param>
    /// <returns></returns>
    Task<LockWithAccessTimes?> GetAccessTimesInLock(string premiseId, string lockId,
        params AccessType[] accessType);
}
