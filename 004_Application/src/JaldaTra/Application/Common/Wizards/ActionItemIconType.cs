namespace JaldaTra.Application.Common.Wizards;

public enum ActionItemIconType
{
    /// <summary>
    /// None is 0, the value an unset icon type takes.
    /// </summary>
    None,
    ProgrammingKey,
    ConnectProgrammingKey,
    Fob,
    K5Key,
    Lock,
    ConnectLock,
    ConnectFobKey,
    ConnectK5Key,
    Programming,
}
