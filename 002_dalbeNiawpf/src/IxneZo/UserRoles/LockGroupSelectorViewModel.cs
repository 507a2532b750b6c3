/*
 * Loads lock groups into a multi-item selector, sorted by name, and marks single groups as
 * selected by their id.
 */
using dalbeNia.wpf.IxneZo.Common.Controls.EditableMultiItemSelector;
using dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.UserRoles
{
	public class LockGroupSelectorViewModel
		: EditableMultiItemSelectorViewModelBase<SelectableLockGroupViewModel, object>
	{
		public void PopulateLockGroups(List<Document> groups)
		{
			foreach (SelectableLockGroupViewModel lockGroup in groups
				.OrderBy(g => g.Name)
				.Select(x => new SelectableLockGroupViewModel(x)))
			{
				AvailableItems.Add(lockGroup);
			}

			// Runs once after the loop, so the collection view is set up over the full list of
			// added items.
			SetupAvailableItemsCollectionView();
		}

		public void SetGroupSelected(Guid lockGroupId)
		{
			// Only an unselected match is taken, so an unknown id, or a repeated call for the same
			// id, returns without calling SelectItem.
			SelectableLockGroupViewModel? lockGroup = AvailableItems.FirstOrDefault(a => a.LockGroup.Id.Equals(lockGroupId) && a.IsSelected == false);
			if (lockGroup is null)
			{
				return;
			}

			lockGroup.IsSelected = true;
			SelectItem(lockGroup);
		}
	}
}
