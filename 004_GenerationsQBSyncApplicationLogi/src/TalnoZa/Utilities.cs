using System;
using System.IO;
using System.Runtime.Serialization;

namespace TalnoZa
{
    public static class Utilities
    {
        /// <summary>Appends a line to GenerationsQBSync.log in the program's folder.</summary>
        public static void writeLog(string message)
        {
            // "s" writes local time as yyyy-MM-ddTHH:mm:ss with no zone. The file is created if it
            // is missing, and the call throws when the folder cannot be written.
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GenerationsQBSync.log"),
                DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
        }
    }

    /// <summary>
    /// What the signed-in session is known by.
    /// </summary>
    public static class Tokens
    {
        /// <summary>
        /// Process-wide and null until set. Every service request built afterwards reads the
        /// current value.
        /// </summary>
        public static string AccessToken;

        public static string AgencyDateFormat;
    }
}

namespace TalnoZa.Biz.User
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/TalnoZa.Biz.User")]
    public class HomecareUser
    {
        /// <summary>Minutes without activity before the session expires.</summary>
        [DataMember]
        public int SessionTimeOut { get; set; }

        [DataMember]
        public string DateFormat { get; set; }
    }
}
