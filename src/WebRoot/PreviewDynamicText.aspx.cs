using System;
using System.IO;
using System.Web.UI;

// shows the user control that ZAdmin.DynamicText.SavePreviewControl wrote
public partial class PreviewDynamicText : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (File.Exists(Server.MapPath("~/PreviewDynamicText.ascx")))
            phPreview.Controls.Add(LoadControl("~/PreviewDynamicText.ascx"));
    }
}
