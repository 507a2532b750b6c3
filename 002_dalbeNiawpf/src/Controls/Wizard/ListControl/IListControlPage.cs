/*
 * Contract for a list page that can be cloned and raises property change notifications. It carries
 * a Guid id, a title, an optional description and icon, pinned and warning flags, and a read-only
 * automation id.
 */
using System.ComponentModel;

namespace dalbeNia.wpf.Controls.Wizard.ListControl;

public interface IListControlPage : ICloneable, INotifyPropertyChanged
{
    #region Properties

    string AutomationId { get; }
    string? Description { get; set; }
    string? Icon { get; set; }
    bool IsPinnedPage { get; set; }
    Guid PageId { get; set; }
    string PageTitle { get; set; }
    bool ShowWarningDescription { get; set; }

    #endregion
}
