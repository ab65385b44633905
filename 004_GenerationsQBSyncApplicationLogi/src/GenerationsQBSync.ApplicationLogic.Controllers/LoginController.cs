/*
 * Logs the user in against the QBAuthenticationService in three remote steps, then switches the
 * application from the login form to the main window. DoLogin first asks the service for a
 * repository login address and downloads the remote host address from it. It then requests an
 * access token for the agency typed in the view, and finally logs in with email and password using
 * that token. The token and the licence and user data from the reply are stored on the shared
 * MainTask, and on success the credentials go into Constants, which LoadUserCredentials reads back
 * to prefill the view. A new service client is created for each call and is closed on success or
 * aborted on error.
 */
using MVCSharp.Core;
using System;
using System.Windows.Forms;
using GenerationsQBSync.ApplicationLogic.Interfaces;
using GenerationsQBSync.ApplicationLogic.Tasks;
using GenerationsQBSync.ApplicationLogic.Utilities;
using GenerationsQBSync.Common;
using GenerationsQBSync.Configuration;
using GenerationsQBSync.Biz.QBAuthenticationService;
using System.Net;
using System.ServiceModel;
using System.Linq;
using GenerationsQBSync.Biz;
using GenerationsQBSync.Views;

namespace GenerationsQBSync.ApplicationLogic.Controllers
{
    #region LoginController.

    /// <summary>
    /// This class is the controller class for Login View, the view in which user is requested to enter his login credentials.
    /// </summary>
    public class LoginController : ControllerBase<MainTask, ILoginView>
    {
        #region public methods

        /// <summary>
        /// This method will be invoked, just when LoginView login button is clicked.
        /// </summary>
        public void DoLogin()
        {
            TalnoZa.Utilities.writeLog("Starting method DoLogin() ");
            TokenResponse _tokenResponse = null;
            TokenRequest _tokenRequest = null;
            LoginRequest _loginRequest = null;
            LoginResponse _Response = null;

            QBAuthenticationServiceClient _client = null;
            string faultMessage = string.Empty;
            string RepositoryLogin = string.Empty;
            string FinalURI = string.Empty;
            try
            {
                _client = new QBAuthenticationServiceClient();
                // The reply is an address that is fetched over HTTP below. A failure here is kept
                // in faultMessage and only ends the method at once when the connection check
                // fails.
                RepositoryLogin = _client.ReConfigRepositoryLogin();
                _client.Close();
            }
            catch (Exception ex)
            {
                if (_client != null) _client.Abort();
                faultMessage = ex.Message;
                TalnoZa.Utilities.writeLog("Error on calling ReConfigRepository() : " + ex);
                if (!GenerationsQBSync.Common.Utilities.CheckNetConnectionByException(ex))
                {
                    GenerationsQBSync.Common.Utilities.ShowInfo("An internet connection is down or server not available", "Generations Interface for QuickBooks");
                    return;
                }
            }

            try
            {
                // An empty address, or a failed download, leaves FinalURI empty. That empty value
                // is then sent as RemoteHostAddress instead of stopping the login.
                if (!string.IsNullOrEmpty(RepositoryLogin))
                {
                    using (WebClient webClient = new WebClient())
                        FinalURI = webClient.DownloadString(RepositoryLogin);
                }
                else
                {
                    FinalURI = "";
                }
            }
            catch(Exception ex)
            {
                FinalURI = string.Empty;
                TalnoZa.Utilities.writeLog("Error occured while accessing " + RepositoryLogin + " " + ex.ToString());
            }

            // The fault from the first call is reported only here, after the download attempt, but
            // it still ends the login before any token is requested.
            if (faultMessage != string.Empty)
            {
                View.Message = faultMessage;
                return;
            }

            #region HomeCare Authentication
            try
            {
                // The agency ID is lowercased here and again in the login request, so
                // RepositoryName and AgencyId match however the user typed it.
                _tokenRequest = new TokenRequest { ClientTag = DefaultSiteConfigurationProvider.Instance.ClientTag, Context = new RequestContext { RepositoryName = View.AgencyID.ToLower(), RemoteHostAddress = string.IsNullOrEmpty(FinalURI) ? string.Empty : FinalURI } };
            }
            catch (Exception ex)
            {
                TalnoZa.Utilities.writeLog("Error occured while initializing  RemoteHostaddress" + ex.ToString());
            }
            try
            {
                _client = new QBAuthenticationServiceClient();
                _tokenResponse = _client.GetToken(_tokenRequest);
                _client.Close();
            }
            catch (Exception exGetToken)
            {
                TalnoZa.Utilities.writeLog("Error from GetToken() : " + exGetToken);
                _client.Abort();
                View.Message = exGetToken.Message;
            }
            // A null reply means GetToken threw, and its message is already in the view.
            if (_tokenResponse == null)
            {
                return;
            }
            if (_tokenResponse != null && _tokenResponse.Acknowledge == AcknowledgeType.FAILURE)
            {
                View.Message = _tokenResponse.FaultMessage;
                return;
            }

            // The token is stored on the task, where later calls such as the company settings
            // requests read it, and also in TalnoZa.Tokens.
            Task.AccessToken = TalnoZa.Tokens.AccessToken = _tokenResponse.AccessToken;

            #endregion

            _loginRequest = new LoginRequest { AccessToken = Task.AccessToken, UserName = View.Email, Password = View.Password, AgencyId = View.AgencyID.ToLower() };
            try
            {
                _client = new QBAuthenticationServiceClient();
                _Response = _client.Login(_loginRequest);

                // These task fields are copied from the reply before its Acknowledge value is
                // checked below, so a failed login still overwrites them.
                Task.CustomerType = _Response.CustomerType;
                Task.LicenseKey = _Response.LicenseKey;
                Task.HomecareUser = _Response.HomecareUser;
                Task.ActiveUsers = _Response.ActiveUsers;
                Task.LicenseUsers = _Response.LicensedUsers;
                Task.DBVersion = _Response.WebDBVersion;
                _client.Close();
            }
            catch (Exception loginex)
            {
                TalnoZa.Utilities.writeLog("Error on calling Login(): " + loginex);
                _client.Abort();
                View.Message = loginex.Message;
            }

            // On success, the session flags are reset, the credentials are saved, the login form
            // is closed and the main form is enabled before navigating to "Main View".
            if (_Response != null && _Response.Acknowledge == AcknowledgeType.SUCCESS)
            {
                HomecareMessageFilter.IsSessionExpired = false;
                HomecareMessageFilter.LoginShown = false;
                SetUserCredentials(View.Email, View.AgencyID);
                MainWindow.IsLoginFired = true;
                ActivateMainForm();
                Task.Navigator.Navigate("Main View");
                // The agency date format is set only after the navigation call.
                TalnoZa.Tokens.AgencyDateFormat = _Response.HomecareUser.DateFormat;
            }
            else if (_Response != null)
            {
                // A failed login during an expired session sets LoginShown, a flag that the
                // success path clears.
                if (HomecareMessageFilter.IsSessionExpired)
                {
                    HomecareMessageFilter.LoginShown = true;
                }
                View.Message = _Response.FaultMessage;
            }
            TalnoZa.Utilities.writeLog("Exiting method DoLogin() ");
        }

        /// <summary>
        /// This method will be invoked, just when LoginView gets loaded.
        /// </summary>
        public void LoadUserCredentials()
        {
            // Prefills the fields from the values SetUserCredentials writes after a successful
            // login.
            View.Email = Constants.UserName;
            View.AgencyID = Constants.AgencyID;
        }

        /// <summary>
        /// This method will be invoked to load user profile
        /// </summary>
        public void LoadUserProfile()
        {
            try
            {
                // The profile is copied only when the current file is missing and the older one in
                // common program files exists, so an existing current profile is never replaced.
                if (!System.IO.File.Exists(Constants.CommonFilePath + "\\GenerationsQBSync.exe.xml"))
                {
                    string profilePrevious = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\GenerationsQBSync\\GenerationsQBSync.exe.xml";
                    if (System.IO.File.Exists(profilePrevious))
                    {
                        // The target folder is created first because File.Copy does not create
                        // missing directories.
                        if (!System.IO.Directory.Exists(Constants.CommonFilePath))
                        {
                            System.IO.Directory.CreateDirectory(Constants.CommonFilePath);
                        }
                        System.IO.File.Copy(profilePrevious, Constants.CommonFilePath + "\\GenerationsQBSync.exe.xml");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any IO error is only logged, so the caller continues without the copied profile.
                TalnoZa.Utilities.writeLog(ex.ToString());
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Stores the credentials that LoadUserCredentials later reads back into the view.
        /// </summary>
        private void SetUserCredentials(string userName, string agencyID)
        {
            Constants.UserName = userName;
            Constants.AgencyID = agencyID;
        }

        private void ActivateMainForm()
        {
            // Collection of open forms accesible by any class within the application.
            System.Windows.Forms.FormCollection fc = Application.OpenForms;
            Form frmLogin = null;
            Form frmMain = null;
            // The loop walks a list copy of Application.OpenForms because closing a form removes
            // it from that collection, which would otherwise change under the loop. The form named
            // "Login" is closed and the one named "MainWindow" is enabled again.
            foreach (Form frm in fc.Cast<Form>().ToList())
            {
                if (frm.Name == "Login")
                {
                    frmLogin = frm;
                }
                if (frmLogin != null)
                {
                    frmLogin.Close();
                }
                if (frm.Name == "MainWindow")
                {
                    frmMain = frm;
                }
                if (frmMain != null)
                {
                    frmMain.Enabled = true;
                }
            }
        }
        #endregion
    }

    #endregion
}
