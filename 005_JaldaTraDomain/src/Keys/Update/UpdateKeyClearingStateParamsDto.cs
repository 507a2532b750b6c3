/*
 * Carries the single clearing state value to apply when updating a key.
 */
using JaldaTra.Shared.Keys;

namespace JaldaTra.Domain.Keys.Update;

public class UpdateKeyClearingStateParamsDto
{
    public KeyClearingState ClearingState { get; set; }
}
