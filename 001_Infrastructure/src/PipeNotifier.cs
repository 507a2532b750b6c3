using System.IO.Pipes;
using System.Text;
using JaldaTra.Shared;

/// <summary>
/// Manages IPC (Inter-Process Communication) using Named Pipes.
/// The pipe name is derived from the build hash.
/// </summary>
public class PipeNotifier : CallbackListener, IDisposable
{
    private readonly string _pipeName;
    private CancellationTokenSource? _serverCts;
    private bool _disposed = false;
    private EventHandler<string>? _commandReceived;

    public PipeNotifier()
    {
        // Pipe name: prefix followed by the build hash
        _pipeName = $"{Obfuscator.DecodeObfuscatedConstant(AppConstants.IPC_PIPE_PREFIX)}{VersionInfo.BuildHash}";
    }

    /// <summary>
    /// Adds a handler that is called when a command is received from another instance.
    /// </summary>
    public void AddMessageHandler(EventHandler<string> handler)
    {
        EventHandler<string>? current = _commandReceived;
        EventHandler<string>? previous;
        do
        {
            previous = current;
            var combined = (EventHandler<string>?)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref _commandReceived, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Removes a handler added with <see cref="AddMessageHandler"/>.
    /// </summary>
    public void RemoveMessageHandler(EventHandler<string> handler)
    {
        EventHandler<string>? current = _commandReceived;
        EventHandler<string>? previous;
        do
        {
            previous = current;
            var remaining = (EventHandler<string>?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref _commandReceived, remaining, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Starts the IPC server on a background thread.
    /// </summary>
    public void Start()
    {
        if (_serverCts != null)
            return;

        _serverCts = new CancellationTokenSource();

        // Start listening loop fire-and-forget (industry standard for IPC servers)
        _ = Task.Run(ListenLoopAsync, _serverCts.Token);
    }

    /// <summary>
    /// Stops the IPC server.
    /// </summary>
    public void Stop()
    {
        _serverCts?.Cancel();
        _serverCts?.Dispose();
        _serverCts = null;
    }

    /// <summary>
    /// Sends a command to the running instance.
    /// </summary>
    /// <param name="command">Command to send (e.g., "STATUS")</param>
    /// <returns>True if successful, false if no instance is running</returns>
    public bool TrySend(string command)
    {
        try
        {
            using var client = new NamedPipeClientStream(".", _pipeName, PipeDirection.Out);
            client.Connect(1000); // Timeout after 1 second

            var messageBytes = Encoding.UTF8.GetBytes(command);
            client.Write(messageBytes, 0, messageBytes.Length);
            client.Flush();
            return true;
        }
        catch (Exception)
        {
            // Likely no instance running, or pipe broken
            return false;
        }
    }

    /// <summary>
    /// Server listening loop: accepts incoming connections and reads messages.
    /// </summary>
    private async Task ListenLoopAsync()
    {
        while (_serverCts?.IsCancellationRequested == false)
        {
            try
            {
                await using var server = new NamedPipeServerStream(_pipeName, PipeDirection.In);
                var cancellationToken = _serverCts.Token;
                await server.WaitForConnectionAsync(cancellationToken);

                using var reader = new StreamReader(server, Encoding.UTF8);
                var message = await reader.ReadToEndAsync();

                if (!string.IsNullOrWhiteSpace(message))
                {
                    _commandReceived?.Invoke(this, message);
                }
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception)
            {
                // Continue listening on error
                try
                {
                    await Task.Delay(1000, _serverCts.Token);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Disposes resources.
    /// </summary>
    public void Dispose()
    {
        if (_disposed)
            return;

        Stop();
        _disposed = true;
        GC.SuppressFinalize(this);
    }
}
