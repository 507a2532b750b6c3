/*
 * View-model commands for one key fob entry. They track whether its selected roles differ from
 * cached role ids, mark deletion, clearing or unblocking, and show or hide its sections. Role
 * checks are skipped until CompleteInitialization clears _isInitializing. The SelectedRoles
 * collection-changed handler both rechecks roles and sets PageState to Updated. Dispose detaches
 * that handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class KeyFobItemContainerViewModel : ObservableValidatorBase, IDisposable
{
	public void UpdateRoles(IEnumerable<RoleWithValidityPeriod> rolesToReplace)
	{
		// The handler is detached so that Clear and each Add neither recheck roles nor set
		// PageState to Updated. One check runs at the end instead.
		SelectedRoles.CollectionChanged -= OnSelectedRolesCollectionChanged;
		SelectedRoles.Clear();
		foreach (RoleWithValidityPeriod role in rolesToReplace)
		{
			SelectedRoles.Add(role);
		}

		CheckIfRolesHaveChanged();
		SelectedRoles.CollectionChanged += OnSelectedRolesCollectionChanged;
	}
	public void CompleteInitialization()
	{
		// From here on, role checks run. Re-invoking the key-state handler applies the current
		// KeyState now that initialization is over.
		_isInitializing = false;
		OnKeyStateChanged(KeyState);
	}
	public void Dispose()
	{
		SelectedRoles.CollectionChanged -= OnSelectedRolesCollectionChanged;
	}
	private string GetTextForKeyType(string text)
	{
		if (KeyType == KeyType.PhoneKey)
		{
			// Both the original and the lowercased form of the fob wording are swapped, so text in
			// either case fits a phone key.
			return text.Replace(SharedStrings.KeyFob, SharedStrings.Key).Replace(SharedStrings.KeyFob.ToLower(), SharedStrings.Key.ToLower());
		}

		return text;
	}
	private void CheckIfRolesHaveChanged()
	{
		if (_isInitializing)
		{
			return;
		}

		// Roles with no locks count on neither side. For example, if cached ids are {1,2}, role 1
		// has locks and role 2 has none, then id 2 is missing and the entry is edited.
		IsKeyFobEdited = _cachedRoles.Except(SelectedRoles.Where(o => o.AllLocks.Count > 0).Select(r => r.Id)).Any() || SelectedRoles.Any(o =>
		{
			if (o.AllLocks.Count > 0)
			{
				return !_cachedRoles.Contains(o.Id);
			}

			return false;
		});
	}
	private void OnSelectedRolesCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		CheckIfRolesHaveChanged();
		PageState = IxneZoControlPageState.Updated;
	}
	[RelayCommand]
	private void ShowHideKeyBlockingGroupExplanation()
	{
		IsKeyBlockingGroupExplanationVisible = !IsKeyBlockingGroupExplanationVisible;
	}
	private bool IsKeyEmpty()
	{
		return KeySourceItemContainerViewModel.SelectedKeyItems.Count == 0;
	}
	[RelayCommand]
	private void ExpandLocks()
	{
		IsShowAccessExpanded = !IsShowAccessExpanded;
	}
	[RelayCommand]
	private void DeleteKeyFobControl()
	{
		IsKeyFobDeleted = true;
		// Only a phased key asks to be removed outright. Other keys stay flagged as deleted, so
		// UndoKeyFobControlDeletion can restore them.
		if (KeyState == KeyProgrammingState.Phased)
		{
			RemoveRequested?.Invoke(this, EventArgs.Empty);
		}

		IsKeyActionSelectionVisible = false;
		IsKeyContainerHeaderVisible = false;
		IsKeyContainerVisible = false;
	}
	[RelayCommand]
	private void ClearKeyFob()
	{
		IsKeyFobCleared = true;
		SelectedKeyProgramActionType = KeyProgramActionType.Clear;
		IsKeyActionSelectionVisible = false;
		IsKeyContainerHeaderVisible = false;
		IsKeyContainerVisible = false;
	}
	[RelayCommand]
	private void UnblockKeyFob()
	{
		if (SelectedKeyProgramActionType == KeyProgramActionType.Unblock)
		{
			SelectedKeyProgramActionType = KeyProgramActionType.None;
		}
		else
		{
			SelectedKeyProgramActionType = KeyProgramActionType.Unblock;
		}

		// The banner and button text follow the state just toggled, so Undo appears while an
		// unblock is pending.
		if (SelectedKeyProgramActionType == KeyProgramActionType.Unblock)
		{
			UnblockBannerText = GetTextForKeyType(UsersStrings.KeyFobIsSetToBeUnblocked);
			UnblockButtonText = SharedStrings.Undo;
			return;
		}

		UnblockBannerText = GetTextForKeyType(UsersStrings.KeyFobIsBlocked);
		UnblockButtonText = SharedStrings.Unblock;
	}
	[RelayCommand]
	private void UndoKeyFobControlDeletion()
	{
		IsKeyFobDeleted = false;
		IsKeyActionSelectionVisible = true;
		IsKeyContainerHeaderVisible = true;
		IsKeyContainerVisible = true;
	}
	[RelayCommand]
	private void UndoKeyFobClear()
	{
		IsKeyFobCleared = false;
		IsKeyActionSelectionVisible = true;
		IsKeyContainerHeaderVisible = true;
		IsKeyContainerVisible = true;
	}
}
