using System;
using System.IO;
using System.Web;
using System.Web.UI;

// Shown in an iframe by a module: ?type= says where the posted file goes and which session values
// tell the module about it (type=theme: &mode=add|update, &theme= the theme updated);
// ?bind= is the UniqueID of the module's hidden button posted back afterwards.
public partial class z_admin_modules_Upload : Page
{
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        if (!fuFile.HasFile)
            return;

        string type = Request.QueryString["type"];
        // GetFileName keeps only the last path segment, since some browsers send the client's full
        // path.
        string fname = Path.GetFileName(fuFile.FileName);

        switch (type)
        {
            case "thumb":
            case "image":
                // only the pictures that the Articles module lists
                if (Array.IndexOf(new[] { ".jpg", ".jpeg", ".png", ".gif" }, Path.GetExtension(fname).ToLower()) == -1)
                {
                    ClientScript.RegisterStartupScript(GetType(), "alert", "alert('Please upload a .jpg, .jpeg, .png or .gif picture.');", true);
                    return;
                }
                fuFile.SaveAs(Server.MapPath((type == "thumb" ? "~/assets/a/" : "~/assets/ad/") + fname));
                Session["uploaded_pic"] = fname;
                Session["uploaded_pic_ext"] = type;
                break;
            case "theme":
                string mode = Request.QueryString["mode"];
                // In update mode the upload overwrites the zip of the theme named in the query. In
                // add mode the zip keeps the uploaded name, so "blue.zip" becomes theme "blue".
                string theme = mode == "update" ? Request.QueryString["theme"] : Path.GetFileNameWithoutExtension(fname);
                fuFile.SaveAs(Server.MapPath("~/Themes/Static/" + theme + ".zip"));
                Session["upload_theme"] = theme;
                Session["theme_mode"] = mode;
                break;
            default:
                return;
        }

        // Runs only after a save; an unknown type returns earlier, so the module is not posted
        // back.
        ClientScript.RegisterStartupScript(GetType(), "bind",
            "parent.__doPostBack('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["bind"]) + "', '');", true);
    }
}
