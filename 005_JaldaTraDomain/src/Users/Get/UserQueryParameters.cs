/*
 * Builds the query-string form of a user search. ToString first rejects oversized Premises, Roles
 * or Search values with an ArgumentException. It then passes the base pagination parameters and
 * each filter that is set to a ParametersParser and returns that parser's result.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Roles;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Users;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldaTra.Domain.Users.Get;

public class UserQueryParameters : PaginationQueryParameters
{
	public string[]? UserRights { get; set; }
	/// <summary>
	/// A null value leaves the parameter out, while false is still sent.
	/// </summary>
	public bool? HasAnyUserRight { get; set; }
	public List<Guid>? Premises { get; set; }
	public List<UserState>? States { get; set; }
	public List<KeyType>? KeyTypes { get; set; }
	public List<Guid>? Roles { get; set; }

	public string[]? Allowed { get; set; }

	public string? Search { get; set; }

	public override string ToString()
	{
		// Limits are checked before any output is built, so an oversized value fails the whole
		// call instead of being cut short. A null list passes because the null-conditional
		// comparison evaluates to false.
		if(this.Premises?.Count > QueryConstants.MaximumQueryGuidListLength)
			throw new ArgumentException(string.Format(SharedStrings.TooManyItemsSelectedForQueryParameters, QueryConstants.MaximumQueryGuidListLength), nameof(Premises));

		if (this.Roles?.Count > QueryConstants.MaximumQueryGuidListLength)
			throw new ArgumentException(string.Format(SharedStrings.TooManyItemsSelectedForQueryParameters, QueryConstants.MaximumQueryGuidListLength), nameof(Roles));

		if (this.Search?.Length > GlobalConstants.MaximumLengthForFreeSearchQueryParameter)
			throw new ArgumentException(string.Format(SharedStrings.SearchTextTooLong, GlobalConstants.MaximumLengthForFreeSearchQueryParameter), nameof(Search));

		ParametersParser parser = new();
		
		// The base class's pagination parameters go in first, ahead of every filter.
		parser.AddParameter(base.ToString());

		if (this.UserRights != null && this.UserRights.Length > 0)
			parser.AddParameter("userRights", UserRights);
		
		if (this.HasAnyUserRight != null)
			parser.AddParameter("hasAnyUserRight", HasAnyUserRight.Value);

		// Empty lists are skipped just like null ones. Enum values are sent as their names via
		// ToString.
		if (this.States != null && this.States.Count > 0)
			parser.AddParameter("States", this.States.Select(s => s.ToString()).ToList());

		if (this.KeyTypes != null && this.KeyTypes.Count > 0)
			parser.AddParameter("KeyTypes", this.KeyTypes.Select(k => k.ToString()).ToList());

		if (this.Roles != null && this.Roles.Count > 0)
			parser.AddParameter("Roles", this.Roles.Select(s => s.ToString()).ToList());

		if (this.Premises != null && this.Premises.Count > 0)
			parser.AddParameter("Premises", this.Premises.Select(p => p.ToString()).ToList());

		if (this.Allowed != null && this.Allowed.Length > 0)
			parser.AddParameter("Allowed", this.Allowed);

		if (this.Search != null && this.Search.Length <= GlobalConstants.MaximumLengthForFreeSearchQueryParameter)
			parser.AddParameter("Search", this.Search);

		return parser.GetParameter();
	}
}
