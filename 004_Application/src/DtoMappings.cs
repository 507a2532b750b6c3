/*
 * Converts licensing DTOs into application objects through extension methods.
 * ToCustomerSystemWithLicenses builds on the others, mapping its type details with
 * ToApartmentDetails and each license with ToLicense, so a change to either also reaches these
 * nested results.
 */
using JaldaTra.Application.Licenses;
using JaldaTra.Domain.Licenses.Get;

public static class DtoMappings
{
    public static CustomerSystem ToCustomerSystem(this CustomerSystemDto customerSystem)
    {
        return new CustomerSystem(
            customerSystem.AgreementNumber,
            customerSystem.Name,
            customerSystem.ExpirationDate,
            customerSystem.Timezone,
            customerSystem.Status,
            customerSystem.Type,
            customerSystem.Segment);
    }

    public static LicenseItem ToLicense(this LicenseDto license)
    {
        return new LicenseItem(
            license.Sku,
            license.UtilizedCount,
            license.TotalCount);
    }

    public static LicenseKind ToApartmentDetails(this Type1DetailsDto details)
    {
        return new LicenseKind(
            details.ApartmentCount,
            details.PhoneKeysPerApartment);
    }

    /// <summary>
    /// Type1Details and Licenses are both dereferenced, so neither may be null; the licenses are
    /// mapped in their original order into a new list.
    /// </summary>
    public static LicenseGroup ToCustomerSystemWithLicenses(this CustomerSystemWithLicensesDto customerSystem)
    {
        return new LicenseGroup(
            customerSystem.CustomerSystemId,
            customerSystem.Type,
            ToApartmentDetails(customerSystem.Type1Details),
            customerSystem.Licenses.Select(ToLicense).ToList());
    }
}
