/*
 * Builds a read-only details view of one audit trail log entry as a WPF FlowDocument and offers
 * previous/next navigation between entries. Setting the selected item triggers the generated
 * change handler, which first derives the visibility flags from the item and then rebuilds
 * Document by appending sections in a fixed order: header, device, key, remote unlock, input,
 * event. Several section builders read those flags instead of the item, so the flags must be set
 * before the document is built. The navigation commands only raise GoToNext or GoToPrevious, and
 * CanGoNext and CanGoPrevious are only read within this class.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls.InformationBanner;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.AuditLogs;

namespace dalbeNia.wpf.IxneZo.AuditTrails;

public partial class AuditTrailsPropertiesViewModel : ObservableValidatorBase
{
    /// <summary>
    /// Bound dialog title, filled from CommonStrings in Initialize.
    /// </summary>
    [ObservableProperty]
    private string _dialogTitle;

    /// <summary>
    /// Font for the surrounding view, set in Initialize; the FlowDocument gets its own FontFamily
    /// in CreateDocument.
    /// </summary>
    [ObservableProperty]
    private FontFamily _fontFamily;

    /// <summary>
    /// OpenType weight 500 (medium), used for section headings and for each value so values stand
    /// out from their plain-weight labels.
    /// </summary>
    private const int ValueFontWeight = 500;

    /// <summary>
    /// Setting this runs OnSelectedAuditTrailLogItemChanged, which rebuilds Document, and makes
    /// both navigation commands re-query CanExecute.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(PreviousCommand))]
    [NotifyCanExecuteChangedFor(nameof(NextCommand))]
    private AuditTrailLogItemViewModel _selectedAuditTrailLogItem;

    /// <summary>
    /// CreateDocument replaces this instance instead of clearing it, so bindings receive a change
    /// notification for each rebuilt document.
    /// </summary>
    [ObservableProperty]
    private FlowDocument _document = new FlowDocument();
    
    /// <summary>
    /// Gates the whole key section in AddKeyToParagraph; derived in the change handler.
    /// </summary>
    [ObservableProperty]
    private bool _isKeyParagraphVisible;

    /// <summary>
    /// Gates the reason line in AddEventParagraph.
    /// </summary>
    [ObservableProperty]
    private bool _isErrorCodeVisible;

    /// <summary>
    /// Gates the label line in the key section, together with a whitespace check on the label
    /// itself.
    /// </summary>
    [ObservableProperty]
    private bool _isLabelVisible;

    /// <summary>
    /// Gates the key event identifier line in the key section.
    /// </summary>
    [ObservableProperty]
    private bool _isKeyIdentifierVisible;

    [ObservableProperty]
    private bool _isInputParagraphVisible;

    /// <summary>
    /// Gates the device event identifier line in the device section.
    /// </summary>
    [ObservableProperty]
    private bool _isAccessPointIdentifierVisible;
    
    /// <summary>
    /// Copied from the item; when true, AddEventParagraph embeds a warning banner at the end of the
    /// event section.
    /// </summary>
    [ObservableProperty]
    private bool _isLtsWarningBannerVisible;
    
    /// <summary>
    /// Enables NextCommand.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(NextCommand))]
    private bool _canGoNext;

    /// <summary>
    /// Enables PreviousCommand.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(PreviousCommand))]
    private bool _canGoPrevious;

    /// <summary>
    /// Handles a new selection. On null it returns early, so the previous flags and Document stay
    /// as they were.
    /// </summary>
    partial void OnSelectedAuditTrailLogItemChanged(AuditTrailLogItemViewModel value)
    {
        if (value is null || SelectedAuditTrailLogItem is null)
        {
            return;
        }

        // The key section shows when there is a real user name (anything but empty or "-") or any
        // key data, but never for remote unlocks, which get their own section. Example: UserName
        // "-", KeyType empty, Label empty, KeyEventIdentifier 0 gives false; the same item with
        // KeyEventIdentifier 5 gives true.
        this.IsKeyParagraphVisible = ((!string.IsNullOrEmpty(value.UserName) && value.UserName != "-") ||
                                      (!string.IsNullOrEmpty(value.KeyType) ||
                                       !string.IsNullOrEmpty(value.Label) ||
                                       value.KeyEventIdentifier != 0)) && value.KeyType != SharedStrings.RemoteUnlock;
        // The reason line appears only when ErrorCode is non-empty.
        this.IsErrorCodeVisible = !string.IsNullOrEmpty(value.ErrorCode);
        this.IsLabelVisible = !string.IsNullOrEmpty(value.Label);
        // Stricter than the check above: a negative identifier can open the key section, but only
        // a positive one is printed, and phone keys never print it.
        this.IsKeyIdentifierVisible = value.KeyEventIdentifier > 0 && value.KeyType != SharedStrings.PhoneKey;
        // -1 marks a missing device event identifier; every other value, including 0, is printed.
        this.IsAccessPointIdentifierVisible = value.DeviceEventIdentifier != -1;
        this.IsLtsWarningBannerVisible = value.IsLtsWarningIconVisible;

        // Must run after the flags above, because the section builders read them.
        CreateDocument(SelectedAuditTrailLogItem);
    }

    /// <summary>
    /// Raises GoToNext and leaves the selection unchanged; the command is enabled only while
    /// CanGoNext is true.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanGoNext))]
    private void Next()
    {
        GoToNext?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Raises GoToPrevious and leaves the selection unchanged; the command is enabled only while
    /// CanGoPrevious is true.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanGoPrevious))]
    private void Previous()
    {
        GoToPrevious?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Sets the selection, which builds the document through the change handler. The generated
    /// setter skips the handler when the same item is already selected, so passing it again does
    /// not rebuild.
    /// </summary>
    public void Initialize(AuditTrailLogItemViewModel selectedAuditTrailItem)
    {
        this.SelectedAuditTrailLogItem = selectedAuditTrailItem;
        this.DialogTitle = CommonStrings.AuditTrailsPropertiesDialogTitle;

        this.FontFamily = new FontFamily(UserInterfaceConstants.FontFamilyName);
    }

    /// <summary>
    /// Builds a fresh document. The order of the Add calls below is the visual order of the
    /// sections.
    /// </summary>
    private void CreateDocument(AuditTrailLogItemViewModel? auditTrailLogItemViewModel)
    {
        if (auditTrailLogItemViewModel is null)
        {
            return;
        }

        // Base 14 pt text with 20 pt line height; each section overrides its own font size.
        this.Document = new FlowDocument
        {
            FontSize = 14,
            LineHeight = 20,
            TextAlignment = TextAlignment.Left,
            FontFamily = new FontFamily(UserInterfaceConstants.FontFamilyName)
        };

        AddHeaderParagraph(auditTrailLogItemViewModel);
        AddDeviceParagraph(auditTrailLogItemViewModel);
        AddKeyToParagraph(auditTrailLogItemViewModel);
        AddRemoteUnlockParagraph(auditTrailLogItemViewModel);
        AddInputParagraph(auditTrailLogItemViewModel);
        AddEventParagraph(auditTrailLogItemViewModel);
    }

    /// <summary>
    /// Header line: the optional timestamp and a separator, then the device name, plus a tag for
    /// relay entries.
    /// </summary>
    private void AddHeaderParagraph(AuditTrailLogItemViewModel auditTrailLogItemViewModel)
    {
        var headerParagraph = new Paragraph()
        {
            FontSize = 22,
            TextIndent = 92,
            FontWeight = FontWeight.FromOpenTypeWeight(400),
            FontStyle = FontStyles.Normal
        };

        // The only case is a non-null TimeStamp. With no timestamp, the header starts directly
        // with the device name and has no separator.
        switch (auditTrailLogItemViewModel.TimeStamp)
        {
            case not null:
                // The null test uses TimeStamp, but the shown text is LocalizedTimeStamp.
                var timeStamp = new Run(auditTrailLogItemViewModel.LocalizedTimeStamp)
                    { BaselineAlignment = BaselineAlignment.Center };

                headerParagraph.Inlines.Add(timeStamp);

                var separator = new Run("|")
                {
                    BaselineAlignment = BaselineAlignment.Center,
                    Foreground = (Brush)global::System.Windows.Application.Current.Resources["OutlineVariantBrush"]
                };

                // Transparent 16 px borders pad both sides of the "|" separator, because the Runs
                // themselves have no horizontal margin.
                headerParagraph.Inlines.Add(new InlineUIContainer(new global::System.Windows.Controls.Border
                {
                    Width = 16d,
                    VerticalAlignment = VerticalAlignment.Center,
                    Background = Brushes.Transparent
                }));
                headerParagraph.Inlines.Add(separator);
                headerParagraph.Inlines.Add(new InlineUIContainer(new global::System.Windows.Controls.Border
                {
                    Width = 16d,
                    VerticalAlignment = VerticalAlignment.Center,
                    Background = Brushes.Transparent
                }));
                break;
        }

        // A null device name becomes an empty run, so the header paragraph is still added.
        var deviceName = new Run(auditTrailLogItemViewModel.DeviceName ?? "")
            { BaselineAlignment = BaselineAlignment.Center };

        headerParagraph.Inlines.Add(deviceName);

        // Non-relay entries end here without the tag.
        if (auditTrailLogItemViewModel.IsRelayLogEntry is false)
        {
            Document!.Blocks.Add(headerParagraph);

            return;
        }

        // InlineCollection.Add(UIElement) wraps this Border in an InlineUIContainer, so the tag
        // sits inline after the device name and uses the app's TagTextBlockBorder style and theme
        // brushes.
        headerParagraph.Inlines.Add(new global::System.Windows.Controls.Border()
        {
            Margin = new Thickness(16, 6, 0, 0),
            Height = 24,
            Background = (Brush)global::System.Windows.Application.Current.Resources["OnSurfaceBrush"],
            Style = (Style)global::System.Windows.Application.Current.Resources["TagTextBlockBorder"],
            VerticalAlignment = VerticalAlignment.Center,
            Child = new global::System.Windows.Controls.TextBlock()
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(8, 0, 8, 0),
                Text = AuditTrailsStrings.RelayLockActivityAllCaps,
                Foreground = (Brush)global::System.Windows.Application.Current.Resources["InverseOnSurfaceBrush"],
                Style = (Style)global::System.Windows.Application.Current.Resources["MaterialDesignLabelSmallTextBlock"]
            }
        });

        Document!.Blocks.Add(headerParagraph);
    }

    /// <summary>
    /// Key section. It is skipped entirely unless the change handler set IsKeyParagraphVisible, so
    /// it depends on that handler running first.
    /// </summary>
    private void AddKeyToParagraph(AuditTrailLogItemViewModel auditTrailLogItemViewModel)
    {
        if (IsKeyParagraphVisible is false)
        {
            return;
        }

        var headerParagraph = new Paragraph(new Run(SharedStrings.Key))
        {
            FontSize = 16,
            FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight),
            Margin = new Thickness(0, 24, 0, 4)
        };


        var bodyParagraph = new Paragraph
        {
            FontSize = 14,
            Margin = new Thickness(0)
        };

        // Key type - key or remote
        if (!string.IsNullOrWhiteSpace(auditTrailLogItemViewModel.KeyType))
        {
            bodyParagraph.Inlines.Add(new Run($"{AuditTrailsStrings.AccessType}: "));
            bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.KeyType)
                { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });
        }

        // Label - not always present one can assign either KeyType or User if one wants to
        if (IsLabelVisible && !string.IsNullOrWhiteSpace(auditTrailLogItemViewModel.Label))
        {
            // Each optional line after the first is preceded by its own NewLine run instead of
            // using separate paragraphs.
            bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
            bodyParagraph.Inlines.Add(new Run($"{SharedStrings.Label}: "));
            bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.Label)
                { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });
        }

        // A user name of "-" is still printed here, even though it does not count toward showing
        // the section.
        if (!string.IsNullOrWhiteSpace(auditTrailLogItemViewModel.UserName))
        {
            bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
            bodyParagraph.Inlines.Add(new Run($"{SharedStrings.User}: "));
            bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.UserName)
                { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });
        }

        var keyEventIdentifier = auditTrailLogItemViewModel.KeyEventIdentifier;

        // The identifier line depends on IsKeyIdentifierVisible, which requires an identifier
        // greater than zero and a key type other than phone key.
        if (string.IsNullOrWhiteSpace(keyEventIdentifier.ToString()) || IsKeyIdentifierVisible is false)
        {
            Document.Blocks.Add(headerParagraph);
            Document.Blocks.Add(bodyParagraph);

            return;
        }

        bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
        bodyParagraph.Inlines.Add(new Run($"{AuditTrailsStrings.AuditTrailPropertiesKeyEventIdentifier}: "));
        bodyParagraph.Inlines.Add(new Run(keyEventIdentifier.ToString())
            { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });

        Document.Blocks.Add(headerParagraph);
        Document.Blocks.Add(bodyParagraph);
    }

    /// <summary>
    /// Written only when KeyType equals the remote unlock string exactly. The change handler hides
    /// the key section for these entries, so only one of the two sections appears.
    /// </summary>
    private void AddRemoteUnlockParagraph(AuditTrailLogItemViewModel auditTrailLogItemViewModel)
    {
        if (auditTrailLogItemViewModel.KeyType != SharedStrings.RemoteUnlock)
        {
            return;
        }

        var headerParagraph = new Paragraph(new Run(SharedStrings.RemoteUnlock))
        {
            FontSize = 16,
            FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight),
            Margin = new Thickness(0, 24, 0, 4)
        };

        var bodyParagraph = new Paragraph
        {
            FontSize = 14,
            Margin = new Thickness(0)
        };

        //Type - This is always set to remote, extraction is not necessary

        bodyParagraph.Inlines.Add(new Run($"{AuditTrailsStrings.AccessType}: "));
        bodyParagraph.Inlines.Add(new Run(SharedStrings.RemoteUnlock)
            { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });

        if (!string.IsNullOrWhiteSpace(auditTrailLogItemViewModel.UserName))
        {
            bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
            bodyParagraph.Inlines.Add(new Run($"{SharedStrings.User}: "));
            bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.UserName)
                { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });
        }


        Document!.Blocks.Add(headerParagraph);
        Document.Blocks.Add(bodyParagraph);
    }

    /// <summary>
    /// Written only for relay input events. It holds one fixed access-method line and no item
    /// values.
    /// </summary>
    private void AddInputParagraph(AuditTrailLogItemViewModel auditTrailLogItemViewModel)
    {
        if (auditTrailLogItemViewModel.EventType != AuditTrailLogEntryEventType.RelayInput)
        {
            return;
        }

        var headerParagraph = new Paragraph(new Run(CommonStrings.Input))
        {
            FontSize = 16,
            FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight),
            Margin = new Thickness(0, 24, 0, 4)
        };

        var bodyParagraph = new Paragraph
        {
            FontSize = 14,
            Margin = new Thickness(0)
        };

        bodyParagraph.Inlines.Add(new Run($"{AuditTrailsStrings.AccessMethod}: "));
        bodyParagraph.Inlines.Add(new Run($"{AuditTrailsStrings.RelayInput}")
            { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });

        Document!.Blocks.Add(headerParagraph);
        Document.Blocks.Add(bodyParagraph);
    }

    /// <summary>
    /// Always written. The device name is followed by the optional product code, serial number,
    /// premises and device event identifier lines.
    /// </summary>
    private void AddDeviceParagraph(AuditTrailLogItemViewModel auditTrailLogItemViewModel)
    {
        var headerParagraph = new Paragraph(new Run(CommonStrings.Device))
        {
            FontSize = 16,
            FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight),
            Margin = new Thickness(0, 24, 0, 4)
        };


        var bodyParagraph = new Paragraph
        {
            FontSize = 14,
            Margin = new Thickness(0)
        };

        bodyParagraph.Inlines.Add(new Run($"{CommonStrings.Device}: "));
        bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.DeviceName)
            { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });

        if (!string.IsNullOrWhiteSpace(auditTrailLogItemViewModel.ProductCode))
        {
            bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
            bodyParagraph.Inlines.Add(new Run($"{SharedStrings.ProductCode}: "));
            bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.ProductCode ?? "")
                { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });
        }

        if (!string.IsNullOrEmpty(auditTrailLogItemViewModel.SerialNumber))
        {
            bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
            bodyParagraph.Inlines.Add(new Run($"{SharedStrings.SerialNumber}: "));
            bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.SerialNumber ?? "")
                { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });
        }


        // The empty branch means no premises line for a null or empty name.
        if (string.IsNullOrEmpty(auditTrailLogItemViewModel.PremisesName))
        {
        }
        else
        {
            bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
            bodyParagraph.Inlines.Add(new Run($"{SharedStrings.Premises}: "));
            bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.PremisesName ?? "")
                { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });
        }

        var eventLogId = $"{auditTrailLogItemViewModel.DeviceEventIdentifier}";

        // The identifier line appears unless IsAccessPointIdentifierVisible is false, which the
        // change handler sets when the identifier is -1.
        if (string.IsNullOrEmpty(eventLogId) || IsAccessPointIdentifierVisible is false)
        {
            Document!.Blocks.Add(headerParagraph);
            Document.Blocks.Add(bodyParagraph);

            return;
        }

        bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
        bodyParagraph.Inlines.Add(new Run($"{AuditTrailsStrings.AuditTrailPropertiesDeviceEventIdentifier}: "));
        bodyParagraph.Inlines.Add(new Run($"{auditTrailLogItemViewModel.DeviceEventIdentifier}")
            { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });

        Document!.Blocks.Add(headerParagraph);
        Document.Blocks.Add(bodyParagraph);
    }

    /// <summary>
    /// Always written last. It lists the event text, followed by the optional reason, relay number,
    /// timestamp, note and LTS banner.
    /// </summary>
    private void AddEventParagraph(AuditTrailLogItemViewModel auditTrailLogItemViewModel)
    {
        var headerParagraph = new Paragraph(new Run(CommonStrings.Event))
        {
            FontSize = 16,
            FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight),
            Margin = new Thickness(0, 24, 0, 4)
        };


        var bodyParagraph = new Paragraph
        {
            FontSize = 14,
            Margin = new Thickness(0)
        };
        bodyParagraph.Inlines.Add(new Run($"{CommonStrings.Event}: "));
        bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.Event)
            { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });

        var errorCode = auditTrailLogItemViewModel.ErrorCode ?? "";

        // The reason line needs a non-whitespace code and IsErrorCodeVisible, so a whitespace-only
        // code passes the flag but is not written.
        if (string.IsNullOrWhiteSpace(errorCode) || IsErrorCodeVisible is false)
        {
        }
        else
        {
            bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
            bodyParagraph.Inlines.Add(new Run($"{AuditTrailsStrings.AuditTrailPropertiesReason}: "));
            bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.ErrorCode ?? "")
                { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });
        }

        // Relay number is hidden only when it is 0 and the event is not relay input. Examples: 0
        // on a relay input event prints "0"; 2 on any event prints "2"; 0 on other events prints
        // nothing.
        if (auditTrailLogItemViewModel.RelayNumber is 0 && auditTrailLogItemViewModel.EventType !=
            AuditTrailLogEntryEventType.RelayInput)
        {
        }
        else
        {
            var relayNumber = $"{auditTrailLogItemViewModel.RelayNumber}";

            if (string.IsNullOrWhiteSpace(relayNumber))
            {
            }
            else
            {
                bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
                bodyParagraph.Inlines.Add(new Run($"{AuditTrailsStrings.RelayNumber}: "));
                bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.RelayNumber.ToString()!)
                    { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });
            }
        }

        var timeStamp = auditTrailLogItemViewModel.TimeStamp;

        // The check uses TimeStamp, but the shown text is LocalizedTimeStamp, with an empty
        // fallback.
        if (timeStamp is not null)
        {
            bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
            bodyParagraph.Inlines.Add(new Run($"{CommonStrings.TimeStamp}: "));
            bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.LocalizedTimeStamp ?? "")
                { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });
        }

        // The empty branch means no additional-information line for a null or empty note.
        if (string.IsNullOrEmpty(auditTrailLogItemViewModel.Note))
        {
        }
        else
        {
            bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
            bodyParagraph.Inlines.Add(new Run($"{AuditTrailsStrings.AddtionalInformation}: "));
            bodyParagraph.Inlines.Add(new Run(auditTrailLogItemViewModel.Note ?? "")
                { FontWeight = FontWeight.FromOpenTypeWeight(ValueFontWeight) });
        }

        // The banner control is added as an inline UIElement inside the event paragraph, on its
        // own line after a NewLine run, with 8 px top spacing.
        if (IsLtsWarningBannerVisible)
        {
            bodyParagraph.Inlines.Add(new Run(Environment.NewLine));
            bodyParagraph.Inlines.Add(new InformationBannerControl
            {
                Margin = new Thickness(0, 8, 0, 0),
                Text = AuditTrailsStrings.LtsWarningBanner,
                Type = InformationBannerType.Warning
            });
        }

        Document!.Blocks.Add(headerParagraph);
        Document.Blocks.Add(bodyParagraph);
    }

    /// <summary>
    /// Raised by NextCommand. Whoever subscribes is responsible for choosing and setting the next
    /// item.
    /// </summary>
    public event EventHandler GoToNext;

    /// <summary>
    /// Raised by PreviousCommand. Whoever subscribes is responsible for choosing and setting the
    /// previous item.
    /// </summary>
    public event EventHandler GoToPrevious;
}
