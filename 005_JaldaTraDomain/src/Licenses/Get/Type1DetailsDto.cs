/*
 * Holds Type1 sizing as an apartment count and phone keys per apartment.
 */
namespace JaldaTra.Domain.Licenses.Get;

public class Type1DetailsDto
{
    public int ApartmentCount { get; set; }
    public int PhoneKeysPerApartment { get; set; }
}
