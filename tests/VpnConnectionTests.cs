using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using JiasuqiClient;
using Xunit;

namespace JiasuqiClient.Tests
{
    /// <summary>Runs bin/xray.exe, the engine stand-in that the build copies beside the tests.</summary>
    public class VpnConnectionTests : IDisposable
    {
        public void Dispose()
        {
            VpnManager.Stop();
        }

        private static NodeConfig Node(string uuid)
        {
            return new NodeConfig
            {
                host = "127.0.0.1",
                port = 443,
                uuid = uuid,
                reality = new RealityConfig { public_key = "key", short_id = "01" }
            };
        }

        // Ticks as MainForm's timer does, for at most 30 seconds.
        private static void TickUntil(VpnConnection vpn, VpnState state)
        {
            for (int i = 0; i < 300 && vpn.State != state; i++)
            {
                vpn.Tick();
                Thread.Sleep(100);
            }
            Assert.Equal(state, vpn.State);
        }

        private static byte[] ReadExact(NetworkStream stream, int count)
        {
            var buffer = new byte[count];
            // Read may return fewer bytes than asked, so this loops. A return of 0 means the peer
            // closed early.
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0) throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }

        [Fact]
        public async Task ConnectCountsTrafficThroughSocksAndDisconnectStopsTheEngine()
        {
            var vpn = new VpnConnection();
            vpn.Connect(Node("6f1c2a3e-8b4d-4c5e-9f60-7a8b9c0d1e2f"));
            TickUntil(vpn, VpnState.Connected);
            Assert.True(VpnManager.IsAdapterExists());

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var target = Task.Run(() =>
            {
                using (var peer = listener.AcceptTcpClient())
                {
                    ReadExact(peer.GetStream(), 100);
                    peer.GetStream().Write(new byte[250], 0, 250);
                }
            });
            using (var client = new TcpClient("127.0.0.1", 1080))
            {
                var stream = client.GetStream();
                // SOCKS5 greeting: version 5, one method, method 0 (no authentication). The reply
                // is two bytes.
                stream.Write(new byte[] { 5, 1, 0 }, 0, 3);
                ReadExact(stream, 2);
                stream.Write(new byte[] { 5, 1, 0, 1, 127, 0, 0, 1, (byte)(port >> 8), (byte)port }, 0, 10);
                // An IPv4 reply is 10 bytes, and byte 1 being 0 means the connect succeeded.
                Assert.Equal(0, ReadExact(stream, 10)[1]);
                stream.Write(new byte[100], 0, 100);
                ReadExact(stream, 250);
            }
            // The target must finish its read and write before the counters are queried.
            await target;
            listener.Stop();

            long upload, download;
            VpnManager.QueryTraffic(out upload, out download);
            // Exactly the payload sizes are expected, so the SOCKS handshake bytes must not be
            // counted.
            Assert.Equal(100, upload);
            Assert.Equal(250, download);

            vpn.Disconnect();
            TickUntil(vpn, VpnState.Disconnected);
            Assert.False(VpnManager.IsRunning);
            Assert.False(VpnManager.IsAdapterExists());
        }

        [Fact]
        public void DisconnectRightAfterConnectLeavesTheEngineStopped()
        {
            var vpn = new VpnConnection();
            vpn.Connect(Node("6f1c2a3e-8b4d-4c5e-9f60-7a8b9c0d1e2f"));
            vpn.Disconnect();
            // No Tick is called here, so Disconnect alone must leave the state Disconnected and
            // the engine stopped, even while it is still starting.
            Thread.Sleep(3000);
            Assert.Equal(VpnState.Disconnected, vpn.State);
            Assert.False(VpnManager.IsRunning);
        }

        [Fact]
        public void EngineRefusingTheNodeFails()
        {
            var vpn = new VpnConnection();
            // The engine rejects an invalid uuid, so the connection must end Failed with no
            // process left running.
            vpn.Connect(Node("not-a-uuid"));
            TickUntil(vpn, VpnState.Failed);
            Assert.False(VpnManager.IsRunning);
        }

        [Fact]
        public void BuildConfigFillsDefaultsAndPassesRealityThrough()
        {
            // An empty flow and a missing reality take defaults. publicKey then serializes as
            // null.
            string config = VpnManager.BuildConfig(new NodeConfig { host = "h", port = 1, uuid = "u", flow = "" });
            Assert.Contains("\"flow\":\"xtls-rprx-vision\"", config);
            Assert.Contains("\"serverName\":\"www.microsoft.com\"", config);
            Assert.Contains("\"fingerprint\":\"chrome\"", config);
            Assert.Contains("\"publicKey\":null", config);

            var node = Node("u");
            node.flow = "none";
            node.reality.server_name = "example.org";
            config = VpnManager.BuildConfig(node);
            Assert.Contains("\"flow\":\"none\"", config);
            Assert.Contains("\"serverName\":\"example.org\"", config);
            Assert.Contains("\"publicKey\":\"key\"", config);
        }
    }
}
