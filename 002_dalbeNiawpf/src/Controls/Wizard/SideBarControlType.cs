/*
 * Two sidebar control kinds with explicit values 1 and 2, so the default value 0 matches neither.
 */
namespace dalbeNia.wpf.Controls.Wizard;

public enum SideBarControlType
{
    KebabMenu = 1,
    ReOrderButtons = 2
}
