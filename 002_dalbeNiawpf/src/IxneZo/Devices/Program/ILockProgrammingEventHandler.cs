/*
 * Disposable contract whose implementations register events against a supplied done page view
 * model.
 */
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

public interface ILockProgrammingEventHandler : IDisposable
{
    void RegisterEvents(IxneZoDonePageViewModel donePage);
}
