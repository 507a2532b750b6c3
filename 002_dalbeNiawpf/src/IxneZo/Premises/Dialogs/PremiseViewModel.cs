using dalbeNia.wpf.Common;

using JaldaTra.Application.Common;
using System;

namespace dalbeNia.wpf.IxneZo.Premises.Dialogs;

/// <summary>
/// A premise.
/// </summary>
public class PremiseViewModel : IDataEntity
{
	/// <summary>
	/// Readonly fields with no change notification make a premise fixed once built, so AutomationId
	/// always equals Name.
	/// </summary>
	private readonly string svgIconPath;
	private readonly Guid id;
	private readonly string name;

	/// <summary>
	/// Creates a new instance of <see cref="PremiseViewModel"/>.
	/// </summary>
	/// <param name="id">An id.</param>
	/// <param name="name">A name</param>
	/// <param name="svgIconPath">An SVG icon path.</param>
	public PremiseViewModel(Guid id, string name, string svgIconPath)
	{
		// Values are stored as given; null is not rejected.
		this.id = id;
		this.name = name;
		this.svgIconPath = svgIconPath;
	}

	/// <summary>
	/// Gets an SVG icon path.
	/// </summary>
	public string SvgIconPath => svgIconPath;

	/// <summary>
	/// Gets the automation id for this UI element.
	/// </summary>
	public string AutomationId => Name;

	/// <inheritdoc/>
	public Guid Id => id;

	/// <inheritdoc/>
	public string Name => name;
}
