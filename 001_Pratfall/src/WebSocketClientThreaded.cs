using System;
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// A background thread owns the socket; messages cross threads only through the two concurrent
/// queues, and callers see received text only when they call Update.
/// </summary>
public sealed class WebSocketClientThreaded
{
    private Thread? _thread;
    private CancellationTokenSource _cts = new();

    private readonly ConcurrentQueue<string> _outgoing = new();
    private readonly ConcurrentQueue<string> _incoming = new();

    /// <summary>
    /// True while the worker thread runs, which also covers the connect attempt before the socket
    /// is open.
    /// </summary>
    public bool IsConnected => _thread?.IsAlive == true;

    public Action<WebSocketClientThreaded>? OnConnected;
    public Action<WebSocketClientThreaded, string>? OnReceived;

    /// <summary>
    /// Start websocket and connect to this url
    /// </summary>
    /// <param name="uri"></param>
    public void Start(string uri)
    {
        if (_cts.IsCancellationRequested)
            _cts = new();
        // The async loop is blocked on inside a dedicated thread so that Stop can Join it.
        _thread = new Thread(() => RunAsync(uri, _cts.Token).GetAwaiter().GetResult());
        _thread.IsBackground = true;
        _thread.Start();
    }

    /// <summary>
    /// Close websocket connection
    /// </summary>
    public void Stop()
    {
        _cts.Cancel();
        // Blocks the caller until the send loop, the close and the receive loop have all finished.
        _thread?.Join(); // wait for clean exit
    }

    /// <summary>
    /// Send data via websocket
    /// </summary>
    /// <param name="message"></param>
    public void Send(string message)
    {
        _outgoing.Enqueue(message);
    }

    /// <summary>
    /// Call this from Update()
    /// </summary>
    public void Update()
    {
        while (_incoming.TryDequeue(out var msg))
        {
            // Handlers run on the thread that calls Update, not on the socket thread.
            OnReceived?.Invoke(this, msg);
        }
    }
    /// <summary>
    /// Run websocket 
    /// </summary>
    /// <param name="uri"></param>
    /// <param name="token"></param>
    /// <returns></returns>
    private async Task RunAsync(string uri, CancellationToken token)
    {
        using var ws = new ClientWebSocket();
        ws.Options.SetRequestHeader("User-Agent", "CrowdControlNet/1.0 (WebSocket)");

        try
        {
            await ws.ConnectAsync(new Uri(uri), token);
        }catch (Exception ex) when (ex is WebSocketException or OperationCanceledException or UriFormatException)
        {
            Console.WriteLine(ex);
            return; // Got invalid request -> return immediately
        }

        // Invoked on the socket thread, not on the thread that calls Update.
        OnConnected?.Invoke(this);

        var receiveTask = ReceiveLoop(ws, token);

        while (!token.IsCancellationRequested && ws.State == WebSocketState.Open)
        {
            // Send outgoing messages
            while (_outgoing.TryDequeue(out var outMsg))
            {
                var bytes = Encoding.UTF8.GetBytes(outMsg);
                try
                {
                    await ws.SendAsync(bytes, WebSocketMessageType.Text, true, token);
                }
                catch (OperationCanceledException) { break; } // Operation canceled, stop
                catch (WebSocketException) { break; }
            }
            // Wait for some time before next loop
            try
            {
                // A 1 ms wait keeps the send loop from spinning at full speed while polling the
                // outgoing queue.
                await Task.Delay(1, token);
            }
            catch (Exception) { break; } // Task aborted, so we abort this thread too
        }

        try
        {
            // Uses CancellationToken.None because the main token is usually already cancelled at
            // this point, which would abort the close.
            await ws.CloseAsync(WebSocketCloseStatus.NormalClosure, "Shutdown", CancellationToken.None);
        }
        catch (Exception) { }

        // Waiting on the receive loop lets Stop's Join return only after both loops have finished.
        await receiveTask;
    }

    /// <summary>
    /// Receivable loop for incomming websocket data
    /// </summary>
    /// <param name="ws"></param>
    /// <param name="token"></param>
    /// <returns></returns>
    private async Task ReceiveLoop(ClientWebSocket ws, CancellationToken token)
    {
        // ReceiveAsync results are collected until EndOfMessage, so text over 4096 bytes arrives
        // as a single entry.
        var buffer = new byte[4096];
        var decoder = Encoding.UTF8.GetDecoder();
        var chars = new char[Encoding.UTF8.GetMaxCharCount(buffer.Length)];
        var sb = new StringBuilder();

        while (!token.IsCancellationRequested && ws.State == WebSocketState.Open)
        {
            WebSocketReceiveResult result;
            try
            {
                result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), token);
            }
            catch (OperationCanceledException) { break; } // Task aborted, leave while loop 
            catch (WebSocketException) { break; } // Frequently used by server to disconnect

            if (result.MessageType == WebSocketMessageType.Close)
                break;

            int charCount = decoder.GetChars(buffer, 0, result.Count, chars, 0, result.EndOfMessage);
            sb.Append(chars, 0, charCount);
            if (!result.EndOfMessage)
                continue;

            string text = sb.ToString();
            sb.Clear();
            _incoming.Enqueue(text);
        }
    }
}
