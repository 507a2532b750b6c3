/*
 * Builds parenthesised lowercase hex match commands from card, serial and group values and sends
 * them through ReadResponse. Each reply becomes a true/false result, and an error is reported only
 * for codes other than 1. The file also maps numeric error codes to message texts from the
 * resource table. It answers whether authorization is pending or found, based on the options'
 * master key.
 */
using System;
using System.Resources;
using System.Threading;

public partial class DeviceFrameArgs : EventArgs
{
	public ValueErrorScope<bool> MatchPrefix(int cardNumber, string dcSerial, int securityGrp)
	{
		ValueErrorScope<bool> result = new ValueErrorScope<bool>();
		string command = dcSerial;
		// The card number becomes exactly six lowercase hex digits, so 255 gives "0000ff"; a value
		// above 0xFFFFFF keeps only its leftmost six digits.
		command += Convert.ToString(cardNumber, 16).PadLeft(6, '0').Substring(0, 6).ToLower();
		// A zero group appends nothing, so card 255 with serial "AB" ends as "(ab0000ff)".
		if (securityGrp != 0)
		{
			command += Convert.ToString(securityGrp, 16).PadLeft(2, '0').Substring(0, 2).ToLower();
		}
		// This also lowercases the caller's serial, since only the appended digits were lowered
		// before.
		command = command.ToLower();
		command += ")";
		command = "(" + command;
		ValueErrorScope<string> response = ReadResponse(command, 1, 0);
		if (response.HasError())
		{
			result.Value = false;
			// Code 1 still gives false but leaves the result's error unreported, so callers see a
			// plain no-match.
			if (response.Error.Code != 1)
			{
				result.Error.Report(response.Error.Code, response.Error.Message);
			}
		}
		else
		{
			result.Value = true;
		}
		return result;
	}

	public ValueErrorScope<bool> MatchAddress(int cardNumber, string dcSerial, int securityGrp, int cardLockSerial)
	{
		ValueErrorScope<bool> result = new ValueErrorScope<bool>();
		string command = dcSerial;
		command += Convert.ToString(cardNumber, 16).PadLeft(6, '0').Substring(0, 6).ToLower();
		// Unlike MatchPrefix, the group is always appended, even when zero, and a two-digit lock
		// serial follows it.
		command += Convert.ToString(securityGrp, 16).PadLeft(2, '0').Substring(0, 2).ToLower();
		command += Convert.ToString(cardLockSerial, 16).PadLeft(2, '0').Substring(0, 2).ToLower();
		command = command.ToLower();
		command += ")";
		command = "(" + command;
		ValueErrorScope<string> response = ReadResponse(command, 1, 0);
		if (response.HasError())
		{
			result.Value = false;
			if (response.Error.Code != 1)
			{
				result.Error.Report(response.Error.Code, response.Error.Message);
			}
		}
		else
		{
			result.Value = true;
		}
		return result;
	}

	public ValueErrorScope<bool> MatchDefault()
	{
		ValueErrorScope<bool> result = new ValueErrorScope<bool>();
		string command = "(8e000000)";
		ValueErrorScope<string> response = ReadResponse(command, 1, 0);
		if (response.HasError())
		{
			result.Value = false;
			if (response.Error.Code != 1)
			{
				result.Error.Report(response.Error.Code, response.Error.Message);
			}
		}
		else
		{
			result.Value = true;
		}
		return result;
	}

	private void Pause(int milliseconds)
	{
		Thread.Sleep(milliseconds);
	}

	public static string GetErrorMessage(int code)
	{
		string message;
		try
		{
			// A missing resource or any other failure during the lookup yields null instead of
			// throwing.
			string key = string.Format("virhe{0}", code);
			message = Sydeto.P10if.Properties.Resources.ResourceManager.GetString(key);
		}
		catch (MissingManifestResourceException ex)
		{
			_ = ex.Message;
			message = null;
		}
		catch (Exception ex2)
		{
			ex2.ToString();
			message = null;
		}
		return message;
	}

	public static ValueErrorScope<string> GetErrorResult(int code)
	{
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		string message = GetErrorMessage(code);
		// When both lookups return null, the result holds an empty string rather than null, and no
		// error is reported.
		if (message == null)
		{
			message = GetErrorMessage(code);
			if (message == null)
			{
				result.Value = "";
				return result;
			}
		}
		result.Value = message;
		return result;
	}

	public bool IsPending()
	{
		// With an empty master key, neither IsPending nor IsFound is true; otherwise they are
		// exact opposites of IsAuthorized.
		if (Options.MasterKey != "")
		{
			return !Options.IsAuthorized;
		}
		return false;
	}

	public bool IsFound()
	{
		if (Options.MasterKey != "")
		{
			return Options.IsAuthorized;
		}
		return false;
	}

	internal bool HasSource()
	{
		return Source.CurrentPage != "";
	}

	public delegate void DataReceivedHandler(object sender, MessageEventArgs e);
}
