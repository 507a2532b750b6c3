namespace dalbeNia.wpf.Common;

public class DebouncerFactory : IDebouncerFactory
{
    private static readonly TimeSpan DefaultDelay = TimeSpan.FromMilliseconds(300);

    public IDebouncer Create() => new Debouncer(DefaultDelay);

    public IDebouncer Create(TimeSpan delay) => new Debouncer(delay);

    public IDebouncer Create(int delayMilliseconds) => new Debouncer(TimeSpan.FromMilliseconds(delayMilliseconds));
}
