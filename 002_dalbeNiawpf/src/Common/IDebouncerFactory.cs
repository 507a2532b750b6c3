namespace dalbeNia.wpf.Common;

/// <summary>
/// The three overloads differ only in how the delay is given. Create(250) and
/// Create(TimeSpan.FromMilliseconds(250)) ask for the same delay, while Create() leaves it to the
/// default.
/// </summary>
public interface IDebouncerFactory
{
    /// <summary>
    /// Creates a debouncer with a default delay.
    /// </summary>
    /// <returns>A <see cref="IDebouncer"/> instance.</returns>
    IDebouncer Create();

    /// <summary>
    /// Creates a debouncer with a specified <paramref name="delay"/>.
    /// </summary>
    /// <param name="delay">The delay to use when debouncing.</param>
    /// <returns>A <see cref="IDebouncer"/> instance.</returns>
    IDebouncer Create(TimeSpan delay);

    /// <summary>
    /// Creates a debouncer with a specified <paramref name="delayMilliseconds"/>.
    /// </summary>
    /// <param name="delayMilliseconds">The delay to use when debouncing, in milliseconds.</param>
    /// <returns>A <see cref="IDebouncer"/> instance.</returns>
    IDebouncer Create(int delayMilliseconds);
}
