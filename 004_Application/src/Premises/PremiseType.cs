/*
 * Describes a premise type as a mutable id, name and icon, and treats two instances as equal only
 * when all three match, checking id, then icon, then name.
 */
using JaldaTra.Application.Common;
using JaldaTra.Shared.Premises;

namespace JaldaTra.Application.Premises;

public class PremiseType : IEquatable<PremiseType>, IDataEntity
{
    /// <summary>
    /// Every new instance draws a random Guid, so two fresh objects differ until one Id is copied
    /// from the other.
    /// </summary>
    private Guid id = Guid.NewGuid();
    private string name = string.Empty;
    private PremiseIcon icon;

    public PremiseIcon Icon
    {
        get
        {
            return this.icon;
        }
        set
        {
            this.icon = value;
        }
    }

    public Guid Id
    {
        get
        {
            return this.id;
        }
        set
        {
            this.id = value;
        }
    }

    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }

    public override bool Equals(object? obj)
    {
        // A non-PremiseType argument becomes null via the as cast, so the typed overload returns
        // false.
        return this.Equals(obj as PremiseType);
    }

    public bool Equals(PremiseType? other)
    {
        bool result;
        if (other == null)
        {
            result = false;
        }
        else if (!this.Id.Equals(other.Id))
        {
            result = false;
        }
        else if (this.Icon != other.Icon)
        {
            result = false;
        }
        else
        {
            result = this.Name == other.Name;
        }
        return result;
    }
}
