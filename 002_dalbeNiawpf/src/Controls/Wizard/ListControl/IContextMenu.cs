/*
 * Contract for signalling that a context menu opened for the item identified by a Guid.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.Controls.Wizard.ListControl;

public interface IContextMenu
{
    #region Methods

    void InvokeContextMenuOpened(Guid id);

    #endregion
}
