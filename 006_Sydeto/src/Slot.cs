/*
 * Pairs a SegmentKind owner with an integer index, both required by its single constructor.
 */
using System;

public class Slot : DeviceMessageBase
{
    private SegmentKind _Owner;
    public SegmentKind Owner { get => _Owner; set => _Owner = value; }

    private int _Index;
    public int Index { get => _Index; set => _Index = value; }

    [NonSerialized]
    internal string Label;

    public Slot(SegmentKind owner, int index)
    {
        Owner = owner;
        Index = index;
        // Passes -1 to the base SetSequence once Owner and Index are set.
        base.SetSequence(-1);
    }
}
