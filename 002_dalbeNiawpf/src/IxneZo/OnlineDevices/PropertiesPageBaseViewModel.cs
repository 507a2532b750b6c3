/*
 * A base view model for online device property pages: it holds observable page state and writes
 * relay lock details into a FlowDocument. The constructor that takes a device sets the
 * diagnostic-mode header at once. It then starts a timer that sets it again every second. Dispose
 * stops that timer. ParseRelayLockProperties appends a header and one paragraph for each non-empty
 * property of the first relay in Relays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Helpers;
using dalbeNia.wpf.IxneZo.Devices.Mappers;
using dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties;
using dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties;
using JaldaTra.Shared;
using JaldaTra.Shared.NetworkModules;

namespace dalbeNia.wpf.IxneZo.OnlineDevices;

/// <summary>
///     Represents base class for all online device properties page's ViewModel.
/// </summary>
public partial class PropertiesPageBaseViewModel : ObservableValidatorBase, IDisposable
{
    [ObservableProperty]
    private bool _isActive;
    [ObservableProperty]
    private bool _isLoading;
    [ObservableProperty]
    private string _title;
    [ObservableProperty]
    private string _subtitle;
    [ObservableProperty]
    private bool _isOnlineStatusVisible;
    [ObservableProperty]
    private string _diagnosticModeInfoHeader;
    [ObservableProperty]
    private bool _isDiagnosticModeHeaderVisible;

    /// <summary>
    /// Stays null with the parameterless constructor, and is set back to null by Dispose.
    /// </summary>
    private Timer _diagnosticModeTimer;
    private IReadOnlyCollection<RelayListViewModel> relays = [];

    public PropertiesPageBaseViewModel(OnlineDevice onlineDevice)
    {
        ParseDiagnosticModeInfoHeader(onlineDevice);

        // The constructor already set the header, so the first tick comes after one minute and the
        // rest come every second. Each tick uses the same device captured in the closure.
        _diagnosticModeTimer = new Timer(
            _ => ParseDiagnosticModeInfoHeader(onlineDevice),
            null,
            TimeSpan.FromMinutes(1),
            TimeSpan.FromSeconds(1));
    }

    public PropertiesPageBaseViewModel()
    {
    }

    public IReadOnlyCollection<RelayListViewModel> Relays
    {
        get => relays;
        set => relays = value;
    }

    protected static void AddParagraphWithSpacing(Paragraph paragraph, FlowDocument document)
    {
        // Gives 6 units of space above and below the paragraph and none at the sides.
        paragraph.Margin = new Thickness(0, 6, 0, 6);
        document.Blocks.Add(paragraph);
    }

    /// <inheritdoc />
    public void Dispose()
    {
        // Uses the null-conditional call because the parameterless constructor creates no timer.
        // Setting the field to null makes a second Dispose call do nothing.
        _diagnosticModeTimer?.Dispose();
        _diagnosticModeTimer = null;
        GC.SuppressFinalize(this);
    }

    protected void ParseRelayLockProperties(FlowDocument document)
    {
        // With no relays, nothing is added, not even the header.
        if (Relays.Count <= 0)
            return;

        // Only the first relay is written out; any others are ignored.
        var relay = Relays.First();

        // Main header.
        var header = RichTextBoxHelper.CreateSelectableBorderedHeaderParagraph(SharedStrings.RelayLock);
        document.Blocks.Add(header);

        // Placement code.
        if (!string.IsNullOrEmpty(relay.PlacementCode))
        {
            // This and the optional properties below are each skipped when their value is null or
            // empty.
            AddParagraphWithSpacing(
                RichTextBoxHelper.CreatePropertyParagraph(CommonStrings.PlacementColon, relay.PlacementCode),
                document);
        }

        // Name.
        if (!string.IsNullOrEmpty(relay.Name))
        {
            AddParagraphWithSpacing(
                RichTextBoxHelper.CreatePropertyParagraph(CommonStrings.NameWithColon, relay.Name),
                document);
        }

        // Premises.
        if (!string.IsNullOrEmpty(relay.PremisesName))
        {
            AddParagraphWithSpacing(
                RichTextBoxHelper.CreatePropertyParagraph(SharedStrings.PremisesColon, relay.PremisesName),
                document);
        }

        // Unlock duration.
        if (!string.IsNullOrEmpty(relay.UnlockDuration))
        {
            AddParagraphWithSpacing(
                RichTextBoxHelper.CreatePropertyParagraph(NetworkModulesStrings.NetworkModuleProperties_RelayUnlockDuration, relay.UnlockDuration),
                document);
        }

        // Features.
        if (relay.Features.Count > 0)
        {
            // Shows AmountOfFeatures next to the label. Each feature then gets its own paragraph,
            // added without the extra spacing.
            var featuresParagraph = RichTextBoxHelper.CreatePropertyParagraph(OnlineModulesStrings.OnlineModuleProperties_Features, relay.AmountOfFeatures);
            document.Blocks.Add(featuresParagraph);

            // Bulleted list of features.
            foreach (var feature in relay.Features)
            {
                var featureParagraph = new Paragraph();
                featureParagraph.Inlines.Add(RichTextBoxHelper.CreateSelectableBulletItemRun(feature, 1));

                document.Blocks.Add(featureParagraph);
            }
        }
    }

    private void ParseDiagnosticModeInfoHeader(OnlineDevice onlineDevice)
    {
        // Hidden first, so every early return leaves the header hidden; the old text in
        // DiagnosticModeInfoHeader is left as it was.
        IsDiagnosticModeHeaderVisible = false;

        if (onlineDevice is null)
            return;

        var state = onlineDevice.Diagnostics;

        // Only the PendingActivation and Active states can show the header.
        if (state is not (DiagnosticsState.PendingActivation or DiagnosticsState.Active))
            return;

        if (onlineDevice.Link is null)
            return;

        var timeLeft = DevicesDiagnosticsMappers.GetTimeLeft(onlineDevice);

        // A time left of zero or less, as when diagnostics have run past their end, keeps the
        // header hidden.
        if (timeLeft <= TimeSpan.Zero)
            return;

        IsDiagnosticModeHeaderVisible = true;
        DiagnosticModeInfoHeader = DevicesDiagnosticsMappers.FormatDiagnosticModeInfoHeader(timeLeft);
    }
}
