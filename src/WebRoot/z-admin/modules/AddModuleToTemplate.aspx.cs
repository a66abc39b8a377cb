/*
 * Builds the admin dialog that picks one item to insert into a template and hands that choice back
 * to the parent window. On the first request Page_Load fills every drop-down from the ZAdmin data
 * tables and a fixed list of embed types. Postbacks keep those lists, and the user's selections,
 * through view state. Each button writes one tagged string into Session["module-to-add"], then
 * callClientScript runs the parent-window function named by the scriptname query parameter. The
 * leading tag ({M}, {G}, {S}, {E}, {C}, or none for raw HTML) shows which button produced the
 * value.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MethodExtensions;
using Utils;
using ZAdmin;

public partial class AddModuleToTemplate : System.Web.UI.Page
{
    /// <summary>
    /// Clears the list first because it runs twice on a first load, once from getAvailableGalleries
    /// and again from Page_Load; without Clear every module would appear twice. Each trimmed module
    /// name is both text and value, and btnAddModule_Click sends the text after {M}.
    /// </summary>
    private void getAvailableModules()
    {
        DataTable dtMods = ZAdmin.Modules.GetModules();

        ddlModules.Items.Clear();

        foreach (DataRow drow in dtMods.Rows)
        {
            string modName = drow["name"].ToString().Trim();
            ddlModules.Items.Add(new ListItem(modName, modName));
        }// rof
    }// eof

    /// <summary>
    /// Fixed catalogue of embed types. btnAddEmbed_Click matches these display texts with Contains,
    /// so a new type that needs a sub-choice also needs its own guard and branch there. Only the
    /// YouTube entry has a value different from its text, and the value is what gets stored.
    /// </summary>
    private void getEmbedModules()
    {
#region embed modules
        ddlEmbedModule.Items.Add(new ListItem("Website Pages", "Website Pages"));
        ddlEmbedModule.Items.Add(new ListItem("News Sidebar", "News Sidebar"));
        ddlEmbedModule.Items.Add(new ListItem("Columns", "Columns"));
        ddlEmbedModule.Items.Add(new ListItem("Popular Articles", "Popular Articles"));
        ddlEmbedModule.Items.Add(new ListItem("Download Files", "Download Files"));
        ddlEmbedModule.Items.Add(new ListItem("XML Content", "XML Content"));
        ddlEmbedModule.Items.Add(new ListItem("Contact Detail", "Contact Detail"));
        ddlEmbedModule.Items.Add(new ListItem("Contacts List", "Contacts List"));
        ddlEmbedModule.Items.Add(new ListItem("Poll", "Poll"));
        ddlEmbedModule.Items.Add(new ListItem("Comment Box", "Comment Box"));
        ddlEmbedModule.Items.Add(new ListItem("YouTube playlist", "YouTube"));
        ddlEmbedModule.Items.Add(new ListItem("HTML Snippet", "HTML Snippet"));
        ddlEmbedModule.Items.Add(new ListItem("Wrapper", "Wrapper"));
        ddlEmbedModule.Items.Add(new ListItem("Articles List", "Articles List"));
        ddlEmbedModule.Items.Add(new ListItem("Dynamic Text", "Dynamic Text"));
        ddlEmbedModule.Items.Add(new ListItem("Random Image", "Random Image"));
        ddlEmbedModule.Items.Add(new ListItem("Custom Items", "Custom Items"));
        ddlEmbedModule.Items.Add(new ListItem("Web Links Manager", "Web Links Manager"));
        ddlEmbedModule.Items.Add(new ListItem("Tweets", "Tweets"));
        ddlEmbedModule.Items.Add(new ListItem("RSS Feeds", "RSS Feeds"));
        ddlEmbedModule.Items.Add(new ListItem("Search Box", "Search Box"));
        ddlEmbedModule.Items.Add(new ListItem("Button Add This (bookmark)", "Button Add This (bookmark)"));
#endregion
    }// eof

    private void getAvailableGalleries()
    {
        // The gallery table is fetched once per session and reused on later visits to this page,
        // so galleries created after the first visit in the same session are not listed until the
        // session ends.
        if (Session["created_galleries"] == null)
        {
            DataTable dt = ZAdmin.Galleries.GetGalleries();
            Session["created_galleries"] = dt;
        }// fi

        // do not rebind!
        if (this.IsPostBack)
            return;//fi

        // This refills ddlModules before Page_Load calls getAvailableModules again; the Clear
        // inside that method keeps the second call from doubling the list.
        getAvailableModules();

        ddlGallery.DataSource = Session["created_galleries"] as DataTable;
        ddlGallery.DataTextField = "name";
        ddlGallery.DataValueField = "name";
        ddlGallery.DataBind();
    }// eof

    /// <summary>
    /// The text is the page title but the value is its alias, which btnAddUserPage_Click turns into
    /// the link target.
    /// </summary>
    private void getAvailablePages()
    {
        DataTable dt = ZAdmin.CustomPages.GetPages();

        ddlUserPage.DataSource = dt;
        ddlUserPage.DataTextField = "title";
        ddlUserPage.DataValueField = "alias";
        ddlUserPage.DataBind();
    }// eof

    /// <summary>
    /// Download paths and XML contents use the name as both text and value.
    /// </summary>
    private void getDownloadPaths()
    {
        DataTable dt = ZAdmin.DownloadPaths.GetDownloadPaths();
        ddlDownloadPaths.DataSource = dt;
        ddlDownloadPaths.DataTextField = "path_name";
        ddlDownloadPaths.DataValueField = "path_name";
        ddlDownloadPaths.DataBind();
    }

    private void getXmlContent()
    {
        DataTable dtXml = ZAdmin.XmlContent.GetXmlContents();

        ddlXmlContent.DataSource = dtXml;
        ddlXmlContent.DataTextField = "xml_name";
        ddlXmlContent.DataValueField = "xml_name";
        ddlXmlContent.DataBind();
    }

    /// <summary>
    /// Comment boxes and the lists below use the id as value, but btnAddEmbed_Click stores the
    /// selected item's text (the name), not this id.
    /// </summary>
    private void getCommentBoxes()
    {
        DataTable dtComments = ZAdmin.Comments.GetCommentDescriptors();
        ddlCommentBox.DataSource = dtComments;
        ddlCommentBox.DataTextField = "name";
        ddlCommentBox.DataValueField = "id";
        ddlCommentBox.DataBind();
    }

    private void getYouTubePlaylists()
    {
        DataTable dt = ZAdmin.YouTube.GetYouTubePlaylists();
        ddlYouTube.DataSource = dt;
        ddlYouTube.DataTextField = "name";
        ddlYouTube.DataValueField = "id";
        ddlYouTube.DataBind();
    }

    private void getHtmlSnippets()
    {
        DataTable dt = ZAdmin.HtmlSnippets.GetAllSnippets();
        ddlHtmlSnippet.DataSource = dt;
        ddlHtmlSnippet.DataTextField = "name";
        ddlHtmlSnippet.DataValueField = "id";
        ddlHtmlSnippet.DataBind();
    }

    private void getWrappers()
    {
        DataTable dt = ZAdmin.Wrappers.GetAllWrappers();
        ddlWrapper.DataSource = dt;
        ddlWrapper.DataTextField = "name";
        ddlWrapper.DataValueField = "id";
        ddlWrapper.DataBind();
    }

    private void getRandomImages()
    {
        DataTable dt = ZAdmin.RandomImages.GetAllRandomImages();
        ddlRandomImage.DataSource = dt;
        ddlRandomImage.DataTextField = "name";
        ddlRandomImage.DataValueField = "id";
        ddlRandomImage.DataBind();
    }

    private void getTweets()
    {
        DataTable dt = ZAdmin.Tweets.GetAllWidgets();
        ddlTweets.DataSource = dt;
        ddlTweets.DataTextField = "name";
        ddlTweets.DataValueField = "id";
        ddlTweets.DataBind();
    }

    private void getRssFeeds()
    {
        DataTable dt = ZAdmin.RSSManager.GetAllRssFeeds();
        ddlRss.DataSource = dt;
        ddlRss.DataTextField = "name";
        ddlRss.DataValueField = "id";
        ddlRss.DataBind();
    }

    private void getCustomItems()
    {
        DataTable dt = ZAdmin.CustomItems.GetCustomItems();
        ddlCI.DataSource = dt;
        ddlCI.DataTextField = "name";
        ddlCI.DataValueField = "id";
        ddlCI.DataBind();
    }

    private void getDynamicTexts()
    {
        DataTable dt = ZAdmin.DynamicText.GetDynamicText();
        ddlDT.DataSource = dt;
        ddlDT.DataTextField = "name";
        ddlDT.DataValueField = "id";
        ddlDT.DataBind();
    }

    private void getArticlesLists()
    {
        DataTable dt = ZAdmin.ArticlesList.GetArticlesLists();
        ddlArticlesList.DataSource = dt;
        ddlArticlesList.DataTextField = "name";
        ddlArticlesList.DataValueField = "id";
        ddlArticlesList.DataBind();
    }

    private void getContactsDetail()
    {
        DataTable dt = ZAdmin.Contacts.GetContacts();
        ddlContactDetail.DataSource = dt;
        ddlContactDetail.DataTextField = "name";
        ddlContactDetail.DataValueField = "id";
        ddlContactDetail.DataBind();
    }

    private void getContactsLists()
    {
        DataTable dt = ZAdmin.Contacts_Lists.GetLists();
        ddlContactsList.DataSource = dt;
        ddlContactsList.DataTextField = "name";
        ddlContactsList.DataValueField = "id";
        ddlContactsList.DataBind();
    }

    #region PAGE_LOAD
    protected void Page_Load(object sender, EventArgs e)
    {
        // do not rebind
        if (this.IsPostBack)
            return;

        // Binding runs only on the first GET so that a postback keeps the user's selections for
        // the click handlers instead of resetting every list.
        getAvailableGalleries();
        getAvailableModules();
        getAvailablePages();
        getEmbedModules();
        getDownloadPaths();
        getXmlContent();
        getCommentBoxes();
        getYouTubePlaylists();
        getHtmlSnippets();
        getWrappers();
        getRandomImages();
        getTweets();
        getRssFeeds();
        getCustomItems();
        getDynamicTexts();
        getArticlesLists();
        getContactsDetail();
        getContactsLists();
    }
    #endregion

    #region BUTTONS

    /// <summary>
    /// Stores the selected module name tagged {M}; if ddlModules is empty, SelectedItem is null and
    /// this line throws.
    /// </summary>
    protected void btnAddModule_Click(object sender, EventArgs e)
    {
        Session["module-to-add"] = "{M}" + this.ddlModules.SelectedItem.Text;

        // go back
        this.callClientScript();
    }

    /// <summary>
    /// The page must be opened with a scriptname query parameter, otherwise Trim throws on null.
    /// JavaScriptStringEncode with true wraps the name in double quotes, so "onAdded" becomes
    /// parent["onAdded"](); the same name is the registration key, so repeated registration in one
    /// response emits the call once.
    /// </summary>
    private void callClientScript()
    {
        var clientScriptName = Request.QueryString["scriptname"].Trim();

        // js from opener will be called
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), clientScriptName,
            "parent[" + HttpUtility.JavaScriptStringEncode(clientScriptName, true) + "]();", true);
    }

    /// <summary>
    /// Stores the selected gallery name tagged {G}, mirroring the module button.
    /// </summary>
    protected void btnAddGallery_Click(object sender, EventArgs e)
    {
        Session["module-to-add"] = "{G}" + this.ddlGallery.SelectedItem.Text;

        // go back
        this.callClientScript();
    }

    /// <summary>
    /// Unlike every other button, the stored value has no leading tag; the HTML is trimmed at both
    /// ends.
    /// </summary>
    protected void btnAddHtml_Click(object sender, EventArgs e)
    {
        Session["module-to-add"] = this.tbHtml.Text.Trim();

        // go back
        this.callClientScript();
    }

    protected void btnAddScript_Click(object sender, EventArgs e)
    {
        // Only trailing whitespace is cut, which keeps the script's leading indentation.
        Session["module-to-add"] = "{S}" + this.tbJavascript.Text.TrimEnd();

        // go back
        this.callClientScript();
    }

    protected void btnAddEmbed_Click(object sender, EventArgs e)
    {
        // Each guard stops with an alert when the chosen embed type needs a sub-selection and its
        // list has nothing selected (SelectedIndex -1, as with an empty list). Matching uses
        // Contains on the display text, so "YouTube playlist" is caught by the "YouTube" check.
        if (this.ddlDownloadPaths.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("Download Files"))
        {
            JavaScript.Alert("Please choose a path for [Download Files] module.", this.Page);
            return;
        }// fi

        if (this.ddlXmlContent.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("XML Content"))
        {
            JavaScript.Alert("Please choose a content for [XML Content] module.", this.Page);
            return;
        }// fi

        if (this.ddlCommentBox.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("Comment Box"))
        {
            JavaScript.Alert("Please choose a content for [Comment Box] module.", this.Page);
            return;
        }// fi

        if (this.ddlYouTube.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("YouTube"))
        {
            JavaScript.Alert("Please choose a content for [YouTube playlist] module.", this.Page);
            return;
        }// fi

        if (this.ddlHtmlSnippet.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("HTML Snippet"))
        {
            JavaScript.Alert("Please choose a content for [HTML Snippet] module.", this.Page);
            return;
        }// fi

        if (this.ddlWrapper.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("Wrapper"))
        {
            JavaScript.Alert("Please choose a content for [Wrapper] module.", this.Page);
            return;
        }// fi

        if (this.ddlRandomImage.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("Random Image"))
        {
            JavaScript.Alert("Please choose a content for [Random Image] module.", this.Page);
            return;
        }// fi

        if (this.ddlTweets.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("Tweets"))
        {
            JavaScript.Alert("Please choose a content for [Tweets] module.", this.Page);
            return;
        }// fi

        if (this.ddlRss.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("RSS Feeds"))
        {
            JavaScript.Alert("Please choose a content for [RSS Feeds] module.", this.Page);
            return;
        }// fi

        if (this.ddlCI.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("Custom Items"))
        {
            JavaScript.Alert("Please choose a content for [Custom Items] module.", this.Page);
            return;
        }// fi

        if (this.ddlDT.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("Dynamic Text"))
        {
            JavaScript.Alert("Please choose a content for [Dynamic Text] module.", this.Page);
            return;
        }// fi

        if (this.ddlArticlesList.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("Articles List"))
        {
            JavaScript.Alert("Please choose a content for [Articles List] module.", this.Page);
            return;
        }// fi

        if (this.ddlContactDetail.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("Contact Detail"))
        {
            JavaScript.Alert("Please choose a content for [Contact Detail] module.", this.Page);
            return;
        }// fi

        if (this.ddlContactsList.SelectedIndex == -1 &&
            this.ddlEmbedModule.SelectedItem.Text.Contains("Contacts List"))
        {
            JavaScript.Alert("Please choose a content for [Contacts List] module.", this.Page);
            return;
        }// fi

        // The first matching branch wins. The result is "{E}", the embed value, ";" and the chosen
        // item's text; for example Download Files with path "docs" gives "{E}Download Files;docs".
        // Types with no sub-list, such as Poll or Website Pages, reach the final else and give
        // just "{E}Poll".
        if (this.ddlEmbedModule.SelectedItem.Text.Contains("Download Files"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlDownloadPaths.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("XML Content"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlXmlContent.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("Comment Box"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlCommentBox.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("YouTube"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlYouTube.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("HTML Snippet"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlHtmlSnippet.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("Wrapper"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlWrapper.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("Random Image"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlRandomImage.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("Tweets"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlTweets.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("RSS Feeds"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlRss.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("Custom Items"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlCI.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("Dynamic Text"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlDT.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("Articles List"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlArticlesList.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("Contact Detail"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlContactDetail.SelectedItem.Text.Trim();
        else if (this.ddlEmbedModule.SelectedItem.Text.Contains("Contacts List"))
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim() + ";" +
                this.ddlContactsList.SelectedItem.Text.Trim();
        else
            Session["module-to-add"] = "{E}" + this.ddlEmbedModule.SelectedValue.Trim();

        // go back, js must call this page again to see what's added
        this.callClientScript();
    }

    /// <summary>
    /// Builds an HTML link to a custom page from the chosen alias, caption, CSS class and render
    /// style, and stores it tagged {C}.
    /// </summary>
    protected void btnAddUserPage_Click(object sender, EventArgs e)
    {
        string text = this.ddlUserPage.SelectedItem.Text.Trim();
        // The caption comes from tbUPTitle rather than from the page's title; only trailing spaces
        // are cut from both text boxes.
        string title = tbUPTitle.Text.TrimEnd();
        string cssClass = tbUPCss.Text.TrimEnd();
        string link = ddlUserPage.SelectedValue.Trim();

        bool friendly_url = false;
        // friendly_url is on only when the first config row's value is "true", in any letter case;
        // a missing row leaves it off.
        var dtFriendly = ZAdmin.Configuration.GetConfigurationValue("friendly_url");
        if (dtFriendly.Rows.Count > 0)
            friendly_url = dtFriendly.Rows[0]["value"].ToString().Trim().ToLower() == "true";

        // With friendly URLs off, the alias is replaced by Custom.aspx?id= plus the page id; with
        // them on, the bare alias becomes the href.
        if (!friendly_url)
            link = "Custom.aspx?id=" + ZAdmin.CustomPages.GetPageID(link);

        // An empty class leaves placeholder {2} blank; "menu" becomes ' class="menu"' with a
        // leading space, so it can follow the tag name or the closing quote directly.
        cssClass = cssClass.Length > 0 ? " class=\"" + cssClass + "\"" : cssClass;

        string code = string.Empty;
        // The index order must match the ddlUPRender items: 0 anchor, 1 list item, 2 div, 3
        // button. Any other index leaves code empty, so only "{C}" is stored.
        int renderAs = this.ddlUPRender.SelectedIndex;

        switch (renderAs)
        {
            case 0:
                code = "<a href=\"{0}\"{2}>{1}</a>";
                break;
            case 1:
                code = "<li{2}><a href=\"{0}\">{1}</a></li>\n";
                break;
            case 2:
                code = "<div{2}><a href=\"{0}\">{1}</a></div>\n";
                break;
            case 3:
                code = "<input type=\"button\" value=\"{1}\" onclick=\"window.location.href='{0}'\"{2} />";
                break;
        }// ds

        // populate code template
        code = string.Format(code, link, title, cssClass);

        // For example, render index 1, title "About", class "menu" and alias "about" with friendly
        // URLs on give "{C}<li class="menu"><a href="about">About</a></li>" followed by a newline.
        Session["module-to-add"] = "{C}" + code;

        // back to opener
        this.callClientScript();
    }

    #endregion

}
