/*
 * A view model for one lock, built on source-generated observable properties. Choosing a product
 * code copies its name into ProductCode and updates the helper text. When the choice is a
 * CylinderViewModel, its Maximus and Hybrid flags are copied as well. Replacing the selectable
 * codes sets IsProductCodeUpdated, and toggling IsSelected raises IsSelectedChanged for listeners.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Application.Common;
using JaldaTra.Shared.Locks;

namespace dalbeNia.wpf.IxneZo.Devices.Program
{
    public partial class LockViewModel : ObservableValidatorBase
    {
        [ObservableProperty]
        private string _productCode = string.Empty;

        [ObservableProperty]
        private string _productCodeHelperText = CommonStrings.Required;

        [ObservableProperty]
        private IEnumerable<IDataEntity> _selectableProductCodes;

        /// <summary>
        /// The generated setter calls this only when a different collection is assigned, and each
        /// such call sets IsProductCodeUpdated to true.
        /// </summary>
        partial void OnSelectableProductCodesChanged(IEnumerable<IDataEntity> value)
        {
            IsProductCodeUpdated = true; 
        }


        /// <summary>
        /// NotifyDataErrorInfo makes the generated setter validate each new value, so a null
        /// selection reports the CustomRequired error.
        /// </summary>
        [CustomRequired("Validation_Required")]
        [ObservableProperty]
        [NotifyDataErrorInfo]
        private IDataEntity? _selectedProductCode;

        partial void OnSelectedProductCodeChanged(IDataEntity? value)
        {
            // ProductCode mirrors the selection's Name. Clearing the selection empties it, and an
            // entity with an empty Name also ends up with the Required helper text.
            ProductCode = value is not null ? value.Name : string.Empty;

            #region Helper Text update
            if (string.IsNullOrEmpty(ProductCode))
            {
                ProductCodeHelperText = CommonStrings.Required;
            }
            else
            {
                ProductCodeHelperText = String.Empty;
            }

            // A selection that is not a CylinderViewModel leaves IsMaximus and IsHybrid at their
            // previous values.
            if (value is not CylinderViewModel cylinderViewModel)
            {
                //There can be several types of data entities in the collection
                return;
            }
            #endregion

            IsMaximus = cylinderViewModel.IsMaximus;
            IsHybrid = cylinderViewModel.IsHybrid;
        }

        [ObservableProperty]
        private Guid _id;

        [ObservableProperty]
        private string _name = string.Empty;

        [ObservableProperty]
        private string _premiseName = string.Empty;

        [ObservableProperty]
        private Guid? _blocklistId;

        [ObservableProperty]
        private string? _blocklistName;

        [ObservableProperty]
        private bool _isSelected;

        public event EventHandler IsSelectedChanged;

        partial void OnIsSelectedChanged(bool value)
        {
            // The event fires only when IsSelected actually changes, because the generated setter
            // skips equal values.
            IsSelectedChanged?.Invoke(this, EventArgs.Empty);
        }

        [ObservableProperty]
        private bool _isHybrid;

        [ObservableProperty]
        private bool _isMaximus;

        [ObservableProperty]
        private DeviceType _lockType;
        [ObservableProperty]
        private string _serialNumber = string.Empty;
        [ObservableProperty]
        private string _state = string.Empty;

        [ObservableProperty]
        private Guid _newestVersionId;
        [ObservableProperty]
        private bool _hasBeenProgrammed;

        [ObservableProperty]
        private string _placement = string.Empty;

        [ObservableProperty]
        private DeviceStatus _deviceStatus;

        [ObservableProperty]
        private WorkType _workType;

        [ObservableProperty]
        private List<string>? _features;

        public override string ToString()
        {
            // Formatting of Placement and Name is delegated to LockNameMapper, so any binding that
            // falls back to ToString shows that text.
            return LockNameMapper.MapPlacementCodeAndNameToString(Placement, Name);
        }

        [ObservableProperty]
        private bool _isProductCodeUpdated;
    }
}
