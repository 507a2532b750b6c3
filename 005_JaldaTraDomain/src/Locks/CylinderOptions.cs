/*
 * Static helpers classify a lock by its option strings and turn cylinder text into an online
 * device product code. Each option check looks for an exact, case-sensitive match with one private
 * constant and returns false for an empty list.
 */
using System;
using JaldaTra.Shared.OnlineDevices;

namespace JaldaTra.Domain.Locks;

public static class CylinderOptions
{
    private const string HighSecurity = "HighSecurity";
    private const string Hybrid = "Hybrid";
    private const string Maximus = "Maximus";

    /// <summary>
    /// A null list throws. For example, ["Maximus", "HighSecurity"] gives true here and in
    /// IsMaximusLock.
    /// </summary>
    public static bool IsHighSecurityLock(List<string> options)
    {
        return options.Count > 0 && options.Contains(HighSecurity);
    }

    public static bool IsStandaloneOnlineDevice(OnlineDeviceProductCode productCode)
    {
        return productCode is OnlineDeviceProductCode.N501;
    }

    public static OnlineDeviceProductCode CylinderToOnlineProductCode(string cylinder)
    {
        // Throws if the uppercased text matches no enum member name, ignoring case.
        return Enum.Parse<OnlineDeviceProductCode>(cylinder.ToUpperInvariant(), true);
    }

    public static bool IsMaximusLock(List<string> options)
    {
        return options.Count > 0 && options.Contains(Maximus);
    }

    public static bool IsHybridLock(List<string> options)
    {
        return options.Count > 0 && options.Contains(Hybrid);
    }
}
