using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application.Keys;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Locks;

namespace dalbeNia.wpf.IxneZo.Users.KeyFobs;

/// <summary>
/// Interaction logic for KeyFobItemContainer.xaml
/// </summary>
internal partial class KeyFobItemContainer : UserControl
{
    /// <summary>
    /// The constructor only loads the markup; no logic of its own.
    /// </summary>
    public KeyFobItemContainer()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The view of a key the keys page adds: its view model holds a new key of the given type with
    /// a fresh id and no roles, label, blocklist group or clearing-form data, not yet programmed
    /// (Unknown) and unblocked.
    /// </summary>
    public KeyFobItemContainer(KeyType keyType) : this()
    {
        DataContext = new KeyFobItemContainerViewModel(
            new Key(Guid.NewGuid(), keyType, [], 0, string.Empty, string.Empty, KeyProgrammingState.Unknown,
                Guid.Empty, Guid.Empty, false, BlockingState.Unblocked, DeviceType.Unknown, string.Empty, Guid.Empty, null,
                false),
            ServiceLocator.GetService<IRoleRepository>(),
            ServiceLocator.GetService<IBlocklistQueries>(),
            null!,
            ServiceLocator.GetService<IMessenger>(),
            keyType);
    }
}
