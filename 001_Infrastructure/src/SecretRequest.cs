/// <summary>
/// The two ids a programming key session is created with (ProgrammingKeyViewModel.CreateKeySession);
/// ProgrammingKeyService stores them on the server as the key's secrets.
/// </summary>
public class SecretRequest(string firstId, string secondId) : ILabeled
{
    public string FirstId => firstId;

    public string SecondId => secondId;
}
