using System.Reflection;
using JaldaTra.Application.Blocklists;
using JaldaTra.Application.Common;
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Users;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Roles;
using Xunit;

namespace JaldaTra.Tests.Application;

public class UserEditKeyRolesTests
{
	/// <summary>
	/// Records every call as "Name args" (ids by their first letter) and answers with a completed task.
	/// </summary>
	public class Recorder : DispatchProxy
	{
		public List<string> Calls = [];

		protected override object? Invoke(MethodInfo? method, object?[]? args)
		{
			Calls.Add(string.Join(" ", args!.Select(Describe).Prepend(method!.Name)));
			var type = method.ReturnType;
			return type == typeof(Task) ? Task.CompletedTask
				: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>)
					? typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GetGenericArguments()[0]).Invoke(null, [null])
					: null;
		}

		private static string? Describe(object? arg) => arg switch
		{
			Guid id => id.ToString()[..1],
			IEnumerable<Guid> ids => string.Concat(ids.Select(id => id.ToString()[..1])),
			_ => arg?.ToString()
		};
	}

	private static Guid Id(char c) => Guid.Parse($"{c}0000000-0000-0000-0000-000000000000");

	private static InvitationContext State(string keyRoles, string userRoles)
	{
		var buckets = new RecordBuckets();
		buckets.SetBackups(userRoles.Select(c => new GroupKey(Id(c), Id(c), c.ToString(), null, null, false, true, RoleType.Basic, null, true)).ToList());
		var key = new BlocklistKey(Id('f'), new BlocklistGroup(Id('d'), "D"), string.Empty, KeyProgramActionType.None, KeyProgrammingState.Programmed,
			keyRoles.Select(c => new RoleAssignment(Id(c), c.ToString(), RoleType.Basic)).ToList(), KeyType.KeyFob);
		var profile = new UserProfile(Id('e'), "N", "R", "", "", "", "", null!, "", "", null);
		return new InvitationContext(profile, buckets, null!, [key], [], RegistrationInvitationMethod.DoNotSend);
	}

	/// <summary>
	/// An edited key gains the roles added to it and loses the ones taken off, except roles the user
	/// no longer holds at all, which are not removed from the key one by one.
	/// </summary>
	[Theory]
	[InlineData("abc", new[] { "ModifyKeyRoles f c Remove", "ModifyKeyRoles f a Add" })]
	[InlineData("ab", new[] { "ModifyKeyRoles f a Add" })]
	public async Task EditedKeyGetsAddedRolesAndLosesRemovedOnesTheUserKeeps(string editedUserRoles, string[] expected)
	{
		var keys = DispatchProxy.Create<IKeysProvider, Recorder>();
		var provider = new AccessFilteredProvider(DispatchProxy.Create<IUsersProvider, Recorder>(), DispatchProxy.Create<IRolesProvider, Recorder>(), keys,
			new FobChangeCalculator(), DispatchProxy.Create<ILockManager, Recorder>(), DispatchProxy.Create<IResourceStore, Recorder>());

		await provider.SaveKeyChangesAsync(State("ab", editedUserRoles), State("bc", "abc"));

		Assert.Equal(expected, ((Recorder)(object)keys).Calls);
	}
	/// <summary>
	/// A key not yet programmed that the edit moves to another blocklist gets the new blocklist.
	/// </summary>
	[Fact]
	public async Task UnprogrammedKeyMovedToAnotherBlocklistGetsTheNewOne()
	{
		InvitationContext Edit(char blocklist) => new(new UserProfile(Id('e'), "N", "R", "", "", "", "", null!, "", "", null), new RecordBuckets(), null!,
			[new BlocklistKey(Id('f'), new BlocklistGroup(Id(blocklist), blocklist.ToString()), string.Empty, KeyProgramActionType.None, KeyProgrammingState.Draft, [], KeyType.KeyFob)],
			[], RegistrationInvitationMethod.DoNotSend);
		var keys = DispatchProxy.Create<IKeysProvider, Recorder>();
		var provider = new AccessFilteredProvider(DispatchProxy.Create<IUsersProvider, Recorder>(), DispatchProxy.Create<IRolesProvider, Recorder>(), keys,
			new FobChangeCalculator(), DispatchProxy.Create<ILockManager, Recorder>(), DispatchProxy.Create<IResourceStore, Recorder>());

		await provider.SaveKeyChangesAsync(Edit('a'), Edit('d'));

		Assert.Equal(["UpdateKeyFobBlocklist f a"], ((Recorder)(object)keys).Calls);
	}
	/// <summary>
	/// An edited user's basic information goes to the backend with each field in its own place,
	/// from the profile as the user pages build it (title, first name, last name, email, info 1,
	/// info 2, language, phone, company).
	/// </summary>
	[Fact]
	public async Task EditedBasicInformationIsSavedFieldByField()
	{
		InvitationContext Edit(string firstName) => new(new UserProfile(Id('e'), "Dr", firstName, "Lee", "ann@x.dk", "i1", "i2", new Language("da", "Dansk"), "+4512", "Acme", null),
			new RecordBuckets(), null!, [], [], RegistrationInvitationMethod.DoNotSend);
		var users = DispatchProxy.Create<IUsersProvider, Recorder>();
		var provider = new AccessFilteredProvider(users, DispatchProxy.Create<IRolesProvider, Recorder>(), DispatchProxy.Create<IKeysProvider, Recorder>(),
			new FobChangeCalculator(), DispatchProxy.Create<ILockManager, Recorder>(), DispatchProxy.Create<IResourceStore, Recorder>());

		provider.FindMatches(Edit("Ann"), Edit("Anne"));
		var plan = provider.Resolve(Edit("Ann"), Edit("Anne"));
		while (plan.IsLoaded)
		{
			await plan.ResolveItems(plan.GetItemCollection());
		}

		Assert.Equal(["UpdateUser e Ann Lee ann@x.dk +4512 da Acme Dr  i1 i2"], ((Recorder)(object)users).Calls);
	}
}
