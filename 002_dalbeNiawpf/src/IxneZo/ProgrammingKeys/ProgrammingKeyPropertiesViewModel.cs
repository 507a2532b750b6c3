/*
 * Loads a programming key by id and renders its details into a WPF FlowDocument: a title, one line
 * per property and an administrators heading. Initialize must be awaited first, since it fetches
 * the key, fills ProgrammingKeyProperties and then builds the document from both. Administrator
 * users are then looked up on a background task, and each failed lookup raises
 * InaccessibleAdministratorsCount instead of failing the batch. When every lookup has finished,
 * the users found and a line counting the failed ones are added to the same document through the
 * UI dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using JaldaTra.Domain.ProgrammingKeys.Get;
using JaldaTra.Domain.Users;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Presentation;
using CommunityToolkit.Mvvm.ComponentModel;
using JaldaTra.Shared;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.ProgrammingKeys.Mappers;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys;

public class ProgrammingKeyPropertiesViewModel : ObservableValidatorBase
{
    private readonly IUsersProvider _usersProvider;
    /// <summary>
    /// Raised by GetUser once for each administrator lookup that threw.
    /// </summary>
    private int _inaccessibleAdministratorsCount;
    private bool _isLoadingData;
    private FlowDocument _programmingKeyPropertiesDocument;
    private ObservableCollection<UserDto> _programmingKeyAdministrators = new();

    public ProgrammingKeyPropertiesViewModel(IUsersProvider usersProvider)
    {
        _usersProvider = usersProvider;
    }

    public int InaccessibleAdministratorsCount
    {
        get => _inaccessibleAdministratorsCount;
        set
        {
            if (value == _inaccessibleAdministratorsCount) return;

            _inaccessibleAdministratorsCount = value;
            OnPropertyChanged(nameof(InaccessibleAdministratorsCount));
        }
    }

    public bool IsLoadingData
    {
        get => _isLoadingData;
        set
        {
            if (value == _isLoadingData) return;

            _isLoadingData = value;
            OnPropertyChanged(nameof(IsLoadingData));
        }
    }

    /// <summary>
    /// Set by Initialize and read by the property-list and document builders; its setter raises no
    /// change notification.
    /// </summary>
    private ProgrammingKeyDto programmingKey;

    public ProgrammingKeyDto ProgrammingKey
    {
        get => programmingKey;
        set => programmingKey = value;
    }

    public ObservableCollection<UserDto> ProgrammingKeyAdministrators
    {
        get => _programmingKeyAdministrators;
        set
        {
            if (Equals(value, _programmingKeyAdministrators)) return;

            _programmingKeyAdministrators = value;
            OnPropertyChanged(nameof(ProgrammingKeyAdministrators));
        }
    }

    private ObservableCollection<ProgrammingKeyPropertyItem> programmingKeyProperties;

    public ObservableCollection<ProgrammingKeyPropertyItem> ProgrammingKeyProperties
    {
        get => programmingKeyProperties;
        set => programmingKeyProperties = value;
    }

    public FlowDocument ProgrammingKeyPropertiesDocument
    {
        get => _programmingKeyPropertiesDocument;
        set
        {
            if (object.Equals(value, _programmingKeyPropertiesDocument)) return;

            _programmingKeyPropertiesDocument = value;
            OnPropertyChanged(nameof(ProgrammingKeyPropertiesDocument));
        }
    }

    /// <summary>
    /// Order matters: CreatePropertiesDocument iterates ProgrammingKeyProperties, so
    /// InitializeProperties must run first. The administrator task is not awaited, so this returns
    /// once the key details are rendered and administrators are added later.
    /// </summary>
    public async Task Initialize(Guid programmingKeyId)
    {
        ProgrammingKey = await _usersProvider.GetProgrammingKey(programmingKeyId);
        InitializeProperties();
        CreatePropertiesDocument();
        _ = Task.Run(GetProgrammingKeyAdministrators);
    }

    private async Task GetProgrammingKeyAdministrators()
    {
        // Select is lazy, so no GetUser call starts until Task.WhenAll enumerates this, which is
        // after IsLoadingData is set.
        var userTasks = ProgrammingKey.Users.Select(GetUser);

        IsLoadingData = true;
        // Results keep the order of ProgrammingKey.Users, and failed lookups come back as null.
        // With three users where the second throws, this gives [a, null, c].
        var users = await Task.WhenAll(userTasks);
        IsLoadingData = false;

        // Nulls are dropped here, so in the example above the collection holds two users and
        // InaccessibleAdministratorsCount is 1. A new collection is assigned, so bindings see one
        // property change rather than per-item notifications.
        ProgrammingKeyAdministrators = new ObservableCollection<UserDto>(users.Where(x => x != null));
        // The document is a WPF dispatcher object and this method runs through Task.Run, so the
        // blocks are added on the application dispatcher.
        await Application.Current.Dispatcher.InvokeAsync(AddAdministratorsToDocument);
    }

    /// <summary>
    /// Any exception from the provider is absorbed: the lookup yields null and is counted instead
    /// of faulting the whole WhenAll.
    /// </summary>
    private async Task<UserDto> GetUser(ProgrammingKeyUserDto user)
    {
        try
        {
            return await _usersProvider.GetUser(user.UserId);
        }
        catch
        {
            InaccessibleAdministratorsCount++;
            return null;
        }
    }

    /// <summary>
    /// Paragraphs go at the end of the document, after the "Administrators (n)" heading that
    /// CreatePropertiesDocument adds last, so they appear as bullets under it.
    /// </summary>
    private void AddAdministratorsToDocument()
    {
        foreach (var user in ProgrammingKeyAdministrators)
        {
            var userParagraph = new Paragraph();
            userParagraph.Inlines.Add(new Run(" •  ") { FontWeight = FontWeights.ExtraBold });
            userParagraph.Inlines.Add(new Run(user.LastName + ", " + user.FirstName));
            userParagraph.Margin = new Thickness(0);
            userParagraph.FontWeight = FontWeights.Medium;

            ProgrammingKeyPropertiesDocument.Blocks.Add(userParagraph);
        }

        // With no failures nothing is added. Otherwise the count picks the resource string: 1 uses
        // the singular text, and 3 gives "3 " followed by the plural text.
        if (InaccessibleAdministratorsCount > 0)
        {
            if (InaccessibleAdministratorsCount == 1)
            {
                var paragraph = new Paragraph();
                paragraph.Inlines.Add(new Run(" •  ") { FontWeight = FontWeights.ExtraBold });
                paragraph.Inlines.Add(new Run($"{InaccessibleAdministratorsCount} {ProgrammingKeysStrings.ProgrammingKeyProperties_InaccessibleAdministrator}"));
                paragraph.Margin = new Thickness(0);
                ProgrammingKeyPropertiesDocument.Blocks.Add(paragraph);
            }
            else
            {
                var paragraph = new Paragraph();
                paragraph.Inlines.Add(new Run(" •  ") { FontWeight = FontWeights.ExtraBold });
                paragraph.Inlines.Add(new Run($"{InaccessibleAdministratorsCount} {ProgrammingKeysStrings.
                        ProgrammingKeyProperties_InaccessibleAdministrators}"));
                paragraph.Margin = new Thickness(0);
                ProgrammingKeyPropertiesDocument.Blocks.Add(paragraph);
            }
        }
    }

    /// <summary>
    /// Builds a new document, replacing any earlier one and raising a change notification. The
    /// title uses the key label at 22pt with a 24-unit gap below it.
    /// </summary>
    private void CreatePropertiesDocument()
    {
        ProgrammingKeyPropertiesDocument = new FlowDocument
        {
            FontSize = 14,
            LineHeight = 20,
            FontFamily = new System.Windows.Media.FontFamily(UserInterfaceConstants.FontFamilyName),
        };

        var titleParagraph = new Paragraph(new Run(ProgrammingKey.Label))
        {
            FontSize = 22,
            LineHeight = 28,
            FontWeight = FontWeights.Medium,
            Margin = new Thickness(0, 0, 0, 24),
        };

        ProgrammingKeyPropertiesDocument.Blocks.Add(titleParagraph);

        // Each row renders as "Label: " in the document's weight, followed by the value in medium
        // weight.
        foreach (var item in ProgrammingKeyProperties)
        {
            var paragraph = new Paragraph { Margin = new Thickness(0) };
            paragraph.Inlines.Add(new Run($"{item.Label}: "));
            paragraph.Inlines.Add(new Run(item.Value) { FontWeight = FontWeights.Medium });
            ProgrammingKeyPropertiesDocument.Blocks.Add(paragraph);
        }

        var administratorsParagraph = new Paragraph
        {
            FontSize = 16,
            FontWeight = FontWeight.FromOpenTypeWeight(500),
            Margin = new Thickness(0, 16, 0, 4),
        };

        administratorsParagraph.Inlines.Add(new Run(SharedStrings.Administrators));
        // The count comes from the key's user list before any lookup runs, so it includes
        // administrators that later turn out to be inaccessible.
        administratorsParagraph.Inlines.Add(new Run($" ({ProgrammingKey.Users.Count})") { FontWeight = FontWeights.Regular });
        ProgrammingKeyPropertiesDocument.Blocks.Add(administratorsParagraph);
    }

    /// <summary>
    /// Five fixed rows in display order. The serial number is turned into text with ToString, and
    /// the state goes through the localized-string extension.
    /// </summary>
    private void InitializeProperties()
    {
        ProgrammingKeyProperties = new ObservableCollection<ProgrammingKeyPropertyItem>
        {
            new()
            {
                Label = SharedStrings.Label,
                Value = ProgrammingKey.Label,
            },
            new()
            {
                Label = ProgrammingKeysStrings.ProgrammingKeyProperties_State,
                Value = ProgrammingKey.State.ProgrammingKeyStateToLocalizedString(),
            },
            new()
            {
                Label = SharedStrings.SerialNumber,
                Value = ProgrammingKey.SerialNumber.ToString(),
            },
            new()
            {
                Label = SharedStrings.SoftwareVersion,
                Value = ProgrammingKey.SoftwareVersion,
            },
            new()
            {
                Label = ProgrammingKeysStrings.ProgrammingKeyProperties_HardwareVersion,
                Value = ProgrammingKey.HardwareVersion,
            },
        };
    }

    /// <summary>
    /// A mutable label/value pair used as one row of the property list, with no change
    /// notification.
    /// </summary>
    public class ProgrammingKeyPropertyItem
    {
        private string label;
        private string value;

        public string Label
        {
            get => label;
            set => label = value;
        }

        public string Value
        {
            get => value;
            set => this.value = value;
        }
    }
}
