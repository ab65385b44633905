using System;
using System.Windows.Forms;
using GenerationsQBSync.ApplicationLogic.Tasks;
using MVCSharp.Core.Tasks;
using MVCSharp.Winforms;

namespace GenerationsQBSync
{
    static class Program
    {
        /// <summary>
        /// Starts the main task: the main window, disabled until the Login view signs in.
        /// </summary>
        [STAThread]
        static void Main()
        {
            new TasksManager(WinformsViewsManager.GetDefaultConfig()).StartTask(typeof(MainTask));
            if (Views.MainWindow.IsLoginFired)
                Application.Run(Application.OpenForms["MainWindow"]);
        }
    }
}
