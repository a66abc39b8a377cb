/*
 * Fills the preview literals from the session. Column, title and author are HTML-encoded, but the
 * article text is written raw so its markup renders, and each optional part appears only when its
 * show flag is true.
 */
using System;
using System.Web.UI;
using MethodExtensions;

// The article that Articles' Preview button left in Session["article.*"].
public partial class PreviewArticle : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["article.title"] == null)
            return;

        litColumn.Text = Session["article.column"].ToString().HtmlEncode();

        if ((bool)Session["article.showtitle"])
            litTitle.Text = "<h1>" + Session["article.title"].ToString().HtmlEncode() + "</h1>";

        if ((bool)Session["article.showAuthor"])
        {
            string author = Session["article.alias"].ToString();
            // An empty alias falls back to the author's name.
            if (author.Length == 0)
                author = Session["article.author"].ToString();
            litAuthor.Text = author.HtmlEncode();
        }

        if ((bool)Session["article.showDate"])
            litDate.Text = ((DateTime)Session["article.date"]).ToShortDateString();

        litText.Text = Session["article.text"].ToString();
    }
}
