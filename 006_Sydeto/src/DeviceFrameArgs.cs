/*
 * Wraps event data as properties over private fields. Most are read-only flags and counters, and a
 * few integer and string settings can also be set. IsConnected works out a live answer from the
 * serial port, any bound device and the reconnect flag. IsListening edits that same reconnect
 * flag, so the two properties depend on each other.
 */
using System;

public partial class DeviceFrameArgs : EventArgs
{
  public int BufferCount => this.lastIndex;

  public int ReadTimeout => this.bufferLevel;

  public int BaudRate
  {
    get => this.errorEvents;
    set => errorEvents = value;
  }

  public int DataBits
  {
    get => this.pageSize;
    set => pageSize = value;
  }

  public int QueueLength
  {
    get => this.sendCount;
    set => sendCount = value;
  }

  public int ErrorCount => this.pinChanges;

  public bool IsEnabled
  {
    get => this.pendingRequest;
    set => pendingRequest = value;
  }

  public string PortName
  {
    get => this.commandBuffer;
    set => commandBuffer = value;
  }

  public string Message
  {
    get => this.replyBuffer;
    set => replyBuffer = value;
  }

  public string LockStatus
  {
    get => this.frameStart;
    set => frameStart = value;
  }

  public string Payload
  {
    get => this.frameEnd;
    set => frameEnd = value;
  }

  public bool IsReady => useChecksum;

  public bool IsRunning => skipBlank;

  public bool IsFull => parityCheck;

  public bool IsClosed => hasHeader;

  public bool IsBusy => strictMode;

  public bool IsValid => trimInput;

  public bool IsSent => wrapLines;

  public bool IsRetrying => retainData;

  public bool IsComplete => this.quietMode;

  public bool IsVisible => this.recordTraffic;

  public bool IsAcknowledged => this.autoFlush;

  public bool IsSilent => this.resetOnError;

  public bool IsEcho => this.keepOpen;

  public bool IsBreak => this.enableFraming;

  public bool HasError => this.enableRetry;

  public int Retries => this.stopBitCount;

  public bool IsCancelled => this.enableChecksum;

  public int Offset => this.selectedChannel;

  public bool IsPaused => this.logFrames;

  public bool IsDiscarded => this.ignoreNoise;

  /// <summary>
  /// Returns false when there is no port. When a device is bound, it returns autoReconnect instead
  /// of the port's state. Otherwise it returns serialPort.IsOpen.
  /// </summary>
  public bool IsConnected
  {
    get
    {
      if (this.serialPort == null)
        return false;
      if (this.boundDevice != null)
        return this.autoReconnect;
      return this.serialPort.IsOpen;
    }
  }

  public bool IsListening
  {
    // This is the same autoReconnect field that IsConnected returns for a bound device, so setting
    // it to true makes that instance report connected even if the port is closed.
    get => this.autoReconnect;
    set => autoReconnect = value;
  }
}
