/*
 * Talks to the Crowd Control service over the inherited websocket and its HTTP API through a fixed
 * handshake. Once the socket connects it sends whoami, whose reply carries the connection ID that
 * lets LoginWith open the browser sign-in. The login-success message then supplies a token, and
 * its decoded JWT payload gives the user ID to subscribe with. A subscription result raises
 * OnLoggedIn and starts a game session over HTTPS, and StopSession later needs that session's ID.
 * Incoming effect requests are either answered at once with a temporary failure or queued as
 * CCEffectInstance objects, and FinishEffect reports outcomes back over the socket.
 */
using Godot;
using Godot.Collections;
using System;
using System.Collections.Generic;

public partial class CrowdControlConnection : GenericTwitchConnection
{
    public System.Action OnReadyToLogin = null;
    public System.Action OnLoggedIn = null;

    private string connectionId;
    private string token;
    /// <summary>
    /// True once a login-success message has stored a token; Subscribe, FinishEffect and every HTTP
    /// call send this token.
    /// </summary>
    public bool IsLoggedIn { get => token.IsNotNullOrEmpty(); }

    /// <summary>
    /// Decoded JWT payload; Subscribe reads its ccUID field.
    /// </summary>
    private Dictionary jwtObject;

    /// <summary>
    /// Set from the StartSession response and sent back by StopSession; if StopSession runs before
    /// that response, the ID field is sent empty.
    /// </summary>
    private string gameSessionId;

    public CrowdControlConnection() { }

    public CrowdControlConnection(string id, CrowdControlEffectMapping mapping) : base(id, mapping)
    {
        
    }

    public override void _EnterTree()
    {
        base._EnterTree();
        if (webSocket != null)
        {
            // The handler runs on every connect, so a reconnect asks whoami again and OnReceived
            // stores a fresh connection ID.
            webSocket.OnConnected += (WebSocketClientThreaded socket) =>
            {
                webSocket?.Send("{ \"action\": \"whoami\" }");
            };
        }
    }

    protected override void ConnectSocket()
    {
        try
        {
            webSocket?.Start("wss://pubsub.crowdcontrol.live/");
        }
        catch
        {
        }
    }

    protected override void OnReceived(WebSocketClientThreaded socket, string msg)
    {
        try
        {
            if (string.IsNullOrEmpty(msg))
            {
                return;
            }

            // Plain pong replies are not JSON, so they are dropped before parsing.
            if (msg == "pong")
            {
                return;
            }

            var json = Json.ParseString(msg);
            var jsonObj = json.AsGodotDictionary();
            // Each message type has its own if, and messages without a type field are ignored.
            if (jsonObj.TryGetValue("type", out var type))
            {
                if (type.AsString() == "whoami")
                {
                    var payload = jsonObj["payload"];
                    // LoginWith returns false until this ID is set.
                    connectionId = payload.AsGodotDictionary()["connectionID"].AsString();
                    OnReadyToLogin?.Invoke();
                }
                if (type.AsString() == "login-success")
                {
                    var data = jsonObj["payload"].AsGodotDictionary();
                    if (!data.ContainsKey("token"))
                    {
                        Log.Error("No token in login success response. Login failed.");
                        return;
                    }
                    token = data["token"].AsString();
                    // The decoded payload must be stored before Subscribe, which reads ccUID from
                    // it.
                    var decoded = DecodeJWT(token);
                    jwtObject = Json.ParseString(decoded).AsGodotDictionary();
                    Subscribe();
                }
                if (type.AsString() == "subscription-result")
                {
                    // Any subscription result counts as logged in, whatever it contains; starting
                    // the session relies on the token stored by the earlier login-success step.
                    OnLoggedIn?.Invoke();
                    StartSession();
                }
                if (type.AsString() == "effect-request")
                {
                    var payload = jsonObj["payload"].AsGodotDictionary();
                    var effectData = payload["effect"].AsGodotDictionary();
                    var effectId = effectData["effectID"].AsString();
                    var effect = GetEffectForId(effectId);
                    // Unknown or currently unrunnable effects get failTemporary right away instead
                    // of being queued; FinishEffect reads only the payload, so a null effect still
                    // gets a response.
                    if (effect == null || !effect.CanRun())
                    {
                        FinishEffect(effect, payload, "failTemporary");
                        return;
                    }
                    var requester = payload["requester"].AsGodotDictionary()["name"].AsString();
                    // Queued with the requester's display name in the inherited _effectInstances
                    // list for later processing.
                    _effectInstances.Add(new(effect, payload, requester));
                }
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Returns false only while no connection ID has arrived from whoami; otherwise true, even if
    /// opening the browser throws. A null platform is sent as an empty value.
    /// </summary>
    public bool LoginWith(string platform)
    {
        try
        {
            if (!connectionId.IsNotNullOrEmpty())
            {
                return false;
            }
            OS.ShellOpen("https://auth.crowdcontrol.live/?platform=" + Uri.EscapeDataString(platform ?? "") + "&connectionID=" + Uri.EscapeDataString(connectionId));
        }
        catch
        {
        }
        return true;
    }

    void Subscribe()
    {
        try
        {
            // The topic is pub/ followed by the user ID from the JWT; the JSON is built by string
            // interpolation, so token and ID go in verbatim.
            var ccUID = jwtObject["ccUID"].AsString();
            var msg = @$"{{
  ""action"": ""subscribe"",
  ""data"": {{
    ""token"": ""{token}"",
    ""topics"": [
      ""pub/{ccUID}""
    ]
  }}
}}";
            webSocket?.Send(msg);
        }
        catch
        {

        }
    }
    public void StartSession()
    {
        try
        {
            // Registers this game pack with an empty report list; the callback keeps the returned
            // session ID for StopSession.
            var data = @$"{{
  ""gamePackID"": ""{gameId}"",
  ""effectReportArgs"": []
}}";
            var url = $"https://openapi.crowdcontrol.live/game-session/start";
            DoHttpRequest(url, data, (dict) =>
            {
                gameSessionId = dict["gameSessionID"].AsString();
            });
        }
        catch
        {

        }
    }
    public void StopSession()
    {
        try
        {
            // Queued requests are cleared before the session ends, and the stop response is
            // ignored.
            ClearQueuedEffects();
            var jsonText = @$"{{
  ""gameSessionID"": ""{gameSessionId}""
}}";
            var url = $"https://openapi.crowdcontrol.live/game-session/stop";
            DoHttpRequest(url, jsonText, (dict) =>
            {
            });
        }
        catch
        {

        }
    }
    void DoHttpRequest(string url, string json, System.Action<Dictionary> callback)
    {
        try
        {
            // A freed or invalid node cannot own the request child, so the call is skipped.
            if (!GodotExtensions.IsValid(this))
            {
                return;
            }

            // HttpRequest is a node and has to be in the scene tree to run, hence AddChild; the
            // callback receives the response body parsed as a JSON dictionary.
            var request = new HttpRequest();
            AddChild(request);
            request.RequestCompleted += (long result, long responseCode, string[] strings, byte[] body) =>
            {
                string bodyText = System.Text.Encoding.UTF8.GetString(body);
                GD.Print("Response Code: ", responseCode);
                GD.Print("Response Body: ", bodyText);
                var data = Json.ParseString(bodyText);
                var dict = data.AsGodotDictionary();
                callback(dict);
            };
            // Every call authenticates with the stored token, so session calls need a completed
            // login.
            string authorizationHeader = "Authorization: cc-auth-token " + token;
            string userAgent = "User-Agent: CrowdControlNet/1.0";
            string contentType = "Content-Type: application/json";
            string[] headers = new string[3] { authorizationHeader, userAgent, contentType };
            var error = request.Request(url, headers, HttpClient.Method.Post, json);
            if (error != Error.Ok)
            {
                GD.PrintErr("Failed to send request: ", error);
                // Only a failed send detaches the node here.
                RemoveChild(request);
            }
        }
        catch
        {

        }
    }
    /// <summary>
    /// Returns the JWT payload as text without checking the signature; a token with fewer than two
    /// dot-separated parts throws, and OnReceived's catch absorbs it.
    /// </summary>
    private string DecodeJWT(string input)
    {
        string[] tokenParts = input.Split('.'); // Split on . delimiter

        // Decode
        string val = tokenParts[1]; // Get payload
        val = val.Replace('_', '/').Replace('-', '+'); // Replace characters as necessary
        // Add padding if necessary
        switch (val.Length % 4)
        {
            // Base64 length must be a multiple of 4: a 10-character segment has remainder 2 and
            // gets "==" to reach 12, an 11-character one gets "=", and remainder 0 needs nothing.
            case 2:
                val += "==";
                break;
            case 3:
                val += "=";
                break;
        }
        // Get bytes from string and convert to UTF-8
        byte[] bytes = Convert.FromBase64String(val);
        return System.Text.Encoding.UTF8.GetString(bytes);
    }


    /// <summary>
    /// Sends an effectResponse RPC over the socket with the given status, such as failTemporary;
    /// the call and the response each get a fresh GUID, and the stamp is the current Unix time in
    /// whole seconds.
    /// </summary>
    protected override void FinishEffect(CCEffect effect, Dictionary payload, string status)
    {
        try
        {
            // The requestID from the original payload ties this response to its request.
            var requestId = payload["requestID"].AsString();

            var jsonText = @$"{{""action"":""rpc"",""data"":{{
  ""token"": ""{token}"",
  ""call"": {{
    ""type"": ""call"",
    ""id"": ""{Guid.NewGuid().ToString()}"",
    ""method"": ""effectResponse"",
    ""args"": [{{
  ""id"": ""{Guid.NewGuid().ToString()}"",
  ""request"": ""{requestId}"",
  ""status"": ""{status}"",
  ""message"": """",
  ""stamp"": {(long)Time.GetUnixTimeFromSystem()}
}}]
  }}
}}}}";

            webSocket.Send(jsonText);
        }
        catch
        {

        }
    }
}
