/*
 * Carries display state for one device feedback entry: an icon kind, an optional warning brush,
 * and an optional async click callback.
 */
using System.Threading.Tasks;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using MaterialDesignThemes.Wpf;

namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class DeviceFeedbackItem : ObservableValidator
    {
        public enum LockChange { None, NodeId, Properties, Features, DateTime }

        [ObservableProperty]
        private PackIconKind _kindSpecMobileOn = PackIconKind.None;

        [ObservableProperty]
        private Brush? _colorSpecSmallWarning = null;

        public delegate Task PendingListFilterUnitsCallback(LockStatusResponse? u,double fromY, double toY);

        /// <summary>
        /// Null until assigned, so callers must check it before invoking.
        /// </summary>
        public PendingListFilterUnitsCallback? SpecItemClick = null;
    }
}
