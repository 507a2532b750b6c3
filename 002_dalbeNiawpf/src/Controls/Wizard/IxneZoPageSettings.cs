/*
 * Holds the button captions and the visibility and enabled flags for one wizard page. Fixed
 * captions come from CommonStrings. Each [ObservableProperty] field generates a public property
 * that raises change notifications, so bound buttons update when a flag changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.IxneZo.Common;

namespace dalbeNia.wpf.Controls.Wizard;

public partial class IxneZoPageSettings : ObservableObject
{
    /// <summary>
    /// Get-only captions are set once and never raise notifications. Only the summary and next
    /// captions, further down, can change at runtime.
    /// </summary>
    public string AbortButtonText { get; } = CommonStrings.Abort;

    public string CancelButtonText { get; } = CommonStrings.Cancel;

    public string DoWorkButtonText { get; } = CommonStrings.Confirm;

    public string FinishRouteButtonText { get; } = CommonStrings.Close;

    public string PreviousButtonText { get; } = CommonStrings.Previous;

    public void ToggleNextButtonState(bool state)
    {
        // Goes through the generated property rather than the field, so PropertyChanged fires.
        IsNextButtonEnabled = state;
    }

    /// <summary>
    /// At the start, only Cancel, Next and Previous are visible, and Next is enabled. All other
    /// flags start false.
    /// </summary>
    [ObservableProperty]
    private bool _isAbortButtonVisible;
    [ObservableProperty]
    private bool _isCancelButtonVisible = true;
    [ObservableProperty]
    private bool _isDoWorkButtonVisible;
    [ObservableProperty]
    private bool _isFinishRouteButtonVisible;
    [ObservableProperty]
    private bool _isGoToSummaryButtonVisible;
    [ObservableProperty]
    private bool _isGoToSummaryButtonEnabled;
    [ObservableProperty]
    private bool _isNextButtonEnabled = true;
    [ObservableProperty]
    private bool _isNextButtonVisible = true;
    [ObservableProperty]
    private bool _isPreviousButtonVisible = true;
    [ObservableProperty]
    private string _goToSummaryButtonText = CommonStrings.ToSummary;
    [ObservableProperty]
    private string _nextButtonText = CommonStrings.ButtonNext;
}
