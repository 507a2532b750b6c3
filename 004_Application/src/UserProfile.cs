/*
 * Stores one person's contact and profile details, set in full by the constructor and then
 * readable or replaceable one field at a time. The constructor passes each argument through its
 * matching setter, so initial values and later updates are stored the same way. No value is
 * checked, trimmed or converted, so nulls and empty strings are kept as given.
 */
using System;
using JaldaTra.Application.Common;

/// <summary>
/// Holds a person's profile details.
/// </summary>
public class UserProfile
{
    private string _title;
    private string _description;
    /// <summary>
    /// Nullable, so a profile may have no expiry time at all.
    /// </summary>
    private DateTime? _expiresAt;
    private string _reference;
    private Guid _identifier;
    private string _email;
    private string _phone;
    private Language _preferredLanguage;
    private string _city;
    private string _street;
    private string _name;

    /// <summary>
    /// The parameter order differs from the field order, so callers must match arguments by
    /// position with care; for example, the id argument sets the identifier field.
    /// </summary>
    public UserProfile(
        Guid id,
        string name,
        string reference,
        string city,
        string description,
        string email,
        string phone,
        Language preferredLanguage,
        string street,
        string title,
        DateTime? expiresAt)
    {
        SetIdentifier(id);
        SetName(name);
        SetReference(reference);
        SetCity(city);
        SetDescription(description);
        SetEmail(email);
        SetPhone(phone);
        SetPreferredLanguage(preferredLanguage);
        SetStreet(street);
        SetTitle(title);
        SetExpiresAt(expiresAt);
    }

    public string GetTitle() => _title;

    public void SetTitle(string value) => _title = value;

    public string GetDescription() => _description;

    public void SetDescription(string value) => _description = value;

    public DateTime? GetExpiresAt() => _expiresAt;

    /// <summary>
    /// Accepts null, which clears any expiry set earlier.
    /// </summary>
    public void SetExpiresAt(DateTime? value) => _expiresAt = value;

    public string GetReference() => _reference;

    public void SetReference(string value) => _reference = value;

    /// <summary>
    /// Guid is a value type, so the caller gets a copy, and changing that copy leaves this profile
    /// unchanged.
    /// </summary>
    public Guid GetIdentifier() => _identifier;

    public void SetIdentifier(Guid value) => _identifier = value;

    public string GetEmail() => _email;

    public void SetEmail(string value) => _email = value;

    public string GetPhone() => _phone;

    public void SetPhone(string value) => _phone = value;

    public Language GetPreferredLanguage() => _preferredLanguage;

    public void SetPreferredLanguage(Language value) => _preferredLanguage = value;

    public string GetCity() => _city;

    public void SetCity(string value) => _city = value;

    public string GetStreet() => _street;

    public void SetStreet(string value) => _street = value;

    public string GetName() => _name;

    public void SetName(string value) => _name = value;
}
