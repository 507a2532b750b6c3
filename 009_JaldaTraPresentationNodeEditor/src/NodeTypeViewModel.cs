/*
 * Describes one kind of node by a fixed id and title and a replaceable icon path, reusing the
 * title as its test identifier.
 */
namespace JaldaTra.Presentation.NodeEditor;

public class NodeTypeViewModel
{
    /// <summary>
    /// Unlike the id and title, this field is not readonly, because the IconSvgPath setter can
    /// replace it after construction.
    /// </summary>
    private string _iconSvgPath;
    private readonly Guid _id;
    private readonly string _title;

    public NodeTypeViewModel(Guid id, string title, string iconSvgPath)
    {
        _iconSvgPath = iconSvgPath;
        _id = id;
        _title = title;
    }

    public string AutomationId
    {
        get
        {
            return Title;
        }
    }

    public string IconSvgPath
    {
        get
        {
            return _iconSvgPath;
        }
        set
        {
            _iconSvgPath = value;
        }
    }

    public Guid Id
    {
        get
        {
            return _id;
        }
    }

    public string Title
    {
        get
        {
            return _title;
        }
    }
}
