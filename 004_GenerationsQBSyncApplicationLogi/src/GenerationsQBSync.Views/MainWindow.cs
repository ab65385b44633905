/*
 * The main window of the main task, shown disabled until a successful sign-in sets IsLoginFired.
 * Each time it becomes enabled after that, its controller sets the initial values, and LicenseKey
 * shows the key in a label. Its button asks the controller to navigate to the company settings
 * view.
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
    /// The main window: disabled until the Login view signs in; opens the other views.
    /// </summary>
    [WinformsView(typeof(MainTask), MainTask.MainView)]
    public class MainWindow : Form, IMainView, IView
    {
        /// <summary>Set once a sign-in succeeded.</summary>
        public static bool IsLoginFired;

        private readonly Label licenseKeyLabel = new Label { Name = "licenseKeyLabel", Location = new Point(15, 50), AutoSize = true };
        private readonly Button companySettingsButton = new Button { Name = "companySettingsButton", Text = "Company Settings", Location = new Point(15, 15), Width = 140 };

        public MainWindow()
        {
            Name = "MainWindow";
            Text = "Generations Interface for QuickBooks";
            ClientSize = new Size(480, 320);
            Controls.AddRange(new Control[] { companySettingsButton, licenseKeyLabel });
            companySettingsButton.Click += delegate { ((MainViewController)Controller).Navigate(MainTask.CompanySettingsView); };
            // Load only copies the flag; enabling the form later raises EnabledChanged.
            Load += delegate { Enabled = IsLoginFired; };
            EnabledChanged += delegate
            {
                // Both are checked, so disabling the form, or enabling it before a sign-in, does
                // not run SetInitialValues.
                if (Enabled && IsLoginFired)
                    ((MainViewController)Controller).SetInitialValues();
            };
        }

        public string ViewName { get; set; }

        public IController Controller { get; set; }

        public string LicenseKey
        {
            // Prefixes the value with "License key: ", so null or empty still shows the prefix.
            set { licenseKeyLabel.Text = "License key: " + value; }
        }
    }
}
