using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Windows.Forms;
using System.Xml.Linq;

namespace GenerationsQBSync.Common
{
    public static class Utilities
    {
        /// <summary>
        /// Tells whether the exception leaves the network up: false when the server could not be reached.
        /// </summary>
        public static bool CheckNetConnectionByException(Exception ex)
        {
            // Walks the whole InnerException chain, since WCF commonly wraps a WebException or
            // SocketException inside its own exception.
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (e is EndpointNotFoundException || e is ServerTooBusyException || e is WebException || e is SocketException)
                    return false;
            }
            // Any other exception, and a null one, counts as the network being up.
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
        /// <summary>
        /// Each get reads the profile file from disk and each set rewrites it, so nothing is cached
        /// between calls.
        /// </summary>
        public static string UserName
        {
            get { return ReadProfile("UserName"); }
            set { WriteProfile("UserName", value); }
        }

        public static string AgencyID
        {
            get { return ReadProfile("AgencyID"); }
            set { WriteProfile("AgencyID", value); }
        }

        /// <summary>The folder of the user's profile.</summary>
        public static string CommonFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GenerationsQBSync");

        /// <summary>The user's profile, GenerationsQBSync.exe.xml in <see cref="CommonFilePath"/> (where LoginController.LoadUserProfile puts it).</summary>
        static string ProfileFile
        {
            get { return Path.Combine(CommonFilePath, "GenerationsQBSync.exe.xml"); }
        }

        /// <summary>The value of that element of the profile; empty when there is none.</summary>
        static string ReadProfile(string name)
        {
            // A missing file or missing element gives an empty string. A file that is not
            // well-formed XML makes XElement.Load throw.
            return File.Exists(ProfileFile) ? (string)XElement.Load(ProfileFile).Element(name) ?? string.Empty : string.Empty;
        }

        static void WriteProfile(string name, string value)
        {
            // Loads the existing profile so other saved values survive. The root is named Profile
            // only when the file is new.
            XElement profile = File.Exists(ProfileFile) ? XElement.Load(ProfileFile) : new XElement("Profile");
            profile.SetElementValue(name, value);
            // Makes sure the folder exists on the first save; when it already exists this does
            // nothing.
            Directory.CreateDirectory(CommonFilePath);
            profile.Save(ProfileFile);
        }
    }
}
