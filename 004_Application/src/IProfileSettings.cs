/// <summary>
/// A read-write pair of profile id and name.
/// </summary>
public interface IProfileSettings
{
    Guid ProfileId { get; set; }
    string ProfileName { get; set; }
}
