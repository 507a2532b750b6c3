/// <summary>
/// A settable in-progress flag, with a method that cancels programming.
/// </summary>
public interface IProgrammingStatus
{
    bool IsProgrammingInProgress { get; set; }

    void CancelProgramming();
}
