using MVCSharp.Core;
using MVCSharp.Core.Tasks;
using GenerationsQBSync.ApplicationLogic.Controllers;
using TalnoZa.Biz.User;

namespace GenerationsQBSync.ApplicationLogic.Tasks
{
    /// <summary>
    /// The task of the whole program: its views, and what the signed-in session holds.
    /// </summary>
    public class MainTask : TaskBase
    {
        /// <summary>
        /// Each constant is the view name that Navigate takes. LoginController navigates by the
        /// literal "Main View", so a rename must change both.
        /// </summary>
        [IPoint(typeof(MainViewController), true)]
        public const string MainView = "Main View";

        [IPoint(typeof(LoginController), true)]
        public const string LoginView = "Login";

        [IPoint(typeof(CompanySettingsController), true)]
        public const string CompanySettingsView = "Company Settings";

        public string AccessToken { get; set; }

        public string LicenseKey { get; set; }

        public string DBVersion { get; set; }

        public HomecareUser HomecareUser { get; set; }

        public string CustomerType { get; set; }

        public int ActiveUsers { get; set; }

        public int LicenseUsers { get; set; }

        /// <summary>
        /// Shows the main window (disabled until sign-in) and the Login view.
        /// </summary>
        public override void OnStart(object param)
        {
            // Main View opens first and Login after it. A successful login then closes Login and
            // enables MainWindow.
            Navigator.Navigate(MainView);
            Navigator.Navigate(LoginView);
        }
    }
}
