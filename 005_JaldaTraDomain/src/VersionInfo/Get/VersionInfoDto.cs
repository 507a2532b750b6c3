namespace JaldaTra.Domain.VersionInfo.Get;

/// <summary>
/// Represents versioning metadata for the JaldaTra application.
/// </summary>
public class VersionInfoDto
{
    /// <summary>
    /// Gets or sets the version history information.
    /// </summary>
    public List<VersionDto> VersionInfo
    {
        // field is the implicit backing field, starting as an empty list rather than null.
        get { return field; }
        set { field = value; }
    } = [];
}
