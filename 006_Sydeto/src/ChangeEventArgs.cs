/*
 * Event data pairing a SortOrder owner with an array of names, both returned through getter
 * methods.
 */
using System;

public class ChangeEventArgs : EventArgs
{
	private string[] names;

	private SortOrder owner;

	public string[] Names()
	{
		return names;
	}

	public SortOrder Owner()
	{
		return owner;
	}

	public ChangeEventArgs(SortOrder owner, string[] names)
	{
		this.owner = owner;
		this.names = names;
	}
}
