/*
 * Holds a role's name and description for a tab page, validates both, and shows a required hint
 * while the name is empty. Each name edit updates the hint at once. Raising NameChanged goes
 * through a debouncer that the constructor creates and that is disposed along with this page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using JaldaTra.Shared;
using System.ComponentModel.DataAnnotations;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages
{
	public partial class BasicRoleInformationViewModel : ListControlPageTabPageViewModelBase, IDisposable
	{
		private readonly IDebouncer _nameChangedDebouncer;

		[ObservableProperty]
		private string _nameHelperText = CommonStrings.Required;

		[StringLength(maximumLength: 255)]
		[CustomRequired(ValidationMessageKey = "Validation_Required")]
		[ObservableProperty]
		[NotifyDataErrorInfo]
		[RegexBasedInputValidation(RegexValidationType.Default)]
		private string _name = string.Empty;

		[RegexBasedInputValidation(RegexValidationType.Default)]
		[ObservableProperty]
		private string _description = string.Empty;

		public event EventHandler<string>? NameChanged;

		public BasicRoleInformationViewModel(IDebouncerFactory debouncerFactory)
		{
			_nameChangedDebouncer = debouncerFactory.Create();

			Header = SharedStrings.BasicInformation;
			AutomationId = "BasicRoleInformation";
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				_nameChangedDebouncer.Dispose();
			}
		}

		partial void OnNameChanged(string value)
		{
			// A null or empty name shows the Required text, and any other value clears the hint.
			NameHelperText = string.IsNullOrEmpty(value) ? CommonStrings.Required : string.Empty;

			// The lambda captures this call's value, so the event carries the text from that edit
			// rather than re-reading Name later.
			_nameChangedDebouncer.Debounce(() => NameChanged?.Invoke(this, value));
		}
	}
}
