/*
 * Carries a contact's name, email and age as plain properties, each backed by its own private
 * field.
 */
using System;

public class Contact : DeviceMessageBase
{
    private string _FirstName;
    public string FirstName { get => _FirstName; set => _FirstName = value; }

    private string _LastName;
    public string LastName { get => _LastName; set => _LastName = value; }

    private string _Email;
    public string Email { get => _Email; set => _Email = value; }

    private int _Age;
    public int Age { get => _Age; set => _Age = value; }

    /// <summary>
    /// Serializers that honor this attribute skip Notes, and it stays internal to the assembly.
    /// </summary>
    [NonSerialized]
    internal string Notes;
}
