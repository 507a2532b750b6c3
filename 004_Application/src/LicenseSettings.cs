/*
 * Holds mutable license settings: status flags, optional text fields, and customer ids keyed by
 * environment.
 */
using System.Collections.Generic;
using JaldaTra.Application.CustomerSystem;

/// <summary>
/// Settings of a license
/// </summary>
public class LicenseSettings
{
    public bool IsActive { get; set; }
    public bool IsLocked { get; set; }
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string? Owner { get; set; }
    public string? Notes { get; set; }
    public bool IsVisible { get; set; }
    /// <summary>
    /// Starts empty rather than null; each environment key holds at most one customer id.
    /// </summary>
    public Dictionary<CognitoEnvironment, Guid> CustomerIds { get; set; } = new();
}
