/*
 * A modal MVCSharp view of the main task that asks for agency ID, e-mail and password. When the
 * form loads, the LoginController loads the user profile and then the saved credentials. Clicking
 * Login or pressing Enter runs DoLogin. The controller reads and fills the fields through the
 * properties below and puts any message in the red label. The password can only be read, never
 * filled in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GenerationsQBSync.ApplicationLogic.Controllers;
using GenerationsQBSync.ApplicationLogic.Interfaces;
using GenerationsQBSync.ApplicationLogic.Tasks;
using MVCSharp.Core;
using MVCSharp.Winforms;

namespace GenerationsQBSync.Views
{
    /// <summary>
    /// Asks for the agency, e-mail and password, and signs in.
    /// </summary>
    [WinformsView(typeof(MainTask), MainTask.LoginView, ShowModal = true)]
    public class Login : Form, ILoginView, IView
    {
        private readonly TextBox agencyIDTextBox = new TextBox { Name = "agencyIDTextBox", Location = new Point(110, 15), Width = 200 };
        private readonly TextBox emailTextBox = new TextBox { Name = "emailTextBox", Location = new Point(110, 45), Width = 200 };
        /// <summary>
        /// Masks what is typed with the system password character.
        /// </summary>
        private readonly TextBox passwordTextBox = new TextBox { Name = "passwordTextBox", Location = new Point(110, 75), Width = 200, UseSystemPasswordChar = true };
        private readonly Button loginButton = new Button { Name = "loginButton", Text = "Login", Location = new Point(235, 105) };
        private readonly Label messageLabel = new Label { Name = "messageLabel", Location = new Point(15, 140), Size = new Size(300, 40), ForeColor = Color.DarkRed };

        public Login()
        {
            Name = "Login";
            Text = "Generations Interface for QuickBooks - Login";
            ClientSize = new Size(330, 190);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = "Agency ID", Location = new Point(15, 18), AutoSize = true });
            Controls.Add(new Label { Text = "E-mail", Location = new Point(15, 48), AutoSize = true });
            Controls.Add(new Label { Text = "Password", Location = new Point(15, 78), AutoSize = true });
            Controls.AddRange(new Control[] { agencyIDTextBox, emailTextBox, passwordTextBox, loginButton, messageLabel });
            // Enter anywhere on the form clicks Login, so it runs the same DoLogin handler.
            AcceptButton = loginButton;
            loginButton.Click += delegate { ((LoginController)Controller).DoLogin(); };
            // Both controller calls run in this order each time the form loads; like the Login
            // button handler, they assume the controller is a LoginController.
            Load += delegate
            {
                ((LoginController)Controller).LoadUserProfile();
                ((LoginController)Controller).LoadUserCredentials();
            };
        }

        public string ViewName { get; set; }

        public IController Controller { get; set; }

        public string AgencyID
        {
            get { return agencyIDTextBox.Text; }
            set { agencyIDTextBox.Text = value; }
        }

        public string Email
        {
            get { return emailTextBox.Text; }
            set { emailTextBox.Text = value; }
        }

        /// <summary>
        /// Has no setter, so the controller can fill the agency ID and e-mail from saved values but
        /// never the password.
        /// </summary>
        public string Password
        {
            get { return passwordTextBox.Text; }
        }

        /// <summary>
        /// Write-only; an empty string clears the label.
        /// </summary>
        public string Message
        {
            set { messageLabel.Text = value; }
        }
    }
}
