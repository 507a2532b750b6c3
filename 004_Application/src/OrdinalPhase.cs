/// <summary>
/// Ordered phases; each member's value matches its ordinal, with None as 0 and First as 1.
/// </summary>
public enum OrdinalPhase
{
    None,
    First,
    Second,
    Third,
    Fourth,
    Fifth,
    Sixth,
}
