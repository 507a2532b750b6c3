/// <summary>
/// The sizing of a type-1 licence: apartments and phone keys per apartment. Written for the first
/// commit's callers (DtoMappings, LicenseGroup), which use it but did not declare it.
/// </summary>
public class LicenseKind(int apartmentCount, int phoneKeysPerApartment)
{
    public int ApartmentCount { get; } = apartmentCount;

    public int PhoneKeysPerApartment { get; } = phoneKeysPerApartment;
}
