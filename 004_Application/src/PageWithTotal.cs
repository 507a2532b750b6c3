/// <summary>
/// Read-only pairing of a value of any type with an integer count.
/// </summary>
public class PageWithTotal<T0>(T0 value, int count)
{
    private readonly T0 _value = value;
    private readonly int _count = count;

    public T0 Value => _value;

    public int Count => _count;
}
