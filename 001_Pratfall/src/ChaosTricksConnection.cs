/*
 * Connects to a local WebSocket endpoint and turns incoming event messages into queued effect
 * instances. Each message is parsed as JSON, and only "event" messages are handled. Their "data"
 * string is split into key/value pairs, the EventID is resolved to an effect, and a
 * CCEffectInstance is added to _effectInstances for the UserName when the effect can run.
 */
using Godot;
using Godot.Collections;
using System;
using System.Collections.Generic;

public partial class ChaosTricksConnection : GenericTwitchConnection
{
    public bool IsConnected()
    {
        // Reports false when the socket has not been created yet, rather than failing on a null
        // reference.
        return webSocket != null && webSocket.IsConnected;
    }

    public ChaosTricksConnection() : base() { }
    public ChaosTricksConnection(string id, CrowdControlEffectMapping mapping) : base(id, mapping) { }

    protected override void ConnectSocket()
    {
        // The endpoint path includes gameId, so that value must be set before the socket connects.
        webSocket.Start($"ws://127.0.0.1:13715/chaostricks_{gameId}");
    }

    protected override void OnReceived(WebSocketClientThreaded socket, string msg)
    {
        Variant dataParsed = Json.ParseString(msg);
        Godot.Collections.Dictionary data = dataParsed.AsGodotDictionary();

        // Messages without a "type" key, or with any other type, are ignored.
        if (data.TryGetValue("type", out Variant type) && type.AsString() == "event")
        {
            string innerData = data["data"].AsString();
            var innerParsed = ParseData(innerData);

            if (innerParsed.ContainsKey("EventID") && innerParsed.ContainsKey("UserName"))
            {
                string effectId = innerParsed["EventID"];
                // This one incoming id is remapped, so it triggers the "bonk" effect instead.
                if (effectId == "spawn_random_animal")
                {
                    effectId = "bonk";
                }

                CCEffect effect = GetEffectForId(effectId);
                string user = innerParsed["UserName"];

                // An unknown id returns null and is dropped silently, just like an effect whose
                // CanRun is false.
                if (effect != null && effect.CanRun())
                {
                    _effectInstances.Add(new CCEffectInstance(effect, new Godot.Collections.Dictionary(), user));
                }
            }
        }
    }

    /// <summary>
    /// Splits on '&amp;' and then on '='. For example, "EventID=bonk&amp;UserName=x&amp;flag" gives
    /// EventID→"bonk", UserName→"x" and flag→"". A repeated key keeps its last value, and for
    /// "a=b=c" only "b" is stored.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, string> ParseData(string data)
    {
        var parts = data.Split('&');
        var result = new System.Collections.Generic.Dictionary<string, string>();
        foreach (var part in parts)
        {
            if (part.Contains("="))
            {
                var pair = part.Split('=');
                result[pair[0]] = pair[1];
            }
            else
            {
                result[part] = "";
            }
        }
        return result;
    }
}
