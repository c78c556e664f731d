using System.Drawing;
using System.Windows.Forms;

namespace JiasuqiClient.Forms
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        private Panel pnlHeader;
        private Label lblTitle;
        private Label lblUser;

        private Label lblNodes;
        private ListBox lstNodes;
        private Label lblState;
        private Label lblUpload;
        private Label lblDownload;
        private Button btnConnect;
        private Timer timer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlHeader = new Panel();
            this.lblTitle = new Label();
            this.lblUser = new Label();
            this.lblNodes = new Label();
            this.lstNodes = new ListBox();
            this.lblState = new Label();
            this.lblUpload = new Label();
            this.lblDownload = new Label();
            this.btnConnect = new Button();
            this.timer = new Timer(this.components);
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(440, 560);
            this.BackColor = UiTheme.Bg;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "极速加速器";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);

            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Height = 120;
            this.pnlHeader.BackColor = UiTheme.Primary;
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Controls.Add(this.lblUser);

            this.lblTitle.Text = "极速加速器";
            this.lblTitle.Font = new Font("微软雅黑", 24F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = UiTheme.White;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(150, 28);

            this.lblUser.Font = new Font("微软雅黑", 9F);
            this.lblUser.ForeColor = UiTheme.White;
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(150, 80);

            this.lblNodes.Text = "选择节点";
            this.lblNodes.Font = new Font("微软雅黑", 9F);
            this.lblNodes.ForeColor = UiTheme.TextMuted;
            this.lblNodes.AutoSize = true;
            this.lblNodes.Location = new System.Drawing.Point(40, 140);
            this.lstNodes.Location = new System.Drawing.Point(40, 162);
            this.lstNodes.Size = new System.Drawing.Size(360, 200);
            this.lstNodes.Font = new Font("微软雅黑", 10F);
            this.lstNodes.BackColor = UiTheme.White;
            this.lstNodes.ForeColor = UiTheme.TextDark;
            this.lstNodes.DisplayMember = "name";

            this.lblState.Text = "未连接";
            this.lblState.Font = new Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.lblState.ForeColor = UiTheme.TextDark;
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(40, 378);

            this.lblUpload.Text = "上传：0 B";
            this.lblUpload.Font = new Font("微软雅黑", 9F);
            this.lblUpload.ForeColor = UiTheme.TextMuted;
            this.lblUpload.AutoSize = true;
            this.lblUpload.Location = new System.Drawing.Point(40, 414);

            this.lblDownload.Text = "下载：0 B";
            this.lblDownload.Font = new Font("微软雅黑", 9F);
            this.lblDownload.ForeColor = UiTheme.TextMuted;
            this.lblDownload.AutoSize = true;
            this.lblDownload.Location = new System.Drawing.Point(220, 414);

            this.btnConnect.Text = "连 接";
            this.btnConnect.Font = new Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.btnConnect.FlatStyle = FlatStyle.Flat;
            this.btnConnect.FlatAppearance.BorderSize = 0;
            this.btnConnect.BackColor = UiTheme.Accent;
            this.btnConnect.ForeColor = UiTheme.White;
            this.btnConnect.Location = new System.Drawing.Point(40, 460);
            this.btnConnect.Size = new System.Drawing.Size(360, 42);
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);

            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);

            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.lblDownload);
            this.Controls.Add(this.lblUpload);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.lstNodes);
            this.Controls.Add(this.lblNodes);
            this.Controls.Add(this.pnlHeader);

            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
