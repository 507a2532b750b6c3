/*
 * Defines two data types for a grid control: a context-menu entry that holds commands, enablement
 * callbacks and titles, and an observable view model for an icon button. Neither type has logic
 * beyond storing the values callers assign.
 */
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Shared.Premises;
using System.Linq.Expressions;
using System.Reflection.Metadata;
using System.Security.RightsManagement;
using System.Windows;


namespace dalbeNia.wpf.IxneZo.Common.Controls
{
    /// <summary>
    /// Each property is a plain get/set pair over its backing field, with no validation. Any mix of
    /// single, async and multi-selection commands may be set or left null.
    /// </summary>
    public class GridContextMenuItem
    {
        private RelayCommand<System.Guid>? _action;

        private IAsyncRelayCommand<Guid>? _asyncAction;

        private string? _disabledTitle;

        /// <summary>
        /// Enablement check that takes a list of ids. The synchronous and asynchronous forms are
        /// stored separately, and nothing here combines them.
        /// </summary>
        private Func<System.Collections.Generic.List<System.Guid>, bool>? _isEnabledAction;

        private Func<System.Collections.Generic.List<System.Guid>, Task<bool>>? _isEnabledActionAsync;

        private RelayCommand<System.Collections.Generic.List<System.Guid>>? _multiAction;

        private string _title;


        public RelayCommand<Guid>? Action
        {
            get => _action;
            set => _action = value;
        }

        public IAsyncRelayCommand<Guid>? AsyncAction
        {
            get => _asyncAction;
            set => _asyncAction = value;
        }

        /// <summary>
        /// The property is typed non-nullable but its backing field is nullable, so it returns null
        /// until a value is assigned.
        /// </summary>
        public string DisabledTitle
        {
            get => _disabledTitle;
            set => _disabledTitle = value;
        }

        public Func<List<Guid>, bool>? IsEnabledAction
        {
            get => _isEnabledAction;
            set => _isEnabledAction = value;
        }

        public Func<List<Guid>, Task<bool>>? IsEnabledActionAsync
        {
            get => _isEnabledActionAsync;
            set => _isEnabledActionAsync = value;
        }

        public RelayCommand<List<Guid>>? MultiAction
        {
            get => _multiAction;
            set => _multiAction = value;
        }

        public string Title
        {
            get => _title;
            set => _title = value;
        }

        private Type _supportedType;

        public Type SupportedType
        {
            get => _supportedType;
            set => _supportedType = value;
        }
    }

    public partial class IconButtonViewModel(string svgPath, PremiseIcon icon, bool isSelected) : CommunityToolkit.Mvvm.ComponentModel.ObservableValidator
    {
        /// <summary>
        /// The ObservableProperty attribute makes the toolkit's source generator emit SvgPath, Icon
        /// and IsSelected properties that raise change notifications. The fields start from the
        /// primary constructor arguments.
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        string _svgPath = svgPath;
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        PremiseIcon _icon = icon;
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        bool _isSelected = isSelected;
    }
}
