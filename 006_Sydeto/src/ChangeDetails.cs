/// <summary>
/// Two-state switch; Off is 0, so default(ChangeDetails) and unset fields read as Off.
/// </summary>
public enum ChangeDetails
{
	Off,
	On
}
