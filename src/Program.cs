/*
 * Starts the WinForms app, opening MainForm when a session token is held and LoginForm otherwise.
 * Session keeps the token and the current user in static fields.
 */
using System;
using System.Windows.Forms;
using JiasuqiClient.Forms;

namespace JiasuqiClient {
    static class Program {
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Stops the xray engine when the application exits normally, so the engine does not
            // outlive the window.
            Application.ApplicationExit += (sender, e) => {
                VpnManager.Stop();
            };

            if (!string.IsNullOrEmpty(Session.Token))
                Application.Run(new MainForm());
            else
                Application.Run(new LoginForm());
        }
    }

    static class Session {
        public static string Token = "";
        public static User CurrentUser = null;
        public static bool IsLoggedIn { get { return !string.IsNullOrEmpty(Token); } }
    }
}
