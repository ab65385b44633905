using System;
using System.Windows.Forms;

namespace GenerationsQBSync.ApplicationLogic
{
    /// <summary>
    /// Watches mouse and key activity: the session expires when none comes for the session timeout.
    /// </summary>
    public class HomecareMessageFilter : IMessageFilter
    {
        /// <summary>
        /// The Win32 keyboard and mouse message ranges. Only these count as activity.
        /// </summary>
        private const int WM_KEYFIRST = 0x100, WM_KEYLAST = 0x109, WM_MOUSEFIRST = 0x200, WM_MOUSELAST = 0x20E;

        /// <summary>
        /// Static, so it is shared by every filter instance. It is set here and cleared again by a
        /// successful login.
        /// </summary>
        public static bool IsSessionExpired;

        public static bool LoginShown;

        private readonly TimeSpan sessionTimeOut;
        private DateTime lastActivity = DateTime.Now;

        /// <param name="sessionTimeOut">The session timeout in minutes.</param>
        public HomecareMessageFilter(int sessionTimeOut)
        {
            // Zero minutes makes any gap between inputs count as expired.
            this.sessionTimeOut = TimeSpan.FromMinutes(sessionTimeOut);
        }

        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg >= WM_KEYFIRST && m.Msg <= WM_KEYLAST) || (m.Msg >= WM_MOUSEFIRST && m.Msg <= WM_MOUSELAST))
            {
                // With no timer, expiry is noticed only at the next input. For example, with a
                // 20-minute timeout, activity at 10:00 and a key at 10:21 sets it.
                if (DateTime.Now - lastActivity > sessionTimeOut)
                    IsSessionExpired = true;
                lastActivity = DateTime.Now;
            }
            // Returning false lets every message reach its target; the filter only watches.
            return false;
        }
    }
}

namespace GenerationsQBSync.ApplicationLogic.Utilities
{
    // Named by the controllers' usings; its helpers stand in GenerationsQBSync.Common and TalnoZa.
}

namespace GenerationsQBSync.ApplicationLogic.Views
{
}

namespace GenerationsQBSync.ApplicationLogic.ControlPanel
{
}

namespace GenerationsQBSync.ApplicationLogic.Model
{
}
