/// <summary>
/// Status0 is listed last but is 0, so default(ExportStatus) is Status0.
/// </summary>
public enum ExportStatus
{
    Status130 = 130,
    Status131 = 131,
    Status134 = 134,
    Status194 = 194,
    Status0 = 0
}
