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

    // The icons the UI's flow-document lines and converters name: a device without keys, in plain
    // and in permission colour, the spinning and the static loading icon, and the OCP icon.
    FobWithoutKeys,
    PermissionFobWithoutKeys,
    LockWithoutKeys,
    PermissionLockWithoutKeys,
    Key,
    PermissionKey,
    KeyWithoutKeys,
    PermissionKeyWithoutKeys,
    Loading,
    LoadingAnimation,
    OCP,
}
