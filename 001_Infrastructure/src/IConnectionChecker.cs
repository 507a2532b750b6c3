using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Abstracts an asynchronous, cancellable check that yields true or false.
/// </summary>
public interface IConnectionChecker
{
    Task<bool> CheckAsync(CancellationToken cancellationToken);
}
