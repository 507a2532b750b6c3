/*
 * Application-wide settings: supported languages, details of the last session, and per-topic
 * notification switches. The defaults are English only, with all three notification topics turned
 * on; the last-session values start as null.
 */
using System;
using System.Collections.Generic;

namespace JaldaTra.Infrastructure.Configuration;

public class GeneralAppConfiguration
{
    public List<string> SupportedLanguages { get; set; } = ["en"];
    public string? LastSessionId { get; set; }
    public string? LastSessionEmail { get; set; }
    public string? LastSessionCustomerSystemId { get; set; }
    public string? LastSessionRegion { get; set; }
    public DateTime? LastSessionDate { get; set; }
    public Dictionary<string, bool> NotificationSettings { get; set; } = new()
    {
        { "upgrades", true },
        { "messages", true },
        { "releases", true }
    };
}
