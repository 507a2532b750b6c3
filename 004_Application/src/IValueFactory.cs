/// <summary>
/// Creates a value of the requested type from loosely typed arguments.
/// </summary>
public interface IValueFactory {
    T Create<T>(params object[] args);
}
