/*
 * Contract for reconciling existing, incoming and removed items, each described by a callback.
 */
using JaldaTra.Application;
public interface IConflictResolver {
    void ResolveConflicts<T>(TextBlock block, IEnumerable<T> existing, IEnumerable<T> incoming, IEnumerable<T> removed, string title, string message, Func<T, string> describe);
}
