/*
 * Admin control for news items. bindNews loads every item through ZAdmin.News and caches the table
 * in ViewState["news"]. It binds the dropdown by title and id, then fills the title, text and date
 * boxes for the selected item. Save requires a selection. Save and Add both require a title,
 * content and a date that passes IsDate. Each write goes through ZAdmin.News, rebinds, and reloads
 * the form from the fresh table.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MethodExtensions;

public partial class z_admin_modules_News : System.Web.UI.UserControl
{
    private void bindNews()
    {
        DataTable dt = ZAdmin.News.GetAllNews();

        this.ViewState["news"] = dt;

        ddlNews.DataSource = dt;
        ddlNews.DataTextField = "title";
        ddlNews.DataValueField = "id";
        ddlNews.DataBind();

        // Loads the fields for the item selected after binding, which is the first one, or clears
        // them if the list is empty.
        ddlNews_SelectedIndexChanged(null, null);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // On postback the dropdown and ViewState keep their state, so binding again would reset
        // the user's selection.
        if (IsPostBack == true)
            return;

        bindNews();
    }
    protected void ddlNews_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlNews.SelectedIndex == -1)
        {
            tboxText.Text = string.Empty;
            tboxTitle.Text = string.Empty;
            tboxDate.Text = string.Empty;
            return;
        }

        int selectedValue = ddlNews.SelectedValue.Trim().ToInt32();

        DataTable dt = this.ViewState["news"] as DataTable;

        foreach (DataRow dr in dt.Rows)
        {
            int id = dr["id"].ToString().ToInt32();

            if (id == selectedValue)
            {
                string title = dr["title"].ToString().Trim();
                string text = dr["text"].ToString().Trim();
                // The date is shown in the short format, with a period appended when that format
                // does not already end in one.
                string date = ((DateTime)dr["date"]).ToShortDateString();

                if (date.EndsWith(".") == false)
                    date += ".";

                tboxDate.Text = date;
                tboxText.Text = text;
                tboxTitle.Text = title;

                break;
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (ddlNews.SelectedIndex == -1)
        {
            Utils.JavaScript.Alert("Please select News you want to change.", this.Page);
            return;
        }

        int newsID = ddlNews.SelectedValue.Trim().ToInt32();
        string title = tboxTitle.Text.Trim();
        string dateStr = tboxDate.Text.Trim();
        string content = tboxText.Text.Trim();

        if (title.Length == 0 || content.Length == 0)
        {
            Utils.JavaScript.Alert("Must enter Title and Content of News.", this.Page);
            return;
        }

        // Unlike contacts, news has no default date. An unparsable date blocks both saving and
        // adding.
        bool valid = dateStr.IsDate();

        if (valid == false)
        {
            Utils.JavaScript.Alert("Date is nod valid.", this.Page);
            return;
        }

        DateTime date = dateStr.ToDateTime();

        ZAdmin.News.UpdateNews(newsID, title, date, content);
        bindNews();

        // The edited item is reselected by id, because the rebind moves the selection to the first
        // item.
        ddlNews.SelectedIndex = -1;
        ddlNews.Items.FindByValue(newsID.ToString()).Selected = true;

        ddlNews_SelectedIndexChanged(null, null);

        Utils.JavaScript.Alert("News changed!", this.Page);
    }
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        string title = tboxTitle.Text.Trim();
        string dateStr = tboxDate.Text.Trim();
        string content = tboxText.Text.Trim();

        if (title.Length == 0 || content.Length == 0)
        {
            Utils.JavaScript.Alert("Must enter Title and Content of News.", this.Page);
            return;
        }

        bool valid = dateStr.IsDate();

        if (valid == false)
        {
            Utils.JavaScript.Alert("Date is nod valid.", this.Page);
            return;
        }

        DateTime date = dateStr.ToDateTime();

        // The new item is not reselected, so the form shows whichever item comes first after the
        // rebind.
        ZAdmin.News.AddNews(title, date, content);
        bindNews();

        ddlNews_SelectedIndexChanged(null, null);

        Utils.JavaScript.Alert("News added!", this.Page);
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (ddlNews.SelectedIndex == -1)
        {
            Utils.JavaScript.Alert("Select News you want to delete.", this.Page);
            return;
        }

        int newsID = ddlNews.SelectedValue.Trim().ToInt32();

        ZAdmin.News.DeleteNews(newsID);

        bindNews();

        ddlNews_SelectedIndexChanged(null, null);

        Utils.JavaScript.Alert("News deleted!", this.Page);
    }
}
