/*
 * Loads every PreviewDynamicText*.ascx in the site root into phPreview, in Directory.GetFiles
 * order; if none is found, it stays empty.
 */
using System;
using System.IO;
using System.Web.UI;

// shows the user control that ZAdmin.DynamicText.SavePreviewControl wrote
public partial class PreviewDynamicText : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        foreach (string file in Directory.GetFiles(Server.MapPath("~/"), "PreviewDynamicText*.ascx"))
            phPreview.Controls.Add(LoadControl("~/" + Path.GetFileName(file)));
    }
}
