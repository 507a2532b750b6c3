using JaldaTra.Shared.Premises;
using JaldaTra.Application;

/// <summary>
/// Builds formatted messages describing changes between sets of entities.
/// </summary>
internal class LocationMessageBuilder : IConflictResolver
{
    /// <summary>
    /// Adds a unified description of the entities that are added, removed or kept to a message.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    /// <param name="message">Details message builder.</param>
    /// <param name="addedEntities">The entities that are added.</param>
    /// <param name="removedEntities">The entities that are removed.</param>
    /// <param name="currentEntities">The entities present before the change.</param>
    /// <param name="actualAction">Singular term.</param>
    /// <param name="mismatchAction">Plural term.</param>
    /// <param name="i18nDisplay">Converter to be able to extract additional data from each entity independently of type.</param>
    public void ResolveConflicts<T>(
        TextBlock message,
        IEnumerable<T> addedEntities,
        IEnumerable<T> removedEntities,
        IEnumerable<T> currentEntities,
        string actualAction,
        string mismatchAction,
        Func<T, string> i18nDisplay)
    {
        var addedList = addedEntities.ToList();
        var removedList = removedEntities.ToList();
        var currentList = currentEntities.ToList();
        // Except uses default equality and returns distinct items. Duplicates in the current set
        // therefore appear once here, while currentList.Count still counts each of them.
        var keptList = currentList.Except(removedList).ToList();

        // This is the total after the change. For example, 3 current, 1 removed and 2 added give 2
        // kept and a count of 4, shown against 3 before.
        var count = keptList.Count + addedList.Count;
        // When fewer than two entities are involved in all, the short form is used: a singular
        // heading and at most one added or removed entity.
        if (count + removedList.Count < 2)
        {
            var group = message.AddTextItem(actualAction, null, null, true, false, false);

            if (addedList.Count > 0)
            {
                group.AddStyledRun(StyledTextFactory.CreateUnderlined(i18nDisplay(addedList.First())));
            }

            if (removedList.Count > 0)
            {
                group.AddStyledRun(StyledTextFactory.CreateStrikethrough(i18nDisplay(removedList.First())));
            }
        }
        else
        {
            var group = message.AddTextItem(mismatchAction, null, null, true, false, false);
            // The after-change total is passed first and the before-change count second.
            group.AddLabeledText(
                Term(count, actualAction, mismatchAction),
                Term(currentList.Count, actualAction, mismatchAction),
                null);

            // Kept, added and removed entities are listed in that order, styled medium, underlined
            // and struck through.
            foreach (var entity in keptList)
            {
                group.AddTextItem(string.Empty, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateMedium(i18nDisplay(entity)));
            }

            foreach (var entity in addedList)
            {
                group.AddTextItem(string.Empty, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateUnderlined(i18nDisplay(entity)));
            }

            foreach (var entity in removedList)
            {
                group.AddTextItem(string.Empty, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateStrikethrough(i18nDisplay(entity)));
            }
        }
    }

    /// <summary>
    /// Creates a pluralized label by concatenating the quantity with the singular or plural term.
    /// </summary>
    /// <param name="quantity">The number of entities.</param>
    /// <param name="actualAction">Singular term.</param>
    /// <param name="mismatchAction">Plural term.</param>
    /// <returns>A string like "3 premises".</returns>
    private static string Term(int quantity, string actualAction, string mismatchAction)
    {
        // Zero also takes the singular term: 0 and 1 give the singular, 2 and more the plural,
        // both lowercased.
        return $"{quantity} {(quantity <= 1 ? actualAction.ToLower() : mismatchAction.ToLower())}";
    }
}
