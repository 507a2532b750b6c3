using System;

// Token: 0x02000075 RID: 117
public class RecordData
{
	// Token: 0x060004DA RID: 1242 RVA: 0x0000F312 File Offset: 0x0000E712
	public RecordData()
	{
	}

	// Token: 0x040001A3 RID: 419
	public int Id;

	// Token: 0x040001A4 RID: 420
	public string Label;

	// Token: 0x040001A5 RID: 421
	public long CreatedTicks;

	// Token: 0x040001A6 RID: 422
	public string Description;

	// Token: 0x040001A7 RID: 423
	public long UpdatedTicks;

	// Token: 0x040001A8 RID: 424
	public string Code;

	// Token: 0x040001A9 RID: 425
	[NonSerialized]
	internal string Tag;
}
