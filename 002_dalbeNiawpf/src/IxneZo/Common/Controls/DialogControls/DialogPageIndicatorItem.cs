/*
 * Holds a page marker's fixed kind, which the template selector reads to choose its look.
 */
using System;

namespace dalbeNia.wpf.IxneZo.Common.Controls.DialogControls;
internal class DialogPageIndicatorItem
{
	private readonly DialogPageIndicatorItemType _type;

	public DialogPageIndicatorItem(DialogPageIndicatorItemType type)
	{
		_type = type;
	}

	public DialogPageIndicatorItemType Type => _type;
}
