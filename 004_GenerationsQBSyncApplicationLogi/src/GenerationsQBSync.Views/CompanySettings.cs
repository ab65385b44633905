/*
 * A WinForms form, registered with MVCSharp as the main task's company settings view, that shows
 * one AdminConfiguration and lets the user edit and save it. Its controller fills it when the form
 * loads and reads it back when Save is clicked, both through the Configurations property, and
 * reports results through ShowMessage in a red label below the fields. The company name sits in a
 * label rather than a text box, so the user cannot change it, and it goes back to the controller
 * as it was loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GenerationsQBSync.ApplicationLogic.Controllers;
using GenerationsQBSync.ApplicationLogic.Interfaces;
using GenerationsQBSync.ApplicationLogic.Tasks;
using GenerationsQBSync.Biz.ConfigurationService;
using MVCSharp.Core;
using MVCSharp.Winforms;

namespace GenerationsQBSync.Views
{
    /// <summary>
    /// Shows and saves the agency's company settings.
    /// </summary>
    [WinformsView(typeof(MainTask), MainTask.CompanySettingsView)]
    public class CompanySettings : Form, ICompanySettingsView, IView
    {
        private readonly Label companyNameLabel = new Label { Name = "companyNameLabel", Location = new Point(110, 15), AutoSize = true };
        private readonly TextBox addressTextBox = new TextBox { Name = "addressTextBox", Location = new Point(110, 45), Width = 250 };
        private readonly TextBox phoneTextBox = new TextBox { Name = "phoneTextBox", Location = new Point(110, 75), Width = 250 };
        private readonly TextBox federalTaxIDTextBox = new TextBox { Name = "federalTaxIDTextBox", Location = new Point(110, 105), Width = 250 };
        private readonly Button saveButton = new Button { Name = "saveButton", Text = "Save", Location = new Point(285, 135) };
        private readonly Label messageLabel = new Label { Name = "messageLabel", Location = new Point(15, 170), Size = new Size(350, 40), ForeColor = Color.DarkRed };

        public CompanySettings()
        {
            Name = "CompanySettings";
            Text = "Company Settings";
            ClientSize = new Size(380, 220);
            Controls.Add(new Label { Text = "Company", Location = new Point(15, 15), AutoSize = true });
            Controls.Add(new Label { Text = "Address", Location = new Point(15, 48), AutoSize = true });
            Controls.Add(new Label { Text = "Phone", Location = new Point(15, 78), AutoSize = true });
            Controls.Add(new Label { Text = "Federal tax ID", Location = new Point(15, 108), AutoSize = true });
            Controls.AddRange(new Control[] { companyNameLabel, addressTextBox, phoneTextBox, federalTaxIDTextBox, saveButton, messageLabel });
            // The cast assumes the assigned controller is a CompanySettingsController; any other
            // type throws here when the form loads.
            Load += delegate { ((CompanySettingsController)Controller).LoadConfiguration(); };
            // Same cast assumption as the load handler, checked on each click of Save.
            saveButton.Click += delegate { ((CompanySettingsController)Controller).SaveConfigurations(); };
        }

        public string ViewName { get; set; }

        public IController Controller { get; set; }

        public AdminConfiguration Configurations
        {
            get
            {
                // A new object is built on each read, from the four controls alone, so any other
                // members of AdminConfiguration keep their defaults and are not carried over from
                // the value that was loaded.
                return new AdminConfiguration { CompanyName = companyNameLabel.Text, Address = addressTextBox.Text,
                    Phone = phoneTextBox.Text, FederalTaxID = federalTaxIDTextBox.Text };
            }
            set
            {
                // A null value throws here; a null string inside it shows as an empty control.
                companyNameLabel.Text = value.CompanyName;
                addressTextBox.Text = value.Address;
                phoneTextBox.Text = value.Phone;
                federalTaxIDTextBox.Text = value.FederalTaxID;
            }
        }

        public void ShowMessage(string message)
        {
            // Replaces any earlier message; an empty string clears the label.
            messageLabel.Text = message;
        }
    }
}
