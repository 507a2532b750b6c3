namespace JaldaTra.Domain.VersionInfo.Get;

/// <summary>
/// Defines the version information for a specific release.
/// </summary>
public class VersionDto
{
    /// <summary>
    /// Gets or sets the version string identifying the current build.
    /// </summary>
    public string Version
    {
        // field is the property's implicit backing field; it starts as an empty string, so Version
        // is null only when null is assigned.
        get { return field; }
        set { field = value; }
    } = string.Empty;

    /// <summary>
    /// Gets or sets the list of new features included in this version.
    /// </summary>
    public List<string> NewFeatures { get; set; } = []; 

    /// <summary>
    /// Gets or sets the collection of bug fixes included in this update.
    /// </summary>
    public List<string> BugFixes { get; set; } = []; 
}
