/*
 * Parses a hex-encoded data string from fixed character offsets and raises the event that matches
 * the given InvoiceField. Most cases do nothing unless a handler is attached, but the Field54 and
 * Field55 cases always update the codec before notifying anyone. The fields isBusy2, statusFlags
 * and the other status values carry over between calls. isBusy2 is set by Field18 or by a Field49
 * stage below 6, and while it is set the Field40–42 and Field47 notifications are skipped. Numbers
 * are read with Convert.ToInt32 base 16, so in the unguarded cases short or non-hex data throws
 * out of this method.
 */
using System;
using System.Text;
using System.Threading;

public partial class EventHub : EventSourceBase, IDisposable
{
	internal void DispatchCommand(InvoiceField field, string data)
	{
		// The default field skips all parsing and hands the raw data to StateChanged.
		if (field == default(InvoiceField))
		{
			if (StateChanged != null)
			{
				StateChanged(data);
			}
			return;
		}

		switch (field)
		{
			case InvoiceField.Field18:
				// Each value is read only when the string reaches it, so shorter data keeps the
				// previous message's values. For example, 40 characters updates disposeFlag,
				// errorCount and statusFlags but not deviceTag; errorCode is the exception and
				// drops to 0 below 52 characters.
				if (data.Length >= 26)
				{
					disposeFlag = Convert.ToInt32(data.Substring(22, 4), 16);
				}
				if (data.Length >= 28)
				{
					errorCount = Convert.ToInt32(data.Substring(26, 2), 16);
				}
				if (data.Length >= 36)
				{
					statusFlags = Convert.ToInt32(data.Substring(28, 8), 16);
				}
				if (data.Length >= 44)
				{
					deviceTag = data.Substring(36, 8);
				}
				if (data.Length >= 52)
				{
					errorCode = Convert.ToInt32(data.Substring(44, 8), 16);
				}
				else
				{
					errorCode = 0;
				}

				// isBusy2 follows bit 0 of statusFlags only upward: this case never clears it, so
				// it stays set until a Field49 stage 6 arrives.
				isBusy = (statusFlags & 1) == 1;
				if (isBusy)
				{
					isBusy2 = true;
				}

				if (Completed != null)
				{
					Completed(deviceId, deviceTag, errorCode, disposeFlag, isBusy, errorCount.ToString(), statusFlags.ToString());
				}
				if (ErrorRaised != null)
				{
					ErrorRaised(deviceId, disposeFlag.ToString(), errorCode.ToString(), false, "0", 0);
				}

				// When handshake is enabled, no follow-up request is sent. Otherwise the channel
				// is reset while isBusy2 is set, or status is read again.
				if (IsHandshakeEnabled())
				{
					break;
				}

				if (isBusy2)
				{
					ResetChannel(false, "00");
				}
				else
				{
					ReadStatus();
				}

				break;

			case InvoiceField.Field30:

				if (failed != null)
				{
					failed(data);
				}

				break;

			case InvoiceField.Field40:

				if (changed != null && !isBusy2)
				{
					changed(GetDeviceState().Value);
				}

				break;

			case InvoiceField.Field41:

				if (ConnectionState != null && !isBusy2)
				{
					ConnectionState(GetDeviceState().Value);
				}

				break;

			case InvoiceField.Field42:

				if (onPageError != null && !isBusy2)
				{
					onPageError(GetDeviceState().Value);
				}

				break;

			case InvoiceField.Field44:

				if (onNumber != null)
				{
					onNumber(Convert.ToInt32(data, 16));
				}

				break;

			case InvoiceField.Field45:

				if (faulted != null)
				{
					// The fault id comes from hex characters 74–81 and the code from 28–29, so
					// data needs at least 82 characters.
					int faultId = Convert.ToInt32(data.Substring(74, 8), 16);
					int faultCode = Convert.ToInt32(data.Substring(28, 2), 16);
					faulted(faultId, faultCode, data);
				}

				break;

			case InvoiceField.Field46:
				if (finished == null)
				{
					break;
				}

				int finishedId = Convert.ToInt32(data.Substring(0, 8), 16);
				Convert.ToInt32(data.Substring(8, 8), 16);

				data = data.ToLower();
				string finishedName = data.Substring(18);

				// Walks back two characters at a time from the end and truncates at each "ff"
				// pair, so the earliest pair checked wins; position 0 is never checked. Example:
				// "414243ff" truncates at 6 to "414243", which is three bytes.
				int finishedPos = finishedName.Length - 2;
				while (finishedPos > 1)
				{
					if (finishedName[finishedPos] == 'f' && finishedName[finishedPos + 1] == 'f')
					{
						finishedName = finishedName.Substring(0, finishedPos);
					}

					finishedPos -= 2;
				}

				// Decodes only as many bytes as the trimmed hex holds, half its length.
				finishedName = Encoding.ASCII.GetString(HexCodec.HexToBytes(finishedName), 0, finishedName.Length / 2);

				finished(finishedName, finishedId);

				break;

			case InvoiceField.Field47:
				if (isBusy2)
				{
					break;
				}

				bool oldBit0, oldBit1, newBit0, newBit1, oldFlag0, oldFlag1, newFlag0, newFlag1;
				ValueErrorScope<bool> bitResult;
				int entryId;

				// A failed check leaves the flag false, so an error compares as false before or
				// after the rename.
				oldBit0 = oldBit1 = newBit0 = newBit1 = oldFlag0 = oldFlag1 = newFlag0 = newFlag1 = false;
				bitResult = new ValueErrorScope<bool>();

				entryId = Convert.ToInt32(data.Substring(0, 8), 16);

				bitResult = codec.CheckPrimaryItem(entryId, 0);
				if (!bitResult.HasError())
				{
					oldBit0 = bitResult.Value;
				}

				bitResult = codec.CheckPrimaryItem(entryId, 1);
				if (!bitResult.HasError())
				{
					oldBit1 = bitResult.Value;
				}

				bitResult = codec.CheckSecondaryItem(entryId, 0);
				if (!bitResult.HasError())
				{
					oldFlag0 = bitResult.Value;
				}

				bitResult = codec.CheckSecondaryItem(entryId, 1);
				if (!bitResult.HasError())
				{
					oldFlag1 = bitResult.Value;
				}

				// The four flags are sampled before and after RenameItem so that only bits whose
				// value changed raise events.
				codec.RenameItem(data.Substring(8, 8), entryId);

				bitResult = codec.CheckPrimaryItem(entryId, 0);
				if (!bitResult.HasError())
				{
					newBit0 = bitResult.Value;
				}

				bitResult = codec.CheckPrimaryItem(entryId, 1);
				if (!bitResult.HasError())
				{
					newBit1 = bitResult.Value;
				}

				bitResult = codec.CheckSecondaryItem(entryId, 0);
				if (!bitResult.HasError())
				{
					newFlag0 = bitResult.Value;
				}

				bitResult = codec.CheckSecondaryItem(entryId, 1);
				if (!bitResult.HasError())
				{
					newFlag1 = bitResult.Value;
				}

				// Each of bits 0 and 1 raises its own event, and ValueChanging and MessageReceived
				// are checked independently.
				if (ValueChanging != null)
				{
					if (oldBit0 != newBit0)
					{
						ValueChanging(entryId, 0);
					}
					if (oldBit1 != newBit1)
					{
						ValueChanging(entryId, 1);
					}
				}

				if (MessageReceived != null)
				{
					if (oldFlag0 != newFlag0)
					{
						MessageReceived(entryId, 0);
					}
					if (oldFlag1 != newFlag1)
					{
						MessageReceived(entryId, 1);
					}
				}

				break;

			case InvoiceField.Field48:

				if (loadingHandlers != null)
				{
					int loadingId = Convert.ToInt32(data.Substring(0, 8), 16);
					int loadingKind = Convert.ToInt32(data.Substring(8, 2), 16);
					string loadingText = data.Substring(10);
					loadingHandlers(loadingId, loadingKind, loadingText);
				}

				break;

			case InvoiceField.Field49:
				if (completed == null)
				{
					break;
				}

				int stage = Convert.ToInt32(data.Substring(0, 2), 16);
				string stageText = data.Substring(2);

				// Because of the early break above, isBusy2 changes here only when a completed
				// handler is attached.
				if (stage < 6)
				{
					isBusy2 = true;
				}
				else if (stage == 6)
				{
					isBusy2 = false;
				}

				completed(stage, stageText);

				// Blocks the dispatching thread for five seconds after the callback, then reads
				// status.
				if (stage == 6)
				{
					Thread.Sleep(5000);
					ReadStatus();
				}

				break;

			case InvoiceField.Field50:

				if (loadedHandlers != null)
				{
					int loadedKind = Convert.ToInt32(data.Substring(0, 2), 16);
					int loadedCount = Convert.ToInt32(data.Substring(2, 4), 16);
					loadedHandlers(loadedKind, loadedCount);
				}

				break;

			case InvoiceField.Field51:
				if (loading == null)
				{
					break;
				}

				int tagId = Convert.ToInt32(data.Substring(0, 8), 16);
				int tagNumber = Convert.ToInt32(data.Substring(8, 8), 16);
				// Decodes the tag name with the same trim-and-decode steps as Field46, with the
				// count taken from the codec for tagId.
				int tagCount = codec.CountTagsByName(tagId);

				data = data.ToLower();
				string tagName = data.Substring(18);

				int tagPos = tagName.Length - 2;
				while (tagPos > 1)
				{
					if (tagName[tagPos] == 'f' && tagName[tagPos + 1] == 'f')
					{
						tagName = tagName.Substring(0, tagPos);
					}

					tagPos -= 2;
				}

				tagName = Encoding.ASCII.GetString(HexCodec.HexToBytes(tagName), 0, tagName.Length / 2);

				loading(tagNumber.ToString(), tagName, tagCount);

				break;

			case InvoiceField.Field52:
				if (onFileName == null)
				{
					break;
				}

				// The size is the first six hex digits. The name, from character 8 on, is only
				// lowercased, not hex-decoded.
				int fileSize = Convert.ToInt32(data.Substring(0, 6), 16);
				data = data.ToLower();
				string fileName = data.Substring(8);

				onFileName(fileName, fileSize);

				break;

			case InvoiceField.Field53:

				if (onRawData != null)
				{
					onRawData(data);
				}

				break;

			case InvoiceField.Field54:

				// Arguments come from hex characters 2–9, 12–19 and 10–11, plus whether the byte
				// at 20–21 has the 4 bit set; the codec updates even with no deleted handler.
				codec.FindExact(Convert.ToInt32(data.Substring(2, 8), 16), Convert.ToInt32(data.Substring(12, 8), 16), Convert.ToInt32(data.Substring(10, 2), 16), (Convert.ToInt32(data.Substring(20, 2), 16) & 4) == 4);

				if (deleted != null)
				{
					deleted(data);
				}

				break;

			case InvoiceField.Field55:

				// Only the id at characters 2–9 is used, with -1, -1 and false for the rest.
				codec.FindExact(Convert.ToInt32(data.Substring(2, 8), 16), -1, -1, false);

				if (onSimple != null)
				{
					onSimple(data);
				}

				break;

			default:

				break;
		}
	}
}
