using System.Drawing;
using System.Windows.Forms;

namespace JiasuqiClient.Forms
{
    partial class LoginForm
    {
        private System.ComponentModel.IContainer components = null;

        private Panel pnlHeader;
        private Label lblTitle;
        private Label lblSub;

        private Panel pnlLogin;
        private Label lblUser;
        private TextBox txtUsername;
        private Label lblPass;
        private TextBox txtPassword;
        private Button btnLogin;
        private LinkLabel linkRegister;

        private Panel pnlRegister;
        private Label lblRegUser;
        private TextBox txtRegUsername;
        private Label lblRegPass;
        private TextBox txtRegPassword;
        private Label lblRegConfirm;
        private TextBox txtRegConfirm;
        private Label lblReferrer;
        private TextBox txtReferrer;
        private Button btnRegister;
        private LinkLabel linkLogin;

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
            this.pnlHeader = new Panel();
            this.lblTitle = new Label();
            this.lblSub = new Label();
            this.pnlLogin = new Panel();
            this.lblUser = new Label();
            this.txtUsername = new TextBox();
            this.lblPass = new Label();
            this.txtPassword = new TextBox();
            this.btnLogin = new Button();
            this.linkRegister = new LinkLabel();
            this.pnlRegister = new Panel();
            this.lblRegUser = new Label();
            this.txtRegUsername = new TextBox();
            this.lblRegPass = new Label();
            this.txtRegPassword = new TextBox();
            this.lblRegConfirm = new Label();
            this.txtRegConfirm = new TextBox();
            this.lblReferrer = new Label();
            this.txtReferrer = new TextBox();
            this.btnRegister = new Button();
            this.linkLogin = new LinkLabel();
            this.pnlHeader.SuspendLayout();
            this.pnlLogin.SuspendLayout();
            this.pnlRegister.SuspendLayout();
            this.SuspendLayout();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(440, 560);
            this.BackColor = UiTheme.Bg;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "极速加速器";

            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Height = 120;
            this.pnlHeader.BackColor = UiTheme.Primary;
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Controls.Add(this.lblSub);

            this.lblTitle.Text = "极速加速器";
            this.lblTitle.Font = new Font("微软雅黑", 24F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(150, 28);

            this.lblSub.Text = "全球节点 · 稳定低延迟 · 安全加密";
            this.lblSub.Font = new Font("微软雅黑", 9F);
            this.lblSub.ForeColor = Color.FromArgb(200, 225, 255);
            this.lblSub.AutoSize = true;
            this.lblSub.Location = new System.Drawing.Point(120, 80);

            // Login panel
            this.pnlLogin.Location = new System.Drawing.Point(40, 150);
            this.pnlLogin.Size = new System.Drawing.Size(360, 300);
            this.pnlLogin.BackColor = Color.White;
            this.pnlLogin.BorderStyle = BorderStyle.FixedSingle;
            this.pnlLogin.Controls.Add(this.lblUser);
            this.pnlLogin.Controls.Add(this.txtUsername);
            this.pnlLogin.Controls.Add(this.lblPass);
            this.pnlLogin.Controls.Add(this.txtPassword);
            this.pnlLogin.Controls.Add(this.btnLogin);
            this.pnlLogin.Controls.Add(this.linkRegister);

            this.lblUser.Text = "用户名";
            this.lblUser.Font = new Font("微软雅黑", 9F);
            this.lblUser.ForeColor = UiTheme.TextMuted;
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(30, 28);
            this.txtUsername.Location = new System.Drawing.Point(30, 50);
            this.txtUsername.Size = new System.Drawing.Size(300, 28);
            this.txtUsername.Font = new Font("微软雅黑", 10F);

            this.lblPass.Text = "密码";
            this.lblPass.Font = new Font("微软雅黑", 9F);
            this.lblPass.ForeColor = UiTheme.TextMuted;
            this.lblPass.AutoSize = true;
            this.lblPass.Location = new System.Drawing.Point(30, 98);
            this.txtPassword.Location = new System.Drawing.Point(30, 120);
            this.txtPassword.Size = new System.Drawing.Size(300, 28);
            this.txtPassword.Font = new Font("微软雅黑", 10F);
            this.txtPassword.PasswordChar = '*';

            this.btnLogin.Text = "登 录";
            this.btnLogin.Font = new Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.btnLogin.FlatStyle = FlatStyle.Flat;
            this.btnLogin.FlatAppearance.BorderSize = 0;
            this.btnLogin.BackColor = UiTheme.Primary;
            this.btnLogin.ForeColor = Color.White;
            this.btnLogin.Location = new System.Drawing.Point(30, 170);
            this.btnLogin.Size = new System.Drawing.Size(300, 42);
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);

            this.linkRegister.Text = "没有账号？去注册";
            this.linkRegister.LinkColor = UiTheme.Primary;
            this.linkRegister.Font = new Font("微软雅黑", 9F);
            this.linkRegister.AutoSize = true;
            this.linkRegister.Location = new System.Drawing.Point(30, 228);
            this.linkRegister.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkRegister_LinkClicked);

            // Register panel
            this.pnlRegister.Location = new System.Drawing.Point(40, 140);
            this.pnlRegister.Size = new System.Drawing.Size(360, 370);
            this.pnlRegister.BackColor = Color.White;
            this.pnlRegister.BorderStyle = BorderStyle.FixedSingle;
            this.pnlRegister.Visible = false;
            this.pnlRegister.Controls.Add(this.lblRegUser);
            this.pnlRegister.Controls.Add(this.txtRegUsername);
            this.pnlRegister.Controls.Add(this.lblRegPass);
            this.pnlRegister.Controls.Add(this.txtRegPassword);
            this.pnlRegister.Controls.Add(this.lblRegConfirm);
            this.pnlRegister.Controls.Add(this.txtRegConfirm);
            this.pnlRegister.Controls.Add(this.lblReferrer);
            this.pnlRegister.Controls.Add(this.txtReferrer);
            this.pnlRegister.Controls.Add(this.btnRegister);
            this.pnlRegister.Controls.Add(this.linkLogin);

            this.lblRegUser.Text = "用户名";
            this.lblRegUser.Font = new Font("微软雅黑", 9F);
            this.lblRegUser.ForeColor = UiTheme.TextMuted;
            this.lblRegUser.AutoSize = true;
            this.lblRegUser.Location = new System.Drawing.Point(30, 20);
            this.txtRegUsername.Location = new System.Drawing.Point(30, 42);
            this.txtRegUsername.Size = new System.Drawing.Size(300, 28);
            this.txtRegUsername.Font = new Font("微软雅黑", 10F);

            this.lblRegPass.Text = "密码";
            this.lblRegPass.Font = new Font("微软雅黑", 9F);
            this.lblRegPass.ForeColor = UiTheme.TextMuted;
            this.lblRegPass.AutoSize = true;
            this.lblRegPass.Location = new System.Drawing.Point(30, 85);
            this.txtRegPassword.Location = new System.Drawing.Point(30, 107);
            this.txtRegPassword.Size = new System.Drawing.Size(300, 28);
            this.txtRegPassword.Font = new Font("微软雅黑", 10F);
            this.txtRegPassword.PasswordChar = '*';

            this.lblRegConfirm.Text = "确认密码";
            this.lblRegConfirm.Font = new Font("微软雅黑", 9F);
            this.lblRegConfirm.ForeColor = UiTheme.TextMuted;
            this.lblRegConfirm.AutoSize = true;
            this.lblRegConfirm.Location = new System.Drawing.Point(30, 150);
            this.txtRegConfirm.Location = new System.Drawing.Point(30, 172);
            this.txtRegConfirm.Size = new System.Drawing.Size(300, 28);
            this.txtRegConfirm.Font = new Font("微软雅黑", 10F);
            this.txtRegConfirm.PasswordChar = '*';

            this.lblReferrer.Text = "推荐人ID（选填）";
            this.lblReferrer.Font = new Font("微软雅黑", 9F);
            this.lblReferrer.ForeColor = UiTheme.TextMuted;
            this.lblReferrer.AutoSize = true;
            this.lblReferrer.Location = new System.Drawing.Point(30, 215);
            this.txtReferrer.Location = new System.Drawing.Point(30, 237);
            this.txtReferrer.Size = new System.Drawing.Size(300, 28);
            this.txtReferrer.Font = new Font("微软雅黑", 10F);

            this.btnRegister.Text = "注 册";
            this.btnRegister.Font = new Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.btnRegister.FlatStyle = FlatStyle.Flat;
            this.btnRegister.FlatAppearance.BorderSize = 0;
            this.btnRegister.BackColor = UiTheme.Accent;
            this.btnRegister.ForeColor = Color.White;
            this.btnRegister.Location = new System.Drawing.Point(30, 285);
            this.btnRegister.Size = new System.Drawing.Size(300, 42);
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);

            this.linkLogin.Text = "已有账号？去登录";
            this.linkLogin.LinkColor = UiTheme.Primary;
            this.linkLogin.Font = new Font("微软雅黑", 9F);
            this.linkLogin.AutoSize = true;
            this.linkLogin.Location = new System.Drawing.Point(30, 338);
            this.linkLogin.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLogin_LinkClicked);

            this.Controls.Add(this.pnlRegister);
            this.Controls.Add(this.pnlLogin);
            this.Controls.Add(this.pnlHeader);

            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlLogin.ResumeLayout(false);
            this.pnlLogin.PerformLayout();
            this.pnlRegister.ResumeLayout(false);
            this.pnlRegister.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
