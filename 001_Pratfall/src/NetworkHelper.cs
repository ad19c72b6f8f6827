using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Godot;

public static class NetworkHelper
{
    private const int RoomCodeLength = 6;
    /// <summary>
    /// Letters and digits that cannot be mistaken for each other (no 0/O, 1/I).
    /// </summary>
    private const string RoomCodeCharacters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

    /// <summary>
    /// Opens and closes a listening socket, so the operating system asks about the firewall at
    /// start-up rather than when the first player joins.
    /// </summary>
    public static void TriggerFirewallPrompt()
    {
        try
        {
            var listener = new TcpListener(IPAddress.Any, 0);
            listener.Start();
            listener.Stop();
        }
        catch (Exception ex)
        {
            Log.Error($"Firewall prompt socket failed:\n{ex.Message}");
        }
    }

    public static string GetRoomCode()
    {
        var builder = new StringBuilder(RoomCodeLength);
        for (var i = 0; i < RoomCodeLength; i++)
        {
            builder.Append(RoomCodeCharacters[Random.Shared.Next(RoomCodeCharacters.Length)]);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Upper-cases the code and drops everything but letters and digits, so pasted or typed codes
    /// match the generated ones.
    /// </summary>
    public static string SanitizeRoomCode(string roomCode)
    {
        if (string.IsNullOrEmpty(roomCode))
        {
            return string.Empty;
        }

        var builder = new StringBuilder(roomCode.Length);
        foreach (var character in roomCode.Trim())
        {
            if (char.IsAsciiLetterOrDigit(character))
            {
                builder.Append(char.ToUpperInvariant(character));
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// FNV-1a hash of the node's path below the game root, which is the same on every peer that
    /// loaded the same level.
    /// </summary>
    public static uint GetDeterministicSceneStableValue(Node node)
    {
        var gameRoot = Network.Instance?.GameRoot;
        string path = gameRoot.IsValid() ? gameRoot.GetPathTo(node) : node.GetPath();

        unchecked
        {
            var hash = 2166136261u;
            foreach (var character in path)
            {
                hash ^= character;
                hash *= 16777619u;
            }
            return hash;
        }
    }
}
