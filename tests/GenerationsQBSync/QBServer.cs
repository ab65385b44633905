using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GenerationsQBSync.ApplicationLogic.Tasks;
using GenerationsQBSync.Common;
using MVCSharp.Core.Tasks;
using MVCSharp.Winforms;
using Tests.TalnoZaData;

namespace Tests.GenerationsQBSync
{
	/// <summary>The stand-in server over the test databases, at the address the tests' config names.</summary>
	public class QBServer : IDisposable
	{
		QBServices.Server server;

		/// <summary>The tests' folder of the program's user profile (not the user's), emptied at the start.</summary>
		public static readonly string ProfileFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Profile");

		public QBServer()
		{
			// The Databases object is made only for its side effects, before the server starts.
			new Databases();
			// The folder is emptied so a sign-in saved by an earlier run does not reach the Login
			// view.
			if (Directory.Exists(ProfileFolder))
				Directory.Delete(ProfileFolder, true);
			Constants.CommonFilePath = ProfileFolder;
			Start();
		}

		public void Start()
		{
			// A new server each time, so a test can dispose it and start it again.
			server = new QBServices.Server(new Uri("http://localhost:8731/QBServices/"));
		}

		public void Dispose()
		{
			server.Dispose();
		}

		/// <summary>Runs <paramref name="act"/> on the form of that name (or class name) once it is shown.</summary>
		public static void WhenShown(string formName, Action<Form> act)
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// The form matches by Name or class name, once it is shown.
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => (f.Name == formName || f.GetType().Name == formName) && f.Visible);
				if (form == null)
					return;
				// The timer is disposed before acting, since act may open modal forms while it
				// would still tick.
				timer.Dispose();
				act(form);
			};
			timer.Start();
		}

		/// <summary>Starts the program's main task as Program.Main does, signing in on its Login view.</summary>
		public static MainTask StartAndSignIn(string agencyID, string email, string password, Action<Form> afterLogin)
		{
			// The handler is armed before StartTask, which shows the Login view.
			WhenShown("Login", login =>
			{
				login.Controls["agencyIDTextBox"].Text = agencyID;
				login.Controls["emailTextBox"].Text = email;
				login.Controls["passwordTextBox"].Text = password;
				((Button)login.Controls["loginButton"]).PerformClick();
				afterLogin(login);
			});
			return (MainTask)new TasksManager(WinformsViewsManager.GetDefaultConfig()).StartTask(typeof(MainTask));
		}
	}
}
