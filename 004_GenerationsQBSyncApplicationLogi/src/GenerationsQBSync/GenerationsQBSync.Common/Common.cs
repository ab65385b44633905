using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Windows.Forms;

namespace GenerationsQBSync.Common
{
	public static class Utilities
	{
		/// <summary>
		/// Tells whether the exception leaves the network up: false when the server could not be reached.
		/// </summary>
		public static bool CheckNetConnectionByException(Exception ex)
		{
			for (Exception e = ex; e != null; e = e.InnerException)
			{
				if (e is EndpointNotFoundException || e is ServerTooBusyException || e is WebException || e is SocketException)
					return false;
			}
			return true;
		}

		public static void ShowInfo(string message, string caption)
		{
			MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}

	/// <summary>
	/// Values of the signed-in user, kept for the next sign-in.
	/// </summary>
	public static class Constants
	{
		public static string UserName = string.Empty;

		public static string AgencyID = string.Empty;

		/// <summary>The folder of the user's profile.</summary>
		public static string CommonFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "GenerationsQBSync");
	}
}
