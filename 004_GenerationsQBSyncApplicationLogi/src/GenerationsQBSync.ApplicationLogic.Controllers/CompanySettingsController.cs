/*
 * Loads and saves the admin settings shown in the company settings view through a configuration
 * service handler, using the task's access token. LoadConfiguration asks only for options prefixed
 * "AdminOptions_" and, on a successful reply, hands the returned admin configurations to the view.
 * SaveConfigurations sends the view's current configurations back with action "QuickBooks". Both
 * methods share one error path: a service fault message or exception message is shown in the view,
 * except when the network check rejects the exception, which gets an info box instead. Each
 * handler is disposed in a finally block.
 */
using MVCSharp.Core;
using System;
using GenerationsQBSync.ApplicationLogic.Interfaces;
using GenerationsQBSync.ApplicationLogic.Views;
using GenerationsQBSync.ApplicationLogic.Tasks;
using TalnoZa;
using GenerationsQBSync.Common;
using GenerationsQBSync.ApplicationLogic.ControlPanel;
using GenerationsQBSync.Biz;
using GenerationsQBSync.Biz.ServiceHandlers;
using TalnoZa.Biz.User;
using GenerationsQBSync.Biz.ConfigurationService;
using System.Windows.Forms;
using GenerationsQBSync.ApplicationLogic.Model;
using GenerationsQBSync.Biz.DataFetcher;
using GenerationsQBSync.Views;


namespace GenerationsQBSync.ApplicationLogic.Controllers
{
    #region CompanySettingsController.

    /// <summary>
    /// This class is the controller class for Company Settings View.
    /// </summary>
    public class CompanySettingsController : ControllerBase<MainTask, ICompanySettingsView>
    {
        #region public methods

        /// <summary>
        /// This method will be invoked, just when this controller's associated view is about to be displayed.
        /// </summary>
        public void LoadConfiguration()
        {
            //Call for ConfigurationService
            ConfigurationRequest req = new ConfigurationRequest() { AccessToken = Task.AccessToken, LoadOptions = new string[] { "AdminOptions_" } };

            // After a call, the handler exposes either ServiceException or ServiceResponse, and
            // the code below reads these properties rather than catching exceptions itself.
            ConfigurationServiceHandler handler = new ConfigurationServiceHandler(req);

            try
            {
                handler.GetConfiguration();

                // A null exception together with a null response falls through both branches, so
                // the view's configurations stay unchanged and no message appears.
                if (handler.ServiceException == null)
                {
                    // On FAILURE the fault text is shown and the view keeps whatever
                    // configurations it already had.
                    if (handler.ServiceResponse != null && handler.ServiceResponse.Acknowledge == AcknowledgeType.FAILURE)
                    {
                        View.ShowMessage(handler.ServiceResponse.FaultMessage);
                        return;
                    }
                    else if (handler.ServiceResponse != null)
                    {
                        View.Configurations = handler.ServiceResponse.AdminConfigurations;
                    }
                }
                else
                {
                    // When CheckNetConnectionByException returns false, the user sees a generic
                    // connection message instead of the raw exception text.
                    if (!GenerationsQBSync.Common.Utilities.CheckNetConnectionByException(handler.ServiceException))
                    {
                        GenerationsQBSync.Common.Utilities.ShowInfo("An internet connection is down or server not available", "Generations Interface for QuickBooks");
                        return;
                    }
                    else
                    {
                        View.ShowMessage(handler.ServiceException.Message);
                        return;
                    }
                }
            }
            finally
            {
                // The finally block runs on every return path above, including the early returns
                // inside the try.
                if (handler != null)
                    handler.Dispose();
            }
        }

        /// <summary>
        /// This method will be invoked, just when CompanySettingsView 's SaveButton is clicked.
        /// </summary>
        public void SaveConfigurations()
        {
            // The whole configuration set from the view is sent, and unlike loading, no
            // LoadOptions filter is set.
            ConfigurationRequest req = new ConfigurationRequest() { AccessToken = Task.AccessToken, AdminOptions = View.Configurations, Action = "QuickBooks" };

            ConfigurationServiceHandler handler = new ConfigurationServiceHandler(req);

            try
            {
                handler.SetConfigurations();

                // Success shows no confirmation, so only failures reach the user.
                if (handler.ServiceException == null)
                {
                    if (handler.ServiceResponse != null && handler.ServiceResponse.Acknowledge == AcknowledgeType.FAILURE)
                    {
                        View.ShowMessage(handler.ServiceResponse.FaultMessage);

                        return;
                    }
                }
                else
                {
                    // This is the same connection check as in LoadConfiguration: a false result
                    // gets the info box and any other exception shows its own message.
                    if (!GenerationsQBSync.Common.Utilities.CheckNetConnectionByException(handler.ServiceException))
                    {
                        GenerationsQBSync.Common.Utilities.ShowInfo("An internet connection is down or server not available", "Generations Interface for QuickBooks");
                        return;
                    }
                    else
                    {
                        View.ShowMessage(handler.ServiceException.Message);
                        return;
                    }
                }
            }
            finally
            {
                if (handler != null)
                    handler.Dispose();
            }
        }
        #endregion
    }

    #endregion
}
