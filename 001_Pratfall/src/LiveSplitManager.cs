/*
 * Sends text commands to a speedrun timer listening on a local named pipe. Connect opens the pipe,
 * first dropping any live connection, and wraps it in a writer. StartTimer and Split write
 * newline-terminated commands only while IsConnectedAndEnabled holds. OnEnterTree publishes the
 * static Instance, and OnDestroy closes the pipe.
 */
using Godot;
using System.IO;
using System.IO.Pipes;

[GlobalClass]
public partial class LiveSplitManager : Node, ILifecycleHandler
{
    public static LiveSplitManager Instance = null;
    private const string ServerName = "."; // Connect to the local machine
    private const string PipeName = "LiveSplit"; // The name of the pipe LiveSplit uses
    private const string ResetCmd = "reset"; // Command to reset the timer
    private const string StartTimerCmd = "starttimer"; // Command to start the timer
    private const string SplitCmd = "split"; // Command to emit a split
    private NamedPipeClientStream _client;
    private StreamWriter _writer;
    /// <summary>
    /// Every command method checks this, so writes are skipped before Connect succeeds or once the
    /// pipe reports it is no longer connected.
    /// </summary>
    public bool IsConnectedAndEnabled { get => _writer != null && _client != null && _client.IsConnected; }

    public void OnEnterTree()
    {
        Instance = this;
    }

    public void Connect()
    {
        if (IsConnectedAndEnabled)
        {
            // Drops the existing pipe and writer first, so only one connection is held at a time.
            Disconnect();
        }

        try
        {
            _client = new NamedPipeClientStream(
                                ServerName,
                                PipeName,
                                PipeDirection.InOut);
            // Blocks for up to 5000 milliseconds waiting for the pipe server; a timeout throws and
            // lands in the catch below.
            _client.Connect(5000);
            if (_client.IsConnected)
            {
                _writer = new StreamWriter(_client);
            }
        }
        catch
        {
            // Any failure while opening closes whatever was partly created.
            Disconnect();
        }
    }

    public void Disconnect()
    {
        if (_writer != null)
        {
            try
            {
                _writer.Close();
            }
            catch { }
        }

        if (_client != null && _client.IsConnected)
        {
            try
            {
                _client.Close();
            }
            catch { }
        }
    }

    public override void _Notification(int what)
    {
        this.ProcessNotification(what);
    }

    public void OnDestroy()
    {
        Disconnect();
    }

    public void StartTimer()
    {
        if (IsConnectedAndEnabled)
        {
            try
            {
                // Reset is sent before starttimer so each call begins from a reset timer.
                _writer.WriteLine(ResetCmd);
                _writer.WriteLine(StartTimerCmd);
                // Pushes the buffered lines through the pipe now rather than leaving them in the
                // StreamWriter buffer.
                _writer.Flush();
            }
            catch { }
        }
    }

    public void Split(string name)
    {
        if (IsConnectedAndEnabled)
        {
            try
            {
                // The name is appended raw after a space, e.g. Split("Level 2") writes
                // "setcurrentsplitname Level 2" and then "split"; write errors are swallowed so
                // gameplay carries on.
                _writer.WriteLine("setcurrentsplitname "+name);
                _writer.WriteLine(SplitCmd);
                _writer.Flush();
            }
            catch { }
        }
    }
}
