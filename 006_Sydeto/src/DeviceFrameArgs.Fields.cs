using System;

/// <summary>
/// DeviceFrameArgs' fields, which no piece of the class declared; each type is the one its users
/// read it as. The port and the lock object are created with the instance, since nothing else
/// assigns them before Open and OnSerialDataReceived use them.
/// </summary>
public partial class DeviceFrameArgs : EventArgs
{
    private System.IO.Ports.SerialPort serialPort = new System.IO.Ports.SerialPort();

    private object outputQueue = new object();

    private byte[] delimiters;

    private Placement boundDevice;

    private SerialLink boundOptions;

    private DataReceivedHandler receivedHandler;

    private bool abortRequested;

    private bool autoFlush;

    private bool autoReconnect;

    private bool busy2;

    private bool cancelRequested;

    private bool configured;

    private bool dataMirrored;

    private bool enableChecksum;

    private bool enableFraming;

    private bool enableRetry;

    private bool flushOnWrite;

    private bool hasHeader;

    private bool ignoreNoise;

    private bool isClosed;

    private bool isDone;

    private bool keepOpen;

    private bool logFrames;

    private bool parityCheck;

    private bool parseFailed;

    private bool pendingRequest;

    private bool quietMode;

    private bool recordTraffic;

    private bool resetOnError;

    private bool retainData;

    private bool skipBlank;

    private bool strictMode;

    private bool trimInput;

    private bool useChecksum;

    private bool wrapLines;

    private int bufferLevel;

    private int errorEvents;

    private int lastIndex;

    private int pageSize;

    private int pendingOps;

    private int pinChanges;

    private int receivedBytes;

    private int selectedChannel;

    private int sendCount;

    private int stopBitCount;

    private string commandBuffer;

    private string frameEnd;

    private string frameStart;

    private string portName2;

    private string receiveBuffer;

    private string replyBuffer;
}
