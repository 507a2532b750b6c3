/*
 * Partial class that connects an EventHub to a serial port and returns each result as a
 * ValueErrorScope. Most query methods only report error -1 "Not supported". OpenPort configures
 * and opens the shared port field, then calls CheckReady, which opens through the OpenPort
 * overload without parameters and turns on polling. If the port cannot be opened while isStopping
 * is set, or OpenPort throws, it starts a worker and turns polling off instead. CloseConnection
 * and Disconnect close the port and stop polling, and FormatTimestamp lays out a hex record as
 * fixed-width columns.
 */
using System;
using System.Text;
using System.IO.Ports;

public partial class EventHub:EventSourceBase,IDisposable
{
 /// <summary>
 /// Returns an empty value with error -1 "Not supported", the same pattern used by each stub below.
 /// </summary>
 public ValueErrorScope<string> SendCommand(string command,string arg1,string arg2,string arg3)
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }


 public ValueErrorScope<string> ReadFrame(int index,System.Guid id,System.Guid id2,string data)
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }


 public ValueErrorScope<string> WriteFrame(int index,string arg1,string arg2,string arg3)
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }

 public ValueErrorScope<string> QueryStatus(string name,System.Guid id,System.Guid id2,string data)
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }


 public ValueErrorScope<string> ExecuteScript(string s,string s2,string s3,string s4)
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }


 public ValueErrorScope<bool> IsAvailable()
 {ValueErrorScope<bool> result=new ValueErrorScope<bool>();
  result.Error.Report(-1,"Not supported");
  return result;
 }


 public ValueErrorScope<RecordParser> GetPortInfo(string name)
 {ValueErrorScope<RecordParser> result=new ValueErrorScope<RecordParser>();
  result.Error.Report(-1,"Not supported");
  return result;
 }


 /// <summary>
 /// Ignores mode and reports success with Value true and no error.
 /// </summary>
 public ValueErrorScope<bool> Connect(LookupMode mode)
 {return new ValueErrorScope<bool>(){Value=true};
 }

 public ValueErrorScope<string> ReadAll(string s)
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }


 public ValueErrorScope<string[]> ListPorts(string s)
 {ValueErrorScope<string[]> result=new ValueErrorScope<string[]>();
  result.Error.Report(-1,"Not supported");
  return result;
 }

 public ValueErrorScope<string> GetPortName(string s)
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }

 public ValueErrorScope<string> GetVersion2()
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }


 public ValueErrorScope<string> GetSerialNumber()
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }

 public ValueErrorScope<string> ResolvePort(string s)
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }

 public ValueErrorScope<string> ReadBytes(int count,bool wait)
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }

 public ValueErrorScope<string> SetPort(string s)
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }

 public ValueErrorScope<bool> IsOpenState()
 {ValueErrorScope<bool> result=new ValueErrorScope<bool>();
  result.Error.Report(-1,"Not supported");
  return result;
 }

 public ValueErrorScope<string> GetPortStatus()
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  result.Error.Report(-1,"Not supported");
  return result;
 }

 /// <summary>
 /// Fails with error 307 and its message from DeviceFrameArgs when the port is closed; otherwise
 /// the result comes from SendFrame with "02", "00" and 1.
 /// </summary>
 public ValueErrorScope<string> ReadDeviceId()
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  if(!IsPortOpen())
  {result.Error.Report(307,DeviceFrameArgs.GetErrorMessage(307));
   return result;
  }
  result=(this.SendFrame(this,"02","00",1));
  return result;
 }

 /// <summary>
 /// The returned result never carries an error; callers see the outcome only through port state and
 /// polling.
 /// </summary>
 public ValueErrorScope<string> OpenPort(string portName,string settings)
 {ValueErrorScope<string> result=new ValueErrorScope<string>();
  // deviceId is stored even when a call already in progress makes this one return early.
  deviceId=portName;
  // isBusy3 is a re-entry guard: a nested call returns at once, and the finally block always
  // clears the flag.
  if(isBusy3)
   return result;
  isBusy3=true;
  try
  {
   if(!port.IsOpen)
   {port.PortName = portName;
    System.IO.Ports.SerialPort sp=port;
    // The value from GetReadTimeout becomes the baud rate; when it has no value, 115200 is used.
    var p=GetReadTimeout();
    if(p.HasValue)
    {p=GetReadTimeout();
    }
    else
     p = 115200;
    sp.BaudRate=p.Value;
    port.DataBits = 8;
    port.StopBits = StopBits.One;
    port.Parity = Parity.None;
    port.Handshake = handshakeMode;
    port.ReadBufferSize = 2000;
    port.WriteTimeout = 500;
    IsBusy=false;
    // The port is opened only while isReady is set, and an exception from Open is dropped, so the
    // state checks below decide what happens next.
    if(isReady)
    {
     try
     {
      port.Open();
     }
     catch(Exception)
     {
     }
    }
    // Without handshake, an opened port is closed again if CheckReady reports an error.
    if(IsPortOpen() && !IsHandshakeEnabled() && this.CheckReady().HasError())
     port.Close();
   }
   // A port that is still closed while isStopping is set starts the worker with Field20 and stops
   // polling; the catch block does the same for any exception.
   if(!IsPortOpen() && isStopping)
   {isStopping = false;
    this.StartWorker(this, InvoiceField.Field20 ,"");
    this.SetPolling(false);
   }
  }
  catch(Exception)
  {isStopping = false;
   this.StartWorker(this, InvoiceField.Field20 ,"");
   this.SetPolling(false);
  }
  finally
  {
   isBusy3=false;
  }
  return result;
 }


 public ValueErrorScope<string> Disconnect()
 {ValueErrorScope<bool> closed=new ValueErrorScope<bool>();
  ValueErrorScope<string> result=new ValueErrorScope<string>();
  closed=CloseConnection();
  if(closed.HasError())
   result.Error.CopyFrom(closed.Error);
  return result;
 }

 /// <summary>
 /// Always returns Value true; the port is closed only if it is open, but polling and isStopping
 /// are reset on every call.
 /// </summary>
 public ValueErrorScope<bool> CloseConnection()
 {ValueErrorScope<bool> result=new ValueErrorScope<bool>();
  result.Value=true;
  if(IsPortOpen() && port != null)
   port.Close();
  this.SetPolling(false);
  isStopping=false;
  return result;
 }

 /// <summary>
 /// s must hold at least 38 characters, or Substring throws. Characters 2 to 9 become the date, 10
 /// to 15 and 16 to 17 are copied as is, and the three hex fields plus the first two characters are
 /// printed as integers, so "0000FF" prints 255.
 /// </summary>
 public string FormatTimestamp(string s, long t, int r)
 {DateTime time;
  StringBuilder sb = new StringBuilder();
  time=EventSourceBase.HexToDateTime(s.Substring(2, 8));
  sb.Append(TextFormatter.Center(time.ToString(), 10));
  sb.Append(TextFormatter.Center(s.Substring(10, 6), 10));
  sb.Append(TextFormatter.Center(s.Substring(16, 2), 10));
  int i = Convert.ToInt32(s.Substring(18, 6), 16) ;
  sb.Append(TextFormatter.Center(i.ToString(), 22));
  i = Convert.ToInt32(s.Substring(24, 6), 16) ;
  sb.Append(TextFormatter.Center(i.ToString(), 17));
  i = Convert.ToInt32(s.Substring(30, 8), 16) ;
  sb.Append(TextFormatter.Center(i.ToString(), 22));
  i = Convert.ToInt32(s.Substring(0, 2), 16);
  sb.Append(TextFormatter.Center(i.ToString(), 5));
  return sb.ToString();
 }



 /// <summary>
 /// Reports no error when polling is already on. Fails with code 9999 while IsBusy is set. An open
 /// error switches polling off, and success sets polling to the opened value unless polling started
 /// in the meantime.
 /// </summary>
 private ValueErrorScope<bool> CheckReady()
 {ValueErrorScope<bool> result=new ValueErrorScope<bool>();
  if(IsPolling())
   return result;
  if(IsBusy)
  {result.Error.Report(9999,"");
   return result;
  }
  result=this.OpenPort();
  if(result.HasError())
  {this.SetPolling(false);
   return result;
  }
  if(IsPolling())
   return result;
  this.SetPolling(result.Value);
  return result;
 }

}
