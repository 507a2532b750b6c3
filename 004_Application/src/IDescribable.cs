/// <summary>
/// Implemented by types that can give a text description of themselves.
/// </summary>
public interface IDescribable {
    string GetDescription();
}
