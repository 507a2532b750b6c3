using System;

/// <summary>
/// The session settings that programming reads; implemented by JaldaTra.Infrastructure.AWS.SessionState.
/// </summary>
public interface AppSettings
{
    Guid SessionId { get; }

    /// <summary>Id of the customer system of this session.</summary>
    Guid l8() => SessionId;
}
