/*
 * Input for creating a premise type. The constructor sets the name and icon, and both stay
 * settable afterwards.
 */
namespace JaldaTra.Domain.Premises.PremiseTypes.Create;

public class CreatePremiseTypeDto(string name, string icon)
{
    public string Icon { get; set; } = icon;

    public string Name { get; set; } = name;
}
