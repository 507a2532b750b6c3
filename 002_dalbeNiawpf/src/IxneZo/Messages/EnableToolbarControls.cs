/*
 * Carries no data; its type is the whole signal, as with DisableToolbarControls.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

class EnableToolbarControls();
