/*
 * Merges overlapping date ranges for each Id. Records are grouped by Id and each group is sorted
 * by start; each record then either widens the last kept range it overlaps or is kept as a new
 * one. A missing start or end counts as unbounded. Groups come out in the order their Id first
 * appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class RangeMerger
{
    public static List<GroupKey> MergeOverlapping(IEnumerable<GroupKey> records)
    {
        var resultByPersonId = new List<GroupKey>();

        foreach (var personGroup in records.GroupBy(e => e.Id))
        {
            var personResult = new List<GroupKey>();
            // Null starts sort first as DateTime.MinValue, and OrderBy is stable, so equal starts
            // keep their input order.
            foreach (var record in personGroup.OrderBy(e => e.StartDate ?? DateTime.MinValue))
            {
                var lastRecord = personResult.LastOrDefault();
                if (lastRecord != null)
                {
                    var minDate1 = lastRecord.StartDate ?? DateTime.MinValue;
                    var maxDate1 = lastRecord.EndDate ?? DateTime.MaxValue;
                    var minDate2 = record.StartDate ?? DateTime.MinValue;
                    var maxDate2 = record.EndDate ?? DateTime.MaxValue;

                    // The test is inclusive, so ranges that only touch also merge, such as one
                    // ending Jan 10 and one starting Jan 10.
                    if (minDate1 <= maxDate2 && minDate2 <= maxDate1)
                    {
                        // Every record in the group shares this Id, so this finds the last kept
                        // entry.
                        var groupEvent = personResult.FindLastIndex(e => e.Id == lastRecord.Id);
                        // The merged entry keeps the earlier record's other fields and widens only
                        // its dates: Jan 1–10 with Jan 5–20 gives Jan 1–20.
                        personResult[groupEvent] = new GroupKey(
                            lastRecord.Id,
                            lastRecord.GroupId,
                            lastRecord.Title,
                            EarliestStart(record.StartDate, lastRecord.StartDate),
                            LatestEnd(record.EndDate, lastRecord.EndDate),
                            lastRecord.IsLocked,
                            lastRecord.IsDefault,
                            lastRecord.Role,
                            lastRecord.Description,
                            lastRecord.IsEnabled);
                        continue;
                    }
                }
                personResult.Add(record);
            }
            resultByPersonId.AddRange(personResult);
        }
        return resultByPersonId;
    }

    /// <summary>
    /// A null end on either side means open-ended, so the merged end stays null.
    /// </summary>
    private static DateTime? LatestEnd(DateTime? from, DateTime? to)
    {
        if (!from.HasValue || !to.HasValue)
        {
            return null;
        }
        else
        {
            return from.Value > to.Value ? from : to;
        }
    }

    /// <summary>
    /// A null start on either side means an unbounded start, so the merged start stays null.
    /// </summary>
    private static DateTime? EarliestStart(DateTime? from, DateTime? to)
    {
        if (!from.HasValue || !to.HasValue)
        {
            return null;
        }
        else
        {
            return from.Value < to.Value ? from : to;
        }
    }
}
