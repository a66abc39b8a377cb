/*
 * Caches the trimmed app_theme setting in Application state on the first request that finds it;
 * while no row exists, every request queries again.
 */
using System;
using System.Data;
using System.Web;

public class Global : HttpApplication
{
    protected void Application_BeginRequest(object sender, EventArgs e)
    {
        if (Application["App_Theme"] != null)
            return;

        DataTable dt = ZAdmin.Configuration.GetConfigurationValue("app_theme");
        if (dt.Rows.Count > 0)
            Application["App_Theme"] = dt.Rows[0]["value"].ToString().Trim();
    }
}
