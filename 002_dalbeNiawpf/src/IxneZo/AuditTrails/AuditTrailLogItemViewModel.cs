/*
 * Holds one audit trail log entry for a WPF view, with each field exposed as a change-notifying
 * property generated by the ObservableProperty attribute. The id is set once at construction, and
 * LocalizedTimeStamp turns the stored timestamp into display text.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Shared.AuditLogs;

namespace dalbeNia.wpf.IxneZo.AuditTrails;

public partial class AuditTrailLogItemViewModel : ObservableValidatorBase
{
    private readonly Guid? _id;
    [ObservableProperty] private DateTime? _timeStamp;

    [ObservableProperty] private string _deviceName;

    [ObservableProperty] private AuditTrailLogEntryEventType _eventType;
    [ObservableProperty] private List<AuditLogEntryLogAdditionalEventType> _properties;
    [ObservableProperty] private List<string> _nameTags;
    [ObservableProperty] private string _userName;
    [ObservableProperty] private string _event;
    [ObservableProperty] private string _errorCode;
    [ObservableProperty] private string _note;
    [ObservableProperty] private string _keyType;
    [ObservableProperty] private string _label;
    [ObservableProperty] private string _productCode;
    [ObservableProperty] private string _serialNumber;
    [ObservableProperty] private string _premisesName;
    [ObservableProperty] private int _deviceEventIdentifier;
    [ObservableProperty] private int _keyEventIdentifier;
    [ObservableProperty] private int? _relayNumber;
    [ObservableProperty] private bool _isRelayLogEntry;
    [ObservableProperty] private bool _isLtsWarningIconVisible;
    
    public AuditTrailLogItemViewModel(Guid id)
    {
        _id = id;
        // Name tags start as an empty list so code reading them does not get null; the other list
        // and string fields have no default.
        _nameTags = new List<string>();
    }

    public string LocalizedTimeStamp
    {
        get
        {
            // A missing timestamp shows as "-". Otherwise the value is converted to local time,
            // and its short date and long time fill the two slots of CommonStrings.DateAndTime.
            if (!TimeStamp.HasValue) return "-";
            return string.Format(CommonStrings.DateAndTime, TimeStamp.Value.ToLocalTime().ToShortDateString(), TimeStamp.Value.ToLocalTime().ToLongTimeString());
        }
    }

    /// <summary>
    /// This is read-only and always holds the Guid passed to the constructor.
    /// </summary>
    public Guid? Id => _id;}
