using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

public class BlockedKey
{
    private readonly Guid id;
    private readonly string name;
    private readonly KeyType type;
    private readonly string building;
    private readonly string address;
    private readonly DateTime? timestamp;

    public BlockedKey(Guid id, KeyType type, string name, string building, string address,
        DateTime? timestamp) 
    {
        this.id = id;
        this.name = name;
        this.type = type;
        this.building = building;
        this.address = address;
            
        // Stored already converted to local time. A value of Unspecified kind is treated as UTC by
        // ToLocalTime.
        this.timestamp = timestamp?.ToLocalTime();
    }

    public Guid Id => id;

    public string Name => name;

    public KeyType Type => type;

    public string Building => building;

    public string Address => address;

    public DateTime? Timestamp => timestamp;

    public string FormattedTimestamp
    {
        get
        {
            return FormatTimestamp();
        }
    }

    public string FullAddress
    {
        get
        {
            return BuildFullAddress();
        }
    }
        
    /// <summary>
    /// Returns an empty string when there is no timestamp. Otherwise the date and time use the
    /// current culture's short patterns inside SharedStrings.DateAndTime.
    /// </summary>
    private string FormatTimestamp()
    {
        if (Timestamp is null)
        {
            return string.Empty;
        }

        return string.Format(
            SharedStrings.DateAndTime,
            Timestamp.Value.ToShortDateString(),
            Timestamp.Value.ToShortTimeString());
    }

    /// <summary>
    /// Blank or whitespace-only parts are dropped, and the comma appears only when both parts are
    /// present. For example, "Main St 1" and "B" give "Main St 1, B", and a lone "B" gives "B".
    /// </summary>
    private string BuildFullAddress()
    {
        var values = string.Empty; 
        if (!string.IsNullOrWhiteSpace(Address))
        {
            values += Address;
            if (!string.IsNullOrWhiteSpace(Building))
            {
                values += ", ";
            }
        }
        if (!string.IsNullOrWhiteSpace(Building))
        {
            values += Building;
        }
                
        return values;
    }
}
