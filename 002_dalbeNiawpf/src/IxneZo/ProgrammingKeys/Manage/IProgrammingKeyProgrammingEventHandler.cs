/*
 * Disposable contract whose implementations register events against a supplied done page view
 * model.
 */
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;

public interface IProgrammingKeyProgrammingEventHandler : IDisposable
{
    void RegisterEvents(IxneZoDonePageViewModel donePage);
}
