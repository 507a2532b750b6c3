/*
 * Single-choice states of the clear-key dialog, covering connection, clearing in progress, success
 * and several distinct failure outcomes.
 */
namespace dalbeNia.wpf.IxneZo.Keys.ClearKeyDialog;

public enum ClearKeyDialogState
{
    ProgrammingKeyNotConnected,
    KeyNotConnected,
    KeyConnected,
    SelectedKeyConnected,
    ClearingKey,
    KeyCleared,
    SelectedKeyCleared,
    KeyClearingFailed,
    KeyClearingFailedWithException,
    KeyClearingFailedUnblockBlockedKeyFailed,
    KeyClearingFailedProgramKeyDisconnected,
    KeyClearingFailedKeyRemoved
}
