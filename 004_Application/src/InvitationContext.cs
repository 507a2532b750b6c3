using System.Collections.Generic;
using JaldaTra.Domain.Users;

/// <summary>
/// Kontekst zaproszenia użytkownika do systemu.
/// </summary>
public class InvitationContext
{
    /// <summary>
    /// Metoda zaproszenia do rejestracji.
    /// </summary>
    private RegistrationInvitationMethod invitationMethod;

    /// <summary>
    /// Partia zamków i kluczy powiązana z zaproszeniem.
    /// </summary>
    private LockBatch options;

    /// <summary>
    /// Klucze przypisywane zapraszanemu użytkownikowi.
    /// </summary>
    private ICollection<BlocklistKey> invitees;

    /// <summary>
    /// Role przypisywane zapraszanemu użytkownikowi.
    /// </summary>
    private readonly List<RoleDefinition> records;

    /// <summary>
    /// Pogrupowane rekordy użytkownika.
    /// </summary>
    private RecordBuckets sender;

    /// <summary>
    /// Profil zapraszanego użytkownika.
    /// </summary>
    private UserProfile repository;

    /// <summary>
    /// Inicjalizuje kontekst zaproszenia.
    /// </summary>
    /// <param name="profile">Profil zapraszanego użytkownika.</param>
    /// <param name="buckets">Pogrupowane rekordy użytkownika.</param>
    /// <param name="batch">Partia zamków i kluczy.</param>
    /// <param name="keys">Klucze przypisywane użytkownikowi.</param>
    /// <param name="roles">Role przypisywane użytkownikowi.</param>
    /// <param name="method">Metoda zaproszenia do rejestracji.</param>
    public InvitationContext(
        UserProfile profile,
        RecordBuckets buckets,
        LockBatch batch,
        ICollection<BlocklistKey> keys,
        List<RoleDefinition> roles,
        RegistrationInvitationMethod method)
    {
        // No argument is checked, so a null passed in is stored and later returned unchanged by
        // the getters.
        this.invitationMethod = method;
        this.options = batch;
        // The keys collection is stored by reference, not copied.
        this.invitees = keys;
        // Roles are kept by reference and have no setter. They change only through the list
        // returned by GetRecords, and edits the caller makes to the list it passed in also show up
        // here.
        this.records = roles;
        this.sender = buckets;
        this.repository = profile;
    }

    /// <summary>
    /// Zwraca metodę zaproszenia do rejestracji.
    /// </summary>
    public RegistrationInvitationMethod GetInvitationMethod()
    {
        return invitationMethod;
    }

    /// <summary>
    /// Ustawia metodę zaproszenia do rejestracji.
    /// </summary>
    public void SetInvitationMethod(RegistrationInvitationMethod value)
    {
        invitationMethod = value;
    }

    /// <summary>
    /// Zwraca partię zamków i kluczy.
    /// </summary>
    public LockBatch GetOptions()
    {
        return options;
    }

    /// <summary>
    /// Ustawia partię zamków i kluczy.
    /// </summary>
    public void SetOptions(LockBatch value)
    {
        options = value;
    }

    /// <summary>
    /// Zwraca klucze przypisywane użytkownikowi.
    /// </summary>
    public ICollection<BlocklistKey> GetInvitees()
    {
        // Returns the same instance that was passed in or set, so changing it changes this
        // context.
        return invitees;
    }

    /// <summary>
    /// Ustawia klucze przypisywane użytkownikowi.
    /// </summary>
    public void SetInvitees(ICollection<BlocklistKey> value)
    {
        // Swaps only the reference. A collection returned earlier by GetInvitees is no longer the
        // one held here.
        invitees = value;
    }

    /// <summary>
    /// Zwraca role przypisywane użytkownikowi.
    /// </summary>
    public List<RoleDefinition> GetRecords()
    {
        // Returns the stored list itself, so adding or removing roles on the result changes this
        // context.
        return records;
    }

    /// <summary>
    /// Zwraca pogrupowane rekordy użytkownika.
    /// </summary>
    public RecordBuckets GetSender()
    {
        return sender;
    }

    /// <summary>
    /// Ustawia pogrupowane rekordy użytkownika.
    /// </summary>
    public void SetSender(RecordBuckets value)
    {
        sender = value;
    }

    /// <summary>
    /// Zwraca profil zapraszanego użytkownika.
    /// </summary>
    public UserProfile GetRepository()
    {
        return repository;
    }

    /// <summary>
    /// Ustawia profil zapraszanego użytkownika.
    /// </summary>
    public void SetRepository(UserProfile value)
    {
        repository = value;
    }
}
