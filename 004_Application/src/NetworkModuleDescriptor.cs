using System;
using System.Collections.Generic;
using JaldaTra.Shared.NetworkModules;

/// <summary>
/// Describes a network module, including its connection settings, pinning mode, type and the segments it holds.
/// </summary>
public sealed class NetworkModuleDescriptor
{
    /// <summary>
    /// Name, size and the sections reference are fixed at construction; every other setting has a
    /// setter and can change afterwards.
    /// </summary>
    private readonly string _name;
    private bool _isEnabled;
    private string _address;
    private string _host;
    private string _tag;
    private bool _isActive;
    private string _url;
    private string _category;
    private string _label;
    private NetworkModulePinningMode _pinningMode;
    private NetworkModuleType _moduleType;
    private readonly int _size;
    private readonly List<ModuleSegment> _sections;

    /// <summary>
    /// Constructs a NetworkModuleDescriptor with the given settings.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="isEnabled"></param>
    /// <param name="address"></param>
    /// <param name="host"></param>
    /// <param name="tag"></param>
    /// <param name="isActive"></param>
    /// <param name="url"></param>
    /// <param name="category"></param>
    /// <param name="label"></param>
    /// <param name="pinningMode"></param>
    /// <param name="moduleType"></param>
    /// <param name="size"></param>
    /// <param name="sections"></param>
    public NetworkModuleDescriptor(
        string name,
        bool isEnabled,
        string address,
        string host,
        string tag,
        bool isActive,
        string url,
        string category,
        string label,
        NetworkModulePinningMode pinningMode,
        NetworkModuleType moduleType,
        int size,
        List<ModuleSegment> sections)
    {
        // Values are stored exactly as passed, with no null or range checks, so a null string or
        // list comes back unchanged from the matching getter.
        _name = name;
        _isEnabled = isEnabled;
        _address = address;
        _host = host;
        _tag = tag;
        _isActive = isActive;
        _url = url;
        _category = category;
        _label = label;
        _pinningMode = pinningMode;
        _moduleType = moduleType;
        _size = size;
        // The caller's list instance is kept, not copied, so later changes made to it by the
        // caller are seen by this descriptor.
        _sections = sections;
    }

    /// <summary>
    /// Gets the name of the network module.
    /// </summary>
    public string GetName()
    {
        return _name;
    }

    /// <summary>
    /// Gets a value indicating whether the module is enabled.
    /// </summary>
    public bool GetIsEnabled()
    {
        return _isEnabled;
    }

    /// <summary>
    /// Sets a value indicating whether the module is enabled.
    /// </summary>
    public void SetIsEnabled(bool isEnabled)
    {
        _isEnabled = isEnabled;
    }

    /// <summary>
    /// Gets the address of the network module.
    /// </summary>
    public string GetAddress()
    {
        return _address;
    }

    /// <summary>
    /// Sets the address of the network module.
    /// </summary>
    public void SetAddress(string address)
    {
        _address = address;
    }

    /// <summary>
    /// Gets the host of the network module.
    /// </summary>
    public string GetHost()
    {
        return _host;
    }

    /// <summary>
    /// Sets the host of the network module.
    /// </summary>
    public void SetHost(string host)
    {
        _host = host;
    }

    /// <summary>
    /// Gets the tag of the network module.
    /// </summary>
    public string GetTag()
    {
        return _tag;
    }

    /// <summary>
    /// Sets the tag of the network module.
    /// </summary>
    public void SetTag(string tag)
    {
        _tag = tag;
    }

    /// <summary>
    /// Gets a value indicating whether the module is active.
    /// </summary>
    public bool GetIsActive()
    {
        return _isActive;
    }

    /// <summary>
    /// Sets a value indicating whether the module is active.
    /// </summary>
    public void SetIsActive(bool isActive)
    {
        _isActive = isActive;
    }

    /// <summary>
    /// Gets the URL of the network module.
    /// </summary>
    public string GetUrl()
    {
        return _url;
    }

    /// <summary>
    /// Sets the URL of the network module.
    /// </summary>
    public void SetUrl(string url)
    {
        _url = url;
    }

    /// <summary>
    /// Gets the category of the network module.
    /// </summary>
    public string GetCategory()
    {
        return _category;
    }

    /// <summary>
    /// Sets the category of the network module.
    /// </summary>
    public void SetCategory(string category)
    {
        _category = category;
    }

    /// <summary>
    /// Gets the label of the network module.
    /// </summary>
    public string GetLabel()
    {
        return _label;
    }

    /// <summary>
    /// Sets the label of the network module.
    /// </summary>
    public void SetLabel(string label)
    {
        _label = label;
    }

    /// <summary>
    /// Gets the pinning mode of the network module.
    /// </summary>
    public NetworkModulePinningMode GetPinningMode()
    {
        return _pinningMode;
    }

    /// <summary>
    /// Sets the pinning mode of the network module.
    /// </summary>
    public void SetPinningMode(NetworkModulePinningMode pinningMode)
    {
        _pinningMode = pinningMode;
    }

    /// <summary>
    /// Gets the type of the network module.
    /// </summary>
    public NetworkModuleType GetModuleType()
    {
        return _moduleType;
    }

    /// <summary>
    /// Sets the type of the network module.
    /// </summary>
    public void SetModuleType(NetworkModuleType moduleType)
    {
        _moduleType = moduleType;
    }

    /// <summary>
    /// Gets the size of the network module.
    /// </summary>
    public int GetSize()
    {
        // This value is also the offset, in seconds, that GetExpiryDate adds to today's midnight.
        return _size;
    }

    /// <summary>
    /// Gets the expiry date, which is today plus the size in seconds.
    /// </summary>
    public DateTime GetExpiryDate()
    {
        // DateTime.Today is local midnight, so the result depends on the calendar day of the call,
        // and two calls either side of midnight differ by a day.
        DateTime today = DateTime.Today;
        // Size counts seconds from that midnight: 90 gives 00:01:30 today, 86400 gives midnight
        // tomorrow, and -1 gives 23:59:59 on the previous day.
        return today.AddSeconds(GetSize());
    }

    /// <summary>
    /// Gets the segments of the network module.
    /// </summary>
    public List<ModuleSegment> GetSections()
    {
        // Returns the stored list itself; adding or removing segments through it changes this
        // descriptor even though the field is readonly.
        return _sections;
    }
}
