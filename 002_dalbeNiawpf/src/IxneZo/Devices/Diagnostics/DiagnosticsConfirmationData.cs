/*
 * Immutable record pairing a question with its confirmation text; equality compares both values.
 */
namespace dalbeNia.wpf.IxneZo.Devices.Diagnostics;

public record DiagnosticsConfirmationData(string Question, string ConfirmationText);
