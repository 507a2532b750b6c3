/*
 * Converts between icon enum values and pack URI strings for SVG resources, and builds one button
 * view model per premise icon. Paths built here embed the icon's name, so FullSvgPathToPremiseIcon
 * can recover the icon by searching the path for that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbeNia.wpf.IxneZo.Common.Controls;
using JaldaTra.Shared;
using JaldaTra.Shared.Premises;

namespace dalbeNia.wpf.IxneZo.Premises.Mappers;

public static class IconMappers
{
	private const string DefaultIconPath = "pack://application:,,,/dalbeNia.wpf;component/Resources/IxneZo/Icons/";

	public static PremiseIcon FullSvgPathToPremiseIcon(string fullSvgPath)
	{
		PremiseIcon currentIcon = default;
		PremiseIcon icon = default;
		// Returns the first value, in declaration order, whose name appears anywhere in the path,
		// ignoring case; throws ArgumentException if no name matches.
		foreach (PremiseIcon value in Enum.GetValues(typeof(PremiseIcon)).Cast<PremiseIcon>())
		{
			currentIcon = value;
			if (fullSvgPath.ToLower().Contains(currentIcon.ToString().ToLower()))
			{
				icon = currentIcon;
				return icon;
			}
		}
		throw new ArgumentException(fullSvgPath + " could not be translated to any known PremiseIcon. Fix it now!");
	}

	public static string GeneralIconToFullSvgPath(GeneralIcon generalIcon)
	{
		return generalIcon switch
		{
			GeneralIcon.InfoFilled => "pack://application:,,,/dalbeNia.wpf;component/Resources/IxneZo/Icons/info filled.svg", 
			GeneralIcon.Warning => "pack://application:,,,/dalbeNia.wpf;component/Resources/IxneZo/Icons/warning.svg", 
			_ => throw new ArgumentOutOfRangeException("generalIcon", generalIcon, null), 
		};
	}

	public static List<IconButtonViewModel> GetIconButtons(PremiseIcon preselected)
	{
		return (from icon in Enum.GetValues(typeof(PremiseIcon)).Cast<PremiseIcon>()
			select new IconButtonViewModel(PremiseIconToFullSvgPath(icon), icon, icon == preselected)).ToList();
	}

	public static string PremiseIconToFullSvgPath(this PremiseIcon premiseIcon)
	{
		return premiseIcon switch
		{
			>= PremiseIcon.Region and <= PremiseIcon.School => $"{DefaultIconPath}PremiseTypes/{premiseIcon}.svg", 
			PremiseIcon.Unknown => $"{DefaultIconPath}PremiseTypes/{premiseIcon}.svg", 
			_ => "pack://application:,,,/dalbeNia.wpf;component/Resources/IxneZo/Icons/PremiseTypes/Unknown.svg", 
		};
	}
}
