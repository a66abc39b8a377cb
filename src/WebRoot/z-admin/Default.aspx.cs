/*
 * Builds the admin menu from the modules table and loads into phModule the user control that the m
 * query value selects. Both happen in Page_Init, so the module exists before view state and
 * postback events are handled. Custom pages, cached per session, appear as indented links.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;

public partial class z_admin_Default : Page
{
    // ?m= name, user control in ~/z-admin/modules/, menu title
    private static readonly string[,] modules = {
        { "settings", "Settings", "Settings" },
        { "usercss", "UserCSS", "User CSS" },
        { "startpage", "StartPage", "Start page" },
        { "maintenance", "Maintenance", "Maintenance" },
        { "errorpages", "ErrorPages", "Error pages" },
        { "theme", "AppTheme", "Theme" },
        { "pagelayout", "PageLayout", "Page layout" },
        { "articles", "Articles", "Articles" },
        { "news", "News", "News" },
        { "pages", "Pages", "Pages" },
        { "menus", "MultiLevelMenus", "Multi-level menus" },
        { "userpage", "CustomPages", "Custom pages" },
        { "contacts", "Contacts", "Contacts" },
        { "xmlcontent", "XmlContent", "XML content" },
        { "customitems", "CustomItems", "Custom items" },
        { "dynamictext", "DynamicText", "Dynamic text" },
    };

    protected void Page_Init(object sender, EventArgs e)
    {
        // A missing m opens Settings, and case and surrounding spaces are ignored, so ?m= News
        // selects news. An unknown value loads no module and marks no link.
        string m = (Request.QueryString["m"] ?? "settings").Trim().ToLower();

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < modules.GetLength(0); i++)
        {
            sb.AppendFormat("<a href='Default.aspx?m={0}'{1}>{2}</a>", modules[i, 0],
                modules[i, 0] == m ? " class='selected'" : "", modules[i, 2]);

            // For example, m=xmlcontent matches the xmlcontent row and loads
            // ~/z-admin/modules/XmlContent.ascx.
            if (modules[i, 0] == m)
                phModule.Controls.Add(LoadControl("~/z-admin/modules/" + modules[i, 1] + ".ascx"));

            // Custom page links, with pid and HTML-encoded titles, follow the Custom pages entry
            // whichever module is selected.
            if (modules[i, 0] == "userpage")
                foreach (DataRow p in UserPages().Rows)
                    sb.AppendFormat("<a href='Default.aspx?m=userpage&amp;pid={0}' style='padding-left:12px'>{1}</a>",
                        p["id"], HttpUtility.HtmlEncode(p["title"].ToString()));
        }
        litMenu.Text = sb.ToString();
    }

    // the custom pages listed under "Custom pages"; CustomPages clears the cache after a change
    private DataTable UserPages()
    {
        // Loaded once per session; later requests reuse the stored table until it is cleared.
        if (Session["user-pages"] == null)
            Session["user-pages"] = ZAdmin.CustomPages.GetPages();
        return (DataTable)Session["user-pages"];
    }
}
