/*
 * Kinds of task operation; Default is 0, an unset field's value.
 */
namespace JaldaTra.Application.Common.Tasks;

public enum TaskType
{
    Default,
    Add,
    AddWithType,
    Edit,
    Delete,
    Clear,
    DeleteGroupHeader,
    Send,
    Reprogram,
}
