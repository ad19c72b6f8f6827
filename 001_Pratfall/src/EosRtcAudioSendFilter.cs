using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Epic.OnlineServices.RTCAudio;

/// <summary>
/// Registers the EOS RTC audio before-send notification via raw P/Invoke so
/// outgoing voice samples can be processed in place before they are sent.
/// </summary>
public static partial class EosRtcAudioSendFilter
{
    /// <summary>
    /// Field order and types must match the native options struct exactly, since it is passed by
    /// reference across P/Invoke.
    /// </summary>
    private struct AddNotifyAudioBeforeSendOptionsNative
    {
        public int ApiVersion;
        public IntPtr LocalUserId;
        public IntPtr RoomName;
    }

    /// <summary>
    /// Mirrors the native callback info layout; only Buffer is read here.
    /// </summary>
    private struct AudioBeforeSendCallbackInfoNative
    {
        public IntPtr ClientData;
        public IntPtr LocalUserId;
        public IntPtr RoomName;
        public IntPtr Buffer;
    }

    /// <summary>
    /// Frames points to interleaved 16-bit samples, FramesCount frames long, each frame holding
    /// Channels samples.
    /// </summary>
    private struct AudioBufferNative
    {
        public int ApiVersion;
        public IntPtr Frames;
        public uint FramesCount;
        public uint SampleRate;
        public uint Channels;
    }

    [DllImport("EOSSDK-Win64-Shipping.dll", EntryPoint = "EOS_RTCAudio_AddNotifyAudioBeforeSend", CallingConvention = CallingConvention.Cdecl)]
    private static extern unsafe ulong AddNotifyAudioBeforeSend(
        IntPtr handle,
        ref AddNotifyAudioBeforeSendOptionsNative options,
        IntPtr clientData,
        delegate* unmanaged[Cdecl]<AudioBeforeSendCallbackInfoNative*, void> callback);

    [DllImport("EOSSDK-Win64-Shipping.dll", EntryPoint = "EOS_RTCAudio_RemoveNotifyAudioBeforeSend", CallingConvention = CallingConvention.Cdecl)]
    private static extern void RemoveNotifyAudioBeforeSend(
        IntPtr handle,
        ulong notificationId);

    /// <summary>
    /// Version of the native options struct above that the SDK is told it gets.
    /// </summary>
    private const int AddNotifyAudioBeforeSendApiLatest = 1;

    private static ulong _notificationId;
    /// <summary>
    /// Volatile because the audio callback reads it from a native thread while SetProcessor may
    /// write it from another.
    /// </summary>
    private static volatile INetworkVoiceSendProcessor _processor;

    public static bool HasProcessor => _processor != null;
    public static bool IsRegistered => _notificationId != 0UL;

    /// <summary>
    /// Setting the processor alone does not register the callback; call Refresh afterwards.
    /// </summary>
    public static void SetProcessor(INetworkVoiceSendProcessor processor)
    {
        _processor = processor;
    }

    /// <summary>
    /// Re-evaluates the registration state against the currently set processor.
    /// </summary>
    public static void Refresh()
    {
        if (_processor != null)
            Register();
        else
            Unregister();
    }

    /// <summary>
    /// Attaches OnAudioBeforeSend to the current lobby's RTC room in place of any earlier attachment, which the
    /// room may already have dropped. Without a room nothing is attached; failures are reported, not thrown.
    /// </summary>
    private static unsafe void Register()
    {
        Unregister();

        IntPtr roomName = IntPtr.Zero;
        try
        {
            var roomNameText = EosLobbyManager.GetRtcRoomName(EosLobbyManager.LobbyId, false);
            if (roomNameText == null)
                return;

            // The SDK copies the options during the call, so the room name is freed right after it.
            roomName = Marshal.StringToCoTaskMemUTF8(roomNameText);
            var options = new AddNotifyAudioBeforeSendOptionsNative
            {
                ApiVersion = AddNotifyAudioBeforeSendApiLatest,
                LocalUserId = EosManager.LocalUser.InnerHandle,
                RoomName = roomName
            };
            _notificationId = AddNotifyAudioBeforeSend(GetAudioInterfaceHandle(), ref options, IntPtr.Zero, &OnAudioBeforeSend);
        }
        catch (Exception ex)
        {
            CrashReporter.CaptureException(ex);
        }
        finally
        {
            if (roomName != IntPtr.Zero)
                Marshal.FreeCoTaskMem(roomName);
        }
    }

    public static void Unregister()
    {
        // Zero means not registered, so removing twice is a no-op.
        if (_notificationId == 0UL)
            return;
        try
        {
            RemoveNotifyAudioBeforeSend(GetAudioInterfaceHandle(), _notificationId);
        }
        catch (Exception ex)
        {
            CrashReporter.CaptureException(ex);
        }
        // Cleared even when removal threw, so a later Register starts fresh.
        _notificationId = 0UL;
    }

    private static IntPtr GetAudioInterfaceHandle()
    {
        return EosManager.Platform.GetRTCInterface().GetAudioInterface().InnerHandle;
    }

    /// <summary>
    /// The frames buffer is owned by EOS and only valid for the duration of the
    /// callback — we mutate samples in place and never retain pointers across
    /// callbacks. Exceptions are swallowed so they never unwind into native code.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = new[] { typeof(System.Runtime.CompilerServices.CallConvCdecl) })]
    private static unsafe void OnAudioBeforeSend(AudioBeforeSendCallbackInfoNative* data)
    {
        if (data == null || data->Buffer == IntPtr.Zero)
            return;
        var buffer = (AudioBufferNative*)data->Buffer;
        if (buffer->Frames == IntPtr.Zero)
            return;

        // A reported channel count of zero is treated as mono so the span length is never zero by
        // mistake.
        uint channels = buffer->Channels == 0 ? 1u : buffer->Channels;
        // Total samples is frames times channels, e.g. 480 frames of stereo gives 960 shorts.
        int total = (int)(buffer->FramesCount * channels);
        var span = new Span<short>((void*)buffer->Frames, total);

        // Read once into a local so a concurrent clear cannot null it between the check and the
        // call.
        var proc = _processor;
        if (proc == null)
            return;

        try
        {
            proc.Process(span, buffer->SampleRate, channels);
        }
        catch
        {
            // Drop the failing processor rather than spinning on the hot path.
            _processor = null;
        }
    }
}
