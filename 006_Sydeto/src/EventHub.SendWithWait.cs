/*
 * Sends a command string over a serial port and waits for a matching reply, with a small retry
 * wrapper around it. SendCommandWithRetry passes the command to the optional message handler, then
 * calls SendCommand at most twice with a wait limit of 300. SendCommand holds lockObject, opens
 * the port if needed and writes the command. It then polls the deviceName and deviceLabel fields,
 * reading and clearing them. The returned scope carries either the reply text or an error code.
 */
using System;
using System.IO;
using System.Threading;

public partial class EventHub : EventSourceBase, IDisposable {
	public ValueErrorScope<string> SendCommandWithRetry(object channel, string command, int messageId) {
		if (GetMessageHandler() != null) {
			GetMessageHandler().Invoke("lähetän " + command);
		}
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		// Only codes 2596, 2598, 2607, 2614, 2615 and 2616 trigger a 100 ms sleep and a second
		// try; any other error returns at once, and after two failures the last result is
		// returned.
		for (int attempt = 0; attempt < 2; attempt++) {
			result = SendCommand(channel, command, messageId, 300);
			if (!result.HasError()) {
				return result;
			}
			if (result.Error.Code == 2596) {
				Thread.Sleep(100);
			} else if (result.Error.Code == 2598) {
				Thread.Sleep(100);
			} else if (result.Error.Code == 2607) {
				Thread.Sleep(100);
			} else if (result.Error.Code == 2614) {
				Thread.Sleep(100);
			} else if (result.Error.Code == 2615) {
				Thread.Sleep(100);
			} else if (result.Error.Code == 2616) {
				Thread.Sleep(100);
			} else {
				return result;
			}
		}
		return result;
	}

	public ValueErrorScope<string> SendCommand(object channel, string command, int messageId, int maxWait) {
		int waited = 0;
		// A channel whose runtime type is this hub's own type counts as no channel, so the
		// FobController activity checks below are skipped.
		if (channel.GetType() == GetType()) {
			channel = null;
		}
		ValueErrorScope<string> result = new ValueErrorScope<string>();
		if (command == null) {
			return result;
		}
		// Commands of 7 characters or fewer return an empty result with no error, since characters
		// 5 and 6 are taken as the command code checked against replies.
		if (command.Length <= 7) {
			return result;
		}
		string commandCode = command.Substring(5, 2);
		lock (lockObject) {
			try {
				Channel = (FobController)channel;
				if (!IsPortOpen()) {
					// A non-busy hub with an active FobController gives up with 9999 instead of
					// opening the port.
					bool active = !IsBusy && channel != null && ((FobController)channel).IsActive;
					if (active) {
						result.Error.Report(9999, "");
						return result;
					}
					OpenPort(deviceId, "");
					bool failed = !IsBusy && channel != null && (((FobController)channel).IsActive || !IsPortOpen());
					if (failed) {
						result.Error.Report(9999, "");
						return result;
					}
				}
				if (!IsPortOpen()) {
					result.Error.Report(307, ErrorText(307));
					return result;
				}
				// The loop ends only when command is set to an empty string, normally after one
				// write.
				while (command.Length > 0) {
					bool stop = !IsBusy && channel != null && (((FobController)channel).IsActive || !IsPortOpen());
					if (stop) {
						result.Error.Report(9999, "");
						return result;
					}
					stop = !IsBusy && channel != null && (((FobController)channel).IsActive || !IsPortOpen());
					if (stop) {
						result.Error.Report(9999, "");
						return result;
					}
					if (!IsPortOpen()) {
						result.Error.Report(9999, "");
						return result;
					}
					try {
						port.Write(command);
					} catch (Exception) {
						port.Close();
						result.Error.Report(9999, "");
						return result;
					}
					waited = 0;
					// A messageId of 1 or less sends without waiting for any reply.
					if (messageId > 1) {
						while (command.Length > 0) {
							bool cancelled = !IsBusy && channel != null && (((FobController)channel).IsActive || !IsPortOpen());
							if (cancelled) {
								result.Error.Report(9999, "");
								return result;
							}
							Pause(10);
							waited++;
							if (deviceName.Length > 0) {
								// Characters 14 to 21 of deviceName are read as a hex frame id; a
								// matching id or a "0d" frame type becomes the result value and
								// ends the wait.
								int frameId = Convert.ToInt32(deviceName.Substring(14, 8), 16);
								string frameType = deviceName.Substring(0, 2);
								if (frameId == messageId) {
									result.Value = deviceName;
									deviceName = "";
									command = "";
								} else if (frameType == "0d") {
									result.Value = deviceName;
									deviceName = "";
									command = "";
								}
							}
							// A label needs at least 28 characters: hex id at 14 to 21, command
							// code at 22 to 23 and hex status at 24 to 27; a label for another
							// command or id is dropped.
							if (deviceLabel.Length > 27) {
								int labelId = Convert.ToInt32(deviceLabel.Substring(14, 8), 16);
								string labelCommand = deviceLabel.Substring(22, 2);
								string status = "";
								status = deviceLabel.Substring(24, 4);
								if (commandCode.CompareTo(labelCommand) != 0) {
									deviceLabel = "";
								} else if (labelId != messageId) {
									deviceLabel = "";
								} else if (status.CompareTo("0000") == 0) {
									command = "";
								} else {
									int statusCode = Convert.ToInt32(status, 16);
									// Status 226 ends the wait without a value for command "1d";
									// otherwise it resets the counter and extends the limit to
									// 3600 pauses.
									if (statusCode != 226) {
										string message = ErrorText(statusCode);
										if (message == null || message.Length < 1) {
											message = ErrorText(-1);
										}
										command = "";
										result.Error.Report(statusCode, message);
									} else if (commandCode == "1d") {
										command = "";
										maxWait = 3600;
										deviceLabel = "";
									} else {
										waited = 0;
										maxWait = 3600;
										deviceLabel = "";
									}
								}
							}
							// waited counts Pause(10) calls, so a limit of 300 allows 300 pauses
							// before error 338.
							if (waited >= maxWait) {
								command = "";
								result.Error.Report(338, ErrorText(338));
								port.DiscardOutBuffer();
								return result;
							}
						}
						// Clearing deviceName keeps a used frame from answering a later command.
						deviceName = "";
					} else {
						command = "";
					}
				}
			} catch (IOException ex) {
				string text = ex.ToString();
				// Any exception inside the lock, I/O or otherwise, is reported as 339 with its
				// full text.
				result.Error.Report(339, text);
			} catch (Exception ex) {
				string text = ex.ToString();
				result.Error.Report(339, text);
			}
		}
		return result;
	}
}
