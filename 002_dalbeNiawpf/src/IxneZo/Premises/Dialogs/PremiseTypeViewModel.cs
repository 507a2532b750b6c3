using CommunityToolkit.Mvvm.ComponentModel;

using dalbeNia.wpf.Common;

using System;

namespace dalbeNia.wpf.IxneZo.Premises.Dialogs;

/// <summary>
/// A premise type.
/// </summary>
public partial class PremiseTypeViewModel : ObservableValidatorBase
{
	/// <summary>
	/// Creates a new instance of <see cref="PremiseTypeViewModel"/>.
	/// </summary>
	/// <param name="id">An id.</param>
	/// <param name="name">A name</param>
	/// <param name="svgIconPath">An SVG icon path.</param>
	public PremiseTypeViewModel(Guid id, string name, string svgIconPath)
	{
		// Sets values through the generated properties, so each raises PropertyChanged and the
		// setter skips values equal to the current ones.
		Id = id;
		// AutomationId mirrors Name, so a rename also changes the UI automation id.
		Name = name;
		SvgIconPath = svgIconPath;
	}

	/// <summary>
	/// Gets or set a name.
	/// </summary>
	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(AutomationId))]
	private string _name;

	/// <summary>
	/// Gets the automation id for this UI element.
	/// </summary>
	public string AutomationId => Name;

	/// <summary>
	/// Gets or sets an id.
	/// </summary>
	[ObservableProperty]
	private Guid _id;

	/// <summary>
	/// Gets or sets an SVG icon path.
	/// </summary>
	[ObservableProperty]
	private string _svgIconPath;
}
