/*
 * Holds an immutable snapshot of a blocked key and its holder, and derives two display strings
 * from it. The constructor stores every value as given except the timestamp, which it converts to
 * local time once, so Timestamp and FormattedTimestamp both show local time. FormattedTimestamp
 * and HolderName are rebuilt from the stored fields on every read rather than cached.
 */
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

public class BlockedKey
{
    private readonly Guid id;
    private readonly string name;
    private readonly KeyType type;
    private readonly string holderFirstName;
    private readonly string holderLastName;
    private readonly DateTime? timestamp;

    public BlockedKey(Guid id, KeyType type, string name, string holderFirstName, string holderLastName,
        DateTime? timestamp) 
    {
        this.id = id;
        this.name = name;
        this.type = type;
        this.holderFirstName = holderFirstName;
        this.holderLastName = holderLastName;
            
        // ToLocalTime treats a value of Unspecified kind as UTC and leaves a Local value
        // unchanged, while a null timestamp stays null.
        this.timestamp = timestamp?.ToLocalTime();
    }

    public Guid Id => id;

    public string Name => name;

    public KeyType Type => type;

    public string HolderFirstName => holderFirstName;

    public string HolderLastName => holderLastName;

    public DateTime? Timestamp => timestamp;

    public string FormattedTimestamp
    {
        get
        {
            return FormatTimestamp();
        }
    }

    public string HolderName
    {
        get
        {
            return BuildHolderName();
        }
    }
        
    /// <summary>
    /// A null timestamp yields an empty string; otherwise the short date and short time, both in
    /// the current culture, fill the shared DateAndTime format.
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
    /// present. For example, "Doe" and "Jane" give "Doe, Jane", and a lone "Jane" gives "Jane".
    /// </summary>
    private string BuildHolderName()
    {
        var values = string.Empty; 
        if (!string.IsNullOrWhiteSpace(HolderLastName))
        {
            values += HolderLastName;
            if (!string.IsNullOrWhiteSpace(HolderFirstName))
            {
                values += ", ";
            }
        }
        if (!string.IsNullOrWhiteSpace(HolderFirstName))
        {
            values += HolderFirstName;
        }
                
        return values;
    }
}
