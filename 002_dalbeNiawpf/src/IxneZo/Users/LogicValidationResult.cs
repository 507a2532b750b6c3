namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// Outcome of a keys-page check: whether it passed, and the message to show when it did not.
/// UserRouteValidationHelper reads isValid.
/// </summary>
public readonly record struct LogicValidationResult(bool isValid, string errorMessage);
