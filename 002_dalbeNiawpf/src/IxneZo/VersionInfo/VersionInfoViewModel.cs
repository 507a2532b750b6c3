/*
 * Turns a VersionDto into two FlowDocuments when constructed: a header line with the version
 * number, and a details document with optional headed lists of new features and bug fixes. Both
 * documents are built once, so later changes to the DTO are not reflected. ToggleDetails flips
 * DetailsVisible, and the button text and icon path are derived from that flag.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using JaldaTra.Domain.VersionInfo.Get;

namespace dalbeNia.wpf.IxneZo.VersionInfo;

public partial class VersionInfoViewModel : ObservableValidatorBase
{
    private const string ListPrefix = " •  ";

    /// <summary>
    /// The generated DetailsVisible property also raises change notifications for DetailsButtonText
    /// and DetailsButtonIconPath. Without this, their bindings would not refresh, because those two
    /// properties are computed and have no backing field.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DetailsButtonText))]
    [NotifyPropertyChangedFor(nameof(DetailsButtonIconPath))]
    private bool _detailsVisible;

    [ObservableProperty]
    private FlowDocument _versionInfo;
    
    [ObservableProperty]
    private FlowDocument _versionInfoDetails;

    public VersionInfoViewModel(VersionDto versionInfo)
    {
        VersionInfo = new FlowDocument
                      {
                          FontSize = 22,
                          LineHeight = 28,
                          FontFamily = new FontFamily(UserInterfaceConstants.FontFamilyName),
                      };

        // A zero margin replaces the paragraph's default spacing, so the header sits flush with
        // the document edges.
        Paragraph header = new(new Run($"{SharedStrings.Version} {versionInfo.Version}"))
                           {
                               Margin = new Thickness(0)
                           };
        VersionInfo.Blocks.Add(header);

        VersionInfoDetails = new FlowDocument
                             {
                                 FontSize = 16,
                                 LineHeight = 24,
                                 FontFamily = new FontFamily(UserInterfaceConstants.FontFamilyName),
                             };

        // A heading is added only for a non-empty list, so an empty NewFeatures list adds nothing
        // at all to the document.
        if (versionInfo.NewFeatures.Any())
        {
            Paragraph newFeaturesHeader = new(new Run(VersionInfoDialogStrings.NewFeatures + ":"))
                                          {
                                              Margin = new Thickness(0),
                                              FontWeight = FontWeights.Medium
                                          };
            VersionInfoDetails.Blocks.Add(newFeaturesHeader);
        }

        foreach (var newFeature in versionInfo.NewFeatures)
        {
            // The 20-unit left margin combined with a -20 text indent forms a hanging indent. The
            // bullet line starts at the left edge and wrapped lines align 20 units in.
            Paragraph newFeatureParagraph = new(new Run(ListPrefix + newFeature))
                                            {
                                                Margin = new Thickness(20, 0, 0, 0),
                                                TextIndent = -20,
                                            };
            VersionInfoDetails.Blocks.Add(newFeatureParagraph);
        }

        if (versionInfo.BugFixes.Any())
        {
            // With features present, the bug-fix heading gets a 10-unit gap above it to separate
            // the two lists. With bug fixes only, the gap is 0, so the document does not start
            // with blank space.
            int topMargin = versionInfo.NewFeatures.Any() ? 10 : 0;
            Paragraph bugFixesHeader = new(new Run(VersionInfoDialogStrings.BugFixes + ":"))
                                       {
                                           Margin = new Thickness(0, topMargin, 0, 0),
                                           FontWeight = FontWeights.Medium
                                       };
            VersionInfoDetails.Blocks.Add(bugFixesHeader);
        }

        foreach (var bugFix in versionInfo.BugFixes)
        {
            Paragraph bugFixParagraph = new(new Run(ListPrefix + bugFix))
                                        {
                                            Margin = new Thickness(20, 0, 0, 0),
                                            TextIndent = -20
                                        };
            VersionInfoDetails.Blocks.Add(bugFixParagraph);
        }
    }

    public string DetailsButtonText => DetailsVisible ? SharedStrings.HideDetails : SharedStrings.ShowDetails;

    public string DetailsButtonIconPath =>
        DetailsVisible
            ? "pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/up_arrow.svg"
            : "pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/down_arrow.svg";

    /// <summary>
    /// The RelayCommand attribute generates a ToggleDetailsCommand that views can bind to. Because
    /// the method is virtual, subclasses can override what toggling does.
    /// </summary>
    [RelayCommand]
    public virtual void ToggleDetails()
    {
        DetailsVisible = !DetailsVisible;
    }
}
