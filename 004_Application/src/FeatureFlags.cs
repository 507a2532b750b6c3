/// <summary>
/// Combinable feature bits; First | Third gives 5, None is 0.
/// </summary>
[Flags]
public enum FeatureFlags
{
    None = 0,
    First = 1,
    Second = 2,
    Third = 4,
}
