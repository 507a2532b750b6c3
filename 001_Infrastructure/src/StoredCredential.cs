/// <summary>
/// A credential as read back from the credential store: its stored (protected) secret, the target
/// it is kept under and the user name.
/// </summary>
public record StoredCredential(string Description, string Secret, string Target, string UserName)
{
    /// <summary>The secret in the form it is stored in.</summary>
    public string Serialize() => Secret;
}
