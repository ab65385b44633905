/*
 * View interfaces that controllers read and write: login fields, with a read-only Password and a
 * write-only Message; the main view's licence key; and company settings with a message display.
 */
using GenerationsQBSync.Biz.ConfigurationService;

namespace GenerationsQBSync.ApplicationLogic.Interfaces
{
    public interface ILoginView
    {
        string AgencyID { get; set; }

        string Email { get; set; }

        string Password { get; }

        string Message { set; }
    }

    public interface IMainView
    {
        string LicenseKey { set; }
    }

    public interface ICompanySettingsView
    {
        AdminConfiguration Configurations { get; set; }

        void ShowMessage(string message);
    }
}
