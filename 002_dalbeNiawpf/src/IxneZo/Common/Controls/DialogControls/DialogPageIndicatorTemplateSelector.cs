/*
 * Picks the data template for each page marker from the marker's kind, returning one of the three
 * templates assigned through its properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Controls.DialogControls;
internal class DialogPageIndicatorTemplateSelector : DataTemplateSelector
{
	private DataTemplate _visitedTemplate;

	public DataTemplate VisitedTemplate
	{
		get => _visitedTemplate;
		set
		{
			_visitedTemplate = value;
		}
	}

	private DataTemplate _notVisitedTemplate;

	public DataTemplate NotVisitedTemplate
	{
		get => _notVisitedTemplate;
		set
		{
			_notVisitedTemplate = value;
		}
	}

	private DataTemplate _currentTemplate;

	public DataTemplate CurrentTemplate
	{
		get => _currentTemplate;
		set
		{
			_currentTemplate = value;
		}
	}

	public override DataTemplate SelectTemplate(object? item, DependencyObject container)
	{
		// Only indicator items inside a FrameworkElement container are mapped; anything else falls
		// back to the base selector. A template property left unset yields null for that kind, and
		// an unknown kind throws.
		if (item is DialogPageIndicatorItem barItem && container is FrameworkElement)
		{
			return barItem.Type switch
			{
				DialogPageIndicatorItemType.VisitedPage => VisitedTemplate,
				DialogPageIndicatorItemType.NotVisitedPage => NotVisitedTemplate,
				DialogPageIndicatorItemType.CurrentPage => CurrentTemplate,
				_ => throw new ArgumentOutOfRangeException()
			};
		}
		return base.SelectTemplate(item, container);
	}
}
