// Stand-in for the unserved Microsoft.Xaml.Behaviors.Wpf package, written from its caller in this
// repository (JaldaTraView): a command that runs the given action.
using System.Windows.Input;

namespace Microsoft.Xaml.Behaviors.Core;

public sealed class ActionCommand : ICommand
{
    private readonly Action _action;

    public ActionCommand(Action action)
    {
        _action = action;
    }

    public event EventHandler? CanExecuteChanged
    {
        add { }
        remove { }
    }

    public bool CanExecute(object? parameter) => true;

    public void Execute(object? parameter) => _action();
}
