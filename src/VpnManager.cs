/*
 * Runs one xray child process as the VPN engine and reads its traffic counters. Start calls Stop
 * to kill the tracked process and any other xray.exe at the same path, writes the BuildConfig
 * output into the bin folder beside the app, and then launches xray.exe there. The static
 * xrayProcess field is the only record of the engine and is shared by Start, Stop and IsRunning.
 * QueryTraffic runs the same executable as a client against the engine's local api port.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace JiasuqiClient {
    public static class VpnManager {
        /// <summary>
        /// Null before the first Start and after Stop. It may also hold a process that has already
        /// exited, which IsRunning checks for.
        /// </summary>
        private static Process xrayProcess;
        private static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer();

        public static bool IsRunning {
            get { return xrayProcess != null && !xrayProcess.HasExited; }
        }

        public static string XrayDir {
            // Resolved against the application base directory, not the current directory.
            get { return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "bin"); }
        }

        public static string XrayExe {
            get { return Path.Combine(XrayDir, "xray.exe"); }
        }

        public static string XrayConfigPath {
            get { return Path.Combine(XrayDir, "config.json"); }
        }

        /// <summary>
        /// Builds the xray JSON from the node's host, port and uuid, with defaults filled in for an
        /// empty flow, server name or fingerprint.
        /// </summary>
        public static string BuildConfig(NodeConfig node) {
            // A node without a reality block gets an empty one, so its public key and short id
            // serialize as null.
            var r = node.reality != null ? node.reality : new RealityConfig();
            string flow = string.IsNullOrEmpty(node.flow) ? "xtls-rprx-vision" : node.flow;
            string serverName = string.IsNullOrEmpty(r.server_name) ? "www.microsoft.com" : r.server_name;
            string fingerprint = string.IsNullOrEmpty(r.fingerprint) ? "chrome" : r.fingerprint;

            var config = new Dictionary<string, object> {
                {"log", new Dictionary<string, object> { {"loglevel", "debug"}, { "error", "xray-error.log"}, { "access", "xray-access.log"} }},
                { "dns", new Dictionary<string, object> {
                    { "servers", new object[] { "8.8.8.8", "1.1.1.1" } }
                }},
                { "stats", new Dictionary<string, object>() },
                { "api", new Dictionary<string, object> { { "tag", "api" }, { "services", new object[] { "StatsService" } } } },
                { "policy", new Dictionary<string, object> {
                    { "system", new Dictionary<string, object> {
                        { "statsInboundUplink", true },
                        { "statsInboundDownlink", true },
                        { "statsOutboundUplink", true },
                        { "statsOutboundDownlink", true }
                    }}
                }},
                { "inbounds", new List<object> {
                    new Dictionary<string, object> {
                        { "tag", "tun" },
                        { "protocol", "tun" },
                        { "settings", new Dictionary<string, object> {
                            { "name", "xray0" },
                            { "mtu", 1400 },
                            { "userLevel", 0 },
                            { "gateway", new object[] { "198.18.0.1/30" } },
                            { "dns", new object[] { "8.8.8.8", "1.1.1.1" } },
                            { "autoSystemRoutingTable", new object[] { "0.0.0.0/1", "128.0.0.0/1" } },
                            { "autoOutboundsInterface", "auto" }
                        }}
                    },
                    new Dictionary<string, object> {
                        { "tag", "api" },
                        { "listen", "127.0.0.1" },
                        { "port", 10085 },
                        { "protocol", "dokodemo-door" },
                        { "settings", new Dictionary<string, object> { { "address", "127.0.0.1" } } }
                    },
                    /* 本地SOCKS5入口 */
                    new Dictionary<string, object> { { "tag", "socks-in" }, { "listen", "127.0.0.1" }, { "port", 1080 }, { "protocol", "socks" }, { "settings", new Dictionary<string, object> { { "auth", "noauth" }, { "udp", true } } } }
                }},
                { "outbounds", new List<object> {
                    new Dictionary<string, object> {
                        { "tag", "proxy" },
                        { "protocol", "vless" },
                        { "settings", new Dictionary<string, object> {
                            { "vnext", new List<object> {
                                new Dictionary<string, object> {
                                    { "address", node.host },
                                    { "port", node.port },
                                    { "users", new List<object> {
                                        new Dictionary<string, object> { { "id", node.uuid }, { "encryption", "none"}, { "flow", flow } }
                                    }}
                                }
                            }}
                        }},
                        { "streamSettings", new Dictionary<string, object> {
                            { "network", "tcp" },
                            { "security", "reality" },
                            { "realitySettings", new Dictionary<string, object> {
                                { "serverName", serverName },
                                { "fingerprint", fingerprint },
                                { "publicKey", r.public_key },
                                { "shortId", r.short_id },
                                { "spiderX", "" }
                            }}
                        }},
                        { "mux", new Dictionary<string, object> { { "enabled", false } } }
                    }
                }},
                { "routing", new Dictionary<string, object> {
                    { "domainStrategy", "AsIs" },
                    { "rules", new List<object> {
                        new Dictionary<string, object> { { "type", "field" }, { "inboundTag", new object[] { "api" } }, { "outboundTag", "api" } },
                        new Dictionary<string, object> { { "type", "field" }, { "inboundTag", new object[] { "tun" } }, { "outboundTag", "proxy" } },
                        new Dictionary<string, object> { { "type", "field" }, { "inboundTag", new object[] { "socks-in" } }, { "outboundTag", "proxy" } }
                    }}
                }}
            };

            return Serializer.Serialize(config);
        }

        public static void Start(NodeConfig node) {
            // Stopping first keeps at most one engine running and frees the fixed local ports
            // before the new engine binds them.
            Stop();

            if (!Directory.Exists(XrayDir)) {
                Directory.CreateDirectory(XrayDir);
            }

            // Written without a byte order mark so the file begins directly with the JSON text.
            // Any earlier config is overwritten.
            File.WriteAllText(XrayConfigPath, BuildConfig(node), new UTF8Encoding(false));

            // The config path is quoted because the base directory may contain spaces, and
            // UseShellExecute must be false for CreateNoWindow to take effect. If xray.exe is
            // missing, this call throws and xrayProcess stays null.
            xrayProcess = Process.Start(new ProcessStartInfo {
                FileName = XrayExe,
                Arguments = "-c \"" + XrayConfigPath + "\"",
                WorkingDirectory = XrayDir,
                UseShellExecute = false,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            });
        }

        public static void Stop() {
            if (xrayProcess != null) {
                try {
                    if (!xrayProcess.HasExited) {
                        // Kill throws if the process exits between the check and the call. The
                        // empty catch absorbs that, and finally still disposes the process and
                        // clears the field.
                        xrayProcess.Kill();
                        xrayProcess.WaitForExit(3000);
                    }
                } catch {
                } finally {
                    xrayProcess.Dispose();
                    xrayProcess = null;
                }
            }
            // Runs even when nothing was tracked, so an engine left behind, for example by an
            // earlier run, is also stopped.
            KillOrphanXray();
        }

        /// <summary>托管进程退出后关闭仍在运行的 xray 实例（按可执行文件路径匹配）</summary>
        private static void KillOrphanXray() {
            try {
                // Comparing full, lower-cased paths makes the match case-insensitive and limits it
                // to this app's bin\xray.exe, so other programs named xray are left alone.
                string exePath = Path.GetFullPath(XrayExe).ToLowerInvariant();
                foreach (var p in Process.GetProcessesByName("xray")) {
                    try {
                        // Reading MainModule throws for processes that cannot be inspected. Those
                        // processes are skipped, and every handle is disposed either way.
                        if (Path.GetFullPath(p.MainModule.FileName).ToLowerInvariant() == exePath) {
                            p.Kill();
                            p.WaitForExit(2000);
                        }
                    } catch {
                    } finally {
                        try { p.Dispose(); } catch { }
                    }
                }
            } catch {
            }
        }

        /// <summary>True while the tun adapter that BuildConfig names exists.</summary>
        public static bool IsAdapterExists() {
            foreach (var ni in NetworkInterface.GetAllNetworkInterfaces()) {
                // Compared exactly, case included, with the tun name set in BuildConfig.
                if (ni.Name == "xray0") return true;
            }
            return false;
        }

        /// <summary>
        /// Waits up to five seconds for a stopped engine's adapter to go away, so that it is not
        /// taken for the next instance's.
        /// </summary>
        public static void CleanupResidualAdapter() {
            try {
                // Fifty checks 100 ms apart give the five-second limit. The loop ends early once
                // the adapter is gone and does not report which outcome happened.
                for (int i = 0; i < 50 && IsAdapterExists(); i++) {
                    System.Threading.Thread.Sleep(100);
                }
            } catch {
            }
        }

        public static void QueryTraffic(out long upload, out long download) {
            // Zeroed first so that a timeout or a failure to start reports 0 for both values.
            upload = 0;
            download = 0;
            try {
                var psi = new ProcessStartInfo {
                    FileName = XrayExe,
                    Arguments = "api statsquery --server=127.0.0.1:10085 -pattern \"outbound>>>proxy>>>traffic>>>\"",
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };
                using (var p = Process.Start(psi)) {
                    // Both pipes are drained on separate tasks so that a full buffer cannot stall
                    // the child process.
                    var outTask = Task.Run(() => p.StandardOutput.ReadToEnd());
                    Task.Run(() => p.StandardError.ReadToEnd());
                    // After five seconds the query is killed and both values stay 0.
                    if (!p.WaitForExit(5000)) {
                        try { p.Kill(); } catch { }
                        return;
                    }
                    string output = outTask.Result;
                    upload = ParseStatValue(output, "uplink");
                    download = ParseStatValue(output, "downlink");
                }
            } catch {
            }
        }

        private static long ParseStatValue(string output, string key) {
            // Finds the name ending in the key, then lazily skips ahead to the first value digits
            // after it. For example, name: "outbound>>>proxy>>>traffic>>>uplink" followed by
            // value: 4096 yields 4096.
            string pattern = "name:\\s*\"[^\"]*" + Regex.Escape(key) + "\"[\\s\\S]*?value:\\s*(\\d+)";
            var m = Regex.Match(output, pattern);
            if (m.Success) {
                return long.Parse(m.Groups[1].Value);
            }
            // A counter that is absent from the output counts as 0.
            return 0;
        }
    }
}
