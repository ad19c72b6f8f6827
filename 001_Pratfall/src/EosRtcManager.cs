/*
 * Keeps a static cache of the EOS RTC audio input devices and picks which device the local user
 * sends from. UpdateInputDevices empties the cache, starts an SDK query, and in its callback
 * copies each device by index into InputDevices before calling onComplete. GetDeviceIdFromName
 * only searches that cache, so it finds nothing until an update has finished.
 */
using System.Collections.Generic;
using Epic.OnlineServices;
using Epic.OnlineServices.RTCAudio;

public class EosRtcManager
{
    /// <summary>
    /// One shared list that is reused on every update; 16 is only its starting capacity, and more
    /// devices can still be added.
    /// </summary>
    public static readonly List<EosNetworkVoiceDevice> InputDevices = new(16);
    public static EosNetworkVoiceDevice DefaultInputDevice;

    public static void UpdateInputDevices(System.Action<List<EosNetworkVoiceDevice>> onComplete = null)
    {
        // The list is emptied before the query starts, so anyone reading InputDevices sees no
        // devices until the SDK callback runs.
        InputDevices.Clear();

        var options = new QueryInputDevicesInformationOptions();
        EosManager.Platform.GetRTCInterface().GetAudioInterface().QueryInputDevicesInformation(ref options, null,
            data =>
            {
                if (data.ResultCode == Result.Success)
                {
                    var getInputDevicesCountOptions = new GetInputDevicesCountOptions();
                    uint count = EosManager.Platform.GetRTCInterface().GetAudioInterface()
                        .GetInputDevicesCount(ref getInputDevicesCountOptions);

                    var copyOptions = new CopyInputDeviceInformationByIndexOptions();
                    for (uint i = 0; i < count; i++)
                    {
                        copyOptions.DeviceIndex = i;
                        var result = EosManager.Platform.GetRTCInterface().GetAudioInterface()
                            .CopyInputDeviceInformationByIndex(ref copyOptions, out InputDeviceInformation? deviceInfo);

                        // Indices run from 0 to count-1, and a device whose copy fails or returns
                        // no info is skipped.
                        if (result == Result.Success && deviceInfo != null)
                        {
                            var inputDevice = new EosNetworkVoiceDevice()
                            {
                                DefaultDevice = deviceInfo.Value.DefaultDevice,
                                DeviceName = deviceInfo.Value.DeviceName,
                                DeviceId = deviceInfo.Value.DeviceId,
                            };

                            // If several devices are flagged as default, the last one wins; if
                            // none is, DefaultInputDevice keeps its earlier value.
                            if (inputDevice.DefaultDevice)
                                DefaultInputDevice = inputDevice;

                            InputDevices.Add(inputDevice);
                        }
                    }

                    onComplete?.Invoke(InputDevices);
                }
                else
                {
                    // When the query fails, the callback still runs, with the list left empty.
                    onComplete?.Invoke(InputDevices);
                }
            });
    }

    public static void SetInputDevice(EosNetworkVoiceDevice device, bool enableAec = true, System.Action<bool> onComplete = null)
    {
        SetInputDevice(device.DeviceId, enableAec, onComplete);
    }

    public static void SetInputDevice(Utf8String deviceId, bool enableAec = true, System.Action<bool> onComplete = null)
    {
        // With no local user, no settings are sent and onComplete is never called.
        if (EosManager.LocalUser == null)
        {
            return;
        }
        var options = new SetInputDeviceSettingsOptions()
        {
            LocalUserId = EosManager.LocalUser,
            PlatformAEC = enableAec,
            RealDeviceId = deviceId
        };

        EosManager.Platform.GetRTCInterface().GetAudioInterface().SetInputDeviceSettings(ref options, null,
            data =>
            {
                onComplete?.Invoke(data.ResultCode == Result.Success);
            });
    }

    public static string GetDeviceIdFromName(string deviceName)
    {
        if (InputDevices == null)
            return null;

        foreach (var device in InputDevices)
        {
            // The name must match exactly, case included; the first matching device wins, and null
            // is returned when none matches.
            if (device.DeviceName == deviceName)
                return device.DeviceId;
        }

        return null;
    }
}

public struct EosNetworkVoiceDevice
{
    public bool DefaultDevice { get; set; }
    public string DeviceId { get; set; }
    public string DeviceName { get; set; }
}
