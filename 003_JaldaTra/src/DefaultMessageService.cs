using dalbeNia.wpf.IxneZo.Common.Dialogs;
using JaldaTra.Presentation;

namespace JaldaTra;

/// <summary>
/// Errors go to the program's error dialog; messages to an information dialog on the main view.
/// </summary>
public sealed class DefaultMessageService : IMessageService
{
	public void ShowError(string errorText)
	{
		GenericDialogHandler.ShowErrorDialog(errorText, string.Empty);
	}

	public void ShowError(string errorText, string detailedErrorText)
	{
		GenericDialogHandler.ShowErrorDialog(errorText, detailedErrorText);
	}

	public void ShowMessage(string message, string details, string acceptButton)
	{
		_ = GenericDialogHandler.ShowInfoDialog(message, details, UserInterfaceConstants.MainDialog);
	}
}
