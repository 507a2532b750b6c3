/*
 * Shows a view model's rich-text document in this window, rebinding it whenever the DataContext
 * changes, and tints the title bar once the window has loaded.
 */
using System.Windows;

using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.ProgrammingKeys;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys;

public partial class ProgrammingKeyProperties : Window
{
    public ProgrammingKeyProperties()
    {
        InitializeComponent();

        // The document is bound on each DataContext change, not once here, so a later view model
        // replaces the shown document.
        DataContextChanged += OnDataContextChanged;
    }

    private void BindRichTextBox(ProgrammingKeyPropertiesViewModel viewModel)
    {
        // A null document leaves the box showing whatever it held before.
        if (viewModel.ProgrammingKeyPropertiesDocument == null)
        {
            return;
        }

        ProgrammingKeyPropertiesRichTextBox.Document =
            viewModel.ProgrammingKeyPropertiesDocument;
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // A DataContext that is null or of another type is ignored, and the current document
        // stays.
        if (e.NewValue is not ProgrammingKeyPropertiesViewModel viewModel)
        {
            return;
        }

        BindRichTextBox(viewModel);
    }

    private void ProgrammingKeyProperties_OnLoaded(object sender, RoutedEventArgs e)
    {
        WinApiHelper.SetWindowTitleBarColor(this, "SurfaceContainerHighestColor");
    }
}
