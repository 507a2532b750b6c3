/// <summary>
/// Holds a link, a field and its text so that LogAsync can hand them to ApplyChange on a thread of
/// its own, as DocumentRequest does for EventHub.
/// </summary>
public class PageLoadRequest
{
    internal SerialLink link;

    internal ReportField field;

    internal string data;

    public PageLoadRequest(SerialLink link, ReportField field, string data)
    {
        this.link = link;
        this.field = field;
        this.data = data;
    }

    internal void Load()
    {
        link.ApplyChange(link, field, data);
    }
}
