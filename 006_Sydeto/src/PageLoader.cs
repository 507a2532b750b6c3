using System.Threading;

public partial class PageLoader : EventSourceBase, System.IDisposable
{
    public DefaultErrorScope OpenSession2()
    {
        var result = new DefaultErrorScope();
        if (backend == null)
        {
            backend = new DeviceFrameArgs();
            backend.AddDataReceivedHandler(new DeviceFrameArgs.DataReceivedHandler(Dispatch));
        }
        if (backend != null)
        {
            backend.SetReady(true);
        }
        return result;
    }

    public DefaultErrorScope ResumeSession()
    {
        var result = new DefaultErrorScope();
        if (backend == null)
        {
            backend = new DeviceFrameArgs();
            backend.AddDataReceivedHandler(new DeviceFrameArgs.DataReceivedHandler(Dispatch));
        }
        if (backend != null)
        {
            backend.SetVerbose(true);
        }
        return result;
    }

    public ValueErrorScope<string> RetrieveText(string name)
    {
        var result = new ValueErrorScope<string>();
        var wasUnset = label == null;
        label = name;
        OpenSession2();
        if (backend == null)
        {
            backend = new DeviceFrameArgs();
            backend.AddDataReceivedHandler(new DeviceFrameArgs.DataReceivedHandler(Dispatch));
        }
        result = EnsureConnection(name);
        if (!result.HasError())
        {
            if (wasUnset)
            {
                Thread.Sleep(500);
            }
            label = backend.PortName2();
        }
        return result;
    }

    public ValueErrorScope<string> RetrieveTextFallback(string name)
    {
        var result = new ValueErrorScope<string>();
        var wasUnset = label == null;
        label = name;
        ResumeSession();
        if (backend == null)
        {
            backend = new DeviceFrameArgs();
            backend.AddDataReceivedHandler(new DeviceFrameArgs.DataReceivedHandler(Dispatch));
        }
        result = EnsureConnection(name);
        if (!result.HasError())
        {
            if (wasUnset)
            {
                Thread.Sleep(500);
            }
            label = backend.PortName2();
        }
        return result;
    }

    public ValueErrorScope<string> GetConfigValue(string key, string defaultValue = "")
    {
        var result = new ValueErrorScope<string>();
        var wasUnset = label == null;
        label = key;
        if (backend == null)
        {
            backend = new DeviceFrameArgs();
            backend.AddDataReceivedHandler(new DeviceFrameArgs.DataReceivedHandler(Dispatch));
        }
        result = EnsureConnection(key);
        if (!result.HasError())
        {
            if (wasUnset)
            {
                Thread.Sleep(500);
            }
            label = backend.PortName2();
        }
        return result;
    }

    /// <summary>
    /// Opens the backend on the named port, or on the first port that opens when no name is given.
    /// </summary>
    private ValueErrorScope<string> EnsureConnection(string portName)
    {
        var result = new ValueErrorScope<string>();
        var opened = backend.IsConnected || (string.IsNullOrEmpty(portName) ? PortFinder.HasAvailablePort(backend) : PortFinder.TryConnect(backend, portName));
        if (!opened)
        {
            result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
        }
        return result;
    }

    public ValueErrorScope<string> GetText(string name)
    {
        var result = new ValueErrorScope<string>();
        result = backend.SendRaw(name);
        if (result.HasError())
        {
            result.Error.Report(-1, "");
            return result;
        }
        else if (result.Value == null)
        {
            result.Error.Report(-1, "");
            return result;
        }
        else if (result.Value.Length <= 10)
        {
            return result;
        }
        else
        {
            result.Value = result.Value.Substring(6, result.Value.Length - 10);
        }
        return result;
    }

    public ValueErrorScope<string[]> GetTextList(string name)
    {
        string[] parts;
        string[] pair;
        var response = new ValueErrorScope<string>();
        var result = new ValueErrorScope<string[]>();
        response = backend.Query(name);
        if (response.HasError())
        {
            result.Error.CopyFrom(response.Error);
            return result;
        }
        else if (response.Value == null)
        {
            result.Error.Report(-1, "");
            return result;
        }
        else if (response.Value.Length <= 10)
        {
            result.Error.Report(-1, "");
            return result;
        }
        else
        {
            parts = response.Value.Substring(6, response.Value.Length - 10).Split(' ');
            if (parts.Length == 2)
            {
                result.Value = parts;
                return result;
            }
            pair = new string[2];
            if (parts[0].Length == 20)
            {
                result.Value = parts;
            }
            else if (parts[0].Length == 112)
            {
                result.Value = parts;
            }
            else if (parts[0].Length <= 102)
            {
                pair[0] = "";
                pair[1] = parts[0];
                result.Value = pair;
            }
            else
            {
                pair[0] = parts[0].Substring(0, 102);
                pair[1] = parts[0].Substring(102, parts[0].Length - 102);
                result.Value = pair;
            }
        }
        return result;
    }

    public ValueErrorScope<string> GetLocation()
    {
        return backend.GetVersion();
    }

    public ValueErrorScope<string> GetLocalName(string name)
    {
        var result = new ValueErrorScope<string>();
        result = backend.ReadRecord(name);
        if (result.HasError())
        {
            return result;
        }
        else if (result.Value == null)
        {
            result.Error.Report(-1, "");
            return result;
        }
        else if (result.Value.Length <= 10)
        {
            result.Error.Report(-1, "");
            return result;
        }
        GetMode(result.Value.Substring(6, result.Value.Length - 10));
        return result;
    }

    public void SendCommand(string command)
    {
        backend.ParseIncoming(command);
    }

    public ValueErrorScope<string> ExecuteRequest(Placement placement, SerialLink link)
    {
        var result = new ValueErrorScope<string>();
        label = placement.Index.ToString();
        if (backend == null)
        {
            backend = new DeviceFrameArgs();
            backend.AddDataReceivedHandler(new DeviceFrameArgs.DataReceivedHandler(Dispatch));
        }
        var bound = backend.Bind(placement, link);
        if (!bound)
        {
            result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
        }
        if (!result.HasError())
        {
            if (bound)
            {
                Thread.Sleep(500);
            }
            label = backend.PortName2();
        }
        return result;
    }

    public ValueErrorScope<ContentRecord> GetMode(string header)
    {
        var parser = new RecordParser();
        var result = new ValueErrorScope<ContentRecord>();
        if (header.Length == 112)
        {
            result.Value = parser.BuildShortEntry(header);
        }
        else if (header.Length == 102)
        {
            result.Value = parser.BuildEntry(header);
        }
        else
        {
            result.Error.Report(-1, "Error in Header data");
        }
        parser.Dispose();
        return result;
    }

    public ValueErrorScope<int> GetTimeout()
    {
        var result = new ValueErrorScope<int>();
        if (!backend.IsConnected)
        {
            result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
        }
        else
        {
            result.Value = backend.GetTimeout();
        }
        return result;
    }
}
