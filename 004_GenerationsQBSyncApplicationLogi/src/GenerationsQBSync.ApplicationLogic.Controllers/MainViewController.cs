/*
 * Controller for the main view: it navigates to named views and, at load, installs an
 * application-wide message filter built with the user's session timeout, passes the license key to
 * the view, and logs the assembly and database versions.
 */
using System;
using MVCSharp.Core;
using MVCSharp.Core.Configuration.Views;
using GenerationsQBSync.ApplicationLogic.Interfaces;
using GenerationsQBSync.ApplicationLogic.Tasks;
using System.Windows.Forms;
using System.Reflection;
using TalnoZa;

namespace GenerationsQBSync.ApplicationLogic.Controllers
{
    public class MainViewController : ControllerBase<MainTask, IMainView>
    {
        /// <summary>
        /// Static, so all controller instances share it; each SetInitialValues call replaces it
        /// with a newly created filter.
        /// </summary>
        public static HomecareMessageFilter objHomecareMessageFilter = null;

        public void Navigate(string viewName)
        {
            try
            {
                // An unknown view name raises ViewInfoNotFoundException, which is swallowed, so
                // the current view stays unchanged.
                Task.Navigator.Navigate(viewName);
            }
            catch (ViewInfoNotFoundException)
            {
            }
        }


        /// <summary>
        /// Set/Load Initial Values Appliation on Form Load
        /// </summary>
        public void SetInitialValues()
        {
            objHomecareMessageFilter = new HomecareMessageFilter(Task.HomecareUser.SessionTimeOut);   //to capture mouse & key press
            Application.AddMessageFilter(objHomecareMessageFilter);
            View.LicenseKey = Task.LicenseKey;
            // The load message is written only when a database version is known.
            if (!String.IsNullOrEmpty(Task.DBVersion))
            {
                TalnoZa.Utilities.writeLog("Application Loaded" + Environment.NewLine +
                                            "Application Version : "+ AssemblyVersion + Environment.NewLine +
                                            "Database Version    : " + Task.DBVersion);
            }
        }

        public string AssemblyVersion
        {
            get
            {
                Version ver = Assembly.GetExecutingAssembly().GetName().Version;
                return ver.ToString();
            }
        }
    }
}
