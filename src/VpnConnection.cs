using System;
using System.Threading.Tasks;

namespace JiasuqiClient
{
    public enum VpnState
    {
        Disconnected,
        Connecting,
        Connected,
        Failed
    }

    public class VpnConnection
    {
        private const int AdapterCreateTimeoutSeconds = 15;
        private const int MaxStartAttempts = 2;

        private VpnState _state = VpnState.Disconnected;
        private NodeConfig _node;
        private int _startAttempt;
        private DateTime _stateSince = DateTime.MinValue;
        private int _session; // incremented on every new user action / fallback attempt

        public VpnState State { get { return _state; } }
        public bool IsActive
        {
            get { return _state == VpnState.Connecting || _state == VpnState.Connected; }
        }

        public event Action<VpnState> StateChanged;

        public void Connect(NodeConfig cfg)
        {
            _node = cfg;
            _startAttempt = 0;
            int session = ++_session;
            _busy = true;

            Task.Run(() =>
            {
                try
                {
                    lock (_engineLock)
                    {
                        if (session != _session) return;
                        VpnManager.Stop();
                        VpnManager.CleanupResidualAdapter();
                        System.Threading.Thread.Sleep(500);
                        VpnManager.Start(_node);
                    }
                    if (session != _session) return;

                    _stateSince = DateTime.Now;
                    _busy = false;
                    SetState(VpnState.Connecting);
                }
                catch
                {
                    if (session != _session) return;
                    _busy = false;
                    SetState(VpnState.Failed);
                }
            });
        }

        public void Disconnect()
        {
            // An in-flight task that has not started the engine yet skips it; one that has is
            // stopped here, since the stop waits for its start to finish.
            int session = ++_session; // cancel any in-flight connect/restart work
            _busy = true;

            Task.Run(() =>
            {
                lock (_engineLock)
                {
                    // A newer Connect has taken over, and its own task stops the engine first.
                    if (session != _session) return;
                    try { VpnManager.Stop(); } catch { }
                    _busy = false;
                    SetState(VpnState.Disconnected);
                }
            });
        }

        public void Tick()
        {
            // While background stop/start work is running, skip the checks so a half-started
            // process is not judged as failed or timed out.
            if (_busy) return;

            if (_state == VpnState.Connecting)
            {
                HandleConnecting();
            }
        }

        // ---- internals ----

        private bool _busy;
        // Held while a task stops or starts the engine, so a later action's task cannot run between.
        private readonly object _engineLock = new object();

        private void HandleConnecting()
        {
            if (VpnManager.IsAdapterExists())
            {
                SetState(VpnState.Connected);
                return;
            }

            if (!VpnManager.IsRunning)
            {
                // process died without creating the adapter
                SetState(VpnState.Failed);
                return;
            }

            double elapsed = (DateTime.Now - _stateSince).TotalSeconds;
            if (elapsed >= AdapterCreateTimeoutSeconds)
            {
                // With MaxStartAttempts at 2, the process is started at most three times: the
                // first start plus two restarts, each allowed 15 seconds.
                if (_startAttempt < MaxStartAttempts)
                {
                    _startAttempt++;
                    RestartSession();
                }
                else
                {
                    SetState(VpnState.Failed);
                }
            }
        }

        private void RestartSession()
        {
            // Captures the current session without incrementing it, so a restart stays part of the
            // same user action and a Disconnect still cancels it.
            int session = _session;
            _busy = true;

            Task.Run(() =>
            {
                try
                {
                    lock (_engineLock)
                    {
                        if (session != _session) return;
                        VpnManager.Stop();
                        VpnManager.CleanupResidualAdapter();
                        System.Threading.Thread.Sleep(500);
                        VpnManager.Start(_node);
                    }
                    // A Disconnect or newer Connect during the stop/start bumps _session, so this
                    // older run exits without touching state or clearing _busy, and that action's
                    // own task then stops the engine it started.
                    if (session != _session) return;

                    // The timeout is measured from here, after Start returns, so the stop,
                    // cleanup and 500 ms wait do not count against it.
                    _stateSince = DateTime.Now;
                    _busy = false;
                    SetState(VpnState.Connecting);
                }
                catch
                {
                    if (session != _session) return;
                    _busy = false;
                    SetState(VpnState.Failed);
                }
            });
        }

        private void SetState(VpnState s)
        {
            // Repeating the same state raises no event, so a restart that returns to Connecting is
            // silent to listeners.
            if (_state == s) return;
            _state = s;
            var h = StateChanged;
            // Often called from a Task.Run thread, so handlers may run off the UI thread.
            if (h != null) h(s);
        }
    }
}
