/// <summary>
/// 3 and 6 have no member; default(ValidationLevel) is Level0.
/// </summary>
public enum ValidationLevel
{
    Level0 = 0,
    Level1 = 1,
    Level2 = 2,
    Level4 = 4,
    Level5 = 5,
    Level7 = 7
}
