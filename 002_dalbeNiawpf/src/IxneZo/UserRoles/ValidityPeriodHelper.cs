/*
 * Validates a user's validity periods and attaches error messages to the period view models for
 * display. CheckValidityPeriodConflicts compares one edited period against every other period that
 * has not ended. On the first conflict it marks both periods and returns false.
 * CheckValidityPeriodsEndDatesAndOverlapping re-checks each unended period on its own: it clears
 * the period's errors, then adds errors chosen from the validator's result. Both methods pass the
 * date rules to the injected IValidityPeriodValidator and skip periods flagged IsEnded.
 */
using JaldaTra.Domain.Users.Validations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using dalbeNia.wpf.IxneZo.Users;

namespace dalbeNia.wpf.IxneZo.UserRoles {

    public class ValidityPeriodHelper: IValidityPeriodHelper {
        private readonly IValidityPeriodValidator _validityPeriodValidator;

        public ValidityPeriodHelper(IValidityPeriodValidator validityPeriodValidator) {
            _validityPeriodValidator = validityPeriodValidator;
        }

        /// <summary>
        /// Compares start moments only. If either start cannot be built from its date and time, the
        /// result is false, so callers take their "not before" branch.
        /// </summary>
        private static bool IsBefore(Users.ValidityPeriodViewModel period1, Users.ValidityPeriodViewModel period2) {
            DateTime? dateTime = ValidityPeriodValidator.ConstructValidationDate(period1.ValidFromDate, period1.ValidFromTime);
            DateTime? dateTime2 = ValidityPeriodValidator.ConstructValidationDate(period2.ValidFromDate, period2.ValidFromTime);
            if (!dateTime.HasValue || !dateTime2.HasValue)
                return false;

            // For example, on the same date, period1 from 08:00 and period2 from 10:00 gives true.
            return dateTime < dateTime2;
        }

        public bool CheckValidityPeriodConflicts(Users.ValidityPeriodViewModel sender, string propertyName, IEnumerable<Users.ValidityPeriodViewModel> validityPeriods) {
            // A null sender, or one that already has errors, counts as conflict-free, and its
            // existing errors are left untouched.
            if (sender is null)
                return true;
            if (sender.HasErrors)
                return true;

            // The filter is lazy, so it runs against the collection as it is when enumeration
            // starts.
            IEnumerable<Users.ValidityPeriodViewModel> validList = validityPeriods.Where((Users.ValidityPeriodViewModel period) => !period.IsEnded);
            using IEnumerator<Users.ValidityPeriodViewModel> enumerator = validList.GetEnumerator();
            while (enumerator.MoveNext()) {
                Users.ValidityPeriodViewModel current = enumerator.Current;
                // Equals skips the sender itself when it is part of the list.
                if (sender.Equals(current))
                    continue;

                if (_validityPeriodValidator.IsConflictingPeriods(sender.ValidFromDate, sender.ValidFromTime, sender.ValidToDate, sender.ValidToTime, current.ValidFromDate, current.ValidFromTime, current.ValidToDate, current.ValidToTime)) {
                    // Earlier errors on both periods are cleared, so only the conflict message
                    // remains on each.
                    sender.ClearAllErrors();
                    current.ClearAllErrors();
                    // If the sender starts first, the error goes on current's start time;
                    // otherwise it goes on current's end time, and that includes the case where a
                    // start cannot be built.
                    if (IsBefore(sender, current))
                        current.AddError("ValidFromTime", UsersStrings.ConflictiongPeriods);
                    else
                        current.AddError("ValidToTime", UsersStrings.ConflictiongPeriods);

                    // The sender's error goes on the property the caller names in propertyName,
                    // usually the field being edited.
                    sender.AddError(propertyName, UsersStrings.ConflictiongPeriods);
                    // Stops at the first conflict, so any further conflicting periods are not
                    // marked in this pass.
                    return false;
                }
            }

            return true;
        }

        public void CheckValidityPeriodsEndDatesAndOverlapping(Users.ValidityPeriodViewModel sender, IEnumerable<Users.ValidityPeriodViewModel> validityPeriods) {
            // A null sender makes this a no-op; past this check every unended period is checked,
            // not just the sender.
            if (sender is null)
                return;

            IEnumerable<Users.ValidityPeriodViewModel> validList = validityPeriods.Where((Users.ValidityPeriodViewModel period) => !period.IsEnded);
            using IEnumerator<Users.ValidityPeriodViewModel> enumerator = validList.GetEnumerator();
            while (enumerator.MoveNext()) {
                Users.ValidityPeriodViewModel current = enumerator.Current;
                // Errors are cleared before validating, so conflict errors set earlier by
                // CheckValidityPeriodConflicts on an unended period are removed here.
                current.ClearAllErrors();
                JaldaTra.Shared.Users.ValidityPeriodValidationResult validityCheck = _validityPeriodValidator.Validate(current.ActualFromDateTime, current.ActualFromDateTime, current.ActualToDateTime, current.ActualToDateTime, current.CurrentDateTime);
                // Only the results listed below add errors; any other result leaves the period
                // with no errors after the clear above.
                switch (validityCheck) {
                    case JaldaTra.Shared.Users.ValidityPeriodValidationResult.PastDate:
                        current.AddError(nameof(current.ValidFromDate), UsersStrings.DateInThePast);
                        break;

                    case JaldaTra.Shared.Users.ValidityPeriodValidationResult.PastEndTime:
                        current.AddError(nameof(current.ValidToTime), UsersStrings.TimeInThePast);
                        break;

                    case JaldaTra.Shared.Users.ValidityPeriodValidationResult.PastTime:
                        current.AddError(nameof(current.ValidFromTime), UsersStrings.TimeInThePast);
                        break;

                    case JaldaTra.Shared.Users.ValidityPeriodValidationResult.PastEndDate:
                        current.AddError(nameof(current.ValidToDate), UsersStrings.DateInThePast);
                        break;

                    // Overlap results mark both bounds of the affected pair, so both fields show
                    // the message.
                    case JaldaTra.Shared.Users.ValidityPeriodValidationResult.OverlappingTimes:
                        current.AddError(nameof(current.ValidFromTime), UsersStrings.OverlappingTimes);
                        current.AddError(nameof(current.ValidToTime), UsersStrings.OverlappingTimes);
                        break;

                    case JaldaTra.Shared.Users.ValidityPeriodValidationResult.OverlappingDates:
                        current.AddError(nameof(current.ValidFromDate), UsersStrings.OverlappingDates);
                        current.AddError(nameof(current.ValidToDate), UsersStrings.OverlappingDates);
                        break;
                }
            }
        }
    }
}
