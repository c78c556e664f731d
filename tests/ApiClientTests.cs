using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using JiasuqiClient;
using Xunit;

// Session, VpnManager and the engine's fixed ports are shared by all the tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JiasuqiClient.Tests
{
    /// <summary>Runs stubs/api_server.py on a free loopback port and points ApiClient at it.</summary>
    public class ApiServerFixture : IDisposable
    {
        private readonly Process server;

        public ApiServerFixture()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder until one holds stubs. If no ancestor has one,
            // dir becomes null and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            // Binding port 0 makes the OS pick a free port. It is released at once so the Python
            // stub can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs", "api_server.py") + "\" " + port) { UseShellExecute = false });
            Environment.SetEnvironmentVariable("JIASUQI_API_URL", "http://127.0.0.1:" + port + "/api/");
            // Polls for up to 100 × 100 ms, about 10 seconds, until the stub accepts a connection.
            // If it never does, the constructor still returns and the tests fail on their first
            // request.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            server.Kill();
            Environment.SetEnvironmentVariable("JIASUQI_API_URL", null);
        }
    }

    public class ApiClientTests : IClassFixture<ApiServerFixture>, IDisposable
    {
        /// <summary>
        /// The fixture is taken only so xUnit starts the stub once for this class.
        /// </summary>
        public ApiClientTests(ApiServerFixture server) { }

        public void Dispose()
        {
            // Clears the token after each test, so a later test never starts signed in.
            Session.Token = "";
        }

        // The body as LoginForm builds it, with a username no other test has taken.
        private static Dictionary<string, string> NewAccount(string password)
        {
            var body = new Dictionary<string, string>();
            // Eight hex digits of a fresh GUID keep usernames apart across tests and runs against
            // the same stub process.
            body["username"] = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            body["password"] = password;
            return body;
        }

        [Fact]
        public void RegisterThenSignInGiveTokenAndUser()
        {
            var body = NewAccount("secret");
            var registered = ApiClient.Post<LoginResult>("auth/register", body);
            Assert.True(registered.IsSuccess);
            Assert.NotEmpty(registered.data.token);
            Assert.Equal(body["username"], registered.data.user.username);

            var signedIn = ApiClient.Post<LoginResult>("auth/login", body);
            Assert.True(signedIn.IsSuccess);
            Assert.NotEmpty(signedIn.data.token);
            Assert.Equal(body["username"], signedIn.data.user.username);
        }

        [Fact]
        public void RefusalsCarryTheServerMessage()
        {
            var body = NewAccount("secret");
            Assert.True(ApiClient.Post<LoginResult>("auth/register", body).IsSuccess);

            var taken = ApiClient.Post<LoginResult>("auth/register", body);
            Assert.False(taken.IsSuccess);
            Assert.Equal("用户名已存在", taken.msg);

            body["password"] = "wrong";
            var wrong = ApiClient.Post<LoginResult>("auth/login", body);
            Assert.False(wrong.IsSuccess);
            Assert.Equal("用户名或密码错误", wrong.msg);
            // A refused request yields null from PostData rather than throwing.
            Assert.Null(ApiClient.PostData<LoginResult>("auth/login", body));
        }

        [Fact]
        public void NodesNeedTheToken()
        {
            // This runs with no token, which relies on Dispose having cleared it.
            Assert.False(ApiClient.Get<NodeList>("nodes").IsSuccess);

            Session.Token = ApiClient.PostData<LoginResult>("auth/register", NewAccount("secret")).token;
            var res = ApiClient.Get<NodeList>("nodes");
            Assert.True(res.IsSuccess);
            Assert.Equal("香港 01", res.data.nodes[0].name);
            Assert.Equal("www.microsoft.com", res.data.nodes[0].reality.server_name);
        }
    }
}
