/*
 * Routes incoming text messages by ColumnKind to callbacks and events. For one kind, it reads a
 * two-character hex sub-code at offset 24 and uses it to create, fill, start or dispose a
 * secondary FobController held in Parent. ApplyFrameToParent decodes fixed-offset hex fields into
 * Parent. ContinueParentSession runs Parent's own session and starts a worker only when the result
 * is long enough. ReportStatus sends the status either to this controller's callback or to the one
 * on ParentSession. Parent, ParentSession and the handler fields are the state these methods
 * share.
 */
using System;
using Sydeto.P10if;

    public partial class FobController : EventSourceBase, IDisposable
    {
        internal void HandleMessage(ColumnKind kind, string message)
        {
            // Messages with the default kind only go to context2; when it is unset they are
            // dropped.
            if (kind == default(ColumnKind))
            {
                context2?.Invoke(message);
                return;
            }

            // Column42 messages carry a sub-code, so they are handled by HandleFobEvent rather
            // than the switch.
            if (kind == ColumnKind.Column42)
            {
                HandleFobEvent(message);
                return;
            }

            switch (kind)
            {
                case ColumnKind.Column53:
                    dataSink?.Invoke(message);
                    return;
                case ColumnKind.Column54:
                    // ExtTag controllers skip frame parsing and go straight to ReportStatus.
                    if (GetFobType() != eFobType.ExtTag)
                    {
                        // The first 24 characters are a prefix, so at least one payload character
                        // must follow it and parse. For example, a 24-character message returns
                        // without reporting anything.
                        if (message == null || message.Length <= 24 || !ParseFrame(message.Substring(24)))
                        {
                            return;
                        }
                        // An active parent session with a change handler receives the update,
                        // keyed by its serial port name, in place of ReportStatus.
                        if (ParentSession != null && ParentSession.IsActive && ParentSession.changeHandler3 != null)
                        {
                            ParentSession.changeHandler3.Invoke(ParentSession.serialPort.PortName, PortState, Level, GetFobType(), Holder, IsActive, GetVersion2(), Title, Port, SubStatusCode, retryCount);
                            return;
                        }
                    }
                    ReportStatus();
                    return;
                case ColumnKind.Column55:
                    // Identity is cleared and Parent is disposed before closedHandler runs, so the
                    // handler sees the released state.
                    DeviceId = null;
                    Code = null;
                    ReleaseParent();
                    closedHandler?.Invoke(this);
                    return;
                case ColumnKind.Column56:
                    changed?.Invoke(this, new ErrorEventArgs(message));
                    return;
                case ColumnKind.Column57:
                    stateChanged?.Invoke(this, new WarningEventArgs());
                    return;
                case ColumnKind.Column58:
                    completed?.Invoke(this, new InfoEventArgs());
                    return;
                case ColumnKind.Column59:
                    connected?.Invoke(this, new DebugEventArgs());
                    return;
                case ColumnKind.Column60:
                    disconnected?.Invoke(this, new TraceEventArgs());
                    return;
            }
        }

        private void HandleFobEvent(string message)
        {
            // Twenty-six characters are needed so the sub-code at offsets 24 and 25 can be read.
            if (message == null || message.Length < 26)
            {
                return;
            }
            // The switch compares strings and is case-sensitive, so only lowercase hex letters
            // match the cases below.
            string code = message.Substring(24, 2);
            switch (code)
            {
                case "02":
                    // ApplyFrameToParent reads up to offset 41, so it needs 42 characters.
                    if (message.Length < 42)
                    {
                        return;
                    }
                    if (Parent == null)
                    {
                        // An existing Parent is reused and refilled; otherwise a new one is
                        // created that points back to this controller.
                        Parent = new FobController(true, this, Session);
                        Parent.Logger = Logger;
                    }
                    ApplyFrameToParent(message);
                    if (message.Length > 44)
                    {
                        // The byte at offsets 42 and 43 is the label length in bytes, and each
                        // byte takes two hex characters. For example, "05" needs 10 characters
                        // from offset 44, so a message of at least 54 characters; shorter ones
                        // skip the label.
                        int labelLength = Convert.ToInt32(message.Substring(42, 2), 16);
                        if (labelLength * 2 <= message.Length - 44)
                        {
                            Parent.SetLabel(message.Substring(44, labelLength * 2));
                        }
                    }
                    ContinueParentSession();
                    return;
                case "03":
                case "05":
                    ReleaseParent();
                    loaded?.Invoke();
                    return;
                case "04":
                    if (message.Length < 42)
                    {
                        return;
                    }
                    if (Parent == null)
                    {
                        Parent = new FobController(true, this, Session);
                    }
                    ApplyFrameToParent(message);
                    ContinueParentSession();
                    return;
                case "08":
                    // DeviceId is cleared before the session runs, and the auth token is built
                    // after it.
                    context2?.Invoke("AdminFob Boot");
                    DeviceId = null;
                    ProcessFobSession();
                    BuildAuthToken();
                    return;
                case "09":
                    context2?.Invoke("External Tag arrived");
                    if (message.Length < 28)
                    {
                        return;
                    }
                    // The byte at offsets 26 and 27 gives the name length. For example, "03" needs
                    // 6 characters from offset 28, so a message of at least 34 characters.
                    int nameLength = Convert.ToInt32(message.Substring(26, 2), 16);
                    if (nameLength * 2 > message.Length - 28)
                    {
                        return;
                    }
                    if (Parent == null)
                    {
                        Parent = new FobController(true, this, Session);
                    }
                    Parent.SetLabel(message.Substring(28, nameLength * 2));
                    // Parent is set up as an external tag with fixed defaults. Its worker starts
                    // with a null payload, so in HandleMessage the ExtTag branch reports status
                    // without parsing.
                    Parent.PortState = 0;
                    Parent.Kind = eFobType.ExtTag;
                    Parent.Level = -1;
                    Parent.IsActive = true;
                    Parent.Holder = ExportStatus.Status134;
                    Parent.SetData("0000");
                    Parent.DeviceId = null;
                    Parent.SetTicket(GetTicket());
                    Parent.StartWorker(Parent, ColumnKind.Column54, null);
                    return;
                case "0a":
                    context2?.Invoke("External Tag  departed");
                    ReleaseParent();
                    loaded?.Invoke();
                    return;
                case "39":
                    stateChanged?.Invoke(this, new WarningEventArgs(message));
                    return;
                case "3a":
                    connected?.Invoke(this, new DebugEventArgs(message));
                    return;
                case "3b":
                    completed?.Invoke(this, new InfoEventArgs(message));
                    return;
                case "3c":
                    closed?.Invoke(this, new AlertEventArgs(message));
                    return;
            }
        }

        private void ApplyFrameToParent(string message)
        {
            // The offsets are: version at 34–37, port state at 24–31 (which includes the sub-code
            // characters), kind at 38–39 and tag at 40–41. All are read as hex.
            Parent.SetVersion(Convert.ToInt32(message.Substring(34, 4), 16));
            Parent.PortState = Convert.ToInt32(message.Substring(24, 8), 16);
            Parent.Kind = (eFobType)Convert.ToInt32(message.Substring(38, 2), 16);
            Parent.Level = -1;
            Parent.SetTag(message.Substring(40, 2));
            // Convert.ToInt16 reads the tag as a decimal number, and its lowest bit sets IsActive.
            // For example, "03" gives 3, which is odd, so the Parent is active.
            Parent.IsActive = (Convert.ToInt16(Parent.GetTag()) & 1) == 1;
            Parent.Holder = ExportStatus.Status0;
            Parent.SetData("0000");
            Parent.DeviceId = null;
            Parent.SetTicket(GetTicket());
        }

        private void ContinueParentSession()
        {
            var result = Parent.ProcessFobSession();
            // The worker starts only when the session has no error and returns more than 28
            // characters; otherwise Parent stays filled but idle.
            if (result.HasError() || result.Value == null || result.Value.Length <= 28)
            {
                return;
            }
            Parent.StartWorker(Parent, ColumnKind.Column54, result.Value);
        }

        private void ReleaseParent()
        {
            // Because of the null check, releasing twice does nothing the second time.
            if (Parent != null)
            {
                Parent.Dispose();
                Parent = null;
            }
        }

        private void ReportStatus()
        {
            // The controller's own callback is used only when it is connected and has no parent
            // session. Otherwise the parent session's callback gets the same values with a null
            // command name.
            if (StatusCallback != null && IsConnected2 && ParentSession == null)
            {
                StatusCallback.Invoke(CommandName, PortState, Level, GetFobType(), Holder, IsActive, GetVersion2(), Title, Port, SubStatusCode, retryCount, Width, Height, Depth, FobType, TimeoutMs, WriteCount, Description, Created, Total, ReadCount, ErrorCount, GetFlags(), GetSerial(), GetLabel(), Owner, Notes);
                return;
            }
            if (ParentSession != null && ParentSession.StatusCallback != null && ParentSession.IsConnected2)
            {
                ParentSession.StatusCallback.Invoke(null, PortState, Level, GetFobType(), Holder, IsActive, GetVersion2(), Title, Port, SubStatusCode, retryCount, Width, Height, Depth, FobType, TimeoutMs, WriteCount, Description, Created, Total, ReadCount, ErrorCount, GetFlags(), GetSerial(), GetLabel(), Owner, Notes);
            }
        }
    }
