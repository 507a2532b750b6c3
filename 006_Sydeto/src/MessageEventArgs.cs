/*
 * Event data carrying a heading, summary and StatusCode, which Title, Body and Source return.
 */
using System;

public class MessageEventArgs : EventArgs
{
	public StatusCode Session;

	public string Heading = "";

	protected internal string Summary = "";

	protected internal string Footer = "";

	public string Title()
	{
		return Heading;
	}

	public string Body()
	{
		return Summary;
	}

	public StatusCode Source()
	{
		return Session;
	}

	/// <summary>
	/// Leaves Heading and Summary empty and Session at its default value.
	/// </summary>
	public MessageEventArgs()
	{
	}

	public MessageEventArgs(string heading, string summary, StatusCode session)
	{
		Heading = heading;
		Summary = summary;
		Session = session;
	}
}
