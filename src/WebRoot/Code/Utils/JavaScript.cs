/*
 * Queues JavaScript to run once an ASP.NET page has loaded: each public helper builds a statement,
 * with message and URL text encoded for single-quoted literals, and passes it to Register.
 */
using System;
using System.Web;
using System.Web.UI;

namespace Utils
{
    public static class JavaScript
    {
        private static void Register(string script, Page page)
        {
            // A fresh GUID key keeps several scripts registered in one request from being dropped
            // as duplicates.
            ScriptManager.RegisterStartupScript(page, typeof(JavaScript), Guid.NewGuid().ToString(), script, true);
        }

        public static void Alert(string message, Page page)
        {
            Register("alert('" + HttpUtility.JavaScriptStringEncode(message) + "');", page);
        }

        public static void ReloadPage(Page page)
        {
            Register("window.location.href = window.location.href;", page);
        }

        public static void AlertAndRedirect(string message, string url, Page page)
        {
            Register("alert('" + HttpUtility.JavaScriptStringEncode(message) + "'); window.location.href = '" +
                HttpUtility.JavaScriptStringEncode(url) + "';", page);
        }
    }
}
