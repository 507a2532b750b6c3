/*
 * Observable payload holding a target login screen state and a flag for clearing inputs. The
 * constructor sets the backing fields directly, so construction raises no change notifications.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace dalbeNia.wpf.IxneZo.Login.Common;

public partial class ChangeScreenStateEventArgs : ObservableObject
{
    [ObservableProperty]
    private LoginScreenStates _screenState;

    [ObservableProperty]
    private bool _clearInputs;

    public ChangeScreenStateEventArgs(LoginScreenStates screenState, bool clearInputs)
    {
        _screenState = screenState;
        _clearInputs = clearInputs;
    }
}
