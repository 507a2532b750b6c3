// Stand-in for the unserved MaterialDesignThemes.Wpf package, written from its callers in this
// repository: the icon kinds that they name.
namespace MaterialDesignThemes.Wpf;

public enum PackIconKind
{
    None,
    Close,
    DotsVertical,
}
