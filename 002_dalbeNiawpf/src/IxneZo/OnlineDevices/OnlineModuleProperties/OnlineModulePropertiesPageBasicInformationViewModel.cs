/*
 * Builds the read-only "basic information" page for an online device as a WPF FlowDocument. The
 * constructor sets up an empty document in a loading state. Initialize then copies fields from the
 * device, the optional module snapshot and the optional network module config into observable
 * properties, running two async lookups on the way. Every observable property's change hook calls
 * UpdatePropertiesDocument, which rebuilds the whole document from the current property values and
 * skips any row whose value is empty or null. Initialize ends with one explicit rebuild so the
 * final document also reflects state that has no change hook.
 */
using System.Collections.ObjectModel;
using System.Windows.Documents;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Helpers;
using dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties;
using JaldaTra.Application.Blocklists;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared;
using JaldaTra.Shared.OnlineDevices;

namespace dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties;

public partial class OnlineModulePropertiesPageBasicInformationViewModel : PropertiesPageBaseViewModel
{
    /// <summary>
    /// Used only by Initialize, for the reader keypad lookup by device id.
    /// </summary>
    private readonly INetworkModuleService _onlineDeviceQueries;
    /// <summary>
    /// Used only by Initialize, to resolve the blocklist group from the module's owner id.
    /// </summary>
    private readonly IBlocklistQueries _blocklistsQueries;

    [ObservableProperty] private string _name;
    [ObservableProperty] private string _type;
    [ObservableProperty] private string _productCode;
    [ObservableProperty] private string _premises;
    [ObservableProperty] private string _keyBlockingGroup;
    /// <summary>
    /// Stays null when the module has no owner, and in that case no version line is rendered under
    /// the key blocking group.
    /// </summary>
    [ObservableProperty] private int? _keyBlockingGroupProgrammedVersion;
    /// <summary>
    /// Only ever set to true. In every other case it stays null, which the renderer treats the same
    /// as false.
    /// </summary>
    [ObservableProperty] private bool? _keyBlockingGroupVersionOutdated;
    /// <summary>
    /// Two parts, the outdated label followed by the current version, passed as a list to the
    /// version line only while the outdated flag is true.
    /// </summary>
    [ObservableProperty] private ICollection<string> _keyBlockingGroupVersionOutdatedStyledText;
    [ObservableProperty] private string _timezone;
    [ObservableProperty] private string _placementCode;
    [ObservableProperty] private string _serialNumber;
    [ObservableProperty] private string _amountOfFeatures;
    /// <summary>
    /// Filled through Add, which does not raise OnFeaturesChanged. That hook fires only when the
    /// whole collection is reassigned, so the feature rows appear through the rebuild that setting
    /// AmountOfFeatures triggers.
    /// </summary>
    [ObservableProperty] private ObservableCollection<string> _features = [];
    [ObservableProperty] private int? _softwareVersion;
    [ObservableProperty] private int? _hardwareVersion;
    [ObservableProperty] private int? _dstVersion;
    [ObservableProperty] private string _status;
    [ObservableProperty] private bool? _isOnline;
    [ObservableProperty] private string _hasKeypad;
    [ObservableProperty] private FlowDocument _propertiesDocument;

    public OnlineModulePropertiesPageBasicInformationViewModel(
        INetworkModuleService onlineDeviceQueries,
        IBlocklistQueries blocklistsQueries,
        OnlineDevice onlineDevice) :
        base(onlineDevice)
    {
        _onlineDeviceQueries = onlineDeviceQueries;
        _blocklistsQueries = blocklistsQueries;

        Title = SharedStrings.BasicInformation;

        // Starts loading with an empty document, so the view has something to bind to until
        // Initialize finishes.
        IsActive = true;
        IsLoading = true;

        PropertiesDocument = new FlowDocument();
    }

    public async Task Initialize(OnlineModuleSnapshot? onlineModule, OnlineDevice onlineDevice, NetworkModuleConfig? networkModule)
    {
        // A device without a name shows its type as the subtitle and leaves Name null, so no name
        // row is rendered.
        if (string.IsNullOrEmpty(onlineDevice.Name))
        {
            this.Subtitle = EnumToStringConverter.Convert(onlineDevice.DeviceType);
            this.Name = null;
        }
        else
        {
            this.Subtitle = onlineDevice.Name;
            this.Name = onlineDevice.Name;
        }

        this.Type = EnumToStringConverter.Convert(onlineDevice.DeviceType);
        this.ProductCode = EnumToStringConverter.Convert(onlineDevice.ProductCode);
        this.Premises = onlineDevice.Address;

        // Without an owner id there is no blocklist lookup, and all key blocking group properties
        // keep their defaults.
        if (onlineModule?.OwnerId != null)
        {
            BlocklistGroup blocklist = await _blocklistsQueries.GetBlocklistGroup(onlineModule.OwnerId.Value);
            this.KeyBlockingGroup = blocklist.Name;
            this.KeyBlockingGroupProgrammedVersion = onlineModule.Limit;
            // This is a lifted nullable comparison, so it is false whenever either side is null.
            // For example, programmed 3 and current 5 mark the group as outdated and build the
            // text "label 5". Programmed 5 and current 5 leave the flag null.
            if (this.KeyBlockingGroupProgrammedVersion < blocklist.CurrentVersion)
            {
                this.KeyBlockingGroupVersionOutdated = true;
                this.KeyBlockingGroupVersionOutdatedStyledText =
                [
                    $"{OnlineModulesStrings.OnlineModuleProperties_KeyBlockingGroupVersionOutdated} ",
                    blocklist.CurrentVersion?.ToString() ?? string.Empty
                ];
            }
        }

        this.Timezone = networkModule?.TimeZoneId;
        this.SerialNumber = onlineDevice.Location;

        if (onlineModule?.IsActive == true)
        {
            this.Features.Add(OnlineModulesStrings.OnlineModuleProperties_CollectAuditTrails);
        }

        // With zero features AmountOfFeatures stays null, and the entire Features section, bullets
        // included, is omitted. With one feature the text is formatted with 1. With three features
        // it is formatted with the count, 3.
        switch (this.Features.Count)
        {
            case 0:
                break;
            case 1:
                this.AmountOfFeatures = string.Format(OnlineModulesStrings.OnlineModuleProperties_OneFeature, 1);
                break;
            default:
                this.AmountOfFeatures =
                    string.Format(OnlineModulesStrings.OnlineModuleProperties_MultipleFeatures, this.Features.Count);
                break;
        }

        if (onlineModule != null)
        {
            // A value of zero is treated as absent. The property stays null and its row is
            // skipped, so a module reporting 0 shows no version at all.
            if (onlineModule.Sequence != 0)
            {
                this.SoftwareVersion = onlineModule.Sequence;
            }

            if (onlineModule.Priority != 0)
            {
                this.HardwareVersion = onlineModule.Priority;
            }

            if (onlineModule.Duration != 0)
            {
                this.DstVersion = onlineModule.Duration;
            }
        }

        // Only readers get a keypad value; for any other type HasKeypad stays null and the row
        // is omitted.
        if (onlineDevice.DeviceType == OnlineDeviceType.Reader)
        {
            var hasKeypad =
                await _onlineDeviceQueries.IsNetworkModuleActive(onlineDevice.Id);
            this.HasKeypad = hasKeypad ? SharedStrings.Yes : SharedStrings.No;
        }

        // With no module snapshot, Status is empty. The renderer still emits a status line, but
        // only with the online or offline indicator.
        this.Status = onlineModule != null ? onlineModule.DisplayState.GetStateText() : string.Empty;
        this.IsOnline = onlineDevice.Status == OnlineDeviceStatus.Online;
        // A null module also counts as visible, since null != Draft. No change hook in this
        // class rebuilds on this flag, so only the explicit rebuild below picks it up.
        this.IsOnlineStatusVisible = onlineModule?.DisplayState != DisplayDeviceState.Draft;

        // The generated setters raise change callbacks only when a value actually differs, and
        // IsOnlineStatusVisible has no hook here. So the previous property changes may not have
        // produced a complete document, and this final rebuild is required.
        this.IsLoading = false;
        this.UpdatePropertiesDocument();
    }

    /// <summary>
    /// Builds a brand-new FlowDocument on every call and assigns it only at the end. Bindings
    /// therefore see one finished replacement rather than a document being edited in place. Row
    /// order is fixed: name, type, product code, keypad, premises, key blocking group, timezone,
    /// features, serial number, versions, status.
    /// </summary>
    private void UpdatePropertiesDocument()
    {
        var document = new FlowDocument
        {
            LineHeight = 2.2,
        };

        if (!string.IsNullOrEmpty(Name))
        {
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(RichTextBoxHelper.CreatePropertyParagraph(CommonStrings.NameWithColon, Name), document);
        }

        if (!string.IsNullOrEmpty(Type))
        {
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(RichTextBoxHelper.CreatePropertyParagraph(SharedStrings.TypeColon, Type), document);
        }

        if (!string.IsNullOrEmpty(ProductCode))
        {
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(RichTextBoxHelper.CreatePropertyParagraph(OnlineModulesStrings.OnlineModuleProperties_ProductCode, ProductCode), document);
        }

        if (!string.IsNullOrEmpty(HasKeypad))
        {
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(RichTextBoxHelper.CreatePropertyParagraph(SharedStrings.KeypadColon, HasKeypad), document);
        }

        if (!string.IsNullOrEmpty(Premises))
        {
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(RichTextBoxHelper.CreatePropertyParagraph(SharedStrings.PremisesColon, Premises), document);
        }

        if (!string.IsNullOrEmpty(KeyBlockingGroup))
        {
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(RichTextBoxHelper.CreatePropertyParagraph(OnlineModulesStrings.OnlineModuleProperties_KeyBlockingGroup, KeyBlockingGroup), document);

            // The version line is nested under the group row, so it appears only when a group name
            // exists as well.
            if (KeyBlockingGroupProgrammedVersion is not null)
            {
                var paragraph = new Paragraph();
                var inline = RichTextBoxHelper.CreateSelectableAlignedVersionLine(OnlineModulesStrings.OnlineModuleProperties_KeyBlockingGroupVersion,
                    KeyBlockingGroupProgrammedVersion.Value.ToString(),
                    KeyBlockingGroupVersionOutdated == true
                        ? KeyBlockingGroupVersionOutdatedStyledText?.ToList()
                        : null,
                    1);

                paragraph.Inlines.Add(inline);
                PropertiesPageBaseViewModel.AddParagraphWithSpacing(paragraph, document);
            }
        }

        if (!string.IsNullOrEmpty(Timezone))
        {
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(RichTextBoxHelper.CreatePropertyParagraph(SharedStrings.TimeZoneColon, Timezone), document);
        }

        if (!string.IsNullOrEmpty(AmountOfFeatures))
        {
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(RichTextBoxHelper.CreatePropertyParagraph(OnlineModulesStrings.OnlineModuleProperties_Features, AmountOfFeatures), document);

            // Each feature gets its own bullet paragraph beneath the count line.
            if (Features?.Count > 0)
            {
                foreach (var feature in Features)
                {
                    var paragraph = new Paragraph();
                    paragraph.Inlines.Add(RichTextBoxHelper.CreateSelectableBulletItemRun(feature, 1));
                    PropertiesPageBaseViewModel.AddParagraphWithSpacing(paragraph, document);
                }
            }
        }

        if (!string.IsNullOrEmpty(SerialNumber))
        {
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(RichTextBoxHelper.CreatePropertyParagraph(OnlineModulesStrings.OnlineModuleProperties_SerialNumber, SerialNumber), document);
        }

        if (SoftwareVersion is not null)
        {
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(RichTextBoxHelper.CreatePropertyParagraph(OnlineModulesStrings.OnlineModuleProperties_SoftwareVersion, SoftwareVersion.Value.ToString()), document);
        }

        if (HardwareVersion is not null)
        {
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(RichTextBoxHelper.CreatePropertyParagraph(OnlineModulesStrings.OnlineModuleProperties_HardwareVersion, HardwareVersion.Value.ToString()), document);
        }

        if (DstVersion is not null)
        {
            // The DST row is built by hand rather than with CreatePropertyParagraph. It combines
            // the label, a space, the bold word for version, another space and the bold number.
            var paragraph = new Paragraph();
            paragraph.Inlines.Add(RichTextBoxHelper.CreateLabelRun(OnlineModulesStrings.OnlineModuleProperties_DSTVersion));
            paragraph.Inlines.Add(RichTextBoxHelper.CreateLabelRun(" "));
            paragraph.Inlines.Add(RichTextBoxHelper.CreateBoldRun(SharedStrings.Version));
            paragraph.Inlines.Add(RichTextBoxHelper.CreateLabelRun(" "));
            paragraph.Inlines.Add(RichTextBoxHelper.CreateBoldRun(DstVersion.Value.ToString()));
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(paragraph, document);
        }

        if (!string.IsNullOrEmpty(Status))
        {
            // Visible status shows a status line with the online or offline indicator chosen by
            // IsOnline. A hidden status, used for draft modules, falls back to a plain label and
            // value row.
            if (IsOnlineStatusVisible)
            {
                var statusLine = RichTextBoxHelper.CreateSelectableAlignedStatusLine(SharedStrings.StatusColon,
                    Status,
                    IsOnline == true, NetworkModulesStrings.NetworkModuleProperties_StatusOnline, NetworkModulesStrings.NetworkModuleProperties_StatusOffline);
                var paragraph = new Paragraph();
                paragraph.Inlines.Add(statusLine);
                PropertiesPageBaseViewModel.AddParagraphWithSpacing(paragraph, document);
            }
            else
            {
                PropertiesPageBaseViewModel.AddParagraphWithSpacing(RichTextBoxHelper.CreatePropertyParagraph(SharedStrings.StatusColon, Status), document);
            }
        }
        else
        {
            // Reached when Status is empty, as when there is no module. The status line is then
            // always drawn with the online or offline indicator, whatever the visibility flag
            // says.
            var statusLine = RichTextBoxHelper.CreateSelectableAlignedStatusLine(SharedStrings.StatusColon,
                string.Empty,
                IsOnline == true, NetworkModulesStrings.NetworkModuleProperties_StatusOnline, NetworkModulesStrings.NetworkModuleProperties_StatusOffline);
            var paragraph = new Paragraph();
            paragraph.Inlines.Add(statusLine);
            PropertiesPageBaseViewModel.AddParagraphWithSpacing(paragraph, document);
        }

        // Runs on the local document before publishing, so any rows it adds are part of the same
        // single assignment.
        ParseRelayLockProperties(document);
        PropertiesDocument = document;
    }

    [RelayCommand]
    private void OpenUserGuide()
    {
    }

    /// <summary>
    /// Each hook below rebuilds the document for one property change. During Initialize this means
    /// several rebuilds in a row, with only the last one kept.
    /// </summary>
    partial void OnNameChanged(string value) => UpdatePropertiesDocument();

    partial void OnTypeChanged(string value) => UpdatePropertiesDocument();

    partial void OnProductCodeChanged(string value) => UpdatePropertiesDocument();

    partial void OnPremisesChanged(string value) => UpdatePropertiesDocument();

    partial void OnKeyBlockingGroupChanged(string value) => UpdatePropertiesDocument();

    partial void OnKeyBlockingGroupProgrammedVersionChanged(int? value) => UpdatePropertiesDocument();

    partial void OnKeyBlockingGroupVersionOutdatedChanged(bool? value) => UpdatePropertiesDocument();

    partial void OnKeyBlockingGroupVersionOutdatedStyledTextChanged(ICollection<string> value) => UpdatePropertiesDocument();

    partial void OnTimezoneChanged(string value) => UpdatePropertiesDocument();

    partial void OnSerialNumberChanged(string value) => UpdatePropertiesDocument();

    partial void OnAmountOfFeaturesChanged(string value) => UpdatePropertiesDocument();

    /// <summary>
    /// Runs only when the Features collection itself is replaced, not when items are added to it.
    /// </summary>
    partial void OnFeaturesChanged(ObservableCollection<string> value) => UpdatePropertiesDocument();

    partial void OnSoftwareVersionChanged(int? value) => UpdatePropertiesDocument();

    partial void OnHardwareVersionChanged(int? value) => UpdatePropertiesDocument();

    partial void OnDstVersionChanged(int? value) => UpdatePropertiesDocument();

    partial void OnStatusChanged(string value) => UpdatePropertiesDocument();

    partial void OnIsOnlineChanged(bool? value) => UpdatePropertiesDocument();

    partial void OnHasKeypadChanged(string value) => UpdatePropertiesDocument();
}
