/// <summary>
/// Holds a hub, a field and its text so that StartWorker can hand them to DispatchCommand on a
/// thread of its own.
/// </summary>
public class DocumentRequest
{
    internal EventHub hub;

    internal InvoiceField field;

    internal string data;

    public DocumentRequest(EventHub hub, InvoiceField field, string data)
    {
        this.hub = hub;
        this.field = field;
        this.data = data;
    }

    internal void Dispatch()
    {
        hub.DispatchCommand(field, data);
    }
}
