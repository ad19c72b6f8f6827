/*
 * Builds a three-line CPU, GPU and RAM summary from Godot's OS and RenderingServer queries, and
 * returns a fixed fallback string if any query throws.
 */
using Godot;

public static class HardwareInfo
{
	public static string GetSpecsString() {
		try {
			string cpu = OS.GetProcessorName();
			int cores = OS.GetProcessorCount();
			string gpu = RenderingServer.GetVideoAdapterName();
			string gpuVendor = RenderingServer.GetVideoAdapterVendor();
			RenderingDevice.DeviceType gpuType = RenderingServer.GetVideoAdapterType();

			Godot.Collections.Dictionary memInfo = OS.GetMemoryInfo();
			string ram = "Unknown RAM";

			// Without a physical entry, the RAM line stays "Unknown RAM".
			if (memInfo.TryGetValue("physical", out var physVar)) {
				ulong bytes = physVar.AsUInt64();
				// Example: 17,179,869,184 physical bytes gives "16 GiB RAM"; the 0.## format drops
				// trailing zeros.
				ram = $"{BytesToGiB(bytes):0.##} GiB RAM";
			}

			return $"CPU: {cpu} ({cores} logical cores)\n" +
																$"GPU: {gpu} ({gpuVendor}, {gpuType})\n" +
																$"RAM: {ram}";
		} catch {
			return "Unknown specs";
		}
	}

	private static double BytesToGiB(ulong bytes) {
		return bytes / 1024.0 / 1024.0 / 1024.0;
	}
}
