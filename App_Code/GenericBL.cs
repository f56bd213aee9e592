using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Web;

namespace FT.GenericBL
{
    /// <summary>
    /// What a data call answers.
    /// </summary>
    public class GenericResponse
    {
        public bool ResponseStatus;
        public DataSet ResponseDataset;
    }

    public static class GenericConfigManager
    {
        /// <summary>
        /// Whether ErrorLog writes the whole stack trace, or only the message.
        /// </summary>
        public static bool EXCEPTION_STACKTRACE_STATUS
        {
            get { return Convert.ToBoolean(ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]); }
        }
    }

    public static class LogWriter
    {
        /// <summary>
        /// Appends a dated line to App_Data/FT.log.
        /// </summary>
        public static void WriteLog(string sPage, string sMethod, string sMessage)
        {
            File.AppendAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "FT.log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + sPage + " " + sMethod + ": " + sMessage + Environment.NewLine);
        }
    }

    public static class ErrorLog
    {
        public static void WriteLog(string sPage, string sMethod, bool bStackTrace, Exception ex)
        {
            LogWriter.WriteLog(sPage, sMethod, bStackTrace ? ex.ToString() : ex.Message);
        }
    }
}
