using System;
using System.Web.UI;

// the transformed XML that the XmlContent module left in the session
public partial class z_admin_modules_XmlContentPreview : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        litPreview.Text = (string)Session["xmlcontent_preview"];
    }
}
