/*
 * Lets a user sign in or create an account from one window that swaps between two overlapping
 * panels. Both button handlers check the fields and send them as a string dictionary to an
 * ApiClient endpoint on a pool thread. When the reply carries a token, they store the token and
 * user in Session, then show MainForm and hide this form. Any failure shows a message box, and the
 * button is re-enabled.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using JiasuqiClient.Helpers;

namespace JiasuqiClient.Forms
{
    public partial class LoginForm : Form
    {
        public LoginForm()
        {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            DoLogin();
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            DoRegister();
        }

        private void linkRegister_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The register panel starts hidden, so swapping visibility is the only mode switch,
            // and each link undoes the other.
            pnlLogin.Visible = false;
            pnlRegister.Visible = true;
        }

        private void linkLogin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            pnlRegister.Visible = false;
            pnlLogin.Visible = true;
        }

        /// <summary>
        /// This is async void because it is a UI event entry point; every exception is caught
        /// below, so none reaches the message loop.
        /// </summary>
        private async void DoLogin()
        {
            string username = txtUsername.Text.Trim();
            // Only the username is trimmed; the password is sent exactly as typed.
            string password = txtPassword.Text;
            if (username.Length == 0 || password.Length == 0)
            {
                MessageBox.Show("请输入用户名和密码");
                return;
            }
            // The button stays disabled while the request runs so repeat clicks can't start a
            // second one; finally turns it back on in every case.
            btnLogin.Enabled = false;
            try
            {
                var body = new Dictionary<string, string>();
                body["username"] = username;
                body["password"] = password;
                // Task.Run keeps the blocking call off the UI thread, and the await resumes on
                // that thread, so controls can be touched afterwards.
                ApiResponse<LoginResult> res = await Task.Run(() => ApiClient.Post<LoginResult>("auth/login", body));
                // Success needs all four checks; a reply marked successful but with no token still
                // counts as failure and shows res.msg.
                if (res != null && res.IsSuccess && res.data != null && !string.IsNullOrEmpty(res.data.token))
                {
                    Session.Token = res.data.token;
                    Session.CurrentUser = res.data.user;
                    OpenMain();
                }
                else
                    MessageBox.Show(res != null ? res.msg : "登录失败");
            }
            catch (Exception ex)
            {
                MessageBox.Show("网络错误：" + ex.Message);
            }
            finally
            {
                btnLogin.Enabled = true;
            }
        }

        private async void DoRegister()
        {
            string username = txtRegUsername.Text.Trim();
            string password = txtRegPassword.Text;
            string confirm = txtRegConfirm.Text;
            if (username.Length == 0 || password.Length == 0)
            {
                MessageBox.Show("请输入用户名和密码");
                return;
            }
            if (password != confirm)
            {
                MessageBox.Show("两次密码不一致");
                return;
            }
            btnRegister.Enabled = false;
            try
            {
                var body = new Dictionary<string, string>();
                body["username"] = username;
                body["password"] = password;
                // A blank or whitespace-only referrer is left out of the body instead of being
                // sent empty.
                if (txtReferrer.Text.Trim().Length > 0)
                    body["referrer"] = txtReferrer.Text.Trim();
                ApiResponse<LoginResult> res = await Task.Run(() => ApiClient.Post<LoginResult>("auth/register", body));
                if (res != null && res.IsSuccess && res.data != null && !string.IsNullOrEmpty(res.data.token))
                {
                    Session.Token = res.data.token;
                    Session.CurrentUser = res.data.user;
                    OpenMain();
                }
                else
                    MessageBox.Show(res != null ? res.msg : "注册失败");
            }
            catch (Exception ex)
            {
                MessageBox.Show("网络错误：" + ex.Message);
            }
            finally
            {
                btnRegister.Enabled = true;
            }
        }

        private void OpenMain()
        {
            var frm = new MainForm();
            frm.Show();
            // Hide is used instead of Close, so this form stays undisposed after MainForm opens.
            this.Hide();
        }
    }
}
