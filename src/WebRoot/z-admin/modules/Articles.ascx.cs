/*
 * Edits site articles in an admin form. bindData loads every article and user into dropdowns and
 * keeps both tables in ViewState. bindImages fills the picture lists from two asset folders.
 * ddlArticles_SelectedIndexChanged copies the chosen article's cached row into the inputs, so
 * bindData must run before it. Save, add and delete go through Articles, then rebind and refill
 * the form. Preview puts some fields into Session and opens a preview window.
 */
using MethodExtensions;
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utils;
using ZAdmin;

public partial class z_admin_modules_Articles : UserControl
{
    /// <summary>
    /// The tables are kept in ViewState so that later postbacks can find the selected article's row
    /// without querying again. The author list uses the username as both text and value, so
    /// matching an article's author means matching the username.
    /// </summary>
    private void bindData()
    {
        DataTable dtArticles = Articles.GetArticles(false);
        DataTable dtUsers = RolesLogins.GetUsers();

        ViewState["articles"] = dtArticles;
        ViewState["users"] = dtUsers;

        ddlArticles.DataSource = dtArticles;
        ddlArticles.DataTextField = "Title";
        ddlArticles.DataValueField = "id";
        ddlArticles.DataBind();

        ddlAuthor.DataSource = dtUsers;
        ddlAuthor.DataTextField = "username";
        ddlAuthor.DataValueField = "username";
        ddlAuthor.DataBind();
    }

    /// <summary>
    /// Clearing both lists first means repeated calls never duplicate entries.
    /// </summary>
    private void bindImages()
    {
        ddlThumbnail.Items.Clear();
        ddlImage.Items.Clear();

        string aDir = "~/assets/a/";
        string adDir = "~/assets/ad/";

        // GetFiles throws if either folder is missing. Files come in the order the file system
        // returns them, which is not necessarily sorted.
        string[] a_files = Directory.GetFiles(Server.MapPath(aDir));
        string[] ad_files = Directory.GetFiles(Server.MapPath(adDir));

        // The flag picks the target list: true adds the name to the thumbnail list, false to the
        // main image list. Only the bare file name is stored, and later selection matches on it.
        Action<string[], bool> act = (files, forThumbs) =>
            {
                foreach (string s in files)
                {
                    string ext = Path.GetExtension(s).ToLower();
                    string fname = Path.GetFileName(s);
                    // The extension was lowered first, so "PHOTO.JPG" passes as ".jpg". Files with
                    // any other extension are skipped.
                    if (ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".gif")
                    {
                        if (forThumbs)
                        {
                            ddlThumbnail.Items.Add(fname);
                        }
                        else
                        {
                            ddlImage.Items.Add(fname);
                        }
                    }
                }
            };
        // The "a" folder supplies thumbnails and the "ad" folder supplies main images.
        act(a_files, true);
        act(ad_files, false);

    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Dropdown contents and the ViewState tables survive postbacks, so binding happens only on
        // the first request.
        if (IsPostBack)
            return;

        DataTable articleColumns = Columns.GetColumns();

        ddlColumns.DataSource = articleColumns;
        ddlColumns.DataTextField = "Description";
        ddlColumns.DataValueField = "id";
        ddlColumns.DataBind();

        bindData();
        bindImages();

        // For example, ?id=12 selects the item whose trimmed value is "12". If the id is not an
        // integer or no item matches, the list keeps its default selection.
        if (Request.QueryString["id"] != null && Request.QueryString["id"].IsInteger())
        {
            string article_id = Request.QueryString["id"].Trim();
            for (int i = 0; i < ddlArticles.Items.Count; i++)
            {
                if (ddlArticles.Items[i].Value.Trim() == article_id)
                {
                    ddlArticles.SelectedIndex = i;
                    break;
                }
            }
        }
        // Passing null arguments fills the form for whichever article is now selected, including
        // the list's default first item.
        ddlArticles_SelectedIndexChanged(null, null);
    }

    protected void ddlArticles_SelectedIndexChanged(object sender, EventArgs e)
    {
        // SelectedIndex is -1 only when the list is empty, and then the form is left untouched.
        if (ddlArticles.SelectedIndex == -1)
            return;

        int id = Convert.ToInt32(ddlArticles.SelectedValue.Trim());
        DataTable dtArticles = ViewState["articles"] as DataTable;

        int column_id = 0;
        string title = string.Empty;
        string heading = string.Empty;
        string text = string.Empty;
        string thumbnail = string.Empty;
        string image = string.Empty;
        string article_date = string.Empty;
        string k1 = string.Empty;
        string k2 = string.Empty;
        string k3 = string.Empty;
        string k4 = string.Empty;
        string k5 = string.Empty;
        string v1 = string.Empty;
        string v2 = string.Empty;
        string v3 = string.Empty;
        string v4 = string.Empty;
        string v5 = string.Empty;
        string author = string.Empty;
        string author_alias = string.Empty;
        bool published = true;
        string summary = string.Empty;
        bool show_title = true;
        bool show_author = true;
        bool show_date = true;
        bool title_linkable = true;
        string readmore_text = string.Empty;
        // A linear search over the cached table. If no row matches, the form is filled with the
        // defaults above: empty texts, column 0 and every checkbox ticked.
        foreach (DataRow dr in dtArticles.Rows)
        {
            string tmp_id = dr["id"].ToString().Trim();
            if (tmp_id == id.ToString())
            {
                column_id = dr["column_id"].ToString().ToInt32();
                title = dr["title"].ToString().Trim();
                heading = dr["heading"].ToString().Trim();
                text = dr["text"].ToString().Trim();
                thumbnail = dr["thumbnail"].ToString().Trim();
                image = dr["image"].ToString().Trim();
                // If the current culture's short date does not end in a dot, one is added. For
                // example, a "dd.MM.yyyy" pattern gets a trailing ".". DateTime.TryParse in
                // updateArticle still has to accept the result.
                article_date = Convert.ToDateTime(dr["date"]).ToShortDateString();
                if (!article_date.EndsWith("."))
                    article_date += ".";

                k1 = dr["key1"].ToString().Trim();
                k2 = dr["key2"].ToString().Trim();
                k3 = dr["key3"].ToString().Trim();
                k4 = dr["key4"].ToString().Trim();
                k5 = dr["key5"].ToString().Trim();

                v1 = dr["value1"].ToString().Trim();
                v2 = dr["value2"].ToString().Trim();
                v3 = dr["value3"].ToString().Trim();
                v4 = dr["value4"].ToString().Trim();
                v5 = dr["value5"].ToString().Trim();

                author = dr["author"].ToString();
                author_alias = dr["author_alias"].ToString().Trim();
                // The four flags below also go through NullToTrueValue, matching the true defaults
                // used when no row is found.
                published = dr["published"].NullToTrueValue();
                summary = dr["summary"].ToString().Trim();
                show_title = dr["show_title"].NullToTrueValue();
                show_author = dr["show_author"].NullToTrueValue();
                show_date = dr["show_date"].NullToTrueValue();
                title_linkable = dr["title_linkable"].NullToTrueValue();
                readmore_text = dr["readmore_text"].ToString().Trim();
                break;
            }
        }
        tboxTitle.Text = title;
        tbHeading.Text = heading;
        tboxText.Text = text;
        tboxDate.Text = article_date;
        tboxKey1.Text = k1;
        tboxKey2.Text = k2;
        tboxKey3.Text = k3;
        tboxKey4.Text = k4;
        tboxKey5.Text = k5;
        tboxValue1.Text = v1;
        tboxValue2.Text = v2;
        tboxValue3.Text = v3;
        tboxValue4.Text = v4;
        tboxValue5.Text = v5;
        tbAlias.Text = author_alias;
        cbPublished.Checked = published;
        tboxSummary.Text = summary;
        cbShowTitle.Checked = show_title;
        cbTitleLinkable.Checked = title_linkable;
        cbShowAuthor.Checked = show_author;
        cbShowDate.Checked = show_date;
        tbReadMore.Text = readmore_text;

        // Resetting SelectedIndex before marking an item keeps only one item selected. A
        // DropDownList with two selected items throws when it renders. If the value is not found,
        // the previous selection stays.
        if (ddlAuthor.Items.FindByValue(author) != null)
        {
            ddlAuthor.SelectedIndex = -1;
            ddlAuthor.Items.FindByValue(author).Selected = true;
        }

        if (ddlColumns.Items.FindByValue(column_id.ToString()) != null)
        {
            ddlColumns.SelectedIndex = -1;
            ddlColumns.Items.FindByValue(column_id.ToString()).Selected = true;
        }

        // The picture lists are matched by file name text. If the stored file is no longer in its
        // folder, the list keeps its earlier selection.
        if (ddlThumbnail.Items.FindByText(thumbnail) != null)
        {
            ddlThumbnail.SelectedIndex = -1;
            ddlThumbnail.Items.FindByText(thumbnail).Selected = true;
        }

        if (ddlImage.Items.FindByText(image) != null)
        {
            ddlImage.SelectedIndex = -1;
            ddlImage.Items.FindByText(image).Selected = true;
        }
    }

    /// <summary>
    /// Shared by save (true) and add (false). It validates in order: column, date, then title and
    /// text. An alert is shown and the method returns at the first failure.
    /// </summary>
    private void updateArticle(bool updateExisting)
    {
        if (ddlColumns.SelectedIndex == -1)
        {
            JavaScript.Alert("Please select Article Column.", this.Page);
            return;
        }

        bool dateValid = false;
        DateTime article_date;
        dateValid = DateTime.TryParse(tboxDate.Text.Trim(), out article_date);
        if (!dateValid)
        {
            JavaScript.Alert("Please insert valid Article Date!", this.Page);
            return;
        }

        int column_id = ddlColumns.SelectedValue.Trim().ToInt32();
        string title = tboxTitle.Text.Trim();
        string heading = tbHeading.Text.Trim();
        // This parse cannot fail, because TryParse just accepted the same trimmed text.
        DateTime date = DateTime.Parse(tboxDate.Text.Trim());
        // Without a selection the picture name is stored as an empty string.
        string thumb = ddlThumbnail.SelectedIndex == -1 ? string.Empty : ddlThumbnail.SelectedItem.Text.Trim();
        string image = ddlImage.SelectedIndex == -1 ? string.Empty : ddlImage.SelectedItem.Text.Trim();
        string text = tboxText.Text.Trim();
        string key1 = tboxKey1.Text.Trim();
        string key2 = tboxKey2.Text.Trim();
        string key3 = tboxKey3.Text.Trim();
        string key4 = tboxKey4.Text.Trim();
        string key5 = tboxKey5.Text.Trim();
        string value1 = tboxValue1.Text.Trim();
        string value2 = tboxValue2.Text.Trim();
        string value3 = tboxValue3.Text.Trim();
        string value4 = tboxValue4.Text.Trim();
        string value5 = tboxValue5.Text.Trim();
        string author_alias = tbAlias.Text.Trim();
        string author = ddlAuthor.SelectedValue.Trim();
        bool published = cbPublished.Checked;
        string summary = tboxSummary.Text.Trim();
        bool show_title = cbShowTitle.Checked;

        bool title_linkable = cbTitleLinkable.Checked;

        bool show_author = cbShowAuthor.Checked;
        bool show_date = cbShowDate.Checked;
        string readmore_text = tbReadMore.Text.Trim();

        if (title.Length == 0 || text.Length == 0)
        {
            JavaScript.Alert("Please enter Article Text / Title.", this.Page);
            return;
        }

        if (updateExisting)
        {
            // Only an update needs a selected article. An add uses the form contents alone.
            if (ddlArticles.SelectedIndex == -1)
            {
                JavaScript.Alert("Please select Article you wish to change.", this.Page);
                return;
            }
            int id = ddlArticles.SelectedValue.Trim().ToInt32();
            Articles.UpdateArticle(id, column_id, title, date, thumb, image, text,
                key1, key2, key3, key4, key5, value1, value2, value3, value4, value5, author,
                author_alias, published, summary, show_title, title_linkable, show_author, show_date, readmore_text, heading);
            JavaScript.Alert("Article saved!", this.Page);
        }
        else
        {
            Articles.AddArticle(column_id, title, date, thumb, image, text,
                key1, key2, key3, key4, key5, value1, value2, value3, value4, value5, author,
                author_alias, published, summary, show_title, title_linkable, show_author, show_date, readmore_text, heading);
            JavaScript.Alert("Article added!", this.Page);
        }

        // The current article value is remembered so the same article can be reselected after
        // bindData rebinds the list. After an add, this is the previously selected article, not
        // the new one.
        bool keep_selected = false;
        string keep_selected_value = string.Empty;
        if (ddlArticles.SelectedIndex > -1)
        {
            keep_selected = true;
            keep_selected_value = ddlArticles.SelectedValue.Trim();
        }

        bindData();

        if (keep_selected && ddlArticles.Items.FindByValue(keep_selected_value) != null)
        {
            ddlArticles.SelectedIndex = -1;
            ddlArticles.Items.FindByValue(keep_selected_value).Selected = true;
        }

        // Refills the form from the freshly loaded table, so the inputs show what was stored.
        ddlArticles_SelectedIndexChanged(null, null);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        updateArticle(true);
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        updateArticle(false);
    }

    /// <summary>
    /// After deleting, the list is rebound and the form refilled with whatever item the rebound
    /// list selects.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (ddlArticles.SelectedIndex == -1)
        {
            JavaScript.Alert("Please select Article you wish to delete.", this.Page);
            return;
        }
        int id = ddlArticles.SelectedValue.Trim().ToInt32();
        Articles.DeleteArticle(id);
        JavaScript.Alert("Article deleted!", this.Page);

        bindData();

        ddlArticles_SelectedIndexChanged(null, null);
    }
    /// <summary>
    /// Rescans both image folders and keeps the previous choices when those files still exist.
    /// </summary>
    protected void btnBindImages_Click(object sender, EventArgs e)
    {
        string selected_thumb = string.Empty;
        if (ddlThumbnail.SelectedIndex != -1)
            selected_thumb = ddlThumbnail.SelectedItem.Text.Trim();

        string selected_image = string.Empty;
        if (ddlImage.SelectedIndex != -1)
            selected_image = ddlImage.SelectedItem.Text.Trim();

        bindImages();

        // bindImages cleared the lists, so no item is selected yet and one can be marked directly.
        if (ddlThumbnail.Items.FindByText(selected_thumb) != null)
            ddlThumbnail.Items.FindByText(selected_thumb).Selected = true;
        if (ddlImage.Items.FindByText(selected_image) != null)
            ddlImage.Items.FindByText(selected_image).Selected = true;

        // Both session entries are used once and then cleared. The picture name is cleared even
        // when no size entry exists, and in that case nothing is selected from it.
        if (Session["uploaded_pic"] != null)
        {
            string fname = Session["uploaded_pic"].ToString().Trim();
            Session["uploaded_pic"] = null;

            if (Session["uploaded_pic_ext"] != null)
            {
                string upl_size = Session["uploaded_pic_ext"].ToString().Trim().ToLower();

                // "thumb" selects the named file in the thumbnail list. Any other value selects it
                // in the main image list. The other list's earlier choice is then marked again.
                if (upl_size == "thumb")
                {
                    // thumbnail
                    if (ddlThumbnail.Items.FindByText(fname) != null)
                    {
                        ddlThumbnail.SelectedIndex = -1;
                        ddlThumbnail.Items.FindByText(fname).Selected = true;
                    }
                    if (selected_image.Length > 0 && ddlImage.Items.FindByText(selected_image) != null)
                    {
                        ddlImage.SelectedIndex = -1;
                        ddlImage.Items.FindByText(selected_image).Selected = true;
                    }
                }
                else
                {
                    // main image
                    if (ddlImage.Items.FindByText(fname) != null)
                    {
                        ddlImage.SelectedIndex = -1;
                        ddlImage.Items.FindByText(fname).Selected = true;
                    }
                    if (selected_thumb.Length > 0 && ddlThumbnail.Items.FindByText(selected_thumb) != null)
                    {
                        ddlThumbnail.SelectedIndex = -1;
                        ddlThumbnail.Items.FindByText(selected_thumb).Selected = true;
                    }
                }

                Session["uploaded_pic_ext"] = null;
            }
        }
    }
    /// <summary>
    /// Runs the same column and date checks as updateArticle but saves nothing. Only the fields the
    /// preview shows are put into Session.
    /// </summary>
    protected void btnPreview_Click(object sender, EventArgs e)
    {
        if (ddlColumns.SelectedIndex == -1)
        {
            JavaScript.Alert("Please select Article Column.", this.Page);
            return;
        }

        bool dateValid = false;
        DateTime article_date;
        dateValid = DateTime.TryParse(tboxDate.Text.Trim(), out article_date);
        if (!dateValid)
        {
            JavaScript.Alert("Please insert valid Article Date!", this.Page);
            return;
        }

        // The preview gets the column's display text, not its id.
        string column = ddlColumns.SelectedItem.Text.Trim();
        string title = tboxTitle.Text.Trim();
        DateTime date = DateTime.Parse(tboxDate.Text.Trim());
        string thumb = ddlThumbnail.SelectedIndex == -1 ? string.Empty : ddlThumbnail.SelectedItem.Text.Trim();
        string image = ddlImage.SelectedIndex == -1 ? string.Empty : ddlImage.SelectedItem.Text.Trim();
        string text = tboxText.Text.Trim();
        string author = ddlAuthor.SelectedValue.Trim();
        string author_alias = tbAlias.Text.Trim();
        bool show_title = cbShowTitle.Checked;
        bool show_author = cbShowAuthor.Checked;
        bool show_date = cbShowDate.Checked;

        Session["article.column"] = column;
        Session["article.title"] = title;
        Session["article.text"] = text;
        Session["article.author"] = author;
        Session["article.alias"] = author_alias;
        Session["article.date"] = date;
        Session["article.showtitle"] = show_title;
        Session["article.showAuthor"] = show_author;
        Session["article.showDate"] = show_date;

        // Registered as a startup script so the browser opens PreviewArticle.aspx in a new window
        // when this response loads. That page can then read the article.* session keys.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "preview", "window.open('../PreviewArticle.aspx', '_blank');", true);
    }
    
}
