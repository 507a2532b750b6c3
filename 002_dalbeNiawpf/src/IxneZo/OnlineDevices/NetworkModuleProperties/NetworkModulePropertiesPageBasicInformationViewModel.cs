/*
 * A properties page view model that gathers a network module's basic information into bindable
 * properties and renders them as one WPF FlowDocument of label and value rows. Initialize copies
 * values from the module config, the online device and an optional module snapshot, awaits a
 * blocklist group lookup and a module status lookup, then clears IsLoading and builds the
 * document. Every generated change handler rebuilds the whole document, so each assignment during
 * Initialize produces an interim document from the properties set so far. The explicit rebuild at
 * the end captures state that raises no handler here. Rows appear only for values that are
 * present.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Helpers;
using dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties;
using JaldaTra.Application.Blocklists;
using JaldaTra.Shared;
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Shared.OnlineDevices;
using System.Collections.ObjectModel;
using System.Windows.Documents;

namespace dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties
{
    public partial class NetworkModulePropertiesPageBasicInformationViewModel : PropertiesPageBaseViewModel
    {
        /// <summary>
        /// Used only to fetch the module status, which supplies the software version and the
        /// pending-version text.
        /// </summary>
        private readonly INetworkModuleService _onlineDeviceQueries;
        /// <summary>
        /// Used only to look up the key blocking group's name and current version when the snapshot
        /// has an OwnerId.
        /// </summary>
        private readonly IBlocklistQueries _blocklistsQueries;
        /// <summary>
        /// Not an observable property, so changing it raises no rebuild. Initialize sets it first
        /// so that every later rebuild already sees the right module type when deciding whether to
        /// add the network section.
        /// </summary>
        private NetworkModuleType _networkModuleType;

        [ObservableProperty]
        private string? _name;

        [ObservableProperty]
        private string? _type;

        [ObservableProperty]
        private string? _premises;

        [ObservableProperty]
        private string? _keyBlockingGroup;

        /// <summary>
        /// Filled from the snapshot's Limit and compared with the group's current version to decide
        /// whether the programmed version is outdated.
        /// </summary>
        [ObservableProperty]
        private int? _keyBlockingGroupProgrammedVersion;

        /// <summary>
        /// Initialize only ever sets this to true. In every other case it stays null, which the
        /// document treats the same as false.
        /// </summary>
        [ObservableProperty]
        private bool? _keyBlockingGroupVersionOutdated;

        /// <summary>
        /// Holds two parts: the outdated label followed by a space, and the group's current
        /// version, or an empty string when that version is null.
        /// </summary>
        [ObservableProperty]
        private ICollection<string>? _keyBlockingGroupVersionOutdatedStyledText;

        [ObservableProperty]
        private string? _timezone;

        [ObservableProperty]
        private string? _productCode;

        [ObservableProperty]
        private int? _serialNumber;

        /// <summary>
        /// Stays null when Features is empty, which leaves out both the Features row and its bullet
        /// list.
        /// </summary>
        [ObservableProperty]
        private string? _amountOfFeatures;

        /// <summary>
        /// Items added with Add do not raise OnFeaturesChanged. Only assigning a new collection
        /// does, so additions reach the document through the next rebuild.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<string> _features = [];

        [ObservableProperty]
        private string? _softwareUpdateTime;

        [ObservableProperty]
        private bool _isOnline;

        [ObservableProperty]
        private string? _programmingStatus;

        [ObservableProperty]
        private string? _signalStrength;

        /// <summary>
        /// Taken from the status result's UpdateTimeFromMidnightInSeconds. A zero there leaves this
        /// null, so the software version row is omitted.
        /// </summary>
        [ObservableProperty]
        private int? _softwareVersion;

        [ObservableProperty]
        private string? _newSoftwareVersion;

        [ObservableProperty]
        private int? _hardwareVersion;

        [ObservableProperty]
        private int? _dstVersion;

        [ObservableProperty]
        private string? _lastActive;

        [ObservableProperty]
        private string? _created;

        [ObservableProperty]
        private bool? _isDhcpUsed;

        [ObservableProperty]
        private string? _defaultGateway;

        [ObservableProperty]
        private string? _networkMask;

        [ObservableProperty]
        private string? _staticIpAddress;

        [ObservableProperty]
        private bool? _obtainDnsServerAutomatically;

        [ObservableProperty]
        private string? _serverCertificateSetting;

        /// <summary>
        /// Replaced with a new instance on every rebuild rather than edited in place, so a binding
        /// sees each change as a new value.
        /// </summary>
        [ObservableProperty]
        private FlowDocument? _propertiesDocument;

        /// <summary>
        /// Starts with IsLoading true and an empty FlowDocument, so the view has a document to bind
        /// to before Initialize has run.
        /// </summary>
        public NetworkModulePropertiesPageBasicInformationViewModel(
            INetworkModuleService onlineDeviceQueries,
            IBlocklistQueries blocklistsQueries,
            OnlineDevice onlineDevice)
            : base(onlineDevice)
        {
            _onlineDeviceQueries = onlineDeviceQueries;
            _blocklistsQueries = blocklistsQueries;
            Title = SharedStrings.BasicInformation;
            IsActive = true;
            IsLoading = true;
            PropertiesDocument = new FlowDocument();
        }

        /// <summary>
        /// Awaits two queries, and any exception from them propagates to the caller with IsLoading
        /// still true. The networkModule argument and its NetworkSettings, DnsSettings and
        /// ServerPinningSettings are used without null checks.
        /// </summary>
        public async Task Initialize(NetworkModuleConfig networkModule, OnlineDevice onlineDevice, OnlineModuleSnapshot? onlineModule)
        {
            // Must come before the property assignments below, because each of them triggers
            // UpdatePropertiesDocument, which reads this field.
            _networkModuleType = networkModule.ModuleType;
            Subtitle = onlineDevice.Location;
            Name = onlineDevice.Name;
            Type = EnumToStringConverter.Convert(onlineDevice.DeviceType);
            // The product code is the enum member's name, not a localized string.
            ProductCode = networkModule.ModuleType.ToString();
            Premises = onlineDevice.Address;
            Timezone = networkModule.TimeZoneId;
            SerialNumber = networkModule.SerialNumber;

            if (onlineModule is not null)
            {
                // This is the only feature added. On a first call Features starts empty, so its
                // count ends at 0 or 1. A repeated call appends again.
                if (onlineModule.IsActive)
                {
                    Features.Add(NetworkModulesStrings.NetworkModuleProperties_CollectAuditTrails);
                }

                if (onlineModule.OwnerId.HasValue)
                {
                    // Skipped entirely when OwnerId is null, which leaves the group name and
                    // version properties null and their rows out of the document.
                    var keyBlockingGroupModel = await _blocklistsQueries.GetBlocklistGroup(onlineModule.OwnerId.Value);
                    KeyBlockingGroup = keyBlockingGroupModel.Name;
                    KeyBlockingGroupProgrammedVersion = onlineModule.Limit;
                    // A lifted nullable comparison: if either side is null it is false, so nothing
                    // is marked outdated. Example: programmed version 3 and current version 5 give
                    // true, with styled text of the label plus a space, then "5".
                    if (KeyBlockingGroupProgrammedVersion < keyBlockingGroupModel.CurrentVersion)
                    {
                        KeyBlockingGroupVersionOutdated = true;
                        KeyBlockingGroupVersionOutdatedStyledText =
                        [
                            $"{OnlineModulesStrings.OnlineModuleProperties_KeyBlockingGroupVersionOutdated} ",
                            keyBlockingGroupModel.CurrentVersion?.ToString() ?? string.Empty
                        ];
                    }
                }
            }

            // Example: one feature formats the single-feature text with 1. Zero features match
            // neither branch, so AmountOfFeatures stays null.
            if (Features.Count == 1)
            {
                AmountOfFeatures = string.Format(OnlineModulesStrings.OnlineModuleProperties_OneFeature, 1);
            }
            else if (Features.Count > 1)
            {
                AmountOfFeatures = string.Format(OnlineModulesStrings.OnlineModuleProperties_MultipleFeatures, Features.Count);
            }

            // Converts seconds after midnight into a local short time by way of text. For example,
            // 3600 becomes TimeSpan 1:00:00, which parses as today at 01:00 and is shown in the
            // current culture's short time format.
            SoftwareUpdateTime = DateTime.Parse(TimeSpan.FromSeconds(networkModule.UpdateTimeFromMidnightInSeconds).ToString("g")).ToShortTimeString();
            IsOnline = onlineDevice.Status == OnlineDeviceStatus.Online;
            // CreatedAt is converted to local time before formatting, with the date in short form
            // and the time in long form.
            Created = string.Format(CommonStrings.DateAndTime, networkModule.CreatedAt.ToLocalTime().ToShortDateString(), networkModule.CreatedAt.ToLocalTime().ToLongTimeString());

            // A device that has never been seen leaves LastActive null, so its row is omitted.
            if (onlineDevice.LastSeen.HasValue)
            {
                LastActive = string.Format(CommonStrings.DateAndTime, onlineDevice.LastSeen.Value.ToLocalTime().ToShortDateString(), onlineDevice.LastSeen.Value.ToLocalTime().ToLongTimeString());
            }

            // Hardware and DST versions are read only for online-module devices that have an online module.
            // A zero is treated as not reported, so the property stays null and its row is
            // omitted.
            if (onlineDevice.DeviceType == OnlineDeviceType.OnlineModule && onlineModule is not null)
            {
                if (onlineModule.Priority != 0)
                {
                    HardwareVersion = onlineModule.Priority;
                }

                if (onlineModule.Duration != 0)
                {
                    DstVersion = onlineModule.Duration;
                }
            }

            // Awaited after all earlier properties are set, so the document may already have been
            // rebuilt several times before the version values arrive.
            var softwareVersionResult = await _onlineDeviceQueries.GetNetworkModuleStatus(networkModule.Id);

            if (softwareVersionResult.UpdateTimeFromMidnightInSeconds != 0)
                SoftwareVersion = softwareVersionResult.UpdateTimeFromMidnightInSeconds;

            // The pending-version text is built from RetryLimit. It appears only if
            // SoftwareVersion is also set, where it is appended in bold parentheses to the version
            // row.
            if (softwareVersionResult.IsEnabled)
                NewSoftwareVersion = string.Format(NetworkModulesStrings.NetworkModuleProperties_NewVersion, softwareVersionResult.RetryLimit);

            // Not used when building the document.
            SignalStrength = null;

            if (onlineModule is not null)
            {
                // ProgrammingStatus is assigned before IsOnlineStatusVisible. The rebuild it
                // triggers still sees the previous visibility, and the final rebuild corrects
                // that.
                ProgrammingStatus = onlineModule.DisplayState.GetStateText();
                IsOnlineStatusVisible = onlineModule.DisplayState != 0;
            }
            else
            {
                // Without a snapshot, the status falls back to Programmed or Draft from IsInUse,
                // and the online indicator is shown only for modules in use.
                ProgrammingStatus = networkModule.IsInUse ? SharedStrings.Programmed : SharedStrings.Draft;
                IsOnlineStatusVisible = networkModule.IsInUse;
            }

            // These network values are copied for every module type, but the document shows them
            // only when the module type is the enum's default value.
            IsDhcpUsed = networkModule.NetworkSettings.UseDhcp;
            DefaultGateway = networkModule.NetworkSettings.DefaultGateway;
            NetworkMask = networkModule.NetworkSettings.NetworkMask;
            StaticIpAddress = networkModule.NetworkSettings.StaticIpAddress;
            // DNS counts as automatic only when both server entries are null or empty. Either
            // one of them being set shows No.
            ObtainDnsServerAutomatically = string.IsNullOrEmpty(networkModule.DnsSettings.Label) &&
                                           string.IsNullOrEmpty(networkModule.DnsSettings.Value);

            // Any pinning mode not listed, including values outside the enum, is shown as the
            // no-pinning text.
            var serverCertificateSettingString = networkModule.ServerPinningSettings.PinningMode switch
            {
                NetworkModulePinningMode.PublicKeyAndDomainCheck => SharedStrings.PublicKeyAndDomainCheck,
                NetworkModulePinningMode.DomainCheck => SharedStrings.DomainCheck,
                NetworkModulePinningMode.PublicKeyCheck => SharedStrings.PublicKeyCheck,
                _ => SharedStrings.PinningModeNone
            };

            ServerCertificateSetting = serverCertificateSettingString;

            // IsLoading is cleared before the final rebuild. That rebuild is needed because
            // IsOnlineStatusVisible raises no handler here, and assignments that leave a value
            // unchanged raise none either.
            IsLoading = false;
            UpdatePropertiesDocument();
        }

        /// <summary>
        /// Builds a fresh document in a fixed row order, from name through creation time. Each row
        /// is added only when its property holds a non-empty value. The network section follows
        /// only for the default module type, and the relay lock section is added for every type.
        /// </summary>
        private void UpdatePropertiesDocument()
        {
            var document = new FlowDocument
            {
                LineHeight = 2.2,
            };

            if (!string.IsNullOrEmpty(Name))
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        CommonStrings.NameWithColon,
                        Name),
                    document);
            }

            if (!string.IsNullOrEmpty(Type))
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        SharedStrings.TypeColon,
                        Type),
                    document);
            }

            if (!string.IsNullOrEmpty(ProductCode))
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        OnlineModulesStrings.OnlineModuleProperties_ProductCode,
                        ProductCode),
                    document);
            }

            if (!string.IsNullOrEmpty(Premises))
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        SharedStrings.PremisesColon,
                        Premises),
                    document);
            }

            if (!string.IsNullOrEmpty(KeyBlockingGroup))
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        OnlineModulesStrings.OnlineModuleProperties_KeyBlockingGroup,
                        KeyBlockingGroup),
                    document);

                // The version sub-line is indented one level under the group row and appears only
                // when a programmed version was recorded. ToList copies the styled text so that it
                // can be withheld for this call without touching the property.
                if (KeyBlockingGroupProgrammedVersion.HasValue)
                {
                    var keyBlockingGroupVersionOutdatedStyledText =
                        KeyBlockingGroupVersionOutdatedStyledText?.ToList();

                    // Both null and false count as not outdated, so the version line is drawn
                    // without the outdated suffix.
                    if (KeyBlockingGroupVersionOutdated != true)
                    {
                        keyBlockingGroupVersionOutdatedStyledText = null;
                    }

                    var keyBlockingGroupVersionParagraph = new Paragraph();
                    keyBlockingGroupVersionParagraph.Inlines.Add(
                        RichTextBoxHelper.CreateSelectableAlignedVersionLine(
                            OnlineModulesStrings.OnlineModuleProperties_KeyBlockingGroupVersion,
                            KeyBlockingGroupProgrammedVersion.Value.ToString(),
                            keyBlockingGroupVersionOutdatedStyledText,
                            indentLevel: 1));

                    AddParagraphWithSpacing(keyBlockingGroupVersionParagraph, document);
                }
            }

            if (!string.IsNullOrEmpty(Timezone))
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        SharedStrings.TimeZoneColon,
                        Timezone),
                    document);
            }

            if (!string.IsNullOrEmpty(SoftwareUpdateTime))
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        NetworkModulesStrings.NetworkModuleProperties_SoftwareUpdateTime,
                        SoftwareUpdateTime),
                    document);
            }

            if (!string.IsNullOrEmpty(AmountOfFeatures))
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        OnlineModulesStrings.OnlineModuleProperties_Features,
                        AmountOfFeatures),
                    document);

                // One bullet paragraph is added per feature, directly under the Features count
                // row.
                if (Features?.Count > 0)
                {
                    foreach (var featureName in Features)
                    {
                        var featureParagraph = new Paragraph();
                        featureParagraph.Inlines.Add(RichTextBoxHelper.CreateSelectableBulletItemRun(featureName));
                        AddParagraphWithSpacing(featureParagraph, document);
                    }
                }
            }

            // Checks HasValue rather than emptiness, so a serial number of 0 is still shown.
            if (SerialNumber.HasValue)
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        SharedStrings.SerialNumber,
                        SerialNumber.Value.ToString()),
                    document);
            }

            if (SoftwareVersion != null)
            {
                var versionParagraph = RichTextBoxHelper.CreatePropertyParagraph(
                    SharedStrings.SoftwareVersionColon,
                    SoftwareVersion.Value.ToString());

                // The pending version is appended to the same paragraph, after a plain space, as a
                // bold run in parentheses.
                if (!string.IsNullOrEmpty(NewSoftwareVersion))
                {
                    versionParagraph.Inlines.Add(new Run(" "));
                    versionParagraph.Inlines.Add(RichTextBoxHelper.CreateBoldRun($"({NewSoftwareVersion})"));
                }

                AddParagraphWithSpacing(versionParagraph, document);
            }

            if (HardwareVersion.HasValue)
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        OnlineModulesStrings.OnlineModuleProperties_HardwareVersion,
                        HardwareVersion.Value.ToString()),
                    document);
            }

            // Composed from four separate runs: the label, a space, the bold version word and the
            // bold number. Any separator between the last two must come from the version string
            // itself.
            if (DstVersion.HasValue)
            {
                var dstVersionParagraph = new Paragraph();
                dstVersionParagraph.Inlines.Add(
                    RichTextBoxHelper.CreateLabelRun(OnlineModulesStrings.OnlineModuleProperties_DSTVersion));
                dstVersionParagraph.Inlines.Add(RichTextBoxHelper.CreateLabelRun(" "));
                dstVersionParagraph.Inlines.Add(RichTextBoxHelper.CreateBoldRun(SharedStrings.Version));
                dstVersionParagraph.Inlines.Add(RichTextBoxHelper.CreateBoldRun(DstVersion.Value.ToString()));

                AddParagraphWithSpacing(dstVersionParagraph, document);
            }

            if (!string.IsNullOrEmpty(ProgrammingStatus))
            {
                // When visible, the status line also shows the online or offline text chosen by
                // IsOnline. Otherwise only the programming status is shown.
                if (IsOnlineStatusVisible)
                {
                    var statusParagraph = new Paragraph();
                    statusParagraph.Inlines.Add(
                        RichTextBoxHelper.CreateSelectableAlignedStatusLine(
                            SharedStrings.StatusColon,
                            ProgrammingStatus,
                            IsOnline,
                            NetworkModulesStrings.NetworkModuleProperties_StatusOnline,
                            NetworkModulesStrings.NetworkModuleProperties_StatusOffline));
                    AddParagraphWithSpacing(statusParagraph, document);
                }
                else
                {
                    AddParagraphWithSpacing(
                        RichTextBoxHelper.CreatePropertyParagraph(
                            SharedStrings.StatusColon,
                            ProgrammingStatus),
                        document);
                }
            }

            if (!string.IsNullOrEmpty(LastActive))
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        NetworkModulesStrings.NetworkModuleProperties_LastActive,
                        LastActive),
                    document);
            }

            if (!string.IsNullOrEmpty(Created))
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        NetworkModulesStrings.NetworkModuleProperties_Created,
                        Created),
                    document);
            }

            // The network section is added only when the module type equals its enum default
            // value.
            if (_networkModuleType == default)
            {
                ParseNetworkProperties(document);
            }

            ParseRelayLockProperties(document);

            // Assigned only after all blocks are added, so bound views receive one complete
            // document per rebuild.
            PropertiesDocument = document;
        }

        /// <summary>
        /// The title paragraph is added straight to Blocks, not through AddParagraphWithSpacing.
        /// The static IP, mask and gateway bullets appear only when DHCP is explicitly false. A
        /// null DHCP value omits both the DHCP row and its details.
        /// </summary>
        private void ParseNetworkProperties(FlowDocument document)
        {
            var networkSettingsParagraph = RichTextBoxHelper.CreateTitleParagraph(SharedStrings.NetworkSettings);
            document.Blocks.Add(networkSettingsParagraph);

            if (IsDhcpUsed.HasValue)
            {
                var staticIpDhcpString = IsDhcpUsed == true
                    ? SharedStrings.Yes
                    : SharedStrings.No;

                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        NetworkModulesStrings.NetworkModuleProperties_DhcpSettings,
                        staticIpDhcpString),
                    document);

                if (IsDhcpUsed != true)
                {
                    if (!string.IsNullOrEmpty(StaticIpAddress))
                    {
                        var staticIpParagraph = new Paragraph();
                        var staticIpInlines =
                            RichTextBoxHelper.CreateSelectableAlignedVersionLine(
                                $"•  {NetworkModulesStrings.NetworkModuleProperties_StaticIp} ",
                                StaticIpAddress, indentLevel: 1);
                        staticIpParagraph.Inlines.Add(staticIpInlines);
                        AddParagraphWithSpacing(staticIpParagraph, document);
                    }

                    if (!string.IsNullOrEmpty(NetworkMask))
                    {
                        var networkMaskParagraph = new Paragraph();
                        var networkMaskInlines =
                            RichTextBoxHelper.CreateSelectableAlignedVersionLine(
                                $"•  {NetworkModulesStrings.NetworkModuleProperties_NetworkMask} ", NetworkMask,
                                indentLevel: 1);
                        networkMaskParagraph.Inlines.Add(networkMaskInlines);
                        AddParagraphWithSpacing(networkMaskParagraph, document);
                    }

                    if (!string.IsNullOrEmpty(DefaultGateway))
                    {
                        var defaultGatewayParagraph = new Paragraph();
                        var defaultGatewayInlines =
                            RichTextBoxHelper.CreateSelectableAlignedVersionLine(
                                $"•  {NetworkModulesStrings.NetworkModuleProperties_DefaultGateway} ",
                                DefaultGateway, indentLevel: 1);
                        defaultGatewayParagraph.Inlines.Add(defaultGatewayInlines);
                        AddParagraphWithSpacing(defaultGatewayParagraph, document);
                    }
                }
            }

            // After Initialize this always holds a value, because it is assigned a plain bool
            // result.
            if (ObtainDnsServerAutomatically.HasValue)
            {
                var obtainDnsServerAutomaticallyString = ObtainDnsServerAutomatically == true
                    ? SharedStrings.Yes
                    : SharedStrings.No;

                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        NetworkModulesStrings.NetworkModuleProperties_ObtainDNSServerAutomatically,
                        obtainDnsServerAutomaticallyString),
                    document);
            }

            if (!string.IsNullOrEmpty(ServerCertificateSetting))
            {
                AddParagraphWithSpacing(
                    RichTextBoxHelper.CreatePropertyParagraph(
                        NetworkModulesStrings.NetworkModuleProperties_ServerCertificationSettings,
                        ServerCertificateSetting),
                    document);
            }
        }

        /// <summary>
        /// The attribute generates an OpenUserGuideCommand property for the view to bind to.
        /// </summary>
        [RelayCommand]
        private void OpenUserGuide()
        {
        }

        /// <summary>
        /// Each of these handlers runs only when the generated setter actually changes the value,
        /// and each one rebuilds the entire document.
        /// </summary>
        partial void OnNameChanged(string? value) => UpdatePropertiesDocument();

        partial void OnTypeChanged(string? value) => UpdatePropertiesDocument();

        partial void OnPremisesChanged(string? value) => UpdatePropertiesDocument();

        partial void OnKeyBlockingGroupChanged(string? value) => UpdatePropertiesDocument();

        partial void OnKeyBlockingGroupProgrammedVersionChanged(int? value) => UpdatePropertiesDocument();

        partial void OnKeyBlockingGroupVersionOutdatedChanged(bool? value) => UpdatePropertiesDocument();

        partial void OnKeyBlockingGroupVersionOutdatedStyledTextChanged(ICollection<string>? value) => UpdatePropertiesDocument();

        partial void OnTimezoneChanged(string? value) => UpdatePropertiesDocument();

        partial void OnProductCodeChanged(string? value) => UpdatePropertiesDocument();

        partial void OnSerialNumberChanged(int? value) => UpdatePropertiesDocument();

        partial void OnAmountOfFeaturesChanged(string? value) => UpdatePropertiesDocument();

        /// <summary>
        /// Runs only when the Features collection itself is replaced, not when items are added to
        /// it.
        /// </summary>
        partial void OnFeaturesChanged(ObservableCollection<string> value) => UpdatePropertiesDocument();

        partial void OnSoftwareUpdateTimeChanged(string? value) => UpdatePropertiesDocument();

        /// <summary>
        /// IsOnline changes the document only where the status line shows the online indicator.
        /// </summary>
        partial void OnIsOnlineChanged(bool value) => UpdatePropertiesDocument();

        partial void OnProgrammingStatusChanged(string? value) => UpdatePropertiesDocument();

        partial void OnSoftwareVersionChanged(int? value) => UpdatePropertiesDocument();

        partial void OnNewSoftwareVersionChanged(string? value) => UpdatePropertiesDocument();

        partial void OnHardwareVersionChanged(int? value) => UpdatePropertiesDocument();

        partial void OnDstVersionChanged(int? value) => UpdatePropertiesDocument();

        partial void OnLastActiveChanged(string? value) => UpdatePropertiesDocument();

        partial void OnCreatedChanged(string? value) => UpdatePropertiesDocument();

        /// <summary>
        /// DHCP, mask, gateway, static IP, DNS and certificate changes all rebuild the document,
        /// even though they are displayed only for the default module type.
        /// </summary>
        partial void OnIsDhcpUsedChanged(bool? value) => UpdatePropertiesDocument();

        partial void OnDefaultGatewayChanged(string? value) => UpdatePropertiesDocument();

        partial void OnNetworkMaskChanged(string? value) => UpdatePropertiesDocument();

        partial void OnStaticIpAddressChanged(string? value) => UpdatePropertiesDocument();

        partial void OnObtainDnsServerAutomaticallyChanged(bool? value) => UpdatePropertiesDocument();

        partial void OnServerCertificateSettingChanged(string? value) => UpdatePropertiesDocument();
    }
}
