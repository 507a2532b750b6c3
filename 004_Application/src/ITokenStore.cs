/// <summary>
/// Reads and checks tokens by key; SetToken stores a token without one.
/// </summary>
public interface ITokenStore
{
    string GetToken(string key);
    void SetToken(string token);
    bool HasToken(string key);
}
