namespace dalbeNia.wpf.IxneZo.Security.Sydeto;

/// <summary>
/// A phone number of the customer system (in international form) that the devices page offers in
/// a device's context menu; <see cref="Sms"/> tells whether it takes SMS messages.
/// </summary>
public record LicensePhoneNumber(string Value, bool? Sms);
