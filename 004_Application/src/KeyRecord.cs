/*
 * Stores one key's record: fixed id, kind, owning lock id, bidirectional flag and blocking state,
 * plus an editable name, comment, programming state and optional linked id. Properties expose
 * these fields under other names, and only Title, Code, ProgrammingStatus and LinkedId can be set
 * after construction.
 */
using JaldaTra.Shared.Keys;
using System;

public class KeyRecord
{
    private readonly KeyType type;
    private string name;
    private string comment;
    private readonly Guid id;
    private KeyProgrammingState state;
    private readonly Guid lockId;
    /// <summary>
    /// Starts null because the constructor never sets it; only the LinkedId setter changes it.
    /// </summary>
    private Guid? homeGroup = null;
    private readonly bool isBidirectional;
    private readonly bool hasSuperset;
    private readonly BlockingState blockingState;
    /// <summary>
    /// 建構子
    /// </summary>
    public KeyRecord(Guid id, string name, string comment, Guid lockId, KeyType type, KeyProgrammingState state, bool isBidirectional, BlockingState blockingState = BlockingState.Unblocked)
    {
        this.type = type;
        this.name = name;
        this.comment = comment;
        this.id = id;
        this.state = state;
        this.lockId = lockId;
        this.isBidirectional = isBidirectional;
        // Computed once from the comment given here, so a comment of "x" gives true and "" gives
        // false. A later change through Code leaves it as it was, and a null comment also gives
        // true.
        this.hasSuperset = this.comment != string.Empty;
        this.blockingState = blockingState;
    }


    public KeyType Kind { get => type;  }
    public string Title { get => name; set => name = value; }
    public string Code { get => comment; set => comment = value; }
    public Guid Id { get => id;   }
    public KeyProgrammingState ProgrammingStatus { get => state; set => state = value; }
    public Guid OwnerId { get => lockId;  }
    public Guid? LinkedId { get => homeGroup; set => homeGroup = value; }
    /// <summary>
    /// Returns the isBidirectional value passed to the constructor.
    /// </summary>
    public bool IsActive { get => isBidirectional; }
    public bool HasCode { get => hasSuperset;  }

    public BlockingState Blocking { get => blockingState; }
}
