/*
 * Backs a dialog that requests a reboot of a network module, either immediately or at a date and
 * time the user picks in their local zone. The caller sets NetworkModuleId, OnlineDeviceName,
 * DeviceTimeZoneId and ExistingRequestedRebootTime, then calls InitializeDialog, which reads them.
 * Changes to the date, the time or the combo box selection rerun UpdateDeviceRebootTimeInfo. That
 * method validates the input, flags past times and, when the zones differ, shows the reboot time
 * in the device's zone. SendRebootRequest checks the input again, sends the reboot task and
 * reports the outcome.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Messages;
using MaterialDesignThemes.Wpf;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Presentation;
using JaldaTra.Shared.NetworkModules;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using NodaTime.TimeZones;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.RequestRebootDialog
{
  public partial class RequestRebootDialogViewModel : ObservableValidatorBase
  {
    private readonly IMessenger _messenger;
    private readonly IMessageService _messageService;
    private readonly INetworkModuleClient _onlineDeviceCommands;

    [ObservableProperty]
    private bool _areDeviceAndUserInDifferentTimeZones;
    [ObservableProperty]
    private TimeZoneInfo _deviceTimeZoneInfo;
    [ObservableProperty]
    private Guid _networkModuleId;
    [ObservableProperty]
    private string _deviceTimeZoneId = string.Empty;
    [ObservableProperty]
    private bool _isDeviceRebootTimeControlVisible;
    [ObservableProperty]
    private string _confirmationQuestion = string.Empty;
    [ObservableProperty]
    [CustomRequired("Validation_Required")]
    [NotifyDataErrorInfo]
    private DateTime? _selectedRebootDate;
    [ObservableProperty]
    [CustomRequired("Validation_Required")]
    [NotifyDataErrorInfo]
    private DateTime? _selectedRebootTime;
    [ObservableProperty]
    private string _note = string.Empty;
    [ObservableProperty]
    private string _title = string.Empty;
    [ObservableProperty]
    private DateTime? _existingRequestedRebootTime;
    [ObservableProperty]
    private string _onlineDeviceName = string.Empty;

    [ObservableProperty]
    private string _selectedTimeComboBoxItem = string.Empty;

    [ObservableProperty]
    private bool _use24HourClock = UserInterfaceConstants.Use24HourClock;

    [ObservableProperty]
    private bool _isDeviceRebootTimeWithTimeZoneInfoVisible;

    [ObservableProperty]
    private string _deviceRebootTimeWithTimeZoneInfo = string.Empty;

    [ObservableProperty]
    private bool _isDeviceRebootTimeErrorVisible;

    [ObservableProperty]
    private string _deviceRebootTimeErrorText = string.Empty;

    [ObservableProperty]
    private string _dateHelperText = string.Empty;
    [ObservableProperty]
    private string _timeHelperText = string.Empty;
    private readonly string _languageName = UserInterfaceConstants.LanguageName;
    private readonly ObservableCollection<string> _rebootTimeComboBoxItems =
    [
      DevicesStrings.Immediately,
      DevicesStrings.SpecificTime
    ];

    public RequestRebootDialogViewModel(INetworkModuleClient onlineDeviceCommands, IMessageService messageService, IMessenger messenger)
    {
      _onlineDeviceCommands = onlineDeviceCommands;
      _messageService = messageService;
      _messenger = messenger;
    }

    public string LanguageName => _languageName;
    public ObservableCollection<string> RebootTimeComboBoxItems => _rebootTimeComboBoxItems;

    /// <summary>
    /// Returns false for null or for any time whose ticks fall before DateTime.UtcNow; a time equal
    /// to now passes. It compares raw ticks, so the input must already be UTC, as
    /// BuildRebootTimeInUtc produces.
    /// </summary>
    private static bool IsGivenRebootTimeValid(DateTime? rebootTime) =>
      rebootTime switch
      {
        null => false,
        var time when time.Value.Ticks < DateTime.UtcNow.Ticks => false,
        _ => true
      };

    /// <summary>
    /// Takes the calendar day from one value and the hour, minute and second from the other, reads
    /// them as local time and converts to UTC; milliseconds are dropped. For example, 14:30:00
    /// local in a UTC+2 zone becomes 12:30:00 UTC on the same day. If either input is null, the
    /// result is null.
    /// </summary>
    private static DateTime? BuildRebootTimeInUtc(DateTime? date, DateTime? time) =>
      (date, time) switch
      { 
        (null, _) or (_, null) => null,
        var (localDate, localTime) =>
          new DateTime(localDate.Value.Year, localDate.Value.Month, localDate.Value.Day, 
                       localTime.Value.Hour, localTime.Value.Minute, localTime.Value.Second, DateTimeKind.Local).ToUniversalTime()
      };

    public void InitializeDialog()
    {
      Title = DevicesStrings.RequestReboot + "?";
      ConfirmationQuestion = string.Format(DevicesStrings.RequestRebootConfirmation, OnlineDeviceName) + "?";
      Note = string.Format(DevicesStrings.RequestRebootNote, []);
      // DeviceTimeZoneId is looked up as a tzdb id in NodaTime's tzdb-to-Windows table; an id
      // missing from that table leaves DeviceTimeZoneInfo null.
      if (TzdbDateTimeZoneSource.Default.TzdbToWindowsIds.TryGetValue(DeviceTimeZoneId, out var deviceWindowsTimeZoneId))
        DeviceTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(deviceWindowsTimeZoneId);
      else
        DeviceTimeZoneInfo = null;
      // A null device zone counts as the same zone, so no device-side time is ever shown for it.
      AreDeviceAndUserInDifferentTimeZones = DeviceTimeZoneInfo is not null && DeviceTimeZoneInfo.Id != TimeZoneInfo.Local.Id;
      var rebootTime = ExistingRequestedRebootTime;
      // With no pending request, the dialog defaults to an immediate reboot.
      if (!rebootTime.HasValue)
      {
        SelectedTimeComboBoxItem = DevicesStrings.Immediately;
        IsDeviceRebootTimeWithTimeZoneInfoVisible = false;
        return;
      }

      // Setting the combo item fires OnSelectedTimeComboBoxItemChanged, and setting the date and
      // time below each fires their change handlers, so UpdateDeviceRebootTimeInfo runs here three
      // times.
      SelectedTimeComboBoxItem = DevicesStrings.SpecificTime;
      // ExistingRequestedRebootTime is treated as UTC. Both pickers receive the same full local
      // value, since BuildRebootTimeInUtc takes only the day from one and the time of day from the
      // other.
      SelectedRebootDate = ExistingRequestedRebootTime is null ? null : ExistingRequestedRebootTime.Value.ToLocalTime();
      SelectedRebootTime = ExistingRequestedRebootTime is null ? null : ExistingRequestedRebootTime.Value.ToLocalTime();
      // Resets whatever the change handlers showed; the device-zone text is then rebuilt below
      // only when the zones differ.
      IsDeviceRebootTimeWithTimeZoneInfoVisible = false;
      if (AreDeviceAndUserInDifferentTimeZones)
      {
        var deviceRebootTime = TimeZoneInfo.ConvertTimeFromUtc(rebootTime.Value, DeviceTimeZoneInfo);
        DeviceRebootTimeWithTimeZoneInfo = string.Format(DevicesStrings.DeviceRebootTimeWithTimeZoneInfo,
                                                         DeviceTimeZoneId,
                                                         deviceRebootTime.ToShortDateString(),
                                                         deviceRebootTime.ToShortTimeString());
        IsDeviceRebootTimeWithTimeZoneInfoVisible = true;
      }
    }

    partial void OnSelectedRebootDateChanged(DateTime? value)
    {
      // ToString on a null DateTime? yields an empty string, so the Required hint appears only
      // when the field is cleared.
      DateHelperText = string.IsNullOrEmpty(value.ToString()) ? CommonStrings.Required : string.Empty;
      UpdateDeviceRebootTimeInfo();
    }

    partial void OnSelectedRebootTimeChanged(DateTime? value)
    {
      TimeHelperText = string.IsNullOrEmpty(value.ToString()) ? CommonStrings.Required : string.Empty;
      UpdateDeviceRebootTimeInfo();
    }

    partial void OnSelectedTimeComboBoxItemChanged(string value)
    {
      // Any choice other than SpecificTime hides the picker controls and the device-time text.
      IsDeviceRebootTimeControlVisible = false;
      IsDeviceRebootTimeWithTimeZoneInfoVisible = false;
      if (value == DevicesStrings.SpecificTime)
      {
        UpdateDeviceRebootTimeInfo();
        IsDeviceRebootTimeControlVisible = true;
      }
    }

    private void UpdateDeviceRebootTimeInfo()
    {
      // Errors are cleared and validation rerun so HasErrors reflects the current date and time
      // values.
      ClearErrors();
      IsDeviceRebootTimeWithTimeZoneInfoVisible = false;
      IsDeviceRebootTimeErrorVisible = false;
      var rebootTime = BuildRebootTimeInUtc(SelectedRebootDate, SelectedRebootTime);
      ValidateAll(true, false);
      // The cases are checked in order and only one message shows. Validation errors on the fields
      // win, then a past time, then the device-zone display. A valid future time in the same zone
      // shows nothing.
      switch (rebootTime)
      {
        case var _ when HasErrors:
          break;
        case var _ when !IsGivenRebootTimeValid(rebootTime):
          IsDeviceRebootTimeErrorVisible = true;
          DeviceRebootTimeErrorText = DevicesStrings.RequestedRebootTimeIsInThePast;
          break;
        case var _ when AreDeviceAndUserInDifferentTimeZones:
          IsDeviceRebootTimeWithTimeZoneInfoVisible = true;
          var deviceRebootTime = TimeZoneInfo.ConvertTimeFromUtc(rebootTime.Value, DeviceTimeZoneInfo);
          DeviceRebootTimeWithTimeZoneInfo = string.Format(DevicesStrings.DeviceRebootTimeWithTimeZoneInfo,
                                                   DeviceTimeZoneId,
                                                   deviceRebootTime.ToShortDateString(),
                                                   deviceRebootTime.ToShortTimeString());
          break;
      }
    }

    [RelayCommand]
    [SuppressMessage("Roslynator", "RCS1046:Asynchronous method name should end with 'Async'")]
    private async Task SendRebootRequest()
    {
      // Validation always runs, but for Immediately its errors about empty date or time fields are
      // discarded, since those fields are not used.
      ClearErrors();
      ValidateAll(true, false);
      if (SelectedTimeComboBoxItem == DevicesStrings.Immediately)
        ClearErrors();
      if (HasErrors)
        return;

      // A null time is what gets sent for an immediate reboot.
      DateTime? rebootTime = null;
      if (SelectedTimeComboBoxItem == DevicesStrings.SpecificTime)
      {
        rebootTime = BuildRebootTimeInUtc(SelectedRebootDate, SelectedRebootTime);
        // Rechecked at send time because a time that was in the future when picked may have passed
        // while the dialog stayed open. Returning here keeps the dialog open so the user can
        // correct it.
        if (!IsGivenRebootTimeValid(rebootTime))
        {
          IsDeviceRebootTimeErrorVisible = true;
          DeviceRebootTimeErrorText = DevicesStrings.RequestedRebootTimeIsInThePast;
          return;
        }
      }

      try
      {
        await _onlineDeviceCommands.SetNetworkModuleTaskAsync(NetworkModuleId, rebootTime, null, null, NetworkModuleTaskType.Reboot);
        var message = string.Format(DevicesStrings.RequestRebootSucceeded, OnlineDeviceName);
        _messenger.Send(new ShowSnackbarMessage(message, false, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration)));
      }
      catch (IxneZoRestException exception)
      {
        _messageService.ShowError(exception.ToString(), exception.StackTrace ?? string.Empty);
      }
      finally
      {
        // Runs on success and on failure alike, so the dialog closes once a request has been
        // attempted; the validation returns above happen before the try and leave it open.
        DialogHost.CloseDialogCommand.Execute(null, null);
      }
    }
  }
}
