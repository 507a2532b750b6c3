/*
 * Bundles role assignments, one premise role assignment and a GUID list, and reports whether any
 * GUIDs are present.
 */
using System;
using System.Collections.Generic;

public class ItemBatch
{
    private readonly IEnumerable<RoleAssignment> items;
    private readonly PremiseRoleAssignment options;
    private readonly List<Guid> ids;

    public ItemBatch(PremiseRoleAssignment options, IEnumerable<RoleAssignment> items, List<Guid> ids)
    {
        this.options = options;
        this.items = items;
        // The list is stored by reference, so later changes by the caller show in Ids and HasIds.
        this.ids = ids;
    }

    public IEnumerable<RoleAssignment> Items => items;
    public PremiseRoleAssignment Options => options;
    public List<Guid> Ids => ids;

    public bool HasIds
    {
        get
        {
            // An empty list gives false; a null list makes this throw.
            return Ids.Count != 0;
        }
    }
}
