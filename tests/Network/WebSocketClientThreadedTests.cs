/*
 * An HttpListener on a free loopback port accepts one WebSocket and sends one text message of 5097
 * UTF-8 bytes: 4095 'a', the two bytes of "é", then 1000 'b'. The client is pumped with Update
 * until OnReceived fires, then stopped. The assertion allows exactly one message equal to the sent
 * string, so split reads must be joined before the bytes are decoded.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Tests.Networking
{
    // A loopback server sends one text message; the client must hand it on whole.
    public class WebSocketClientThreadedTests
    {
        /// <summary>
        /// Binding port 0 makes the OS choose an unused port. The probe is stopped at once so that
        /// the HttpListener can take the port.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public async Task Received_TextLongerThanBufferWithSplitCharacter_ArrivesAsOneMessage()
        {
            // The two bytes of "é" sit on both sides of the 4096-byte read.
            string sent = new string('a', 4095) + "é" + new string('b', 1000);
            int port = FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // After sending, the server waits for a receive so that the socket stays open until
            // the client closes it. Any error during that teardown is swallowed, so the task
            // always ends.
            var server = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                var socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
                await socket.SendAsync(Encoding.UTF8.GetBytes(sent), WebSocketMessageType.Text, true, CancellationToken.None);
                try
                {
                    await socket.ReceiveAsync(new byte[16], CancellationToken.None);
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
                }
                catch (Exception) { }
            });

            var client = new WebSocketClientThreaded();
            var received = new List<string>();
            client.OnReceived += (_, message) => received.Add(message);
            client.Start($"ws://127.0.0.1:{port}/");
            // The 10-second deadline keeps the loop from spinning forever if nothing arrives.
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (received.Count == 0 && DateTime.UtcNow < deadline)
            {
                client.Update();
                Thread.Sleep(10);
            }
            // A further 200 ms and one more Update give a wrongly split second piece time to show
            // up, so the equality check would catch it.
            Thread.Sleep(200);
            client.Update();
            client.Stop();
            // The 5-second cap keeps a stuck server task from hanging the test.
            await Task.WhenAny(server, Task.Delay(TimeSpan.FromSeconds(5)));

            Assert.Equal(new[] { sent }, received);
        }
    }
}
