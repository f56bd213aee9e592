using System;
using System.Configuration;
using System.Web;

namespace FT
{
    /// <summary>
    /// The site's base page.
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
    }

    /// <summary>
    /// The signed-in user, kept in the session.
    /// </summary>
    public class LoggedinUser
    {
        public string UserId, GroupId, UserName;
        public UserInfo UserInfo = new UserInfo();
    }

    public class UserInfo
    {
        public string WEBADMINConString;
    }

    public static class SessionManager
    {
        public static LoggedinUser GetLoggedinUser
        {
            get { return (LoggedinUser)HttpContext.Current.Session["LoggedinUser"]; }
            set { HttpContext.Current.Session["LoggedinUser"] = value; }
        }
    }

    public static class ResourceManager
    {
        /// <summary>
        /// The name for the current UI culture, from App_GlobalResources/Names.resx.
        /// </summary>
        public static string GetCultureSpecificNames(string sName)
        {
            return Convert.ToString(HttpContext.GetGlobalResourceObject("Names", sName));
        }
    }

    public static class AdminConfigManager
    {
        public static string CLIENT_MAIL_TO
        {
            get { return ConfigurationManager.AppSettings["CLIENT_MAIL_TO"]; }
        }
    }
}
