/*
 * Contract for a readiness check, add/remove registration of status handlers taking
 * NoticeEventArgs, and an asynchronous load from a string that returns a Task.
 */
using System;
using System.Threading.Tasks;

public interface ClientMessage
{
	[System.Runtime.CompilerServices.SpecialName]
	bool IsReady();

	[System.Runtime.CompilerServices.SpecialName]
	void AddStatusHandler(EventHandler<NoticeEventArgs> handler);

	[System.Runtime.CompilerServices.SpecialName]
	void RemoveStatusHandler(EventHandler<NoticeEventArgs> handler);

	Task LoadAsync(string value);
}
