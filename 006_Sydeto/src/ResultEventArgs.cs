using System;

// Token: 0x02000073 RID: 115
public class ResultEventArgs : EventArgs
{
	// Token: 0x0400019F RID: 415
	protected internal string Title = "";

	// Token: 0x040001A0 RID: 416
	protected internal string Body = "";

	// Token: 0x040001A1 RID: 417
	protected internal StatusCode Kind;

	// Token: 0x040001A2 RID: 418
	[NonSerialized]
	internal string Detail;

	// Token: 0x140004A3 RID: 1187
	// (get) Token: 0x060004D5 RID: 1237 RVA: 0x0000F2E3 File Offset: 0x0000E6E3
	internal string GetTitle()
	{
		return this.Title;
	}

	// Token: 0x140004A4 RID: 1188
	// (get) Token: 0x060004D6 RID: 1238 RVA: 0x0000F2EB File Offset: 0x0000E6EB
	internal string GetBody()
	{
		return this.Body;
	}

	// Token: 0x140004A5 RID: 1189
	// (get) Token: 0x060004D7 RID: 1239 RVA: 0x0000F2F3 File Offset: 0x0000E6F3
	internal StatusCode GetKind()
	{
		return this.Kind;
	}

	// Token: 0x060004D8 RID: 1240 RVA: 0x0000F2FB File Offset: 0x0000E6FB
	internal ResultEventArgs()
	{
	}

	// Token: 0x060004D9 RID: 1241 RVA: 0x0000F303 File Offset: 0x0000E703
	internal ResultEventArgs(string title, string body, StatusCode kind)
		: this()
	{
		// Title and Body default to empty strings, but null arguments are stored as given, so the
		// getters can return null after this constructor.
		this.Title = title;
		this.Body = body;
		this.Kind = kind;
	}
}
