using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.IO;

#if TOOLS
using Godot;
#endif

// Documentation: https://dev.epicgames.com/docs/game-services
public static class EosManager
{
    public static bool IsInitialized { get; private set; }
    public static EosConfig Config { get; private set; }
    public static bool IsLoggingIn { get; private set; }
    public static bool IsLoggedIn { get; private set; }
    private static int _failedLoginAttempts;

    public static Epic.OnlineServices.Platform.PlatformInterface Platform { get; private set; }
    public static Epic.OnlineServices.ProductUserId LocalUser { get; private set; }
    public static string LocalUserId { get; private set; }
    /// <summary>
    /// True while the local user has an active sanction; set by the sanctions query after each login and kept
    /// as it was when that query fails.
    /// </summary>
    public static bool IsSanctioned { get; private set; }

    public static bool Initialize(EosConfig config, bool login)
    {
        try
        {
            if (IsInitialized) return true;

            Config = config;

            if (!InitializePlatform())
            {
                Log.Error("Failed to initialize EOS", "[color=brown]EOS[/color]");
                return false;
            }

            if (!CreatePlatform())
            {
                Log.Error("Failed to create EOS platform", "[color=brown]EOS[/color]");
                return false;
            }

            IsInitialized = true;
            InitializeLogging(Config.LogLevel);
            SetupLoginRefresh();

            if (login)
                Login();

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private static bool InitializePlatform()
    {
        Epic.OnlineServices.Platform.InitializeOptions initializeOptions = new() { ProductName = Game.Config.GameName, ProductVersion = Game.Version.ToString() };
        var initResult = Epic.OnlineServices.Platform.PlatformInterface.Initialize(ref initializeOptions);
        return initResult == Epic.OnlineServices.Result.Success;
    }

    private static bool CreatePlatform()
    {
        Epic.OnlineServices.Platform.Options options = new()
        {
            ProductId = Config.ProductId,
            SandboxId = Config.SandboxId,
            DeploymentId = Config.DeploymentId,
            ClientCredentials = new()
            {
                ClientId = Config.ClientId,
                ClientSecret = Config.ClientSecret
            },
            IsServer = false,
            Flags = Epic.OnlineServices.Platform.PlatformFlags.DisableOverlay | Epic.OnlineServices.Platform.PlatformFlags.DisableSocialOverlay
        };

        Platform = Epic.OnlineServices.Platform.PlatformInterface.Create(ref options);
        return Platform != null;
    }

    private static void InitializeLogging(Epic.OnlineServices.Logging.LogLevel logLevel)
    {
        if (logLevel == Epic.OnlineServices.Logging.LogLevel.Off) return;

        Epic.OnlineServices.Logging.LoggingInterface.SetLogLevel(Epic.OnlineServices.Logging.LogCategory.AllCategories, logLevel);
        Epic.OnlineServices.Logging.LoggingInterface.SetCallback((ref Epic.OnlineServices.Logging.LogMessage logMessage) =>
        {
            switch (logMessage.Level)
            {
                case Epic.OnlineServices.Logging.LogLevel.Fatal:
                case Epic.OnlineServices.Logging.LogLevel.Error:
                    Log.Error($"{logMessage.Category}: {logMessage.Message}", "[color=brown]EOS[/color]");
                    break;
            }
        });
    }

    public static void Update()
    {
        if (!IsInitialized) return;
        Platform?.Tick();
    }

    public static void Login(bool force = false, Action<bool> onComplete = null)
    {
        if (IsLoggedIn && !force)
        {
            onComplete?.Invoke(true);
            return;
        }

        IsLoggingIn = true;

        if (Config.UseSteamLogin)
        {
            LoginWithSteamUserAsync(loginSuccess =>
            {
                if (loginSuccess)
                {
                    Log.Always("Steam login completed: " + LocalUserId, Log.LogLevel.Info, "[color=brown]EOS[/color]");

                    if (Config.IsLobbyEnabled)
                        EosLobbyManager.Initialize();

                    if (Config.IsP2PEnabled)
                        EosP2PManager.Initialize();

                    _failedLoginAttempts = 0;
                }
                else
                {
                    _failedLoginAttempts++;
                    if (_failedLoginAttempts < Config.MaxLoginAttempts)
                    {
                        Log.Always("Steam login failed, retrying...");
                        Login(force, onComplete);
                        return;
                    }
                    else
                    {
                        Log.Error("Steam login failed", "[color=brown]EOS[/color]");
                    }
                }

                IsLoggingIn = false;
                onComplete?.Invoke(loginSuccess);
            });
        }
        else
        {
            CreateDeviceId(success =>
            {
                if (success)
                {
                    LoginWithDeviceId(loginSuccess =>
                    {
                        if (loginSuccess)
                        {
                            Log.Always("DeviceId login completed: " + LocalUserId, Log.LogLevel.Info, "[color=brown]EOS[/color]");

                            if (Config.IsLobbyEnabled)
                                EosLobbyManager.Initialize();

                            if (Config.IsP2PEnabled)
                                EosP2PManager.Initialize();

                            _failedLoginAttempts = 0;
                        }
                        else
                        {
                            _failedLoginAttempts++;

                            if (_failedLoginAttempts < Config.MaxLoginAttempts)
                            {
                                Log.Always("DeviceId login failed, retrying...");
                                Login(force, onComplete);
                                return;
                            }
                            else
                            {
                                Log.Error("DeviceId login failed", "[color=brown]EOS[/color]");
                            }
                        }

                        IsLoggingIn = false;
                        onComplete?.Invoke(loginSuccess);
                    });
                }
                else
                {
                    Log.Error("DeviceId login failed", "[color=brown]EOS[/color]");
                    IsLoggingIn = false;
                    onComplete?.Invoke(false);
                }
            });
        }
    }

    private static void CreateDeviceId(Action<bool> onComplete)
    {
        if (IsLoggedIn)
        {
            onComplete?.Invoke(true);
            return;
        }

        if (!Game.IsRunningInEditor() || !Config.ResetDeviceId)
        {
            Epic.OnlineServices.Connect.CreateDeviceIdOptions options = new()
            {
                DeviceModel = System.Environment.MachineName
            };

            Platform.GetConnectInterface().CreateDeviceId(ref options, null, (ref Epic.OnlineServices.Connect.CreateDeviceIdCallbackInfo data) =>
            {
                bool result = data.ResultCode == Epic.OnlineServices.Result.Success || data.ResultCode == Epic.OnlineServices.Result.DuplicateNotAllowed;
                if (!result) Log.Error($"DeviceId creation failed: {data.ResultCode}", "[color=brown]EOS[/color]");
                onComplete?.Invoke(result);
            });
        }
        else
        {
            DeleteDeviceId(deleteSuccess =>
            {
                Epic.OnlineServices.Connect.CreateDeviceIdOptions options = new()
                {
                    DeviceModel = System.Environment.MachineName
                };

                Platform.GetConnectInterface().CreateDeviceId(ref options, null, (ref Epic.OnlineServices.Connect.CreateDeviceIdCallbackInfo data) =>
                {
                    bool result = data.ResultCode == Epic.OnlineServices.Result.Success || data.ResultCode == Epic.OnlineServices.Result.DuplicateNotAllowed;
                    if (!result) Log.Error($"DeviceId creation failed: {data.ResultCode}", "[color=brown]EOS[/color]");
                    onComplete?.Invoke(result);
                });
            });
        }
    }

    private static void DeleteDeviceId(Action<bool> onComplete = null)
    {
        Epic.OnlineServices.Connect.DeleteDeviceIdOptions options = new();
        Platform.GetConnectInterface().DeleteDeviceId(ref options, null, (ref Epic.OnlineServices.Connect.DeleteDeviceIdCallbackInfo data) =>
        {
            onComplete?.Invoke(data.ResultCode == Epic.OnlineServices.Result.Success);
        });
    }

    private static void LoginWithDeviceId(Action<bool> onComplete)
    {
        Epic.OnlineServices.Connect.LoginOptions options = new()
        {
            Credentials = new()
            {
                Type = Epic.OnlineServices.ExternalCredentialType.DeviceidAccessToken
            },
            UserLoginInfo = new()
            {
                DisplayName = Game.Platform.GetUserName()
            }
        };

        Platform.GetConnectInterface().Login(ref options, null, (ref Epic.OnlineServices.Connect.LoginCallbackInfo loginData) =>
        {
            bool result = loginData.ResultCode == Epic.OnlineServices.Result.Success;
            if (result)
            {
                IsLoggedIn = true;
                SetUser(loginData.LocalUserId);
            }
            else
            {
                IsLoggedIn = false;
                SetUser(null);
            }
            onComplete?.Invoke(result);
        });
    }

    private static async Task LoginWithSteamUserAsync(Action<bool> onComplete)
    {
        try
        {
            if (!Steamworks.SteamClient.IsValid)
            {
                onComplete?.Invoke(false);
                return;
            }

            // Get auth token in a loop with a max amount of attempts
            await GetSteamAuthTicket(token =>
            {
                if (string.IsNullOrEmpty(token))
                {
                    onComplete?.Invoke(false);
                    return;
                }

                Epic.OnlineServices.Connect.LoginOptions options = new()
                {
                    Credentials = new()
                    {
                        Type = Epic.OnlineServices.ExternalCredentialType.SteamSessionTicket,
                        Token = token
                    },
                };

                Platform.GetConnectInterface().Login(ref options, null, (ref Epic.OnlineServices.Connect.LoginCallbackInfo loginData) =>
                {
                    try
                    {
                        Log.Always($"Steam login user result: {loginData.ResultCode}");

                        if (loginData.ResultCode == Epic.OnlineServices.Result.InvalidUser)
                        {
                            Epic.OnlineServices.Connect.CreateUserOptions createOptions = new()
                            {
                                ContinuanceToken = loginData.ContinuanceToken
                            };
                            Platform.GetConnectInterface().CreateUser(ref createOptions, null, (ref Epic.OnlineServices.Connect.CreateUserCallbackInfo createData) =>
                            {
                                Log.Always($"Steam create user result: {createData.ResultCode}");

                                bool result = createData.ResultCode == Epic.OnlineServices.Result.Success;
                                if (result)
                                {
                                    IsLoggedIn = true;
                                    SetUser(createData.LocalUserId);
                                }
                                else
                                {
                                    IsLoggedIn = false;
                                    SetUser(null);
                                }
                                onComplete?.Invoke(result);
                            });

                            return;
                        }

                        bool success = loginData.ResultCode == Epic.OnlineServices.Result.Success;
                        if (success)
                        {
                            IsLoggedIn = true;
                            SetUser(loginData.LocalUserId);
                        }
                        else
                        {
                            IsLoggedIn = false;
                            SetUser(null);
                        }
                        onComplete?.Invoke(success);
                    }
                    catch
                    {
                        onComplete?.Invoke(false);
                    }
                });
            });
        }
        catch
        {
            onComplete?.Invoke(false);
        }
    }

    private static async Task GetSteamAuthTicket(Action<string> onComplete, int tryCount = 0)
    {
        if (tryCount > 3)
        {
            Log.Always("Failed to get Steam auth ticket, max retries reached");
            onComplete?.Invoke(null);
            return;
        }

        var ticket = await Steamworks.SteamUser.GetAuthTicketForWebApiAsync(Config.SteamIdentity);
        if (ticket == null || ticket.Data == null)
        {
            Log.Always("Steam ticket is null");
            await Task.Delay(1000);
            await GetSteamAuthTicket(onComplete, tryCount + 1);
            return;
        }

        string authToken = BitConverter.ToString(ticket.Data);
        if (string.IsNullOrEmpty(authToken))
        {
            Log.Always("Steam ticket data is empty");
            await Task.Delay(1000);
            await GetSteamAuthTicket(onComplete, tryCount + 1);
            return;
        }

        authToken = authToken.Replace("-", "");
        onComplete?.Invoke(authToken);
    }

    private static void SetupLoginRefresh()
    {
        try
        {
            // Auto refresh login tokens (NOTE: It is up to the app to handle the logic of when expired login tokens actually matter)
            Epic.OnlineServices.Connect.AddNotifyAuthExpirationOptions loginOptions = new();
            Platform.GetConnectInterface().AddNotifyAuthExpiration(ref loginOptions, null, (ref Epic.OnlineServices.Connect.AuthExpirationCallbackInfo data) =>
            {
                Log.Always("Refreshing EOS login");
                EosManager.Login(true, success =>
                {
                    Log.Always($"EOS login refreshed with success: {success}");
                });
            });
        }
        catch { }
    }

    private static void QuerySanctions(Epic.OnlineServices.ProductUserId user)
    {
        Epic.OnlineServices.Sanctions.QueryActivePlayerSanctionsOptions options = new()
        {
            TargetUserId = user,
            LocalUserId = user
        };

        Platform.GetSanctionsInterface().QueryActivePlayerSanctions(ref options, null, (ref Epic.OnlineServices.Sanctions.QueryActivePlayerSanctionsCallbackInfo data) =>
        {
            if (data.ResultCode != Epic.OnlineServices.Result.Success)
            {
                Log.Error($"Sanctions query failed: {data.ResultCode}", "[color=brown]EOS[/color]");
                return;
            }

            Epic.OnlineServices.Sanctions.GetPlayerSanctionCountOptions countOptions = new() { TargetUserId = user };
            IsSanctioned = Platform.GetSanctionsInterface().GetPlayerSanctionCount(ref countOptions) > 0;
        });
    }

    /// <summary>
    /// Looks up the display names of the given users in one query. On success the names come in the order of
    /// the ids, null for a user whose info could not be copied; on failure the list is null.
    /// </summary>
    public static void ResolveUserNames(List<Epic.OnlineServices.ProductUserId> userIds, Action<bool, List<string>> onComplete)
    {
        Epic.OnlineServices.Connect.QueryProductUserIdMappingsOptions options = new()
        {
            LocalUserId = LocalUser,
            ProductUserIds = userIds.ToArray()
        };

        Platform.GetConnectInterface().QueryProductUserIdMappings(ref options, null, (ref Epic.OnlineServices.Connect.QueryProductUserIdMappingsCallbackInfo data) =>
        {
            if (data.ResultCode != Epic.OnlineServices.Result.Success)
            {
                Log.Error($"Resolving user names failed: {data.ResultCode}", "[color=brown]EOS[/color]");
                onComplete?.Invoke(false, null);
                return;
            }

            var userNames = new List<string>(userIds.Count);
            foreach (var userId in userIds)
            {
                Epic.OnlineServices.Connect.CopyProductUserInfoOptions copyOptions = new() { TargetUserId = userId };
                var result = Platform.GetConnectInterface().CopyProductUserInfo(ref copyOptions, out var accountInfo);
                userNames.Add(result == Epic.OnlineServices.Result.Success && accountInfo.HasValue ? (string)accountInfo.Value.DisplayName : null);
            }

            onComplete?.Invoke(true, userNames);
        });
    }

    private static void SetUser(Epic.OnlineServices.ProductUserId user)
    {
        LocalUser = user;
        LocalUserId = user != null ? user.ToString() : null;

        if (user != null)
            QuerySanctions(user);
    }
}
