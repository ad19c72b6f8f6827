/*
 * Checks internet reachability with one Godot HTTP request, treating response code 200 or 204 as
 * online; the handler clears the busy flag, records Status, logs it, invokes the optional callback
 * and frees the request node.
 */
using System;
using Godot;

public enum NetworkOnlineStatus
{
    Online = 1,
    Offline = 2,
}

public static class NetworkCheck
{
    private static bool _isChecking;
    public static NetworkOnlineStatus Status { get; private set; }

    public static void StartOnlineCheck(Action<bool> onComplete = null)
    {
        // While a probe is in flight, later calls return at once and their callback is never
        // invoked.
        if (_isChecking)
        {
            return;
        }

        _isChecking = true;
        var request = new HttpRequest();
        Game.RootNode.AddChild(request);
        
        request.RequestCompleted += OnHttpRequestCompleted;
        request.Request("http://www.msftconnecttest.com/connecttest.txt");
        return;
        
        void OnHttpRequestCompleted(long result, long code, string[] headers, byte[] body)
        {
            _isChecking = false;
            var isOnline = code == 200 || code == 204;
            Status = isOnline ? NetworkOnlineStatus.Online : NetworkOnlineStatus.Offline;
            Log.Always($"NetworkCheck: {Status}");
            onComplete?.Invoke(isOnline);
            request.QueueFree();
        }
    }
}
