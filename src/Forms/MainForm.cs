using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using JiasuqiClient.Helpers;

namespace JiasuqiClient.Forms
{
    public partial class MainForm : Form
    {
        private readonly VpnConnection vpn = new VpnConnection();

        public MainForm()
        {
            InitializeComponent();
            if (Session.CurrentUser != null)
                lblUser.Text = "当前用户：" + Session.CurrentUser.username;
            // StateChanged is raised on Task.Run threads, so the labels are updated on the UI
            // thread.
            vpn.StateChanged += state => BeginInvoke(new Action(() => ShowState(state)));
        }

        private async void MainForm_Load(object sender, EventArgs e)
        {
            timer.Start();
            try
            {
                ApiResponse<NodeList> res = await Task.Run(() => ApiClient.Get<NodeList>("nodes"));
                if (res != null && res.IsSuccess && res.data != null)
                    lstNodes.DataSource = res.data.nodes;
                else
                    MessageBox.Show(res != null ? res.msg : "获取节点失败");
            }
            catch (Exception ex)
            {
                MessageBox.Show("网络错误：" + ex.Message);
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (vpn.IsActive)
            {
                vpn.Disconnect();
                return;
            }
            var node = lstNodes.SelectedItem as Node;
            if (node == null)
            {
                MessageBox.Show("请选择节点");
                return;
            }
            vpn.Connect(node);
        }

        private void ShowState(VpnState state)
        {
            switch (state)
            {
                case VpnState.Connecting: lblState.Text = "连接中…"; break;
                case VpnState.Connected: lblState.Text = "已连接"; break;
                case VpnState.Failed: lblState.Text = "连接失败"; break;
                default: lblState.Text = "未连接"; break;
            }
            btnConnect.Text = vpn.IsActive ? "断 开" : "连 接";
        }

        private async void timer_Tick(object sender, EventArgs e)
        {
            vpn.Tick();
            if (vpn.State != VpnState.Connected) return;
            long upload = 0, download = 0;
            // The query starts the engine's own process and waits for it, so it runs off the UI
            // thread.
            await Task.Run(() => VpnManager.QueryTraffic(out upload, out download));
            lblUpload.Text = "上传：" + FormatHelper.FormatBytes(upload);
            lblDownload.Text = "下载：" + FormatHelper.FormatBytes(download);
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The hidden LoginForm keeps the message loop alive, so closing this window ends the
            // program and Program's ApplicationExit handler stops the engine.
            Application.Exit();
        }
    }
}
