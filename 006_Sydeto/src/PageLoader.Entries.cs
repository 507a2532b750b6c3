using System;

public partial class PageLoader : EventSourceBase, IDisposable
{
	public ValueErrorScope<string> ReadPage(string text, ref int remaining)
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		// When not connected, this returns error 307 without sending anything, as the other device
		// calls do.
		if (!backend.IsConnected)
		{
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
			return result;
		}
		// Carriage returns are dropped so CRLF and LF text split the same way. Empty text still
		// gives one empty line to send.
		string[] lines = text.Replace("\r", "").Split('\n', StringSplitOptions.None);
		lastTicks = 0L;
		for (int index = 0; index < lines.Length; index++)
		{
			// remaining drops by one per line before sending, so after an early stop it also
			// counts the line that failed.
			remaining = remaining - 1;
			lastTicks++;
			// lastTicks counts the lines attempted in this call, starting at 1, and the callback
			// gets it as text.
			if (closing != null)
			{
				closing.Invoke(lastTicks.ToString());
			}
			// A failure other than code 210 is retried once, and a second failure ends the page. A
			// 210 failure is not retried, and the loop moves on to the next line. The returned
			// result is the one from the last line sent.
			result = backend.WriteDataBlock(lines[index]);
			if (result.HasError() && result.Error.Code != 210)
			{
				result = backend.WriteDataBlock(lines[index]);
				if (result.HasError())
				{
					return result;
				}
			}
		}
		return result;
	}

	public ValueErrorScope<string> GetEntryById(int code, Guid primary, Guid secondary, string extra)
	{
		// The code becomes six lowercase hex digits: 255 gives "0000ff". A value with more than
		// six digits keeps its leading six, so 0x1234567 gives "123456".
		return GetEntryByKey(Convert.ToString(code, 16).PadLeft(6, '0').Substring(0, 6).ToLower(), primary.ToString(), secondary.ToString(), extra);
	}

	public ValueErrorScope<string> GetEntry(int code, string primary, string secondary, string extra)
	{
		return GetEntryByKey(Convert.ToString(code, 16).PadLeft(6, '0').Substring(0, 6).ToLower(), primary, secondary, extra);
	}

	public ValueErrorScope<string> GetEntryByGuid(string key, Guid primary, Guid secondary, string extra)
	{
		return GetEntryByKey(key, primary.ToString(), secondary.ToString(), extra);
	}

	public ValueErrorScope<string> LookupEntryById(int code, Guid primary, Guid secondary, string extra)
	{
		return GetEntryByKey(Convert.ToString(code, 16).PadLeft(6, '0').Substring(0, 6).ToLower(), primary.ToString(), secondary.ToString(), extra);
	}

	public ValueErrorScope<string> LookupEntry(int code, string primary, string secondary, string extra)
	{
		return GetEntryByKey(Convert.ToString(code, 16).PadLeft(6, '0').Substring(0, 6).ToLower(), primary, secondary, extra);
	}

	public ValueErrorScope<string> LookupEntryByGuid(string key, Guid primary, Guid secondary, string extra)
	{
		return GetEntryByKey(key, primary.ToString(), secondary.ToString(), extra);
	}

	public ValueErrorScope<string> FindEntryById(int code, Guid primary, Guid secondary, string extra)
	{
		return GetEntryByKey(Convert.ToString(code, 16).PadLeft(6, '0').Substring(0, 6).ToLower(), primary.ToString(), secondary.ToString(), extra);
	}

	public ValueErrorScope<string> FindEntry(int code, string primary, string secondary, string extra)
	{
		return GetEntryByKey(Convert.ToString(code, 16).PadLeft(6, '0').Substring(0, 6).ToLower(), primary, secondary, extra);
	}

	public ValueErrorScope<string> FindEntryByGuid(string key, Guid primary, Guid secondary, string extra)
	{
		return GetEntryByKey(key, primary.ToString(), secondary.ToString(), extra);
	}

	public ValueErrorScope<string> GetModel(string value)
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		if (!backend.IsConnected)
		{
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
			return result;
		}
		result = backend.StoreItem(value);
		return result;
	}

	public ValueErrorScope<string> GetSerial(string value)
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		if (!backend.IsConnected)
		{
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
			return result;
		}
		result = backend.AcquireLock(value);
		return result;
	}

	public ValueErrorScope<string> GetVendor(string value)
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		if (!backend.IsConnected)
		{
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
			return result;
		}
		result = backend.DeleteItem(value);
		return result;
	}

	public ValueErrorScope<string> GetByPath(string value)
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		if (!backend.IsConnected)
		{
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
			return result;
		}
		result = backend.VerifyChecksum(value);
		return result;
	}

	public ValueErrorScope<CacheEntry> ReadEntry()
	{
		ValueErrorScope<CacheEntry> result = new ValueErrorScope<CacheEntry>();
		if (!backend.IsConnected)
		{
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
			return result;
		}
		// A status entry is built only when the backend reports a nonzero code; zero is reported
		// as error 344.
		if (backend.GetErrorCode() != 0)
		{
			result.Value = new CacheEntry(backend.GetErrorCode(), backend.ReadTimeout, backend.IsReady, backend.IsRunning, backend.IsValid, backend.Retries, backend.IsAcknowledged);
		}
		else
		{
			result.Error.Report(344, DeviceFrameArgs.GetErrorMessage(344));
		}
		return result;
	}

	public ValueErrorScope<string> GetAll()
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		if (!backend.IsConnected)
		{
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
			return result;
		}
		result = backend.ResetState();
		return result;
	}

	public ValueErrorScope<string> Refresh()
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		// isClosed is set while ReadUid runs, and a call arriving meanwhile returns an empty
		// result with no error.
		if (isClosed)
		{
			return result;
		}
		if (!backend.IsConnected)
		{
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
			return result;
		}
		isClosed = true;
		result = backend.ReadUid();
		isClosed = false;
		return result;
	}

	public ValueErrorScope<string> GetChecksum(string value)
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		if (!backend.IsConnected)
		{
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
			return result;
		}
		result = backend.Source.SendKeyedCommand(base.GetToken(), value);
		return result;
	}

	public ValueErrorScope<string> ResolveWithSuffix(string value, string suffix)
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		if (!backend.IsConnected)
		{
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
			return result;
		}
		result = backend.Source.SendLockCommand(base.GetToken(), value, suffix);
		return result;
	}

	public ValueErrorScope<string> GetEntryByKey(string key, string primary, string secondary, string extra)
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		string request = key;
		// Keys shorter than 16 characters are right-padded with '0'; longer keys are kept whole.
		if (request.Length != 16)
		{
			request = request.PadRight(16, '0');
		}
		// Each value is left-padded with '.' and cut to 36 characters before hex encoding. A
		// default Guid string is already 36 characters, so it passes unchanged.
		request += HexCodec.ToHexText(primary.PadLeft(36, '.').Substring(0, 36));
		request += HexCodec.ToHexText(secondary.PadLeft(36, '.').Substring(0, 36));
		request += extra;
		if (!backend.IsConnected)
		{
			result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
		}
		else
		{
			result = backend.ReadDataBlock(request);
		}
		if (result.HasError())
		{
			return result;
		}
		// GetMode runs only on a reply with no error that carries a value.
		if (result.Value != null)
		{
			GetMode(result.Value);
		}
		return result;
	}
}
