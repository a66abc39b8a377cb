using System;
using System.Web.UI;

// the formatted source of the transformed XML that the XmlContent module left in the session
public partial class z_admin_modules_XmlContentCode : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        litCode.Text = (string)Session["xmlcontent_code"];
    }
}
