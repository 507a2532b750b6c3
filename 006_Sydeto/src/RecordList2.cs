/*
 * A typed ArrayList of ContentRecord entries whose Copy methods each walk the list in order and
 * return a new RecordList2 holding the records that pass a test on IsFunctionKey, IsNumericCode,
 * IsEnabled, label, identifier or parsed title. The filters only add to the new list and leave
 * this one unchanged.
 */
using System;
using System.Collections;

public class RecordList2 : ArrayList
{
	/// <summary>
	/// Excluded from serialization, and the Copy methods do not carry it over to the lists they
	/// return.
	/// </summary>
	[NonSerialized]
	internal string label;

	/// <summary>
	/// Reading casts the stored object, so anything other than a ContentRecord added through the
	/// base ArrayList throws InvalidCastException here.
	/// </summary>
	public new ContentRecord this[int index]
	{
		get
		{
			return (ContentRecord)base[index];
		}
		set
		{
			base[index] = value;
		}
	}

	/// <summary>
	/// The record is not added to the list.
	/// </summary>
	public ContentRecord NewRecord()
	{
		return new ContentRecord();
	}

	public ContentRecord AddRecord(int number, string title, string description, Guid identifier, DateTime createdAt, DateTime updatedAt, bool isEnabled, string owner)
	{
		ContentRecord item = new ContentRecord(number, title, description, identifier, createdAt, updatedAt, isEnabled, owner);
		base.Add(item);
		return item;
	}

	public RecordList2 CopyValid()
	{
		RecordList2 result = new RecordList2();
		foreach (ContentRecord record in this)
		{
			// Keeps disabled records that are function keys, numeric codes or both.
			if ((record.IsFunctionKey() || record.IsNumericCode()) && !record.IsEnabled)
			{
				result.Add(record);
			}
		}
		return result;
	}

	public RecordList2 CopyFlagged()
	{
		RecordList2 result = new RecordList2();
		foreach (ContentRecord record in this)
		{
			if (record.IsEnabled)
			{
				result.Add(record);
			}
		}
		return result;
	}

	public RecordList2 CopyByFlag(bool enabled)
	{
		RecordList2 result = new RecordList2();
		foreach (ContentRecord record in this)
		{
			if (record.IsFunctionKey() && record.IsEnabled == enabled)
			{
				result.Add(record);
			}
		}
		return result;
	}

	public RecordList2 CopyWithB()
	{
		RecordList2 result = new RecordList2();
		foreach (ContentRecord record in this)
		{
			if (record.IsFunctionKey())
			{
				result.Add(record);
			}
		}
		return result;
	}

	public RecordList2 CopyByName(string name)
	{
		RecordList2 result = new RecordList2();
		foreach (ContentRecord record in this)
		{
			if (((EntityBase)record).GetLabel() == name)
			{
				result.Add(record);
			}
		}
		return result;
	}

	public RecordList2 CopyExcludingFlag(bool enabled)
	{
		RecordList2 result = new RecordList2();
		foreach (ContentRecord record in this)
		{
			// Keeps records whose IsEnabled equals the argument, as CopyByFlag does but without
			// its function-key test.
			if (record.IsEnabled == enabled)
			{
				result.Add(record);
			}
		}
		return result;
	}

	public RecordList2 CopyActiveByFlag(bool enabled)
	{
		RecordList2 result = new RecordList2();
		foreach (ContentRecord record in this)
		{
			if (record.IsNumericCode() && record.IsEnabled == enabled)
			{
				result.Add(record);
			}
		}
		return result;
	}

	public RecordList2 CopyActive()
	{
		RecordList2 result = new RecordList2();
		foreach (ContentRecord record in this)
		{
			if (record.IsNumericCode())
			{
				result.Add(record);
			}
		}
		return result;
	}

	public RecordList2 CopyByGuid(Guid identifier)
	{
		RecordList2 result = new RecordList2();
		foreach (ContentRecord record in this)
		{
			if (record.Identifier.Equals(identifier))
			{
				result.Add(record);
				// Stops at the first match, so the result holds at most one record and is empty
				// when none matches.
				break;
			}
		}
		return result;
	}

	public RecordList2 CopyParsed()
	{
		RecordList2 result = new RecordList2();
		foreach (EntityBase entity in this)
		{
			ContentRecord record = (ContentRecord)entity;
			int num;
			// Keeps disabled records that are neither function keys nor numeric codes and whose
			// title parses to 4: "4" and "04" pass, while "4.0" and a null title fail.
			if (!record.IsFunctionKey() && !record.IsNumericCode() && !record.IsEnabled && int.TryParse(entity.GetTitle(), out num) && num == 4)
			{
				result.Add(entity);
			}
		}
		return result;
	}
}
