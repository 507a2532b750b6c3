/*
 * Holds the data of one lock, with its device and premise, as a mutable object whose properties
 * read and write private fields directly, with no checks.
 */
using System;
using System.Collections.Generic;
using JaldaTra.Domain.Locks.Get;

namespace JaldaTra.Domain.Locks.Create;

public class S50LockDto
{
    private List<string> _allowed;
    private S50DeviceDto _device;
    private Guid _id;
    private bool _inUse;
    private string _name;
    private string _placement;
    private PremiseDto _premise;

    /// <summary>
    /// The setter keeps the caller's list reference, so later changes to that list show here; until
    /// set, it is null.
    /// </summary>
    public List<string> Allowed
    {
        get => _allowed;
        set => _allowed = value;
    }

    public S50DeviceDto Device
    {
        get => _device;
        set => _device = value;
    }

    /// <summary>
    /// Until set, this is Guid.Empty.
    /// </summary>
    public Guid Id
    {
        get => _id;
        set => _id = value;
    }

    public bool InUse
    {
        get => _inUse;
        set => _inUse = value;
    }

    public string Name
    {
        get => _name;
        set => _name = value;
    }

    public string Placement
    {
        get => _placement;
        set => _placement = value;
    }

    public PremiseDto Premise
    {
        get => _premise;
        set => _premise = value;
    }
}
