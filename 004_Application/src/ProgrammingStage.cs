/// <summary>
/// Stages with explicit numeric values, from Pending (0) to Completed (3).
/// </summary>
public enum ProgrammingStage
{
    Pending = 0,
    Started = 1,
    Running = 2,
    Completed = 3
}
