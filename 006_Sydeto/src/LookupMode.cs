/// <summary>
/// None is 0 and so the default; casts from int can still produce unnamed values.
/// </summary>
public enum LookupMode
{
	None,
	Read,
	Write
}
