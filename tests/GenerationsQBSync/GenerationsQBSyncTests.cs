/*
 * End-to-end tests of GenerationsQBSync sign-in, navigation and company settings against a
 * QBServer fixture that xUnit shares across the class. Each test signs in through
 * QBServer.StartAndSignIn, which is handed a callback for the Login view, and then inspects the
 * open forms by name. Dispose disposes every open form and resets MainWindow.IsLoginFired after
 * each test. One test stops the server and restarts it in finally. Another replays a later start
 * in a separate AppDomain, where the signed-in static state is absent.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GenerationsQBSync.ApplicationLogic.Controllers;
using GenerationsQBSync.ApplicationLogic.Tasks;
using GenerationsQBSync.Common;
using GenerationsQBSync.Views;
using Xunit;

namespace Tests.GenerationsQBSync
{
	public class GenerationsQBSyncTests : IClassFixture<QBServer>, IDisposable
	{
		/// <summary>
		/// Shared by every test in the class through IClassFixture; the server-down test stops it
		/// and starts it again.
		/// </summary>
		readonly QBServer server;

		public GenerationsQBSyncTests(QBServer server)
		{
			this.server = server;
		}

		public void Dispose()
		{
			// ToList copies the collection first, because disposing a form removes it from
			// Application.OpenForms while the loop walks it.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				form.Dispose();
			MainWindow.IsLoginFired = false;
		}

		static Form Open(string name)
		{
			// Only visible forms count; SingleOrDefault gives null when none is open and throws
			// when two visible forms share the name.
			return Application.OpenForms.Cast<Form>().SingleOrDefault(f => f.Name == name && f.Visible);
		}

		static MainTask SignIn()
		{
			// The empty callback leaves the Login view alone, for sign-ins expected to succeed.
			return QBServer.StartAndSignIn("Agency1", "admin@sunrise.example", "welcome1", login => { });
		}

		[Fact]
		public void Q1_SignInEnablesTheMainWindowAndLogsTheVersions()
		{
			string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GenerationsQBSync.log");
			// Deleted first, so the version line must come from this sign-in.
			File.Delete(log);
			MainTask task = SignIn();
			Assert.Null(Open("Login"));
			Form main = Open("MainWindow");
			Assert.True(main.Enabled);
			Assert.False(string.IsNullOrEmpty(task.AccessToken));
			Assert.Equal("", task.LicenseKey);
			Assert.Equal("License key: ", main.Controls["licenseKeyLabel"].Text);
			Assert.Equal(30, task.HomecareUser.SessionTimeOut);
			Assert.Equal("MM/dd/yyyy", TalnoZa.Tokens.AgencyDateFormat);
			Assert.Contains("Database Version    : 9", File.ReadAllText(log));
		}

		[Theory]
		[InlineData("Agency1", "wrong", "The e-mail or password is not correct.")]
		[InlineData("Nowhere", "welcome1", "Agency 'nowhere' is not known.")]
		public void Q1_AFailedSignInShowsTheServicesFaultOnTheLoginView(string agencyID, string password, string message)
		{
			string shown = null;
			// The callback reads the fault shown on the Login view and closes it; the main window
			// is expected to stay open but disabled.
			QBServer.StartAndSignIn(agencyID, "admin@sunrise.example", password, login =>
			{
				shown = login.Controls["messageLabel"].Text;
				login.Close();
			});
			Assert.Equal(message, shown);
			Assert.False(Open("MainWindow").Enabled);
		}

		[Fact]
		public void Q2_TheLoginViewOfTheNextStartShowsTheLastSignIn()
		{
			SignIn();
			// A new domain with the same setup loads the assemblies anew, without this domain's
			// static state, like a next start; the shown text comes back through domain data.
			AppDomain restart = AppDomain.CreateDomain("restart", null, AppDomain.CurrentDomain.SetupInformation);
			restart.DoCallBack(LoadUserCredentials);
			Assert.Equal("Agency1 admin@sunrise.example", restart.GetData("shown"));
			AppDomain.Unload(restart);
		}

		/// <summary>What a Login view of a new start (a domain without the signed-in static state) is given.</summary>
		static void LoadUserCredentials()
		{
			// Points the new domain at the fixture's profile folder, where the last sign-in is
			// read from.
			Constants.CommonFilePath = QBServer.ProfileFolder;
			Login login = new Login();
			new LoginController { View = login }.LoadUserCredentials();
			AppDomain.CurrentDomain.SetData("shown", login.AgencyID + " " + login.Email);
		}

		[Fact]
		public void Q3_TheMainViewNavigatesToKnownViewsAndIgnoresOthers()
		{
			SignIn();
			MainViewController controller = (MainViewController)((MainWindow)Open("MainWindow")).Controller;
			// An unknown view name must be ignored without throwing, and the button below must
			// still open CompanySettings.
			controller.Navigate("Nowhere");
			((Button)Open("MainWindow").Controls["companySettingsButton"]).PerformClick();
			Assert.NotNull(Open("CompanySettings"));
		}

		[Fact]
		public void Q4_CompanySettingsAreLoadedSavedAndReloaded()
		{
			MainTask task = SignIn();
			task.Navigator.Navigate(MainTask.CompanySettingsView);
			Form settings = Open("CompanySettings");
			Assert.Equal("Sunrise Homecare", settings.Controls["companyNameLabel"].Text);
			Assert.Equal("555-0100", settings.Controls["phoneTextBox"].Text);
			settings.Controls["phoneTextBox"].Text = "555-0199";
			((Button)settings.Controls["saveButton"]).PerformClick();
			// An empty message means the save raised no fault.
			Assert.Equal("", settings.Controls["messageLabel"].Text);
			settings.Close();
			// Navigating again reopens the view, which must load the saved phone number.
			task.Navigator.Navigate(MainTask.CompanySettingsView);
			Assert.Equal("555-0199", Open("CompanySettings").Controls["phoneTextBox"].Text);
		}

		[Fact]
		public void Q4_ABadTokenShowsTheServicesFault()
		{
			MainTask task = SignIn();
			// A token the services reject; their fault text is expected on the settings view.
			task.AccessToken = "expired";
			task.Navigator.Navigate(MainTask.CompanySettingsView);
			Assert.Equal("The access token is not valid.", Open("CompanySettings").Controls["messageLabel"].Text);
		}

		[Fact]
		public void WithTheServerDownSigningInSaysTheConnectionIsDown()
		{
			// Stops the shared server so the sign-in cannot connect; finally starts it again for
			// the other tests.
			server.Dispose();
			string caption = null, message = "";
			try
			{
				// Registered before the start, so the message box raised during sign-in has its
				// caption read and is closed.
				QBServer.WhenShown("MessageBoxForm", box => { caption = box.Text; box.Close(); });
				QBServer.StartAndSignIn("Agency1", "admin@sunrise.example", "welcome1", login =>
				{
					message = login.Controls["messageLabel"].Text;
					login.Close();
				});
			}
			finally
			{
				server.Start();
			}
			Assert.Equal("Generations Interface for QuickBooks", caption);
			// The connection problem is reported in the message box, and the Login view's message
			// stays empty.
			Assert.Equal("", message);
		}
	}
}
