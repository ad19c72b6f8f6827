/*
 * Starts EOS online services from the given credentials unless login is disabled by command-line
 * flag or the build check fails; lobby, Steam login and device-id reset stay off.
 */
using Godot;

/// <summary>
/// Helper class for initializing EOS Online services.
/// </summary>
public static class EosHelper
{
    /// <summary>
    /// Initializes EOS Online services with the provided configuration.
    /// </summary>
    public static void Initialize(string productId, string sandboxId, string deploymentId, string clientId, string clientSecret)
    {
        // Any exception during setup is swallowed, so startup continues without online services.
        try
        {
            if (!SystemArguments.HasFlag("--qh-disable-login") && BuildHelper.IsValid())
            {
                bool forceRelay = SystemArguments.HasFlag("--eos-force-relay");
                
                // The second argument is true only when the game is not running in the editor.
                EosManager.Initialize(new EosConfig
                {
                    ProductId = productId,
                    SandboxId = sandboxId,
                    DeploymentId = deploymentId,
                    ClientId = clientId,
                    ClientSecret = clientSecret,
                    ForceRelay = forceRelay,
                    IsLobbyEnabled = false,
                    UseSteamLogin = false,
                    ResetDeviceId = false,
                }, !Game.IsRunningInEditor());
            }
        }
        catch
        {
        }
    }
}
